// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Sorting and summaries of the grid views, which sort their rows themselves before
// handing them on to System.Windows.Forms.DataGridView.
namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }
}
