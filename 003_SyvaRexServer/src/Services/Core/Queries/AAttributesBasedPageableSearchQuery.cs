using System;
using System.Collections;
using System.Reflection;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using NHibernate;

namespace SyvaRex.Server.Services.Core.Queries
{
    /// <summary>
    /// Implement the query that support the paginated controls, complete collection.
    /// </summary>
    public abstract class AAttributesBasedPageableSearchQuery
    {
        #region Private Fields

        private readonly ISession _Session;

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Protected constructor because this abstract class should not be explicitly instantiated.
        /// </summary>
        protected AAttributesBasedPageableSearchQuery()
        {
            // Unlike the plain search base, this one uses a regular ISession, not a stateless one.
            _Session = SessionProvider.GetSession();
        }

        #endregion Protected Constructors

        #region Public Properties

        /// <summary><see cref="Session"/></summary>
        public ISession Session { get { return _Session; } }

        #endregion Public Properties


        #region GetPageReportQuery
        /// <summary>
        /// Gets the report query.
        /// </summary>
        /// <param name="hql">The HQL.</param>
        /// <param name="inverseManyToOnePropertyName">Name of the manyToOne property of the domain side that matches the dto side manyToOne property.</param>
        /// <param name="session">The session.</param>
        /// <param name="parentId">The parent id.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maxRecords">The max records.</param>
        /// <returns></returns>
        public static IQuery GetPageReportQuery(String hql, String inverseManyToOnePropertyName, ISession session, Object parentId, int startRowIndex, ref int maxRecords)
        {
            // No extra probe row is fetched here, and maxRecords is used unchanged. Example:
            // startRowIndex 40 and maxRecords 20 ask for rows 40 to 59.
            IQuery query = session.CreateQuery(hql);

            // query.FirstResult is the 0-index start of the list of DTOs to load
            query.SetFirstResult(startRowIndex);

            if (inverseManyToOnePropertyName != null)
            {
                query.SetParameter("InverseManyToOnePropertyName", parentId);
            }

            query.SetMaxResults(maxRecords);

            return query;
        }

        /// <summary>
        /// Gets the report query.
        /// </summary>
        /// <param name="hql">The HQL.</param>
        /// <param name="inverseManyToOnePropertyName">Name of the manyToOne property of the domain side that matches the dto side manyToOne property.</param>
        /// <param name="session">The session.</param>
        /// <param name="parentId">The parent id.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maxRecords">The max records.</param>
        /// <returns></returns>
        public static IQuery GetPageReportQuery(String hql, String inverseManyToOnePropertyName, IStatelessSession session, Object parentId, int startRowIndex, ref int maxRecords)
        {
            // Same as the ISession overload, but runs on a stateless session.
            IQuery query = session.CreateQuery(hql);

            // query.FirstResult is the 0-index start of the list of DTOs to load
            query.SetFirstResult(startRowIndex);

            if (inverseManyToOnePropertyName != null)
            {
                query.SetParameter("InverseManyToOnePropertyName", parentId);
            }

            query.SetMaxResults(maxRecords);

            return query;
        }

        /// <summary>
        /// Gets the report query.
        /// </summary>
        /// <param name="hql">The HQL.</param>
        /// <param name="countHql">The count HQL.</param>
        /// <param name="inverseManyToOnePropertyName">Name of the manyToOne property of the domain side that matches the dto side manyToOne property.</param>
        /// <param name="session">The session.</param>
        /// <param name="parentId">The parent id.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maxRecords">The max records.</param>
        /// <returns></returns>
        protected static Pair<IQuery, IQuery> GetPageReportQuery(String hql, String countHql, String inverseManyToOnePropertyName, ISession session, Object parentId, int startRowIndex, ref int maxRecords)
        {
            // Returns the page query as First and the count query as Second. The count query gets
            // no first-result or max-results limit, so it covers every matching row, and it shares
            // the parent parameter.
            IQuery query = session.CreateQuery(hql);
            IQuery countQuery = session.CreateQuery(countHql);

            // query.FirstResult is the 0-index start of the list of DTOs to load
            query.SetFirstResult(startRowIndex);

            if (inverseManyToOnePropertyName != null)
            {
                query.SetParameter("InverseManyToOnePropertyName", parentId);
                countQuery.SetParameter("InverseManyToOnePropertyName", parentId);
            }

            query.SetMaxResults(maxRecords);

            return new Pair<IQuery, IQuery>(query, countQuery);
        }
        #endregion GetPageReportQuery

        #region ProcessRecords

        /// <summary>
        /// Process the records.
        /// </summary>
        /// <param name="dtoClass">Dto class.</param>
        /// <param name="resultList">Result list.</param>
        /// <param name="list">Requested list for the current search.</param>
        /// <param name="count">Record count.</param>
        /// <returns>Returns the record count.</returns>
        public static int ProcessRecords(Type dtoClass, IList resultList, IList list, int count)
        {
            // Takes the first constructor from GetConstructors, whose order reflection does not
            // promise. The DTO should therefore expose a single public constructor. With none,
            // indexing throws.
            ConstructorInfo[] cArray = dtoClass.GetConstructors();
            ParameterInfo[] pArray = cArray[0].GetParameters();
            Type[] iArray = new Type[pArray.Length];
            Object[] parameters = new Object[pArray.Length];
            int j = 0;
            foreach (ParameterInfo info in pArray)
            {
                iArray[j++] = info.ParameterType;
            }     

            foreach (Object[] tuple in resultList)
            {
                // The last element of each tuple is skipped, so a tuple must hold the constructor
                // arguments plus one trailing value. Example: constructor (int, string) expects
                // [id, name, total].
                for (int i = 0; i < tuple.Length - 1; i++)
                {
                    Object obj = tuple[i];
                    parameters[i] = obj;
                }
                // This is overwritten on every row, so the last row's value is returned. With no
                // rows, the incoming count comes back unchanged. The cast needs a boxed Int32; a
                // boxed Int64 throws.
                count = ((int)tuple[tuple.Length - 1]);
                // The exact parameter types resolve the same constructor that was read above.
                ConstructorInfo cinfo = dtoClass.GetConstructor(iArray);
                list.Add(cinfo.Invoke(parameters));
            }

            return count;
        }
        #endregion ProcessRecords
    }
}
