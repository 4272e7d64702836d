using System;
using System.Collections.Generic;
using System.Reflection;
using SyvaRex.Server.Common.Core.Reflection;

namespace SyvaRex.Server.Common.Core.Collections
{
    /// <summary>
    /// Cached reflection data about DTO classes: the parameters of the constructor the HQL
    /// "select new" calls, and the HQL properties built from them (see PropertiesCache).
    /// </summary>
    public static class PropertiesManager
    {
        private static readonly DictionaryMap<Type, DtoProperties> _DtoProperties = new DictionaryMap<Type, DtoProperties>();
        private static readonly DictionaryMap<Type, SortedList<int, ParameterInfo>> _SortedProperties = new DictionaryMap<Type, SortedList<int, ParameterInfo>>();

        /// <summary>
        /// The simple, many-to-one and one-to-many criteria properties of the DTO, built once per
        /// type.
        /// </summary>
        public static DtoProperties GetDtoProperties(Type dtoType)
        {
            DtoProperties dtoProperties = _DtoProperties[dtoType];
            if (dtoProperties == null)
            {
                dtoProperties = new DtoProperties();
                PropertiesCache.FindDtoProperties(dtoType, dtoProperties);
                _DtoProperties.Put(dtoType, dtoProperties);
            }
            return dtoProperties;
        }

        /// <summary>
        /// The parameters of the DTO's public constructor with the most parameters (the one the
        /// query results are passed to), keyed by their position.
        /// </summary>
        public static SortedList<int, ParameterInfo> GetSortedProperties(Type dtoType)
        {
            SortedList<int, ParameterInfo> sorted = _SortedProperties[dtoType];
            if (sorted == null)
            {
                sorted = new SortedList<int, ParameterInfo>();
                ConstructorInfo constructor = null;
                foreach (ConstructorInfo ci in dtoType.GetConstructors())
                {
                    if (constructor == null || ci.GetParameters().Length > constructor.GetParameters().Length)
                    {
                        constructor = ci;
                    }
                }
                if (constructor != null)
                {
                    foreach (ParameterInfo parameterInfo in constructor.GetParameters())
                    {
                        sorted.Add(parameterInfo.Position, parameterInfo);
                    }
                }
                _SortedProperties.Put(dtoType, sorted);
            }
            return sorted;
        }

        /// <summary>
        /// The DTO properties that match the constructor parameters, in parameter order.
        /// </summary>
        public static IList<PropertyInfo> GetSimpleIndexedDtoPropertiesInfos(Type dtoType)
        {
            IList<PropertyInfo> properties = new List<PropertyInfo>();
            foreach (ParameterInfo parameterInfo in GetSortedProperties(dtoType).Values)
            {
                PropertyInfo propertyInfo = dtoType.GetProperty(PropertiesCache.GetPropertyName(parameterInfo.Name));
                if (propertyInfo != null)
                {
                    properties.Add(propertyInfo);
                }
            }
            return properties;
        }
    }
}
