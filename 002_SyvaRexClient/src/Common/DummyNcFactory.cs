/*
 * Concrete ANcFactory that adds nothing, so the base defaults apply unchanged.
 */
namespace SyvaRex.Client.Common
{
    public class DummyNcFactory : ANcFactory
    {
        public DummyNcFactory() { }
    }
}
