/*
 * Builds selection lists for the many-to-one properties of an entity type, meaning properties
 * whose type implements IGenericBaseEntity. The Filter action fills FilterDataSources from
 * filterable properties. Any other action fills Result from visible properties, using the
 * visibility map given to the constructor or one built from the type. Each list comes from a
 * custom provider, an In criterion, an Eq or In criterion set on the related type, or the full
 * table of the related type. Lookup properties get null instead of a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using NHibernate.Criterion;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Services.Core.Dao;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class ManyToOneDataSourcesService : IServiceProcessor
    {
        private readonly ManyToOneDataSourcesServiceAction _Action;
        private readonly Type _EntityType;
        private readonly SortedDictionary<Int32, EntityAttributesData> _VisibleProperties;

        /// <summary>
        /// _VisibleProperties stays null, so each GetManyToOneDataSources call builds the map
        /// again.
        /// </summary>
        public ManyToOneDataSourcesService(ManyToOneDataSourcesServiceAction action, Type entityType)
        {
            _Action = action;
            _EntityType = entityType;
        }
        /// <summary>
        /// Only this overload sets the visible-property map; GetManyToOneDataSources iterates it,
        /// and builds one from the entity type for instances made with the two-argument constructor.
        /// </summary>
        public ManyToOneDataSourcesService(ManyToOneDataSourcesServiceAction action, Type entityType, SortedDictionary<Int32, EntityAttributesData> visibleProperties)
        {
            _Action = action;
            _EntityType = entityType;
            _VisibleProperties = visibleProperties;
        }
        #region Propiedades

        /// <summary>
        /// Set by Process for every action except Filter. Keys are sorted, so lists come back
        /// ordered by key.
        /// </summary>
        public SortedDictionary<string, IList> Result
        {
            get;
            set;
        }
        public Dictionary<string, IList> FilterDataSources
        {
            get;
            set;
        }
        #endregion
        #region IServiceExecutor Members

        /// <summary>
        /// Default and any unknown action behave the same and ignore no properties.
        /// </summary>
        public void Process()
        {
            if (ManyToOneDataSourcesServiceAction.Default.Equals(_Action))
            
                Result = GetManyToOneDataSources(new List<string>());          
            
            else if (ManyToOneDataSourcesServiceAction.Filter.Equals(_Action))
                FilterDataSources = GetManyToOneFilterDataSources(_EntityType);
            else
                Result = GetManyToOneDataSources(new List<string>());
        }
        #endregion

        /// <summary>
        /// Virtual, so subclasses can change which properties count and in what order they are
        /// visited.
        /// </summary>
        protected virtual SortedDictionary<Int32, EntityAttributesData> CreatePropertiesVisibility(Type type)
        {
            return Common.Core.Collections.CollectionUtils.SortProperties(type);
        }

        /// <summary>
        /// Returns one entry per visible many-to-one property not named in
        /// ignoreLoadPropertiesList. The key is the related type followed by the property name, and
        /// the value is the loaded list, or null when a lookup is used.
        /// </summary>
        public SortedDictionary<string, IList> GetManyToOneDataSources(IList<string> ignoreLoadPropertiesList)
        {
            SortedDictionary<string, IList> dataSources = new SortedDictionary<string, IList>();
            var properties = _VisibleProperties ?? CreatePropertiesVisibility(_EntityType);

            foreach (KeyValuePair<int, EntityAttributesData> entityAttributeDataWithKee in properties)
            {
                EntityAttributesData entityAttributeData = entityAttributeDataWithKee.Value;
                var pi = entityAttributeData.PropertyInfo;
                string propertyName = pi.Name;
                bool isVisible = entityAttributeData.IsVisible;
                
                // The ignore list is checked by exact property name, before visibility.
                if (ignoreLoadPropertiesList.Contains(propertyName))
                    continue;
       
                //Only Many to One relateds               
                if (!isVisible || !typeof(IGenericBaseEntity).IsAssignableFrom(pi.PropertyType))
                    continue;

                IList entityList = null;
                // Attributes are read from the property of that name on _EntityType.
                PropertyInfo prop = _EntityType.GetProperty(propertyName);
                var expressionInAttribute = Attribute.GetCustomAttribute(prop, typeof(ExpressionInAttribute)) as ExpressionInAttribute;
                var providerAttribute = Attribute.GetCustomAttribute(prop, typeof(ManyToOneDataSourceProviderAttribute)) as ManyToOneDataSourceProviderAttribute;
               
                // A data source provider takes precedence over ExpressionIn. Only when neither is
                // present is the Eq setting of the related type used.
                if (providerAttribute != null)
                {
                    bool useLookup = AttributeManager.Instance().UseLookupAttributeValue(_EntityType, propertyName);                 
                    entityList = GetEntityList(pi, providerAttribute, useLookup);
                }
                else if (expressionInAttribute != null)
                {
                    bool useLookup = AttributeManager.Instance().UseLookupAttributeValue(_EntityType, propertyName);
                    entityList = GetEntityList(pi, expressionInAttribute, useLookup);
                }
                else
                {
                    string expressionAttribute = AttributeManager.Instance().SimpleExpressionEqAttributePropertyNameValue(pi.PropertyType);
                    bool useLookup = AttributeManager.Instance().UseLookupAttributeValue(_EntityType, propertyName);
                    entityList = GetEntityList(pi, expressionAttribute, useLookup);
                }
                Type keyIndex = pi.PropertyType;
                // Type concatenated with a string uses Type.ToString, which gives the full name
                // for ordinary types; for example, the entity's full name followed by
                // "SystemObject".
                dataSources.Add(keyIndex + propertyName, entityList);
            }
            return dataSources;
        }
        /// <summary>
        /// The provider type needs a parameterless constructor and a public parameterless
        /// GetDataSource that returns an IList. The lookup flag is not consulted on this path.
        /// </summary>
        protected virtual IList GetEntityList(PropertyInfo pi, ManyToOneDataSourceProviderAttribute customProvider, bool useLookup)
        {
            Type type = customProvider.ProviderType;
            object instance = Activator.CreateInstance(type, null);
            IList entityList = (IList)type.GetMethod("GetDataSource").Invoke(instance, null);
            return entityList;

        }
        protected virtual IList GetEntityList(PropertyInfo pi, ExpressionInAttribute expressionAttribute, bool useLookup)
        {
            // Selects related entities whose named property has one of the attribute's Values. No
            // query runs when useLookup is true.
            AbstractCriterion relatedManyToOneTypeByCriteriaLoadCriterion = Restrictions.In(expressionAttribute.PropertyName, expressionAttribute.Values);
            IList entityList =  useLookup ? null : EntityDao.GetInstance().LoadEntityListWithCriteria(pi.PropertyType, relatedManyToOneTypeByCriteriaLoadCriterion);
            return entityList;
        }
        /// <summary>
        /// Examples: an Eq attribute value {1, 2} as object[] becomes an In criterion; a single
        /// value 1 stays Eq. With no attribute property name, every entity of the related type is
        /// loaded.
        /// </summary>
        protected virtual IList GetEntityList(PropertyInfo pi, string expressionAttribute, bool useLookup)
        {
            IList entityList;
            if (!string.IsNullOrEmpty(expressionAttribute))
            {
                object expressionAttributeValue = AttributeManager.Instance().SimpleExpressionEqAttributeValue(pi.PropertyType);
                // Built before the type check, but only the non-array branch uses it.
                SimpleExpression relatedManyToOneTypeByCriteriaLoadCriterion = Restrictions.Eq(expressionAttribute, expressionAttributeValue);
                if (expressionAttributeValue is object[])
                {
                    AbstractCriterion In = Restrictions.In(expressionAttribute, (object[])expressionAttributeValue);
                    entityList = useLookup ? null : EntityDao.GetInstance().LoadEntityListWithCriteria(pi.PropertyType, In);
                }
                else
                entityList = useLookup ? null : EntityDao.GetInstance().LoadEntityListWithCriteria(pi.PropertyType, relatedManyToOneTypeByCriteriaLoadCriterion);
            }
            else
            {
                entityList = useLookup ? null : EntityDao.GetInstance().LoadEntityList(pi.PropertyType, false);
            }
            return entityList;
        }

        /// <summary>
        /// Unlike GetManyToOneDataSources, this goes through every public property in reflection
        /// order and uses the filterable flag instead of visibility. It ignores provider and
        /// ExpressionIn attributes and loads full lists.
        /// </summary>
        public Dictionary<string, IList> GetManyToOneFilterDataSources(Type entityType)
        {
            Dictionary<string, IList> dataSources = new Dictionary<string, IList>();
            PropertyInfo[] properties = entityType.GetProperties();

            foreach (var pi in properties)
            {
                string pName = pi.Name;

                if (!AttributeManager.Instance().FilterableFieldAttributeValue(entityType, pName))
                    continue;

                if (!typeof(IGenericBaseEntity).IsAssignableFrom(pi.PropertyType))
                    continue;

                bool useLookup = AttributeManager.Instance().UseLookupAttributeValue(entityType, pName);
                IList entityList = !useLookup ? EntityDao.GetInstance().LoadEntityList(pi.PropertyType, false) : null;

                // Dictionary.Add throws on a duplicate key. The key uses FullName explicitly,
                // followed by the property name.
                dataSources.Add(pi.PropertyType.FullName + pName, entityList);

            }
            return dataSources;
        }
    }
}
