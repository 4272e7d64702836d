/*
 * Carries a lock request as an object name, the id of the object instance and an all-users flag,
 * all fixed at construction and exposed read-only.
 */
using System;

namespace SyvaRex.Server.Data.SystemData.DTO
{
    public class LockDTO
    {
        private readonly String _SystemObjectName;
        private readonly bool _AllUsers;

        /// <summary>
        /// Leaves AllUsers false; the three-argument constructor chains here and then sets the
        /// flag.
        /// </summary>
        public LockDTO(String systemObjectName, object idObjectInstance)
        {
            this._SystemObjectName = systemObjectName;
            // The id is stored as given, with no type check, so any key type or null passes
            // through.
            this._IdObjectInstance = idObjectInstance;
        }

        public LockDTO(String systemObjectName, object idObjectInstance, bool allUsers)
            : this(systemObjectName, idObjectInstance)
        {
            this._AllUsers = allUsers;
        }

        public String SystemObjectName
        {
            get { return _SystemObjectName; }
        }

        private readonly object _IdObjectInstance = "";

        public object IdObjectInstance
        {
            get { return _IdObjectInstance; }
        }

        public bool AllUsers
        {
            get { return _AllUsers; }
        }

    }
}
