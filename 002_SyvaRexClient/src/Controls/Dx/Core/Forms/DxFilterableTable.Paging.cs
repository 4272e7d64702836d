using System.Collections.Generic;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.SearchFilter;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public partial class DxFilterableTable
    {
        /// <summary>
        /// A page change of the grid is passed on with the search the table shows: the text
        /// search or the advanced filter of the filter panel, whichever was run last, so the page
        /// is loaded from the same result.
        /// </summary>
        private void OnRaisePageChanged(int startItem, int endItem, ICollection<SortTuple> columnsToSort,
                                        SearchContext textSearchData, FilterDescription advancedWhereFilterData)
        {
            if (_Filter != null)
            {
                if (_Table.IsTextFilterOn)
                {
                    textSearchData = _Filter.ExtractTextSearchData();
                }
                else if (_Table.IsAdvancedFilterOn)
                {
                    advancedWhereFilterData = _Filter.ExtractAdvancedWhereFilterData(
                        ((DxFilterControl)_Filter).EntityType);
                }
            }
            if (RaiseFilterablePageChanged != null)
            {
                RaiseFilterablePageChanged(startItem, endItem, columnsToSort, textSearchData, advancedWhereFilterData);
            }
        }
    }
}
