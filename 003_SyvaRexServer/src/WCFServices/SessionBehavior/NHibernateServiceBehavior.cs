/*
 * Adds a RequestCallContext initializer to every dispatch operation of a WCF service, so that each
 * call runs with that context set up. As a service behaviour it walks the dispatchers that are
 * already built and adds the initializer to each operation. It also registers itself as an
 * operation behaviour on every contract operation, and that hook adds the initializer only when
 * none is present. An operation reached by both routes therefore ends up with just one
 * initializer. The binding, client and validation hooks do nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SyvaRex.Server.WCFServices.SessionBehavior
{
    public class NHibernateServiceBehavior : Attribute, IServiceBehavior, IOperationBehavior
    {

        public void AddBindingParameters(ServiceDescription serviceDescription,
                            System.ServiceModel.ServiceHostBase serviceHostBase,
                            Collection<ServiceEndpoint> endpoints,
                            BindingParameterCollection bindingParameters
                            )
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription,
                    System.ServiceModel.ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
            {
                foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                {
                    foreach (DispatchOperation dispatchOperation in endpointDispatcher.DispatchRuntime.Operations)
                    {
                        // Each operation gets its own new initializer, so no initializer instance
                        // is shared between operations.
                        dispatchOperation.CallContextInitializers.Add(new RequestCallContext());
                    }
                }
            }

            // Mono applies the service behaviours before it builds the dispatch operations, so the
            // loop above finds none there; each operation then gets its initializer through this
            // behaviour as an operation behaviour.
            foreach (ServiceEndpoint endpoint in serviceDescription.Endpoints)
            {
                foreach (OperationDescription operation in endpoint.Contract.Operations)
                {
                    // Checking by type keeps this behaviour from being added twice to one
                    // operation, which the type-keyed behaviour collection would reject with an
                    // exception.
                    if (!operation.Behaviors.Contains(typeof(NHibernateServiceBehavior)))
                    {
                        operation.Behaviors.Add(this);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the initializer unless the service behaviour already did.
        /// </summary>
        void IOperationBehavior.ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            // The check is by type rather than by instance, because the service loop adds a fresh
            // RequestCallContext that this behaviour did not create.
            if (!dispatchOperation.CallContextInitializers.OfType<RequestCallContext>().Any())
            {
                dispatchOperation.CallContextInitializers.Add(new RequestCallContext());
            }
        }

        void IOperationBehavior.AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        void IOperationBehavior.ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        void IOperationBehavior.Validate(OperationDescription operationDescription)
        {
        }

        public void Validate(ServiceDescription serviceDescription,
                System.ServiceModel.ServiceHostBase serviceHostBase)
        {
        }
    }
}
