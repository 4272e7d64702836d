// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. A find dialog for the rich text editor, made of System.Windows.Forms controls and
// searching with RichTextBox.Find.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.Forms
{
    public class SearchTextForm : Form
    {
        private readonly RichTextBox _Editor;
        private readonly TextBox _FindText;
        private readonly CheckBox _MatchCase;

        public SearchTextForm(RichTextBox editor)
        {
            _Editor = editor;
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 80);

            Label label = new Label();
            label.Text = "Find what:";
            label.SetBounds(8, 12, 70, 20);
            _FindText = new TextBox();
            _FindText.SetBounds(80, 9, 180, 20);
            _FindText.Text = editor.SelectedText;
            _MatchCase = new CheckBox();
            _MatchCase.Text = "Match case";
            _MatchCase.SetBounds(80, 40, 120, 20);
            Button findNext = new Button();
            findNext.Text = "Find Next";
            findNext.SetBounds(270, 8, 82, 24);
            findNext.Click += delegate { FindNext(); };
            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.SetBounds(270, 40, 82, 24);
            Controls.AddRange(new Control[] { label, _FindText, _MatchCase, findNext, close });
            AcceptButton = findNext;
            CancelButton = close;
        }

        /// <summary>
        /// Selects the next occurrence after the selection, wrapping to the start once.
        /// </summary>
        public bool FindNext()
        {
            string text = _FindText.Text;
            if (text.Length == 0)
                return false;
            RichTextBoxFinds options = _MatchCase.Checked ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None;
            int start = Math.Min(_Editor.SelectionStart + _Editor.SelectionLength, _Editor.TextLength);
            int found = _Editor.Find(text, start, options);
            if (found < 0 && start > 0)
                found = _Editor.Find(text, 0, options);
            if (found < 0)
            {
                MessageBox.Show(this, "The text was not found.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            _Editor.ScrollToCaret();
            return true;
        }
    }
}
