/*
 * Two small holders carry data into or out of modules and views, each wrapped in a ContextData by
 * its static CreateContextData factory. SelectionInputContextData carries a list to choose from,
 * the entity type of its items and whether several items may be picked; EntityContext carries a
 * single entity.
 */
using System.Collections;
using SyvaRex.Server.Data.Core.Entity;
using System;

namespace SyvaRex.Client.Common.Presentation.Context
{
    /// <summary>
    /// Motivation - 
    /// Passing dynamic, generic context in/out from modules/views
    /// 
    /// Wrapper for such data.
    /// </summary>

    public class SelectionInputContextData : AValueHolder
    {
        public SelectionInputContextData(bool isMultiSelect, IList dataSource, Type entityType)
        {
            IsMultiSelect = isMultiSelect;
            DataSource = dataSource;
            EntityType = entityType;
        }

        /// <summary>
        /// Builds the holder and wraps it in one step, so callers get a ContextData without
        /// building the holder themselves.
        /// </summary>
        public static ContextData CreateContextData(bool isMultiSelect, IList dataSource, Type entityType)
        {
            return new ContextData(new SelectionInputContextData(isMultiSelect, dataSource, entityType));
        }

        public bool IsMultiSelect { get; set; }
        /// <summary>
        /// Typed as the non-generic IList so any list of entities can be passed; EntityType says
        /// which type its items are.
        /// </summary>
        public IList DataSource { get; set; }
        public Type EntityType { get; set; }
    }

    public class EntityContext : AValueHolder
    {
        public EntityContext(IGenericBaseEntity entity)
        {
            Entity = entity;
        }

        public static ContextData CreateContextData(IGenericBaseEntity entity)
        {
            return new ContextData(new EntityContext(entity));
        }

        public IGenericBaseEntity Entity { get; set; }
    }
}
