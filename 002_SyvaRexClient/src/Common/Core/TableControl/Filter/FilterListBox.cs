using System.Windows.Forms;

namespace SyvaRex.Client.Common.Core.TableControl.Filter
{
    /// <summary>
    /// A standard WinForms ListBox which captures all keyboard input events
    /// </summary>
    class FilterListBox : ListBox
    {
        /// <summary>
        /// Hidden until type-ahead shows it.
        /// </summary>
        public FilterListBox()
        {
            // Hide list box by default, showing only on type ahead.
            Visible = false;
            IntegralHeight = true; // this restricts the height to the height of the rows
            BorderStyle = BorderStyle.FixedSingle; // adds a thin border around the box
            TabStop = false; // prevents typeahead list box from receiving focus if user hits TAB key.
        }

        // Allow list box to process keyboard input
        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            // Every key is treated as input, so arrow keys, TAB and ENTER reach this control
            // instead of triggering dialog navigation.
            return true;
        }

        // Handle the actual processing of keyboard input in the list box
        protected override bool ProcessKeyMessage(ref Message m)
        {
            // This skips parent preprocessing, so the list box handles each key itself.
            return ProcessKeyEventArgs(ref m);
        }
    }
}
