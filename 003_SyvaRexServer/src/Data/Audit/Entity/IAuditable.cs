namespace SyvaRex.Server.Data.Audit.Entity
{
    /// <summary>
    /// Marker of an entity whose inserts, updates and deletes are written to the audit trail
    /// (EntityAuditsEntity) when auditing is enabled.
    /// </summary>
    public interface IAuditable
    {
    }
}
