namespace SyvaRex.Client.Common.Utils.Xml
{
    using System;
    using System.Xml;

    /// <summary>
    /// Small helpers for reading and rewriting XML.
    /// </summary>
    public class XmlUtils : IXmlUtils
    {
        /// <summary>
        /// The value of the node's attribute, or null when the node has no such attribute.
        /// </summary>
        public String GetNamedAttributeOfXmlNode(XmlNode node, String attributeName)
        {
            if (node == null || node.Attributes == null)
            {
                return null;
            }
            XmlAttribute attribute = node.Attributes[attributeName];
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// Writes the node the reader stands on, without its children: an element's start tag
        /// with its attributes (closed at once when it is empty), an end tag, or a text,
        /// whitespace, CDATA, comment, processing instruction or document type node. Callers
        /// copy a whole document by calling this after every Read.
        /// </summary>
        public static void WriteShallowNode(XmlReader reader, XmlWriter writer)
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    bool isEmpty = reader.IsEmptyElement;
                    writer.WriteAttributes(reader, true);
                    if (isEmpty)
                    {
                        writer.WriteEndElement();
                    }
                    break;
                case XmlNodeType.Text:
                    writer.WriteString(reader.Value);
                    break;
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    writer.WriteWhitespace(reader.Value);
                    break;
                case XmlNodeType.CDATA:
                    writer.WriteCData(reader.Value);
                    break;
                case XmlNodeType.EntityReference:
                    writer.WriteEntityRef(reader.Name);
                    break;
                case XmlNodeType.XmlDeclaration:
                case XmlNodeType.ProcessingInstruction:
                    writer.WriteProcessingInstruction(reader.Name, reader.Value);
                    break;
                case XmlNodeType.DocumentType:
                    writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
                    break;
                case XmlNodeType.Comment:
                    writer.WriteComment(reader.Value);
                    break;
                case XmlNodeType.EndElement:
                    writer.WriteFullEndElement();
                    break;
            }
        }
    }
}
