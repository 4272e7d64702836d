/*
 * Wraps one role save-or-update call as a command. The constructor stores the role id, name, user
 * ids and four permission lists, and registers which permission checks and lock the base class
 * must apply. Process later passes all of them unchanged to SecurityDao.SaveOrUpdateSystemRole and
 * keeps the returned role id for Result. A null id means a new role and asks for a create check on
 * SystemRolesEntity; a non-null id asks for a write check and registers lock data on that role
 * instance.
 */
using System;
using System.Collections;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Security.Dao;

namespace SyvaRex.Server.Services.Security.Commands
{
	/// <summary>
	/// Save or update system role.
	/// </summary>
	[Serializable]
    public class SaveOrUpdateSystemRoleService : ALockableSecure, IServiceProcessor
	{
        /// <summary>
        /// Stays null until Process runs, so reading Result before Process gives null.
        /// </summary>
        private object _Result;
        private readonly object _IdSystemRole;
        private readonly string _Name;
        private readonly IList _SystemUserIds;
        private readonly IList _GenericBaseEntityPermissionDTOList;
        private readonly IList _ExecutableObjectPermissionsDTOList;
        private readonly IList _ActionPermissionsDTOList;
        private readonly IList _WebActionPermissionsDTOList;

		/// <summary>
		/// Constructor.
		/// </summary>
        public SaveOrUpdateSystemRoleService(
            object idSystemRole,
            String name,
            IList systemUserIds,
            IList genericBaseEntityPermissionDTOList, 
            IList executableObjectPermissionsDTOList,
            IList actionPermissionsDTOList,
            IList webActionPermissionsDTOList
           )
		{
            this._IdSystemRole = idSystemRole;
            this._Name = name;
            this._SystemUserIds = systemUserIds;
            this._GenericBaseEntityPermissionDTOList = genericBaseEntityPermissionDTOList;
            this._ExecutableObjectPermissionsDTOList = executableObjectPermissionsDTOList;
            this._ActionPermissionsDTOList = actionPermissionsDTOList;
            this._WebActionPermissionsDTOList = webActionPermissionsDTOList;
            Type systemRoleEntityType = typeof(SystemRolesEntity);
            // The null test matches the one in SecurityDao.SaveOrUpdateSystemRole, so the
            // permission checked here is always for the branch the DAO will take.
            if (idSystemRole == null)
            {
                this.AddCreatePermissionToCheck(systemRoleEntityType);
            }
            else
            {
                this.AddWritePermissionToCheck(systemRoleEntityType);
                // Only an existing role gets lock data, because a new role has no id to lock on
                // yet.
                AddLockData(systemRoleEntityType, idSystemRole);
            }
        }

		/// <summary>
		/// Process.
		/// </summary>
		public override void Process()
		{
            this._Result = SecurityDao.GetInstance().SaveOrUpdateSystemRole(_IdSystemRole, _Name, _SystemUserIds, _GenericBaseEntityPermissionDTOList, _ExecutableObjectPermissionsDTOList, _ActionPermissionsDTOList, _WebActionPermissionsDTOList);
		}

		/// <summary>
		/// Result after precessing.
		/// </summary> 
		public object Result
		{
			get
			{
				return this._Result;
			}
		}
	}
}
