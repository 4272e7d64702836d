/*
 * Text search filter that builds its property list from PropertyItem entries and refreshes from a
 * SearchContext.
 */
using System.Collections.Generic;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.SearchFilter;

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface IFilter : ITextSearchFilterExtractable
    {
        void BuildSearchPropertiesList(IList<PropertyItem> list);
        void RefreshData(SearchContext searchContext);
    }
}
