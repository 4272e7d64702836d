/*
 * Runs advanced filter searches that return DTOs; the inherited Execute is not supported and
 * throws. The builder chain turns the DTO type and the filter into HQL, and the base class creates
 * the query. Each filter item is then applied to that query, and the base class reads at most
 * maxRecords results.
 */
using System;
using System.Collections.Generic;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Core.Hql;
using NHibernate;

namespace SyvaRex.Server.Services.Core.Queries
{
    public class AdvancedFilterSearchQuery : AAtributesBasedSearchQuery
    {

        protected override object Execute()
        {
            throw new System.NotSupportedException();
        }

        public FilterSearchResult LoadAdvancedFilterDtos(Type dtoClass, FilterDescription searchContext, int maxRecords)
        {
            // Short form for a top-level search: collection type, inverse property, column index,
            // parent type and parent id are all null.
            return LoadAdvancedFilterDtos(dtoClass, searchContext, maxRecords, null, null, null, null, null);
        }

        public FilterSearchResult LoadAdvancedFilterDtos(Type dtoClass, FilterDescription filter, int maxRecords, Type collectionType, string inverseManyToOnePropertyName, string listColumnIndex, Type parentType, object parentId)
        {
            IStatelessSession session = Session;
            // Each builder step adds its clause in statement order before Hql() returns the text.
            string hql = new DtoHqlStatement(dtoClass, inverseManyToOnePropertyName, filter, listColumnIndex, false, false, false, null)
                .Projection().From().Where().OrderBy().Hql();
            
            // maxRecords is passed by ref, so GetReportList uses its value as it stands after this
            // call.
            IQuery query = GetReportQuery(hql, inverseManyToOnePropertyName, session, parentId, ref maxRecords);

            Dictionary<string, FilterItem> properties = filter.Properties;

            foreach (KeyValuePair<string,FilterItem> pair in properties)
            {
                string key = pair.Key;
                FilterItem value = pair.Value;
                // Every filter entry is handed to FilterWhereProcessor together with its
                // property-name key.
                FilterWhereProcessor.ProcessQuery(query, value, key);
            }
                        
            return GetReportList(maxRecords, query);
        }
    }
}
