/*
 * A memo editor that turns its text into a typed value and reports problems through an
 * NcErrorProvider. ValueType selects how ValidateFormat parses Text into _Value. Value's getter
 * re-parses on each read, and its setter hooks format checking into Validating. IsRequiredField
 * adds or removes an emptiness check on Validating. Validate runs the required check first and
 * then the format check.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using SyvaRex.Client.Widgets.Core;

#endregion

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcMemoEdit : DevExpress.XtraEditors.MemoEdit, IMemoEdit
    {
        #region Private properties

        /// <summary>
        /// Holds the raw value given to Value, or the last successful parse result.
        /// </summary>
        protected bool _IsRequiredField;
        protected object _Value;
        protected Type _ValueType;
        private string _FieldName;
        private bool _EmptyInputAllowed;
        private NcErrorProvider _NcErrorProvider;
        private IContainer components;

        #endregion

        #region Ctor

        /// <summary>
        /// Adds itself to the given container and puts its error provider there too. Parent is
        /// still null at this point, so ContainerControl is set to null.
        /// </summary>
        public NcMemoEdit(IContainer components)
        {
            components.Add(this);

            InitializeComponent();
            _NcErrorProvider = new NcErrorProvider(components);
            _NcErrorProvider.ContainerControl = (ContainerControl)Parent;
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        /// <summary>
        /// Builds its own Container, which Dispose releases because the components field is set
        /// only here.
        /// </summary>
        public NcMemoEdit()
        {
            InitializeComponent();

            components = new Container();
            _NcErrorProvider = new NcErrorProvider(components);
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        #endregion

        #region IBasicTextBox Members

        #region IDataBoundControl Members

        public Type ValueType
        {
            get { return _ValueType; }

            set
            {
                _ValueType = value;
                // Puts the raw text into Value, which also subscribes the format check to
                // Validating.
                Value = Text;
            }
        }

        public string FieldName
        {
            get { return _FieldName; }

            set { _FieldName = value; }
        }

        #endregion

        #region INcError Members

        public void SetError(string messages)
        {
            _NcErrorProvider.SetError(this, messages);
        }

        #endregion

        #region IMemoEdit Members

        public bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; }
        }

        public string RtfText
        {
            get { return Text; }
            set { Text = value; }
        }

        public Control MemoEditControl
        {
            get { return this; }
        }

        #endregion

        #region IGenericDataBoundControl Members

        public object Value
        {
            // Each read re-parses Text. If parsing fails, the previous _Value is returned and the
            // error is shown.
            get
            {
                bool isValid = ValidateFormat();
                return _Value;
            }

            set
            {
                _Value = value;
                // Every assignment adds another Validating subscription, because the handler is
                // added without first being removed.
                Validating += OnBasicTextBoxFormatValidating;
            }
        }

        private void OnBasicTextBoxFormatValidating(object sender, CancelEventArgs e)
        {
            bool valid = ValidateFormat();
            // Cancelling Validating keeps focus in the editor until the text parses.
            e.Cancel = !valid;
        }

        /// <summary>
        /// For example, with ValueType int, "42" stores a boxed 42 and returns true, while "4x" or
        /// "" (with empty input not allowed) throws FormatException, shows "Format error." and
        /// returns false. With ValueType byte, "300" fails through OverflowException.
        /// </summary>
        private bool ValidateFormat()
        {
            // When empty input is allowed and the text is empty, the value is that empty text for
            // a string (or no ValueType), else null.
            if (_EmptyInputAllowed && string.IsNullOrEmpty(Text))
            {
                _NcErrorProvider.SetError(this, "");
                _Value = (_ValueType == null || _ValueType.Equals(typeof(string))) ? Text : null;
                return true;
            }

            // With no ValueType, _Value is left unchanged and the check always succeeds.
            if (_ValueType != null)
            {
                try
                {
                    // The Parse calls use the current culture, so decimal separators follow the
                    // user's settings.
                    if (_ValueType.Equals(typeof(int)))
                    {
                        _Value = int.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(short)))
                    {
                        _Value = short.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(long)))
                    {
                        _Value = long.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(double)) || _ValueType.Equals(typeof(double)))
                    {
                        _Value = double.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(float)))
                    {
                        // A float type reaches this branch first and is parsed as float, so Value
                        // then holds a boxed float.
                        _Value = float.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(decimal)) || _ValueType.Equals(typeof(decimal)))
                    {
                        _Value = decimal.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(float)))
                    {
                        _Value = float.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(byte)))
                    {
                        _Value = byte.Parse(Text);
                    }
                    else if (_ValueType.Equals(typeof(Guid)))
                    {
                        // GuidConverter accepts the usual Guid string forms; any other text throws
                        // and is reported as a format error.
                        var converter = new GuidConverter();
                        _Value = converter.ConvertFromString(Text);
                    }
                    else if (_ValueType.Equals(typeof(int?)) || _ValueType.Equals(typeof(long?)) ||
                        _ValueType.Equals(typeof(short?)) ||_ValueType.Equals(typeof(byte?)) ||
                        _ValueType.Equals(typeof(long?)) || _ValueType.Equals(typeof(float?)) ||
                        _ValueType.Equals(typeof(double?)) || _ValueType.Equals(typeof(double?)) ||
                        _ValueType.Equals(typeof(decimal?)) || _ValueType.Equals(typeof(decimal?)))
                    {
                        // NullableConverter parses through the underlying type, so "12" becomes 12
                        // and invalid text fails like the non-nullable branches.
                        var converter = new NullableConverter(_ValueType);
                        _Value = converter.ConvertFromString(Text);
                    }
                    else
                    {
                        // Any other type keeps the raw text as the value.
                        _Value = Text;
                    }
                }
                catch (OverflowException)
                {
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }
                catch (FormatException)
                {
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }
                catch (Exception)
                {
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }
            }

            // Clears any earlier error after a successful parse, or when there is no ValueType.
            _NcErrorProvider.SetError(this, "");
            return true;
        }

        #endregion

        #region IGenericDataBoundControlEx Members

        /// <summary>
        /// Write-only; read only by ValidateFormat.
        /// </summary>
        public bool EmptyInputAllowed
        {
            set { _EmptyInputAllowed = value; }
        }

        #endregion

        #region INcRequiredField Members

        public bool IsRequiredField
        {
            get { return _IsRequiredField; }
            // True adds the handler and false removes one. Setting true twice adds it twice, so
            // one false leaves a copy attached.
            set
            {
                _IsRequiredField = value;
                if (_IsRequiredField)
                {
                    Validating += OnBasicTextBoxValidating;
                }
                else
                {
                    Validating -= OnBasicTextBoxValidating;
                }
            }
        }

        private void OnBasicTextBoxValidating(object sender, CancelEventArgs e)
        {
            // Shows the error but does not cancel the event, so focus can still leave an empty
            // required field.
            ValidateRequiredField();
        }

        public bool ValidateRequiredField()
        {
            bool flag = true;
            // Only null or empty text fails; whitespace counts as a value.
            if (string.IsNullOrEmpty(Text))
            {
                _NcErrorProvider.SetError(this, "Value is required.");
                flag = false;
            }
            else
            {
                _NcErrorProvider.SetError(this, "");
            }
            return flag;
        }

        #endregion

        #region INcValidate Members

        public bool Validate()
        {
            // A failed required check returns early, so ValidateFormat does not run and _Value is
            // left as it was.
            bool requiredFieldCheck = _IsRequiredField ? ValidateRequiredField() : true;
            if (!requiredFieldCheck)
                return false;

            bool formatCheck = ValidateFormat();
            return formatCheck;
        }

        #endregion

        #region INcControl Members

        /// <summary>
        /// Retrieves if the control was entered by the user
        /// </summary>
        /// <returns></returns>
        public bool IsEntered()
        {
            // Same test as the required check: any non-empty text, whitespace included, counts as
            // entered.
            return !string.IsNullOrEmpty(Text);
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is null when the container-taking constructor was used, so that external
            // container is not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region INcControl Members

        /// <summary>
        /// Explicit IMemoEdit members that forward to the control's own properties.
        /// </summary>
        Point IMemoEdit.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        string IMemoEdit.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        Size IMemoEdit.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        int IMemoEdit.TabIndex
        {
            get { return TabIndex; }
            set { TabIndex = value; }
        }

       
       
        private RepositoryItemMemoEdit fProperties;

        /// <summary>
        /// BeginInit and EndInit bracket the repository item's setup, and ResumeLayout(false) ends
        /// the suspended layout without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            fProperties = new RepositoryItemMemoEdit();
            ((ISupportInitialize)(fProperties)).BeginInit();
            SuspendLayout();
            // 
            // fProperties
            // 
            fProperties.Name = "fProperties";
           
            ((ISupportInitialize)(fProperties)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
