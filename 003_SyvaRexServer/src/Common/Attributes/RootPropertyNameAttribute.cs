/*
 * Property attribute that names a root property or association path, with an alias and an
 * NHibernate join type to use when joining along that path. Its equality and hash depend only on
 * the base attribute and the path, not on the alias or the join type.
 */
#region Using Directives

using System;
using SyvaRex.Server.Common.Core.Reflection;
using NHibernate.SqlCommand;

#endregion

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class RootPropertyNameAttribute : ASimpleCustomAttribute
    {
        private readonly string _Alias;
        private readonly string _RootPropertyNameOrAssociationPath;
        /// <summary>
        /// Left outer join unless the three-argument constructor supplies another type.
        /// </summary>
        private readonly JoinType _JoinType = JoinType.LeftOuterJoin;

        public RootPropertyNameAttribute(string propertyNameOrAssociationPath) : base(propertyNameOrAssociationPath)
        {
            // The path is read back from the value the base constructor stored, and the alias
            // defaults to that same path.
            _RootPropertyNameOrAssociationPath = (string)_Value;
            _Alias = _RootPropertyNameOrAssociationPath;
        }

        public RootPropertyNameAttribute(string propertyNameOrAssociationPath, string alias, JoinType joinType)
            : base(propertyNameOrAssociationPath)
        {
            _Alias = alias;
            _JoinType = joinType;
            _RootPropertyNameOrAssociationPath = (string)_Value;
        }
        public string RootPropertyNameOrAssociationPath
        {
            get
            {
                return _RootPropertyNameOrAssociationPath;
            }
        }

        public string Alias
        {
            get
            {
                return _Alias;
            }
        }

        public JoinType JoinType
        {
            get
            {
                return _JoinType;
            }
        }

        #region Equals

        public bool Equals(RootPropertyNameAttribute other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Alias and JoinType are not compared, so two attributes with the same path but
            // different aliases are equal.
            return base.Equals(other) && Equals(other._RootPropertyNameOrAssociationPath, _RootPropertyNameOrAssociationPath);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return Equals(obj as RootPropertyNameAttribute);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this is (base hash * 397) ^ path hash; a
            // null path contributes 0.
            return base.GetHashCode() * 397 ^ (_RootPropertyNameOrAssociationPath != null ? _RootPropertyNameOrAssociationPath.GetHashCode() : 0);
        }

        #endregion
    }
}
