/*
 * Creates request contexts, either without credentials or for a given username and password.
 */
namespace SyvaRex.Server.Data.Core.Request
{
    /// <summary>
    /// IRequestContextFactory interface
    /// </summary>
    public interface IRequestContextFactory
    {
        IRequestContext CreateRequestContext();
        
        IRequestContext CreateRequestContext(string username, string password);
    }
}
