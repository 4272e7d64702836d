namespace SyvaRex.Client.Common.Core.Builders
{
    /// <summary>
    /// Creates the builders of one UI suite.
    /// </summary>
    public interface IBuildersFactory
    {
        ITreeBuilder CreateTreeBuilder();
    }
}
