using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Hql;

namespace SyvaRex.Server.Services.Core.Dao
{
    /// <summary>
    /// Builds the HQL statement that loads the DTOs of a type from its root entity, one clause at a
    /// time: Projection().From().Where().OrderBy().Hql(). The root entity is always aliased
    /// EntityAlias; joined associations get "_" + their alias.
    /// </summary>
    /// <remarks>
    /// A count-only statement selects the plain columns (its rows are only counted); otherwise the
    /// statement selects "new Dto(...)", or, with the SyvaRex custom dialect, the columns plus
    /// rowcount(). A pageable statement is always ordered. A parent restriction binds the
    /// parameter :InverseManyToOnePropertyName; the filters bind :prm + property name (see
    /// FilterWhereProcessor).
    /// </remarks>
    public class DtoHqlStatement
    {
        /// <summary>
        /// Alias of the root entity in every generated statement, e.g. "x.Name".
        /// </summary>
        public const string EntityAlias = "x";

        private readonly Type _DtoType;
        private readonly string _InverseManyToOnePropertyName;
        private readonly SearchContext _SearchContext;
        private readonly FilterDescription _Filter;
        private readonly string _ListColumnIndex;
        private readonly bool _CountOnly;
        private readonly bool _IsCustomDialect;
        private readonly bool _IsPageable;
        private readonly FilterDescription _DefaultValueFilter;
        private readonly ICollection<SortTuple> _SortList;
        private readonly StringBuilder _Hql = new StringBuilder();

        /// <summary>
        /// Statement for a text search: every string property of the search context is matched
        /// against the search string.
        /// </summary>
        public DtoHqlStatement(Type dtoType, string inverseManyToOnePropertyName, SearchContext searchContext, string listColumnIndex,
            bool countOnly, bool isCustomDialect, bool isPageable, FilterDescription defaultValueFilter)
            : this(dtoType, inverseManyToOnePropertyName, searchContext, listColumnIndex, countOnly, isCustomDialect, isPageable, defaultValueFilter, null)
        {
        }

        public DtoHqlStatement(Type dtoType, string inverseManyToOnePropertyName, SearchContext searchContext, string listColumnIndex,
            bool countOnly, bool isCustomDialect, bool isPageable, FilterDescription defaultValueFilter, ICollection<SortTuple> sortList)
            : this(dtoType, inverseManyToOnePropertyName, listColumnIndex, countOnly, isCustomDialect, isPageable, defaultValueFilter, sortList)
        {
            _SearchContext = searchContext;
        }

        /// <summary>
        /// Statement for an advanced filter: one condition per filter item.
        /// </summary>
        public DtoHqlStatement(Type dtoType, string inverseManyToOnePropertyName, FilterDescription filter, string listColumnIndex,
            bool countOnly, bool isCustomDialect, bool isPageable, FilterDescription defaultValueFilter)
            : this(dtoType, inverseManyToOnePropertyName, filter, listColumnIndex, countOnly, isCustomDialect, isPageable, defaultValueFilter, null)
        {
        }

        public DtoHqlStatement(Type dtoType, string inverseManyToOnePropertyName, FilterDescription filter, string listColumnIndex,
            bool countOnly, bool isCustomDialect, bool isPageable, FilterDescription defaultValueFilter, ICollection<SortTuple> sortList)
            : this(dtoType, inverseManyToOnePropertyName, listColumnIndex, countOnly, isCustomDialect, isPageable, defaultValueFilter, sortList)
        {
            _Filter = filter;
        }

        /// <summary>
        /// Statement that loads every DTO, or the children of one parent when
        /// inverseManyToOnePropertyName is given.
        /// </summary>
        public DtoHqlStatement(Type dtoType, string inverseManyToOnePropertyName, string listColumnIndex,
            bool countOnly, bool isCustomDialect, bool isPageable, FilterDescription defaultValueFilter)
            : this(dtoType, inverseManyToOnePropertyName, listColumnIndex, countOnly, isCustomDialect, isPageable, defaultValueFilter, null)
        {
        }

        public DtoHqlStatement(Type dtoType, string inverseManyToOnePropertyName, string listColumnIndex,
            bool countOnly, bool isCustomDialect, bool isPageable, FilterDescription defaultValueFilter, ICollection<SortTuple> sortList)
        {
            _DtoType = dtoType;
            _InverseManyToOnePropertyName = inverseManyToOnePropertyName;
            _ListColumnIndex = listColumnIndex;
            _CountOnly = countOnly;
            _IsCustomDialect = isCustomDialect;
            _IsPageable = isPageable;
            _DefaultValueFilter = defaultValueFilter;
            _SortList = sortList;
        }

        public Type DtoType
        {
            get { return _DtoType; }
        }

        public string InverseManyToOnePropertyName
        {
            get { return _InverseManyToOnePropertyName; }
        }

        public DtoHqlStatement Projection()
        {
            var projection = new Projection(this, _CountOnly, _IsCustomDialect);
            _Hql.Append(_CountOnly ? projection.ProjectionStatementOrdinary() : projection.ProjectionStatement());
            return this;
        }

        public DtoHqlStatement From()
        {
            _Hql.Append(new From(this).FromStatement());
            return this;
        }

        /// <summary>
        /// The parent restriction, the DTO's WhereCondition attribute, the search or filter
        /// conditions (combined with their operator) and the default value filter (always AND),
        /// joined with AND. Nothing is added when there is no condition.
        /// </summary>
        public DtoHqlStatement Where()
        {
            IList<string> conditions = new List<string>();
            if (_InverseManyToOnePropertyName != null)
            {
                conditions.Add(EntityAlias + "." + _InverseManyToOnePropertyName + ".Id = :InverseManyToOnePropertyName");
            }

            string whereCondition = AttributeManager.Instance().WhereConditionAttribute(_DtoType);
            if (!string.IsNullOrEmpty(whereCondition))
            {
                conditions.Add("(" + whereCondition + ")");
            }

            if (_SearchContext != null && _SearchContext.Properties != null)
            {
                var searchConditions = new List<string>();
                foreach (PropertyInfo propertyInfo in _SearchContext.Properties)
                {
                    // Only string properties are searched; the queries bind :prm + name for them.
                    if (propertyInfo.PropertyType.Equals(typeof(string)))
                    {
                        AddCondition(searchConditions, FilterWhereProcessor.ProcessProperties(propertyInfo.Name,
                            new FilterItem(typeof(string), _SearchContext.SearchString)));
                    }
                }
                AddConditions(conditions, searchConditions, _SearchContext.SearchOperator);
            }

            if (_Filter != null)
            {
                AddConditions(conditions, GetFilterConditions(_Filter), _Filter.Operator);
            }

            if (_DefaultValueFilter != null)
            {
                AddConditions(conditions, GetFilterConditions(_DefaultValueFilter), SearchOperator.And);
            }

            if (conditions.Count > 0)
            {
                _Hql.Append(" WHERE ").Append(string.Join(" AND ", conditions));
            }
            return this;
        }

        public DtoHqlStatement OrderBy()
        {
            _Hql.Append(new OrderBy(_InverseManyToOnePropertyName, _ListColumnIndex, _IsPageable, _DtoType, _SortList).OrderByDeclaration());
            return this;
        }

        public string Hql()
        {
            return _Hql.ToString();
        }

        private static IList<string> GetFilterConditions(FilterDescription filter)
        {
            var filterConditions = new List<string>();
            foreach (KeyValuePair<string, FilterItem> pair in filter.Properties)
            {
                AddCondition(filterConditions, FilterWhereProcessor.ProcessProperties(pair.Key, pair.Value));
            }
            return filterConditions;
        }

        /// <summary>
        /// Property types the filter does not handle, and empty filter values, give no condition.
        /// </summary>
        private static void AddCondition(IList<string> conditions, StringBuilder condition)
        {
            if (condition != null && condition.Length > 0)
            {
                conditions.Add(condition.ToString());
            }
        }

        private static void AddConditions(IList<string> conditions, IList<string> parts, SearchOperator searchOperator)
        {
            if (parts.Count > 0)
            {
                string separator = searchOperator == SearchOperator.And ? " AND " : " OR ";
                conditions.Add("(" + string.Join(separator, parts) + ")");
            }
        }
    }
}
