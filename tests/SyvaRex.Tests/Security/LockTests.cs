using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Security
{
    /// <summary>
    /// Pessimistic record locks (LockManager) on the client's edit path: the record is loaded for
    /// editing with LoadEntityMasterDetailContext (shouldLock), saved with Update and let go with
    /// ReleaseLock when the edit ends.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class LockTests
    {
        private const string RolesObject = "SyvaRex.Server.Data.Security.Entity.SystemRolesEntity, SyvaRex.Server";

        private readonly LocalServerFixture _Server;

        public LockTests(LocalServerFixture server)
        {
            _Server = server;
        }

        [Fact]
        public void EditedRecordIsLockedForOtherUsersUntilTheEditEnds()
        {
            int roleId = SecurityTestData.CreateRole(_Server, SecurityTestData.NewName("locked"), new ArrayList(), new ArrayList(), new ArrayList());
            string other = SecurityTestData.NewName("other");
            SecurityTestData.CreateUser(_Server, other, true);
            object session = _Server.Login();
            object otherSession = SecurityTestData.Login(_Server, other);
            SetLockType(LockTypeEnum.Exclusive);
            try
            {
                MasterDetailContext edit = Edit(session, roleId);

                Assert.Equal(1L, LockCount(roleId));
                Assert.Throws<SystemObjectLockedException>(() => Edit(otherSession, roleId));

                var role = (SystemRolesEntity)edit.ParentEntity;
                role.Name = role.Name + "x";
                new CoreFacade().Update(session, true, role);
                new CoreFacade().ReleaseLock(session, role);

                Assert.Equal(0L, LockCount(roleId));
                Assert.NotNull(SecurityTestData.Scalar("SELECT h.LockEnd FROM SYSTEM_OBJECT_LOCK_HISTORY h JOIN SYSTEM_OBJECTS o ON o.Id = h.IdSystemObject WHERE o.Name = @p0 AND h.IdObjectInstance = @p1", RolesObject, roleId.ToString()));

                MasterDetailContext otherEdit = Edit(otherSession, roleId);
                Assert.Equal(role.Name, ((SystemRolesEntity)otherEdit.ParentEntity).Name);
                new CoreFacade().ReleaseLock(otherSession, otherEdit.ParentEntity);
                Assert.Equal(0L, LockCount(roleId));
            }
            finally
            {
                SetLockType(LockTypeEnum.NoLock);
            }
        }

        [Fact]
        public void NewRecordSavedFromTheFormStaysLockedUntilReleased()
        {
            string other = SecurityTestData.NewName("other");
            SecurityTestData.CreateUser(_Server, other, true);
            object session = _Server.Login();
            object otherSession = SecurityTestData.Login(_Server, other);
            SetLockType(LockTypeEnum.Exclusive);
            try
            {
                IGenericBaseEntity saved = new CoreFacade().Save(session, true, new SystemRolesEntity { Name = SecurityTestData.NewName("new") });
                int roleId = (int)saved.Id;

                Assert.Equal(1L, LockCount(roleId));
                Assert.Throws<SystemObjectLockedException>(() => Edit(otherSession, roleId));

                new CoreFacade().ReleaseLock(session, saved);

                Assert.Equal(0L, LockCount(roleId));
                new CoreFacade().ReleaseLock(otherSession, Edit(otherSession, roleId).ParentEntity);
            }
            finally
            {
                SetLockType(LockTypeEnum.NoLock);
            }
        }

        /// <summary>Opens the record for editing the way the client's entity form does.</summary>
        private static MasterDetailContext Edit(object session, int roleId)
        {
            return new CoreFacade().LoadEntityMasterDetailContext(session, true, 0, typeof(SystemRolesEntity), roleId,
                new SortedDictionary<int, EntityAttributesData>(), null, true);
        }

        private static long LockCount(int roleId)
        {
            return Convert.ToInt64(SecurityTestData.Scalar("SELECT COUNT(*) FROM SYSTEM_OBJECT_LOCKS l JOIN SYSTEM_OBJECTS o ON o.Id = l.IdSystemObject WHERE o.Name = @p0 AND l.IdObjectInstance = @p1", RolesObject, roleId.ToString()));
        }

        /// <summary>The lock type of the roles, set the way the client's system object form does.</summary>
        private void SetLockType(LockTypeEnum lockType)
        {
            object session = _Server.Login();
            var systemObject = (SystemObjectsEntity)new CoreFacade().Read(session, true, typeof(SystemObjectsEntity),
                SecurityTestData.SystemObjectId(RolesObject));
            systemObject.LockType = (int)lockType;
            new CoreFacade().Update(session, true, systemObject);
        }
    }
}
