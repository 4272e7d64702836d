/*
 * Hosts a memo editor with an expand button beside it; the button opens a factory-made text-edit
 * dialog seeded with the editor's text, and the dialog's RaiseTextFill event writes its RichText
 * back into the editor. Most properties and SetError forward to the inner editor, while Text reads
 * and writes its RTF form. A required-field check marks the whole control through its own error
 * provider when Text is null or empty. IsDataModified and ExtractData let a form compare the value
 * with an entity property and collect it by Name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcExpandableMemoEdit : UserControl, IValidatable
    {
        private System.ComponentModel.IContainer components;
        protected NcErrorProvider _NcErrorProvider;
        private ToolTip _ToolTip;


        private IMemoEdit _NcMemoEdit;
        private DevExpress.XtraEditors.SimpleButton _ExpandButton;

        #region Component Initializers

        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(){
		this.components = new System.ComponentModel.Container();
		this._NcErrorProvider = new Widgets.Core.NcErrorProvider(this.components);
		this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
		this._ExpandButton = new DevExpress.XtraEditors.SimpleButton();
		this.SuspendLayout();
		// 
		// _ToolTip
		// 
		this._ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
		this._ToolTip.ToolTipTitle = "Expand input control";
		// 
		// _ExpandButton
		// 
		this._ExpandButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this._ExpandButton.Image = global::SyvaRex.Client.Properties.Resources.grey_zoom_16;
		this._ExpandButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
		this._ExpandButton.Location = new System.Drawing.Point(101, 0);
		this._ExpandButton.Name = "_ExpandButton";
		this._ExpandButton.Size = new System.Drawing.Size(20, 20);
		this._ExpandButton.TabIndex = 1;
		this._ExpandButton.Click += new System.EventHandler(this._ExpandButton_Click);
		// 
		// _NcErrorProvider
		// 
		this._NcErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
		// 
		// NcExpandableMemoEdit
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this._ExpandButton);
		this.Name = "NcExpandableMemoEdit";
		this.Size = new System.Drawing.Size(121, 20);
		this.ResumeLayout(false);
	}
	#endregion


	public NcExpandableMemoEdit()
	{
		InitializeComponent();

		InitMemoEdit();
		
		this._ToolTip.SetToolTip(this._ExpandButton, LocalizationManager.GetLocalizedText ("ExpandInputControl"));
	}

	public Control MemoEditControl  {
		get { return _NcMemoEdit.MemoEditControl; }
	}

	private void InitMemoEdit ()
	{
		// The editor spans x 0 to 100 and is anchored on all sides, while the button sits at x 101
		// anchored top-right, so on resize the editor stretches and the button stays at the right
		// edge.
		_NcMemoEdit = new NcMemoEdit {Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right))),
				Location = new System.Drawing.Point(0, 0),
				Name = "_NcMemoEdit",
				Size = new System.Drawing.Size(100, 20),
				TabIndex = 0
			};
			
			
			this.Controls.Add ((Control) _NcMemoEdit);
	}

    private void _ExpandButton_Click (object sender, EventArgs e)
    {
			ITextEditForm memoForm = ANcFactory.Instance ().CreateTextEditForm (_NcMemoEdit.Text);
			// Each click creates a new dialog and subscribes to it.
			SubcribeToMemoFormEvents (memoForm);
			memoForm.ShowDialog ();
    }

	private void SubcribeToMemoFormEvents (ITextEditForm memoForm)
	{
		memoForm.RaiseTextFill += OnRaiseTextFill;		
	}
	private void OnRaiseTextFill (object sender, EventArgs e)
	{
		// The sender is cast to the concrete TextEditForm, so the factory's dialog must be of that
		// type or this cast throws.
		TextEditForm memoForm = (TextEditForm) sender;
		_NcMemoEdit.Text = memoForm.RichText;
	}

	public bool ReadOnly 
	{
		get { return _ReadOnly; }
		set { 
			_ReadOnly = value;
			_NcMemoEdit.ReadOnly = value;
			// Disabling the button keeps a read-only control from receiving text back through the
			// dialog.
			_ExpandButton.Enabled = !value;
		}
	}
	private bool _ReadOnly;

	#region IValidatable Members

	public bool IsRequiredField 
	{
		get { return _NcMemoEdit.IsRequiredField; }
		set 
		{
			_NcMemoEdit.IsRequiredField = value;
			// Setting true adds the handler each time, so setting it true twice subscribes it
			// twice; setting false removes one subscription.
			if (_NcMemoEdit.IsRequiredField) {
				this.Validating += OnBasicTextBoxValidating;
			} else {
				this.Validating -= OnBasicTextBoxValidating;
			}
		}
	}

	public bool  Validate ()
	{
		if (!_NcMemoEdit.IsRequiredField) {
			return true;
		}
		return ValidateRequiredField();
	}

	public Type ValueType 
	{
		get { return _NcMemoEdit.ValueType; }
		set { _NcMemoEdit.ValueType = value; }
	}
	#endregion

	#region Override methods

	public object Value 
	{
		get { return _NcMemoEdit.Value; }
		set { _NcMemoEdit.Value = value; }
	}
	public override string Text 
	{
		get { return _NcMemoEdit.RtfText; }
		set 
		{
			// If assigning the string as RTF throws, the same string is stored as plain text
			// instead.
			try {
				_NcMemoEdit.RtfText = value;
			} catch (Exception e) {
				Console.WriteLine (e);
				_NcMemoEdit.Text = value;
			}
		}
	}

	public void SetError(string messages)
	{
		_NcMemoEdit.SetError(messages);
	}
	#endregion

	#region Public Methods 
	
	public bool IsEntered()
	{
		return !String.IsNullOrEmpty(this.Text);
	}

	#endregion

	#region Validating

	private void OnBasicTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		Console.WriteLine("OnBasicTextBoxValidating");
		// e.Cancel is never set, so focus can still leave; only the error icon is shown.
		ValidateRequiredField();
	}

	private bool ValidateRequiredField () 
	{
		bool isValid = true;
		String valueText = Text;
		if (String.IsNullOrEmpty(valueText))
		{
			this._NcErrorProvider.SetError(this, "Value is required.");
			isValid = false;
		}
		else
		{
			this._NcErrorProvider.SetError(this, "");
		}

		return isValid;
	}

	#endregion

	public bool IsDataModified (Type clazz, IGenericBaseEntity entity, bool isModified)
	{
		// For an entity without an Id, any entered text counts as a change, ORed into the incoming
		// flag.
		if (entity.Id == null) {
			isModified |= IsEntered();		
		} else {
			// Strips a leading underscore and a trailing "Control", e.g. "_TitleControl" (length
			// 13) gives Substring(1, 5) = "Title"; this must name a property of clazz.
			string propertyName = Name.StartsWith ("_") && Name.EndsWith ("Control")
				? Name.Substring (1, Name.Length - "Control".Length - 1)
				: Name;
			object formValue = Value;
			
			System.Reflection.PropertyInfo propertyInfo = clazz.GetProperty (propertyName);
			object value = propertyInfo.GetValue (entity, null);
			
			isModified = ObjectUtils.IsStringModified (isModified, formValue, value);
		}
		return isModified;
	}

	public void ExtractData(DictionaryMap<string, object> map)
	{
		// Keys by the raw control Name, without the trimming IsDataModified applies.
		map.Put(this.Name, this.Value);
	}

	#region IValidatable Members

	string IValidatable.Name
	{
		get { return Name; }
	}

	#endregion

}
}
