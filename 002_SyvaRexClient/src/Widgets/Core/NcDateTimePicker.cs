/*
 * Extends the WinForms date picker with an empty state, a required-field check and binding to
 * entity properties. Writing DateTime.MinValue to the nullable Value hides the date: the display
 * switches to a single-space custom format and the base value is parked at MinimumDateTime. The
 * earlier format is saved, then restored when a real date arrives through the setter, a calendar
 * close-up or a value change. LoadData, SetNullableValue and SetValue all go through DefaultValue,
 * which records the baseline that IsModified compares against and then shows the value.
 * IsDataModified and ExtractData match the control to an entity property named after the control.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;
using ObjectUtils = SyvaRex.Server.Data.Core.Utils.ObjectUtils;

namespace SyvaRex.Client.Widgets.Core
{
    public class NcDateTimePicker : DateTimePicker, IValidatable
    {
        public const string DateToLabel = "dateToLabel";
        /// <summary>
        /// Clear resets controls whose name starts with this to MinimumDateTime instead of the
        /// current time.
        /// </summary>
        public const string FromDateControlName = "FromDate";
        public const string ToDateControlName = "ToDate";
        /// <summary>
        /// Holds the display format saved on entering the empty state, which is put back on leaving
        /// it; the format starts as Short.
        /// </summary>
        private string _OldCustomFormat;
        private DateTimePickerFormat _OldFormat = DateTimePickerFormat.Short;
        /// <summary>
        /// True while the control shows blank; the base value then sits at MinimumDateTime.
        /// </summary>
        private bool _IsNull;
        /// <summary>
        /// Baseline for IsModified; it starts at today and is replaced by every DefaultValue write.
        /// </summary>
        private DateTime? _DefaultValue = DateTime.Today;

        public NcDateTimePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The error provider takes its container from Parent as it stands while this constructor
        /// runs.
        /// </summary>
        public NcDateTimePicker(IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            _TextBoxErrorProvider.ContainerControl = (ContainerControl)Parent;
        }

        protected bool _IsRequiredField;

        public bool IsRequiredField
        {
            get
            {
                return _IsRequiredField;
            }
            set 
            {
                _IsRequiredField = value;
                // The Validating handler is attached only while the field is required and detached
                // when it is set back to false.
                if (_IsRequiredField)
                {
                    Validating += SyvaRexDateTimePicker_Validating;
                }
                else
                {
                    Validating -= SyvaRexDateTimePicker_Validating;
                }
            }
        }

        private void SyvaRexDateTimePicker_Validating(object sender, CancelEventArgs e)
        {
            ValidateRequiredField();
        }

        /// <summary>
        /// Sets the error message when Value has no value and clears it otherwise. Value has no
        /// value when AllowNull is set and the control is empty, or when the text is blank. With
        /// AllowNull off, an empty control reports MinimumDateTime and so passes.
        /// </summary>
        private bool ValidateRequiredField()
        {
            var isValid = true;
            if (!Value.HasValue)
            {
                _TextBoxErrorProvider.SetError(this, "Value is required.");
                isValid = false;
            }
            else
            {
                _TextBoxErrorProvider.SetError(this, "");
            }

            return isValid;
        }

        /// <summary>
        /// Optional fields pass without touching the error provider.
        /// </summary>
        public bool Validate()
        {
            if (!_IsRequiredField)
            {
                return true;
            }

            return ValidateRequiredField();
        }

        public void SetError(string messages)
        {
            
        }

        /// <summary>
        /// DateTimePicker doesn't allow you to add an empty value, so if value was DateTime.MinValue
        /// the value is considered null and the date will not be visible
        /// </summary>
        public DateTime? Value
        {
            get
            {
                if (_IsNull)
                {
                    // With AllowNull off, the empty control reads as the earliest date the picker
                    // supports instead of null.
                    return AllowNull ? null : (DateTime?)MinimumDateTime;
                }

                // Blank text outside the empty state also reads as no value.
                return Text.Equals(" ") || String.IsNullOrEmpty(Text)
                           ? null
                           : (DateTime?) base.Value;
            }

            set
            {
                // DateTime.MinValue is the signal for empty, because the base control cannot hold
                // a date below its MinimumDateTime range.
                if (value == DateTime.MinValue)
                {
                    // The format is saved only on the first entry, so clearing twice does not save
                    // the blank format over the real one.
                    if (!_IsNull)
                    {
                        _OldFormat = Format;
                        _OldCustomFormat = CustomFormat;
                        _IsNull = true;
                    }

                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                    // _IsNull is already true at this point, so the ValueChanged event this raises
                    // leaves the empty state in place.
                    base.Value = MinimumDateTime;
                    return;
                }

                // Any other date restores the saved format before the base value is written.
                // Clearing _IsNull first keeps OnValueChanged from restoring a second time.
                if (_IsNull)
                {
                    //the control has a minimum date
                    Format = _OldFormat;
                    CustomFormat = _OldCustomFormat;

                    _IsNull = false;
                }

                //don't allow nulls in here
                base.Value = value.Value;
            }
        }


        /// <summary>
        /// Writing stores the baseline and then shows the value. DateTime.MinValue is stored as
        /// MinimumDateTime, the spot where the empty control parks its base value, while the
        /// control itself is set empty. For example, LoadData(null) with AllowNull leaves a blank
        /// control whose IsModified is false, because both sides are MinimumDateTime.
        /// </summary>
        public DateTime? DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                if (value == DateTime.MinValue)
                {
                    _DefaultValue = MinimumDateTime;
                }
                else
                {
                    _DefaultValue = value;
                }
                Value = value;
            }
        }

        /// <summary>
        /// Compares the shown date with the DefaultValue baseline. In the empty state with
        /// AllowNull, and whenever the text is blank, the base value is used because Value would be
        /// null. With AllowNull off, the empty state reads as MinimumDateTime through Value. A null
        /// baseline counts as modified whenever a value is present.
        /// </summary>
        public bool IsModified()
        {
            if (_IsNull)
            {
                return AllowNull
                           ? _DefaultValue.HasValue
                                 ? _DefaultValue.Value.CompareTo(base.Value) != 0
                                 : Value != null
                           : _DefaultValue.HasValue
                                 ? _DefaultValue.Value.CompareTo(Value) != 0
                                 : Value != null;
            }

            if (Text.Equals(" ") || String.IsNullOrEmpty(Text))
            {
                return _DefaultValue.HasValue
                           ? _DefaultValue.Value.CompareTo(base.Value) != 0
                           : Value != null;
            }

            return _DefaultValue.HasValue
                       ? _DefaultValue.Value.CompareTo(Value) != 0
                       : Value != null;
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            // MouseButtons is the static state of the pressed buttons. An empty control that
            // closes up with no button held leaves the empty state and shows the saved format.
            if (AllowNull && MouseButtons == MouseButtons.None && _IsNull)
            {
                //the user has clicked on the dropdown button (through the mouse to change the date)
                Format = _OldFormat;
                CustomFormat = _OldCustomFormat;

                _IsNull = false;
            }

            base.OnCloseUp(eventargs);
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // A date written into the base control while it is empty (the calendar does so without
            // a close-up under mono) leaves the empty state; the parked MinimumDateTime keeps it.
            if (AllowNull && _IsNull && base.Value != MinimumDateTime)
            {
                Format = _OldFormat;
                CustomFormat = _OldCustomFormat;

                _IsNull = false;
            }

            base.OnValueChanged(eventargs);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base control handles the key first; Delete then clears the control when empty
            // values are allowed.
            base.OnKeyDown(e);

            if (AllowNull && e.KeyCode == Keys.Delete)
            {
                Value = DateTime.MinValue;
            }
        }

        public bool AllowNull { get; set; }

        /// <summary>
        /// The final Format comes from the format attribute through GetDateTimePickerFormat. A
        /// custom format string, when one is present, stays in CustomFormat and is shown only when
        /// that mapping yields Custom.
        /// </summary>
        public static void SetFormat(Type systemObjectType, string propertyName, DateTimePicker dateTimePicker)
        {
            var customFormat = AttributeManager.Instance().CustomFormatAttributeValue(systemObjectType, propertyName);
            var formatType = AttributeManager.Instance().FormatAttributeValue(systemObjectType, propertyName);

            if (customFormat != null)
            {
                dateTimePicker.Format = DateTimePickerFormat.Custom;
                dateTimePicker.CustomFormat = customFormat;
            }
            dateTimePicker.Format = GetDateTimePickerFormat(formatType);
        }

        /// <summary>
        /// The mapping is DateLong to Long, GeneralDateShortTime to Short, Time to Time and Custom to Custom. Any
        /// other value falls back to Short.
        /// </summary>
        public static DateTimePickerFormat GetDateTimePickerFormat(CoreEnums.FormatType formatType)
        {
            switch (formatType) {
                case CoreEnums.FormatType.DateLong:
                    return DateTimePickerFormat.Long;
                case CoreEnums.FormatType.GeneralDateShortTime:
                    return DateTimePickerFormat.Short;
                case CoreEnums.FormatType.Time:
                    return DateTimePickerFormat.Time;
                case CoreEnums.FormatType.Custom:
                    return DateTimePickerFormat.Custom;
                default:
                    return DateTimePickerFormat.Short;
            }
        }

        /// <summary>
        /// Empties the control when AllowNull is set. Otherwise a name starting with FromDate gets
        /// the earliest supported date, and any other name gets the current date and time.
        /// </summary>
        public void Clear()
        {
            if (AllowNull)
            {
                Value = DateTime.MinValue;
            }
            else
            {
                if (Name.StartsWith(FromDateControlName))
                {
                    Value = MinimumDateTime;
                }
                else
                {
                    Value = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Accumulates into isModified, so a true passed in stays true. An entity without an Id is
        /// compared with the DefaultValue baseline; an existing one is compared with its property
        /// value read by reflection.
        /// </summary>
        public bool IsDataModified(Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            if (entity.Id == null)
            {
                isModified |= IsModified();
            }
            else
            {
                // The name "_StartDateControl" (length 17) becomes Substring(1, 17 - 7 - 1 = 9),
                // which is "StartDate". Any other name is used unchanged.
                string name = Name.StartsWith("_") && Name.EndsWith("Control")
                             ? Name.Substring(1, Name.Length - "Control".Length - 1)
                             : Name;

                var value = Value;
                var property = clazz.GetProperty(name);

                if (property.PropertyType.Equals(typeof(DateTime?)))
                {
                    DateTime? typedValue = value == null ? (DateTime?) null : ((DateTime) value);
                    var typedPropertyValue = property.GetValue(entity, null);
                    isModified |= ObjectUtils.IsDifferent(typedValue, typedPropertyValue);
                }
                else
                {
                    var propertyValue = property.GetValue(entity, null);
                    isModified |= ObjectUtils.IsDifferent(value, propertyValue);
                }
            }

            return isModified;
        }

        /// <summary>
        /// Loads the entity property behind this control into DefaultValue. A non-null value of a
        /// type other than a date leaves the control untouched.
        /// </summary>
        public void SetNullableValue(IGenericBaseEntity entity)
        {
            string name = Name.StartsWith("_") && Name.EndsWith("Control") ? Name.Substring(1, Name.Length - "Control".Length - 1) : Name;
            object entityValue = EntityUtils.GetInstance().GetEntityValueByReflection(entity, name);


            // A boxed nullable carries its underlying DateTime type, so any non-null date matches
            // the second test.
            if (entityValue != null && entityValue.GetType().Equals(typeof(DateTime?)) 
                || entityValue != null && entityValue.GetType().Equals(typeof(DateTime)))
            {
                DateTime? value = (DateTime?)entityValue;
                DefaultValue = value.Value;
            }
            else
            {
                if (entityValue == null)
                {
                    if (AllowNull)
                    {
                        // The empty state needs AllowNull; without it a missing value is shown as
                        // the earliest supported date.
                        DefaultValue = DateTime.MinValue;
                    }
                    else
                    {
                        DefaultValue = MinimumDateTime;
                    }
                }
            }
        }


        public void SetValue(IGenericBaseEntity entity)
        {
            string name = Name.StartsWith("_") && Name.EndsWith("Control") ? Name.Substring(1, Name.Length - "Control".Length - 1) : Name;
            object entityValue = EntityUtils.GetInstance().GetEntityValueByReflection(entity, name);

            // The entity value is unboxed as DateTime. A stored DateTime.MinValue is shown as the
            // current date and time rather than as the empty state.
            var dateValue = (DateTime)entityValue;
            var minValueDate = DateTime.MinValue;
            DefaultValue = minValueDate.Equals(dateValue) ? DateTime.Now : dateValue;
        }

        /// <summary>
        /// Follows the same rules as SetNullableValue, but for a value that the caller has already
        /// read.
        /// </summary>
        public void LoadData(Object value)
        {
            if (value != null && value.GetType().Equals(typeof(DateTime?))
                || value != null && value.GetType().Equals(typeof(DateTime)))
            {
                DateTime? nullableValue = (DateTime?)value;
                DefaultValue = nullableValue.Value;
            }
            else
            {
                if (value == null)
                {
                    if (AllowNull)
                    {
                        DefaultValue = DateTime.MinValue;
                    }
                    else
                    {
                        DefaultValue = MinimumDateTime;
                    }
                }
            }
           
        }

        /// <summary>
        /// Puts the current Value, null when the control is empty with AllowNull, into the map
        /// under the property name derived from the control name.
        /// </summary>
        public void ExtractData(DictionaryMap<String, Object> map, IGenericBaseEntity entity)
        {
            string name = Name.StartsWith("_") && Name.EndsWith("Control") ? Name.Substring(1, Name.Length - "Control".Length - 1) : Name;
            var value = Value;
            var propertyInfo = entity.GetType().GetProperty(name);

            if (propertyInfo.PropertyType.Equals(typeof(DateTime?)))
            {
                DateTime? typedValue = value == null ? (DateTime?)null : ((DateTime)value);
                map.Put(name, typedValue);
            }
            else
            {
                map.Put(name, value);
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private ErrorProvider _TextBoxErrorProvider;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TextBoxErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._TextBoxErrorProvider)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._TextBoxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.Cursor = Cursors.Arrow;
        }

        #endregion

        #endregion

        /// <summary>
        /// Exposes the control's own Name to the validation interface.
        /// </summary>
        string IValidatable.Name
        {
            get { return Name; }
        }
    }
}
