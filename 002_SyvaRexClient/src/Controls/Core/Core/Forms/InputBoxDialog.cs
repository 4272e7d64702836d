using System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Controls.Core.Core.Forms
{
    /// <summary>
    /// Dialog that asks for one text value. After it closes, InputResponse holds the typed text on
    /// Confirm and null on Cancel, so callers can tell an empty answer from a cancelled one.
    /// </summary>
    public class InputBoxDialog : NcForm
    {

        #region Private Members

        private System.ComponentModel.IContainer components;
        private Widgets.Core.NcTextEdit _InputTextEdit;
        private Widgets.Core.NcButton _ConfirmButton;
        private Widgets.Core.NcButton _CancelButton;
        private Widgets.Core.NcLabel _PromptLabel;
        /// <summary>
        /// Caption, prompt and default value are only read in the Load handler, so they must be set
        /// before the form is shown; later changes are not displayed.
        /// </summary>
        private string _FormCaption = string.Empty;
        private string _FormPrompt = string.Empty;
        private string _InputResponse = null;
        private string _DefaultValue = string.Empty;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InputBoxDialog"/> class.
        /// </summary>
        public InputBoxDialog()
        {
            // The handlers below are attached to the buttons created here, so this call must come
            // first.
            InitializeComponent();

            Load += OnInputBoxDialogLoad;
            _ConfirmButton.Click += OnConfirmButtonClick;
            _CancelButton.Click += OnCancelButtonClick;

            // Runs after InitializeComponent so the localized texts replace the designer texts.
            LocalizeText();
        }

        #endregion

        #region Private Methods

        private void LocalizeText()
        {
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
        }

        #endregion




        #region public properties

        /// <summary>
        /// Gets or sets the form caption.
        /// </summary>
        /// <value>The form caption.</value>
        public string FormCaption
        {
            get { return _FormCaption; }
            set { _FormCaption = value; }
        }

        /// <summary>
        /// Gets or sets the form prompt.
        /// </summary>
        /// <value>The form prompt.</value>
        public string FormPrompt
        {
            get { return _FormPrompt; }
            set { _FormPrompt = value; }
        }

        /// <summary>
        /// Gets or sets the input response.
        /// </summary>
        /// <value>The input response.</value>
        public string InputResponse
        {
            get { return _InputResponse; }
            set { _InputResponse = value; }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called when the InputBox Dialog form is loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnInputBoxDialogLoad(object sender, EventArgs e)
        {
            // With the whole text selected and focus in the edit, typing replaces the default
            // value at once.
            _InputTextEdit.Text = _DefaultValue;
            _PromptLabel.Text = _FormPrompt;
            Text = _FormCaption;
            _InputTextEdit.SelectionStart = 0;
            _InputTextEdit.SelectionLength = _InputTextEdit.Text.Length;
            _InputTextEdit.Focus();
        }

        /// <summary>
        /// Called when the confirm button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            // The edit's text is copied only here, so closing by any other route leaves
            // InputResponse at its previous value, null unless a caller set it.
            _InputResponse = _InputTextEdit.Text;
            Close();
        }

        /// <summary>
        /// Called when the Cancel Button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Null rather than empty marks cancellation; the Escape key reaches this handler too
            // because the form's CancelButton is this button.
            _InputResponse = null;
            Close();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent has not run.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _InputTextEdit = new Widgets.Core.NcTextEdit(components);
            _ConfirmButton = new Widgets.Core.NcButton();
            _CancelButton = new Widgets.Core.NcButton();
            _PromptLabel = new Widgets.Core.NcLabel();
            SuspendLayout();
            // 
            // _InputTextEdit
            // 
            _InputTextEdit.FieldName = null;
            _InputTextEdit.IsRequiredField = false;
            _InputTextEdit.Location = new System.Drawing.Point(13, 101);
            _InputTextEdit.Name = "_InputTextEdit";
            _InputTextEdit.Size = new System.Drawing.Size(381, 20);
            _InputTextEdit.TabIndex = 0;
            _InputTextEdit.Value = null;
            _InputTextEdit.ValueType = null;
            // 
            // _ConfirmButton
            // 
            _ConfirmButton.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _ConfirmButton.Image = Resources.tick;
            _ConfirmButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _ConfirmButton.Location = new System.Drawing.Point(225, 137);
            _ConfirmButton.Name = "_ConfirmButton";
            _ConfirmButton.Size = new System.Drawing.Size(84, 26);
            _ConfirmButton.TabIndex = 6;
            _ConfirmButton.Text = @"Confirm";
            _ConfirmButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _CancelButton.Image = Resources.cross1;
            _CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _CancelButton.Location = new System.Drawing.Point(310, 137);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new System.Drawing.Size(84, 26);
            _CancelButton.TabIndex = 5;
            _CancelButton.Text = @"Cancel";
            _CancelButton.UseVisualStyleBackColor = true;
            // 
            // _PromptLabel
            // 
            _PromptLabel.Location = new System.Drawing.Point(12, 9);
            _PromptLabel.Name = "_PromptLabel";
            _PromptLabel.Size = new System.Drawing.Size(51, 20);
            _PromptLabel.TabIndex = 7;
            _PromptLabel.Values.Text = @"Prompt";
            // 
            // InputBoxDialog
            // 
            AcceptButton = _ConfirmButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = _CancelButton;
            ClientSize = new System.Drawing.Size(401, 193);
            Controls.Add(_PromptLabel);
            Controls.Add(_ConfirmButton);
            Controls.Add(_CancelButton);
            Controls.Add(_InputTextEdit);
            Name = "InputBoxDialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = @"InputBoxDialog";
            Controls.SetChildIndex(_InputTextEdit, 0);
            Controls.SetChildIndex(_CancelButton, 0);
            Controls.SetChildIndex(_ConfirmButton, 0);
            Controls.SetChildIndex(_PromptLabel, 0);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
