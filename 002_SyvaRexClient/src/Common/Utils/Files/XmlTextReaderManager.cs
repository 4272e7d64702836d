using System;
using System.Globalization;
using System.Xml;

namespace SyvaRex.Server.Common.Core.Utils.FileUtils
{
    /// <summary>
    /// Reads single values from small XML files such as ApplicationRequestedDbVersion.xml. It
    /// stands in the namespace of its interface, which the server part declares.
    /// </summary>
    public class XmlTextReaderManager : IXmlTextReaderManager
    {
        /// <summary>
        /// The number held by the first element named xPath in the file, or 0 when the file has
        /// no such element.
        /// </summary>
        public int ReadInt(String pathDir, String xPath)
        {
            using (XmlTextReader reader = new XmlTextReader(pathDir))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == xPath)
                    {
                        return int.Parse(reader.ReadString().Trim(), CultureInfo.InvariantCulture);
                    }
                }
            }
            return 0;
        }
    }
}
