/*
 * Lists system permissions after a read check on SystemPermissionsEntity, which the constructor
 * registers. Process passes the isSystemRole argument, kept as an untyped object, to
 * SecurityDao.GetSystemPermissionsList. Result holds the returned list and is null before Process
 * runs.
 */
using SyvaRex.Server.Data.Core.Request;
using System.Collections.Generic;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.Security.Entity;
using System.Collections;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Services.Security.Dao;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class SystemPermissionsListService : ASecure, ISecure,ISecureLockProcessor, IServiceProcessor
    {       
        private readonly object _IsSystemRole;
        private IList _Result;
        
        public SystemPermissionsListService(object isSystemRole)
        {
            this.AddReadPermissionToCheck(typeof(SystemPermissionsEntity));
            this._IsSystemRole = isSystemRole;
        }

        public override void Process()
        {
            // The value is passed untouched, so its meaning and any null handling are left to the
            // DAO.
            _Result = SecurityDao.GetInstance().GetSystemPermissionsList(this._IsSystemRole);            
        }

        public IList Result
        {
            get
            {
                return _Result;
            }
        }
    }
}
