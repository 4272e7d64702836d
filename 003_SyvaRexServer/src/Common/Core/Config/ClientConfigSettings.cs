/*
 * Rewrites the client remoting section of an XML config file so that each client endpoint points
 * at a new server name or IP and port. It uses the base class to load the file from the path given
 * to the constructor, edits the nodes in memory, and saves the document back to that same path.
 */
using System;
using System.Xml;
using log4net;
using System.Xml.Serialization;
using System.Security;
using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Server.Common.Core.Config
{
    /// <summary>
    /// Class to write to the client.execonfig the ip or name of the remote server  
    /// </summary>
    public class ClientConfigSettings: ConfigSettings
    {
        public ClientConfigSettings(string configFilePath): base(configFilePath)
        {
        }

        public void WriteClientRemotingServerNameOrIP(string serverNameOrIPWithPort)
        {
            XmlDocument configFile = LoadConfigDocument();
            XmlNode remoting =
                configFile.SelectSingleNode("//system.runtime.remoting/application");

            XmlNodeList remotings = remoting.ChildNodes;
            foreach (XmlNode remotingChild in remotings)
            {
                if (remotingChild.Name.Equals("client"))
                {
                    // Only the first child of each client element is rewritten; any later endpoint
                    // elements inside the same client element keep their old url.
                    XmlNode clientWellKnown = remotingChild.FirstChild;
                    XmlAttributeCollection attributeCollection = clientWellKnown.Attributes;
                    XmlAttribute type = attributeCollection["type"];
                    XmlAttribute url = attributeCollection["url"];

                    XmlAttribute typeNew = configFile.CreateAttribute("type");
                    typeNew.Value = type.Value;
                    XmlAttribute urlNew = configFile.CreateAttribute("url");
                    string urlValue = url.Value;
                    string urlEnding = urlValue.Substring(urlValue.LastIndexOf("/"));
                    string newUrlValue = string.Format(@"http://{0}{1}", serverNameOrIPWithPort, urlEnding);
                    urlNew.Value = newUrlValue;

                    // Clearing the collection drops every other attribute on the endpoint element,
                    // so afterwards it carries only type and url, in that order.
                    attributeCollection.RemoveAll();
                    attributeCollection.Append(typeNew);
                    attributeCollection.Append(urlNew);
                }
            }

            configFile.Save(_ConfigFilePath);
        }
    }
}
