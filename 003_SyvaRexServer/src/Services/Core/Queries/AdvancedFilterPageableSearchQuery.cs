/*
 * Loads one page of DTO rows that match a filter plus a default-values filter, together with a
 * match count, and picks the query strategy by database dialect. For the two SQL Server dialects
 * it builds one paged HQL query that also carries the client sort. It binds both filters' values
 * into it and hands the raw rows to ProcessRecords, which fills data and returns the count. For
 * any other dialect it builds a separate page query and count query, binds the same values to both
 * and runs them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Hql;
using NHibernate;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.WCFServices.SessionBehavior;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Services.SystemRemote;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace SyvaRex.Server.Services.Core.Queries
{
	public class AdvancedFilterPageableSearchQuery : AAttributesBasedPageableSearchQuery
	{
		#region Fields

		private readonly Type _DTOType;
		private readonly FilterDescription _FilterDescription;
		private readonly FilterDescription _DefaultValuesFilterDescription;
		private readonly int _StartRowIndex;
		private readonly int _MaxRecords;
		private readonly ICollection<SortTuple> _ClientSortList;
		#endregion Fields

		#region Constructor

		public AdvancedFilterPageableSearchQuery(Type dtoType, FilterDescription filterDescription,
			FilterDescription defaultValuesFilterDescription, int startRowIndex, int maxRecords, ICollection<SortTuple> clientSortList)
		{
			_DTOType = dtoType;
			_FilterDescription = filterDescription;
			_DefaultValuesFilterDescription = defaultValuesFilterDescription;
			_StartRowIndex = startRowIndex;
			_MaxRecords = maxRecords;
			_ClientSortList = clientSortList;
		}

		#endregion Constructor

		#region Methods
		
		public FilterSearchResult LoadAdvancedFilterPageDtos(Type dtoClass, FilterDescription filter, FilterDescription defValFilter, int maxRecords, Type collectionType, string inverseManyToOnePropertyName, string listColumnIndex, Type parentType, object parentId, int startRowIndex, ICollection<SortTuple> clientSortList)
		{
			ISession session = Session;

			int count = 0;
			IList list;
			IList data = new ArrayList();

			IRequestContext _RequestContext = SessionContext.RequestContext.GetInstance();

			bool isMsSqlServer;
			// With no request context for the session, the dialect is read from
			// RequestCallContext. In either case it is matched by full type name against the two
			// SQL Server dialect types.
			if (_RequestContext == null)
				isMsSqlServer = (RequestCallContext.Dialect.ToString().Equals(typeof (NcMsSql2005Dialect).ToString())) ||
								(RequestCallContext.Dialect.ToString().Equals(typeof (NcMsSql2008Dialect).ToString()));
			else
				isMsSqlServer = (_RequestContext.Dialect.ToString().Equals(typeof(NcMsSql2005Dialect).ToString())) ||
								(_RequestContext.Dialect.ToString().Equals(typeof(NcMsSql2008Dialect).ToString()));

			if (isMsSqlServer)
			{
				string hql = new DtoHqlStatement(dtoClass, null, filter, null, false, true, true, defValFilter, clientSortList).
					Projection().From().Where().OrderBy().Hql();

				// maxRecords is passed by ref, so GetPageReportQuery can change it; the query it
				// returns starts at startRowIndex.
				IQuery query = GetPageReportQuery(hql, null, session, null, startRowIndex, ref maxRecords);
				
				if (filter != null)
				{
					// Each entry's key is the alias its parameters are bound under. Both filters
					// are bound into the same query, just as both were handed to the HQL builder
					// above.
					foreach (KeyValuePair<string, FilterItem> item in filter.Properties)
					{
						string alias = item.Key;
						FilterItem value = item.Value;
						FilterWhereProcessor.ProcessQuery(query, value, alias);
					}
				}
				if (defValFilter != null)
				{
					foreach (KeyValuePair<string, FilterItem> item in defValFilter.Properties)
					{
						string alias = item.Key;
						FilterItem value = item.Value;
						FilterWhereProcessor.ProcessQuery(query, value, alias);
					}
				}
				list = query.List();
				count = ProcessRecords(dtoClass, list, data, count);
				return new FilterSearchResult(data, false) { Count = count };
			}

			// The count statement passes true where the page statement passes false, and it takes
			// no client sort because ordering does not change which rows match.
			string countHql = new DtoHqlStatement(dtoClass, null, filter, null, true, false, true, defValFilter).
				Projection().From().Where().OrderBy().Hql();

			string hqlPaging = new DtoHqlStatement(dtoClass, null, filter, null, false, false, true, defValFilter, clientSortList).
				Projection().From().Where().OrderBy().Hql();

			// The page query comes back as First and the count query as Second, in the same order
			// as the two HQL arguments.
			Pair<IQuery, IQuery> queries = GetPageReportQuery(hqlPaging, countHql, null, session, null, startRowIndex, ref maxRecords);

			if (filter != null)
			{
				foreach (KeyValuePair<string, FilterItem> item in filter.Properties)
				{
					string alias = item.Key;
					FilterItem value = item.Value;
					// Each value is bound to both queries, so the count covers the same rows that
					// the page is drawn from.
					FilterWhereProcessor.ProcessQuery(queries.First, value, alias);
					FilterWhereProcessor.ProcessQuery(queries.Second, value, alias);
				}
			}
			if (defValFilter != null)
			{
				foreach (KeyValuePair<string, FilterItem> item in defValFilter.Properties)
				{
					string alias = item.Key;
					FilterItem value = item.Value;
					FilterWhereProcessor.ProcessQuery(queries.First, value, alias);
					FilterWhereProcessor.ProcessQuery(queries.Second, value, alias);
				}
			}
			list = queries.First.List();
			// The count is the number of rows the count query returns, not a scalar value read
			// from that query.
			count = queries.Second.List().Count;
			// Unlike the SQL Server branch, this branch returns the raw list without passing it
			// through ProcessRecords.
			return new FilterSearchResult(list, false) { Count = count };
		}

		#endregion Methods
	}
}
