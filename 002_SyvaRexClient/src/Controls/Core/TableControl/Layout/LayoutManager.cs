/*
 * Captures a DataGridView's sort column, sort direction and each column's name, width, visibility
 * and display position into an NcTableLayout, and writes that layout to a file as XML. It can
 * later apply such a layout back onto a grid. Applying matches columns by name, so layout entries
 * with no matching grid column are skipped and grid columns missing from the layout keep their
 * current settings.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace SyvaRex.Client.Controls.Core.TableControl.Layout
{
    public class LayoutManager
    {
        public static NcTableLayout CreateAndSaveNcTableLayout(
            DataGridView dataGridView, string fileName)
        {
            var result = new NcTableLayout();

            // When the grid is unsorted, the name is left unset. ApplyNcTableLayout then skips
            // sorting, because it checks for a null or empty name.
            if (dataGridView.SortedColumn != null)
            {
                result.SortedColumnName = dataGridView.SortedColumn.Name;
            }

            result.SortOrderType = dataGridView.SortOrder;

            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                var layout = new NcTableColumnLayout(column.Name,
                    column.Width, column.Visible, column.DisplayIndex);
                result.NcTableColumns.Add(layout);
            }

            SaveLayout(result, fileName); // Save the layout it is needed any time.

            return result;
        }

        private static void SaveLayout(NcTableLayout tableLayout, string fileName)
        {
            // The StreamWriter creates the file or overwrites an existing one, so each save
            // replaces the previous layout.
            var xmlSerializer = new XmlSerializer(typeof (NcTableLayout));
            var streamWriter = new StreamWriter(fileName);

            xmlSerializer.Serialize(streamWriter, tableLayout);

            streamWriter.Close();
        }

        public static void ApplyNcTableLayout(DataGridView dataGridView, NcTableLayout tableLayout)
        {
            if (!string.IsNullOrEmpty(tableLayout.SortedColumnName))
            {
                var column = dataGridView.Columns[tableLayout.SortedColumnName];

                if (column != null)
                {
                    // Any stored order other than Descending, including None, sorts ascending. The
                    // header glyph then takes the stored value unchanged.
                    var sortOrder = tableLayout.SortOrderType == SortOrder.Descending
                                        ? ListSortDirection.Descending
                                        : ListSortDirection.Ascending;

                    dataGridView.Sort(column, sortOrder);
                    column.HeaderCell.SortGlyphDirection = tableLayout.SortOrderType;
                }
            }

            // Entries are applied in stored order, and assigning DisplayIndex renumbers the other
            // columns, so a later entry can shift the position set by an earlier one.
            foreach (NcTableColumnLayout tableColumn in tableLayout.NcTableColumns)
            {
                var column = dataGridView.Columns[tableColumn.Name];

                if (column != null)
                {
                    column.Width = tableColumn.Width;
                    column.Visible = tableColumn.Visible;
                    // Indexes past the last column are clamped: with 5 columns, a stored index of
                    // 7 becomes 4.
                    column.DisplayIndex =
                        tableColumn.VisibleIndex > dataGridView.Columns.Count - 1
                            ? dataGridView.Columns.Count - 1
                            : tableColumn.VisibleIndex;
                }
            }
        }
    }
}
