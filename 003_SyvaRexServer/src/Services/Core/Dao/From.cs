/*
 * Builds the FROM clause of an HQL query for a DTO type. It starts from the DTO's owner entity
 * under the shared entity alias. It then appends one join per many-to-one root property and one
 * per distinct one-to-many association path. The join kind comes from each attribute's JoinType:
 * InnerJoin and None both give INNER JOIN, and any value not listed gives LEFT JOIN. When the DTO
 * is many-to-many, or a path matches the inverse many-to-one property, the first such many-to-one
 * join is written as a plain JOIN.
 */
using System.Collections.Generic;
using System;
using System.Text;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using Iesi.Collections.Generic;
using NHibernate.SqlCommand;
using SyvaRex.Server.Data;

namespace SyvaRex.Server.Services.Core.Dao
{
    internal class From
    {
        private readonly DtoHqlStatement _hqlStatement;
        private readonly bool _IsManyToMany;
        private readonly Type _manyToManyDtoType;

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="parent"></param>
        public From(DtoHqlStatement parent)
        {
            _hqlStatement = parent;
            // The DTO type must carry RootEntityTypeAttribute; without it the cast yields null and
            // reading ManyToManyDtoType throws NullReferenceException.
            _manyToManyDtoType = ((RootEntityTypeAttribute)Attribute.GetCustomAttribute(_hqlStatement.DtoType, typeof(RootEntityTypeAttribute))).ManyToManyDtoType;
            _IsManyToMany = _manyToManyDtoType != null;
        }

        public string FromStatement()
        {
            Type _OwnerEntityType = GetOwnerEntity();
            StringBuilder _FromStatement = GenerateHqlFrom(_OwnerEntityType);
            return "FROM " + _FromStatement;
        }

        private Type GetOwnerEntity()
        {
            return NcServerApplication.GetOwnerEntityType(_hqlStatement.DtoType);
        }

        private StringBuilder GenerateHqlFrom(Type ownerEntity)
        {
            StringBuilder _HqlFrom = new StringBuilder();
            // The owner entity's class name is written, followed by the alias; an owner type named
            // Order yields "Order " and then the alias.
            _HqlFrom.Append(ownerEntity.Name + " " + DtoHqlStatement.EntityAlias);

            SyvaRex.Server.Common.Core.Reflection.DtoProperties _DtoProperties = PropertiesManager.GetDtoProperties(_hqlStatement.DtoType);
            // Many-to-one joins go first, so the plain JOIN picked for a many-to-many DTO comes
            // right after the root entity.
            ComposeManyToOneFromClause(_HqlFrom, _DtoProperties.ManyToOneToProperties);
            ComposeOneToManyFromClause(_HqlFrom, _DtoProperties.OneToManyCriterias);
            return _HqlFrom;
        }

        private void ComposeOneToManyFromClause(StringBuilder stringBuilder, List<OneToManyCriteriaAttribute> oneToManyCriterias)
        {
            // Tracks the association paths already joined, so a path shared by several criteria is
            // joined once, under the alias of the first criterion that names it.
            ISet<string> _UsedMemberPaths = new HashSet<string>();
            foreach (OneToManyCriteriaAttribute _OtmCriteria in oneToManyCriterias)
            {
                JoinType _JT = _OtmCriteria.JoinType;

                string _JoinType = " LEFT JOIN ";

                if (_JT.Equals(JoinType.InnerJoin) || _JT.Equals(JoinType.None))
                {
                    _JoinType = " INNER JOIN ";
                }
                else if (_JT.Equals(JoinType.RightOuterJoin))
                {
                    _JoinType = " RIGHT JOIN ";
                }
                else if (_JT.Equals(JoinType.FullJoin))
                {
                    _JoinType = " FULL JOIN ";
                }

                string _PathKey = _OtmCriteria.AssociationPath;
                if (!_UsedMemberPaths.Contains(_PathKey))
                {
                    // Both the path and the alias get an underscore prefix; path Items with alias
                    // i and a left join gives " LEFT JOIN _Items _i ".
                    stringBuilder.Append(_JoinType).Append("_").Append(_PathKey)
                        .Append(" _").Append(_OtmCriteria.Alias).Append(" ");

                    _UsedMemberPaths.Add(_PathKey);
                }
            }
        }

        /// <summary>
        /// Entries are emitted in the order the pairs are enumerated, and unlike the one-to-many
        /// pass, no path is skipped as a duplicate.
        /// </summary>
        private void ComposeManyToOneFromClause(StringBuilder stringBuilder, IEnumerable<KeyValuePair<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>>> manyToOneDtoProperties)
        {
            bool _IsManyToManyAssociationPathEncountered = false;
            foreach (KeyValuePair<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>> _DtoMember in manyToOneDtoProperties)
            {
                RootPropertyNameAttribute _MemberPath = _DtoMember.Key;
                string _JoinPath = _MemberPath.RootPropertyNameOrAssociationPath;
                JoinType _JT = _MemberPath.JoinType;

                string _JoinType = " LEFT JOIN ";

                if (_JT.Equals(JoinType.InnerJoin) || _JT.Equals(JoinType.None))
                {
                    _JoinType = " INNER JOIN ";
                }
                else if (_JT.Equals(JoinType.RightOuterJoin))
                {
                    _JoinType = " RIGHT JOIN ";
                }
                else if (_JT.Equals(JoinType.FullJoin))
                {
                    _JoinType = " FULL JOIN ";
                }

                // At most one many-to-one join becomes a plain JOIN: the first entry on a
                // many-to-many DTO, otherwise the first entry whose path equals
                // InverseManyToOnePropertyName. The flag then blocks both branches for the rest of
                // the loop.
                if (_IsManyToMany && !_IsManyToManyAssociationPathEncountered)
                {
                    _JoinType = " JOIN ";
                    _IsManyToManyAssociationPathEncountered = true;
                }
                else if (_hqlStatement.InverseManyToOnePropertyName != null && !_IsManyToManyAssociationPathEncountered && _hqlStatement.InverseManyToOnePropertyName.Equals(_JoinPath))
                {
                    _JoinType = " JOIN ";
                    _IsManyToManyAssociationPathEncountered = true;
                }

                // Many-to-one joins navigate from the entity alias; with entity alias e, path
                // Customer, member alias c and JoinType None, this gives " INNER JOIN e.Customer
                // _c ".
                stringBuilder.Append(_JoinType + DtoHqlStatement.EntityAlias + ".").Append(_JoinPath).Append(" _").Append(_MemberPath.Alias).Append(" ");
            }
        }
    }
}
