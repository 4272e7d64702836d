using System;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// Base of the web actions: the same place in the action tree as a desktop action (parent,
    /// menu and navigation flags, sort) and the address the action leads to.
    /// </summary>
    [Serializable]
    public abstract class AWebAction : IWebAction
    {
        protected AWebAction()
        {
        }

        protected AWebAction(Type parent, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation,
                             bool isEnabledInNavigation, int sort)
        {
            Parent = parent;
            IsVisibleInMenu = isVisibleInMenu;
            IsEnabledInMenu = isEnabledInMenu;
            IsVisibleInNavigation = isVisibleInNavigation;
            IsEnabledInNavigation = isEnabledInNavigation;
            Sort = sort;
        }

        public Type Parent { get; set; }

        public bool IsVisibleInMenu { get; set; }

        public bool IsEnabledInMenu { get; set; }

        public bool IsVisibleInNavigation { get; set; }

        public bool IsEnabledInNavigation { get; set; }

        public int Sort { get; set; }

        /// <summary>
        /// The page the action leads to, relative to the web application.
        /// </summary>
        public string NavigateUrl { get; set; }

        public abstract void ProcessRequest(object sender, EventArgs e);
    }
}
