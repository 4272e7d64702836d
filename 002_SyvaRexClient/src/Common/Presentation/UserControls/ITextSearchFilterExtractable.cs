/*
 * One-member contract that returns the current text search input as a SearchContext.
 */
using SyvaRex.Server.Data.Core.SearchFilter;

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface ITextSearchFilterExtractable
    {
        SearchContext ExtractTextSearchData();    
    }
}
