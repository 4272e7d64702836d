using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Data
{
    /// <summary>
    /// The entity jobs of CoreFacade beyond plain CRUD: validation, custom save/update and views,
    /// many-to-many links, many-to-one data sources and LINQ data.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class EntityServiceTests
    {
        private readonly LocalServerFixture _Server;
        private readonly CoreFacade _Facade = new CoreFacade();
        private readonly object _Session;

        public EntityServiceTests(LocalServerFixture server)
        {
            _Server = server;
            _Session = server.Login();
        }

        [Fact]
        public void ValidationRefusesAMissingTooLongOrOutOfRangeValue()
        {
            var bad = new ValidatedEntity { Name = "", Code = "TOOLONG", Level = 11 };
            var good = new ValidatedEntity { Name = "Good", Code = "OK", Level = 10 };

            Notification refused = _Facade.ValidateObject(_Session, true, bad);
            Notification accepted = _Facade.ValidateObject(_Session, true, good);

            // The messages are checked by field and key: their text (NotificationMessage.Message) is
            // looked up through System.Web, which under mono empties the appSettings of the test
            // runner's AppDomain for the rest of the run.
            Assert.False(refused.IsValid());
            Assert.Equal(3, refused.AllMessages.Length);
            Assert.True(refused.HasMessage("Name", "RequiredField", null));
            Assert.True(refused.HasMessage("Code", "MaxLengthField", null));
            Assert.True(refused.HasMessage("Level", "IntegerInRange", null));
            Assert.True(accepted.IsValid());
        }

        [Fact]
        public void CustomSaveAndUpdateRunTheNamedClassInTheRequestSession()
        {
            string name = EntityTests.UniqueName("Custom");

            var saved = (SystemObjectsEntity)_Facade.CustomSave(_Session, true, new object[] { name, "First" }, typeof(SystemObjectWriter));
            _Facade.CustomUpdate(_Session, true, new object[] { saved.Id, "Second" }, typeof(SystemObjectWriter));

            var read = (SystemObjectsEntity)_Facade.Read(_Session, true, typeof(SystemObjectsEntity), saved.Id);
            Assert.Equal(name, read.Name);
            Assert.Equal("Second", read.Description);
        }

        [Fact]
        public void ViewReturnsTheDataSourceOfTheViewClass()
        {
            SystemObjectsEntity systemObject = EntityTests.SaveSystemObject(_Facade, _Session, EntityTests.UniqueName("Viewed"));

            ICollection view = _Facade.GetView(_Session, true, typeof(SystemObjectNameView), new[] { systemObject.Id });

            Assert.Equal(systemObject.Name, Assert.Single(view.Cast<object>()));
        }

        [Fact]
        public void ManyToManyLinkIsAddedToAndRemovedFromTheParentCollection()
        {
            var role = (SystemRolesEntity)_Facade.Save(_Session, true, new SystemRolesEntity { Name = EntityTests.UniqueName("Role") });
            var clientSession = (ClientSessionsEntity)_Facade.Read(_Session, true, typeof(ClientSessionsEntity), ((SessionDTO)_Session).IdSession);
            var link = (SystemUsersInRolesEntity)_Facade.Save(_Session, true, new SystemUsersInRolesEntity { SystemRole = role, SystemUser = clientSession.User });
            long links = _Server.CountRows("SYSTEM_USERS_IN_ROLES");

            _Facade.SaveManyToManyEntity(_Session, true, link.Id, typeof(SystemUsersInRolesEntity), role, "SystemUsersInRolesSet");
            long afterSave = _Server.CountRows("SYSTEM_USERS_IN_ROLES");
            _Facade.DeleteManyToManyEntity(_Session, true, link.Id, typeof(SystemUsersInRolesEntity), role, "SystemUsersInRolesSet");

            Assert.Equal(links, afterSave);
            Assert.Equal(links - 1, _Server.CountRows("SYSTEM_USERS_IN_ROLES"));
        }

        [Fact]
        public void ManyToOneDataSourcesListTheRelatedEntities()
        {
            SortedDictionary<int, EntityAttributesData> visible = CollectionUtils.SortProperties(typeof(ClientSessionsEntity));
            const string key = "SyvaRex.Server.Data.Security.Entity.SystemUsersEntityUser";
            long users = _Server.CountRows("SYSTEM_USERS");

            SortedDictionary<string, IList> edit = _Facade.GetManyToOneDataSources(_Session, true, typeof(ClientSessionsEntity), visible);
            Dictionary<string, IList> filter = _Facade.GetManyToOneDataSources(_Session, true, typeof(ClientSessionsEntity));

            Assert.Equal(key, Assert.Single(edit).Key);
            Assert.Equal(users, edit[key].Count);
            Assert.Equal(key, Assert.Single(filter).Key);
            Assert.Equal(users, filter[key].Count);
        }

        [Fact]
        public void DataIsQueriedByPredicateAndMapped()
        {
            SystemObjectsEntity systemObject = EntityTests.SaveSystemObject(_Facade, _Session, EntityTests.UniqueName("Linq"));
            string name = systemObject.Name;

            IList<SystemObjectsEntity> entities = _Facade.GetData<SystemObjectsEntity>(_Session, o => o.Name == name);
            IList<NameAndDescription> mapped = _Facade.GetData<SystemObjectsEntity, NameAndDescription>(_Session, o => o.Name == name);

            Assert.Equal(systemObject.Id, Assert.Single(entities).Id);
            Assert.Equal(systemObject.Description, Assert.Single(mapped).Description);
        }

        public class ValidatedEntity : GenericBaseEntity
        {
            [Required]
            public virtual string Name { get; set; }

            [LengthValidation(5)]
            public virtual string Code { get; set; }

            [IntegerInRange(10, 1)]
            public virtual int Level { get; set; }
        }

        /// <summary>A save-or-update class as CustomSave/CustomUpdate expect: built with the session.</summary>
        public class SystemObjectWriter
        {
            private readonly ISession _Session;

            public SystemObjectWriter(ISession session)
            {
                _Session = session;
            }

            public IGenericBaseEntity Save(string name, string description)
            {
                var entity = new SystemObjectsEntity(name) { Description = description, LockType = 1 };
                _Session.Save(entity);
                return entity;
            }

            public void Update(object id, string description)
            {
                _Session.Get<SystemObjectsEntity>(id).Description = description;
            }
        }

        /// <summary>A custom view: the name of one system object.</summary>
        public class SystemObjectNameView
        {
            public ICollection GetDataSource(object id)
            {
                return SessionProvider.GetSession().CreateQuery("select o.Name from SystemObjectsEntity o where o.Id = :id")
                    .SetParameter("id", id).List();
            }
        }

        public class NameAndDescription
        {
            public string Name { get; set; }
            public string Description { get; set; }
        }
    }
}
