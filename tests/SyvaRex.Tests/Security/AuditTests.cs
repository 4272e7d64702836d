using System;
using System.Collections;
using System.Linq;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Security
{
    /// <summary>
    /// The audit trail (EnableAuditing=true in App.config): saving, changing and deleting an
    /// IAuditable entity (role, user, saved filter) writes ENTITY_AUDITS rows; a soft-deletable one is only marked deleted.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class AuditTests
    {
        private const string RolesObject = "SyvaRex.Server.Data.Security.Entity.SystemRolesEntity, SyvaRex.Server";
        private const string FiltersObject = "SyvaRex.Server.Data.Core.Entity.EntityFiltersEntity, SyvaRex.Server";
        private const string TasksObject = "Af.Server.Data.Af.Entity.TasksEntity, Af.Server";
        private const string UsersObject = "SyvaRex.Server.Data.Security.Entity.SystemUsersEntity, SyvaRex.Server";

        private readonly LocalServerFixture _Server;

        public AuditTests(LocalServerFixture server)
        {
            _Server = server;
        }

        [Fact]
        public void SavingChangingAndDeletingARoleIsAudited()
        {
            object session = _Server.Login();
            string name = SecurityTestData.NewName("audited");
            int roleId = SecurityTestData.CreateRole(_Server, name, new ArrayList(), new ArrayList(), new ArrayList());

            new SecurityFacade().SaveOrUpdateSystemRole(session, roleId, name + "x", new ArrayList(), new ArrayList(),
                new ArrayList(), new ArrayList(), new ArrayList());
            new CoreFacade().DeleteEntityById(session, true, typeof(SystemRolesEntity), roleId);

            Assert.Equal("Insert,Update,Delete", AuditTypes(RolesObject, roleId));
            Assert.Equal(LocalServerFixture.AdminUsername,
                SecurityTestData.Scalar("SELECT MIN(Username) FROM ENTITY_AUDITS WHERE SystemObjectName = @p0 AND IdObjectInstance = @p1", RolesObject, roleId.ToString()));
            Assert.Null(SecurityTestData.Scalar("SELECT Id FROM SYSTEM_ROLES WHERE Id = @p0", roleId));
        }

        [Fact]
        public void DeletedUserIsOnlyMarkedDeleted()
        {
            object session = _Server.Login();
            string username = SecurityTestData.NewName("gone");
            object id = SecurityTestData.CreateUser(_Server, username, false);

            new CoreFacade().DeleteEntityById(session, true, typeof(SystemUsersEntity), id);

            Assert.Equal(true, SecurityTestData.Scalar("SELECT IsDeleted FROM SYSTEM_USERS WHERE Id = @p0", id));
            Assert.Equal("Insert,Delete", AuditTypes(UsersObject, id));
            Assert.DoesNotContain(new SecurityFacade().GetSystemUserList(session).Cast<SystemUsersDTO>(), u => u.Username == username);
        }

        [Fact]
        public void SavedFilterIsAudited()
        {
            string name = SecurityTestData.NewName("filter");
            var filter = new EntityFiltersEntity { Name = name, Description = "Audited filter", FilterDefinition = "<filter />" };

            new CoreFacade().AddFilter(_Server.Login(), true, filter, TasksObject);

            object id = SecurityTestData.Scalar("SELECT Id FROM ENTITY_FILTERS WHERE Name = @p0", name);
            Assert.Equal("Insert", AuditTypes(FiltersObject, id));
        }

        /// <summary>The audit types written for the object, in the order they were written.</summary>
        private static string AuditTypes(string systemObjectName, object id)
        {
            return (string)SecurityTestData.Scalar("SELECT GROUP_CONCAT(AuditType ORDER BY Id) FROM ENTITY_AUDITS WHERE SystemObjectName = @p0 AND IdObjectInstance = @p1",
                systemObjectName, id.ToString());
        }
    }
}
