using System;
using System.Collections;
using Af.Server.Upgrade;
using NHibernate;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.Security.Settings;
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
        public void StartUpSyncAgainKeepsTheRows()
        {
            long settings = _Server.CountRows("APPLICATION_SETTINGS");
            long userSettings = _Server.CountRows("USER_SETTINGS");
            long systemObjects = _Server.CountRows("SYSTEM_OBJECTS");

            ISettingsManager settingsManager = new SettingsManager();
            settingsManager.UpdateApplicationSettingsWithTransactionProcessor();
            settingsManager.UpdateUserSettingsWithTransactionProcessor();
            new SystemObjectsManager().UpdateSystemObjectsWithTransactionProcessor(true);

            Assert.Equal(settings, _Server.CountRows("APPLICATION_SETTINGS"));
            Assert.Equal(userSettings, _Server.CountRows("USER_SETTINGS"));
            Assert.Equal(systemObjects, _Server.CountRows("SYSTEM_OBJECTS"));
        }

        [Fact]
        public void NamedSecurityQueriesAnswerForTheRolesOfTheUser()
        {
            const string tasksName = "Af.Server.Data.Af.Entity.TasksEntity, Af.Server";
            // A session of its own (no audit) whose transaction is rolled back: the database stays as seeded.
            using (ISession session = RequestContext.GetInstance().SessionFactory.OpenSession())
            using (session.BeginTransaction())
            {
                var admin = session.CreateQuery("from SystemUsersEntity u where u.Username = :name")
                    .SetString("name", LocalServerFixture.AdminUsername).UniqueResult<SystemUsersEntity>();
                var tasks = session.CreateQuery("from SystemObjectsEntity o where o.Name = :name")
                    .SetString("name", tasksName).UniqueResult<SystemObjectsEntity>();
                var action = new SystemObjectsEntity("TestAction") { Description = "Test action", SystemObjectType = (int)SecurityEnums.SystemObjectTypes.IAction };
                session.Save(action);
                var role = new SystemRolesEntity { Name = "Readers" };
                role.SystemUsersInRolesSet.Add(new SystemUsersInRolesEntity { SystemRole = role, SystemUser = admin });
                role.SystemPermissionsSet.Add(new SystemPermissionsEntity { SystemRole = role, SystemObject = tasks, OperationType = (int)SecurityEnums.SystemOperations.Read });
                role.SystemPermissionsSet.Add(new SystemPermissionsEntity { SystemRole = role, SystemObject = action, OperationType = (int)SecurityEnums.SystemOperations.VisibleInMenu });
                role.SystemPermissionsSet.Add(new SystemPermissionsEntity { SystemRole = role, SystemObject = action, OperationType = (int)SecurityEnums.SystemOperations.Execute });
                session.Save(role);
                session.Flush();

                IList users = session.GetNamedQuery("GetSystemUsers").List();
                IList others = session.GetNamedQuery("GetSystemUsersByExcludedSystemUserIds")
                    .SetParameterList("excludedSystemUserIds", new[] { admin.Id }).List();
                IList roles = session.GetNamedQuery("GetSystemRoles").List();
                IList permissions = session.GetNamedQuery("GetCurrentUserPermissionsOnObject")
                    .SetParameter("idLoggedUser", admin.Id).SetString("objectName", tasksName).List();
                IList actions = session.GetNamedQuery("GetCurrentUserActionPermissionList")
                    .SetInt32("SystemObjectType", (int)SecurityEnums.SystemObjectTypes.IAction).SetParameter("loggedUserId", admin.Id)
                    .SetInt32("VisibleInMenu", (int)SecurityEnums.SystemOperations.VisibleInMenu)
                    .SetInt32("EnabledInMenu", (int)SecurityEnums.SystemOperations.EnabledInMenu)
                    .SetInt32("VisibleInNavigation", (int)SecurityEnums.SystemOperations.VisibleInNavigation)
                    .SetInt32("EnabledInNavigation", (int)SecurityEnums.SystemOperations.EnabledInNavigation).List();

                Assert.Equal(LocalServerFixture.AdminUsername, ((SystemUsersDTO)Assert.Single(users)).Username);
                Assert.Empty(others);
                Assert.Equal("Readers", ((SystemRolesDTO)Assert.Single(roles)).Name);
                Assert.Equal((int)SecurityEnums.SystemOperations.Read, ((SystemPermissionsEntity)Assert.Single(permissions)).OperationType);
                Assert.Equal((int)SecurityEnums.SystemOperations.VisibleInMenu, ((SystemPermissionsEntity)Assert.Single(actions)).OperationType);
            }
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
