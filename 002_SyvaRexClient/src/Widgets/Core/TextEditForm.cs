using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// A larger editor for the text of a memo field. Confirm raises RaiseTextFill, whose handler
    /// reads RichText back into the field, and closes the dialog; Cancel closes it without.
    /// </summary>
    public class TextEditForm : KryptonForm, ITextEditForm
    {
        private TextBox _TextBox;
        private KryptonButton _ConfirmButton;
        private KryptonButton _CancelButton;

        public event EventHandler RaiseTextFill;

        public TextEditForm()
        {
            InitializeComponent();

            Text = LocalizationManager.GetLocalizedText("ExpandInputControl");
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
        }

        public TextEditForm(string text)
            : this()
        {
            RichText = text;
        }

        /// <summary>
        /// The text being edited.
        /// </summary>
        public string RichText
        {
            get { return _TextBox.Text; }
            set { _TextBox.Text = value; }
        }

        private void InitializeComponent()
        {
            _TextBox = new TextBox();
            _ConfirmButton = new KryptonButton();
            _CancelButton = new KryptonButton();
            SuspendLayout();

            _TextBox.AcceptsReturn = true;
            _TextBox.AcceptsTab = true;
            _TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _TextBox.Location = new Point(8, 8);
            _TextBox.Multiline = true;
            _TextBox.Name = "_TextBox";
            _TextBox.ScrollBars = ScrollBars.Both;
            _TextBox.Size = new Size(476, 300);
            _TextBox.TabIndex = 0;

            _ConfirmButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ConfirmButton.Location = new Point(298, 318);
            _ConfirmButton.Name = "_ConfirmButton";
            _ConfirmButton.Size = new Size(90, 25);
            _ConfirmButton.TabIndex = 1;
            _ConfirmButton.Values.Image = Resources.tick;
            _ConfirmButton.Click += OnConfirmButtonClick;

            _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(394, 318);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(90, 25);
            _CancelButton.TabIndex = 2;
            _CancelButton.Values.Image = Resources.cross1;

            AcceptButton = _ConfirmButton;
            CancelButton = _CancelButton;
            ClientSize = new Size(492, 351);
            Controls.Add(_TextBox);
            Controls.Add(_ConfirmButton);
            Controls.Add(_CancelButton);
            MinimizeBox = false;
            Name = "TextEditForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }

        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            EventHandler textFill = RaiseTextFill;
            if (textFill != null)
            {
                textFill(this, e);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
