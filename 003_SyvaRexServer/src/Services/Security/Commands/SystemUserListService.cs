using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.SystemData;
using SyvaRex.Server.Services.Security.Dao;

namespace SyvaRex.Server.Services.Security.Commands
{
	/// <summary>
	/// Download infos of all system users.
	/// </summary>
	public class SystemUserListService : ASecure, IServiceProcessor
	{
		/// <summary>
		/// Null until Process has run.
		/// </summary>
		private IList _Result;
		private readonly IList _ExcludedSystemUserIds;//the list of system users that shouldn't be in the result list 

		/// <summary>
		/// Constructor
		/// </summary>
		public SystemUserListService()
		{
            // The excluded list stays null here, which makes Process return every system user.
            AddCorrespondingEntityReadPermissionToCheck(typeof(SystemUsersDTO));
		}


        /// <summary>
        /// Constructor
        /// <param name="excludedSystemUserIds">
        /// The list of ID's that we want to exclude from result list
        /// </param>
        /// </summary>
        public SystemUserListService(IList excludedSystemUserIds)
        {
            // Same read check as the parameterless constructor; only the query chosen in Process
            // differs.
            AddCorrespondingEntityReadPermissionToCheck(typeof(SystemUsersDTO));
            this._ExcludedSystemUserIds = excludedSystemUserIds;
        }

		/// <summary>
		/// Process.
		/// </summary>
        public override void Process()
        {
            // Only null selects the unfiltered query. An empty but non-null list still goes
            // through the exclusion query.
            if (_ExcludedSystemUserIds == null)
            {
                this._Result = SecurityDao.GetInstance().GetSystemUserList();
            }
            else
            {
                this._Result = SecurityDao.GetInstance().GetSystemUserList(_ExcludedSystemUserIds);
            }
        }

		/// <summary>
		/// Result after precessing.
		/// </summary> 
		public IList Result
		{
			get
			{
				return this._Result;
			}
		}
	}
}
