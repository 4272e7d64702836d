/*
 * A rich-text editor that serves as an IMemoEdit field. It checks its plain Text against a
 * required-value rule and an optional target type, reports messages through an NcErrorProvider,
 * and exposes the checked result as Value. The format check runs on every read of Value, from
 * Validate, and from the Validating handler that the Value setter attaches. Validate runs the
 * required check first and runs the format check only if that passes. The explicit IMemoEdit
 * members forward to the inherited control properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using SyvaRex.Client.Widgets.Core;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcRichTextMemoEdit : RichEditControl, IMemoEdit
    {
        /// <summary>
        /// Stays null when the container constructor is used, because that constructor's parameter
        /// hides this field. Dispose then has no container of its own to dispose.
        /// </summary>
        private IContainer components = null;

        protected bool _IsRequiredField;
        protected Object _Value;
        protected Type _ValueType;
        private string _FieldName;
        private bool _EmptyInputAllowed;
        private NcErrorProvider _NcErrorProvider;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // NcRichTextMemoEdit
            // 
            Name = "NcRichTextMemoEdit";
            Size = new Size(155, 152);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The control and its error provider are added to the caller's container, not to the
        /// components field.
        /// </summary>
        public NcRichTextMemoEdit(IContainer components)
        {
            components.Add(this);
            InitializeComponent();
            ActiveViewType = RichEditViewType.Simple;
            _NcErrorProvider = new NcErrorProvider(components);
            // If Parent is not a ContainerControl, this cast throws. A null Parent gives the error
            // provider a null container control.
            _NcErrorProvider.ContainerControl = (ContainerControl) Parent;
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        public NcRichTextMemoEdit()
        {
            InitializeComponent();
            // This container owns the error provider and is disposed in Dispose.
            components = new Container();
            ActiveViewType = RichEditViewType.Simple;
            _NcErrorProvider = new NcErrorProvider(components);
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        #region IMemoEdit Members

        public Type ValueType
        {
            get { return _ValueType; }
            // Setting the type immediately stores RtfText through the Value setter, which also
            // subscribes the format check to Validating.
            set
            {
                _ValueType = value;
                Value = RtfText;
            }
        }

        public string FieldName
        {
            get
            {
                return _FieldName;
            }
            set
            {
                _FieldName = value;
            }
        }

        public void SetError(string messages)
        {
            _NcErrorProvider.SetError(this, messages);
        }

        public Control MemoEditControl
        {
            get { return this; }
        }

        public Object Value
        {
            // Each read re-parses Text. If parsing fails, the error text is set and the previously
            // stored value is returned.
            get
            {
                ValidateFormat();

                return _Value;
            }

            // Every set subscribes the format handler again, and nothing here ever removes it.
            set
            {
                _Value = value;
                Validating += OnBasicTextBoxFormatValidating;
            }
        }

        private void OnBasicTextBoxFormatValidating(object sender, CancelEventArgs e)
        {
            bool isValid = ValidateFormat();
            // Cancelling Validating keeps focus in the control until the text passes the format
            // check.
            e.Cancel = !isValid;
        }

        /// <summary>
        /// Converts the content into _ValueType and updates the error text. Returns false on any parse
        /// or conversion failure and leaves _Value unchanged in that case.
        /// </summary>
        private bool ValidateFormat()
        {
            // When empty input is allowed and the plain text is empty, the error is cleared. Value
            // becomes RtfText for no type or string, and null for any other type.
            if (_EmptyInputAllowed && string.IsNullOrEmpty(Text))
            {
                _NcErrorProvider.SetError(this, "");
                _Value = (_ValueType == null || _ValueType.Equals(typeof(string))) ? RtfText : null;
                return true;
            }

            //If a value type has been specified, validate against it
            if (_ValueType != null)
            {
                try
                {
                    // Parsing uses Text, the plain content, with the current culture. For int,
                    // "12a" throws FormatException and "3000000000" throws OverflowException, and
                    // both end as "Format error.". Empty text that is not allowed also fails for
                    // these types. A type not matched below, string included, stores RtfText,
                    // which is the RTF markup rather than the plain text.
                    if (_ValueType.Equals(typeof(int)))
                        _Value = Int32.Parse(Text);
                    else if (_ValueType.Equals(typeof(Int16)))
                        _Value = Int16.Parse(Text);
                    else if (_ValueType.Equals(typeof(long)))
                        _Value = Int64.Parse(Text);
                    else if (_ValueType.Equals(typeof(Double)) || _ValueType.Equals(typeof(double)))
                        _Value = Double.Parse(Text);
                    else if (_ValueType.Equals(typeof(float)))
                        _Value = Single.Parse(Text);
                    else if (_ValueType.Equals(typeof(Decimal)) || _ValueType.Equals(typeof(decimal)))
                        _Value = Decimal.Parse(Text);
                    else if (_ValueType.Equals(typeof(Single)))
                        _Value = Single.Parse(Text);
                    else if (_ValueType.Equals(typeof(Byte)))
                        _Value = Byte.Parse(Text);
                    else if (_ValueType.Equals(typeof(Guid)))
                    {
                        // A Guid type is parsed with GuidConverter, so text the converter cannot
                        // read ends in the catch-all branch below.
                        var converter = new GuidConverter();
                        _Value = converter.ConvertFromString(Text);
                    }
                    else if (_ValueType.Equals(typeof (int?)) || _ValueType.Equals(typeof (Int64?)) || _ValueType.Equals(typeof (Int16?)) ||
                             _ValueType.Equals(typeof (Byte?)) || _ValueType.Equals(typeof (Int64?)) || _ValueType.Equals(typeof (Single?)) ||
                             _ValueType.Equals(typeof (Double?)) || _ValueType.Equals(typeof (double?)) || _ValueType.Equals(typeof (Decimal?)) ||
                             _ValueType.Equals(typeof (decimal?)))
                    {
                        // NullableConverter turns empty text into null and otherwise parses Text
                        // as the underlying type.
                        var converter = new NullableConverter(_ValueType);
                        _Value = converter.ConvertFromString(Text);
                    }
                    else //Just default to a string
                        _Value = RtfText;
                }
                    
                catch (OverflowException overflowEx)
                {
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }

                catch (FormatException formatEx)
                {
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }

                catch (Exception ex)
                {
                    // Any other failure, such as a converter error, produces the same message and
                    // also leaves _Value unchanged.
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }
            }

            // This is also reached when no ValueType is set. In that case _Value keeps whatever
            // was last assigned.
            _NcErrorProvider.SetError(this, "");

            return true;
        }

        /// <summary>
        /// The flag is write-only and is read only by ValidateFormat's empty-text branch.
        /// </summary>
        public bool EmptyInputAllowed
        {
            set { _EmptyInputAllowed = value; }
        }

        public bool IsRequiredField
        {
            get
            {
                return _IsRequiredField;
            }
            set
            {
                _IsRequiredField = value;

                // True subscribes the required check and false removes one subscription. Setting
                // true twice subscribes it twice.
                if (_IsRequiredField)
                    Validating += OnBasicTextBoxValidating;
                else
                    Validating -= OnBasicTextBoxValidating;
            }
        }

        private void OnBasicTextBoxValidating(object sender, CancelEventArgs e)
        {
            // The result is ignored, so a missing value shows the error but does not cancel
            // Validating.
            ValidateRequiredField();
        }

        public bool ValidateRequiredField()
        {
            bool isValid = true;

            // The check uses plain Text, so content that holds only formatting still counts as
            // empty.
            if (String.IsNullOrEmpty(Text))
            {
                _NcErrorProvider.SetError(this, "Value is required.");
                isValid = false;
            }
            else
            {
                _NcErrorProvider.SetError(this, "");
            }

            return isValid;
        }

        public bool Validate()
        {
            // When the field is required but empty, this returns false before the format check
            // runs, so Value is not re-parsed.
            bool isValid = _IsRequiredField ? ValidateRequiredField() : true;

            if (isValid == false)
                return false;

            isValid = ValidateFormat();

            return isValid;
        }

        /// <summary>
        /// This tests Text, the same as ValidateRequiredField, so the two agree
        /// for formatted but empty content.
        /// </summary>
        public bool IsEntered()
        {
            return !String.IsNullOrEmpty(Text);
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Each explicit IMemoEdit property reads from and writes to the inherited control property
        /// of the same name.
        /// </summary>
        bool IMemoEdit.ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                ReadOnly = value;
            }
        }

        Point IMemoEdit.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                Location = value;
            }
        }

        string IMemoEdit.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                Name = value;
            }
        }

        Size IMemoEdit.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                Size = value;
            }
        }

        Int32 IMemoEdit.TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }
        #endregion
    }
}
