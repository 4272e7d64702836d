/*
 * Adds DataGridView selection helpers to the export extension lookup it inherits.
 */
using SyvaRex.Client.Common.ApplicationEngine;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Export;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Enumerations;
using System.Windows.Forms;

namespace SyvaRex.Client.Controls.Core.Common.Managers
{
    public class GridManager : GridGenericManager
    {
        public static object GetSelectedObject(DataGridView gridView)
        {
            // With no current row, for example in an empty grid, the result is null instead of an
            // exception.
            if (gridView.CurrentRow == null)
            {
                return null;
            }
            return gridView.CurrentRow.DataBoundItem;
        }

        public static DataGridViewSelectedRowCollection GetSelectedObjects(DataGridView gridView)
        {
            // Only rows selected as whole rows appear here, so the collection can be empty while a
            // current row exists.
            DataGridViewSelectedRowCollection rowCollection = gridView.SelectedRows;
            return rowCollection;
        }
    }
}
