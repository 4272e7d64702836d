/*
 * Declares helpers for working with entities by type rather than by compiled class. They convert
 * raw or string ids into typed ids, including composite keys built from several values. They also
 * find an entity by id in a list, read members by name, apply an update to a named member, map DTO
 * types to owner entity types and title keys, and collect many-to-one types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using Iesi.Collections.Generic;

using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Common.Core.ValueObjects;

namespace SyvaRex.Server.Data.Core.Utils
{
    public interface IEntityUtils
    {
        Type GetOwnerType(Type dTOType);

        object ConvertEntityId(object id, System.Type entityType);

        IGenericBaseEntity FindEntityById(IList source, object id);

        /// <summary>
        /// This overload is typed to IGenericBaseEntity; the next one accepts any object.
        /// </summary>
        object GetEntityValueByReflection(IGenericBaseEntity entity, string memberName);

        object GetEntityValueByReflection(object entity, string memberName);

        void ProcessUpdating(IGenericBaseEntity entity, string name, object value);

        /// <summary>
        /// numberOfKeys gives how many key parts to build, and the map pairs control names with
        /// their values.
        /// </summary>
        void CreateComposedPrimaryKey(IGenericBaseEntity entity, int numberOfKeys, IEnumerable<KeyValuePair<string, object>> controlNameToValueMap);

        object GetIdValueByEntityType(object id, Type entityType);

        object GetIdValue(string id, Type idType);

        /// <summary>
        /// Takes the string ids and their types as two arrays and returns a PairIdComponent.
        /// </summary>
        PairIdComponent GetComposedId(string[] ids, Type[] idTypes);

        /// <summary>
        /// Here the ids come as an IOrderedDictionary, so their insertion order is kept together
        /// with their keys.
        /// </summary>
        object CreateEntityId(IOrderedDictionary ids, Type[] idTypes);
        
        /// <summary>
        /// Load all manyToOne types by recursion
        /// </summary>
        /// <param name="manyToOneTypesMap"></param>
        /// <param name="type"></param>
        /// <param name="id"></param>
        [Obsolete()]
        void CreateManyToOneTypesMap(DictionaryMap<Type, Type[]> manyToOneTypesMap, Type type, Object id);
        /// <summary>
        /// Load all manyToOne types by recursion
        /// </summary>
        /// <param name="manyToOneTypesMap"></param>
        /// <param name="type"></param>
        /// <param name="idTypes"></param>
        void CreateManyToOneTypesMap(DictionaryMap<Type, Type[]> manyToOneTypesMap, Type type, IList<Type> idTypes);

        /// <summary>
        /// This starts from a DTO type; the next member reaches a title key directly from an entity
        /// type.
        /// </summary>
        String GetEntityTitleKey(Type dtoType);

        String GetEntityTitleKeyByEntityType(Type entityType);

        /// <summary>
        /// The parentComponentExists flag is passed alongside the parent object that the entity is
        /// linked to.
        /// </summary>
        void SetParent(bool parentComponentExists, object parentEntity, IGenericBaseEntity entity);
    }
}
