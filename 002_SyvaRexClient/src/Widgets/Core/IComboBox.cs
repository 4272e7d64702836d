/*
 * Declares a combo box surface whose members all match System.Windows.Forms.ComboBox in name and
 * type, so a ComboBox subclass can implement it with inherited members.
 */
namespace SyvaRex.Client.Widgets.Core
{
    using System;
    using System.Windows.Forms;

    public interface IComboBox
    {
        AnchorStyles Anchor { get; set; }
        String Name { get; set; }
        Int32 TabIndex { get; set; }
        String ValueMember { get; set; }
        String DisplayMember { get; set; }
        /// <summary>
        /// DataSource, SelectedValue and SelectedItem are Object, so nothing checks their types at
        /// compile time.
        /// </summary>
        Object DataSource { get; set; }
        Int32 SelectedIndex { get; set; }
        Object SelectedValue { get; set; }
        Object SelectedItem { get; set; }
        String SelectedText { get; set; }
        String Text { get; set; }
    }
}
