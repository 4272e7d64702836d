namespace SyvaRex.Client.Controls.Core.Common.Managers
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using SyvaRex.Client.Controls.Core.Core.Controls;
    using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
    using SyvaRex.Client.Widgets.Core;
    using SyvaRex.Server.Common.Core.Collections;
    using SyvaRex.Server.Data.Core.Entity;
    using SyvaRex.Server.Data.Core.Utils;

    /// <summary>
    /// Moves data between an entity and the Krypton widgets of an entity panel. Each widget is
    /// named after its property ("_NameControl" or "Name") and knows how to compare, load and
    /// extract its own value; this class hands each call to the widget and writes the extracted
    /// values back into the entity.
    /// </summary>
    public class DataWidgetUtils : IDataWidgetUtils
    {
        private const string ControlPostfix = "Control";

        private static DataWidgetUtils _Instance;

        protected DataWidgetUtils()
        {
        }

        public static DataWidgetUtils GetInstance()
        {
            return _Instance ?? (_Instance = new DataWidgetUtils());
        }

        /// <summary>
        /// True when any widget of the panel holds a value other than the entity's.
        /// </summary>
        public Boolean IsModified(IGenericBaseEntity entity, TableLayoutControlCollection list)
        {
            bool isModified = false;
            foreach (Control control in list)
            {
                isModified = IsModified(entity, control, entity.GetType(), isModified);
            }
            return isModified;
        }

        public Boolean IsModified(IGenericBaseEntity entity, Object control, Type clazz, Boolean isModified)
        {
            if (control is NcTextEdit)
            {
                return ((NcTextEdit)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcCheckBox)
            {
                return ((NcCheckBox)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcDateTimePicker)
            {
                return ((NcDateTimePicker)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcExtendedComboBox)
            {
                return ((NcExtendedComboBox)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is LookupComboBox)
            {
                return ((LookupComboBox)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcExpandableMemoEdit)
            {
                return ((NcExpandableMemoEdit)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcSuperDateIntervalSelector)
            {
                return ((NcSuperDateIntervalSelector)control).IsDataModified(clazz, entity, isModified);
            }
            return isModified;
        }

        public void LoadData(Control control, Object value)
        {
            if (control is NcTextEdit)
            {
                ((NcTextEdit)control).LoadData(value);
            }
            else if (control is NcDateTimePicker)
            {
                ((NcDateTimePicker)control).LoadData(value);
            }
            else if (control is NcSuperDateIntervalSelector)
            {
                ((NcSuperDateIntervalSelector)control).LoadData(value);
            }
            else if (control is NcCheckBox)
            {
                ((NcCheckBox)control).Checked = value != null && (bool)value;
            }
            else if (control is NcExpandableMemoEdit)
            {
                ((NcExpandableMemoEdit)control).Value = value;
            }
            else if (control is LookupComboBox)
            {
                ((LookupComboBox)control).SetValueId((IGenericBaseEntity)value);
            }
        }

        public void LoadData(Control control, object value, IList list)
        {
            if (control is NcExtendedComboBox)
            {
                ((NcExtendedComboBox)control).LoadData(value, list);
            }
            else
            {
                LoadData(control, value);
            }
        }

        /// <summary>
        /// The values of all widgets of the panel, keyed by widget name.
        /// </summary>
        public DictionaryMap<String, Object> ExtractData(Control.ControlCollection list, IGenericBaseEntity entity)
        {
            DictionaryMap<String, Object> map = new DictionaryMap<String, Object>();
            foreach (Control control in list)
            {
                if (control is NcTextEdit)
                {
                    ((NcTextEdit)control).ExtractData(map);
                }
                else if (control is NcCheckBox)
                {
                    ((NcCheckBox)control).ExtractData(map);
                }
                else if (control is NcDateTimePicker)
                {
                    ((NcDateTimePicker)control).ExtractData(map, entity);
                }
                else if (control is NcExtendedComboBox)
                {
                    ((NcExtendedComboBox)control).ExtractData(map);
                }
                else if (control is LookupComboBox)
                {
                    ((LookupComboBox)control).ExtractData(map);
                }
                else if (control is NcExpandableMemoEdit)
                {
                    ((NcExpandableMemoEdit)control).ExtractData(map);
                }
                else if (control is NcSuperDateIntervalSelector)
                {
                    ((NcSuperDateIntervalSelector)control).ExtractData(map);
                }
                else if (control is ImageLoadBox)
                {
                    ((ImageLoadBox)control).ExtractData(map);
                }
            }
            return map;
        }

        /// <summary>
        /// Writes every extracted value into the entity property the widget is named after;
        /// names without a property are skipped.
        /// </summary>
        public void UpdateEntity(IGenericBaseEntity entity, DictionaryMap<String, Object> controlNameToValueMap)
        {
            foreach (var pair in controlNameToValueMap)
            {
                string name = pair.Key;
                string propertyName = name.StartsWith("_") && name.EndsWith(ControlPostfix)
                                          ? name.Substring(1, name.Length - ControlPostfix.Length - 1)
                                          : name;
                EntityUtils.GetInstance().ProcessUpdating(entity, propertyName, pair.Value);
            }
        }
    }
}
