/*
 * Records, for a property, the name of a related property plus an optional parent type, type and
 * two flags. Each constructor fills only the values it takes and leaves the rest null or false.
 * After construction the values are fixed, except IsInverseOnOneToMany, which has a public setter.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ManyToManyPropertyAttribute : ASimpleCustomAttribute
    {
        private readonly bool _RefersToListDataStructure;
        private readonly Type _parentType;
        private readonly Type _type;

        public ManyToManyPropertyAttribute(string propertyName) : base(propertyName)
        {
            
        }

        public ManyToManyPropertyAttribute(string propertyName, Type parentType) : base(propertyName)
        {
            _parentType = parentType;
        }

        /// <summary>
        /// Note the argument order: the related type comes before the parent type.
        /// </summary>
        public ManyToManyPropertyAttribute(string propertyName, Type type, Type parentType) : base(propertyName)
        {
            _type = type;
            _parentType = parentType;
        }

        /// <summary>
        /// Chains to the two-argument flag constructor first, so both IsInverseOnOneToMany and
        /// RefersToListDataStructure end up set.
        /// </summary>
        public ManyToManyPropertyAttribute(string propertyName, bool isInverseOnOneToMany, bool refersToListDataStructure) : this(propertyName, isInverseOnOneToMany)
        {
            _RefersToListDataStructure = refersToListDataStructure;
        }

        public ManyToManyPropertyAttribute(string propertyName, bool isInverseOnOneToMany) : base(propertyName)
        {
            IsInverseOnOneToMany = isInverseOnOneToMany;
        }

        public bool IsInverseOnOneToMany { get; set; }

        public bool RefersToListDataStructure
        {
            get { return _RefersToListDataStructure; }
        }

        public Type ParentType
        {
            get
            {
                return _parentType;
            }
        }

        public Type Type
        {
            get
            {
                return _type;
            }
        }
    }
}
