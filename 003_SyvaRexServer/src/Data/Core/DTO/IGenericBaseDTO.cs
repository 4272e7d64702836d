namespace SyvaRex.Server.Data.Core.DTO
{
    /// <summary>
    /// Minimal contract: any object exposing a settable Id.
    /// </summary>
    public interface IGenericBaseDTO
    {
        object Id { get; set; }
    }
}
