namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
	using DevExpress.XtraEditors.Controls;

	/// <summary>
	/// The Move Up and Move Down buttons of an ordered list: they swap the focused row with the
	/// row above or below it in the bound table, whose rows must be keyed by their "Id" column.
	/// </summary>
	public partial class GridColumnsBuilder
	{
		private const string IdColumnName = "Id";

		private void OnMoveUpButtonClick(object sender, ButtonPressedEventArgs e)
		{
			MoveFocusedRow(-1);
		}

		private void OnMoveDownButtonClick(object sender, ButtonPressedEventArgs e)
		{
			MoveFocusedRow(1);
		}

		/// <summary>
		/// Swaps the focused row with its neighbour (offset -1 above, +1 below) and keeps the
		/// moved row focused; the first row cannot move up nor the last one down.
		/// </summary>
		private void MoveFocusedRow(int offset)
		{
			// The in-place button keeps its editor open; closing it first keeps the grid from
			// writing the button's value into the moved row.
			_GridView.CloseEditor();
			int rowHandle = _GridView.FocusedRowHandle;
			int neighbourHandle = rowHandle + offset;
			if (!_GridView.IsDataRow(rowHandle) || !_GridView.IsDataRow(neighbourHandle))
			{
				return;
			}
			object id = _GridView.GetRowCellValue(rowHandle, IdColumnName);
			object neighbourId = _GridView.GetRowCellValue(neighbourHandle, IdColumnName);
			// SwapRows puts the second row where the first one was: moving up puts this row above
			// its neighbour, moving down puts the neighbour above this row.
			if (offset < 0)
			{
				NcXtraGridManager.SwapRows(_GridControl, neighbourId, (int)id);
			}
			else
			{
				NcXtraGridManager.SwapRows(_GridControl, id, (int)neighbourId);
			}
			_GridView.FocusedRowHandle = neighbourHandle;
		}
	}
}
