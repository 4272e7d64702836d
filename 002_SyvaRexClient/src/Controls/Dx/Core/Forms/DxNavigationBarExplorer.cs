using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Core.Navigation;
using SyvaRex.Server.Common.Core.Localization;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraNavBar;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// Class for creating navigation bar on the MainForm.
    /// </summary>
    public class DxNavigationBarExplorer : ControlContainer
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private NavBarControl _NavBarControl;

        /// <summary>
        /// Null when the parameterless constructor is used; passed as is to the navigation bar
        /// generator.
        /// </summary>
        private readonly IMainForm _Form;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DxNavigationBarExplorer()
            : this(null)
        {
        }

        /// <summary>
        /// CTOR with form initialization.
        /// </summary>
        /// <param name="form">
        /// Is used for initialization tab pages and controls on them.
        /// </param>
        public DxNavigationBarExplorer(IMainForm form)
            : base()
        {
            // Must run before RegisterModules, because the generator adds groups and items to
            // _NavBarControl, which exists only after InitializeComponent.
            InitializeComponent();
            
            _Form = form;
            // Runs inside the constructor, so every instance is populated once at creation;
            // calling it again would add the generated groups and items a second time unless
            // ClearGroups and ClearItems are called first.
            RegisterModules();

            // Overwrites the designer values of Name and Text set in InitializeComponent with
            // localized strings.
            this.Name = LocalizationManager.GetLocalizedText("DummyNavigationBarExplorer_Navigation");
            this.Text = LocalizationManager.GetLocalizedText("DummyNavigationBarExplorer_NavigationLinks");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DxNavigationBarExplorer));
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this._NavBarControl = new DevExpress.XtraNavBar.NavBarControl();
            ((System.ComponentModel.ISupportInitialize)(this._NavBarControl)).BeginInit();
            this.SuspendLayout();
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Black";
            // 
            // _NavBarControl
            // 
            this._NavBarControl.ActiveGroup = null;
            this._NavBarControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NavBarControl.Location = new System.Drawing.Point(0, 0);
            this._NavBarControl.LookAndFeel.SkinName = "Black";
            this._NavBarControl.Name = "_NavBarControl";
            this._NavBarControl.Size = new System.Drawing.Size(292, 266);
            this._NavBarControl.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
            this._NavBarControl.TabIndex = 0;
            this._NavBarControl.Text = "_NavBarControl";
            // 
            // DxNavigationBarExplorer
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this._NavBarControl);
            this.Name = "DxNavigationBarExplorer";
            this.Text = "DxNavigationBarExplorer";
            ((System.ComponentModel.ISupportInitialize)(this._NavBarControl)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds new group of items (NavBarGroup) in to the control.
        /// </summary>
        /// <param name="component">NavBarGroup - component, that represents group.</param>
        /// <remarks>
        /// Do not add new component-children (NavBarItem) in to the new group.
        /// Please use method AddChildLink for that.
        /// </remarks>
        public void AddGroupLink(System.ComponentModel.Component component)
        {
            // The cast throws InvalidCastException if the component is not a NavBarGroup.
            this._NavBarControl.Groups.Add((NavBarGroup)component);
        }

        /// <summary>
        /// Adds new item (NavBarItem) in to the control.
        /// </summary>
        /// <param name="component">NavBarItem - component, that represents child item.</param>
        /// <remarks>
        /// New item is added to the items of the navigation bar, not to a group.
        /// </remarks>
        public void AddChildLink(System.ComponentModel.Component component)
        {
            // The cast throws InvalidCastException if the component is not a NavBarItem.
            this._NavBarControl.Items.Add((NavBarItem)component);
        }

        /// <summary>
        /// Docks the navigation bar to fill the container.
        /// </summary>
        public void Fill()
        {
            this._NavBarControl.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Clears groups of the main navigation link.
        /// </summary>
        public void ClearGroups()
        {
            this._NavBarControl.Groups.Clear();
        }

        /// <summary>
        /// Clears items of the main navigation.
        /// </summary>
        public void ClearItems()
        {
            this._NavBarControl.Items.Clear();
        }

        /// <summary>
        /// Register all modules related to this component.
        /// </summary>
        protected void RegisterModules()
        {
            // The generator receives this explorer so it can call AddGroupLink and AddChildLink
            // back on it.
            IGenerator generator = 
                new DxNavigationBarGenerator(this._Form, this);
            generator.Generate();
        }
        
        /// <summary>
        /// Exposes the inner control so callers can work on groups and items directly.
        /// </summary>
        public NavBarControl MainNavBarControl
        {
            get { return _NavBarControl; }
        }
    }
}
