/*
 * Declares one lookup that returns a named attribute of an XmlNode as a string.
 */
namespace SyvaRex.Client.Common.Utils.Xml
{
    using System;
    using System.Xml;

    public interface IXmlUtils
    {
        String GetNamedAttributeOfXmlNode(XmlNode node, String attributeName);
    }
}
