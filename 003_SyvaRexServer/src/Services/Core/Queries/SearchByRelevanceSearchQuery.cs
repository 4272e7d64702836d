/*
 * Finds entities by full-text search and returns them as DTO instances. SearchByRelevance maps
 * entity property names to DTO property names through GetSimpleDtoProperties. It keeps the
 * FieldAttribute-marked, same-typed, non-Id ones as Lucene fields and ORs every search term
 * against every kept field. The query runs through an NHibernate.Search session, and matching
 * property values from each hit are copied into a new DTO. SearchByRelevanceForTest performs the
 * same copy over all entities of the owner type, loaded by a criteria query. Execute throws, so
 * the class is used through these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Search;
using NHibernate.Search.Attributes;

using Lucene.Net.Documents;
using Lucene.Net.Analysis;
using Lucene.Net.Search;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.QueryParsers.Classic;
using LuceneVersion = Lucene.Net.Util.LuceneVersion;

using SyvaRex.Server.Common.Attributes;


using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.DTO;

using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Common.Core;
using SyvaRex.Server.Data.Core.Settings;

using SyvaRex.Server.Services;

using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Services.SystemRemote.SessionContext;

using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Server.Services.Core.Queries
{
    public class SearchByRelevanceSearchQuery : AAtributesBasedSearchQuery
    {


        /// <summary>
        /// Returns an empty list when the text has no non-space terms or no entity property
        /// qualifies as a search field.
        /// </summary>
        public IList SearchByRelevance(Type dtoType, String textToSearch)
        {
            // Keys are entity property names and values are DTO property names; "Id" maps to "Id".
            Dictionary<String, String> dtoProperties = GetSimpleDtoProperties(dtoType);

            // Collects the DTO property names usable as search fields; only the keys are read
            // afterwards.
            Dictionary<String, PropertyInfo> aux = new Dictionary<string, PropertyInfo>();

            Type dtoInfo = EntityUtils.GetInstance().GetOwnerType(dtoType);

            // The first constructor from reflection is invoked with every argument null.
            ConstructorInfo[] dtoCtr = dtoType.GetConstructors();
            ParameterInfo[] pis = dtoCtr[0].GetParameters();
            object[] args = new object[pis.Length];
            for (int j = 0; j < pis.Length; j++)
            {
                args[j] = null;
            }
            // This instance serves only to look up DTO property types and is not returned.
            object dto = dtoCtr[0].Invoke(args);


            foreach (PropertyInfo pinfo in dtoInfo.GetProperties())
            {
                Attribute att = Attribute.GetCustomAttribute(pinfo, typeof(FieldAttribute));
                if (att != null)
                {
                    String dtoProp = null;
                    dtoProperties.TryGetValue(pinfo.Name, out dtoProp);
                    if (!String.IsNullOrEmpty(dtoProp))
                    {
                        PropertyInfo dtoFieldInfo = dto.GetType().GetProperty(dtoProp);

                        // The entity and DTO property types must be equal exactly, and Id is never
                        // added as a search field.
                        if (pinfo.PropertyType.Equals(dtoFieldInfo.PropertyType) && !dtoProp.Equals("Id"))
                        {
                            aux.Add(dtoProp, dtoFieldInfo);
                        }
                    }
                }
            }

            IList dtoList = new ArrayList();

            ISession s = SessionProvider.GetSession();
            IFullTextSession session = Search.CreateFullTextSession(s);

            List<String> fields = new List<String>();
            // Splits on single spaces and drops empty pieces, so "red  car" yields the two terms
            // red and car.
            String[] terms = textToSearch.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (String term in terms)
            {
                foreach (KeyValuePair<String, PropertyInfo> kvp in aux)
                {
                    // Example: terms red and car with fields Name and Color give Name:red,
                    // Color:red, Name:car and Color:car. Escape makes Lucene query syntax
                    // characters in a term literal.
                    fields.Add(kvp.Key + ":" + QueryParser.Escape(term.Trim()));
                }
            }

            if (fields.Count == 0)
            {
                return dtoList;
            }

            String textToSearchLucene = fields[0]; // initialize it with the first element
            if (fields.Count > 1)
            {
                // With the parser's default operator set to OR below, a hit needs to match at
                // least one field:term clause.
                textToSearchLucene = String.Join(" or ", fields.ToArray());
            }

            // DocumentId is the default field for any text without a field prefix; terms are
            // analyzed by StandardAnalyzer.
            QueryParser parser = new QueryParser(LuceneVersion.LUCENE_48, "DocumentId", new StandardAnalyzer(LuceneVersion.LUCENE_48));
            parser.DefaultOperator = Operator.OR;

            Query query = parser.Parse(textToSearchLucene);

            // Restricts the hits to the entity type that owns the DTO.
            IFullTextQuery hibQuery = session.CreateFullTextQuery(query, new Type[] { EntityUtils.GetInstance().GetOwnerType(dtoType) });
            IList list = hibQuery.List();

            // A fresh DTO is built for each hit, the same way as the probe instance above.
            foreach (IGenericBaseEntity genEntity in list)
            {
                ConstructorInfo[] dtoCtr1 = dtoType.GetConstructors();
                ParameterInfo[] pis1 = dtoCtr1[0].GetParameters();
                object[] args1 = new object[pis1.Length];
                for (int i = 0; i < pis1.Length; i++)
                {
                    args1[i] = null;
                }
                object dto1 = dtoCtr1[0].Invoke(args1);

                // Covers all entity properties, not only the indexed ones, so Id and other mapped
                // values are copied whenever their types match.
                foreach (PropertyInfo pinfo1 in genEntity.GetType().GetProperties())
                {
                    Object valueEntity = pinfo1.GetValue(genEntity, null);

                    String dtoProp = null;
                    dtoProperties.TryGetValue(pinfo1.Name, out dtoProp);

                    if (!String.IsNullOrEmpty(dtoProp))
                    {
                        PropertyInfo dtoFieldInfo  = dto1.GetType().GetProperty(dtoProp);
                        if (pinfo1.PropertyType.Equals(dtoFieldInfo.PropertyType))
                        {
                            dtoFieldInfo.SetValue(dto1, valueEntity, null);
                        }
                    }
                }

                dtoList.Add(dto1);
            }
            return dtoList;

        }


        protected override object Execute()
        {
            // Results come only from the public search methods, so the base execution path is
            // rejected.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Loads every entity of the owner type with an unfiltered criteria query and converts each
        /// one to a DTO using the same copy rules as SearchByRelevance.
        /// </summary>
        public IList SearchByRelevanceForTest(Type dtoType, String textToSearch)
        {
            Dictionary<String, String> dtoProperties = GetSimpleDtoProperties(dtoType);

            IList dtoList = new ArrayList();

            ISession s = SessionProvider.GetSession();

            Type dtoInfo = EntityUtils.GetInstance().GetOwnerType(dtoType);

            IList l = s.CreateCriteria(dtoInfo).List();
            foreach (IGenericBaseEntity genEntity in l)
            {
                ConstructorInfo[] dtoCtr = dtoType.GetConstructors();
                ParameterInfo[] pis = dtoCtr[0].GetParameters();
                object[] args = new object[pis.Length];
                for (int j = 0; j < pis.Length; j++)
                {
                    args[j] = null;
                }
                object dto = dtoCtr[0].Invoke(args);
                foreach (PropertyInfo pinfo1 in genEntity.GetType().GetProperties())
                {
                    Object valueEntity = pinfo1.GetValue(genEntity, null);

                    String dtoProp = null;
                    dtoProperties.TryGetValue(pinfo1.Name, out dtoProp);

                    if (!String.IsNullOrEmpty(dtoProp))
                    {
                        PropertyInfo dtoFieldInfo = dto.GetType().GetProperty(dtoProp);
                        if (pinfo1.PropertyType.Equals(dtoFieldInfo.PropertyType))
                        {
                            dtoFieldInfo.SetValue(dto, valueEntity, null);
                        }
                    }
                }

                dtoList.Add(dto);
            }
            return dtoList;

        }






        /// <summary>
        /// Builds the entity-to-DTO property name map from the DTO's sorted constructor parameters.
        /// PropertiesCache turns each parameter name into a DTO property name, and AttributeManager
        /// supplies the entity property name.
        /// </summary>
        public static Dictionary<String, String> GetSimpleDtoProperties(Type dtoType)
        {
            Dictionary<String, String> dtoMappedProperties = new Dictionary<string,string>();

            // SortedList orders the parameters by their integer key.
            SortedList<int, ParameterInfo> pis = PropertiesManager.GetSortedProperties(dtoType);
            dtoMappedProperties.Add("Id", "Id");
                    
            foreach(ParameterInfo pi in pis.Values)
            {
                String dtoProperty = PropertiesCache.GetPropertyName(pi.Name);
                
                String entityProperty = AttributeManager.Instance().RootPropertyNameAttributeValue(dtoType, dtoProperty);
                // Parameters without a root property name value are left out of the map.
                // Dictionary.Add throws if two parameters resolve to the same entity property or
                // one resolves to "Id".
                if (entityProperty != null)
                {
                    dtoMappedProperties.Add(entityProperty, dtoProperty);
                }
            }
            return dtoMappedProperties;
        }

        
        
    }
}
