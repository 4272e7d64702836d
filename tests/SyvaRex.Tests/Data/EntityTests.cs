using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Data
{
    /// <summary>
    /// Create, load, save, update and delete of the framework's entities through CoreFacade, with
    /// closeSession=true as the client (FacadeRemote) calls it.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class EntityTests
    {
        private readonly LocalServerFixture _Server;
        private readonly CoreFacade _Facade = new CoreFacade();
        private readonly object _Session;

        public EntityTests(LocalServerFixture server)
        {
            _Server = server;
            _Session = server.Login();
        }

        /// <summary>A new system object saved through the facade.</summary>
        internal static SystemObjectsEntity SaveSystemObject(CoreFacade facade, object session, string name)
        {
            var entity = new SystemObjectsEntity(name) { Description = "Test object " + name, LockType = 1, SystemObjectType = 0 };
            return (SystemObjectsEntity)facade.Save(session, true, entity);
        }

        internal static string UniqueName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void CreateGivesANewEntityAndCreateEmptyEntityItsEmptyDetailGrids()
        {
            object created = _Facade.Create(_Session, typeof(SystemObjectsEntity));
            MasterDetailContext context = _Facade.CreateEmptyEntity(_Session, typeof(SystemObjectsEntity));

            Assert.Null(Assert.IsType<SystemObjectsEntity>(created).Id);
            Assert.Null(Assert.IsType<SystemObjectsEntity>(context.ParentEntity).Id);
            Assert.Empty(context.GetCurrentGridDataSource("SystemObjectLocksSet"));
            Assert.Single(context.OneToManyMap);
        }

        [Fact]
        public void SavedEntityIsLoadedReadAndUpdated()
        {
            string name = UniqueName("Saved");
            long before = _Server.CountRows("SYSTEM_OBJECTS");

            SystemObjectsEntity saved = SaveSystemObject(_Facade, _Session, name);
            var loaded = (SystemObjectsEntity)_Facade.Load(_Session, true, typeof(SystemObjectsEntity), saved.Id);
            loaded.Description = "Changed";
            _Facade.Update(_Session, true, loaded);
            var read = (SystemObjectsEntity)_Facade.Read(_Session, true, typeof(SystemObjectsEntity), saved.Id);

            Assert.NotNull(saved.Id);
            Assert.Equal(before + 1, _Server.CountRows("SYSTEM_OBJECTS"));
            Assert.Equal(name, loaded.Name);
            Assert.Equal("Changed", read.Description);
            Assert.Equal(2, read.Version);
        }

        [Fact]
        public void DeleteRemovesAnEntityAndOnlyMarksASoftDeletableOne()
        {
            SystemObjectsEntity systemObject = SaveSystemObject(_Facade, _Session, UniqueName("Deleted"));
            var user = new SystemUsersEntity
            {
                Username = UniqueName("user"), Password = "x", FirstName = "Del", LastName = "Eted",
                Email = "deleted@localhost", DateCreated = DateTime.Now
            };
            user = (SystemUsersEntity)_Facade.Save(_Session, true, user);
            long users = _Server.CountRows("SYSTEM_USERS");

            _Facade.DeleteEntityById(_Session, true, typeof(SystemObjectsEntity), systemObject.Id);
            _Facade.DeleteEntityById(_Session, true, typeof(SystemUsersEntity), user.Id, "Users");

            IList remaining = _Facade.LoadEntityListWithCriteria(_Session, typeof(SystemObjectsEntity),
                new Hashtable { { "Name", systemObject.Name } });
            var deletedUser = (SystemUsersEntity)_Facade.Read(_Session, true, typeof(SystemUsersEntity), user.Id);
            Assert.Empty(remaining);
            Assert.Equal(users, _Server.CountRows("SYSTEM_USERS"));
            Assert.True(deletedUser.IsDeleted);
        }

        [Fact]
        public void MasterDetailContextHoldsTheEntityAndItsChildRows()
        {
            SystemObjectsEntity parent = SaveSystemObject(_Facade, _Session, UniqueName("Master"));
            var clientSession = (ClientSessionsEntity)_Facade.Read(_Session, true, typeof(ClientSessionsEntity), ((SessionDTO)_Session).IdSession);
            for (int i = 0; i < 3; i++)
            {
                var child = new SystemObjectLocksEntity
                {
                    IdObjectInstance = "instance" + i, LockBegin = new DateTime(2024, 1, 1 + i),
                    SystemObject = parent, SystemUser = clientSession.User, ClientSession = clientSession
                };
                _Facade.Save(_Session, true, child, "SystemObjectLocksSet");
            }

            MasterDetailContext all = _Facade.LoadEntityMasterDetailContext(_Session, true, typeof(SystemObjectsEntity), parent.Id);
            MasterDetailContext edited = _Facade.LoadEntityMasterDetailContext(_Session, true, 0, typeof(SystemObjectsEntity), parent.Id,
                new SortedDictionary<int, EntityAttributesData>(), "SystemObjectLocksSet", true);
            MasterDetailContext page = _Facade.LoadEntityMasterPageDetailContext(_Session, true, 0, typeof(SystemObjectsEntity), parent.Id, 1, 1);
            ICollection children = _Facade.LoadOneToManyCollection(_Session, true, parent, "SystemObjectLocksSet");
            _Facade.ReleaseLock(_Session, parent);

            Assert.Equal(parent.Name, ((SystemObjectsEntity)all.ParentEntity).Name);
            Assert.Equal(3, all.GetCurrentGridDataSource("SystemObjectLocksSet").Count);
            Assert.Equal(3, edited.GetCurrentGridDataSource("SystemObjectLocksSet").Count);
            var lockRow = (SystemObjectLocksDTO)Assert.Single(page.GetCurrentGridDataSource("SystemObjectLocksSet"));
            Assert.Equal(3, page.Count);
            Assert.Equal(parent.Name, lockRow.SystemObject);
            Assert.Equal(LocalServerFixture.AdminUsername, lockRow.SystemUser);
            Assert.Equal(3, children.Count);
        }

        [Fact]
        public void EntityListsAreLoadedWholeAndByCriteria()
        {
            SystemObjectsEntity saved = SaveSystemObject(_Facade, _Session, UniqueName("Listed"));
            long count = _Server.CountRows("SYSTEM_OBJECTS");

            IList all = _Facade.LoadEntityList(_Session, typeof(SystemObjectsEntity));
            IList allWithSession = _Facade.LoadEntityList(_Session, true, typeof(SystemObjectsEntity));
            IList two = _Facade.LoadEntityList(_Session, true, typeof(SystemObjectsEntity), 2);
            IList<SystemObjectsEntity> typed = _Facade.LoadEntityList<SystemObjectsEntity>(_Session, true);
            IList byName = _Facade.LoadEntityListWithCriteria(_Session, typeof(SystemObjectsEntity),
                new Hashtable { { "Name", saved.Name }, { "LockType", 1 } });

            Assert.Equal(count, all.Count);
            Assert.Equal(count, allWithSession.Count);
            Assert.Equal(2, two.Count);
            Assert.Equal(count, typed.Count);
            Assert.Equal(saved.Id, ((SystemObjectsEntity)Assert.Single(byName)).Id);
        }
    }
}
