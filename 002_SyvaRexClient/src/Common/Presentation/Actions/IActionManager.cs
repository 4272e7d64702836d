/*
 * One-member contract asking an implementer to refresh visibility.
 */
namespace SyvaRex.Client.Common.Presentation.Actions
{
    public interface IActionManager
    {
        void UpdateVisibility();
    }
}
