using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Core
{
  public class NcTextEdit : KryptonTextBox, IValidatable
  {
    private System.ComponentModel.IContainer components;
    protected NcErrorProvider _NcErrorProvider;
    protected bool _IsRequiredField;
    protected object _Value;
    protected Type _ValueType;
    private Boolean _EmptyInputAllowed;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._NcErrorProvider = new Widgets.Core.NcErrorProvider(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._NcErrorProvider)).BeginInit();
      this.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._NcErrorProvider)).EndInit();
      this.ResumeLayout(false);

    }

    public NcTextEdit()
    {
      InitializeComponent();
      if (_NcErrorProvider != null)
      {
        _NcErrorProvider.SetDefaultsForInternalAppearance(this);
      }
    }

    public NcTextEdit(System.ComponentModel.IContainer container)
    {
      container.Add(this);
      InitializeComponent();
      _NcErrorProvider.ContainerControl = (ContainerControl)Parent;
      _NcErrorProvider.SetDefaultsForInternalAppearance(this);
    }

    #region Line Edit interface

    public Type ValueType
    {
      get
      {
        return _ValueType;
      }
      set
      {
        _ValueType = value;
        // Re-parses the current text under the new type, which also subscribes the format check to
        // Validating.
        Value = Text;
      }
    }
    // end ValueType

    public String FieldName { get; set; }
    // end FieldName

		public void SetError(String messages)
    {
      _NcErrorProvider.SetError(this, messages);
    }
    // end SetError

    public Object Value
    {
      // Reading Value re-parses Text first, so the result follows the current text; on a parse
      // failure the previous _Value is returned and the error is shown.
      get
      {
        ValidateFormat();
        return _Value;
      }
      set
      {
        _Value = value;
        // Each assignment adds another Validating handler, so the format check runs once per
        // earlier assignment.
        this.Validating += new CancelEventHandler(OnBasicTextBoxFormatValidating);
      }
    }
    // end Value

    private void OnBasicTextBoxFormatValidating(object sender, CancelEventArgs e)
    {
      Boolean isValid = ValidateFormat();
      e.Cancel = !isValid;
    }
    // end OnBasicTextBoxFormatValidating

    private bool ValidateFormat()
    {
      // Empty text is accepted as the string itself, not converted, even when ValueType is
      // numeric.
      if (_EmptyInputAllowed && String.IsNullOrEmpty(Text))
      {
        _NcErrorProvider.SetError(this, "");
        _Value = Text;
        return true;
      }
      if (_ValueType != null)
      {
        try
        {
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
          else if ((_ValueType.Equals(typeof(double))) || (_ValueType.Equals(typeof(double))))
          {
            _Value = double.Parse(Text);
          }
          else if (_ValueType.Equals(typeof(float)))
          {
            _Value = float.Parse(Text);
          }
          else if ((_ValueType.Equals(typeof(decimal))) || (_ValueType.Equals(typeof(decimal))))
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
          else if (_ValueType.Equals(typeof(System.Guid)))
          {
            GuidConverter idConverter = new GuidConverter();
            _Value = idConverter.ConvertFromString(Text);
          }
          else if ((_ValueType.Equals(typeof(int?))) 
            || (_ValueType.Equals(typeof(long?))) 
            || (_ValueType.Equals(typeof(short?))) 
            || (_ValueType.Equals(typeof(byte?))) 
            || (_ValueType.Equals(typeof(long?))) 
            || (_ValueType.Equals(typeof(float?))) 
            || (_ValueType.Equals(typeof(double?))) 
            || (_ValueType.Equals(typeof(double?))) 
            || (_ValueType.Equals(typeof(decimal?))) 
            || (_ValueType.Equals(typeof(decimal?))))
          {
            // NullableConverter turns empty text into null and otherwise converts with the
            // underlying type.
            NullableConverter converter = new NullableConverter(_ValueType);
            _Value = converter.ConvertFromString(Text);
          }
          else
          {
            // Types with no branch here keep the raw text.
            _Value = Text;
          }
        }
        catch (OverflowException exception)
        {
          _NcErrorProvider.SetError(this, "Format error.");
          return false;
        }
        catch (FormatException exception)
        {
          _NcErrorProvider.SetError(this, "Format error.");
          return false;
        }
        catch (Exception exception)
        {
          _NcErrorProvider.SetError(this, "Format error.");
          return false;
        }
      }
      // Reached also when no ValueType is set, so the text is then accepted without change to
      // _Value.
      _NcErrorProvider.SetError(this, "");
      return true;
    }
    // end ValidateFormat

    public bool EmptyInputAllowed
    {
      set { _EmptyInputAllowed = value; }
    }
    // end EmptyInputAllowed

    public bool IsRequiredField
    {
      get
      {
        return _IsRequiredField;
      }
      set
      {
        _IsRequiredField = value;
        if (_IsRequiredField)
        {
          // Adding the handler again on every true assignment runs the required check more than
          // once; removal drops one instance only.
          this.Validating += new CancelEventHandler(OnBasicTextBoxValidating);
        }
        else
        {
          this.Validating -= new CancelEventHandler(OnBasicTextBoxValidating);
        }
      }
    }
    // end IsRequiredField

    private void OnBasicTextBoxValidating(object sender, CancelEventArgs e)
    {
      ValidateRequiredField();
    }
    // end OnBasicTextBoxValidating

    private bool ValidateRequiredField()
    {
      Boolean isValid = true;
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
    // end ValidateRequiredField

    public bool Validate()
    {
      // The format check runs only once the required check has passed, so only one error message
      // is shown.
      Boolean isRequiredValid = _IsRequiredField ? ValidateRequiredField() : true;
      if (!isRequiredValid)
      {
        return false;
      }
      Boolean isFormatValid = ValidateFormat();
      return isFormatValid;
    }
    // end Validate

    public Boolean IsEntered()
    {
      return !String.IsNullOrEmpty(Text);
    }

    /// <summary>
    /// Starts from the caller's isModified and only ORs changes in, so one flag can be threaded
    /// through every field of a form. The string branch for saved entities instead hands the flag
    /// to ObjectUtils.IsStringModified.
    /// </summary>
    public Boolean IsDataModified(Type clazz, IGenericBaseEntity entity, Boolean isModified)
    {
      String propertyName;
      // A plain name is used as the property name unchanged.
      if ((Name.StartsWith("_")) && (Name.EndsWith("Control")))
      {
        // Maps a control name to its property name: "_NameControl" has length 12, so Substring(1,
        // 12 - 7 - 1) gives "Name".
        propertyName = Name.Substring(1, Name.Length - "Control".Length - 1);
      }
      else
      {
        propertyName = Name;
      }

      Object editValue = Value;
      // GetProperty returns null when no property matches the derived name, and the next line then
      // throws.
      PropertyInfo propertyInfo = clazz.GetProperty(propertyName);
      Type propertyType = propertyInfo.PropertyType;
      Object oldValue = propertyInfo.GetValue(entity, null);
      // For an entity without an Id, any non-empty string counts as a change, whatever the old
      // value.
      if (entity.Id == null)
      {
        if (propertyType.Equals(typeof(string)))
        {
          isModified |= IsEntered();
        }
        else
        {
          isModified |= ObjectUtils.IsDifferent(editValue, oldValue);
        }
      }
      else if (propertyType.Equals(typeof(string)))
      {
        isModified = ObjectUtils.IsStringModified(isModified, editValue, oldValue);
      }
      else
      {
        isModified |= ObjectUtils.IsDifferent(editValue, oldValue);
      }
      return isModified;
    }
    // end IsDataModified

    public void SetValue(IGenericBaseEntity entity)
    {
      String propertyName;
      if ((Name.StartsWith("_")) && (Name.EndsWith("Control")))
      {
        propertyName = Name.Substring(1, Name.Length - "Control".Length - 1);
      }
      else
      {
        propertyName = Name;
      }

      Object fieldValue = EntityUtils.GetInstance().GetEntityValueByReflection(entity, propertyName);
      // Only the text is set; Value and ValueType stay as they were until the next parse.
      Text = fieldValue == null ? null : fieldValue.ToString();
    }
    // end SetValue

    public void LoadData(Object value)
    {
      Text = (value == null) ? null : value.ToString();
      // A null value clears the text but leaves the previous ValueType in place.
      if (value != null)
      {
        ValueType = value.GetType();
        Value = value;
      }
    }
    // end LoadData
    public void ExtractData(DictionaryMap<String, Object> map)
    {
      map.Put(Name, Value);
    }
    // end ExtractData

    string IValidatable.Name
    {
      get { return Name; }
    }
    #endregion
  } // end class NcTextEdit
}
