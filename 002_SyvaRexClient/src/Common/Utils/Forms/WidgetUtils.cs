namespace SyvaRex.Client.Common.Utils.Forms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using SyvaRex.Client.Common.Presentation.UserControls;
    using SyvaRex.Client.Controls.Core.Core.Controls;
    using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
    using SyvaRex.Client.Controls.Core.Core.Forms;
    using SyvaRex.Client.Widgets.Core;
    using SyvaRex.Client.Widgets.Core.Business;
    using SyvaRex.Server.Common.Attributes;
    using SyvaRex.Server.Common.Core.Localization;

    using CoreEnums = Server.Common.Core.Enums.CoreEnums;

    /// <summary>
    /// Builds the Krypton and WinForms widgets of the filters and entity panels and shows the
    /// standard message boxes. Every created control is named after its property, which is how
    /// the filters and panels find the property of a control again, and gets the row as its tab
    /// index.
    /// </summary>
    public class WidgetUtils : IWidgetUtils
    {
        private const int DefaultLabelHeight = 20;
        private const int CharacterWidth = 7;

        private static WidgetUtils _Instance;

        protected WidgetUtils()
        {
        }

        public static WidgetUtils GetInstance()
        {
            return _Instance ?? (_Instance = new WidgetUtils());
        }

        #region Localization

        /// <summary>
        /// The localised title, followed by the additional data (for example the record's name)
        /// when there is any.
        /// </summary>
        public String LocalizeFormTitle(String titleKey, Object additionalData)
        {
            string title = LocalizationManager.GetLocalizedText(titleKey);
            return additionalData == null ? title : title + " - " + additionalData;
        }

        #endregion

        #region Message boxes

        public void ShowInformationMessage(String message, String caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowErrorMessage(String message, String caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public Boolean ShowYesNoConfirmMessage(String message)
        {
            return MessageBox.Show(message, LocalizationManager.GetLocalizedText(NcResx.TitleQuestion),
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        #endregion

        #region Controls

        private static void Place(Control control, string name, int row, int width, int height)
        {
            control.Name = name;
            control.TabIndex = row;
            if (width > 0 && height > 0)
            {
                control.Size = new Size(width, height);
            }
        }

        public IComboBox CreateManyToOneComboBox(PropertyInfo propertyInfo, String manyToOnePropertyName, Int32 row)
        {
            NcComboBox comboBox = new NcComboBox();
            Place(comboBox, propertyInfo.Name, row, 0, 0);
            comboBox.DisplayMember = manyToOnePropertyName;
            comboBox.ValueMember = "Id";
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            return comboBox;
        }

        /// <summary>
        /// Binds the list sorted and with no item selected. DisplayMember and ValueMember must be
        /// set before.
        /// </summary>
        public void SetComboBoxDataSource(IList entitities, IComboBox control)
        {
            if (control is NcComboBox)
            {
                ((NcComboBox)control).SetSortedDataSource(entitities);
            }
            else
            {
                control.DataSource = entitities;
            }
            control.SelectedIndex = -1;
        }

        public Label CreateFilterLabel(Type type, PropertyInfo propertyInfo, Int32 row, EntityAttributesData attributes,
                                       int width, int height)
        {
            return CreateFilterLabel(type, propertyInfo.Name, row, attributes != null && attributes.IsRequired, width, height);
        }

        /// <summary>
        /// A label with the localised text of the entity type's property; required fields get a
        /// trailing '*'.
        /// </summary>
        public Label CreateFilterLabel(Type type, String name, Int32 row, Boolean isRequired, int width, int height)
        {
            Label label = new Label();
            Place(label, "_" + name + "Label", row, width, height);
            label.Text = LocalizationManager.GetLocalizedText(type.Name + name) + (isRequired ? " *" : string.Empty);
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.AutoEllipsis = true;
            return label;
        }

        /// <summary>
        /// A filter label as wide as searchFilterLabelLength characters; with 0 it sizes itself to
        /// its text.
        /// </summary>
        public KryptonLabel CreateLabel(String labelText, Int32 row, Int32 searchFilterLabelLength)
        {
            NcLabel label = new NcLabel();
            label.Name = "_Label" + row;
            label.TabIndex = row;
            label.Text = labelText;
            label.Anchor = AnchorStyles.Left;
            if (searchFilterLabelLength > 0)
            {
                label.AutoSize = false;
                label.AutoEllipsis = true;
                label.Size = new Size(searchFilterLabelLength * CharacterWidth, DefaultLabelHeight);
            }
            else
            {
                label.AutoSize = true;
            }
            return label;
        }

        public NcCheckBox CreateCheckBox(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly)
        {
            NcCheckBox checkBox = new NcCheckBox();
            Place(checkBox, propertyInfo.Name, row, 0, 0);
            checkBox.Enabled = !isReadOnly;
            return checkBox;
        }

        /// <summary>
        /// A three-state check box for filters: indeterminate means "any value".
        /// </summary>
        public NcCheckBox CreateCheckBox(IContainer components, PropertyInfo propertyInfo, Int32 row)
        {
            NcCheckBox checkBox = new NcCheckBox(components);
            Place(checkBox, propertyInfo.Name, row, 0, 0);
            checkBox.ThreeState = true;
            checkBox.CheckState = CheckState.Indeterminate;
            return checkBox;
        }

        public NcExtendedComboBox CreateComboBox(string referencingPropertyName, PropertyInfo propertyInfo, int row,
                                                 bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height)
        {
            NcExtendedComboBox comboBox = isEnumeration
                                              ? new NcExtendedComboBox(propertyInfo.PropertyType)
                                              : new NcExtendedComboBox(propertyInfo);
            Place(comboBox, propertyInfo.Name, row, width, height);
            comboBox.DisplayMember = isEnumeration ? EnumObjectName : referencingPropertyName;
            comboBox.ValueMember = "Id";
            comboBox.IsRequiredField = isRequired;
            comboBox.ReadOnly = isReadOnly;
            comboBox.VisibleEditAndAdd = !isEnumeration;
            return comboBox;
        }

        public NcExtendedComboBox CreateComboBox(string referencingPropertyName, Type associatedType, string controlName, int row,
                                                 bool isReadOnly, bool isRequired, int width, int height)
        {
            NcExtendedComboBox comboBox = new NcExtendedComboBox(associatedType);
            Place(comboBox, controlName, row, width, height);
            comboBox.DisplayMember = referencingPropertyName;
            comboBox.ValueMember = "Id";
            comboBox.IsRequiredField = isRequired;
            comboBox.ReadOnly = isReadOnly;
            return comboBox;
        }

        private const string EnumObjectName = "Name";

        public LookupComboBox CreateLookup(PropertyInfo propertyInfo, int row, Type lookTypeType, string manyToOnePropertyName,
                                           bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height)
        {
            LookupComboBox lookup = new LookupComboBox(propertyInfo, !isReadOnly && !isEnumeration);
            Place(lookup, propertyInfo.Name, row, width, height);
            lookup.ManyToOneEntityType = propertyInfo.PropertyType;
            lookup.ManyToOneDtoType = lookTypeType;
            lookup.ManyToOnePropertyName = manyToOnePropertyName;
            lookup.IsRequiredField = isRequired;
            lookup.Enabled = !isReadOnly;
            return lookup;
        }

        /// <summary>
        /// A lookup for filters, where records are only picked, never added or edited.
        /// </summary>
        public LookupComboBox CreateLookup(PropertyInfo propertyInfo, int row)
        {
            LookupComboBox lookup = new LookupComboBox(propertyInfo, false);
            Place(lookup, propertyInfo.Name, row, 0, 0);
            return lookup;
        }

        public NcDateTimePicker CreateDateTimePicker(PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired,
                                                     string customFormat, CoreEnums.FormatType format, int width, int height)
        {
            NcDateTimePicker picker = new NcDateTimePicker();
            Place(picker, propertyInfo.Name, row, width, height);
            picker.Format = NcDateTimePicker.GetDateTimePickerFormat(format);
            if (!String.IsNullOrEmpty(customFormat))
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = customFormat;
            }
            picker.IsRequiredField = isRequired;
            picker.AllowNull = !isRequired;
            picker.Enabled = !isReadOnly;
            return picker;
        }

        public ImageLoadBox CreatePictureBox(PropertyInfo propertyInfo, int row, int width, int height)
        {
            ImageLoadBox imageLoadBox = new ImageLoadBox();
            Place(imageLoadBox, propertyInfo.Name, row, width, height);
            return imageLoadBox;
        }

        public NcExpandableMemoEdit CreateMemoField(PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired,
                                                    int width, int height)
        {
            NcExpandableMemoEdit memoEdit = new NcExpandableMemoEdit();
            Place(memoEdit, propertyInfo.Name, row, width, height);
            memoEdit.ReadOnly = isReadOnly;
            memoEdit.IsRequiredField = isRequired;
            memoEdit.ValueType = propertyInfo.PropertyType;
            return memoEdit;
        }

        public MoneyControl CreateMoneyControl(PropertyInfo propertyInfo, int row, bool readOnly, int width, int height)
        {
            MoneyControl moneyControl = new MoneyControl();
            Place(moneyControl, propertyInfo.Name, row, width, height);
            moneyControl.ReadOnly = readOnly;
            moneyControl.ValueType = propertyInfo.PropertyType;
            return moneyControl;
        }

        public NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(Type entityType, PropertyInfo propertyInfo, int row,
                                                                           bool isReadOnly)
        {
            NcSuperDateIntervalSelector selector = CreateSuperDateIntervalSelector(propertyInfo, row, entityType);
            selector.Enabled = !isReadOnly;
            return selector;
        }

        /// <summary>
        /// A from-to selector for a date property; both ends may stay empty and use the date
        /// format of the property.
        /// </summary>
        public NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(PropertyInfo propertyInfo, int row, Type entityType)
        {
            NcSuperDateIntervalSelector selector = new NcSuperDateIntervalSelector();
            Place(selector, propertyInfo.Name, row, 0, 0);
            selector.FromAllowNull = true;
            selector.ToAllowNull = true;
            selector.Clear();
            return selector;
        }

        public NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly,
                                         bool isRequired, int fieldLength, int width, int height)
        {
            NcTextEdit textEdit = CreateTextEdit(components, propertyInfo, row);
            if (width > 0 && height > 0)
            {
                textEdit.Size = new Size(width, height);
            }
            textEdit.ReadOnly = isReadOnly;
            textEdit.IsRequiredField = isRequired;
            if (fieldLength > 0)
            {
                textEdit.MaxLength = fieldLength;
            }
            return textEdit;
        }

        public NcMaskedTextBox CreateMaskedTextBox(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly,
                                                   bool isRequired, int fieldLength, int width, int height, string mask)
        {
            NcMaskedTextBox maskedTextBox = new NcMaskedTextBox(components);
            Place(maskedTextBox, propertyInfo.Name, row, width, height);
            maskedTextBox.Mask = mask;
            maskedTextBox.ReadOnly = isReadOnly;
            maskedTextBox.IsRequiredField = isRequired;
            if (fieldLength > 0)
            {
                maskedTextBox.MaxLength = fieldLength;
            }
            return maskedTextBox;
        }

        /// <summary>
        /// A text edit whose text must parse as the property's type; empty text stands for "any
        /// value" in filters.
        /// </summary>
        public NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, int row)
        {
            NcTextEdit textEdit = new NcTextEdit(components);
            Place(textEdit, propertyInfo.Name, row, 0, 0);
            textEdit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            textEdit.EmptyInputAllowed = true;
            textEdit.ValueType = propertyInfo.PropertyType;
            return textEdit;
        }

        /// <summary>
        /// A multi-select list with its Select all / Unselect all links; it takes three rows, so
        /// row is left on the last of them.
        /// </summary>
        public NcSuperListBox CreateListBox(PropertyInfo propertyInfo, String manyToOnePropertyName, ref Int32 row)
        {
            NcSuperListBox listBox = new NcSuperListBox();
            listBox.Name = propertyInfo.Name;
            listBox.TabIndex = row;
            listBox.SelectionMode = SelectionMode.MultiExtended;
            listBox.DisplayMember = manyToOnePropertyName;
            listBox.ValueMember = "Id";
            listBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            return listBox;
        }

        #endregion

        #region Tabs

        /// <summary>
        /// The first filterable table on the page, searched depth first; null when there is none.
        /// </summary>
        public IFilterableTable FindSelectedTable(Control page)
        {
            if (page == null)
            {
                return null;
            }
            foreach (Control control in page.Controls)
            {
                if (control is IFilterableTable)
                {
                    return (IFilterableTable)control;
                }
                IFilterableTable table = FindSelectedTable(control);
                if (table != null)
                {
                    return table;
                }
            }
            return null;
        }

        /// <summary>
        /// The control with the lowest tab index, or null for an empty collection.
        /// </summary>
        public Control FindFirstControl(Control.ControlCollection list)
        {
            Control first = null;
            foreach (Control control in list)
            {
                if (first == null || control.TabIndex < first.TabIndex)
                {
                    first = control;
                }
            }
            return first;
        }

        /// <summary>
        /// The control with the name, searched depth first, or null.
        /// </summary>
        public Control FindControlByName(Control.ControlCollection list, String controlName)
        {
            Control[] found = list.Find(controlName, true);
            return found.Length > 0 ? found[0] : null;
        }

        public TabControl CreateTabControl()
        {
            TabControl tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            return tabControl;
        }

        public TabPage CreateTabPage()
        {
            TabPage tabPage = new TabPage();
            tabPage.UseVisualStyleBackColor = true;
            return tabPage;
        }

        /// <summary>
        /// Asks for a line of text; returns the text entered, or null when the dialog is
        /// cancelled.
        /// </summary>
        public string InputBox(string prompt, string title, string defaultValue)
        {
            using (InputBoxDialog dialog = new InputBoxDialog())
            {
                dialog.FormPrompt = prompt;
                dialog.FormCaption = title;
                dialog.DefaultValue = defaultValue;
                dialog.ShowDialog();
                return dialog.InputResponse;
            }
        }

        #endregion
    }
}
