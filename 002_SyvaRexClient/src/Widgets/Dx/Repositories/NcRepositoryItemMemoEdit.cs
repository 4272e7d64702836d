using DevExpress.XtraEditors.Repository;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
	///<summary>
	/// Repository item for multi-line text cells of the vertical grid and the entity panels; it
	/// can mark the field as required, like <see cref="NcRepositoryItemTextEdit"/>.
	///</summary>
	public class NcRepositoryItemMemoEdit : RepositoryItemMemoEdit
	{
		private bool _IsRequired;

		/// <summary>
		/// Gets or sets a value indicating whether a value must be entered.
		/// </summary>
		public bool IsRequired
		{
			get { return _IsRequired; }
			set { _IsRequired = value; }
		}

		public override void Assign(RepositoryItem item)
		{
			// The base copies the stock settings; the flag is copied only from an item of this type.
			base.Assign(item);
			NcRepositoryItemMemoEdit source = item as NcRepositoryItemMemoEdit;
			if (source != null)
			{
				_IsRequired = source.IsRequired;
			}
		}
	}
}
