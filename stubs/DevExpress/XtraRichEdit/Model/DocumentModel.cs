// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. A document held without a visible editor: a hidden
// System.Windows.Forms.RichTextBox that loads and saves RTF, plain text and HTML.
using System;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.XtraRichEdit.Model
{
    public class DocumentModel : IDisposable
    {
        private readonly RichTextBox _Box = new RichTextBox();
        private bool _FromRtf;

        /// <summary>
        /// The text without formatting. After RTF was loaded, the paragraph mark that closes the
        /// document (which some RichTextBox versions keep as a final newline) is not part of it.
        /// </summary>
        public string PlainText
        {
            get
            {
                string text = _Box.Text;
                if (_FromRtf && text.EndsWith("\n", StringComparison.Ordinal))
                    text = text.Substring(0, text.Length - 1);
                return text;
            }
            set
            {
                _FromRtf = false;
                _Box.Text = value ?? string.Empty;
            }
        }

        public string RtfText
        {
            get { return _Box.Rtf; }
            set
            {
                _FromRtf = false;
                if (string.IsNullOrEmpty(value))
                {
                    _Box.Clear();
                }
                else if (value.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
                {
                    _Box.Rtf = value;
                    _FromRtf = true;
                }
                else
                {
                    _Box.Text = value;
                }
            }
        }

        public void Load(string content, DocumentFormat format)
        {
            if (format == DocumentFormat.Rtf)
                RtfText = content;
            else
                PlainText = content;
        }

        public string Save(DocumentFormat format)
        {
            switch (format)
            {
                case DocumentFormat.Rtf:
                    return RtfText;
                case DocumentFormat.Html:
                    return GetHtmlText(null);
                default:
                    return PlainText;
            }
        }

        public string GetHtmlText(IUriProvider uriProvider)
        {
            Document document = new Document(_Box);
            return document.GetHtmlText(document.Range, uriProvider);
        }

        public void Dispose()
        {
            _Box.Dispose();
        }
    }
}
