using System;
using System.Collections.ObjectModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SyvaRex.Server.WCFServices.SessionBehavior
{
    /// <summary>
    /// Put on a service class, this adds a RequestCallContext initializer to every operation of
    /// every endpoint. WCF then calls it before and after each operation.
    /// </summary>
    public class NHibernateServiceBehavior : Attribute, IServiceBehavior
    {

        /// <summary>
        /// No binding parameters are needed.
        /// </summary>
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
            // Runs once as the host opens, over every channel dispatcher present at that time.
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
            {
                foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                {
                    foreach (DispatchOperation dispatchOperation in endpointDispatcher.DispatchRuntime.Operations)
                    {
                        dispatchOperation.CallContextInitializers.Add(new RequestCallContext());
                    }
                }
            }
        }

        /// <summary>
        /// No validation is performed.
        /// </summary>
        public void Validate(ServiceDescription serviceDescription,
                System.ServiceModel.ServiceHostBase serviceHostBase)
        {
        }
    }
}
