using System.Collections;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A table that switches between the plain and the grouping view of its records.
    /// </summary>
    public interface IGroupableTable
    {
        void SwitchTableView(IList dataSourceList, bool isGroupableView);
    }
}
