/*
 * Builds the HQL ORDER BY clause for a DTO query. OrderByDeclaration picks the path: pageable
 * sources use GetOrderBy and fall back to descending Id, while other sources order by the list
 * index column when both the index and the inverse property name are given, and otherwise use
 * GetOrderBy. GetOrderBy first runs FindSortTuples, which rebuilds the shared map from DTO names
 * to HQL paths and translates the client's sort columns. It then builds the clause from those
 * columns or, when the client sent none, from OrderBy attributes read through that map, so the map
 * must be filled before UseDefaultDeclaredSearch runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Core.Enums;

namespace SyvaRex.Server.Services.Core.Dao
{
    class OrderBy
    {
        readonly string _InverseManyToOnePropertyName;
        readonly string _ListColumnIndex;
        readonly bool _IsPageableDataSource;
        readonly Type _DtoType;
        readonly ICollection<SortTuple> _SortedColumnList;
        /// <summary>
        /// Filled by FindSortTuples on each GetOrderBy call and read by UseDefaultDeclaredSearch;
        /// it is null until the first call.
        /// </summary>
        IDictionary<string, string> _DtoPropertyNameToHqlProperty;

        public OrderBy(string inverseManyToOnePropertyName, string listColumnIndex, bool isPageableDataSource, Type dtoType, ICollection<SortTuple> sortedColumnList)
        {
            _InverseManyToOnePropertyName = inverseManyToOnePropertyName;
            _ListColumnIndex = listColumnIndex;
            _IsPageableDataSource = isPageableDataSource;
            _DtoType = dtoType;
            _SortedColumnList = sortedColumnList;
        }

        public String OrderByDeclaration()
        {
            string orderBy;
            if (_IsPageableDataSource)
            {
                orderBy = GetOrderBy();
                // Empty means neither the client columns nor the declared defaults produced a
                // column, so pageable results still get an order, highest Id first.
                if (String.IsNullOrEmpty(orderBy))
                {
                    orderBy = " ORDER BY " + DtoHqlStatement.EntityAlias + ".Id desc";
                }
                return orderBy;
            }
            else
            {
                // Both values must be non-null to order by the index column; otherwise a
                // non-pageable result may get an empty string from GetOrderBy.
                string orderByColumnIndex = _ListColumnIndex == null || _InverseManyToOnePropertyName == null
                    ? GetOrderBy()
                    : " ORDER BY " + DtoHqlStatement.EntityAlias + "." + _ListColumnIndex;
                return orderByColumnIndex;
            }
        }

        private String GetOrderBy()
        {
            string orderBy = string.Empty;
            DtoProperties allDtoProperties = PropertiesManager.GetDtoProperties(_DtoType);
            IList<SortTuple> orderByTuplas = FindSortTuples(allDtoProperties);           
            // An empty client list is treated like null, so the declared OrderBy attributes decide
            // the order.
            if (_SortedColumnList == null || _SortedColumnList.Count == 0)
            {
                orderBy = UseDefaultDeclaredSearch(orderBy);
            }
            else
            {
                orderBy = UseClientSearch(orderByTuplas, orderBy);
            }
            return orderBy;
        }

        private string UseClientSearch( IList<SortTuple> columnsToSortBy, string orderBy)
        {
            // Example: tuples (x.Name, Ascending) and (x.Id, Descending) give " ORDER BY x.Name
            // asc,x.Id desc", with no space after the comma; a tuple with any other sort value
            // adds nothing.
            orderBy = " ORDER BY ";
            foreach (SortTuple sortTuple in columnsToSortBy )
            {
                if (sortTuple.Sort == CoreEnums.SortType.Ascending)
                {
                    orderBy += sortTuple.PropertyName + " asc,";
                }
                else if (sortTuple.Sort == CoreEnums.SortType.Descending)
                {
                    orderBy += sortTuple.PropertyName + " desc,";
                }
            }
            if (orderBy[orderBy.Length - 1] == ',')
            {
                orderBy = orderBy.Substring(0, orderBy.Length - 1);
            }
            // If no tuple added a column, the bare prefix is dropped and an empty string is
            // returned, which lets a pageable caller fall back to ordering by Id.
            if (orderBy == " ORDER BY ")
            {
                orderBy = string.Empty;
            }
            return orderBy;
        }

        private string UseDefaultDeclaredSearch(string orderBy)
        {
            // Keyed by each property's OrderByAttribute.SortOrder, and entries are written out in
            // the map's iteration order.
            SortedMap<int, PropertyNameAndSortType> nameEtSortType = new SortedMap<int, PropertyNameAndSortType>();
            foreach (KeyValuePair<string, string> keyValue in _DtoPropertyNameToHqlProperty)
            {
                string dtoPropertyName = keyValue.Key;
                OrderByAttribute orderByAttribute = AttributeManager.Instance().OrderByAttribute(_DtoType, dtoPropertyName);
                if (orderByAttribute != null)
                {
                    nameEtSortType.Put(orderByAttribute.SortOrder, new PropertyNameAndSortType(keyValue.Value, orderByAttribute.SortType));
                }
            }
            // With no declared OrderBy attributes, the input string comes back unchanged, and
            // GetOrderBy passes it in empty.
            if (!nameEtSortType.IsEmpty())
            {
                orderBy = " ORDER BY ";
                foreach (KeyValuePair<int, PropertyNameAndSortType> orderKeyValue in nameEtSortType)
                {
                    PropertyNameAndSortType propertyNameAndSortType = orderKeyValue.Value;
                    if (propertyNameAndSortType.SortType == CoreEnums.SortType.Ascending)
                    {
                        orderBy += orderKeyValue.Value.PropertyName + " asc,";
                    }
                    else if (propertyNameAndSortType.SortType == CoreEnums.SortType.Descending)
                    {
                        orderBy += orderKeyValue.Value.PropertyName + " desc,";
                    }
                }
                if (orderBy[orderBy.Length - 1] == ',')
                {
                    orderBy = orderBy.Substring(0, orderBy.Length - 1);
                }
            }
            return orderBy;
        }

        private IList<SortTuple> FindSortTuples(DtoProperties dtoProperties)
        {
            // Recreated on each call, so calling GetOrderBy again does not hit duplicate keys in
            // Add.
            _DtoPropertyNameToHqlProperty = new Dictionary<string, string>();
            IList<HqlSimpleProperty> hqlSimpleProperties = dtoProperties.SimpleProperties;
            for (int i = 0; i < hqlSimpleProperties.Count; i++)
            {
                HqlSimpleProperty hqlSimpleProperty = hqlSimpleProperties[i];
                String rootPropertyName = hqlSimpleProperty.RootPropertyNameWithAlias;
                _DtoPropertyNameToHqlProperty.Add(hqlSimpleProperty.DTOPropertyName, rootPropertyName);
            }
            foreach (KeyValuePair<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>> entry in dtoProperties.ManyToOneToProperties)
            {
                string rootPropertyNameOrAssociationPath = entry.Key.RootPropertyNameOrAssociationPath;
                List<ManyToOnePropertyAttribute> manyToOneProperties = entry.Value;
                for (int i = 0; i < manyToOneProperties.Count; i++)
                {
                    ManyToOnePropertyAttribute manyToOneProperty = manyToOneProperties[i];
                    string hqlProperty = (string)manyToOneProperty.Value;
                    // A many-to-one column maps to "_" + association path + "." + target property;
                    // for example, path SystemUser with value Username gives
                    // "_SystemUser.Username". Add throws ArgumentException if this DTO name is
                    // already in the map.
                    _DtoPropertyNameToHqlProperty.Add(manyToOneProperty.PropertyName, "_" + rootPropertyNameOrAssociationPath + "." + hqlProperty);
                }
            }
            IList<SortTuple> columnsToSortBy = new List<SortTuple>();
            if (_SortedColumnList != null)
            {
                // The output follows the client's column order; names with no map entry, or marked
                // non-sortable, are dropped, and each kept column is rewritten to its HQL path.
                foreach (SortTuple sortedColumn in _SortedColumnList)
                {
                    foreach (KeyValuePair<string, string> entry in _DtoPropertyNameToHqlProperty)
                    {
                        string dtoPropertyName = entry.Key;
                        if (dtoPropertyName.Equals(sortedColumn.PropertyName) && !AttributeManager.Instance().IsNonSortable(_DtoType, dtoPropertyName))
                        {
                            columnsToSortBy.Add(new SortTuple(entry.Value, sortedColumn.Sort));
                        }
                    }
                }
            }
            return columnsToSortBy;
        }
    }
}
