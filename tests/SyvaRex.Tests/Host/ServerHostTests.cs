using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Af.Server.Data.Enumerations;
using Af.Server.Services;
using Af.Server.WCFServices;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Services;
using SyvaRex.Server.WCFServices;
using SyvaRex.Server.WCFServices.ContractsOperationBehavior;
using Xunit;

namespace SyvaRex.Tests.Host
{
    /// <summary>
    /// Starts the server host program as a process and reaches it the two ways a client does:
    /// .NET Remoting (log in, ping, one Af call with the session) and WCF over NetTcp (ping, one
    /// Af call).
    /// </summary>
    public class ServerHostTests : IDisposable
    {
        private const string RemotingUrl = "http://127.0.0.1:8100/";
        private static bool _ClientChannelRegistered;

        private readonly Process _Host;
        private readonly StringBuilder _HostOutput = new StringBuilder();
        private readonly ManualResetEvent _Ready = new ManualResetEvent(false);
        private volatile bool _Started;

        public ServerHostTests()
        {
            var startInfo = new ProcessStartInfo("mono", "--debug \"" + HostExePath() + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(HostExePath())
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            _Host = new Process { StartInfo = startInfo };
            _Host.OutputDataReceived += (sender, e) =>
            {
                lock (_HostOutput)
                {
                    _HostOutput.AppendLine(e.Data);
                }
                _Started |= e.Data != null && e.Data.StartsWith("Server host ready");
                if (e.Data == null || _Started)
                {
                    _Ready.Set();
                }
            };
            _Host.Start();
            _Host.BeginOutputReadLine();
        }

        [Fact]
        public void LogsInAndPingsThroughRemotingAndWcf()
        {
            Assert.True(_Ready.WaitOne(TimeSpan.FromSeconds(120)) && _Started, "The host did not start:\n" + _HostOutput);
            RegisterBinaryClientChannel();

            var securityFacade = (SecurityFacade)Activator.GetObject(typeof(SecurityFacade), RemotingUrl + "SecurityFacade.rem");
            var coreFacade = (CoreFacade)Activator.GetObject(typeof(CoreFacade), RemotingUrl + "CoreFacade.rem");
            var afFacade = (AfFacade)Activator.GetObject(typeof(AfFacade), RemotingUrl + "AfFacade.rem");
            Cryptography.GetInstance().ConfigurePublicKeyProvider(null);
            LoginDTO login = securityFacade.Login("admin", Cryptography.GetInstance().Encrypt("Start123"), false);
            Assert.Equal("admin", login.SystemUserEntity.Username);
            Assert.True(coreFacade.PingServer());
            // The host checks the session the login handed out.
            Assert.True(afFacade.GetFirstUncompletedPageNumber(login.IdSession) >= 0);

            // Calls without a session: mono's NetDataContractSerializer writes a number held in an
            // object-typed member (SessionDTO.IdSession) in a form it cannot read back.
            var binding = new NetTcpBinding(SecurityMode.None);
            var coreFactory = new ChannelFactory<ICoreFacadeService>(binding, "net.tcp://127.0.0.1:8101/CoreFacadeService");
            var afFactory = new ChannelFactory<IAfFacadeService>(binding, "net.tcp://127.0.0.1:8103/AfFacadeService");
            UseNetDataContractSerializerAttribute.ApplyTo(coreFactory.Endpoint);
            UseNetDataContractSerializerAttribute.ApplyTo(afFactory.Endpoint);
            RunOnOwnThread(() =>
            {
                try
                {
                    Assert.True(coreFactory.CreateChannel().PingServer());
                    Assert.NotNull(afFactory.CreateChannel().UserSetting(AfEnumerations.UserSettingsKeys.TasksPerPage));
                }
                finally
                {
                    coreFactory.Abort();
                    afFactory.Abort();
                }
            });
        }

        public void Dispose()
        {
            if (!_Host.HasExited)
            {
                _Host.Kill();
            }
            _Host.WaitForExit(10000);
        }

        /// <summary>
        /// Mono's WCF client leaves an ambient System.Transactions transaction on the calling
        /// thread, which the database work of later tests on that thread would join.
        /// </summary>
        private static void RunOnOwnThread(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// The binary formatter: with the SOAP one of the default client channel, mono fails to
        /// read back the DateTime values of the user entity the login returns.
        /// </summary>
        private static void RegisterBinaryClientChannel()
        {
            if (_ClientChannelRegistered)
            {
                return;
            }
            // Mono's binary client sink never closes the HTTP response, so each call keeps its
            // connection busy: more than the default two connections are needed.
            ServicePointManager.FindServicePoint(new Uri(RemotingUrl)).ConnectionLimit = 10;
            IDictionary properties = new Hashtable { { "name", "serverHostTestClient" }, { "priority", "10" } };
            ChannelServices.RegisterChannel(new HttpClientChannel(properties, new BinaryClientFormatterSinkProvider()), false);
            _ClientChannelRegistered = true;
        }

        /// <summary>
        /// The host's build output of the same configuration as this test assembly's.
        /// </summary>
        private static string HostExePath()
        {
            var testDirectory = new DirectoryInfo(Path.GetDirectoryName(typeof(ServerHostTests).Assembly.Location));
            string configuration = testDirectory.Parent.Name;
            DirectoryInfo root = testDirectory;
            while (!File.Exists(Path.Combine(root.FullName, "All.slnx")))
            {
                root = root.Parent;
            }
            return Path.Combine(root.FullName, "start", "Af.Server.Host", "bin", configuration, testDirectory.Name, "Af.Server.Host.exe");
        }
    }
}
