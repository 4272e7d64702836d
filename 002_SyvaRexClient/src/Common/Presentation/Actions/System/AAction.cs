using System;
using System.ComponentModel;
using System.Drawing;
using SyvaRex.Client.Common.Core.Generators;
using static SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem;
using SyvaRex.Client.Common.Presentation.Forms;


namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// General action class that handles common actions and action trees.
    /// </summary>
    public abstract class AAction : IAction, IComparable
    {
        #region Fields

        /// <summary>
        /// Holds the key combination only; nothing in this class binds it to a menu or toolbar
        /// item.
        /// </summary>
        private Shortcut _Shortcut;

        protected Type _Parent;
        protected bool _IsVisibleInMenu;
        protected bool _IsEnabledInMenu;
        protected bool _IsVisibleInNavigation;
        protected bool _IsEnabledInNavigation;
        protected int _Sort;
        protected object _Component;
        protected IMainForm _MainForm;
        protected AActionsManager _ActionsManager;
        protected AToolbarItemActionListener _CustomListener;

        /// <summary>
        /// Defaults to true, so modules open in a docking panel unless an action turns this off.
        /// </summary>
        protected bool _ShowDocking = true;
        #endregion

        #region Constructor

        /// <summary>
        /// General constructor that initializes action for each action module.
        /// </summary>
        protected AAction(AActionsManager actionsManager, Type parent, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation, int sort)
        {
            // Stores the constructor arguments as given; a null manager or parent is not checked
            // here.
            _ActionsManager = actionsManager;
            _Parent = parent;
            _IsVisibleInMenu = isVisibleInMenu;
            _IsEnabledInMenu = isEnabledInMenu;
            _IsVisibleInNavigation = isVisibleInNavigation;
            _IsEnabledInNavigation = isEnabledInNavigation;
            // Sort drives CompareTo, so two actions with the same value compare as equal and their
            // relative order is not fixed.
            _Sort = sort;
        }
        /// <summary>
        /// Constructor of the actions that name a context instead of a sort index; they come first
        /// among their siblings.
        /// </summary>
        protected AAction(AActionsManager actionsManager, Type parent, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation, EnumActionsBool boolActionContext)
            : this(actionsManager, parent, isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 0)
        {
            _ActionContext = boolActionContext;
        }
        #endregion

        #region Nested enumerations

        /// <summary>
        /// Where an action is offered. The number of BOTH is also the system object type of the
        /// desktop actions, which the navigation tree asks the server for.
        /// </summary>
        public enum ActionMenu
        {
            NAVIGATION = 1,
            BOTH = 2
        }

        /// <summary>
        /// Sort indexes of the record groups among the top-level actions.
        /// </summary>
        public static class EnumRecordActions
        {
            public const int Edit = 2;
            public const int Search = 3;
        }

        /// <summary>
        /// Sort indexes of further top-level groups.
        /// </summary>
        public enum GroupIds
        {
            Localization = 4
        }

        /// <summary>
        /// The part of the application an action belongs to.
        /// </summary>
        public enum EnumActionsBool
        {
            SecurityActions,
            SystemActions
        }

        private readonly EnumActionsBool _ActionContext;

        /// <summary>
        /// The context given by the constructor that takes one; SecurityActions otherwise.
        /// </summary>
        public EnumActionsBool ActionContext
        {
            get { return _ActionContext; }
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Execute method is used as main point to open action module.
        /// For example, to call a form.
        /// </summary>
        public abstract void Execute(object sender, EventArgs e);

        #endregion

        #region Properties

        /// <summary>
        /// Standard Icon for each action
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Show dialog before openning module
        /// </summary>
        public bool ShowDialog { get; set; }

        /// <summary>
        /// Show module in a docking panel
        /// </summary>
        public bool ShowDocking
        {
            get { return _ShowDocking; }
            set { _ShowDocking = value; }
        }


        /// <summary>
        /// Get or set shortcut for each action
        /// </summary>
        public Shortcut Shortcut
        {
            get { return _Shortcut; }
            set { _Shortcut = value; }
        }

        /// <summary>
        /// Is visible in menu
        /// </summary>
        public bool IsVisibleInMenu
        {
            get { return _IsVisibleInMenu; }
            set { _IsVisibleInMenu = value; }
        }

        /// <summary>
        /// Is enabled in menu
        /// </summary>
        public bool IsEnabledInMenu
        {
            get { return _IsEnabledInMenu; }
            set { _IsEnabledInMenu = value; }
        }

        /// <summary>
        /// Is visible in navigation
        /// </summary>
        public bool IsVisibleInNavigation
        {
            get { return _IsVisibleInNavigation; }
            set { _IsVisibleInNavigation = value; }
        }

        /// <summary>
        /// Is enabled in navigation
        /// </summary>
        public bool IsEnabledInNavigation
        {
            get { return _IsEnabledInNavigation; }
            set { _IsEnabledInNavigation = value; }
        }

        /// <summary>
        /// Get and set a parent tree for an action instance.
        /// </summary>
        public Type Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        /// <summary>
        /// Get or set a related object for action, such as form, dropdown, toolstripitem or etc
        /// </summary>
        public object Component
        {
            get { return _Component; }
            set { _Component = value; }
        }


        /// <summary>
        /// Get or Set an index for an action.
        /// Responsible for actions order in acctions tree.
        /// </summary>
        public int Sort
        {
            get { return _Sort; }
            set { _Sort = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Comperator method to override base object behavior
        /// and to sort action objects in an actino tree.
        /// </summary>
        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is not an AAction, and a null obj
            // leads to a NullReferenceException on the next line.
            var action = (AAction)obj; 
            // Ascending by Sort: an action with sort 3 comes before one with sort 6 under the same
            // parent.
            return _Sort.CompareTo(action._Sort);
        }

        /// <summary>
        /// Get or Set a reference to main form
        /// </summary>
        public IMainForm MainForm
        {
            get { return _MainForm; }
            set { _MainForm = value; }
        }

        /// <summary>
        /// Get or Set a reference to actions manager
        /// </summary>
        public AActionsManager ActionsManager
        {
            get { return _ActionsManager; }
            set { _ActionsManager = value; }
        }

        /// <summary>
        /// Get or set a toolstripitem listener that overrides 
        /// main actino object behavior
        /// </summary>
        public AToolbarItemActionListener CustomListener
        {
            get { return _CustomListener; }
            set { _CustomListener = value; }
        }

        /// <summary>
        /// Hide this action in menu and navigation
        /// unless the application runs as a remote application.
        /// <example>
        /// For example, Security management actions and links.
        /// </example>
        /// </summary>
        public void SetSecurityActionsVisible()
        {
            // Both flags can only be lowered here, never raised, so an action passed in as hidden
            // stays hidden even on a remote application.
            bool visible = NcApplication.IsRemoteApplication;
            // Call this after the visibility flags are set; a later assignment to
            // IsVisibleInNavigation or IsVisibleInMenu overrides the result.
            IsVisibleInNavigation = IsVisibleInNavigation && visible;
            IsVisibleInMenu = IsVisibleInMenu && visible;
        }
        #endregion

        /// <summary>
        /// Free-form label that nothing in this class reads.
        /// </summary>
        public string Area { get; set; }
    }
}
