/*
 * Command that adds or removes one member of a parent entity's many-to-many collection. The
 * constructor only stores the arguments; Process calls SaveManyToMany or DeleteManyToMany on
 * EntityDao, passing on the close-session flag, the parent, the collection name, the related type
 * and the id.
 */
using System;
using SyvaRex.Server.Data.Core.Entity;
using log4net;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Core.Dao;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class ManageManyToManyService : IServiceProcessor
    {
        public enum ManageType
        {
            Add, Delete
        };

        private readonly bool _closeSession;
        private readonly object _id;
        private readonly Type _manyToOneEntityType;
        private readonly IGenericBaseEntity _parentEntity;
        private readonly ManageType _manageType;
        private readonly string _parentCollectionName;

        public ManageManyToManyService(bool closeSession, object id, Type manyToOneEntityType, IGenericBaseEntity parentEntity, string parentCollectionName, ManageType manageType)
        {
            _closeSession = closeSession;
            _id = id;
            _manyToOneEntityType = manyToOneEntityType;
            _parentEntity = parentEntity;
            _manageType = manageType;
            _parentCollectionName = parentCollectionName;
        }

        public void Process()
        {
            // Any value other than Add, meaning Delete, takes the delete path.
            if (_manageType.Equals(ManageType.Add))
            {
                EntityDao.GetInstance().SaveManyToMany(_closeSession, _parentEntity, _manyToOneEntityType, _id, _parentCollectionName);
            }
            else
            {
                EntityDao.GetInstance().DeleteManyToMany(_closeSession, _parentEntity, _manyToOneEntityType, _id, _parentCollectionName);
            }
        }
    }
}
