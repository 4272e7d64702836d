/*
 * Holds lightweight property descriptions. PropertyInfoLight identifies a property by its
 * declaring type and name with value equality, so it can serve as a dictionary or set key.
 * DtoProperties gathers three collections about a DTO: simple HQL properties,
 * root-property-to-many-to-one mappings, and one-to-many criteria. Those collections are created
 * once, and callers fill them in place through the getters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Server.Common.Core.Reflection
{
    [Serializable]
    public class PropertyInfoLight : IEquatable<PropertyInfoLight>
    {
        readonly Type _Type;
        readonly string _PropertyName;

        public PropertyInfoLight(Type type, string propertyName)
        {
            _Type = type;
            _PropertyName = propertyName;
        }

        public Type Type
        {
            get { return _Type; }
        }

        public string PropertyName
        {
            get { return _PropertyName; }
        }

        /// <summary>
        /// Both fields are compared with the static object.Equals, so two instances whose fields
        /// are both null still count as equal.
        /// </summary>
        public bool Equals(PropertyInfoLight propertyInfoLight)
        {
            if (propertyInfoLight == null) return false;
            return Equals(_Type, propertyInfoLight._Type) && Equals(_PropertyName, propertyInfoLight._PropertyName);
        }

        /// <summary>
        /// A reference to itself is equal at once; any other object goes through the typed
        /// overload, where null or a non-PropertyInfoLight gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as PropertyInfoLight);
        }

        /// <summary>
        /// Combines the hashes as type hash plus 29 times name hash, so type hash 10 and name hash
        /// 3 give 97. Both fields are dereferenced here, so each must be non-null. Overflow wraps
        /// under the default unchecked arithmetic.
        /// </summary>
        public override int GetHashCode()
        {
            return _Type.GetHashCode() +
                (29 * _PropertyName.GetHashCode());
        }
    }

    /// <summary>
    /// Every collection is readonly and created with the instance, so the getters never return null
    /// and callers add entries directly.
    /// </summary>
    public class DtoProperties
    {
        private readonly IList<HqlSimpleProperty> _SimpleProperties = new List<HqlSimpleProperty>();
        public IList<HqlSimpleProperty> SimpleProperties
        {
            get { return _SimpleProperties; }
        }

        private readonly DictionaryMap<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>> _ManyToOneToProperties = new DictionaryMap<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>>();
        public DictionaryMap<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>> ManyToOneToProperties
        {
            get { return _ManyToOneToProperties; }
        }

        private readonly List<OneToManyCriteriaAttribute> _OneToManyCriterias = new List<OneToManyCriteriaAttribute>();
        public List<OneToManyCriteriaAttribute> OneToManyCriterias
        {
            get { return _OneToManyCriterias; }
        }
    }
}
