/*
 * Windows advanced filter that also raises refresh and search events.
 */
using System;

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface IAdvancedWhereWindowsFilter : IAdvancedWhereFilter
    {
        event EventHandler RaiseRefreshData;
        event EventHandler RaiseSearch;        
    }
}
