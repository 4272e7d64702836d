using System;
using System.Reflection;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Core.Dao;

namespace SyvaRex.Server.Services.Core.Commands
{
    /// <summary>
    /// Swaps the places of two records of a list: their ListIndex property values are exchanged.
    /// </summary>
    [Serializable]
    public class SwapRecordsService : IServiceProcessor
    {
        private readonly Type _EntityType;
        private readonly object _Id;
        private readonly object _NextId;

        public SwapRecordsService(Type entityType, object id, object nextId)
        {
            _EntityType = entityType;
            _Id = id;
            _NextId = nextId;
        }

        /// <summary>
        /// The entity type must have a property with the ListIndex attribute. The second update
        /// flushes the session, so both changes are written also when no transaction is running.
        /// </summary>
        public void Process()
        {
            PropertyInfo listIndexProperty = PropertiesCache.GetListIndexProperty(_EntityType);
            var entity = (IGenericBaseEntity)EntityDao.GetInstance().Load(_EntityType, _Id);
            var nextEntity = (IGenericBaseEntity)EntityDao.GetInstance().Load(_EntityType, _NextId);

            object listIndex = listIndexProperty.GetValue(entity, null);
            listIndexProperty.SetValue(entity, listIndexProperty.GetValue(nextEntity, null), null);
            listIndexProperty.SetValue(nextEntity, listIndex, null);

            EntityDao.GetInstance().Update(entity);
            EntityDao.GetInstance().Update(false, nextEntity);
        }
    }
}
