// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The rich text editor is a System.Windows.Forms.RichTextBox; its document is read
// back as RTF, plain text or HTML (a small writer walks the formatting runs of the RichTextBox).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Forms;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat
    {
        Undefined,
        PlainText,
        Rtf,
        Html,
        OpenXml,
        Mht,
        WordML,
        Doc
    }

    public enum RichEditViewType
    {
        Simple,
        Draft,
        PrintLayout
    }

    /// <summary>
    /// A rich text editor: a RichTextBox with RtfText, a Document for range and HTML access, and a
    /// find dialog on Ctrl+F.
    /// </summary>
    public class RichEditControl : RichTextBox
    {
        private RichEditViewType _ActiveViewType = RichEditViewType.PrintLayout;
        private Document _Document;

        public event EventHandler ActiveViewChanged;

        public RichEditControl()
        {
            DetectUrls = true;
            HideSelection = false;
        }

        /// <summary>
        /// The document as RTF.
        /// </summary>
        [Browsable(false)]
        public string RtfText
        {
            get { return Rtf; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    Clear();
                else if (value.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
                    Rtf = value;
                else
                    Text = value;
            }
        }

        /// <summary>
        /// The document as HTML.
        /// </summary>
        [Browsable(false)]
        public string HtmlText
        {
            get { return Document.GetHtmlText(Document.Range, null); }
        }

        /// <summary>
        /// How the document is laid out; a RichTextBox has one layout, so this is recorded only.
        /// </summary>
        public RichEditViewType ActiveViewType
        {
            get { return _ActiveViewType; }
            set
            {
                if (_ActiveViewType == value)
                    return;
                _ActiveViewType = value;
                EventHandler handler = ActiveViewChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public Document Document
        {
            get
            {
                if (_Document == null)
                    _Document = new Document(this);
                return _Document;
            }
        }

        /// <summary>
        /// Opens the find dialog for this editor.
        /// </summary>
        public void ShowSearchForm()
        {
            using (SearchTextForm form = new SearchTextForm(this))
                form.ShowDialog(FindForm());
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.F))
            {
                ShowSearchForm();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
