using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Security
{
    /// <summary>
    /// The administration of users, roles and permissions and the menu's permission list, through
    /// SecurityFacade as the client calls it.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class UsersAndRolesTests
    {
        private const string TasksObject = "Af.Server.Data.Af.Entity.TasksEntity, Af.Server";
        private const int ActionType = (int)SecurityEnums.SystemObjectTypes.IAction;

        private readonly LocalServerFixture _Server;

        public UsersAndRolesTests(LocalServerFixture server)
        {
            _Server = server;
        }

        [Fact]
        public void NewUserWithRolesIsListedThenUpdated()
        {
            object session = _Server.Login();
            int roleId = SecurityTestData.CreateRole(_Server, SecurityTestData.NewName("role"), new ArrayList(), new ArrayList(), new ArrayList());
            string username = SecurityTestData.NewName("user");

            object id = SecurityTestData.CreateUser(_Server, username, false, roleId);

            SystemUsersDTO listed = new SecurityFacade().GetSystemUserList(session).Cast<SystemUsersDTO>().Single(u => u.Username == username);
            Assert.Equal(id, listed.Id);
            Assert.DoesNotContain(new SecurityFacade().GetSystemUserList(session, new ArrayList { id }).Cast<SystemUsersDTO>(), u => u.Username == username);
            Assert.Equal(username, ((SystemUsersDTO)Assert.Single(new SecurityFacade().GetSystemUsersInRolesList(session, roleId))).Username);
            Assert.Contains(new SecurityFacade().GetSystemUsersInRolesList(session).Cast<SystemUsersDTO>(), u => u.Username == username);

            // The user form sends no password and no roles on update: the roles stay as they are.
            new SecurityFacade().SaveOrUpdateSystemUser(session, id, username, null, "Changed", "Name", "changed@localhost", 0, true, null);

            listed = new SecurityFacade().GetSystemUserList(session).Cast<SystemUsersDTO>().Single(u => u.Username == username);
            Assert.Equal("Changed", listed.FirstName);
            Assert.True(listed.IsSuperuser);
            Assert.Single(new SecurityFacade().GetSystemUsersInRolesList(session, roleId));

            // Roles sent on update replace the user's roles.
            int otherRoleId = SecurityTestData.CreateRole(_Server, SecurityTestData.NewName("role"), new ArrayList(), new ArrayList(), new ArrayList());
            new SecurityFacade().SaveOrUpdateSystemUser(session, id, username, null, "Changed", "Name", "changed@localhost", 0, true, new List<int> { otherRoleId });

            Assert.Empty(new SecurityFacade().GetSystemUsersInRolesList(session, roleId));
            Assert.Single(new SecurityFacade().GetSystemUsersInRolesList(session, otherRoleId));
        }

        [Fact]
        public void RoleIsSavedWithUsersAndPermissionsThenRebuiltOnUpdate()
        {
            object session = _Server.Login();
            object userId = SecurityTestData.CreateUser(_Server, SecurityTestData.NewName("member"), false);
            int tasks = SecurityTestData.SystemObjectId(TasksObject);
            string name = SecurityTestData.NewName("role");

            int roleId = SecurityTestData.CreateRole(_Server, name, new ArrayList { userId },
                new ArrayList { new GenericBaseEntityPermissionsDTO(tasks, TasksObject, true, false, true, false, "Tasks") }, new ArrayList());

            Assert.Contains(new SecurityFacade().GetSystemRolesList(session).Cast<SystemRolesDTO>(), r => r.Name == name && r.Id.Equals(roleId));
            Assert.Equal(new[] { (int)SecurityEnums.SystemOperations.Read, (int)SecurityEnums.SystemOperations.Create },
                Operations(session, roleId));
            Assert.Single(new SecurityFacade().GetSystemUsersInRolesList(session, roleId));

            new SecurityFacade().SaveOrUpdateSystemRole(session, roleId, name + "x", new ArrayList(),
                new ArrayList { new GenericBaseEntityPermissionsDTO(tasks, TasksObject, false, true, false, true, "Tasks") },
                new ArrayList(), new ArrayList(), new ArrayList());

            Assert.Contains(new SecurityFacade().GetSystemRolesList(session).Cast<SystemRolesDTO>(), r => r.Name == name + "x");
            Assert.Equal(new[] { (int)SecurityEnums.SystemOperations.Write, (int)SecurityEnums.SystemOperations.Delete },
                Operations(session, roleId));
            Assert.Empty(new SecurityFacade().GetSystemUsersInRolesList(session, roleId));
        }

        [Fact]
        public void MenuPermissionListGivesTheSuperuserEveryActionAndOthersWhatTheirRolesAllow()
        {
            string shown = SecurityTestData.NewName("Test.Actions.Shown") + ", Test";
            string hidden = SecurityTestData.NewName("Test.Actions.Hidden") + ", Test";
            object adminSession = _Server.Login();

            new SecurityFacade().AddNewSystemObjects(adminSession, true, new ArrayList { shown, hidden }, ActionType);
            new SecurityFacade().AddNewSystemObjects(adminSession, true, new ArrayList { shown }, ActionType);

            Assert.Equal(1L, SecurityTestData.Scalar("SELECT COUNT(*) FROM SYSTEM_OBJECTS WHERE Name = @p0", shown));
            string username = SecurityTestData.NewName("menu");
            object userId = SecurityTestData.CreateUser(_Server, username, false);
            SecurityTestData.CreateRole(_Server, SecurityTestData.NewName("menu"), new ArrayList { userId }, new ArrayList(),
                new ArrayList { new ActionPermissionsDTO(SecurityTestData.SystemObjectId(shown), shown, false, true, false, true, "Shown") });

            Dictionary<string, ActionPermissionsDTO> all = new SecurityFacade().GetCurrentUserActionPermissionList(adminSession, ActionType);
            Dictionary<string, ActionPermissionsDTO> allowed = new SecurityFacade().GetCurrentUserActionPermissionList(SecurityTestData.Login(_Server, username), ActionType);

            Assert.True(all[shown].OperationTypeVisibleInMenu && all[shown].OperationTypeEnabledInMenu);
            Assert.True(all.ContainsKey(hidden));
            ActionPermissionsDTO permission = Assert.Single(allowed.Values);
            Assert.Equal(shown, permission.SystemObjectName);
            Assert.True(permission.OperationTypeVisibleInMenu && permission.OperationTypeVisibleInNavigation);
            Assert.False(permission.OperationTypeEnabledInMenu || permission.OperationTypeEnabledInNavigation);
        }

        [Fact]
        public void ApplicationObjectsAreKeptInMemory()
        {
            string name = SecurityTestData.NewName("Test.Actions.App") + ", Test";

            new SecurityFacade().AddNewApplicationObjects(_Server.Login(), true, new ArrayList { name }, ActionType);

            Assert.Equal(name, ((SystemObjectsEntity)NcServerApplication.ApplicationObjects[name]).Name);
            Assert.Null(SecurityTestData.Scalar("SELECT Id FROM SYSTEM_OBJECTS WHERE Name = @p0", name));
        }

        private static int[] Operations(object session, int roleId)
        {
            return new SecurityFacade().GetSystemPermissionsList(session, roleId).Cast<SystemPermissionsEntity>()
                .Select(p => p.OperationType).OrderBy(o => o).ToArray();
        }
    }
}
