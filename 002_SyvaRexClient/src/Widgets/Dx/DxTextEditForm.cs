using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// A larger editor for the formatted (RTF) text of a rich memo field. Confirm raises
    /// RaiseTextFill, whose handler reads RichText back into the field, and closes the dialog;
    /// Cancel closes it without.
    /// </summary>
    public class DxTextEditForm : XtraForm, ITextEditForm
    {
        private RichEditControl _RichEditControl;
        private SimpleButton _ConfirmButton;
        private SimpleButton _CancelButton;

        public event EventHandler RaiseTextFill;

        public DxTextEditForm()
        {
            InitializeComponent();

            Text = LocalizationManager.GetLocalizedText("ExpandInputControl");
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
        }

        /// <summary>
        /// The text being edited, in RTF.
        /// </summary>
        public string RichText
        {
            get { return _RichEditControl.RtfText; }
            set { _RichEditControl.RtfText = value; }
        }

        private void InitializeComponent()
        {
            _RichEditControl = new RichEditControl();
            _ConfirmButton = new SimpleButton();
            _CancelButton = new SimpleButton();
            SuspendLayout();
            // _RichEditControl
            _RichEditControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _RichEditControl.Location = new Point(8, 8);
            _RichEditControl.Name = "_RichEditControl";
            _RichEditControl.Size = new Size(576, 384);
            _RichEditControl.TabIndex = 0;
            // _ConfirmButton
            _ConfirmButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ConfirmButton.Image = Resources.tick;
            _ConfirmButton.Location = new Point(420, 400);
            _ConfirmButton.Name = "_ConfirmButton";
            _ConfirmButton.Size = new Size(81, 27);
            _ConfirmButton.TabIndex = 1;
            _ConfirmButton.Click += OnConfirmButtonClick;
            // _CancelButton
            _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Image = Resources.cross1;
            _CancelButton.Location = new Point(503, 400);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(81, 27);
            _CancelButton.TabIndex = 2;
            // DxTextEditForm
            CancelButton = _CancelButton;
            ClientSize = new Size(592, 435);
            Controls.Add(_RichEditControl);
            Controls.Add(_ConfirmButton);
            Controls.Add(_CancelButton);
            Name = "DxTextEditForm";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            if (RaiseTextFill != null)
            {
                RaiseTextFill(this, e);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
