/*
 * Builds the comma-separated column list of an HQL SELECT clause for a DTO type. Each public
 * statement method first loads the DTO's property metadata from PropertiesManager into three
 * fields. It then joins three groups in order: the simple properties, the many-to-one leaf
 * properties and the one-to-many leaf properties. Both of the latter groups are prefixed with "_"
 * plus their alias. The result is wrapped either as a plain select, as a "new DtoName(...)"
 * constructor projection or, for the custom dialect, as a flat list followed by rowcount().
 */
using System.Collections.Generic;
using System.Text;

using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.Collections;
using System;

namespace SyvaRex.Server.Services.Core.Dao
{
    internal class Projection
    {
        /// <summary>
        /// Parent statement; only its DtoType is read here, for the metadata lookup and the
        /// constructor name.
        /// </summary>
        private readonly DtoHqlStatement _hqlStatement;
        private readonly bool _countOnly;
        /// <summary>
        /// When true, ProjectionStatement emits the flat column list plus rowcount() instead of a
        /// constructor expression.
        /// </summary>
        private readonly bool _IsCustomDialect;

        /// <summary>
        /// Defaults both countOnly and the custom dialect flag to false.
        /// </summary>
        public Projection(DtoHqlStatement parent) : this(parent, false, false)
        {
        }

        /// <summary>
        /// These three collections are replaced by FindAttributesForHqlSelect on every statement
        /// call, so the initial empty instances are only placeholders.
        /// </summary>
        private IList<HqlSimpleProperty> _Properties = new List<HqlSimpleProperty>();
        private DictionaryMap<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>> _ManyToOneToPropertiesMap = new DictionaryMap<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>>();
        private List<OneToManyCriteriaAttribute> _OneToManyCriterias = new List<OneToManyCriteriaAttribute>();

        public Projection(DtoHqlStatement parent, bool countOnly, bool isCustomDialect)
        {
            _hqlStatement = parent;
            _IsCustomDialect = isCustomDialect;
            _countOnly = countOnly;
        }

        /// <summary>
        /// Produces "SELECT a,b,... " with a trailing space so that the caller can append the FROM
        /// part directly.
        /// </summary>
        public string ProjectionStatementOrdinary()
        {
            FindAttributesForHqlSelect();
            String properties = GenerateHqlStringAttributes().ToString();

            return "SELECT " + properties + " ";
        }

        /// <summary>
        /// Example: DtoType OrderDto with columns "o.Id,_c.Name" gives "SELECT new
        /// OrderDto(o.Id,_c.Name) ". In HQL select new, the column order is the constructor
        /// argument order.
        /// </summary>
        public string ProjectionStatement()
        {
            FindAttributesForHqlSelect();
            String properties = GenerateHqlStringAttributes().ToString();

            if (_IsCustomDialect)
            {
                return "SELECT " + properties + ", rowcount() ";
            }

            return "SELECT new " + _hqlStatement.DtoType.Name + "(" + properties + ") ";
        }

        /// <summary>
        /// Groups are written as simple, then many-to-one, then one-to-many. A separating comma is
        /// written before a later group only when that group is non-empty.
        /// </summary>
        private StringBuilder GenerateHqlStringAttributes()
        {
            StringBuilder stringBuilder = new StringBuilder();

            ComposeSelectClause(stringBuilder, _Properties);
            stringBuilder.Append(_ManyToOneToPropertiesMap.Count == 0 ? "" : ",");
            ComposeManyToOneSelectClause(stringBuilder, _ManyToOneToPropertiesMap);
            stringBuilder.Append(_OneToManyCriterias.Count == 0 ? "" : ",");
            ComposeOneToManySelectClause(stringBuilder, _OneToManyCriterias);

            return stringBuilder;
        }

        /// <summary>
        /// Each entry becomes "_" + Alias + "." + LeafPropertyName, and only the last one gets no
        /// trailing comma. Example: aliases o and p with leaves Qty and Price give
        /// "_o.Qty,_p.Price".
        /// </summary>
        private void ComposeOneToManySelectClause(StringBuilder collectingBuilder, List<OneToManyCriteriaAttribute> oneToManyCriterias)
        {
            if (oneToManyCriterias.Count > 0)
            {
                for (int i = 0; i < oneToManyCriterias.Count - 1; i++)
                {
                    OneToManyCriteriaAttribute otmAttribute = oneToManyCriterias[i];
                    String alias = otmAttribute.Alias;
                    String propertyName = otmAttribute.LeafPropertyName;
                    collectingBuilder
                        .Append("_" + alias)
                        .Append(".")
                        .Append(propertyName)
                        .Append(",");

                }

                OneToManyCriteriaAttribute lastOtmAttribute = oneToManyCriterias[oneToManyCriterias.Count - 1];
                collectingBuilder.Append(oneToManyCriterias.Count == 0 ? "" : "_" + lastOtmAttribute.Alias + "." + lastOtmAttribute.LeafPropertyName);
            }
        }

        /// <summary>
        /// Must run before GenerateHqlStringAttributes, which reads the three fields this method
        /// fills.
        /// </summary>
        private void FindAttributesForHqlSelect()
        {
            DtoProperties dtoProperties = PropertiesManager.GetDtoProperties(_hqlStatement.DtoType);
            _Properties = dtoProperties.SimpleProperties;
            _ManyToOneToPropertiesMap = dtoProperties.ManyToOneToProperties;
            _OneToManyCriterias = dtoProperties.OneToManyCriterias;
        }

        /// <summary>
        /// Writes RootPropertyNameWithAlias for each item, with commas between them; an empty list
        /// writes nothing.
        /// </summary>
        private static void ComposeSelectClause(StringBuilder stringBuilder, IList<HqlSimpleProperty> list)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                HqlSimpleProperty rootPropertiesPair = list[i];
                string propertyName = rootPropertiesPair.RootPropertyNameWithAlias;
                stringBuilder.Append(propertyName)
                    .Append(",");
            }

            stringBuilder.Append(list.Count == 0 ? "" : list[list.Count - 1].RootPropertyNameWithAlias);
        }

        /// <summary>
        /// Within each root group the properties are joined with commas. The iteration counter adds
        /// a comma between groups but not after the last one. Example: root c with Name and City
        /// plus root d with Code gives "_c.Name,_c.City,_d.Code".
        /// </summary>
        private static void ComposeManyToOneSelectClause(StringBuilder stringBuilder, ICollection<KeyValuePair<RootPropertyNameAttribute, List<ManyToOnePropertyAttribute>>> manyToOneProperties)
        {
            int iteration = 0;
            foreach (KeyValuePair<RootPropertyNameAttribute,List<ManyToOnePropertyAttribute>> rootToPropertyPair in manyToOneProperties)
            {
                RootPropertyNameAttribute rootAttribute = rootToPropertyPair.Key;
                String alias = rootAttribute.Alias;
                List<ManyToOnePropertyAttribute> properties = rootToPropertyPair.Value;
                for (int i = 0; i < properties.Count - 1; i++)
                {
                    ManyToOnePropertyAttribute prop = properties[i];
                    String propertyName = (String)prop.Value;
                    stringBuilder.Append("_" + alias)
                        .Append(".")
                        .Append(propertyName)
                        .Append(",");
                }

                ManyToOnePropertyAttribute lastProperty = properties[properties.Count - 1];
                stringBuilder.Append(properties.Count == 0 ? "" : "_" + alias + "." + lastProperty.Value);

                if (iteration < manyToOneProperties.Count - 1)
                {
                    stringBuilder.Append(",");
                }
                iteration++;
            }
        }
    }
}
