using System;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A table whose selected record can be asked for.
    /// </summary>
    public interface ISelectableTable
    {
        event EventHandler RaiseSelectionChanged;

        /// <summary>
        /// The id of the selected record, or null when no record is selected.
        /// </summary>
        object GetSelectedObjectId(Type entityType);
    }
}
