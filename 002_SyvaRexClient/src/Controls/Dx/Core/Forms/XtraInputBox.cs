/*
 * Shows a dialog with a prompt and one text field and returns what the user typed. Callers set
 * FormCaption, FormPrompt and DefaultValue before showing the form, because the Load handler
 * copies those fields into the controls only once. Afterwards they read InputResponse, which holds
 * the typed text after Confirm and null after Cancel. The button texts come from the localization
 * manager rather than from the designer.
 */
using System.Windows.Forms;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
	/// <summary>
	/// Input Box.
	/// </summary>
	public class XtraInputBox : DevExpress.XtraEditors.XtraForm
	{
		#region Controls

		private DevExpress.XtraEditors.SimpleButton _ConfirmButton;
		private DevExpress.XtraEditors.SimpleButton _CancelButton;
		private DevExpress.XtraEditors.LabelControl _PromptLabel;
		private DevExpress.XtraEditors.TextEdit _InputTextEdit;

		#endregion

		#region Fields

	    private string _FormCaption = string.Empty;
		private string _FormPrompt = string.Empty;
		/// <summary>
		/// Starts as null, so a caller that reads InputResponse without the user ever confirming
		/// gets null.
		/// </summary>
		private string _InputResponse = null;
        private string _DefaultValue = string.Empty;

		#endregion

		#region Designer's Components
		
	    private System.ComponentModel.IContainer components;

		public XtraInputBox()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
			// load event handler
			this.Load += OnInputBoxDialogLoad;
			_ConfirmButton.Click += OnConfirmButtonClick;
            _CancelButton.Click += OnCancelButtonClick;
		    // Runs after InitializeComponent, which creates the buttons, and replaces the
		    // designer's fixed button texts with localized ones.
		    LocalizeText();
		}

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components only when managed resources are being
            // disposed, then lets the base form clean up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

	    #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
	    private void InitializeComponent()
	    {
            this._ConfirmButton = new DevExpress.XtraEditors.SimpleButton();
            this._CancelButton = new DevExpress.XtraEditors.SimpleButton();
            this._PromptLabel = new DevExpress.XtraEditors.LabelControl();
            this._InputTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this._InputTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ConfirmButton.Image = SyvaRex.Client.Properties.Resources.tick;
            this._ConfirmButton.Location = new System.Drawing.Point(233, 158);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.Size = new System.Drawing.Size(75, 23);
            this._ConfirmButton.TabIndex = 0;
            this._ConfirmButton.Text = "Confirm";
            this._ConfirmButton.Click += new System.EventHandler(this.OnConfirmButtonClick);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Image = SyvaRex.Client.Properties.Resources.cross1;
            this._CancelButton.Location = new System.Drawing.Point(314, 158);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(75, 23);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // _PromptLabel
            // 
            this._PromptLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._PromptLabel.Appearance.Options.UseTextOptions = true;
            this._PromptLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this._PromptLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this._PromptLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._PromptLabel.Location = new System.Drawing.Point(12, 12);
            this._PromptLabel.Name = "_PromptLabel";
            this._PromptLabel.Size = new System.Drawing.Size(377, 102);
            this._PromptLabel.TabIndex = 2;
            this._PromptLabel.Text = "Prompt";
            // 
            // _InputTextEdit
            // 
            this._InputTextEdit.AllowDrop = true;
            this._InputTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._InputTextEdit.Location = new System.Drawing.Point(12, 120);
            this._InputTextEdit.Name = "_InputTextEdit";
            this._InputTextEdit.Size = new System.Drawing.Size(377, 20);
            this._InputTextEdit.TabIndex = 3;
            // 
            // InputBox
            // 
            this.AcceptButton = this._ConfirmButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(401, 193);
            this.Controls.Add(this._InputTextEdit);
            this.Controls.Add(this._PromptLabel);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ConfirmButton);
            this.Name = "XtraInputBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XtraInputBox";
            ((System.ComponentModel.ISupportInitialize)(this._InputTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		#region Methods

		/// <summary>
		/// Method OnLoad.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">EventArgs parameter.</param>
		private void OnInputBoxDialogLoad(object sender, System.EventArgs e)
		{
			// Copies the caller's settings into the controls when the form loads, so changing the
			// properties after this point does not update the visible form.
			_InputTextEdit.Text			= _DefaultValue; 
			_PromptLabel.Text			= _FormPrompt;
			Text						= _FormCaption;
			// Selects the whole default text so that typing replaces it; for a default of "abc"
			// the selection starts at 0 with length 3.
			this._InputTextEdit.SelectionStart = 0;
			this._InputTextEdit.SelectionLength = _InputTextEdit.Text.Length;
			this._InputTextEdit.Focus();
		}

	    private void LocalizeText()
	    {
	    	_ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
	    }

	    #endregion

		#region Properties

	    #region FormCaption
		
		public string FormCaption
		{
			get
			{
				return _FormCaption;
			}
			set
			{
				_FormCaption = value;
			}
		}

	    #endregion

	    #region FormPrompt
		
		public string FormPrompt
		{
			get
			{
				return _FormPrompt;
			}
			set
			{
				_FormPrompt = value;
			}
		}

	    #endregion

	    #region InputResponse

	    public string InputResponse
		{
			get
			{
				return _InputResponse;
			}
			set
			{
				_InputResponse = value;
			}
		}

	    #endregion

        #region DefaultValue

		public string DefaultValue
		{
			get
			{
				return _DefaultValue;
			}

			set
			{
				_DefaultValue = value;
			}
		}

	    #endregion

        #endregion

		#region Events

		/// <summary>
		/// Method OnConfirmButtonClick.
		/// </summary>
	    private void OnConfirmButtonClick(object sender, System.EventArgs e)
		{
			// Stores the text even when the field is empty, so only cancelling gives a null
			// response.
			_InputResponse = _InputTextEdit.Text;
			Close();
		}
		
		/// <summary>
		/// Method OnCancelButtonClick.
		/// </summary>
	    private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
            // A null result marks the dialog as cancelled; closing with the window's X leaves the
            // previous value, by default null.
            _InputResponse = null;
			Close();
		}

	    #endregion
	}
}
