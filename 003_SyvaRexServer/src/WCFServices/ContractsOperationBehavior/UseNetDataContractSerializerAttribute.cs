using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SyvaRex.Server.WCFServices.ContractsOperationBehavior
{
    public class UseNetDataContractSerializerAttribute
        : Attribute, IOperationBehavior
    {
        #region IOperationBehavior Members

        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
            
        }

        /// <summary>
        /// Both the client side and the service side swap the serializer. The two ends serialize
        /// the same way only if both carry this attribute.
        /// </summary>
        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            ReplaceDataContractSerializerOperationBehavior(description);
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.OperationDescription description, System.ServiceModel.Dispatcher.DispatchOperation dispatch)
        {
            ReplaceDataContractSerializerOperationBehavior(description);
        }

        public void Validate(System.ServiceModel.Description.OperationDescription description)
        {
            
        }

        #endregion


        /// <summary>
        /// Puts the NetDataContractSerializer on every operation of the endpoint that carries this
        /// attribute, before its host or channel factory opens. Mono applies the operation
        /// behaviours while it enumerates them, so the replacement cannot wait until then, and it
        /// has no DataContractSerializerOperationBehavior there to replace.
        /// </summary>
        public static void ApplyTo(ServiceEndpoint endpoint)
        {
            foreach (OperationDescription description in endpoint.Contract.Operations)
            {
                if (description.Behaviors.Find<UseNetDataContractSerializerAttribute>() != null)
                {
                    ReplaceDataContractSerializerOperationBehavior(description);
                }
            }
        }

        /// <summary>
        /// Repeated calls are harmless. If the behavior found is already a
        /// NetDataContractOperationBehavior, nothing changes, so ApplyTo followed by the
        /// Apply...Behavior methods adds only one.
        /// </summary>
        static void ReplaceDataContractSerializerOperationBehavior(OperationDescription description)
        {
            var dcsOperationBehavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if (!(dcsOperationBehavior is NetDataContractOperationBehavior))
            {
                // When no DataContractSerializerOperationBehavior is present, the new behavior is
                // added without removing anything.
                if (dcsOperationBehavior != null)
                {
                    description.Behaviors.Remove(dcsOperationBehavior);
                }
                description.Behaviors.Add(new NetDataContractOperationBehavior(description));
            }
        }
    }
}
