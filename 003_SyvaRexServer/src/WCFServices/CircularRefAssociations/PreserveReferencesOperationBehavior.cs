/*
 * WCF operation behavior whose serializers are DataContractSerializers that preserve object
 * references. A shared or circular object in a graph is written once and referred to by id instead
 * of being repeated. Both CreateSerializer overloads are overridden, string names and
 * XmlDictionaryString names, so every serializer this behavior creates uses the same settings. The
 * graph is limited to 0x7FFF (32767) items, and extension data is not ignored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Xml;
using NHibernate.Exceptions;

namespace SyvaRex.Server.WCFServices.CircularRefAssociations
{
    public class PreserveReferencesOperationBehavior : DataContractSerializerOperationBehavior
    {
        public PreserveReferencesOperationBehavior(OperationDescription operationDescription)
            : base(operationDescription)
        { }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return CreateDataContractSerializer(type, name, ns, knownTypes);
        }

        static XmlObjectSerializer CreateDataContractSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, knownTypes, 0x7FFF/*maxItemsInObjectGraph*/, false/*ignoreExtensionDataObject*/, true/*preserverObjectReferences*/, null);
        }

        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, knownTypes, 0x7FFF/*maxItemsInObjectGraph*/, false/*ignoreExtensionDataObject*/, true/*preserverObjectReferences*/, null);
        }
    }
}
