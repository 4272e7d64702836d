using System.Windows.Forms;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// Specialization of a ToolStripMenuItem. It contains a menu ID and the parent menu ID.
    /// </summary>
    public class NcToolStripMenuItem : ToolStripMenuItem
    {
        public string MenuId { get; set; }

        public string ParentMenuId { get; set; }
    }
}
