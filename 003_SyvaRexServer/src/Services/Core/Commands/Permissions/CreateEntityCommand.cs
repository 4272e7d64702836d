/*
 * Creates a new, empty instance of a persistent type, with the type's create permission registered
 * for checking. It can also prepare an empty child collection for each one-to-many property of the
 * new entity.
 */
using System;
using System.Reflection;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Security.Permissions;

namespace SyvaRex.Server.Services.Core.Commands.Permissions
{
	[Serializable]
	public class CreateEntityCommand : ALockableSecure, IServiceProcessor
	{
		readonly Type _PersistentClass;
		object _Entity;
		readonly bool _CreateChildren;
		MasterDetailContext _MasterDetailContext;

		public CreateEntityCommand(Type type, bool createChildren)
		{
			_CreateChildren = createChildren;
			_PersistentClass = type;

			// The permission is registered in the constructor, so it is in place before Process
			// can run.
			AddCreatePermissionToCheck(type);
		}

		public override void Process()
		{
			// Finds a parameterless instance constructor, public or not, so entity types with a
			// non-public default constructor still work. A type with no such constructor leaves
			// constructor null, and the Invoke call then throws.
			ConstructorInfo constructor = _PersistentClass.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, CallingConventions.HasThis, new Type[0], null);
			_Entity = constructor.Invoke(null);

			if (_CreateChildren)
			{
				_MasterDetailContext = new MasterDetailContext((IGenericBaseEntity)_Entity);

				var propertiesDictionary = PropertiesCache.GetCachedProperties(_Entity.GetType());

				foreach (PropertyInfo info in propertiesDictionary.Values)
				{
					var oneToManyMetadataAttribute = AttributeManager.Instance().OneToManyAttribute(_Entity.GetType(), info.Name);

					if (oneToManyMetadataAttribute != null)
					{
						Type dtoType = oneToManyMetadataAttribute.DtoType;
						int? sortValue = AttributeManager.Instance().SortAttributeValue(_Entity.GetType(), info.Name);
						// int.MaxValue as default sorting value 
						int sortAttributeValue = sortValue.HasValue ? sortValue.Value : int.MaxValue;

						// Each child collection starts as an empty ArrayList, keyed by the
						// property name, its DTO type, its sort position and its filter
						// visibility.
						_MasterDetailContext.Put(new SortableCollectionType(info.Name, dtoType, sortAttributeValue, oneToManyMetadataAttribute.FilterVisible), new System.Collections.ArrayList());
					}
				}
				// Runs once, after every Put, so that the sorted view includes all the
				// collections. When _CreateChildren is false, MasterDetailContext stays null.
				_MasterDetailContext.BuildSortedDictionary();
			}
		}

		public object Entity
		{
			get { return _Entity; }
		}

		public MasterDetailContext MasterDetailContext
		{
			get { return _MasterDetailContext; }
		}
	}
}
