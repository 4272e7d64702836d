using System.Collections.Generic;

namespace SyvaRex.Client.Common.Presentation.Actions
{
    /// <summary>
    /// The toolbars ("mainMenu", "CrudToolbar", ...) one module form uses. The bars themselves
    /// belong to the main form and are registered once as listeners keyed by their names.
    /// </summary>
    public class ToolbarsManager : IToolbarsManager
    {
        private static readonly IList<ANcToolbarItemActionListener> _Bars = new List<ANcToolbarItemActionListener>();

        private readonly IList<string> _SupportedBars = new List<string>();

        /// <summary>
        /// Adds a toolbar of the main form; its Key is the bar's name.
        /// </summary>
        public static void RegisterBar(ANcToolbarItemActionListener bar)
        {
            if (!_Bars.Contains(bar))
            {
                _Bars.Add(bar);
            }
        }

        public void AddSupportedBar(string barName)
        {
            if (!_SupportedBars.Contains(barName))
            {
                _SupportedBars.Add(barName);
            }
        }

        private bool IsSupported(ANcToolbarItemActionListener bar)
        {
            return bar.Key != null && _SupportedBars.Contains(bar.Key.ToString());
        }

        /// <summary>
        /// Shows the bars this module uses and hides the others.
        /// </summary>
        public void UpdateVisibility()
        {
            foreach (ANcToolbarItemActionListener bar in _Bars)
            {
                bar.Visible = IsSupported(bar);
            }
        }

        /// <summary>
        /// Enables or disables the bars this module uses.
        /// </summary>
        public void UpdateEnability(bool enable)
        {
            foreach (ANcToolbarItemActionListener bar in _Bars)
            {
                if (IsSupported(bar))
                {
                    bar.Enabled = enable;
                }
            }
        }
    }
}
