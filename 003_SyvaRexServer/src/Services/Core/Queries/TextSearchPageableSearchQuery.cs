/*
 * Runs paged text searches over DTO types. LoadTextSearchPageDtos builds HQL with DtoHqlStatement
 * from the search context, default-value filter and client sort list. It binds the search string
 * to every string property's parameter and applies each default-value filter item through
 * FilterWhereProcessor. It returns a FilterSearchResult carrying the rows and a total count. The
 * dialect check on the current request decides whether one query or two are built and run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using NHibernate;
using NHibernate.Criterion;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Core.Hql;

namespace SyvaRex.Server.Services.Core.Queries
{
    public class TextSearchPageableSearchQuery : AAttributesBasedPageableSearchQuery
    {
        private readonly Type _DTOType;
        private readonly SearchContext _SearchContext;
        private readonly int _StartRowIndex;
        private readonly int _MaxRecords;
        private readonly ICollection<SortTuple> _ClientSortList;

        public TextSearchPageableSearchQuery(Type dtoType, SearchContext searchContext, int startRowIndex, int maxRecords, ICollection<SortTuple> clientSortList)
        {
            _DTOType = dtoType;
            _SearchContext = searchContext;
            _StartRowIndex = startRowIndex;
            _MaxRecords = maxRecords;
            _ClientSortList = clientSortList;
        }

        /// <summary>
        /// The search uses one of two paths, chosen by dialect. With the SyvaRex custom dialect it
        /// runs one query and takes the count from ProcessRecords. Otherwise it runs a paged data
        /// query and a separate count query.
        /// </summary>
        public FilterSearchResult LoadTextSearchPageDtos(Type dtoClass, SearchContext searchContext, FilterDescription defValFilter, int startRowIndex,
            int maxRecords, Type collectionType, string inverseManyToOnePropertyName,
            string listColumnIndex, Type parentType, object parentId, ICollection<SortTuple> clientSortList)
        {

            // The session comes from the base class Session property; every query below is created
            // on it.
            ISession session = Session;

            int recordCount = 0;
            IList entityList;

            IList innerColumnList = new ArrayList();

            SyvaRex.Server.Data.Core.Request.IRequestContext requestContext = SyvaRex.Server.Services.SystemRemote.SessionContext.RequestContext.GetInstance();

            // The request context's answer is used when there is one; otherwise the static call
            // context decides.
            if (requestContext != null ? requestContext.IsSyvaRexCustomDialect() : SyvaRex.Server.WCFServices.SessionBehavior.RequestCallContext.IsSyvaRexCustomDialect())
            {
                string sel = new DtoHqlStatement(dtoClass, null, searchContext, null, false, true, true, defValFilter, clientSortList).Projection().From().Where().OrderBy().Hql();

                // maxRecords is passed by reference, so GetPageReportQuery may change it, but this
                // branch does not read it afterwards.
                IQuery q = GetPageReportQuery(sel, null, session, null, startRowIndex, ref maxRecords);
                if (searchContext != null)
                {
                    // One parameter value, built once per property from the search context and its
                    // AtStart or other location, is bound under "prm" plus the property name.
                    // Properties that are not strings get no binding.
                    bool isSearchStringLocationAtStart = SearchStringLocation.AtStart.Equals(searchContext.SearchStringLocation);
                    IList<PropertyInfo> props = searchContext.Properties;
                    for (int i = 0; i < props.Count; i++)
                    {
                        PropertyInfo info = props[i];
                        if (info.PropertyType.Equals(typeof(string)))
                        {
                            q.SetString("prm" + info.Name, FilterWhereProcessor.CreateParameterValue(isSearchStringLocationAtStart, searchContext));
                        }
                    }
                }

                //Default value filters
                if (defValFilter != null)
                {
                    var propertyMap = defValFilter.Properties;
                    // Each filter entry is applied by FilterWhereProcessor under its property name
                    // as the key.
                    foreach (KeyValuePair<string, FilterItem> kvp in propertyMap)
                    {
                        string propertyName = kvp.Key;
                        FilterItem filterItem = kvp.Value;
                        FilterWhereProcessor.ProcessQuery(q, filterItem, propertyName);
                    }
                }

                entityList = q.List();
                // ProcessRecords fills innerColumnList from the fetched rows and returns the
                // count, and that list, not entityList, becomes the result.
                recordCount = ProcessRecords(dtoClass, entityList, innerColumnList, recordCount);
                return new FilterSearchResult(innerColumnList, false) { Count = recordCount };
            }
            else
            {
                // This statement is built without the client sort list; its flags differ from the
                // statement below.
                string selExpression = new DtoHqlStatement(dtoClass, null, searchContext, null, true, false, true, defValFilter).Projection().From().Where().OrderBy().Hql();
                // The paged data statement (passed first below) is ordered by the client sort list;
                // the count statement above is not, because ordering does not change how many rows match.
                string selRecordCountExpression = new DtoHqlStatement(dtoClass, null, searchContext, null, false, false, true, defValFilter, clientSortList).Projection().From().Where().OrderBy().Hql();

                // The statement with the client sort list goes in first and becomes queries.First,
                // which is listed as the result rows; queries.Second is used only for counting.
                Pair<IQuery, IQuery> queries = GetPageReportQuery(selRecordCountExpression, selExpression, null, session, null, startRowIndex, ref maxRecords);
                if (searchContext != null)
                {
                    bool isSearchStringLocationAtStart = SearchStringLocation.AtStart.Equals(searchContext.SearchStringLocation);
                    IList<PropertyInfo> props = searchContext.Properties;
                    for (int i = 0; i < props.Count; i++)
                    {
                        PropertyInfo info = props[i];
                        if (info.PropertyType.Equals(typeof(string)))
                        {
                            // Both queries get the same value, because both statements come from
                            // the same search context and filter and so need the same named
                            // parameters.
                            string paramVal = FilterWhereProcessor.CreateParameterValue(isSearchStringLocationAtStart, searchContext);
                            queries.First.SetString("prm" + info.Name, paramVal);
                            queries.Second.SetString("prm" + info.Name, paramVal);
                        }
                    }
                }

                //Default value filters
                if (defValFilter != null)
                {
                    var propertyMap = defValFilter.Properties;
                    foreach (KeyValuePair<string, FilterItem> kvp in propertyMap)
                    {
                        string propertyName = kvp.Key;
                        FilterItem filterItem = kvp.Value;
                        FilterWhereProcessor.ProcessQuery(queries.First, filterItem, propertyName);
                        // Each filter is applied to both queries so that the rows and the count
                        // use the same restrictions.
                        FilterWhereProcessor.ProcessQuery(queries.Second, filterItem, propertyName);

                    }
                }

                entityList = queries.First.List();
                // Count is the number of rows the second query returns.
                recordCount = queries.Second.List().Count;

                return new FilterSearchResult(entityList, false) { Count = recordCount };
            }
        }
    }
}
