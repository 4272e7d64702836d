namespace SyvaRex.Server.Data.Core.Request
{
    /// <summary>
    /// IServiceProcessor interface
    /// </summary>
    public interface IServiceProcessor
    {
        /// <summary>
        /// Takes no arguments and returns nothing, so a processor carries its own input and keeps
        /// its own results.
        /// </summary>
        void Process();
    }
}
