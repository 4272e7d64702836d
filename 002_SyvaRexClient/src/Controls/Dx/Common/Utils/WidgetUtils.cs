namespace SyvaRex.Client.Controls.Dx.Common.Utils
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTab;
    using SyvaRex.Client.Common;
    using SyvaRex.Client.Common.Presentation.UserControls;
    using SyvaRex.Client.Controls.Core.Core.Controls;
    using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
    using SyvaRex.Client.Controls.Dx.Core.Forms;
    using SyvaRex.Client.Widgets.Core;
    using SyvaRex.Client.Widgets.Core.Business;
    using SyvaRex.Client.Widgets.Dx;
    using SyvaRex.Client.Widgets.Dx.Repositories;
    using SyvaRex.Server.Common.Attributes;
    using SyvaRex.Server.Common.Core.Localization;
    using CoreEnums = Server.Common.Core.Enums.CoreEnums;
    using KryptonWidgetUtils = SyvaRex.Client.Common.Utils.Forms.WidgetUtils;
    using NcExtendedComboBox = SyvaRex.Client.Widgets.Dx.NcExtendedComboBox;
    using NcExpandableMemoEdit = SyvaRex.Client.Widgets.Dx.NcExpandableMemoEdit;
    using NcTextEdit = SyvaRex.Client.Widgets.Dx.NcTextEdit;

    /// <summary>
    /// Builds the DevExpress widgets of the entity forms, their vertical grid rows and the tabs
    /// of their detail tables, and shows the standard message boxes. Every created control or
    /// repository item is named after its property, which is how the data widget helper finds
    /// the property again, and gets the row as its tab index. The filter widgets that exist only
    /// in the Krypton suite (check box, lookup, date pickers, list box) are made by the Krypton
    /// helper.
    /// </summary>
    public class WidgetUtils : IWidgetUtils
    {
        private const int DefaultLabelHeight = 20;
        private const int CharacterWidth = 7;
        private const int FormWidth = 640;
        private const int HorizontalFormWidth = 1000;
        private const int FormChromeHeight = 120;
        private const int MinimumFormHeight = 240;
        private const string EnumObjectName = "Name";
        private const string HorizontalOrientation = "Horizontal";

        private static WidgetUtils _Instance;

        protected WidgetUtils()
        {
        }

        public static WidgetUtils GetInstance()
        {
            return _Instance ?? (_Instance = new WidgetUtils());
        }

        #region Form size and titles

        /// <summary>
        /// The size of an entity form for a panel of oldHeight pixels plus the toolbars and detail
        /// tables below it: a horizontal layout puts the details beside the panel and is wider.
        /// The height never exceeds the screen's working area.
        /// </summary>
        public Size CalculateGenEntityFormSize(Int32 oldHeight, String layoutOrientation, Int32 suplementalControlsHeight)
        {
            bool horizontal = HorizontalOrientation.Equals(layoutOrientation, StringComparison.OrdinalIgnoreCase);
            int width = horizontal ? HorizontalFormWidth : FormWidth;
            int height = Math.Max(MinimumFormHeight, oldHeight + suplementalControlsHeight + FormChromeHeight);
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            return new Size(Math.Min(width, workingArea.Width), Math.Min(height, workingArea.Height));
        }

        /// <summary>
        /// The localised title, followed by the additional data (for example the record's name)
        /// when there is any.
        /// </summary>
        public String GetFormText(String titleKey, Object additionalData)
        {
            string title = LocalizationManager.GetLocalizedText(titleKey);
            return additionalData == null ? title : title + " - " + additionalData;
        }

        #endregion

        #region Message boxes

        public void ShowInformationMessage(String message, String caption)
        {
            XtraMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowErrorMessage(String message, String caption)
        {
            XtraMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public Boolean ShowYesNoConfirmMessage(String message)
        {
            return XtraMessageBox.Show(message, LocalizationManager.GetLocalizedText(NcResx.TitleQuestion),
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Asks for a line of text; returns the text entered, or null when the dialog is
        /// cancelled.
        /// </summary>
        public String InputBox(String prompt, String title, String defaultValue)
        {
            using (XtraInputBox dialog = new XtraInputBox())
            {
                dialog.FormPrompt = prompt;
                dialog.FormCaption = title;
                dialog.DefaultValue = defaultValue;
                dialog.ShowDialog();
                return dialog.InputResponse;
            }
        }

        #endregion

        #region Labels

        private static void Place(Control control, string name, int row, int width, int height)
        {
            control.Name = name;
            control.TabIndex = row;
            if (width > 0 && height > 0)
            {
                control.Size = new Size(width, height);
            }
        }

        public LabelControl CreateFilterLabel(Type type, PropertyInfo propertyInfo, Int32 row, EntityAttributesData attributes,
                                              int width, int height)
        {
            return CreateFilterLabel(type, propertyInfo.Name, row, attributes != null && attributes.IsRequired, width, height);
        }

        /// <summary>
        /// A label with the localised text of the entity type's property; required fields get a
        /// trailing '*' and bold text.
        /// </summary>
        public LabelControl CreateFilterLabel(Type type, String name, Int32 row, Boolean isRequired, int width, int height)
        {
            LabelControl label = new LabelControl();
            Place(label, "_" + name + "Label", row, width, height);
            label.Text = LocalizationManager.GetLocalizedText(type.Name + name) + (isRequired ? " *" : string.Empty);
            if (width > 0 && height > 0)
            {
                label.AutoSizeMode = LabelAutoSizeMode.None;
            }
            label.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            if (isRequired)
            {
                label.Appearance.Font = new Font(label.Font, FontStyle.Bold);
                label.Appearance.Options.UseFont = true;
            }
            return label;
        }

        /// <summary>
        /// A filter label as wide as searchFilterLabelLength characters; with 0 it sizes itself to
        /// its text.
        /// </summary>
        public Label CreateLabel(String labelText, Int32 row, Int32 searchFilterLabelLength)
        {
            Label label = new Label();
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

        #endregion

        #region Combo boxes and lookups

        public IComboBox CreateManyToOneComboBox(PropertyInfo propertyInfo, String manyToOnePropertyName, Int32 row)
        {
            NcComboBoxEdit comboBox = new NcComboBoxEdit();
            Place(comboBox, propertyInfo.Name, row, 0, 0);
            comboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            return comboBox;
        }

        /// <summary>
        /// Binds the list sorted and with no item selected.
        /// </summary>
        public void SetComboBoxDataSource(IList entitities, IComboBox control)
        {
            if (control is NcComboBoxEdit)
            {
                ((NcComboBoxEdit)control).SetSortedDataSource(entitities);
            }
            else
            {
                control.DataSource = entitities;
            }
            control.SelectedIndex = -1;
        }

        public NcExtendedComboBox CreateComboBox(String referencingPropertyName, PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly,
                                                 Boolean isEnumeration, Boolean isRequired, int width, int height)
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

        public NcExtendedComboBox CreateComboBox(String referencingPropertyName, Type associatedType, String controlName, Int32 row,
                                                 Boolean isReadOnly, Boolean isRequired, int width, int height)
        {
            NcExtendedComboBox comboBox = new NcExtendedComboBox(associatedType);
            Place(comboBox, controlName, row, width, height);
            comboBox.DisplayMember = referencingPropertyName;
            comboBox.ValueMember = "Id";
            comboBox.IsRequiredField = isRequired;
            comboBox.ReadOnly = isReadOnly;
            return comboBox;
        }

        /// <summary>
        /// A drop-down list of an enumeration or of the records of a many-to-one property for a
        /// vertical grid row.
        /// </summary>
        public NcRepositoryItemLookUpEdit CreateNcRepositoryItemLookUpEdit(string referencingPropertyName, PropertyInfo propertyInfo, int row,
                                                                           bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height)
        {
            NcRepositoryItemLookUpEdit lookUpEdit = new NcRepositoryItemLookUpEdit();
            lookUpEdit.Name = propertyInfo.Name;
            lookUpEdit.DisplayMember = isEnumeration ? EnumObjectName : referencingPropertyName;
            lookUpEdit.ValueMember = "Id";
            lookUpEdit.IsRequired = isRequired;
            lookUpEdit.ReadOnly = isReadOnly;
            lookUpEdit.Columns.Add(new LookUpColumnInfo(lookUpEdit.DisplayMember));
            lookUpEdit.ShowHeader = false;
            return lookUpEdit;
        }

        public RepositoryItemEntityLookUpEdit CreateRepositoryItemAddEntityComboEdit(string referencingPropertyName, PropertyInfo propertyInfo, int row,
                                                                                     bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height)
        {
            RepositoryItemEntityLookUpEdit lookUpEdit = new RepositoryItemEntityLookUpEdit();
            lookUpEdit.Name = propertyInfo.Name;
            lookUpEdit.AssociatedProperty = propertyInfo;
            lookUpEdit.AssociatedType = propertyInfo.PropertyType;
            lookUpEdit.ManyToOneEntityType = propertyInfo.PropertyType;
            lookUpEdit.ManyToOnePropertyName = referencingPropertyName;
            lookUpEdit.DisplayMember = isEnumeration ? EnumObjectName : referencingPropertyName;
            lookUpEdit.ValueMember = "Id";
            lookUpEdit.IsRequired = isRequired;
            lookUpEdit.ReadOnly = isReadOnly;
            lookUpEdit.EnableEditAndAdd = !isReadOnly && !isEnumeration;
            return lookUpEdit;
        }

        public RepositoryItemEntityLookUpEdit CreateRepositoryItemAddEntityComboEdit(String referencingPropertyName, Type associatedType, String controlName,
                                                                                     Int32 row, Boolean isReadOnly, Boolean isRequired, int width, int height)
        {
            RepositoryItemEntityLookUpEdit lookUpEdit = new RepositoryItemEntityLookUpEdit();
            lookUpEdit.Name = controlName;
            lookUpEdit.AssociatedType = associatedType;
            lookUpEdit.ManyToOneEntityType = associatedType;
            lookUpEdit.ManyToOnePropertyName = referencingPropertyName;
            lookUpEdit.DisplayMember = referencingPropertyName;
            lookUpEdit.ValueMember = "Id";
            lookUpEdit.IsRequired = isRequired;
            lookUpEdit.ReadOnly = isReadOnly;
            return lookUpEdit;
        }

        public LookupComboBox CreateLookup(PropertyInfo propertyInfo, Int32 row, Type lookTypeType, String manyToOnePropertyName,
                                           Boolean isReadOnly, Boolean isEnumeration, Boolean isRequired, int width, int height)
        {
            return KryptonWidgetUtils.GetInstance().CreateLookup(propertyInfo, row, lookTypeType, manyToOnePropertyName,
                                                                 isReadOnly, isEnumeration, isRequired, width, height);
        }

        public LookupComboBox CreateLookup(PropertyInfo propertyInfo, Int32 row)
        {
            return KryptonWidgetUtils.GetInstance().CreateLookup(propertyInfo, row);
        }

        /// <summary>
        /// A vertical grid row editor that picks the many-to-one record from a lookup form of the
        /// records of lookTypeType.
        /// </summary>
        public RepositoryItemEntityLookUpButtonEdit CreateRepositoryItemEntityLookUpButtonEdit(PropertyInfo propertyInfo, Int32 row, Type lookTypeType,
                                                                                               String manyToOnePropertyName, Boolean isReadOnly,
                                                                                               Boolean isEnumeration, Boolean isRequired, int width, int height)
        {
            RepositoryItemEntityLookUpButtonEdit buttonEdit = new RepositoryItemEntityLookUpButtonEdit();
            buttonEdit.Name = propertyInfo.Name;
            buttonEdit.AssociatedProperty = propertyInfo;
            buttonEdit.ManyToOneEntityType = propertyInfo.PropertyType;
            buttonEdit.ManyToOneDTOType = lookTypeType;
            buttonEdit.ManyToOnePropertyName = manyToOnePropertyName;
            buttonEdit.IsRequired = isRequired;
            buttonEdit.ReadOnly = isReadOnly;
            buttonEdit.EnableEditAndAdd = !isReadOnly && !isEnumeration;
            return buttonEdit;
        }

        #endregion

        #region Check boxes, dates, pictures, memos, money

        public NcCheckBox CreateCheckBox(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly)
        {
            return KryptonWidgetUtils.GetInstance().CreateCheckBox(propertyInfo, row, isReadOnly);
        }

        public NcCheckBox CreateCheckBox(IContainer components, PropertyInfo propertyInfo, Int32 row)
        {
            return KryptonWidgetUtils.GetInstance().CreateCheckBox(components, propertyInfo, row);
        }

        public RepositoryItemCheckEdit CreateRepositoryItemCheckEdit(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly)
        {
            RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
            checkEdit.Name = propertyInfo.Name;
            checkEdit.ReadOnly = isReadOnly;
            return checkEdit;
        }

        public NcDateTimePicker CreateDateTimePicker(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly, Boolean isRequired,
                                                     String customFormat, CoreEnums.FormatType format, int width, int height)
        {
            return KryptonWidgetUtils.GetInstance().CreateDateTimePicker(propertyInfo, row, isReadOnly, isRequired, customFormat,
                                                                         format, width, height);
        }

        /// <summary>
        /// A date editor for a vertical grid row showing the date in the property's format: the
        /// custom format when there is one, otherwise the standard pattern of the format type.
        /// </summary>
        public NcRepositoryItemDateEdit CreateNcRepositoryItemDateEdit(PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired,
                                                                       string customFormat, CoreEnums.FormatType format, int width, int height)
        {
            NcRepositoryItemDateEdit dateEdit = new NcRepositoryItemDateEdit();
            dateEdit.Name = propertyInfo.Name;
            dateEdit.ReadOnly = isReadOnly;
            dateEdit.IsRequired = isRequired;
            string pattern = String.IsNullOrEmpty(customFormat) ? GetDatePattern(format) : customFormat;
            dateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEdit.DisplayFormat.FormatString = pattern;
            dateEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEdit.EditFormat.FormatString = pattern;
            dateEdit.Mask.MaskType = MaskType.DateTime;
            dateEdit.Mask.EditMask = pattern;
            return dateEdit;
        }

        private static string GetDatePattern(CoreEnums.FormatType format)
        {
            switch (format)
            {
                case CoreEnums.FormatType.DateLong:
                    return "D";
                case CoreEnums.FormatType.Time:
                    return "t";
                case CoreEnums.FormatType.GeneralDateShortTime:
                    return "g";
                default:
                    return "d";
            }
        }

        public ImageLoadBox CreatePictureBox(PropertyInfo propertyInfo, Int32 row, int width, int height)
        {
            return KryptonWidgetUtils.GetInstance().CreatePictureBox(propertyInfo, row, width, height);
        }

        public NcRepositoryItemPictureEdit CreateNcRepositoryItemPictureEdit(PropertyInfo propertyInfo, int row, int width, int height)
        {
            NcRepositoryItemPictureEdit pictureEdit = new NcRepositoryItemPictureEdit();
            pictureEdit.Name = propertyInfo.Name;
            pictureEdit.SizeMode = PictureSizeMode.Zoom;
            return pictureEdit;
        }

        public NcExpandableMemoEdit CreateMemoField(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly, Boolean isRequired,
                                                    int width, int height)
        {
            NcExpandableMemoEdit memoEdit = new NcExpandableMemoEdit();
            Place(memoEdit, propertyInfo.Name, row, width, height);
            memoEdit.ReadOnly = isReadOnly;
            memoEdit.IsRequiredField = isRequired;
            memoEdit.ValueType = propertyInfo.PropertyType;
            memoEdit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            return memoEdit;
        }

        public NcRepositoryItemMemoEdit CreateNcRepositoryItemMemoEdit(PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired,
                                                                       int width, int height)
        {
            NcRepositoryItemMemoEdit memoEdit = new NcRepositoryItemMemoEdit();
            memoEdit.Name = propertyInfo.Name;
            memoEdit.ReadOnly = isReadOnly;
            memoEdit.IsRequired = isRequired;
            return memoEdit;
        }

        public MoneyControl CreateMoneyControl(PropertyInfo propertyInfo, Int32 row, Boolean readOnly, int width, int height)
        {
            return KryptonWidgetUtils.GetInstance().CreateMoneyControl(propertyInfo, row, readOnly, width, height);
        }

        public NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(Type entityType, PropertyInfo propertyInfo, Int32 row,
                                                                           Boolean isReadOnly)
        {
            return KryptonWidgetUtils.GetInstance().CreateSuperDateIntervalSelector(entityType, propertyInfo, row, isReadOnly);
        }

        public NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(PropertyInfo propertyInfo, Int32 row, Type entityType)
        {
            return KryptonWidgetUtils.GetInstance().CreateSuperDateIntervalSelector(propertyInfo, row, entityType);
        }

        public NcSuperListBox CreateListBox(PropertyInfo propertyInfo, String manyToOnePropertyName, ref Int32 row)
        {
            return KryptonWidgetUtils.GetInstance().CreateListBox(propertyInfo, manyToOnePropertyName, ref row);
        }

        #endregion

        #region Text edits

        public NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired,
                                         int fieldLength, int width, int height, string mask)
        {
            NcTextEdit textEdit = CreateTextEdit(components, propertyInfo, row);
            if (width > 0 && height > 0)
            {
                textEdit.Size = new Size(width, height);
            }
            textEdit.ReadOnly = isReadOnly;
            textEdit.IsRequiredField = isRequired;
            textEdit.EmptyInputAllowed = !isRequired;
            if (fieldLength > 0)
            {
                textEdit.MaxLength = fieldLength;
            }
            if (!String.IsNullOrEmpty(mask))
            {
                textEdit.Properties.Mask.MaskType = MaskType.Simple;
                textEdit.Properties.Mask.EditMask = mask;
                textEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            }
            return textEdit;
        }

        /// <summary>
        /// A text edit whose text must parse as the property's type; empty text stands for "any
        /// value" in filters.
        /// </summary>
        public NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, Int32 row)
        {
            NcTextEdit textEdit = new NcTextEdit(components);
            Place(textEdit, propertyInfo.Name, row, 0, 0);
            textEdit.FieldName = propertyInfo.Name;
            textEdit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            textEdit.EmptyInputAllowed = true;
            textEdit.ValueType = propertyInfo.PropertyType;
            return textEdit;
        }

        /// <summary>
        /// A text editor for a vertical grid row; with the flag set, typing in it publishes the
        /// "apply filter" event of the entity type, which the open tables of that type follow.
        /// </summary>
        public NcRepositoryItemTextEdit CreateNcRepositoryItemTextEdit(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly,
                                                                       bool isRequired, int fieldLength, int width, int height, string mask,
                                                                       bool shouldPublishApplyFilterOnTextChangedEvent)
        {
            NcRepositoryItemTextEdit textEdit = new NcRepositoryItemTextEdit();
            textEdit.Name = propertyInfo.Name;
            textEdit.ReadOnly = isReadOnly;
            textEdit.IsRequired = isRequired;
            textEdit.EntityType = propertyInfo.ReflectedType;
            textEdit.ShouldPublishApplyFilterOnTextChangedEvent = shouldPublishApplyFilterOnTextChangedEvent;
            if (fieldLength > 0)
            {
                textEdit.MaxLength = fieldLength;
            }
            if (!String.IsNullOrEmpty(mask))
            {
                textEdit.Mask.MaskType = MaskType.Simple;
                textEdit.Mask.EditMask = mask;
                textEdit.Mask.UseMaskAsDisplayFormat = true;
            }
            if (components != null)
            {
                components.Add(textEdit);
            }
            return textEdit;
        }

        #endregion

        #region Tabs and tables

        /// <summary>
        /// The first filterable table on the page, searched depth first; null when there is none.
        /// </summary>
        public IFilterableTable FindSelectedTable(Control page)
        {
            return KryptonWidgetUtils.GetInstance().FindSelectedTable(page);
        }

        public Control FindFirstControl(Control.ControlCollection list)
        {
            return KryptonWidgetUtils.GetInstance().FindFirstControl(list);
        }

        public Control FindControlByName(Control.ControlCollection list, String controlName)
        {
            return KryptonWidgetUtils.GetInstance().FindControlByName(list, controlName);
        }

        public XtraTabPage CreateXtraTabPage()
        {
            XtraTabPage tabPage = new XtraTabPage();
            tabPage.UseVisualStyleBackColor = true;
            return tabPage;
        }

        /// <summary>
        /// A tab page named after the collection it shows, with its localised caption.
        /// </summary>
        public XtraTabPage GenerateTab(String tabName, ref Int32 lastTabIndex)
        {
            XtraTabPage tabPage = CreateXtraTabPage();
            tabPage.Name = tabName;
            tabPage.Text = LocalizationManager.GetLocalizedText(tabName);
            tabPage.TabIndex = lastTabIndex;
            lastTabIndex++;
            return tabPage;
        }

        public XtraTabControl CreateTabControl()
        {
            XtraTabControl tabControl = new XtraTabControl();
            tabControl.Dock = DockStyle.Fill;
            return tabControl;
        }

        /// <summary>
        /// The table of a detail collection: the grid of the collection's records with the
        /// filter panel when filterVisible, named after the collection.
        /// </summary>
        public DxFilterableTable CreateFilterableTable(Control parent, Type typeToShowInGrid, ICollection list, Boolean filterVisible,
                                                       Type entityType, String collectionName)
        {
            DxFilterableTable table = new DxFilterableTable(parent, typeToShowInGrid, list, filterVisible, entityType);
            table.Name = collectionName;
            table.Dock = DockStyle.Fill;
            return table;
        }

        #endregion
    }
}
