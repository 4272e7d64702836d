/*
 * Holds, for one property, an association path, a leaf property name, an alias and an NHibernate
 * JoinType, and passes the path to the base as its Value.
 * AttributeManager.OneToManyCriteriaAttribute retrieves the attribute. Equality and hashing
 * consider only the base and the association path.
 */
using System;
using SyvaRex.Server.Common.Core.Enums;
using NHibernate.SqlCommand;

namespace SyvaRex.Server.Common.Attributes {
  [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
  public class OneToManyCriteriaAttribute : ASimpleCustomAttribute {

    readonly string _LeafPropertyName;
    readonly string _Alias;
    private readonly string _AssociationPath;
    private readonly JoinType _JoinType = JoinType.LeftOuterJoin;

    public OneToManyCriteriaAttribute( string associationPath, 
                                       string leafPropertyName,
                                       string alias,
                                       JoinType joinType )
      : base( @associationPath ) {

      _AssociationPath = associationPath;
      _LeafPropertyName = leafPropertyName;
      _Alias = alias;
      _JoinType = joinType;
    }

    public string LeafPropertyName {
      get {
        return _LeafPropertyName;
      }
    }

    public string AssociationPath {
      get {
        return _AssociationPath;
      }
    }

    public string Alias {
      get {
        return _Alias;
      }
    }

    public JoinType JoinType {
      get {
        return _JoinType;
      }
    }

    public bool Equals(OneToManyCriteriaAttribute other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      // Leaf name, alias and join type are not compared, so two attributes that differ only in
      // these are treated as equal.
      return base.Equals(other) && Equals(other._AssociationPath, _AssociationPath);
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) {
        return false;
      }
      if (ReferenceEquals(this, obj)) {
        return true;
      }
      return Equals(obj as OneToManyCriteriaAttribute);
    }

    public override int GetHashCode() {
      // The base hash is multiplied by 397 before the XOR so that equal base and path hashes do
      // not simply cancel each other out; a null path contributes 0.
      return (base.GetHashCode() * 397) ^ (_AssociationPath != null
                                        ? _AssociationPath.GetHashCode()
                                        : 0);
    }
  }
}
