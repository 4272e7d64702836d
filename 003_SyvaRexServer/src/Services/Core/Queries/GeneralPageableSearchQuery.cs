using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Dao;
using NHibernate;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;

namespace SyvaRex.Server.Services.Core.Queries
{
    /// <summary>
    /// General pageable search.
    /// </summary> 
    public class GeneralPageableSearchQuery : AAttributesBasedPageableSearchQuery
    {     
        #region Public Methods

        /// <summary>
        /// Support for Load on DTO level.
        /// </summary>
        /// <param name="dtoClass">DTO class type.</param>
        /// <param name="listColumnIndex">ListColumnIndex-- if there is one, the only attribute of DTO that is listed.</param>
        /// <param name="inverseManyToOnePropertyName">inverseManyToOnePropertyName-- The inverse class property we will use to limit the selection of objects.</param>
        /// <param name="parentType">ParentType-- Identifies the class of the parent id.</param>
        /// <param name="entityId">EntityId-- Identifies the parent, in the case of a child collection.</param>
        /// <param name="startRowIndex">startRowIndex-- the starting page position of (0-index) list requested. Note well: will generally be different from the 'first' startRowIndex because it is keyed off pages while the latter is keyed off records.</param>
        /// <param name="maxResults">maxResults -- the maximum number of records to be returned with this response (the page size).</param>
        /// <param name="sortList">sortList -- a list identifying the sorting criteria to be used.</param>
        /// <returns>Returns FilterSearchResult.</returns>
        public FilterSearchResult LoadPageDtos(Type dtoClass, String listColumnIndex, String inverseManyToOnePropertyName, Type parentType, Object entityId,
			int startRowIndex, int maxResults, ICollection<SortTuple> sortList)
        {
            ISession session = Session;
        
            int count = 0;
            IList resultList;
            // count starts at 0 and list starts empty. Both are passed on to Load on the dialect
            // path.
            IList list = new ArrayList();
     
            var requestContext = RequestContext.GetInstance();
            // Falls back to RequestCallContext when there is no RequestContext for this call. On
            // the custom dialect path, each row carries its own total and is turned into a DTO.
            if ( requestContext == null ? RequestCallContext.IsSyvaRexCustomDialect() : requestContext.IsSyvaRexCustomDialect())
            {
                return Load(dtoClass, inverseManyToOnePropertyName, listColumnIndex, sortList, session, entityId, startRowIndex, maxResults, list, count);
            }

            // Create HqlStatement for data load (in the client sort) and for count determination
            var hsLoad = new DtoHqlStatement(dtoClass, inverseManyToOnePropertyName, listColumnIndex, true, false, true, null);
            // The count is the number of rows the count query returns, not a scalar COUNT. That
            // query loads every matching row and is not paged.
            var countHql = hsLoad.Projection().From().Where().OrderBy().Hql();
            var hqlDynamicLoad = new DtoHqlStatement(dtoClass, inverseManyToOnePropertyName, listColumnIndex, false, false, true, null, sortList);
            var hqlLoad = hqlDynamicLoad.Projection().From().Where().OrderBy().Hql();

            // The page query skips startRowIndex rows and returns at most maxResults rows. The
            // parent id is bound on both queries.
            var queryRet = GetPageReportQuery(hqlLoad, countHql, inverseManyToOnePropertyName, session, entityId, startRowIndex, ref maxResults);

            var query = queryRet.First;
            var countQuery = queryRet.Second;

            resultList = query.List();
            count = countQuery.List().Count;

            // Paged results never report overLimit. Count carries the total for the pager.
            return new FilterSearchResult(resultList, false) { Count = count };
        }

        /// <summary>
        /// Adding Load to handle the database that does not have counters and need to calculate the quantity of records.
        /// </summary>
        /// <param name="dtoClass">DTO class type.</param>
        /// <param name="listColumnIndex">ListColumnIndex-- if there is one, the only attribute of DTO that is listed.</param>
        /// <param name="inverseManyToOnePropertyName">inverseManyToOnePropertyName-- The inverse class property we will use to limit the selection of objects.</param>
        /// <param name="sortList">List of sort.</param>
        /// <param name="session">Session.</param>
        /// <param name="entityId">Entity Id.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maxResults">Max results.</param>
        /// <param name="list">List.</param>
        /// <param name="count">Record Index.</param>
        /// <returns>Returns FilterSearchResult.</returns>
        public FilterSearchResult Load(Type dtoClass, String inverseManyToOnePropertyName, String listColumnIndex, ICollection<SortTuple> sortList,
            ISession session, Object entityId, int startRowIndex, int maxResults, IList list, int count)
        {
            IList resultList;

            // Create HqlStatement for data load
            var hqlDynamicLoad = new DtoHqlStatement(dtoClass, inverseManyToOnePropertyName, listColumnIndex, false, true, true, null, sortList);
            // This HQL must project the DTO constructor arguments followed by one trailing count
            // column, in that order, because ProcessRecords reads rows that way.
            var hqlLoad = hqlDynamicLoad.Projection().From().Where().OrderBy().Hql();
            var query = GetPageReportQuery(hqlLoad, inverseManyToOnePropertyName, session, entityId, startRowIndex, ref maxResults);
            resultList = query.List();
            // The result list holds the constructed DTOs, not the raw tuples.
            count = ProcessRecords(dtoClass, resultList, list, count);
            return new FilterSearchResult(list, false) { Count = count };
        }

        #endregion
    }
}
