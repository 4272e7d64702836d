/*
 * Holds the saved layout of an entity panel: form size, label column width, splitter position, a
 * version string, a list of row layouts and a VGridControl layout stream. XmlSerializer writes it
 * to a file and reads it back. The stream is left out of the XML, and the VGridControlLayoutData
 * byte array carries its contents instead. RestoreLayoutFromXml returns null when the file is
 * missing or cannot be read, so callers must handle a missing layout.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace SyvaRex.Client.Widgets.Core.Layout
{
    /// <summary>
    /// XmlInclude tells the serializer about GenericEntityPanelRowLayout, because rows sit in an
    /// untyped IList.
    /// </summary>
    [Serializable, XmlInclude(typeof(GenericEntityPanelRowLayout))]
    public class GenericEntityPanelLayout
    {
        private string _Version;
        private float _LabelColumnWidth;
        private int _FormWidth;
        private int _FormHeight;
        private int _SplitterDistance;
        // Layout del DevExpress.XtraVerticalGrid.VGridControl
        private MemoryStream _VGridControlLayoutStream;

        /// <summary>
        /// The list has no setter. When reading XML, XmlSerializer adds row items to this existing
        /// list.
        /// </summary>
        private readonly IList _GenericEntityPanelRows = new ArrayList();

        // Needed for serialization.
        public GenericEntityPanelLayout()
        {
            // Every constructor stamps the executing assembly's version. During deserialization a
            // stored Version element then replaces it.
            _Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public GenericEntityPanelLayout(float labelColumnWidth, int formWidth, int formHeight)
        {
            _LabelColumnWidth = labelColumnWidth;
            _FormWidth = formWidth;
            _FormHeight = formHeight;
            _Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Chains to the three-argument constructor and only adds the splitter distance.
        /// </summary>
        public GenericEntityPanelLayout(float labelColumnWidth, int formWidth, int formHeight, int splitterDistance):this(labelColumnWidth, formWidth, formHeight)
        {
            _SplitterDistance = splitterDistance;
        }

        /// <summary>
        /// This overload sets no label column width, so _LabelColumnWidth stays 0.
        /// </summary>
        public GenericEntityPanelLayout(MemoryStream vGridControlLayoutStream, int formWidth, int formHeight, int splitterDistance)
        {
            _FormWidth = formWidth;
            _FormHeight = formHeight;
            _Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            _SplitterDistance = splitterDistance;
            _VGridControlLayoutStream = vGridControlLayoutStream;
        }        

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public float LabelColumnWidth
        {
            get { return _LabelColumnWidth; }
            set { _LabelColumnWidth = value; }
        }

        public int FormWidth
        {
            get { return _FormWidth; }
            set { _FormWidth = value; }
        }

        public int FormHeight
        {
            get { return _FormHeight; }
            set { _FormHeight = value; }
        }

        public int SplitterDistance
        {
            get { return _SplitterDistance; }
            set { _SplitterDistance = value; }
        }

        /// <summary>
        /// Kept out of the XML; VGridControlLayoutData carries its bytes instead.
        /// </summary>
        [XmlIgnore]
        public MemoryStream VGridControlLayoutStream
        {
            get { return _VGridControlLayoutStream; }
            set { _VGridControlLayoutStream = value; }
        }

        // XML form of the VGridControl layout stream.
        [XmlElement("VGridControlLayoutStream")]
        public byte[] VGridControlLayoutData
        {
            // ToArray copies the whole buffer whatever the Position, so a stream holding 3 bytes
            // with Position 3 still yields 3 bytes. The setter wraps the array in a new stream
            // positioned at 0.
            get { return _VGridControlLayoutStream != null ? _VGridControlLayoutStream.ToArray() : null; }
            set { _VGridControlLayoutStream = value != null ? new MemoryStream(value) : null; }
        }

        [XmlArray("GenericEntityPanelRows"), XmlArrayItem(typeof(GenericEntityPanelRowLayout))]
        public IList GenericEntityPanelRows
        {
            get { return _GenericEntityPanelRows; }
        }

        public void SaveLayoutToXml(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(GenericEntityPanelLayout));
            // StreamWriter replaces any existing file with that name.
            StreamWriter streamWriter = new StreamWriter(fileName);
            serializer.Serialize(streamWriter, this);
            streamWriter.Close();
        }

        public static GenericEntityPanelLayout RestoreLayoutFromXml(string fileName)
        {
            GenericEntityPanelLayout genericEntityPanelLayout = null;

            // A missing file returns null without any message.
            if (File.Exists(fileName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GenericEntityPanelLayout));
                FileStream fileStream = new FileStream(fileName, FileMode.Open);
                try
                {
                    genericEntityPanelLayout = (GenericEntityPanelLayout)serializer.Deserialize(fileStream);
                }
                catch (Exception ex)
                {
                    // A read error is shown in a message box, and null is returned.
                    Common.ANcFactory.Instance().CreateSuperMessageBox(ex.Message, ex);
                }
                finally
                {
                    fileStream.Close();
                }
            }

            return genericEntityPanelLayout;
        }

        public bool HasRows()
        {
            // Returns true only when at least one row exists.
            return (GenericEntityPanelRows != null) && (GenericEntityPanelRows.Count > 0) ? true : false;
        }
    }
}
