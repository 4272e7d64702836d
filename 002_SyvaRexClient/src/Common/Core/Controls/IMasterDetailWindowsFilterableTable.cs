using SyvaRex.Client.Common.Presentation.UserControls;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// The filterable detail table of a master-detail form; a lookup opened from it hands back
    /// the ids of the picked records.
    /// </summary>
    public interface IMasterDetailWindowsFilterableTable : IFilterableTable
    {
    }
}
