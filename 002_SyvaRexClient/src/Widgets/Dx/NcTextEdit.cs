/*
 * A DevExpress text editor that converts its text to a chosen type and reports problems through
 * its own error provider. Setting ValueType or Value hooks a Validating handler that parses
 * EditValue into _Value, and IsRequiredField hooks a second handler that flags empty text.
 * Validate runs the required check and then the parse on demand. Reading Value also reparses, so
 * _Value follows the current EditValue. LoadData and SetValue fill the editor from a value or an
 * entity property, and IsDataModified and ExtractData read it back for change detection and
 * saving.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcTextEdit : TextEdit, IValidatable
    {
        protected Boolean _IsRequiredField;
        /// <summary>
        /// Last parsed result; written by ValidateFormat and by the Value setter, which stores
        /// whatever it is given.
        /// </summary>
        protected Object _Value;
        /// <summary>
        /// Target type for parsing; when null, ValidateFormat does no parsing and simply clears the
        /// error and succeeds.
        /// </summary>
        protected Type _ValueType;
        /// <summary>
        /// When true, a null EditValue is accepted and gives a null value even for numeric types.
        /// </summary>
        private Boolean _EmptyInputAllowed;

        #region Campos

        public String FieldName { get; set; }

        #endregion

        #region Componentes

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent, so every SetError call relies on a constructor having
        /// run that first.
        /// </summary>
        protected NcErrorProvider _NcErrorProvider;
        private RepositoryItemTextEdit fProperties;

        #endregion

        #region Constructores

        public NcTextEdit()
        {
            InitializeComponent();

            if (_NcErrorProvider != null)
                _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        /// <summary>
        /// Adds the editor to the given container before building its components, then binds the
        /// error provider to the current Parent.
        /// </summary>
        public NcTextEdit(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            _NcErrorProvider.ContainerControl = (ContainerControl) Parent;
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Setting the type also sets Value to the current Text, which registers the format check
        /// on Validating.
        /// </summary>
        public Type ValueType
        {
            get { return _ValueType; }
            set
            {
                _ValueType = value;
                Value = Text;
            }
        }


        public void SetError(string messages)
        {
            _NcErrorProvider.SetError(this, messages);
        }

        /// <summary>
        /// Reading reparses EditValue first; on a parse failure _Value keeps its previous content
        /// and the error icon shows, and that previous content is returned.
        /// </summary>
        public Object Value
        {
            get
            {
                ValidateFormat();

                return _Value;
            }
            set
            {
                // Stored as given, with no conversion until the next ValidateFormat.
                _Value = value;

                Validating += OnBasicTextBoxFormatValidating;
            }
        }


        /// <summary>
        /// Cancelling the event keeps focus in the editor while its text cannot be parsed.
        /// </summary>
        void OnBasicTextBoxFormatValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            NcTextEdit self = (NcTextEdit)sender;
            bool result = ValidateFormat();

            e.Cancel = !result;
        }


        /// <summary>
        /// Returns false only when parsing throws. For example, ValueType int with text "12a" makes
        /// int.Parse throw FormatException, so the icon shows "Format error." and _Value is left
        /// unchanged.
        /// </summary>
        bool ValidateFormat()
        {
            // Checked before the type, so an allowed empty entry succeeds whatever ValueType is.
            if (_EmptyInputAllowed && EditValue == null)
            {
                _NcErrorProvider.SetError(this, "");
                _Value = null;
                return true;
            }
            // With a type set but a null EditValue, nothing is parsed and the method falls through
            // to success, leaving _Value as it was.
            if (_ValueType != null)
            {
                try
                {
                    if (EditValue != null)
                    {
                        // Every branch parses this string form; a type not listed, such as string,
                        // stores the raw text unchanged.
                        String strValue = EditValue.ToString();

                        // The first matching branch wins. A float ValueType parses to a float.
                        if (_ValueType.Equals(typeof (int)))
                            _Value = int.Parse(strValue);
                        else if (_ValueType.Equals(typeof (short)))
                            _Value = short.Parse(strValue);
                        else if (_ValueType.Equals(typeof (long)))
                            _Value = long.Parse(strValue);
                        else if (_ValueType.Equals(typeof (double)) || _ValueType.Equals(typeof (double)))
                            _Value = double.Parse(strValue);
                        else if (_ValueType.Equals(typeof (float)))
                            _Value = float.Parse(strValue);
                        else if (_ValueType.Equals(typeof (decimal)) || _ValueType.Equals(typeof (decimal)))
                            _Value = decimal.Parse(strValue);
                        else if (_ValueType.Equals(typeof (float)))
                            _Value = float.Parse(strValue);
                        else if (_ValueType.Equals(typeof (byte)))
                            _Value = byte.Parse(strValue);
                        else if (_ValueType.Equals(typeof (Guid)))
                        {
                            // Malformed Guid text throws here and ends in the catch blocks as a
                            // format error.
                            var converter = new GuidConverter();
                            _Value = converter.ConvertFromString(strValue);
                        }
                        else if (_ValueType.Equals(typeof (int?)) ||
                                 _ValueType.Equals(typeof (long?)) ||
                                 _ValueType.Equals(typeof (short?)) ||
                                 _ValueType.Equals(typeof (byte?)) ||
                                 _ValueType.Equals(typeof (long?)) ||
                                 _ValueType.Equals(typeof (float?)) ||
                                 _ValueType.Equals(typeof (double?)) ||
                                 _ValueType.Equals(typeof (double?)) ||
                                 _ValueType.Equals(typeof (decimal?)) ||
                                 _ValueType.Equals(typeof (decimal?)))
                        {
                            // Converts through the underlying type; an empty string yields null,
                            // and unparsable text throws into the catch blocks.
                            var converter = new NullableConverter(_ValueType);

                            _Value = converter.ConvertFromString(strValue);
                        }
                        else
                            _Value = strValue;
                }
                }
                catch (OverflowException ex)
                {
                    // Overflow, e.g. "300" with a byte ValueType, gets the same message as
                    // malformed text.
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }
                catch (FormatException ex)
                {
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }
                catch (Exception ex)
                {
                    // Any other exception, such as one from a type converter, also yields the
                    // format error and false.
                    _NcErrorProvider.SetError(this, "Format error.");
                    return false;
                }
            }

            // Reached on success or when no ValueType is set; an empty message removes the icon.
            _NcErrorProvider.SetError(this, "");
            return true;
        }



        /// <summary>
        /// Write-only; only ValidateFormat reads the flag.
        /// </summary>
        public Boolean EmptyInputAllowed { set { _EmptyInputAllowed = value; } }

       

        public Boolean IsRequiredField
        {
            get { return _IsRequiredField; }
            set
            {
                _IsRequiredField = value;

                // Removing a handler that was never added has no effect, so the flag can be
                // cleared at any time.
                if (_IsRequiredField)
                    Validating += OnBasicTextBoxValidating;
                else
                    Validating -= OnBasicTextBoxValidating;
            }
        }


        public Boolean ReadOnly
        {
            get
            {
                return Properties.ReadOnly;
            }
            set
            {
                Properties.ReadOnly = value;
            }
        }

        public int MaxLength
        {
            get
            {
                    return Properties.MaxLength;
            }
            set
            {
                Properties.MaxLength = value;
            }
        }


        /// <summary>
        /// Only sets or clears the icon; this handler never cancels the event, so focus may leave
        /// an empty required field.
        /// </summary>
        void OnBasicTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateRequiredField();
        }


        /// <summary>
        /// Tests Text rather than EditValue, so whitespace-only text counts as entered.
        /// </summary>
        bool ValidateRequiredField()
        {
            bool result = true;

            if (string.IsNullOrEmpty(Text))
            {
                _NcErrorProvider.SetError(this, "Value is required.");
                result = false;
            }
            else
            {
                _NcErrorProvider.SetError(this, "");
            }

            return result;
        }


        /// <summary>
        /// The required check runs first and returns early, so an empty required field reports
        /// "Value is required." and is not parsed.
        /// </summary>
        public Boolean Validate()
        {
            Boolean result = _IsRequiredField ? ValidateRequiredField() : true;
                    
            if (!result)
                return false;

            bool isValid = ValidateFormat();

            return isValid;
        }

        #endregion

        #region Metodos publicos

        /// <summary>
        /// True for any non-empty Text, whitespace included.
        /// </summary>
        public Boolean IsEntered()
        {
            return !string.IsNullOrEmpty(Text);
        }


        /// <summary>
        /// Compares the parsed Value with the entity property named after the control:
        /// "_PriceControl" gives Substring(1, 13 - 7 - 1) = "Price"; other names are used as they
        /// are.
        /// </summary>
        public Boolean IsDataModified(Type clazz, IGenericBaseEntity entity, Boolean isModified)
        {
            string propertyName = Name.StartsWith("_") && Name.EndsWith("Control")
                              ? Name.Substring(1, Name.Length - "Control".Length - 1)
                              : Name;

            // Reading Value reparses the text and may show the format error icon as a side effect.
            object oldValue = Value;


            // GetProperty returns null when no such public property exists, and the next line then
            // throws NullReferenceException.
            PropertyInfo propertyInfo = clazz.GetProperty(propertyName);
            Type propertyType = propertyInfo.PropertyType;
            object fromEntityProp = propertyInfo.GetValue(entity, null);


            // For an entity with a null Id, a string property counts as changed as soon as any
            // text is entered, without comparing to the entity value.
            if (entity.Id == null)
            {
                if (propertyType.Equals(typeof (string)))
                {
                    // OR-ing keeps a change already reported by earlier controls in the same pass.
                    isModified |= IsEntered();
                }
                else
                {
                    isModified |= ObjectUtils.IsDifferent(oldValue, fromEntityProp);
                }
            }
            else
            {
                if (propertyType.Equals(typeof (string)))
                {
                    // The incoming flag is handed to the helper, which decides how it combines
                    // with this comparison.
                    isModified = ObjectUtils.IsStringModified(isModified, oldValue, fromEntityProp);
                }
                else
                {
                    isModified |= ObjectUtils.IsDifferent(oldValue, fromEntityProp);
                }
            }

            return isModified;
        }


        /// <summary>
        /// Uses the same underscore/Control name trimming as IsDataModified, then sets Text and
        /// EditValue from the raw property value.
        /// </summary>
        public void SetValue(IGenericBaseEntity entity)
        {
            string propertyName = Name.StartsWith("_") && Name.EndsWith("Control")
                              ? Name.Substring(1, Name.Length - "Control".Length - 1)
                              : Name;


            object value = EntityUtils.GetInstance().GetEntityValueByReflection(entity, propertyName);
            Text = value == null ? null : value.ToString();
            EditValue = value;
        }

        /// <summary>
        /// A null value clears the text but leaves ValueType, Value and EditValue unchanged.
        /// </summary>
        public void LoadData(Object value)
        {
            Text = value == null ? null : value.ToString();

            if (value != null)
            {
                // The value's runtime type becomes the parse target; this briefly sets Value to
                // the text before the next line stores the original object.
                ValueType = value.GetType();

                Value = value;
                EditValue = value;
            }
        }

        /// <summary>
        /// Keys the map by the raw control Name, without the trimming used by SetValue and
        /// IsDataModified.
        /// </summary>
        public void ExtractData(DictionaryMap<string, object> map)
        {
            map.Put(Name, Value);
        }


        #endregion

        #region IMPLEMENTACION DE INTERFACES

        string IValidatable.Name
        {
            get
            {
                return Name;
            }
        }

        #endregion

        #region METODOS AUTOGENERADOS

        /// <summary>
        /// components holds the error provider, so disposing it also disposes the provider.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the container and the error provider, which registers with it, and turns off icon
        /// blinking; both constructors call this before using _NcErrorProvider.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            fProperties = new RepositoryItemTextEdit();
            _NcErrorProvider = new NcErrorProvider(components);
            ((System.ComponentModel.ISupportInitialize) fProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize) _NcErrorProvider).BeginInit();
            SuspendLayout();
            // 
            // fProperties
            // 
            fProperties.Name = "fProperties";
            // 
            // _NcErrorProvider
            // 
            _NcErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            ((System.ComponentModel.ISupportInitialize) fProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize) _NcErrorProvider).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
