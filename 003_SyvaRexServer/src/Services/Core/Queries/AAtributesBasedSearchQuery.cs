using System;
using System.Collections;
using System.Reflection;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using NHibernate;

namespace SyvaRex.Server.Services.Core.Queries
{
    /// <summary>
    /// Abstract class for the attributes-based search.
    /// All the simple filters use the same main coding pattern as dealt with here.
    /// </summary>
    /// <remarks>
    /// Note: All the 'Paging' of interest here is letting the database return only the records of interest.
    /// The client can also employ Paging, if it is provided with the full ICollection of Strings
    /// which result from such a search (as it is possible that that list will fit conveniently in client memory).
    /// </remarks>
    public abstract class AAtributesBasedSearchQuery
    {
        #region Private Fields

        private readonly IStatelessSession _Session;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns a concrete AttributesBasedSearchQuery.
        /// </summary>
        protected abstract Object Execute();

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Protected constructor because this abstract class should not
        /// be explicitly instantiated.
        /// </summary>
        protected AAtributesBasedSearchQuery()
        {
            // Each query instance opens its own stateless NHibernate session here, and derived
            // queries reach it through Session.
            _Session = SessionProvider.GetStatelessSession();
        }

        #endregion Protected Constructors

        #region Public Properties

        /// <summary><see cref="Session"/>.</summary>
        public IStatelessSession Session { get { return _Session; } }

        #endregion Public Properties
        
        #region Other methods

        #region GetReportQuery & GetReportList

        /// <summary>
        /// Get IQuery to execute an attribute-based searchByProperties against the database.
        /// </summary>
        /// <param name="hql">hql-- hql statement</param>
        /// <param name="session">session--session within which query is executed</param>
        /// <param name="inverseManyToOnePropertyName">inverseManyToOnePropertyName-- The inverse class property we will use to limit the selection of objects.</param>
        /// <param name="parentId">parentId-- identify the parent.</param>
        /// <param name="maxRecords">maxRecords--  the maximum number of records allowed from the search</param>
        /// <returns></returns>
        protected static IQuery GetReportQuery(String hql, String inverseManyToOnePropertyName, IStatelessSession session,
                                                    Object parentId, ref int maxRecords)
        {            
            // Passes no DTO class, so no WhereCondition parameter list is bound.
            return GetReportQuery(null, hql, inverseManyToOnePropertyName, session, parentId, ref maxRecords);
        }

        /// <summary>
        /// Returns FilterSearchResult.
        /// </summary>
        protected static FilterSearchResult GetReportList(int maxRecords, IQuery query)
        {            
            IList list = query.List();
            // maxRecords must be the value that GetReportQuery wrote back, because that query
            // asked for one extra row. Example: with maxRecords 50, 51 rows means overLimit, and
            // the extra row is dropped; 50 rows means not over the limit. A limit of 0 is never
            // over.
            bool overLimit = maxRecords != 0 && maxRecords + 1 == list.Count;
            if (overLimit)
            {
                RemoveElement(list);
            }
            return new FilterSearchResult(list, overLimit);
        }

        /// <summary>
        /// To list the items removed the last item.
        /// </summary>
        /// <param name="list"></param>
        private static void RemoveElement(IList list)
        {
            // The last row is the extra probe row fetched beyond the limit.
            list.RemoveAt(list.Count - 1);
        }

        #endregion GetReportQuery & GetReportList
        
        #region GetReportQuery

        /// <summary>
        /// Gets the report query.
        /// </summary>
        /// <param name="dtoClass">The DTO class.</param>
        /// <param name="hql">The HQL.</param>
        /// <param name="inverseManyToOnePropertyName">Name of the manyToOne property of the domain side that matches the dto side manyToOne property.</param>
        /// <param name="session">The session.</param>
        /// <param name="parentId">The Id of the parent.</param>
        /// <param name="maxRecords">The max records.</param>
        /// <returns></returns>
        protected static IQuery GetReportQuery(System.Type dtoClass, String hql, String inverseManyToOnePropertyName, IStatelessSession session, Object parentId, ref int maxRecords)
        {            
            IQuery query = session.CreateQuery(hql);

            if (inverseManyToOnePropertyName != null)
            {                
                // Whenever a property name is given, the HQL must declare the fixed parameter
                // :InverseManyToOnePropertyName. The name itself is not used as the key; only
                // parentId is bound.
                query.SetParameter("InverseManyToOnePropertyName", parentId);
            }
            
            if (dtoClass != null)
            {
                // When dtoClass carries a WhereConditionAttribute, its ParamName must appear in
                // the HQL as a list parameter. A null Param binds nothing.
                var whereCondition = (WhereConditionAttribute)Attribute.GetCustomAttribute(dtoClass, typeof(WhereConditionAttribute));
                if (whereCondition != null)
                {
                    var array = whereCondition.Param;
                    if (array != null)
                    {
                        query.SetParameterList(whereCondition.ParamName, array);
                    }
                }
            }
            
            // apply max record to avoid over limit
            maxRecords = (maxRecords == Int32.MaxValue) ? 0 : maxRecords;
            // Int32.MaxValue means "no limit" and is written back through ref as 0. The caller
            // then passes 0 to GetReportList, and maxRecords + 1 cannot overflow.
            if (maxRecords != 0)
            {
                // retrieve one extra so that we can say "overLimit" if need be
                query.SetMaxResults(maxRecords + 1);
            }

            return query;
        }

        #endregion GetReportQuery

        #endregion Other methods
    }
}
