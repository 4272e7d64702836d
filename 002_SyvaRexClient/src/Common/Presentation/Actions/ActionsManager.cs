using System;
using System.Collections.Generic;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Client.Common.Presentation.Actions
{
    /// <summary>
    /// The module actions one module form supports ("RefreshData", "AddRecord", "Print", ...),
    /// each with its handler. The toolbar and menu items of the main form are listeners keyed by
    /// the same names; they are shared by all modules, so the manager of the module activated
    /// last decides which of them are shown and receives their clicks.
    /// </summary>
    public class ActionsManager : IActionManager
    {
        private static readonly IList<AToolbarItemActionListener> _Listeners = new List<AToolbarItemActionListener>();
        private static ActionsManager _ActiveManager;

        private readonly DictionaryMap<string, ActionModuleHandler> _SupportedActions =
            new DictionaryMap<string, ActionModuleHandler>();

        /// <summary>
        /// Raised for every action performed on this manager, after the action's own handler.
        /// </summary>
        public event ActionModuleHandler OnPerformModuleAction;

        /// <summary>
        /// Adds a toolbar or menu item of the main form; its Key names the action it stands for.
        /// </summary>
        public static void RegisterListener(AToolbarItemActionListener listener)
        {
            if (!_Listeners.Contains(listener))
            {
                _Listeners.Add(listener);
            }
        }

        /// <summary>
        /// Hands a click on a listener to the manager of the active module. Clicks while no module
        /// is active are ignored.
        /// </summary>
        public static void PerformAction(AToolbarItemActionListener listener, object sender, EventArgs e)
        {
            if (_ActiveManager != null)
            {
                _ActiveManager.PerformModuleAction(listener.Key, sender, e);
            }
        }

        public void AddSupportedAction(string key, ActionModuleHandler handler)
        {
            _SupportedActions.Put(key, handler);
        }

        private bool IsActionSupported(object key)
        {
            return key != null && _SupportedActions.ContainsKey(key.ToString());
        }

        /// <summary>
        /// Runs the handler of the action and then OnPerformModuleAction.
        /// </summary>
        private void PerformModuleAction(object key, object sender, EventArgs e)
        {
            ActionModuleHandler handler = key == null ? null : _SupportedActions[key.ToString()];
            if (handler != null)
            {
                handler(key, sender, e);
            }

            ActionModuleHandler performed = OnPerformModuleAction;
            if (performed != null)
            {
                performed(key, sender, e);
            }
        }

        /// <summary>
        /// Makes this manager the active one and shows exactly the listeners of the actions it
        /// supports.
        /// </summary>
        public void UpdateVisibility()
        {
            _ActiveManager = this;
            foreach (AToolbarItemActionListener listener in _Listeners)
            {
                listener.Visible = IsActionSupported(listener.Key);
            }
        }
    }
}
