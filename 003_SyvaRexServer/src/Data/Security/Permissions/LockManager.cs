#region Using Directives

using System;
using System.Collections;
using log4net;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Settings;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services.Security.Dao;

#endregion

namespace SyvaRex.Server.Data.Security.Permissions
{
    /// <summary>
    /// Manager of centralized locking mechanism.
    /// </summary>
    public class LockManager
    {
        #region Fields

        #region Private and protected

        private static readonly ILog _Log = LogManager.GetLogger(typeof (LockManager));

        private static readonly bool _LockingEnabled;
        private static readonly TimeSpan _LockTimeout;

        private static readonly LockManager _Instance = new LockManager();

        #endregion

        #endregion

        #region Constructors

        static LockManager()
        {
            // Settings are read once when the type is first touched, so changing the timeout or
            // the enabled flag needs a process restart to take effect.
            int lockTimeoutMinutes = ((ApplicationSettings) NcServerApplication.Settings(typeof (ApplicationSettings))).Security.
                LockTimeoutMinutes;

            // A timeout of zero turns locking off regardless of the LockingEnabled setting, and
            // _LockTimeout is then left at TimeSpan.Zero.
            if (lockTimeoutMinutes == 0)
            {
                _LockingEnabled = false;
                return;
            }

            _LockingEnabled = ((ApplicationSettings) NcServerApplication.Settings(typeof (ApplicationSettings))).Security.LockingEnabled;

            // Minutes only; for example 15 gives a window of 00:15:00 after LockBegin during which
            // another user's exclusive lock still blocks.
            _LockTimeout = new TimeSpan(0, lockTimeoutMinutes, 0);
        }

        private LockManager()
        {
        }

        #endregion

        #region Public methods

        public static LockManager GetInstance
        {
            get { return _Instance; }
        }

        /// <summary>
        /// Checks the existing lock. If lock exists and if it's type is Exclusive, operation should wait until the lock is released
        /// (or until the timeount runs out), and if type is Shared, different operations should be allowed
        /// (bat this operation is not allowed, since the operation is performed on the object that is opened by the other operation).
        /// </summary>
        /// <param name="systemObjectName">Name of the system object.</param>
        /// <returns>Lock type for the current operation</returns>
        public int CheckLock(string systemObjectName, object idObjectInstance, int operationType)
        {
            if (!_LockingEnabled)
            {
                return (int) LockTypeEnum.NoLock;
            }

            AXServerFactory axServerFactory = AXServerFactory.GetInstance();
            // When no AXServerFactory instance exists the shared SecurityDao singleton is used;
            // every DAO call in this class follows the same fallback.
            int lockType = (axServerFactory == null)
                                ? SecurityDao.GetInstance().GetSystemObjectLockType(systemObjectName)
                                : axServerFactory.CreateSecurityDao().GetSystemObjectLockType(systemObjectName);

            if (lockType == (int) LockTypeEnum.NoLock)
            {
                return lockType;
            }

            // Optimization for lock type "Shared" and operation "Get" or "Cancel" (performed from finally block).
            if (lockType == (int) LockTypeEnum.Shared)
            {
                // Operation types 0 and 3 skip the per-user lock queries entirely under a shared
                // lock, saving two database reads.
                if (operationType.Equals(OperationTypeConstants.Begin) || operationType.Equals(3))
                {
                    return lockType;
                }
            }

            try
            {
                IList otherUsersLocksIlist = (axServerFactory == null)
                                                 ? SecurityDao.GetInstance().GetSystemObjectLocksByOther(systemObjectName, idObjectInstance)
                                                 : axServerFactory.CreateSecurityDao().GetSystemObjectLocksByOther(
                                                       systemObjectName, idObjectInstance);
                IList currentUserLocksIlist = (axServerFactory == null)
                                                  ? SecurityDao.GetInstance().GetSystemObjectLocksByCurrentUser(systemObjectName, idObjectInstance)
                                                  : axServerFactory.CreateSecurityDao().
                                                        GetSystemObjectLocksByCurrentUser(systemObjectName,
                                                                                          idObjectInstance);

                // End operation is allowed if exists lock only for current user
                if (lockType == (int) LockTypeEnum.Exclusive)
                {
                    if (otherUsersLocksIlist.Count > 0)
                    {
                        foreach (SystemObjectLocksEntity otherUserLock in otherUsersLocksIlist)
                        {
                            // Only locks newer than now minus the timeout block; older locks of
                            // other users are treated as expired and ignored without being deleted
                            // here.
                            if (otherUserLock.LockBegin.CompareTo(DateTime.Now.Subtract(_LockTimeout)) >= 0)
                            {
                                throw new SystemObjectLockedException(otherUserLock.SystemUser.Username + " [" + systemObjectName + ", id=" + idObjectInstance + "]");
                            }
                        }
                    }

                    // For End, the current user must still hold a lock; if none remains, the claim
                    // was taken over or released in the meantime.
                    if (operationType == OperationTypeConstants.End && currentUserLocksIlist.Count == 0)
                    {
                        throw new ObjectLockClameOvertakenException("Object lock clame overtaken.");
                    }
                }
                else if (lockType == (int) LockTypeEnum.Shared)
                {
                    // End operation is allowed if exists lock for all
                    if (currentUserLocksIlist.Count == 0)
                    {
                        throw new ObjectLockClameOvertakenException("Object lock clame overtaken.");
                    }
                }
                else
                {
                    // Any lock type other than NoLock, Shared or Exclusive is rejected.
                    throw new InvalidLockTypeException();
                }
            }
            catch (Exception exc)
            {
                // Log this exception, because of complex exception hierarchy etc.
                _Log.Error(exc);
                // Rethrown unchanged after logging, so callers still see the specific lock
                // exception type.
                throw;
            }

            return lockType;
        }

        /// <summary>
        /// Registers the lock.
        /// </summary>
        /// <param name="systemObjectName">Name of the system object.</param>
        /// <param name="idObjectInstance">Id of the object instance for which the lock is registered.</param>
        public void LockObject(string systemObjectName, object idObjectInstance)
        {
            if (!_LockingEnabled)
            {
                return;
            }

            // Begin runs the full check first, so an unexpired exclusive lock of another user
            // throws here and no lock is registered.
            int lockType = CheckLock(systemObjectName, idObjectInstance, OperationTypeConstants.Begin);

            // NoLock
            if (lockType == (int) LockTypeEnum.NoLock)
            {
                return;
            }

            AXServerFactory axServerFactory = AXServerFactory.GetInstance();
            if (axServerFactory == null)
            {
                SecurityDao.GetInstance().RegisterLock(systemObjectName, idObjectInstance);
                return;
            }

            axServerFactory.CreateSecurityDao().RegisterLock(systemObjectName, idObjectInstance);
        }

        /// <summary>
        /// Deletes the related locks, but only for current user
        /// </summary>
        /// <param name="systemObjectName">Name of the system object assembly qualified class name.</param>
        /// <param name="idObjectInstance">Id of the object instance for which the lock is registered.</param>
        /// <param name="otherUsers">if set to <c>true</c> [release locks for other users].</param>
        public void ReleaseLocks(string systemObjectName, object idObjectInstance, bool otherUsers)
        {
            if (!_LockingEnabled)
            {
                return;
            }

            AXServerFactory axServerFactory = AXServerFactory.GetInstance();
            if (axServerFactory == null)
            {
                SecurityDao.GetInstance().ReleaseLocks(systemObjectName, idObjectInstance, otherUsers);
                return;
            }

            axServerFactory.CreateSecurityDao().ReleaseLocks(systemObjectName, idObjectInstance, otherUsers);
        }

        public void ReleaseLocks(IGenericBaseEntity systemObject, bool otherUsers)
        {
            // The lock key is the class plus assembly name, which must match the name used when
            // the lock was registered or nothing is released.
            string className = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(systemObject.GetType());

            object instanceId = systemObject.Id;

            ReleaseLocks(className, instanceId, otherUsers);
        }

        #endregion
    }
}
