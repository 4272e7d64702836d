/*
 * Static helpers for DevExpress grids whose rows are DataRowView objects with an "Id" column. They
 * read the selected rows, the ids of the neighbouring rows and single cell values. They also
 * colour rows, move a row inside the bound DataTable, and write a boolean into named fields on
 * every row or only on the selected ones. Every method works directly on the view or data source
 * it is given and keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using SyvaRex.Client.Common.Presentation.Actions;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
    /// <summary>
    /// Xtra grid manager for grid operations
    /// </summary>
    public class NcXtraGridManager
    {
        /// <summary>
        /// Gets the selected data row view.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        public static DataRowView GetSelectedDataRowView(GridView gridView)
        {
            int[] selectedRows = gridView.GetSelectedRows();
            // Only the first handle from GetSelectedRows is used, so with a multi-selection the
            // earliest one the view reports wins; no selection yields null.
            if (selectedRows.Length > 0)
            {
                int selectedRow = selectedRows[0];
                return (DataRowView)gridView.GetRow(selectedRow);
            }
            return null;
        }

        /// <summary>
        /// Gets the selected object id.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        public static object GetSelectedObjectId(GridView gridView)
        {
            var selectedDataRowView = GetSelectedDataRowView(gridView);
            if (selectedDataRowView != null)
            {
                DataRowView dataRowView = selectedDataRowView;
                // Callers get the raw "Id" cell, so the bound table must have a column with
                // exactly that name.
                return dataRowView["Id"];
            }
            return null;
        }

        /// <summary>
        /// Gets the selected data rows view.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        public static List<DataRowView> GetSelectedDataRowsView(GridView gridView)
        {
            // An empty list rather than null is returned when nothing is selected, so callers can
            // iterate without a null check.
            var list = new List<DataRowView>();

            int[] selectedRows = gridView.GetSelectedRows();
            if (selectedRows.Length > 0)
            {
                for (int k = 0; k < selectedRows.Length; k++)
                {
                    int selectedRow = selectedRows[k];
                    var row = (DataRowView)gridView.GetRow(selectedRow);
                    list.Add(row);
                }
                return list;
            }
            return list;
        }

        /// <summary>
        /// Gets the previous object id.
        /// </summary>
        public static object GetPreviousObjectId(GridView gridView)
        {
            int[] selectedRows = gridView.GetSelectedRows();
            // Neighbour lookup only works for a single selection; two or more selected rows give
            // null.
            if (selectedRows.Length == 1)
            {
                int selectedRow = selectedRows[0];
                int previousRow = selectedRow - 1;
                // Handle arithmetic: selected handle 5 gives 4, while handle 0 gives -1, which
                // fails this check and returns null.
                if (previousRow >= 0)
                {
                    DataRowView previousDataRowView = (DataRowView)gridView.GetRow(previousRow);
                    return previousDataRowView == null ? null : previousDataRowView["Id"];
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Gets the next object id.
        /// </summary>
        public static object GetNextObjectId(GridView gridView, DevExpress.XtraGrid.GridControl gridControl)
        {
            int[] selectedRows = gridView.GetSelectedRows();
            if (selectedRows.Length == 1)
            {
                int selectedRow = selectedRows[0];
                int nextRow = selectedRow + 1;
                // The upper bound comes from gridControl.MainView.RowCount, not from gridView.
                // With RowCount 10 and handle 9 selected, nextRow 10 exceeds 9 and null is
                // returned.
                if (nextRow >= 0 && nextRow <= gridControl.MainView.RowCount - 1)
                {
                    DataRowView nextDataRowView = (DataRowView)gridView.GetRow(nextRow);
                    return nextDataRowView == null ? null : nextDataRowView["Id"];
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the selected row cell value.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        /// <param name="columnName">Name of the column.</param>
        public static object GetSelectedRowCellValue(GridView gridView, string columnName)
        {
            int[] selectedRows = gridView.GetSelectedRows();
            // Any selection count other than one, including none, returns null instead of picking
            // a row.
            if (selectedRows.Length != 1)
            {
                return null;
            }
            return gridView.GetRowCellValue(selectedRows[0], columnName);
        }

        public static void AssignRowColor(GridView gridView, RowCellStyleEventArgs e, Func<DataRowView, int> rowColor)
        {
            object row = gridView.GetRow(e.RowHandle);
            if (row != null)
            {
                // Selected rows are skipped so the grid's own selection appearance is not
                // overwritten.
                if (row is DataRowView && !gridView.IsRowSelected(e.RowHandle))
                {
                    var dataRowView = (DataRowView) row;
                    int backColor = rowColor(dataRowView);
                    // The callback's 0 means "leave the default appearance"; any other value is
                    // read as an ARGB colour and paired with black text.
                    if (backColor != 0)
                    {
                        var color = System.Drawing.Color.FromArgb(backColor);
                        e.Appearance.ForeColor = System.Drawing.Color.Black;
                        e.Appearance.BackColor = color;
                    }
                }
            }
        }
        public static void SwapRows(DevExpress.XtraGrid.GridControl gridControl, object previousId, int id)
        {
            // DataSource must be a DataTable, and Rows.Find needs a primary key on it for both
            // ids.
            DataTable dataTable = (DataTable) gridControl.DataSource;

            DataRow previousDataRow = dataTable.Rows.Find(previousId);
            // The target index is taken before the removal below. For rows A,B,C and SwapRows(B,
            // C), the index is 1: C is removed and its copy is inserted at 1, giving A,C,B.
            int positionPreviousDataRow = dataTable.Rows.IndexOf(previousDataRow);
           
            DataRow dataRow = dataTable.Rows.Find(id);
            DataRow newDataRow = dataTable.NewRow();
            // A detached copy is built because a row still in the table cannot be inserted again.
            // Values move through ItemArray, so the copy starts in the Added state.
            newDataRow.ItemArray = dataRow.ItemArray;

            dataTable.Rows.Remove(dataRow);
            dataTable.Rows.InsertAt(newDataRow, positionPreviousDataRow);
        }

        private static void SelectRows(NcXtraGrid grid, IEnumerable<string> fields, bool select)
        {
            var dataTable = (DataTable)grid.GridControl.DataSource;
            var collection = dataTable.Rows;
            foreach (DataRow row in collection)
            {
                // The DataTable index is mapped to the grid handle, so the write hits the right
                // row even when the view's order differs from the table's.
                int p = grid.GridView.GetRowHandle(dataTable.Rows.IndexOf(row));
                foreach (string field in fields)
                {
                    // The boolean is written into every listed field of every row in the table.
                    grid.GridView.SetRowCellValue(p, field, select);
                }
            }
        }

        public static void SelectRows(NcXtraGrid grid, IList<string> fields)
        {
            SelectRows(grid, fields, true);
        }

        public static void UnSelectRows(NcXtraGrid grid, IList<string> fields)
        {
            SelectRows(grid, fields, false);
        }

        public static void SelectSelectedRows(GridView grid, IList<string> fields)
        {
            SelectSelectedRows(grid, fields, true);
        }

        public static void UnSelectSelectedRows(GridView grid, IList<string> fields)
        {
            SelectSelectedRows(grid, fields, false);
        }

        private static void SelectSelectedRows(GridView gridView, IEnumerable<string> fields,  bool select)
        {
            // Unlike the private SelectRows overload, this works on view handles directly, so only
            // rows currently selected in the view change.
            int[] rowSelected = gridView.GetSelectedRows();
            foreach (int position in rowSelected)
            {
                foreach (string field in fields)
                {
                    gridView.SetRowCellValue(position, field, select);
                }
            }
        }

    }
}
