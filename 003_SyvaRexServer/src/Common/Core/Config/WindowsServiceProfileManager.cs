/*
 * Keeps a small XML settings file for a Windows service under the machine's common application
 * data folder, and reads or writes single values in it. For application name N the file is
 * <CommonApplicationData>\NService\NServiceUser.xml. GetValue and SetValue both create the folder
 * and a default file on first use, load the whole document, move to the AppSettings root and act
 * on one child element. The type also builds paths to the service's .exe.config, either in that
 * folder or next to the running assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace SyvaRex.Server.Common.Core.Config
{
    public class WindowsServiceProfileManager
    {
        /// <summary>
        /// This is the machine-wide CommonApplicationData folder, not a per-user profile; it is
        /// read once, when the type is first used.
        /// </summary>
        static readonly string _UserProfileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private readonly string _ApplicationName;
        private readonly string _WindowsServiceAppDirectory;
        private readonly string _ConfigFileName;

        public WindowsServiceProfileManager(string applicationName)
        {
            _ApplicationName = applicationName;
            _ConfigFileName = _ApplicationName + "ServiceUser.xml";
            _WindowsServiceAppDirectory = _ApplicationName + "Service";
        }


        /// <summary>
        /// Key must be a direct child of AppSettings; if it is missing, it is added as a new
        /// child element of AppSettings.
        /// </summary>
        public void SetValue(string key, string value)
        {
            var dir = GetNcAppDirectory();
            var configFilePath = dir + "\\" + _ConfigFileName;

            if (!File.Exists(configFilePath))
            {
                CreateUserConfigFile(configFilePath);
            }
            XmlTextWriter writer;
            var sr = File.OpenText(configFilePath);
            var doc = new XmlDocument();
            // With no XmlResolver, DTDs or external entities referenced by the file are not
            // fetched while it loads.
            doc.XmlResolver = null;
            doc.LoadXml(sr.ReadToEnd());
            sr.Close();

            var nav = doc.CreateNavigator();
            nav.MoveToChild("AppSettings", string.Empty);
            if (nav.MoveToChild(key, string.Empty))
            {
                // An existing element has its text replaced; a missing one is appended at the end
                // of AppSettings as <key>value</key>.
                nav.SetValue(value);
            }
            else
            {
                nav.AppendChildElement(string.Empty, key, string.Empty, value);
            }
            // The whole document is written back over the file as indented UTF-8, so the other
            // settings are rewritten along with the changed one.
            writer = new XmlTextWriter(configFilePath, Encoding.UTF8) {Formatting = Formatting.Indented};
            doc.WriteTo(writer);
            writer.Close();
        }

        public string GetNcAppDirectory()
        {
            var appPath = _UserProfileDirectory + "\\" + _WindowsServiceAppDirectory;
            if (!Directory.Exists(appPath))
            {
                Directory.CreateDirectory(appPath);
            }
            return appPath;
        }

        private static void CreateUserConfigFile(string configFilePath)
        {
            // CreateText leaves an empty file in place before the XmlTextWriter overwrites it with
            // the default settings.
            var sw = File.CreateText(configFilePath);
            sw.Close();

            var writer = new XmlTextWriter(configFilePath, Encoding.UTF8) {Formatting = Formatting.Indented};
            WriteDefaultContent(writer);
            writer.Close();
        }

        public string GetValue(string key)
        {
            var appPath = _UserProfileDirectory + "\\" + _WindowsServiceAppDirectory;
            var configFilePath = appPath + "\\" + _ConfigFileName;
            if (!Directory.Exists(appPath))
            {
                Directory.CreateDirectory(appPath);
            }

            if (!File.Exists(configFilePath))
            {
                CreateUserConfigFile(configFilePath);
            }
            var sr = File.OpenText(configFilePath);
            var doc = new XmlDocument();
            doc.XmlResolver = null;

            doc.LoadXml(sr.ReadToEnd());
            sr.Close();

            var nav = doc.CreateNavigator();
            nav.MoveToChild("AppSettings", string.Empty);
            // An unknown key leaves the navigator on AppSettings and
            // its whole content is returned.
            nav.MoveToChild(key, string.Empty);

            // For a simple element, InnerXml is its text with XML escaping kept, so a stored &
            // comes back as &amp;.
            return nav.InnerXml;
        }

        private static void WriteDefaultContent(XmlWriter writer)
        {
           writer.WriteStartElement("AppSettings");
            writer.WriteElementString("DefaultDatabaseName", "Northwind");
            writer.WriteElementString("EnableLogging", "True");
            writer.WriteElementString("EnableAutomaticSqlServerSearching", "True");
            writer.WriteEndElement();
        }

        public bool EnableLogging()
        {
            // bool.Parse accepts only true or false, in any letter case. Any other text throws
            // FormatException, including the AppSettings content returned for a missing key.
            return bool.Parse(GetValue("EnableLogging"));
        }

        public bool EnableAutomaticSqlServerSearching()
        {
            return bool.Parse(GetValue("EnableAutomaticSqlServerSearching"));
        }

        public string GetCommonApplicationDataExeConfigFileNameAndPath(string windowsServiceName)
        {
            // For service name S this gives <folder>\S.exe.config; calling it also creates the
            // folder if it is absent.
            return GetNcAppDirectory() + "\\" + windowsServiceName + ".exe.config";
        }
        public string GetCommonApplicationDataExeConfigFileNameAndPath()
        {
            return GetNcAppDirectory() + "\\" + _ApplicationName + ".Server.WindowsService.exe.config";
        }

        public string GetBinServiceConfigFileNameAndPath()
        {
            // Uses the executing assembly's folder instead of the common data folder, so the
            // result does not depend on the settings file.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                                     + "\\" + _ApplicationName + ".Server.WindowsService.exe.config";
        }
    }
}
