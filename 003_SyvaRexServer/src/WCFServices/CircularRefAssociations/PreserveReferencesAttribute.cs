/*
 * A WCF operation behavior applied as an attribute on a service operation. For both the client
 * proxy and the dispatcher, it hands the work to a PreserveReferencesOperationBehavior built from
 * the operation's description. Adding binding parameters and validation do nothing.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SyvaRex.Server.WCFServices.CircularRefAssociations
{
    public class PreserveReferencesAttribute : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters) { }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            // A new inner behavior is built each time, from the same description that WCF passes
            // in, and applied at once. No state is kept in the attribute.
            IOperationBehavior innerBehavior = new PreserveReferencesOperationBehavior(description);
            innerBehavior.ApplyClientBehavior(description, proxy);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            // Mirrors the client side for the service dispatcher, again with a fresh inner
            // behavior built from the description.
            IOperationBehavior innerBehavior = new PreserveReferencesOperationBehavior(description);
            innerBehavior.ApplyDispatchBehavior(description, dispatch);
        }

        public void Validate(OperationDescription description) { }
    }
}
