// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Converters between edit values (strings) and a document model, which is a hidden
// System.Windows.Forms.RichTextBox; they turn RTF into plain text and back.
using System.Text;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraEditors.Controls.Rtf
{
    public abstract class EditValueToDocumentModelConverter
    {
        public abstract void ConvertToDocumentModel(DocumentModel documentModel, object value);
    }

    public abstract class DocumentModelToEditValueConverter
    {
        public abstract object ConvertToEditValue(DocumentModel documentModel);
    }

    /// <summary>
    /// Loads a string in the given format (RTF or plain text) into a document model.
    /// </summary>
    public class StringEditValueToDocumentModelConverter : EditValueToDocumentModelConverter
    {
        public StringEditValueToDocumentModelConverter(DocumentFormat format, Encoding encoding)
        {
            Format = format;
            Encoding = encoding;
        }

        public DocumentFormat Format { get; private set; }
        public Encoding Encoding { get; private set; }

        public override void ConvertToDocumentModel(DocumentModel documentModel, object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            documentModel.Load(text, Format);
        }
    }

    /// <summary>
    /// Saves a document model as a string in the given format (RTF, plain text or HTML).
    /// </summary>
    public class DocumentModelToStringConverter : DocumentModelToEditValueConverter
    {
        public DocumentModelToStringConverter(DocumentFormat format, Encoding encoding)
        {
            Format = format;
            Encoding = encoding;
        }

        public DocumentFormat Format { get; private set; }
        public Encoding Encoding { get; private set; }

        public override object ConvertToEditValue(DocumentModel documentModel)
        {
            return documentModel.Save(Format);
        }
    }
}
