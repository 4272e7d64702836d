namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
    /// Core entity interface
    /// </summary>
    public interface IGenericBaseEntity
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        object Id
        {
            // Id is object so that entities with any key type, including composed keys, share this
            // contract.
            get;
            set;
        }
    }
}
