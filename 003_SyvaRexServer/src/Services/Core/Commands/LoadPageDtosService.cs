/*
 * Loads one page of DTOs for a DTO type. Each constructor first registers a read-permission check
 * for the entity that matches the DTO type. Process then picks one of three queries: text search
 * when a SearchContext has a search string and properties, advanced filter when a
 * FilterDescription has properties, otherwise a general page load. DefaultValuesFilter must be set
 * before Process to limit the first two queries. The page is read from FilterSearchResult
 * afterwards.
 */
using System;
using System.Collections.Generic;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Queries;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class LoadPageDtosService : ASecure
    {
        /// <summary>
        /// Set by whichever constructor is used. Only one of _SearchContext and _FilterDescription
        /// is ever set; the other stays null.
        /// </summary>
        private readonly ICollection<SortTuple> _ClientSortList;
        private readonly Type _DtoType;
        private readonly int _MaxRecords;
        private readonly int _StartRowIndex;
        private readonly SearchContext _SearchContext;
        private readonly FilterDescription _FilterDescription;
        private FilterSearchResult _FilterSearchResult;

        /// <summary>
        /// Text-search form. With a null or empty context, Process falls through to the general
        /// load.
        /// </summary>
        public LoadPageDtosService(Type dtoType, SearchContext searchContext, int startRowIndex, int maxRecords, ICollection<SortTuple> clientSortList)
        {
            AddCorrespondingEntityReadPermissionToCheck(dtoType);
            _DtoType = dtoType;
            _StartRowIndex = startRowIndex;
            _MaxRecords = maxRecords;
            _SearchContext = searchContext;
            _ClientSortList = clientSortList;
        }
        /// <summary>
        /// The parameter named searchContext is a FilterDescription, used for the advanced filter
        /// branch.
        /// </summary>
        public LoadPageDtosService(Type dtoType, FilterDescription searchContext, int startRowIndex, int maxRecords, ICollection<SortTuple> clientSortList)
        {
            AddCorrespondingEntityReadPermissionToCheck(dtoType);
            _DtoType = dtoType;
            _StartRowIndex = startRowIndex;
            _MaxRecords = maxRecords;
            _FilterDescription = searchContext;
            _ClientSortList = clientSortList;
        }
        /// <summary>
        /// The null is cast to SearchContext so that the call picks the text-search constructor
        /// instead of the FilterDescription one.
        /// </summary>
        public LoadPageDtosService(Type dtoType, int startRowIndex, int maxRecords, ICollection<SortTuple> sortList) : this
            (dtoType, (SearchContext)null, startRowIndex, maxRecords, sortList)
        {
        }
        public override void Process()
        {
            // Example: search string "abc" with two properties uses text search. An empty string,
            // or no properties, skips to the next check, which is false when this constructor was
            // used, so the general load runs.
            if (_SearchContext != null && !string.IsNullOrEmpty(_SearchContext.SearchString) && _SearchContext.Properties.Count != 0)
            {
                TextSearchPageableSearchQuery textSearchQuery = new TextSearchPageableSearchQuery(_DtoType, _SearchContext, _StartRowIndex, _MaxRecords, _ClientSortList);
                _FilterSearchResult = textSearchQuery.LoadTextSearchPageDtos(_DtoType, _SearchContext, DefaultValuesFilter, _StartRowIndex,
                                                                             _MaxRecords, null, null, null, null, null, _ClientSortList);
                return;
            }
            if (_FilterDescription != null && _FilterDescription.Properties.Count > 0)
            {
                AdvancedFilterPageableSearchQuery advancedFilterQuery = new AdvancedFilterPageableSearchQuery(_DtoType, _FilterDescription, null, _StartRowIndex, _MaxRecords, _ClientSortList);
                // This method takes maxRecords before startRowIndex, unlike the other two queries.
                _FilterSearchResult = advancedFilterQuery.LoadAdvancedFilterPageDtos(_DtoType, _FilterDescription, DefaultValuesFilter, _MaxRecords, null, null, null,
                                                                                     null, null, _StartRowIndex, _ClientSortList);
                return;
            }
            // The general load receives neither DefaultValuesFilter nor any search criteria.
            GeneralPageableSearchQuery result = new GeneralPageableSearchQuery();
            _FilterSearchResult = result.LoadPageDtos(_DtoType, null, null, null, null, _StartRowIndex, _MaxRecords, _ClientSortList);
        }
        #region Properties

        /// <summary>
        /// The default value filter that the text search and the advanced filter pages are also
        /// restricted by (always AND).
        /// </summary>
        public FilterDescription DefaultValuesFilter { get; set; }

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public FilterSearchResult FilterSearchResult
        {
            get { return _FilterSearchResult; }
        }
        #endregion
    }
}
