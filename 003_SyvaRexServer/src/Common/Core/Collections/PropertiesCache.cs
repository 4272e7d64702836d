/*
 * Caches each type's public properties in a name-keyed sorted dictionary and derives metadata from
 * their attributes through AttributeManager. GetCachedProperties is the shared entry point: the
 * one-to-many, list-index, parent-property and sort-index lookups all walk the cached properties
 * in name order and query attributes property by property. GetAttributesData gathers one
 * property's display and data flags into an EntityAttributesData. FindDtoProperties sorts a DTO's
 * constructor parameters into the simple, many-to-one and criteria buckets of a DtoProperties. The
 * cache is a static field shared by every caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Audit.Entity;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services.Core.Dao;
using NHibernate.Type;

namespace SyvaRex.Server.Common.Core.Collections
{
	[Serializable]
	public class PropertiesCache
	{
		/// <summary>
		/// Shared across all callers and keyed by type; this code adds entries but never removes
		/// them.
		/// </summary>
		private static readonly DictionaryMap<Type, SortedDictionary<string, PropertyInfo>> _Map
			= new DictionaryMap<Type, SortedDictionary<string, PropertyInfo>>();
	
		public static SortedDictionary<string, PropertyInfo> GetCachedProperties(Type type)
		{
			SortedDictionary<string, PropertyInfo> sorted = _Map[type];
			// A null result means the type is not cached yet, so its properties are read once and
			// stored for later calls.
			if( sorted == null )
			{
				sorted = CollectionUtils.Sort(type.GetProperties(), "Name");
				_Map.Put(type, sorted);
			}
			return sorted;
		}

		/// <summary>
		/// Every flag is looked up by the property's name on the given type, so inherited
		/// attributes resolve against objectType rather than the declaring type.
		/// </summary>
		public static EntityAttributesData GetAttributesData(TypeAndProperty typeAndProperty)
		{
			AttributeManager instance = AttributeManager.Instance();

			Type objectType = typeAndProperty.Type;
			PropertyInfo propertyInfo = typeAndProperty.PropertyInfo;
			string propertyName = propertyInfo.Name;
			bool visible = instance.VisibleAttributeValue(objectType, propertyName);
			Type dataBaseType = instance.DatabaseTypeAttributeValue(objectType, propertyName);
			bool isMemoField = instance.UseMemoFieldAttributeValue(objectType, propertyName);
			bool isHyperlinkField = instance.UseHyperlinkFieldAttributeValue(objectType, propertyName);
			Type lookupType = instance.LookupAttributeValue(objectType, propertyName);
			bool isReadOnly = instance.ReadOnlyObjectAttributeValue(objectType, propertyName);
			bool isEditable = instance.IsEditable(objectType, propertyName);
			bool isRequired = instance.RequiredAttributeValue(objectType, propertyName);
			bool isDefaultEnterEnabled = instance.IsDefaultEnterEnabled(objectType, propertyName);
			int fieldLength = instance.FieldLengthAttributeValue(objectType, propertyName);
			int? editControlWidth = instance.EditControlWidth(objectType, propertyName);
			bool isFixedWidth = instance.IsFixedWidth(objectType, propertyName);
			string customFormat = instance.CustomFormatAttributeValue(objectType, propertyName);
			CoreEnums.FormatType formatType = instance.FormatAttributeValue(objectType, propertyName);
			bool useIndex = instance.ListIndexAttribute(objectType, propertyName);
			string mask = instance.MaskAttributeValue(objectType, propertyName);
			bool isNotSortable = instance.IsNonSortable(objectType, propertyName);
			// These two flags bypass AttributeManager and are true when the attribute is present
			// on the property found by name.
			bool fieldIsFilter = (Attribute.GetCustomAttribute(objectType.GetProperty(propertyName), typeof(ApplyFilterOnTextChangedAttribute)) != null);
			bool editImage = Attribute.GetCustomAttribute(objectType.GetProperty(propertyName), typeof(UseImageEditableAttribute)) != null;

			return new EntityAttributesData(propertyInfo, visible, isMemoField, lookupType, isReadOnly, isRequired,isDefaultEnterEnabled,
				fieldLength, customFormat, formatType, useIndex, editControlWidth, isFixedWidth, mask, isNotSortable,
				fieldIsFilter, isEditable, editImage,isHyperlinkField, dataBaseType);
		}

		public static IList<OneToManyContext> GetOneToManyItems(Type dTOType)
		{
			IList<OneToManyContext> toManyContexts = new List<OneToManyContext>();
			// The DTO type must carry RootEntityTypeAttribute; without it GetCustomAttribute
			// returns null and reading Value throws. Its Value is the entity type whose properties
			// are scanned.
			Type entityType = (Type)((RootEntityTypeAttribute)Attribute.GetCustomAttribute(dTOType, typeof(RootEntityTypeAttribute))).Value;
			SortedDictionary<string, PropertyInfo> propertiesSorted = PropertiesCache.GetCachedProperties(entityType);
			foreach (PropertyInfo property in propertiesSorted.Values)
			{
				// Each entity property with a OneToManyAttribute yields one context, added in
				// property-name order.
				OneToManyAttribute oneToManyAttr = AttributeManager.Instance().OneToManyAttribute(entityType, property.Name);
				if (oneToManyAttr != null)
				{
					Type instancetype = oneToManyAttr.DtoType;
					string simplePropertyName = property.Name;
					string fullPropertyName = oneToManyAttr.InverseManyToOnePropertyName;
					toManyContexts.Add(new OneToManyContext(simplePropertyName, instancetype,
						entityType, fullPropertyName, oneToManyAttr.ListIndexPropertyName));
				}
			}
			return toManyContexts;
		}

		/// <summary>
		/// True as soon as any property, checked in name order, has the list-index attribute.
		/// </summary>
		public static bool EntityContainsListIndex(Type entityType)
		{
			SortedDictionary<string, PropertyInfo> propertiesSorted = PropertiesCache.GetCachedProperties(entityType);
			foreach (PropertyInfo property in propertiesSorted.Values)
			{
				if (AttributeManager.Instance().ListIndexAttribute(entityType, property.Name))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// When several properties are marked, the first by name wins; null means none.
		/// </summary>
		public static PropertyInfo GetListIndexProperty(Type entityType)
		{
			SortedDictionary<string, PropertyInfo> propertiesSorted = PropertiesCache.GetCachedProperties(entityType);
			foreach (PropertyInfo property in propertiesSorted.Values)
			{
				if (AttributeManager.Instance().ListIndexAttribute(entityType, property.Name))
				{
					return property;
				}
			}
			return null;
		}

		/// <summary>
		/// The parent is the first property, by name, whose many-to-one attribute was built with
		/// RefersToListDataStructure set to true.
		/// </summary>
		public static PropertyInfo GetParentProperty(Type entityType)
		{
			SortedDictionary<string, PropertyInfo> propertiesSorted = PropertiesCache.GetCachedProperties(entityType);
			foreach (PropertyInfo property in propertiesSorted.Values)
			{
				ManyToOnePropertyAttribute manyToOneAttr = AttributeManager.Instance().ManyToOneAttribute(entityType, property.Name);
				if (manyToOneAttr != null && manyToOneAttr.RefersToListDataStructure)
				{//assuming List structure in that it have ListIndex and parent manyToOne
					return property;
				}
			}
			return null;
		}

		/// <summary>
		/// Parameters come in the order given by PropertiesManager.GetSortedProperties. Each one
		/// lands in at most one bucket: a many-to-one value with a root attribute comes first, then
		/// a plain root path, then a one-to-many criterion. Parameters with none of these are
		/// skipped.
		/// </summary>
		public static void FindDtoProperties(Type dtoType, DtoProperties dtoProperties )
		{
			SortedList<int, ParameterInfo> propertiesMap = PropertiesManager.GetSortedProperties(dtoType);
			// Id is always the first simple property, mapped from the entity alias, before any
			// constructor parameter is processed.
			dtoProperties.SimpleProperties.Add(new HqlSimpleProperty(DtoHqlStatement.EntityAlias + ".Id", "Id"));
			foreach (ParameterInfo parameterInfo in propertiesMap.Values)
			{
				string dtoPropertyName = GetPropertyName(parameterInfo.Name);
				RootPropertyNameAttribute rootPropertyAttribute = AttributeManager.Instance().RootPropertyNameAttribute(dtoType, dtoPropertyName);
				OneToManyCriteriaAttribute oneToManyCriteriaAttr = AttributeManager.Instance().OneToManyCriteriaAttribute(dtoType, dtoPropertyName);
				string rootPropertyName = (rootPropertyAttribute == null) ?
					null : rootPropertyAttribute.RootPropertyNameOrAssociationPath;
				string manyTOOnePropertyName = AttributeManager.Instance().ManyToOnePropertyAttributeValue(dtoType, dtoPropertyName);
				ManyToOnePropertyAttribute manyToOneAttribute = AttributeManager.Instance().ManyToOnePropertyAttribute(dtoType, dtoPropertyName);
				// Many-to-one attributes are grouped under their RootPropertyNameAttribute
				// instance, and the list for that key is created on first use.
				if (manyTOOnePropertyName != null && rootPropertyAttribute != null)
				{
					List<ManyToOnePropertyAttribute> items = dtoProperties.ManyToOneToProperties[rootPropertyAttribute];
					if (items == null)
					{
						items = new List<ManyToOnePropertyAttribute>();
						dtoProperties.ManyToOneToProperties.Put(rootPropertyAttribute, items);
					}
					// The attribute records the DTO property it fills, so the grouped items can
					// later be matched back to DTO properties.
					manyToOneAttribute.PropertyName = dtoPropertyName;
					items.Add( manyToOneAttribute);
				} 
				else if( rootPropertyName != null)
				{
					// For example, root path "Customer.Name" becomes EntityAlias +
					// ".Customer.Name", which fills the DTO property of the same parameter.
					string fullName = DtoHqlStatement.EntityAlias + "." + rootPropertyName;
					dtoProperties.SimpleProperties.Add(new HqlSimpleProperty(fullName, dtoPropertyName));
				} 
				else if( oneToManyCriteriaAttr != null ) // then this is the hql where clause
				{
					dtoProperties.OneToManyCriterias.Add(oneToManyCriteriaAttr);
				}
			}
		}

		/// <summary>
		/// Maps a constructor parameter name to its property name, for example "firstName" to
		/// "FirstName". An empty string throws, because Substring(0, 1) needs at least one
		/// character.
		/// </summary>
		public static string GetPropertyName(string constructorParameterName)
		{
			return constructorParameterName.Substring(0, 1).ToUpper()
				+ constructorParameterName.Substring(1);
		}

		/// <summary>
		/// Every one-to-many property must have a sort index, and each index may be used only once
		/// per entity type. The returned dictionary orders the properties by their
		/// SortableCollectionType keys.
		/// </summary>
		public static SortedDictionary<SortableCollectionType, PropertyInfo> GetSortedByIndex(Type entityType)
		{
			SortedDictionary<string, PropertyInfo> propertiesSorted = PropertiesCache.GetCachedProperties(entityType);
			SortedDictionary<SortableCollectionType, PropertyInfo> propertySortedByIndexMap = new SortedDictionary<SortableCollectionType, PropertyInfo>();
			// Holds only the indexes seen so far; Hashtable.Add throws ArgumentException on a
			// repeated key, which is how duplicates are detected.
			Hashtable indexs = new Hashtable();
			foreach (PropertyInfo property in propertiesSorted.Values)
			{
				OneToManyAttribute oneToManyAttr = AttributeManager.Instance().OneToManyAttribute(entityType, property.Name);
				if (oneToManyAttr != null)
				{//always sorted
					int? index = AttributeManager.Instance().SortAttributeValue(entityType, property.Name);
					if (index == null)
					{
						// A one-to-many property with no sort index stops the whole lookup rather
						// than being skipped.
						throw new NullReferenceException("Missing SortAttribute on property " + property.Name + " in " + entityType.Name + " entity.");
					}
					try
					{
						// For example, two collections that both declare index 2 make this Add
						// throw for the second one, and the error names that property.
						indexs.Add(index, index);
					}
					catch (ArgumentException e)
					{
						Console.WriteLine(e);
						throw new ServerApplicationException("The sort attributes on one to many collections are not set correctly. Sort index "
							+ index + " on property " + property.Name + " in "
									+ entityType.Name + " entity is already used.");
					}
					// Only the index is filled in the key; the two nulls and false are the same
					// for every entry.
					propertySortedByIndexMap.Add(new SortableCollectionType(null, null, index.Value, false), property);
				}
			}
			return propertySortedByIndexMap;
		}
	}
}
