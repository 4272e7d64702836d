/*
 * One-time test setup. It loads remoting settings from a file in the AppDomain base directory,
 * configures log4net from the application config, registers the server factory, and loads the
 * private and session key files named in appSettings. The static RemoteObjConfigured flag makes
 * later Init calls do nothing.
 */
using System;
using System.Configuration;
using System.Runtime.Remoting;
using log4net.Config;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data;
using SyvaRex.Server.Services.SystemRemote;

namespace SyvaRex.Server.UnitTestInfrastructure.TestBase
{
    public class ConfigurationUtils
    {
        public static bool RemoteObjConfigured;
        private static string _Config = "\\SyvaRex.Tests.dll.config";
        public ConfigurationUtils()
        {
        }

        public ConfigurationUtils(string config)
        {
            // _Config is static, so this applies to every instance, and it takes effect only if
            // Init has not yet run.
            _Config = config;
        }


        public void Init()
        {
            if (!RemoteObjConfigured)
            {
                RemotingConfiguration.Configure(AppDomain.CurrentDomain.BaseDirectory + _Config, false);
                XmlConfigurator.Configure();
                AXServerFactory.Register();

                Cryptography.GetInstance().ConfigurePrivateAndSessionProviders(
                    ConfigurationManager.AppSettings.Get("PrivateKeyFile"),
                    ConfigurationManager.AppSettings.Get("SessionKeyFile"));
              
                RemoteObjConfigured = true;
            }
        }

    }
}
