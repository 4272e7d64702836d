/*
 * Reads application settings and edits targeted parts of an XML configuration file on disk: the
 * appSettings entries, the NHibernate connection string, log4net switches and file path, and the
 * remoting channel port and ref. Each write method loads a fresh copy of the file through
 * LoadConfigDocument, changes nodes in memory, and saves it back to the same path. Nothing is
 * cached between calls, so each call sees the edits made by the previous ones. The static
 * LoadConfig and SaveConfig work apart from the instance path and serialize a whole Configuration
 * object to and from any file.
 */
using System;
using System.Xml;
using System.IO;
using log4net;
using System.Configuration;
using System.Xml.Serialization;
using System.Security;
using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Server.Common.Core.Config
{
    /// <summary>
    /// The ConfigSettingsreads and writes to the configuration Xml file. 
    /// It can be used at runtime to change application settings.
    /// </summary>
    public class ConfigSettings
    {
        /// <summary>
        /// Set once by the constructor and used by every load and save, so one instance always
        /// edits one file.
        /// </summary>
        protected readonly string _ConfigFilePath;

        public ConfigSettings(string configFilePath)
        {
            _ConfigFilePath = configFilePath;
        }

        /// <summary>
        /// Method to read a value from the config file.
        /// </summary>
        public string ReadSetting(string key)
        {
            // Reads through ConfigurationManager, which does not consult _ConfigFilePath; the
            // value comes from the running application's own configuration.
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// This method will write a new Connection String with a new Database name 
        /// </summary>
        /// <param name="value">the new connection string</param>
        public void WriteConnectionString(string value)
        {
            XmlDocument configFile = LoadConfigDocument();
            XmlNamespaceManager mns = new XmlNamespaceManager(configFile.NameTable);
            // Binds the HC prefix to the NHibernate configuration namespace. XPath names without a
            // prefix match only elements in no namespace, so without this the query below would
            // find nothing.
            mns.AddNamespace("HC", "urn:nhibernate-configuration-2.2");
            // Matches the connection.connection_string property inside the session-factory named
            // NHibernate.Nc. If either element is absent, the result is null and the next line
            // throws NullReferenceException before anything is saved.
            XmlNode connectionStringNode =
                configFile.SelectSingleNode("//HC:session-factory[@name='NHibernate.Nc']/HC:property[@name='connection.connection_string']", mns);
            // Setting InnerText replaces the whole previous content of the property element.
            connectionStringNode.InnerText = value;
            configFile.Save(_ConfigFilePath);
        }

        /// <summary>
        /// This will change the log4net debug
        /// </summary>
        /// <param name="debug"></param>
        public void WriteLog4net(bool debug)
        {
            XmlDocument configFile = LoadConfigDocument();
            XmlNode log4netSection =
                configFile.SelectSingleNode("//log4net");
            if (log4netSection == null)
            {
                throw new InvalidOperationException("log4net section not found in config file.");
            }

            XmlAttributeCollection attributeCollection = log4netSection.Attributes;
            XmlAttribute threshold = attributeCollection["threshold"];

            XmlAttribute newThreshold = configFile.CreateAttribute("threshold");
            // The threshold attribute is added only when enabling and missing. When disabling and
            // it is absent, the loop below finds nothing, so no threshold attribute is written.
            if (debug && threshold == null)
            {
                attributeCollection.Append(newThreshold);
            }

            foreach (XmlAttribute attribute in attributeCollection)
            {
                if (attribute.Name != null && attribute.Name.Equals("threshold"))
                {
                    // Maps true to ON and false to OFF, whether the attribute already existed or
                    // was appended just above.
                    attribute.Value = debug ? "ON" : "OFF";
                }
            }

            XmlAttribute newDebug = configFile.CreateAttribute("debug");
            newDebug.Value = "true";
            // XmlAttributeCollection.Append replaces any existing attribute with the same name, so
            // enabling twice still leaves a single debug attribute set to true.
            if (debug)
            {
                attributeCollection.Append(newDebug);
            }
            else
            {
                attributeCollection.Remove(attributeCollection["debug"]);
            }
            configFile.Save(_ConfigFilePath);
        }

        /// <summary>
        /// This will change the log4net file path
        /// </summary>
        /// <param name="path"></param>
        public void WriteLog4netAppenderFilePath(string path)
        {
            XmlDocument configFile = LoadConfigDocument();
            // Tries the param child of an appender first and sets its File attribute. If there is
            // none, it falls back to the file element and its value attribute. In both branches
            // only the first matching node is changed. For example, path C:\Logs becomes
            // C:\Logs\log.txt.
            XmlNode file =
                configFile.SelectSingleNode("//log4net/appender/param");

            if (file == null)
            {
                file =
                configFile.SelectSingleNode("//log4net/appender/file");
                XmlAttributeCollection attributeCollection = file.Attributes;
                foreach (XmlAttribute attribute in attributeCollection)
                {
                    if (attribute.Name != null && attribute.Name.Equals("value"))
                    {
                        attribute.Value = path + "\\log.txt";
                    }
                }
            }
            else
            {
                XmlAttributeCollection attributeCollection = file.Attributes;
                foreach (XmlAttribute attribute in attributeCollection)
                {
                    if (attribute.Name != null && attribute.Name.Equals("File"))
                    {
                        attribute.Value = path + "\\log.txt";
                    }
                }
            }

            configFile.Save(_ConfigFilePath);
        }

        public void WriteWinServiceRemotingChannelPort(Int32 value)
        {
            XmlDocument configFile = LoadConfigDocument();
            XmlNode channel =
                configFile.SelectSingleNode("//system.runtime.remoting/application/channels/channel");
            if (channel == null)
            {
                throw new InvalidOperationException("channel section not found in config file.");
            }

            XmlAttributeCollection attributeCollection = channel.Attributes;
            // Only an existing port attribute is rewritten; if the channel has none, nothing
            // changes, but the file is still saved.
            foreach (XmlAttribute attribute in attributeCollection)
            {
                if (attribute.Name != null && attribute.Name.Equals("port"))
                {
                    attribute.Value = value.ToString();
                }
            }

            configFile.Save(_ConfigFilePath);
        }

        public void WriteWinServiceRemotingChannelRef(String value)
        {
            XmlDocument configFile = LoadConfigDocument();
            XmlNode channel =
                configFile.SelectSingleNode("//system.runtime.remoting/application/channels/channel");
            if (channel == null)
            {
                throw new InvalidOperationException("channel section not found in config file.");
            }

            XmlAttributeCollection attributeCollection = channel.Attributes;
            foreach (XmlAttribute attribute in attributeCollection)
            {
                if (attribute.Name != null && attribute.Name.Equals("ref"))
                {
                    attribute.Value = value;
                }
            }

            configFile.Save(_ConfigFilePath);
        }

        /// <summary>
        /// Method to write a value to the config file.
        /// </summary>
        public void WriteSetting(string key, string value)
        {
            XmlDocument configFile = LoadConfigDocument();
            XmlNode appSettingsSection =
                configFile.SelectSingleNode("//appSettings");
            if (appSettingsSection == null)
            {
                throw new InvalidOperationException("appSettings section not found in config file.");
            }

            // Reuses an existing add element for the key, so repeated writes update one entry
            // instead of creating duplicates.
            XmlElement keyValue = FindAddElement(appSettingsSection, key);

            if (keyValue != null)
            {
                keyValue.SetAttribute("value", value);
            }
            else
            {
                // A missing key gets a new add element appended at the end of appSettings.
                keyValue = configFile.CreateElement("add");
                keyValue.SetAttribute("key", key);
                keyValue.SetAttribute("value", value);
                appSettingsSection.AppendChild(keyValue);
            }
            configFile.Save(_ConfigFilePath);
        }

        public void RemoveSetting(string key)
        {
            XmlDocument configFile = LoadConfigDocument();
            XmlNode appSettingsSection =
                configFile.SelectSingleNode("//appSettings");

            // Any NullReferenceException raised inside this block is rethrown as an Exception that
            // names the key and wraps the original. The InvalidOperationException for a missing
            // appSettings section is not caught and passes through unchanged.
            try
            {
                if (appSettingsSection == null)
                {
                    throw new InvalidOperationException("appSettings section not found in config file.");
                }

                appSettingsSection.RemoveChild(FindAddElement(appSettingsSection, key));
                configFile.Save(_ConfigFilePath);
            }
            catch (NullReferenceException e)
            {
                throw new Exception(string.Format("The key {0} does not exist.", key), e);
            }

        }

        private static XmlElement FindAddElement(XmlNode node, string key)
        {
            // "add" searches only the direct children of the given node, so add elements in other
            // sections are not matched.
            foreach (XmlNode addNode in node.SelectNodes("add"))
            {
                XmlElement element = addNode as XmlElement;
                // A null key is compared as an empty string. Elements without a key attribute are
                // skipped, and when several match, the first in document order is returned.
                if (element != null && element.HasAttribute("key") && element.GetAttribute("key") == (key ?? String.Empty))
                {
                    return element;
                }
            }
            return null;
        }

        protected XmlDocument LoadConfigDocument()
        {
            XmlDocument configFile = null;
            try
            {
                configFile = new XmlDocument();
                // With no resolver, loading does not fetch external resources such as DTDs or
                // entities referenced by the file.
                configFile.XmlResolver = null;
                configFile.Load(_ConfigFilePath);

                return configFile;
            }
            catch (FileNotFoundException e)
            {
                // Only FileNotFoundException is wrapped; other failures, such as malformed XML or
                // a missing directory, propagate as thrown by XmlDocument.Load.
                throw new Exception("No configuration file found.", e);
            }
        }

        public static Configuration LoadConfig(string path)
        {
            Configuration config;
            // The using block closes the stream even if deserialization throws; File.OpenRead
            // throws if the file does not exist.
            using (FileStream rdr = File.OpenRead(path))
            {
                config = new XmlSerializer(typeof(Configuration)).Deserialize(rdr)
                       as Configuration;
            }
            return config;
        }

        public static void SaveConfig(Configuration config, string path)
        {
            // Create truncates any existing file, so no bytes of the old file remain.
            using (FileStream iw = File.Create(path))
            {
                new XmlSerializer(typeof(Configuration)).Serialize(iw, config);
            }
        }
    }
}
