namespace SyvaRex.Server.Data.Security.Enum
{
    /// <summary>
    /// Base enum class for SecurityEnums
    /// </summary>
    public class SecurityEnums
    {
        /// <summary>
        /// Enum type for authentication types
        /// </summary>
        public enum AuthenticationTypes
        {            
            /// <summary>
            /// The stored value is the enum ordinal, so the members must not be reordered.
            /// </summary>
            Application,
            Windows
        }
        
        /// <summary>
        /// Enum type for lock types of object
        /// </summary>
        public enum SystemLockTypes
        {
            /// <summary>
            /// None is 0, the default for new system objects.
            /// </summary>
            None,
            Optimistic,
            Pessimistic            
        }
        
        /// <summary>
        /// Enum type for system objects
        /// </summary>
        public enum SystemObjectTypes
        {
            /// <summary>
            /// Codes 0 to 3 are stored in the database, so new members must be added before Unknown
            /// or given explicit values.
            /// </summary>
            IGenericBaseEntity,
            IExecutableObject,
            IAction,
            IWebAction,
            /// <summary>
            /// Fixed at 99 so that later members can be added without shifting its stored value.
            /// </summary>
            Unknown = 99
        }
        
        /// <summary>
        /// Enum type for system operations
        /// </summary>
        public enum SystemOperations
        {
            /// <summary>
            /// The order matches the operation flags on the permission DTOs.
            /// </summary>
            Read,
            Write,
            Create,
            Delete,
            Execute,
            VisibleInMenu,
            EnabledInMenu,
            VisibleInNavigation,
            EnabledInNavigation
        }   
    }
}
