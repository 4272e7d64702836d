using System.Windows.Forms;

namespace SyvaRex.Client.Controls.Core.Core.Controls.FilterControls {
    /// <summary>
    /// The date criterion of a saved filter: either a named period or a fixed from/to range.
    /// The controls, constructor and properties are in the designer part.
    /// </summary>
    public partial class DateIntervalFilterComponent : UserControl {
    }
}
