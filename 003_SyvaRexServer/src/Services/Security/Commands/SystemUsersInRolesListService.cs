/*
 * Service command that lists users-in-roles records, either all of them or those of one role. Both
 * constructors register a read permission check on SystemUsersInRolesEntity with the ASecure base.
 * Process fills ResultList from SecurityDao.
 */
using System.Collections;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Permissions;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class SystemUsersInRolesListService : ASecure, IServiceProcessor
    {
        #region Members

        ///<summary>
        ///</summary>
        protected readonly object _IdSystemRole;

        #endregion

        public SystemUsersInRolesListService()
        {
            AddReadPermissionToCheck(typeof(SystemUsersInRolesEntity));            
        }

        public SystemUsersInRolesListService(object idSystemRole)
        {                        
            AddReadPermissionToCheck(typeof(SystemUsersInRolesEntity));
            _IdSystemRole = idSystemRole;
        }

        public override void Process()
        {
            // A null role id, as the parameterless constructor leaves it, selects the whole list.
            // ResultList is null until Process runs.
            if(_IdSystemRole == null)
                _ResultList = SecurityDao.GetInstance().GetSystemUserInRoleList();
            else
                _ResultList = SecurityDao.GetInstance().GetSystemUserInRoleList(_IdSystemRole);

        }
        protected IList _ResultList;

        ///<summary>
        ///</summary>
        public IList ResultList
        {
            get { return _ResultList; }
        }

    }

}
