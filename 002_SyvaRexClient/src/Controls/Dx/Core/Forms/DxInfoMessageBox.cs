using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyvaRex.Client.Common;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// A modal box with an information for the user (for example why an action is not
    /// allowed) and an OK button; the error box with details is DxSuperMessageBox.
    /// </summary>
    public class DxInfoMessageBox : XtraForm
    {
        private PictureBox _IconPictureBox;
        private LabelControl _MessageLabel;
        private SimpleButton _OkButton;

        public DxInfoMessageBox(string message)
        {
            InitializeComponent();
            Text = LocalizationManager.GetLocalizedText(NcResx.TitleInformation);
            _OkButton.Text = "OK";
            _MessageLabel.Text = message;
        }

        private void InitializeComponent()
        {
            _IconPictureBox = new PictureBox();
            _MessageLabel = new LabelControl();
            _OkButton = new SimpleButton();
            SuspendLayout();
            // _IconPictureBox
            _IconPictureBox.Image = SystemIcons.Information.ToBitmap();
            _IconPictureBox.Location = new Point(12, 12);
            _IconPictureBox.Name = "_IconPictureBox";
            _IconPictureBox.Size = new Size(32, 32);
            _IconPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            // _MessageLabel
            _MessageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _MessageLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            _MessageLabel.AutoSizeMode = LabelAutoSizeMode.None;
            _MessageLabel.Location = new Point(56, 12);
            _MessageLabel.Name = "_MessageLabel";
            _MessageLabel.Size = new Size(336, 84);
            // _OkButton
            _OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _OkButton.DialogResult = DialogResult.OK;
            _OkButton.Location = new Point(312, 106);
            _OkButton.Name = "_OkButton";
            _OkButton.Size = new Size(80, 26);
            _OkButton.TabIndex = 0;
            // DxInfoMessageBox
            AcceptButton = _OkButton;
            CancelButton = _OkButton;
            ClientSize = new Size(404, 144);
            Controls.Add(_IconPictureBox);
            Controls.Add(_MessageLabel);
            Controls.Add(_OkButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DxInfoMessageBox";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
