using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyvaRex.Client.Controls.Core.TableControl.Layout {
    /// <summary>
    /// The saved layout of a grid: its sorting and the width, visibility and order of each
    /// column. Written and read with XmlSerializer.
    /// </summary>
    [Serializable]
    public class NcTableLayout {
        private List<NcTableColumnLayout> _NcTableColumns = new List<NcTableColumnLayout>();

        public string SortedColumnName { get; set; }

        public SortOrder SortOrderType { get; set; }

        public List<NcTableColumnLayout> NcTableColumns {
            get { return _NcTableColumns; }
            set { _NcTableColumns = value; }
        }
    }
}
