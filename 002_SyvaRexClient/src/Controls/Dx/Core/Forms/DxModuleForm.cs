using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// Base window for module forms. It owns the actions and toolbar managers, raises activation,
    /// deactivation and closing events, and gives derived forms message, splash and context-menu
    /// helpers. Print, export, filter and grid-layout members do nothing here and are meant to be
    /// overridden.
    /// </summary>
    public class DxModuleForm : DevExpress.XtraEditors.XtraForm, IModuleForm, ISplashEnabledComponent,
        IMessageShowableComponent, ISummaryMessageShowable
    {
        private IContainer components;
        protected ContextMenuStrip _ContextMenuTabPage;
        protected string _Title;
        private static readonly ILog _Log = LogManager.GetLogger(typeof(DxModuleForm));

        /// <summary>
        /// Initializes the designer.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ContextMenuTabPage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ContextMenuTabPage.SuspendLayout();
            this.SuspendLayout();
            // _ContextMenuTabPage
            this._ContextMenuTabPage.Name = "_ContextMenuTabPage";
            this._ContextMenuTabPage.Size = new System.Drawing.Size(188, 26);
            // DxModuleForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "DxModuleForm";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            FormClosing += OnFormClosingHandler;
            this._ContextMenuTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Occurs when [raise n construct module control closing].
        /// </summary>
        public event EventHandler RaiseSyvaRexModuleControlClosing;
        /// <summary>
        /// Occurs when [raise module activated].
        /// </summary>
        public event EventHandler RaiseModuleActivated;
        /// <summary>
        /// Occurs when [raise on deactivate].
        /// </summary>
        public event EventHandler RaiseOnDeactivate;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DxModuleForm"/> class.
        /// </summary>
        public DxModuleForm()
            : this(true)
        {
        }
        #endregion
        /// <summary>
        /// Field initializers run before any constructor body, so both managers already exist when
        /// the constructor calls Init.
        /// </summary>
        protected ActionsManager _ActionsManager = new ActionsManager();
        protected ToolbarsManager _ToolbarsManager = new ToolbarsManager();

        /// <summary>
        /// Initializes a new instance of the <see cref="DxModuleForm"/> class.
        /// </summary>
        /// <param name="registerActions">if set to <c>true</c> [register actions].</param>
        public DxModuleForm(bool registerActions)
            : base()
        {
            // The designer setup must come first. Init calls the virtual RegisterActions and
            // RegisterToolbars, and an override runs before the derived constructor body, so
            // fields assigned in that body are still unset there.
            InitializeComponent();
            if (registerActions) Init();
        }

        /// <summary>
        /// Shows the module control as docking.
        /// </summary>
        /// <param name="parentDockPanel">The parent dock panel.</param>
        /// <param name="image">The image.</param>
        public void ShowDockingForm(Control parentDockPanel, Image image)
        {
        }

        /// <summary>
        /// Shows the module control as child.
        /// </summary>
        /// <param name="parentDockPanel">The parent dock panel.</param>
        public void ShowChildForm(Control parentDockPanel)
        {
        }

        /// <summary>
        /// Shows the filter.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="moduleTitle">The module title.</param>
        public virtual void ShowFilter(Type entityType, string moduleTitle)
        {
            //Handle this in the derived classes.
        }

        /// <summary>
        /// Set the module title.
        /// </summary>
        /// <value>The title.</value>
        public virtual string Title 
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        /// <summary>
        /// The handler is subscribed before actions are registered, so any action performed during
        /// registration already reaches DoActionModuleHandler.
        /// </summary>
        private void Init()
        {
            _ActionsManager.OnPerformModuleAction += new ActionModuleHandler(DoActionModuleHandler);
            RegisterActions();
            RegisterToolbars();
        }

        /// <summary>
        /// The getter creates an empty menu when none is set, even after a null assignment, so
        /// callers can add items without a null check.
        /// </summary>
        public override ContextMenu ContextMenu
        {
            get
            {
                if (base.ContextMenu == null)
                {
                    base.ContextMenu = new ContextMenu();
                }
                return base.ContextMenu;
            }
            set
            {
                base.ContextMenu = value;
            }
        }

        /// <summary>
        /// The item carries additionalData in its Tag. Clicks go to ContextMenuItemHandler, so
        /// overrides read the Tag there to tell items apart.
        /// </summary>
        public MenuItem AddContextMenuOneToManyItem(string text, object additionalData)
        {
            var menuItems = ContextMenu.MenuItems;
            var itemOneToMany = new MenuItem(text, ContextMenuItemHandler) {Tag = additionalData};
            menuItems.Add(itemOneToMany);
            return itemOneToMany;
        }

        public bool IsContextEmpty()
        {
            var menuItems = ContextMenu.MenuItems;
            return menuItems == null || menuItems.Count == 0;
        }

        protected virtual void ContextMenuItemHandler(object sender, EventArgs e)
        {
        }

        protected virtual void RegisterToolbars()
        {
            // The base registers the "mainMenu" bar; overrides drop it unless they call base.
            ToolbarsManager.AddSupportedBar("mainMenu");
        }

        public virtual void UpdateActions()
        {
           
        }
       

        protected virtual void RegisterActions()
        {
           //IS FOR CHILDREN.
        }

       protected virtual void DoActionModuleHandler(object key, object sender, EventArgs e)
       {
           //IS FOR CHILDREN.
       }

        protected virtual bool IsExportTypeSupported(EnumSystem.ExportType exportType)
        {
            //IS FOR CHILDREN.
            return false;
        }

        // ReSharper disable RedundantAssignment

        protected virtual void DoExport(EnumSystem.ExportType exportType, String AFileName)
        {
            //IS FOR CHILDREN.
        }
        // ReSharper restore RedundantAssignment

        protected virtual bool HasPrinting
        {
            get
            {
                //IS FOR CHILDREN.
                return false;
            }
        }

        protected virtual void DoPrint()
        {
            //IS FOR CHILDREN.
        }

        protected virtual void DoPreview()
        {
            //IS FOR CHILDREN.
        }

        /// <summary>
        /// Only the three exact string keys are recognised. Any other key, including null or a
        /// non-string, falls back to Html.
        /// </summary>
        protected static EnumSystem.ExportType GetExportTypeByAction(object key)
        {
            if ("ExportToXML".Equals(key)) return EnumSystem.ExportType.Xml;
            if ("ExportToXLS".Equals(key)) return EnumSystem.ExportType.Xls;
            if ("ExportToText".Equals(key)) return EnumSystem.ExportType.Txt;
            return EnumSystem.ExportType.Html;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is set in InitializeComponent, so this branch runs on every explicit
            // dispose of a constructed form.
            if (disposing && (components != null))
            {
                // Removing a freshly created delegate still works, because delegate equality
                // compares target and method, not instance.
                _ActionsManager.OnPerformModuleAction -= new ActionModuleHandler(DoActionModuleHandler);
                
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the actions manager of the form.
        /// </summary>
        /// <value>The actions manager.</value>
        public ActionsManager ActionsManager
        {
            get
            {
                return _ActionsManager;
            }
        }

        /// <summary>
        /// Gets the toolbars manager of the form.
        /// </summary>
        /// <value>The toolbars manager.</value>
        public ToolbarsManager ToolbarsManager
        {
            get
            {
                return _ToolbarsManager;
            }
        }


        /// <summary>
        /// Raises the RaiseModuleActivated event every time the form is activated.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Fired after the base handling, so listeners see the form already active.
            if (RaiseModuleActivated != null) RaiseModuleActivated(this, e);
        }

        /// <summary>
        /// Raises the RaiseOnDeactivate event every time the form is deactivated.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (RaiseOnDeactivate != null) RaiseOnDeactivate(this, e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Every repaint checks the global exit flag. Application.Exit closes open forms, which
            // raises FormClosing and so the module closing event.
            if (NcApplication.ApplicationShouldExit) Application.Exit();
        }

        /// <summary>
        /// Called by the FormClosing event to raise the
        /// RaiseSyvaRexModuleControlClosing event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        public virtual void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate.
            EventHandler closing = RaiseSyvaRexModuleControlClosing;
            if (closing != null) closing(sender, e);
        }

        public virtual void ResetGridLayout()
        {
            //Is for children.
        }

        public virtual void ResetGridLayout(bool isGroupableView)
        {
            //Is for children.
        }

        public bool ShowYesNoConfirmMessage(string message)
        {
            return WidgetUtils.GetInstance().ShowYesNoConfirmMessage(message);
        }

        public virtual void ShowInformationMessage(string message, string caption)
        {
            WidgetUtils.GetInstance().ShowInformationMessage(message, caption);
        }

        public virtual void ShowErrorMessage(string message, string caption)
        {
            WidgetUtils.GetInstance().ShowErrorMessage(message, caption);
        }

        public virtual void StartSplash()
        {
            NcSplashScreen.Start();
        }

        public virtual void StartSplash(string waitingText)
        {
            NcSplashScreen.Start(waitingText);
        }

        public virtual void StopSplash()
        {
            NcSplashScreen.Stop();
        }

        /// <summary>
        /// Shows the yes/no message box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SyvaRex.Client.Common.Core.ValueObjects.AnswerArg"/> instance containing the event data.</param>
        public void ShowYesNoMessageBox(object sender, AnswerArg e)
        {
            // The key takes precedence over the literal question. If localization returns the key
            // unchanged, for example "ConfirmDelete" yielding "ConfirmDelete", and a literal
            // question exists, the literal is shown instead. With no key, e.Question is shown as
            // given.
            var questionKey = e.QuestionKey;
            var question = e.Question;

            if (!string.IsNullOrEmpty(questionKey))
            {
                question = LocalizationManager.GetLocalizedText(e.QuestionKey);
                if (e.QuestionKey.Equals(question) && !string.IsNullOrEmpty(e.Question))
                {
                    question = e.Question;
                }
            }

            // Only Yes counts as true. The result is written back into e so the caller reads the
            // answer after the event returns.
            bool answer = MessageBox.Show(question, "Question",
            MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes);
            e.Answer = answer;
        }

        #region IMessageShowableComponent Members

        public virtual void ShowSummaryMessage(string summaryMessage)
        {
            //IS FOR CHILDREN
        }

        #endregion

        #region Implementation of IModuleForm

        /// <summary>
        /// Shows the form.
        /// </summary>
        /// <param name="control">The control.</param>
        public void ShowForm(Form control)
        {
            // Assigning MdiParent needs a form whose IsMdiContainer is true; WinForms throws
            // otherwise.
            MdiParent = control;
            Show();
        }

        /// <summary>
        /// Shows the form.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="image">The image.</param>
        public virtual void ShowForm(Form control, Image image)
        {
            if (image != null)
            {
                // GetHicon exists only on Bitmap, so any Image is copied into one first.
                var bitmap = new Bitmap(image);
                Icon = Icon.FromHandle(bitmap.GetHicon());
            }

            MdiParent = control;
            Show();
            // Activate after Show brings the form to the front and triggers OnActivated, raising
            // RaiseModuleActivated.
            Activate();
        }

        #endregion

    }
}
