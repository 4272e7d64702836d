using Af.Server.Upgrade;
using SyvaRex.Client.Common;

namespace Af.Client
{
    /// <summary>
    /// The Af application on the client framework. In local mode the database is prepared before
    /// the server starts in this process.
    /// </summary>
    public class AfApplication : NcApplication
    {
        public AfApplication(string configPathAndFileName, string applicationName)
            : base(configPathAndFileName, applicationName)
        {
        }

        protected override void UpgradeDatabase()
        {
            DatabaseSetup.Run();
        }
    }
}
