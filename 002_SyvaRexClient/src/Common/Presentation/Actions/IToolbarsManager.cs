/*
 * Refreshes toolbar visibility and switches the toolbars' enabled state on or off.
 */
namespace SyvaRex.Client.Common.Presentation.Actions
{
    public interface IToolbarsManager
    {
        void UpdateVisibility();
        void UpdateEnability(bool enable);
    }
}
