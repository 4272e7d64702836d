/*
 * Declares factory and helper methods that build WinForms and Krypton controls from reflected
 * properties, plus message boxes, control lookup in ControlCollections, tab creation and an input
 * prompt. Most factories take a PropertyInfo and a row number, and many also take read-only,
 * required, width and height values. Overloads with fewer parameters leave those choices to the
 * implementation.
 */
namespace SyvaRex.Client.Common.Utils.Forms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using SyvaRex.Client.Common.Presentation.UserControls;
    using SyvaRex.Client.Widgets.Core;
    using SyvaRex.Client.Widgets.Core.Business;
    using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
    using SyvaRex.Server.Common.Core.Enums;

    using CoreEnums = Server.Common.Core.Enums.CoreEnums;
using SyvaRex.Client.Controls.Core.Core.Controls;
using SyvaRex.Server.Common.Attributes;
using System.Reflection;
    public interface IWidgetUtils
    {
        #region Localization

        String LocalizeFormTitle(String titleKey, Object additionalData);

        #endregion

        #region Message boxes

        void ShowInformationMessage(String message, String caption);

        void ShowErrorMessage(String message, String caption);

        /// <summary>
        /// Returns Boolean only, so the caller sees two outcomes; IEntityView.ShowYesNoCancel is
        /// the variant that returns a DialogResult and so allows a third.
        /// </summary>
        Boolean ShowYesNoConfirmMessage(String message);

        #endregion

        #region Controls

        /// <summary>
        /// Returns the IComboBox interface rather than a concrete control, so callers reach only
        /// the members IComboBox declares unless they cast.
        /// </summary>
        IComboBox CreateManyToOneComboBox(PropertyInfo propertyInfo, String manyToOnePropertyName, Int32 row);

        void SetComboBoxDataSource(IList entitities, IComboBox control);

        /// <summary>
        /// This overload reads the label's inputs from a PropertyInfo and EntityAttributesData. The
        /// next takes a plain name and an explicit isRequired flag, so a caller without a
        /// PropertyInfo can still build a label.
        /// </summary>
        Label CreateFilterLabel(Type type, PropertyInfo propertyInfo, Int32 row, EntityAttributesData attributes, int width, int height);

        Label CreateFilterLabel(Type type, String name, Int32 row, Boolean isRequired, int width, int height);

        /// <summary>
        /// Returns a KryptonLabel, unlike CreateFilterLabel, which returns a WinForms Label.
        /// </summary>
        KryptonLabel CreateLabel(String labelText, Int32 row, Int32 searchFilterLabelLength);

        NcCheckBox CreateCheckBox(PropertyInfo propertyInfo, Int32 row, Boolean isReadOnly);

        NcCheckBox CreateCheckBox(IContainer components, PropertyInfo propertyInfo, Int32 row);

        /// <summary>
        /// Only this overload takes isEnumeration; the next replaces the PropertyInfo with an
        /// associated Type and an explicit control name.
        /// </summary>
        NcExtendedComboBox CreateComboBox(string referencingPropertyName, PropertyInfo propertyInfo, int row,
                                                  bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height);

        NcExtendedComboBox CreateComboBox(string referencingPropertyName, Type associatedType, string controlName, int row,
                                                  bool isReadOnly, bool isRequired, int width, int height);

        LookupComboBox CreateLookup(PropertyInfo propertyInfo, int row, Type lookTypeType, string manyToOnePropertyName,
                                    bool isReadOnly, bool isEnumeration, bool isRequired, int width, int height);

        LookupComboBox CreateLookup(PropertyInfo propertyInfo, int row);

        NcDateTimePicker CreateDateTimePicker(PropertyInfo propertyInfo, int row,
                                                          bool isReadOnly, bool isRequired, string customFormat,
                                                          CoreEnums.FormatType format, int width, int height);

        ImageLoadBox CreatePictureBox(PropertyInfo propertyInfo, int row, int width, int height);

        NcExpandableMemoEdit CreateMemoField(PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired, int width, int height);

        MoneyControl CreateMoneyControl(PropertyInfo propertyInfo, int row, bool readOnly, int width, int height);

        /// <summary>
        /// Both overloads take an entity Type, a PropertyInfo and a row, in different orders; only
        /// this one takes a read-only flag.
        /// </summary>
        NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(Type entityType, PropertyInfo propertyInfo, int row, bool isReadOnly);

        NcSuperDateIntervalSelector CreateSuperDateIntervalSelector(PropertyInfo propertyInfo, int row, Type entityType);

        NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired,
                                               int fieldLength, int width, int height);

        NcMaskedTextBox CreateMaskedTextBox(IContainer components, PropertyInfo propertyInfo, int row, bool isReadOnly, bool isRequired,
                                               int fieldLength, int width, int height, string mask);

        NcTextEdit CreateTextEdit(IContainer components, PropertyInfo propertyInfo, int row);

        /// <summary>
        /// row is passed by ref, so the implementation may change the caller's counter; read it
        /// back after the call before placing further controls.
        /// </summary>
        NcSuperListBox CreateListBox(PropertyInfo propertyInfo, String manyToOnePropertyName, ref Int32 row);

        #endregion

        #region Tabs

        IFilterableTable FindSelectedTable(System.Windows.Forms.Control page);

        /// <summary>
        /// Both finders take a Control.ControlCollection, the type of a control's Controls
        /// property, so callers pass that collection rather than the parent control.
        /// </summary>
        Control FindFirstControl(Control.ControlCollection list);

        Control FindControlByName(Control.ControlCollection list, String controlName);

        TabControl CreateTabControl();

        TabPage CreateTabPage();

        string InputBox(string prompt, string title, string defaultValue);

        #endregion
    }
}
