namespace SyvaRex.Client.Common.Presentation.Context {
    /// <summary>
    /// Pairs a lock type code with a description.
    /// </summary>
    public class SystemObjectsContextData {

        /// <summary>
        /// Class constructor for SystemObjectsContextData.
        /// </summary>
        public SystemObjectsContextData(int lockType, string description) {
            LockType = lockType;
            Description = description;
        }

        /// <summary>
        /// Gets or sets the LockType.
        /// </summary>
        public int LockType { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description { get; set; }
    }
}
