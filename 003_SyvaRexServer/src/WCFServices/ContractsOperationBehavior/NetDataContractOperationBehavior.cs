/*
 * Operation behavior that makes a WCF operation serialize its messages with
 * NetDataContractSerializer instead of its base class's DataContractSerializer.
 * NetDataContractSerializer writes CLR type names into the XML, so both ends need the same .NET
 * types available.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;


namespace SyvaRex.Server.WCFServices.ContractsOperationBehavior
{
    public class NetDataContractOperationBehavior : DataContractSerializerOperationBehavior
    {
        public NetDataContractOperationBehavior(OperationDescription operation)
            : base(operation)
        {
        }

        public NetDataContractOperationBehavior(OperationDescription operation,
                                  DataContractFormatAttribute dataContractFormatAttribute)
            : base(operation, dataContractFormatAttribute)
        {
        }
        /// <summary>
        /// Both overrides ignore the type and known types and pass only the root name and
        /// namespace. Type information travels in the message, so no known-type list is needed.
        /// </summary>
        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return new NetDataContractSerializer(name, ns);
        }
        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return new NetDataContractSerializer(name, ns);

        }
    }
}
