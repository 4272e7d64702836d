/*
 * One-member contract: implementers do all their work in Generate.
 */
namespace SyvaRex.Client.Common.Core.Generators
{
    public interface IGenerator
    {
        void Generate();
    }
}
