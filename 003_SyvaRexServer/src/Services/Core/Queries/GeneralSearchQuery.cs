using System;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Dao;
using NHibernate;

namespace SyvaRex.Server.Services.Core.Queries
{
    /// <summary>
    /// Loads every DTO of a type, or the DTOs of the children of one parent, without any filter.
    /// </summary>
    public class GeneralSearchQuery : AAtributesBasedSearchQuery
    {
        protected override object Execute()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// All the DTOs of the type, at most maxRecords of them (0 or Int32.MaxValue: no limit).
        /// </summary>
        public FilterSearchResult LoadDtos(Type dtoClass, int maxRecords)
        {
            return LoadDtos(dtoClass, maxRecords, null, null, null, null);
        }

        /// <summary>
        /// The DTOs whose inverse many-to-one property points to the parent with parentId, ordered
        /// by the list index column when there is one.
        /// </summary>
        public FilterSearchResult LoadDtos(Type dtoClass, int maxRecords, string listColumnIndex, string inverseManyToOnePropertyName, Type parentType, object parentId)
        {
            IStatelessSession session = Session;
            string hql = new DtoHqlStatement(dtoClass, inverseManyToOnePropertyName, listColumnIndex, false, false, false, null)
                .Projection().From().Where().OrderBy().Hql();

            IQuery query = GetReportQuery(dtoClass, hql, inverseManyToOnePropertyName, session, parentId, ref maxRecords);

            return GetReportList(maxRecords, query);
        }
    }
}
