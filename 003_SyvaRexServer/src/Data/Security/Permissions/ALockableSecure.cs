/*
 * Adds object locking to ASecure: subclasses register lock entries with AddLockData, and
 * LockObject, CheckLocks and ReleaseLocks each walk that same list in insertion order and pass
 * every qualifying entry to the LockManager singleton. Entries are only added, never removed,
 * here.
 */
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.SystemData.DTO;
using System;
using System.Collections;


namespace SyvaRex.Server.Data.Security.Permissions
{
    public abstract class ALockableSecure : ASecure
    {
        private readonly IList _LockData = new ArrayList();

        protected void AddLockData(Type type, object idObjectInstance)
        {
            // Each entry names the type by class plus assembly name, keeps the id as given,
            // including null, and passes true as its third value.
            _LockData.Add(new LockDTO(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(type), idObjectInstance, true));
        }

        public void LockObject()
        {
            foreach (LockDTO lockData in GetLockData())
            {
                LockManager.GetInstance.LockObject(lockData.SystemObjectName, lockData.IdObjectInstance);
            }
        }

        public void CheckLocks(int operationType)
        {
            foreach (LockDTO lockData in GetLockData())
            {
                if (lockData.IdObjectInstance != null)
                    LockManager.GetInstance.CheckLock(lockData.SystemObjectName,
                                                      lockData.IdObjectInstance, operationType);
            }
        }

        /// <summary>
        /// The empty-string test compares the id object itself, so a non-string id such as an int
        /// is always released.
        /// </summary>
        public void ReleaseLocks()
        {
            foreach (LockDTO lockData in GetLockData())
            {
                // Entries whose id is null or the empty string are not released.
                if (lockData.IdObjectInstance != null && !lockData.IdObjectInstance.Equals(string.Empty))
                {
                    LockManager.GetInstance.ReleaseLocks(lockData.SystemObjectName,
                                                         lockData.IdObjectInstance,
                                                         lockData.AllUsers);
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public IList GetLockData()
        {
            return _LockData;
        }
    }
}
