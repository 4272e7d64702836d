using System;

namespace Af.Client
{
    /// <summary>
    /// Starts the Af client: the SyvaRex client framework with its configuration file.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new AfApplication(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, "Af").Run();
        }
    }
}
