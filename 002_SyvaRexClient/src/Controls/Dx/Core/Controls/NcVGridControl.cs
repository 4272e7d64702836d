/*
 * Saves the vertical grid's layout as indented XML with no declaration, either to a file or to a
 * caller's stream. Both public methods serialize the full layout into a memory stream, rewind it
 * and copy it node by node through RewriteLayout. That copy leaves out every property element
 * named Value, together with its contents.
 */
using System.IO;
using System.Xml;
using DevExpress.XtraVerticalGrid;
using SyvaRex.Client.Common.Utils.Xml;

namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
	public class NcVGridControl : VGridControl
	{
		#region Public Methods

		public void SaveLayoutOnlyToXml(string fileName)
		{
			MemoryStream layoutStream = new MemoryStream();
			SaveLayoutToStream(layoutStream);
			// SaveLayoutToStream leaves the position at the end, so without this rewind the reader
			// would find no XML.
			layoutStream.Position = 0;

			XmlReader reader = XmlReader.Create(layoutStream);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.Indent = true;
			XmlWriter writer = XmlWriter.Create(fileName, settings);

			RewriteLayout(reader, writer);

			// Finalize.

			writer.Flush();
			writer.Close();
			reader.Close();
		}

		public void SaveLayoutOnlyToStram(MemoryStream stream)
		{
			MemoryStream layoutStream = new MemoryStream();
			SaveLayoutToStream(layoutStream);
			layoutStream.Position = 0;

			XmlReader reader = XmlReader.Create(layoutStream);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.Indent = true;
			// With default settings the writer leaves the caller's stream open on Close, and its
			// position stays at the end of the written XML.
			XmlWriter writer = XmlWriter.Create(stream, settings);

			RewriteLayout(reader, writer);

			// Finalize.

			writer.Flush();
			writer.Close();
			reader.Close();
		}

		#endregion

		#region Private Methods

		private static void RewriteLayout(XmlReader reader, XmlWriter writer)
		{
			while (reader.Read())
			{
				// An empty property element named Value has no subtree, so only a non-empty one
				// needs the inner skip loop.
				if (reader.IsStartElement("property") && reader.GetAttribute("name") == "Value")
				{
					// Skip <property name="Value"> nodes.

					if (!reader.IsEmptyElement)
					{
						int depth = reader.Depth;
						// Reads until the depth falls back to the start element's, which lands on
						// its end tag. The outer Read then moves past that tag, so neither tag is
						// written.
						while (reader.Read() && reader.Depth > depth)
						{
						}
					}
					continue;
				}

				XmlUtils.WriteShallowNode(reader, writer);
			}
		}

		#endregion
	}
}
