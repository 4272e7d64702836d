namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
    /// ISoftDeleteable entity interface
    /// </summary>
    public interface ISoftDeleteable
    {
        /// <summary>
        /// The deletion state is exposed as a settable flag on the entity itself.
        /// </summary>
        bool IsDeleted { set; get; }
    }
}
