using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Security
{
    /// <summary>
    /// The permission checks of the secure request handler (ISecure commands, SecurityManager):
    /// what the roles of a user do not allow on an object is refused, a superuser passes.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class PermissionTests
    {
        private const string PermissionsObject = "SyvaRex.Server.Data.Security.Entity.SystemPermissionsEntity, SyvaRex.Server";
        private const string RolesObject = "SyvaRex.Server.Data.Security.Entity.SystemRolesEntity, SyvaRex.Server";

        private readonly LocalServerFixture _Server;

        public PermissionTests(LocalServerFixture server)
        {
            _Server = server;
        }

        [Fact]
        public void OperationsTheRolesDoNotAllowAreRefusedAndTheSuperuserPasses()
        {
            string username = SecurityTestData.NewName("reader");
            object userId = SecurityTestData.CreateUser(_Server, username, false);
            int roleId = SecurityTestData.CreateRole(_Server, SecurityTestData.NewName("readers"), new ArrayList { userId },
                new ArrayList
                {
                    new GenericBaseEntityPermissionsDTO(SecurityTestData.SystemObjectId(PermissionsObject), PermissionsObject, true, false, false, false, "Permissions"),
                    new GenericBaseEntityPermissionsDTO(SecurityTestData.SystemObjectId(RolesObject), RolesObject, false, false, true, false, "Roles")
                },
                new ArrayList());
            object session = SecurityTestData.Login(_Server, username);
            object adminSession = _Server.Login();

            // Read on the permissions is allowed by the role, read on the roles and create of a user are not.
            Assert.NotEmpty(new SecurityFacade().GetSystemPermissionsList(session, roleId));
            Assert.Throws<ReadPermissionException>(() => new CoreFacade().Read(session, true, typeof(SystemRolesEntity), roleId));
            Assert.Throws<CreatePermissionException>(() => new SecurityFacade().SaveOrUpdateSystemUser(session, null,
                SecurityTestData.NewName("x"), _Server.Encrypt("x"), "X", "X", "x@localhost", 0, false, new List<int>()));
            Assert.Throws<DeletePermissionException>(() => new CoreFacade().DeleteEntityById(session, true, typeof(SystemRolesEntity), roleId));

            Assert.NotNull(new CoreFacade().Read(adminSession, true, typeof(SystemRolesEntity), roleId));

            // Without the role nothing is readable any more.
            new SecurityFacade().SaveOrUpdateSystemRole(adminSession, roleId, "nobody", new ArrayList(), new ArrayList(),
                new ArrayList(), new ArrayList(), new ArrayList());
            Assert.Throws<ReadPermissionException>(() => new SecurityFacade().GetSystemPermissionsList(session, roleId));
            Assert.Empty(new SecurityFacade().GetSystemPermissionsList(adminSession, roleId));
        }
    }
}
