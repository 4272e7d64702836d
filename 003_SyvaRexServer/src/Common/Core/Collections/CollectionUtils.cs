using System;
using System.Reflection;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Reflection;

namespace SyvaRex.Server.Common.Core.Collections
{
    public class CollectionUtils
    {
        #region Sorts

        /// <summary>
        /// Sorts the objects by their string value.
        /// </summary>
        /// <param name="objects">The objects to sort.</param>
        /// <returns>Returns a list of objects sorted by their values.</returns>
        public static SortedDictionary<string, object> Sort(object[] objects)
        {
            SortedDictionary<string, object> sorted = new SortedDictionary<string, object>();
            foreach (object o in objects)
            {
                // Keys are ToString results, so two objects with the same text throw on Add.
                sorted.Add(o.ToString(), o);
            }
            return sorted;
        }

        /// <summary>
        /// Sorts the objects by any property of the object
        /// </summary>
        /// <param name="objects">The objects to sort.</param>
        /// <param name="properyNameToSortBy">The Property or Field name to sort by.</param>
        /// <returns>Returns a list of objects sorted by their values.</returns>
        public static SortedDictionary<string, PropertyInfo> Sort(PropertyInfo[] objects, string properyNameToSortBy)
        {
            SortedDictionary<string, PropertyInfo> sorted = new SortedDictionary<string, PropertyInfo>();
            foreach (PropertyInfo o in objects)
            {
                // Reads the named property from the PropertyInfo object itself, for example
                // "Name"; the value must be a string.
                string key = (string)ReflectionManager.GetInstance().GetEntityValueByReflection(o, properyNameToSortBy);
                // Later properties with a key already present are dropped silently.
                if (!sorted.ContainsKey(key))
                {
                    sorted.Add(key, o);
                }
            }
            return sorted;
        }

        /// <summary>
        /// Sorts the properties of the type based on the SortAttribute
        /// and reuturns collection keyed by the SortAttribute value
        /// </summary>
        /// <param name="type">Contains the properties to sort.</param>
        /// <returns>Returns a list of EntityAttributesData objects sorted.</returns>
        public static SortedDictionary<int, EntityAttributesData> SortProperties(Type type)
        {
            return SortProperties(type, type.GetProperties());
        }


        public static SortedDictionary<int, EntityAttributesData> SortIndexedProperties(Type dtoType)
        {
            IList<PropertyInfo> props = PropertiesManager.GetSimpleIndexedDtoPropertiesInfos(dtoType);
            PropertyInfo[] properties = new PropertyInfo[props.Count];
            props.CopyTo(properties, 0);
            return SortProperties(dtoType, properties);
        }

        /// <summary>
        /// Sorts the properties of the type based on the SortAttribute
        /// and reuturns collection keyed by the SortAttribute value
        /// MemberInfo ,int:SortColumn 
        /// </summary>
        /// <param name="type">Contains the properties to sort.</param>
        /// <returns>Returns a list of objects sorted by their values.</returns>
        public static SortedDictionary<int, EntityAttributesData> SortProperties(Type type, PropertyInfo[] properties)
        {
            AttributeManager attManager = AttributeManager.Instance();
            SortedDictionary<int, EntityAttributesData> sorted = new SortedDictionary<int, EntityAttributesData>();
            // Properties without a sort value or with a repeated one get keys counting down from
            // int.MaxValue, so they sort after the numbered ones.
            int fallbackKey = int.MaxValue;
            foreach (PropertyInfo o in properties)
            {
                int? keyNullable = attManager.SortAttributeValue(type, o.Name);
                // The first unsorted property takes int.MaxValue; later collisions take
                // MaxValue-1, MaxValue-2 and so on, placing them before it in reverse order of
                // arrival.
                int key = !keyNullable.HasValue ? Int32.MaxValue : keyNullable.Value;
                if (sorted.ContainsKey(key))
                {
                    key = --fallbackKey;
                }
                EntityAttributesData data = PropertiesCache.GetAttributesData(new TypeAndProperty(type, o));
                sorted.Add(key, data);
            }
            return sorted;
        }

        #endregion
    }
}
