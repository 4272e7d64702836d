// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The document of a rich text editor, read from the System.Windows.Forms.RichTextBox
// it belongs to; GetHtmlText writes the formatting runs (font, size, style, colour, alignment) as
// HTML.
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.XtraRichEdit.API.Native
{
    /// <summary>
    /// A span of the document, in characters.
    /// </summary>
    public class DocumentRange
    {
        public DocumentRange(int start, int length)
        {
            Start = Math.Max(0, start);
            Length = Math.Max(0, length);
        }

        public int Start { get; private set; }
        public int Length { get; private set; }
        public int End { get { return Start + Length; } }
    }

    public class Document
    {
        private readonly RichTextBox _Box;

        public Document(RichTextBox box)
        {
            _Box = box;
        }

        /// <summary>
        /// The whole document.
        /// </summary>
        public DocumentRange Range
        {
            get { return new DocumentRange(0, _Box.TextLength); }
        }

        public string Text
        {
            get { return _Box.Text; }
            set { _Box.Text = value ?? string.Empty; }
        }

        public string RtfText
        {
            get { return _Box.Rtf; }
            set { _Box.Rtf = value; }
        }

        public DocumentRange Selection
        {
            get { return new DocumentRange(_Box.SelectionStart, _Box.SelectionLength); }
            set
            {
                if (value != null)
                    _Box.Select(value.Start, value.Length);
            }
        }

        public string GetText(DocumentRange range)
        {
            DocumentRange r = Clip(range);
            return _Box.Text.Substring(r.Start, r.Length);
        }

        public string GetRtfText(DocumentRange range)
        {
            DocumentRange r = Clip(range);
            if (r.Start == 0 && r.Length == _Box.TextLength)
                return _Box.Rtf;
            return HtmlWriter.WithSelection(_Box, r, delegate { return _Box.SelectedRtf; });
        }

        /// <summary>
        /// The range as an HTML document. Pictures in the text are not written; the URI provider is
        /// kept for callers that pass one.
        /// </summary>
        public string GetHtmlText(DocumentRange range, IUriProvider uriProvider)
        {
            return new HtmlWriter(_Box).Write(Clip(range));
        }

        public void AppendText(string text)
        {
            _Box.AppendText(text ?? string.Empty);
        }

        private DocumentRange Clip(DocumentRange range)
        {
            int length = _Box.TextLength;
            if (range == null)
                return new DocumentRange(0, length);
            int start = Math.Min(range.Start, length);
            return new DocumentRange(start, Math.Min(range.Length, length - start));
        }

        /// <summary>
        /// Walks a RichTextBox character by character and writes runs of equal formatting as HTML.
        /// </summary>
        internal class HtmlWriter
        {
            private readonly RichTextBox _Box;

            public HtmlWriter(RichTextBox box)
            {
                _Box = box;
            }

            public static string WithSelection(RichTextBox box, DocumentRange range, Func<string> read)
            {
                int oldStart = box.SelectionStart;
                int oldLength = box.SelectionLength;
                try
                {
                    box.Select(range.Start, range.Length);
                    return read();
                }
                finally
                {
                    box.Select(oldStart, oldLength);
                }
            }

            public string Write(DocumentRange range)
            {
                StringBuilder html = new StringBuilder();
                html.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/></head><body>");
                string text = _Box.Text;
                int oldStart = _Box.SelectionStart;
                int oldLength = _Box.SelectionLength;
                try
                {
                    int position = range.Start;
                    int end = range.End;
                    bool paragraphOpen = false;
                    while (position < end)
                    {
                        int lineEnd = text.IndexOf('\n', position);
                        if (lineEnd < 0 || lineEnd > end)
                            lineEnd = end;
                        _Box.Select(position, 0);
                        string align = AlignmentName(_Box.SelectionAlignment);
                        html.Append("<p style=\"margin:0;text-align:").Append(align).Append("\">");
                        paragraphOpen = true;
                        WriteRuns(html, text, position, lineEnd);
                        if (lineEnd == position)
                            html.Append("&nbsp;");
                        html.Append("</p>");
                        paragraphOpen = false;
                        position = lineEnd + 1;
                    }
                    if (paragraphOpen)
                        html.Append("</p>");
                }
                finally
                {
                    _Box.Select(oldStart, oldLength);
                }
                html.Append("</body></html>");
                return html.ToString();
            }

            private void WriteRuns(StringBuilder html, string text, int start, int end)
            {
                int runStart = start;
                string runStyle = null;
                for (int i = start; i <= end; i++)
                {
                    string style = i < end ? StyleAt(i) : null;
                    if (i < end && style == runStyle)
                        continue;
                    if (runStyle != null && i > runStart)
                    {
                        html.Append("<span style=\"").Append(runStyle).Append("\">");
                        html.Append(Encode(text.Substring(runStart, i - runStart)));
                        html.Append("</span>");
                    }
                    runStart = i;
                    runStyle = style;
                }
            }

            private string StyleAt(int index)
            {
                _Box.Select(index, 1);
                Font font = _Box.SelectionFont;
                Color color = _Box.SelectionColor;
                StringBuilder style = new StringBuilder();
                if (font != null)
                {
                    style.Append("font-family:'").Append(font.FontFamily.Name.Replace("'", "")).Append("';");
                    style.Append("font-size:").Append(font.SizeInPoints.ToString("0.##", CultureInfo.InvariantCulture)).Append("pt;");
                    if (font.Bold)
                        style.Append("font-weight:bold;");
                    if (font.Italic)
                        style.Append("font-style:italic;");
                    if (font.Underline || font.Strikeout)
                        style.Append("text-decoration:").Append(font.Underline ? "underline" : "").Append(font.Underline && font.Strikeout ? " " : "").Append(font.Strikeout ? "line-through" : "").Append(";");
                }
                if (!color.IsEmpty)
                    style.Append("color:#").Append(color.R.ToString("X2")).Append(color.G.ToString("X2")).Append(color.B.ToString("X2")).Append(";");
                return style.ToString();
            }

            private static string AlignmentName(HorizontalAlignment alignment)
            {
                switch (alignment)
                {
                    case HorizontalAlignment.Center: return "center";
                    case HorizontalAlignment.Right: return "right";
                    default: return "left";
                }
            }

            private static string Encode(string text)
            {
                return WebUtility.HtmlEncode(text.Replace("\r", string.Empty)).Replace("\t", "&emsp;").Replace("  ", "&nbsp; ");
            }
        }
    }
}
