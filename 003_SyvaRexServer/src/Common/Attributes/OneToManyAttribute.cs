/*
 * Holds the settings for a one-to-many relation: the DTO type for the related items, the name of
 * the many-to-one property on the other side, the property used as list index, and a flag for
 * filtering visible items. Each constructor sets only some of these values, and the properties are
 * read-only. Any value a constructor does not set stays null, or false for the flag.
 */
using System;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class OneToManyAttribute : ASimpleCustomAttribute
    {
        private readonly Type _dtoType;
        private readonly string _inverseManyToOnePropertyName;
        private readonly string _listIndexPropertyName;


        private readonly bool _filterVisible;

        /// <summary>
        /// Leaves every value unset: the three references are null and FilterVisible is false.
        /// </summary>
        public OneToManyAttribute(){}

        /// <summary>
        /// Sets only the list index property name, so DtoType and InverseManyToOnePropertyName stay
        /// null.
        /// </summary>
        public OneToManyAttribute(string indexColumn)
        {
            _listIndexPropertyName = indexColumn;
        }
        /// <summary>
        /// Same as the three-argument form with FilterVisible false.
        /// </summary>
        public OneToManyAttribute(Type dtoType, string inverseManyToOnePropertyName): this (dtoType, inverseManyToOnePropertyName, false){}
        public OneToManyAttribute(Type dtoType, string inverseManyToOnePropertyName, bool filterVisible)
        {
            _filterVisible = filterVisible;
            _dtoType = dtoType;
            _inverseManyToOnePropertyName = inverseManyToOnePropertyName;

        }
        /// <summary>
        /// The only constructor that sets all four values.
        /// </summary>
        public OneToManyAttribute(Type dtoType, string inverseManyToOnePropertyName, string listIndexPropertyName, bool filterVisible)
        {

            _filterVisible = filterVisible;
            _dtoType = dtoType;
            _inverseManyToOnePropertyName = inverseManyToOnePropertyName;
            _listIndexPropertyName = listIndexPropertyName;
        }

        public Type DtoType
        {
            get { return _dtoType; }
        }

        public string InverseManyToOnePropertyName
        {
            get { return _inverseManyToOnePropertyName; }
        }

        public string ListIndexPropertyName
        {
            get { return _listIndexPropertyName; }
        }

        public bool FilterVisible
        {
            get { return _filterVisible; }
        }
    }
}
