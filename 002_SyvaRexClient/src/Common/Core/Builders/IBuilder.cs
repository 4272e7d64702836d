namespace SyvaRex.Client.Common.Core.Builders
{
    /// <summary>
    /// Something that builds its part of the user interface in one go.
    /// </summary>
    public interface IBuilder
    {
        void Build();
    }
}
