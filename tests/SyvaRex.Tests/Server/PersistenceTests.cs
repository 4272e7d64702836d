using System;
using System.Collections;
using Af.Server.Upgrade;
using NHibernate;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.UnitTestInfrastructure.TestBase;
using Xunit;

namespace SyvaRex.Tests.Server
{
    /// <summary>
    /// The server started in-process on MariaDB (LocalServerFixture): schema, seed, start-up sync.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class PersistenceTests
    {
        private readonly LocalServerFixture _Server;

        public PersistenceTests(LocalServerFixture server)
        {
            _Server = server;
        }

        [Fact]
        public void PingServerAnswersAfterTheLocalStart()
        {
            Assert.True(new CoreFacade().PingServer());
        }

        [Fact]
        public void SeedSuperuserLogsIn()
        {
            LoginDTO login = new SecurityFacade().Login(LocalServerFixture.AdminUsername,
                _Server.Encrypt(LocalServerFixture.AdminPassword), false);

            Assert.Equal(LocalServerFixture.AdminUsername, login.SystemUserEntity.Username);
            Assert.True(login.SystemUserEntity.IsSuperuser);
            Assert.IsType<SessionDTO>(login.IdSession);
        }

        [Fact]
        public void SetupLeavesAnExistingDatabaseAlone()
        {
            long settings = _Server.CountRows("APPLICATION_SETTINGS");

            DatabaseSetup.Run();

            Assert.Equal(1, _Server.CountRows("SYSTEM_USERS"));
            Assert.Equal(settings, _Server.CountRows("APPLICATION_SETTINGS"));
        }

        [Fact]
        public void StartUpSyncStoresSettingsAndSystemObjects()
        {
            object labelLength = null, globalAppearance = null;
            SystemObjectsEntity tasks = null;
            TransactionProcessor.Execute(() =>
            {
                ISession session = SessionProvider.GetSession();
                labelLength = session.CreateQuery("select s.SettingValue from ApplicationSettingsEntity s where s.ApplicationSettingGroup.Name = :group and s.Name = 'LabelLength'")
                    .SetString("group", "SyvaRex.Server.Data.Settings.SearchFilterSettings, SyvaRex.Server").UniqueResult();
                globalAppearance = session.CreateQuery("select s.DefaultValue from UserSettingsEntity s where s.UserSettingGroup.Name = :group and s.Name = 'GlobalAppearance'")
                    .SetString("group", "Af.Server.Data.Settings.AfUserSettings, Af.Server").UniqueResult();
                tasks = SecurityDao.GetInstance().GetSystemObject("Af.Server.Data.Af.Entity.TasksEntity, Af.Server");
            });

            Assert.Equal("25", labelLength);
            Assert.Equal("Black", globalAppearance);
            Assert.NotNull(tasks);
        }

        [Fact]
        public void NamedSecurityQueriesRunOnTheDatabase()
        {
            IList users = null, others = null, roles = null, permissions = null, actions = null;
            TransactionProcessor.Execute(() =>
            {
                ISession session = SessionProvider.GetSession();
                users = session.GetNamedQuery("GetSystemUsers").List();
                object adminId = ((SystemUsersDTO)users[0]).Id;
                others = session.GetNamedQuery("GetSystemUsersByExcludedSystemUserIds")
                    .SetParameterList("excludedSystemUserIds", new[] { adminId }).List();
                roles = session.GetNamedQuery("GetSystemRoles").List();
                permissions = session.GetNamedQuery("GetCurrentUserPermissionsOnObject")
                    .SetParameter("idLoggedUser", adminId).SetString("objectName", "x").List();
                actions = session.GetNamedQuery("GetCurrentUserActionPermissionList")
                    .SetInt32("SystemObjectType", 2).SetParameter("loggedUserId", adminId)
                    .SetInt32("VisibleInMenu", 5).SetInt32("EnabledInMenu", 6)
                    .SetInt32("VisibleInNavigation", 7).SetInt32("EnabledInNavigation", 8).List();
            });

            Assert.Equal(LocalServerFixture.AdminUsername, ((SystemUsersDTO)Assert.Single(users)).Username);
            Assert.Empty(others);
            Assert.Empty(roles);
            Assert.Empty(permissions);
            Assert.Empty(actions);
        }
    }

    /// <summary>
    /// The first commit's SQLite in-memory test base with the SyvaRex.Server mappings.
    /// </summary>
    public class InMemoryPersistenceTests : InMemoryTestBase
    {
        public InMemoryPersistenceTests() : base(typeof(SystemUsersEntity).Assembly)
        {
        }

        [Fact]
        public void SystemUserIsSavedAndReloaded()
        {
            var user = new SystemUsersEntity
            {
                Username = "jdoe",
                Password = "secret",
                FirstName = "John",
                LastName = "Doe",
                Email = "jdoe@localhost",
                DateCreated = new DateTime(2024, 5, 6, 7, 8, 9)
            };
            object id = _Session.Save(user);
            _Session.Flush();
            _Session.Clear();

            var loaded = _Session.Get<SystemUsersEntity>(id);

            Assert.Equal("jdoe", loaded.Username);
            Assert.Equal("Doe", loaded.LastName);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), loaded.DateCreated);
            Assert.Equal(1, loaded.Version);
            Assert.Empty(loaded.Filters);
        }
    }
}
