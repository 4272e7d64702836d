/*
 * Declares, for DevExpress controls, many of the same helpers as the Common IWidgetUtils: message
 * boxes, standalone control factories, tab and filterable-table creation, and a form-size
 * calculation. Several standalone factories have a sibling that returns a DevExpress
 * RepositoryItem type, the in-place editor settings that DevExpress grids use, and takes largely
 * the same inputs. The interface shares its name with
 * SyvaRex.Client.Common.Utils.Forms.IWidgetUtils, so a file that imports both namespaces must
 * qualify or alias it.
 */
namespace SyvaRex.Client.Controls.Dx.Common.Utils
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTab;
    using SyvaRex.Client.Common.Presentation.UserControls;
        using SyvaRex.Client.Controls.Dx.Core.Forms;
        using SyvaRex.Client.Controls.Core.Core.Controls;
        using SyvaRex.Client.Widgets.Core;
        using SyvaRex.Client.Widgets.Core.Business;
        using SyvaRex.Client.Widgets.Dx;
        using SyvaRex.Client.Widgets.Dx.Repositories;
        using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
        using SyvaRex.Server.Common.Attributes;
        using SyvaRex.Server.Common.Core.Enums;
    using System.Drawing;
    using Server.Common.Core.Enums;
    using CoreEnums = Server.Common.Core.Enums.CoreEnums;
    using NcExtendedComboBox = SyvaRex.Client.Widgets.Dx.NcExtendedComboBox;
    using NcExpandableMemoEdit = SyvaRex.Client.Widgets.Dx.NcExpandableMemoEdit;
    using NcTextEdit = SyvaRex.Client.Widgets.Dx.NcTextEdit;

    public interface IWidgetUtils
    {
        /// <summary>
        /// layoutOrientation is a plain string, so a misspelled value still compiles; the result is
        /// a whole Size although only heights are passed in.
        /// </summary>
        Size CalculateGenEntityFormSize(Int32 oldHeight, String layoutOrientation, Int32 suplementalControlsHeight);

        void ShowInformationMessage(String message, String caption);

        void ShowErrorMessage(String message, String caption);

        Boolean ShowYesNoConfirmMessage(String message);

        IComboBox CreateManyToOneComboBox(PropertyInfo propertyInfo, String manyToOnePropertyName, Int32 row);

        /// <summary>
        /// Returns a DevExpress LabelControl, where the Common interface returns a WinForms Label
        /// for the same call.
        /// </summary>
        LabelControl CreateFilterLabel(Type type, PropertyInfo propertyInfo, Int32 row, EntityAttributesData attributes, int width, int height);

        /// <summary>
        /// CreateFilterLabel
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="row"></param>
        /// <param name="isRequired"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        LabelControl CreateFilterLabel(Type type, String name, Int32 row, Boolean isRequired, int width, int height);

        void SetComboBoxDataSource(IList entitities, IComboBox control);
        /// <summary>
        /// CreateLabel returns a WinForms Label here but a KryptonLabel in the Common interface, so
        /// code moved between the two needs its types changed.
        /// </summary>
        Label CreateLabel(String labelText, Int32 row, Int32 searchFilterLabelLength);
        NcCheckBox CreateCheckBox(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly);
        /// <summary>
        /// Pairs with CreateCheckBox above: it takes the same inputs but returns a
        /// RepositoryItemCheckEdit for in-place editing instead of a standalone control.
        /// </summary>
        RepositoryItemCheckEdit CreateRepositoryItemCheckEdit(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly);
        NcCheckBox CreateCheckBox(IContainer components, PropertyInfo propertyInfo, Int32 row);
        /// <summary>
        /// NcExtendedComboBox, NcExpandableMemoEdit and NcTextEdit are aliased at the top to the
        /// SyvaRex.Client.Widgets.Dx types, so these return types name those classes and not any
        /// same-named type in another imported namespace.
        /// </summary>
        NcExtendedComboBox CreateComboBox(String referencingPropertyName, PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly, Boolean isEnumeration, Boolean isRequired, int width, int height);
        NcRepositoryItemLookUpEdit CreateNcRepositoryItemLookUpEdit(string referencingPropertyName, PropertyInfo propertyInfo, int row, bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height);
        /// <summary>
        /// Takes the same inputs as CreateComboBox and CreateNcRepositoryItemLookUpEdit but returns
        /// RepositoryItemEntityLookUpEdit. The next overload pair drops PropertyInfo in favour of
        /// an associated Type and a control name.
        /// </summary>
        RepositoryItemEntityLookUpEdit CreateRepositoryItemAddEntityComboEdit(string referencingPropertyName, PropertyInfo propertyInfo, int row, bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height);
        NcExtendedComboBox CreateComboBox(String referencingPropertyName, Type associatedType, String controlName, Int32 row, Boolean isReadOnly, Boolean isRequired, int width, int height);
        RepositoryItemEntityLookUpEdit CreateRepositoryItemAddEntityComboEdit(String referencingPropertyName, Type associatedType, String controlName, Int32 row, Boolean isReadOnly, Boolean isRequired, int width, int height);
        LookupComboBox CreateLookup(PropertyInfo propertyInfo, Int32 row, Type lookTypeType, String manyToOnePropertyName, Boolean isReadOnly, Boolean isEnumeration, Boolean isRequired, int width, int height);
        /// <summary>
        /// Repository sibling of the long CreateLookup, returning
        /// RepositoryItemEntityLookUpButtonEdit; the two-argument CreateLookup has no such sibling.
        /// </summary>
        RepositoryItemEntityLookUpButtonEdit CreateRepositoryItemEntityLookUpButtonEdit(PropertyInfo propertyInfo, Int32 row, Type lookTypeType, String manyToOnePropertyName, Boolean isReadOnly, Boolean isEnumeration, Boolean isRequired, int width, int height);
        LookupComboBox CreateLookup(PropertyInfo propertyInfo, Int32 row);
        NcDateTimePicker CreateDateTimePicker(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly, Boolean isRequired, String customFormat, CoreEnums.FormatType format, int width, int height);
        /// <summary>
        /// Mirrors the inputs of CreateDateTimePicker, including both customFormat and the
        /// FormatType value.
        /// </summary>
        NcRepositoryItemDateEdit CreateNcRepositoryItemDateEdit(PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired, string customFormat, CoreEnums.FormatType format, int width, int height);
        ImageLoadBox CreatePictureBox(PropertyInfo propertyInfo, Int32 row, int width, int height);
        NcRepositoryItemPictureEdit CreateNcRepositoryItemPictureEdit(PropertyInfo propertyInfo, int row, int width, int height);
        NcExpandableMemoEdit CreateMemoField(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly, Boolean isRequired, int width, int height);
        NcRepositoryItemMemoEdit CreateNcRepositoryItemMemoEdit(PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired, int width, int height);
        MoneyControl CreateMoneyControl(PropertyInfo propertyInfo, Int32 row, Boolean readOnly, int width, int height);
        NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(Type entityType, PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly);
        NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(PropertyInfo propertyInfo, Int32 row, Type entityType);
        NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired, int fieldLength, int width, int height, string mask);
        /// <summary>
        /// Only the repository text edit takes shouldPublishApplyFilterOnTextChangedEvent; this
        /// interface gives the standalone CreateTextEdit above no such flag.
        /// </summary>
        NcRepositoryItemTextEdit CreateNcRepositoryItemTextEdit(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired, int fieldLength, int width, int height, string mask, bool shouldPublishApplyFilterOnTextChangedEvent);
        NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, Int32 row);
        /// <summary>
        /// row is passed by ref, so the implementation may change the caller's counter; read it
        /// back after the call.
        /// </summary>
        NcSuperListBox CreateListBox(PropertyInfo propertyInfo, String manyToOnePropertyName, ref Int32 row);
        IFilterableTable FindSelectedTable(Control page);
        Control FindFirstControl(Control.ControlCollection list);
        Control FindControlByName(Control.ControlCollection list, String controlName);
        XtraTabPage CreateXtraTabPage();
        /// <summary>
        /// lastTabIndex is passed by ref, so the implementation may update the caller's counter;
        /// pass the same variable to later calls rather than a copy.
        /// </summary>
        XtraTabPage GenerateTab(String tabName, ref Int32 lastTabIndex);
        XtraTabControl CreateTabControl();
        /// <summary>
        /// Takes the type shown in the grid and entityType separately, and takes the rows as a
        /// non-generic ICollection.
        /// </summary>
        DxFilterableTable CreateFilterableTable(Control parent, Type typeToShowInGrid, ICollection list, Boolean filterVisible, Type entityType, String collectionName);

        /// <summary>
        /// Same parameters and return type as LocalizeFormTitle in the Common interface, under
        /// another name.
        /// </summary>
        String GetFormText(String titleKey, Object additionalData);
        String InputBox(String prompt, String title, String defaultValue);
    }
}
