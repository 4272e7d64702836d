/*
 * Command that loads the list of system roles from SecurityDao into ResultList when Process runs.
 */
using System.Collections;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class SystemRolesListService : ASecure, IServiceProcessor
    {
        protected IList _ResultList;

        public SystemRolesListService()
        {
            // Registered in the constructor, so the read permission on SystemRolesDTO is attached
            // to every instance before Process can be called.
            AddCorrespondingEntityReadPermissionToCheck(typeof(SystemRolesDTO));
        }

        public override void Process()
        {
            this._ResultList = SecurityDao.GetInstance().GetSystemRoleList();
        }

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public IList ResultList
        {
            get { return this._ResultList; }
        }
    }
}
