/*
 * A user control that pairs a rich-text memo editor with an expand button and passes its value,
 * read-only, required-field, error and validation members through to the hosted IMemoEdit.
 * Clicking the button opens a rich-text edit form seeded with the current RTF, and that form's
 * RaiseTextFill event writes the edited RTF back into the editor. InitializeComponent must run
 * first in the constructor, because the tooltip and button text set afterwards use the controls it
 * creates. Static helpers convert strings between RTF and plain text through a DevExpress
 * DocumentModel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Controls.Rtf;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Services;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcExpandableRichEdit : UserControl, IValidatable
    {
        private bool _ReadOnly;
        /// <summary>
        /// Hosted editor that every editing member forwards to; it is assigned in InitMemoEdit, so
        /// the forwarding members would fail if reached before the constructor finishes.
        /// </summary>
        private IMemoEdit _NcMemoEdit;

        private IContainer components;
        private ToolTip _ToolTip;
        private SimpleButton _ExpandButton;

        #region Constructors

        public NcExpandableRichEdit()
        {
            InitializeComponent();
            InitMemoEdit();
            _ToolTip.SetToolTip(_ExpandButton,
                LocalizationManager.GetLocalizedText("ExpandInputControl"));
            _ExpandButton.Text = LocalizationManager.GetLocalizedText("Expand");
        }

        #endregion

        #region Properties

        public Control MemoEditControl
        {
            get
            {
                return _NcMemoEdit.MemoEditControl;
            }
        }

        private void InitMemoEdit ()
        {
            // GetHtmlText later casts MemoEditControl to this same concrete type, so replacing it
            // here would break that method.
            _NcMemoEdit = new NcRichTextMemoEdit();
            _NcMemoEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            _NcMemoEdit.Location = new System.Drawing.Point(0, 0);
            _NcMemoEdit.Name = "_NcMemoEdit";
            // The editor starts 20 pixels wide at the origin, but anchoring on all four sides
            // makes it grow and shrink with the control.
            _NcMemoEdit.Size = new System.Drawing.Size(20, 24);
            _NcMemoEdit.TabIndex = 0;

            // The double cast is needed because IMemoEdit is not statically a Control; the
            // instance must really be one or this throws.
            this.Controls.Add((System.Windows.Forms.Control)(object)_NcMemoEdit);
        }


        #endregion


        #region Event handlers

        private void _ExpandButton_Click(object sender, EventArgs e)
        {
            // Each click builds a new form seeded with the editor's current RTF, so edits start
            // from what is shown.
            ITextEditForm memoForm =
                ANcFactory.Instance().CreateRichTextEditForm(_NcMemoEdit.RtfText);
            // The subscription is made on each new form instance, so one handler is attached per
            // dialog opened.
            SubcribeToMemoFormEvents(memoForm);
            memoForm.ShowDialog();
        }

        #endregion

        #region Subscribe

        private void SubcribeToMemoFormEvents (ITextEditForm memoForm)
        {
            memoForm.RaiseTextFill += OnRaiseTextFill;
        }

        private void OnRaiseTextFill (object sender, EventArgs e)
        {
            // The sender is assumed to be a DxTextEditForm; a form of another type from the
            // factory would throw InvalidCastException here.
            DxTextEditForm memoForm = (DxTextEditForm)sender;
            _NcMemoEdit.RtfText = memoForm.RichText;
        }

        #endregion

        #region IEditor

        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                _ReadOnly = value;
                _NcMemoEdit.ReadOnly = value;
                // Disabling the button stops the dialog from being used to change a read-only
                // editor.
                _ExpandButton.Enabled = !value;
            }
        }


        public bool IsRequiredField
        {
            get
            {
                return _NcMemoEdit.IsRequiredField;
            }
            set
            {
                _NcMemoEdit.IsRequiredField = value;
            }
        }

        public Type ValueType
        {
            get
            {
                return _NcMemoEdit.ValueType;
            }
            set
            {
                _NcMemoEdit.ValueType = value;
            }
        }

        public object Value
        {
            get
            {
                return _NcMemoEdit.Value;
            }
            set
            {
                _NcMemoEdit.Value = value;
            }
        }

        public override string Text
        {
            get
            {
                // Text returns RTF markup rather than plain text, so callers comparing or storing
                // it get formatting codes as well.
                return _NcMemoEdit.RtfText;
            }
            set
            {
                try
                {
                    // If the string is rejected as RTF, the catch block logs the exception and
                    // assigns it as plain text instead.
                    _NcMemoEdit.RtfText = value;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    _NcMemoEdit.Text = value;
                }
            }
        }

        public void SetError (string messages)
        {
            _NcMemoEdit.SetError(messages);
        }

        #endregion

        public bool IsEntered()
        {
            // The check runs on the RTF string from Text, not on the visible plain text.
            return !String.IsNullOrEmpty(Text);
        }


        public bool IsDataModified (Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            // An entity without an Id counts as new, so any entered content marks it modified and
            // no comparison is made.
            if (entity.Id == null)
            {
                isModified |= IsEntered();
            }
            else
            {
                // Strips a leading underscore and a trailing "Control": "_DescriptionControl"
                // (length 19) gives Substring(1, 19 - 7 - 1 = 11), which is "Description".
                string propertyName = (Name.StartsWith("_") && Name.EndsWith("Control"))
                    ? Name.Substring(1, Name.Length - "Control".Length - 1)
                    : Name;

                // Get Value from control
                object newValue = Value;

                // Get Value from entity
                PropertyInfo propertyInfo = clazz.GetProperty(propertyName);
                // GetProperty returns null when the entity type has no property of that name, and
                // this call then throws NullReferenceException.
                object oldValue = propertyInfo.GetValue(entity, null);

                isModified = ObjectUtils.IsStringModified(isModified, newValue, oldValue);
            }
            
            return isModified;
        }


        public void ExtractData (DictionaryMap<string, object> map)
        {
            // The key is the control's own Name, not the stripped property name used in
            // IsDataModified.
            map.Put(Name, Value);
        }

        /// <summary>
        /// Return the HTML representation of the current content. 
        /// </summary>
        public string GetHtmlText(IUriProvider uriProvider)
        {
            NcRichTextMemoEdit ritchTextMemoEditNc = (NcRichTextMemoEdit) (object) _NcMemoEdit.MemoEditControl;
            // The whole document range is exported, with uriProvider deciding how embedded content
            // is referenced.
            return ritchTextMemoEditNc.Document.GetHtmlText(ritchTextMemoEditNc.Document.Range, uriProvider);

        }

        #region Validatable implementation

        public bool Validate()
        {
            // A field that is not required is always valid, whatever its content.
            if (!_NcMemoEdit.IsRequiredField)
            {
                return true;
            }
            return _NcMemoEdit.ValidateRequiredField();
        }

        string IValidatable.Name
        {
          get { return Name; }
        }
        #endregion

        public static string ConvertToPlainText(string rtf)
        {
            // A fresh DocumentModel is used for each call, so no state carries over between
            // conversions.
            DocumentModel documentModel = new DocumentModel();
            EditValueToDocumentModelConverter createToConverter = new StringEditValueToDocumentModelConverter(DocumentFormat.Rtf, Encoding.Default);
            DocumentModelToEditValueConverter createToStringConverter = new DocumentModelToStringConverter(DocumentFormat.PlainText, Encoding.Default);

            createToConverter.ConvertToDocumentModel(documentModel, rtf);
            // The "as" cast yields null when the converter returns something other than a string.
            return (createToStringConverter.ConvertToEditValue(documentModel) as string);
        }

        public static string ConvertToRtf(string plainText)
        {
            DocumentModel documentModel = new DocumentModel();
            EditValueToDocumentModelConverter createToConverter = new StringEditValueToDocumentModelConverter(DocumentFormat.PlainText, Encoding.Default);
            DocumentModelToEditValueConverter createToStringConverter = new DocumentModelToStringConverter(DocumentFormat.Rtf, Encoding.Default);

            createToConverter.ConvertToDocumentModel(documentModel, plainText);
            return (createToStringConverter.ConvertToEditValue(documentModel) as string);

        }

        #region Disposable

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip together with the
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion

        #region Component Code

        /// <summary>
        /// Designer layout sets a fixed English tooltip title; the constructor replaces only the
        /// tooltip body and the button caption with localized text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ExpandButton = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this._ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this._ToolTip.ToolTipTitle = "Expand input control";
            this._ExpandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ExpandButton.Image = global::SyvaRex.Client.Properties.Resources.grey_zoom_24;
            this._ExpandButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this._ExpandButton.Location = new System.Drawing.Point(31, 0);
            this._ExpandButton.Name = "_ExpandButton";
            this._ExpandButton.Size = new System.Drawing.Size(90, 24);
            this._ExpandButton.TabIndex = 1;
            this._ExpandButton.Click += new System.EventHandler(this._ExpandButton_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ExpandButton);
            this.Name = "NcExpandableRichEdit";
            this.Size = new System.Drawing.Size(121, 24);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
