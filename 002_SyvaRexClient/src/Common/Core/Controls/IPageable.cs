using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Common.Core.ValueObjects;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A table that shows one page of records at a time; count is the number of all records.
    /// </summary>
    public interface IPageable
    {
        void InitPagingGrid(Type dtoType, IList dataSource, int count, int itemsPerPage);

        void BuildPagingGrid(Type dtoType);

        void FillPagingGridWithData(Type dtoType, IList dataSource, int count, int itemsPerPage);

        /// <summary>
        /// Like FillPagingGridWithData, and moves the pager back to the first page.
        /// </summary>
        void FillPagingGridWithDataAndReset(Type dtoType, IList dataSource, int count, int itemsPerPage);

        ICollection<SortTuple> GetClientSortedColumns(Type dtoType);
    }
}
