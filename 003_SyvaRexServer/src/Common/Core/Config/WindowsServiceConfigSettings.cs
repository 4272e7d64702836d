/*
 * Passes the configuration file path unchanged to ConfigSettings and adds nothing else.
 */
namespace SyvaRex.Server.Common.Core.Config
{
    public class WindowsServiceConfigSettings : ConfigSettings
    {
        public WindowsServiceConfigSettings(string configFilePath)
            : base(configFilePath)
        {
        }
    }
}
