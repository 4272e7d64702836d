using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using Af.Server.Upgrade;
using Af.Server.WCFServices;
using log4net;
using log4net.Config;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.Security.Settings;
using SyvaRex.Server.WCFServices;
using SyvaRex.Server.WCFServices.ContractsOperationBehavior;
using SyvaRex.Server.WCFServices.SessionBehavior;

namespace Af.Server.Host
{
    /// <summary>
    /// Console host of the server: starts the server framework as the client's local mode does,
    /// publishes the facades through .NET Remoting and opens the WCF services, both as its config
    /// file says, and runs until the process is stopped (Ctrl+C or a signal).
    /// </summary>
    public static class Program
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Held for the life of the process.
        /// </summary>
        private static readonly List<ServiceHost> _ServiceHosts = new List<ServiceHost>();

        public static void Main()
        {
            XmlConfigurator.Configure();
            StartServer();

            // The well-known CoreFacade, SecurityFacade and AfFacade objects and their channel.
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);

            // Endpoints and behaviours come from the system.serviceModel section.
            foreach (Type serviceType in new[] { typeof(CoreFacadeService), typeof(SecurityFacadeService), typeof(AfFacadeService) })
            {
                ServiceHost serviceHost = new ServiceHost(serviceType);
                // Of the service class's behaviour attributes mono takes only ServiceBehavior
                // itself; NHibernateServiceBehavior is added here.
                foreach (NHibernateServiceBehavior behavior in serviceType.GetCustomAttributes(typeof(NHibernateServiceBehavior), true))
                {
                    if (!serviceHost.Description.Behaviors.Contains(typeof(NHibernateServiceBehavior)))
                    {
                        serviceHost.Description.Behaviors.Add(behavior);
                    }
                }
                foreach (ServiceEndpoint endpoint in serviceHost.Description.Endpoints)
                {
                    UseNetDataContractSerializerAttribute.ApplyTo(endpoint);
                }
                serviceHost.Open();
                _ServiceHosts.Add(serviceHost);
            }

            Console.WriteLine("Server host ready: " + DescribeEndpoints());
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// The start-up of the client's local mode: database set-up, server factory, keys, request
        /// context, the settings catalogue and the system objects.
        /// </summary>
        private static void StartServer()
        {
            DatabaseSetup.Run();
            AXServerFactory.Register();
            bool enableSyvaRexSystem = NcServerApplication.EnableSyvaRexSystem;
            if (enableSyvaRexSystem)
            {
                Cryptography.GetInstance().ConfigurePrivateAndSessionProviders(ConfigurationManager.AppSettings.Get("PrivateKeyFile"), ConfigurationManager.AppSettings.Get("SessionKeyFile"));
            }

            AXServerFactory.GetInstance().CreateRequestContext(string.Empty, string.Empty);

            if (enableSyvaRexSystem)
            {
                ISettingsManager settingsManager = new SettingsManager();
                settingsManager.UpdateApplicationSettingsWithTransactionProcessor();
                settingsManager.UpdateUserSettingsWithTransactionProcessor();
            }
            new SystemObjectsManager().UpdateSystemObjectsWithTransactionProcessor(enableSyvaRexSystem);
            _Log.Info("Server started.");
        }

        private static string DescribeEndpoints()
        {
            List<string> urls = new List<string>();
            foreach (WellKnownServiceTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownServiceTypes())
            {
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                {
                    IChannelReceiver receiver = channel as IChannelReceiver;
                    if (receiver != null)
                    {
                        urls.AddRange(receiver.GetUrlsForUri(entry.ObjectUri));
                    }
                }
            }
            foreach (ServiceHost serviceHost in _ServiceHosts)
            {
                foreach (ServiceEndpoint endpoint in serviceHost.Description.Endpoints)
                {
                    urls.Add(endpoint.Address.Uri.ToString());
                }
            }
            return string.Join(", ", urls.ToArray());
        }
    }
}
