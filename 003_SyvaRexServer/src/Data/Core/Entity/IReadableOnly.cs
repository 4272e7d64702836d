namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
    /// IReadableOnly entity interface
    /// </summary>
    public interface IReadableOnly
    {
        /// <summary>
        /// Settable, so the read-only state can change at run time rather than being fixed per
        /// type.
        /// </summary>
        bool IsReadOnly { set; get; }
    }
}
