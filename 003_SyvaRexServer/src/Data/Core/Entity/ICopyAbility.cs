namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
    /// ICopyAbility entity interface
    /// </summary>
    public interface ICopyAbility
    {
        /// <summary>
        /// Takes the base entity type, so implementers must check or cast the parent's concrete
        /// type themselves.
        /// </summary>
        void CopyFrom(GenericBaseEntity parent);
    }
}
