/*
 * A modal lookup dialog that hosts a DxGenericTableForm grid for a DTO type and hands the user's
 * choice back to the control that opened it. The constructor only builds the Confirm/Cancel layout
 * unless a DTO type is passed. One of the Init overloads must run before any member that touches
 * the grid, because Init creates the presenter and view, localizes captions and wires the load,
 * closing and double-click handlers. On confirm, the selection is read from the view as ids,
 * objects or a single id, depending on multi-selection mode and the parent's runtime type. It is
 * then pushed into the parent or raised through RaiseEntitySelected, and the form closes.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Presenters.Core.Presenters;
using SyvaRex.Client.Properties;
using SyvaRex.Client.Widgets.Dx.Repositories;
using SyvaRex.Server.Common.Core.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;
using LookupData=SyvaRex.Client.Controls.Core.Core.Controls.Lookup.LookupData;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public partial class DxLookupForm : XtraForm, ILookupForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private PanelControl _ConfirmCancelPanelControl;
        private SimpleButton _CancelButton;
        private SimpleButton _ConfirmButton;

        /// <summary>
        /// Recreated on every Init call, with this form passed to it.
        /// </summary>
        private LookupPresenter _Presenter;
        /// <summary>
        /// Null until Init runs, so ShowCheckMarkMultiSelection, SetDataToSelect, LocalizeText and
        /// the closing handlers throw a NullReferenceException if used before Init.
        /// </summary>
        private DxGenericTableForm _View;
        private Type _DtoType;
        private object _Id;
        /// <summary>
        /// Its runtime type decides whether grid double-click confirms and where a confirmed single
        /// id is delivered.
        /// </summary>
        private readonly System.ComponentModel.Component _ParentControl;
        /// <summary>
        /// Set only by ShowCheckMarkMultiSelection; it switches OnConfirmClick to the multi-row
        /// branch.
        /// </summary>
        private bool _ShowCheckMarkMultiSelection;

        /// <summary>
        /// This event (result of a selection in the search form) is used by lookup grid - gets all lookup data.
        /// </summary>
        public event EventHandler RaiseEntitySelected;

        /// <summary>
        /// Leaves parent and DTO type null, so a caller must invoke Init before showing the form.
        /// </summary>
        public DxLookupForm() : this(null, null, null)
        {
        }

        public DxLookupForm(System.ComponentModel.Component parentControl) : this(parentControl, null, null)
        {
        }

        public DxLookupForm(System.ComponentModel.Component parentControl, Type dtoType, object id)
        {
            // Must precede Init, because LocalizeText writes to the buttons created here.
            InitializeComponent();

            this._ParentControl = parentControl;

            _DtoType = dtoType;
            _Id = id;
            // passed dtoType not null, because there are cases when Init
            // should be called more than once
            if (dtoType != null)
            {
                Init(dtoType);
            }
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

        /// <summary>
        /// The bar, docking and tabbed MDI managers share one controller. The Cancel button's
        /// DialogResult closes a modal dialog without any click handler, while Confirm is wired to
        /// OnConfirmClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.xtraTabbedMdiManager1 = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this._CancelButton = new DevExpress.XtraEditors.SimpleButton();
            this._ConfirmButton = new DevExpress.XtraEditors.SimpleButton();
            this._ConfirmCancelPanelControl = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ConfirmCancelPanelControl)).BeginInit();
            this._ConfirmCancelPanelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockManager1
            // 
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // xtraTabbedMdiManager1
            // 
            this.xtraTabbedMdiManager1.Controller = this.barAndDockingController1;
            this.xtraTabbedMdiManager1.MdiParent = this;
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Image = Resources.cross1;
            this._CancelButton.Location = new System.Drawing.Point(644, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(81, 27);
            this._CancelButton.TabIndex = 6;
            this._CancelButton.Text = "Cancel";
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ConfirmButton.Image = Resources.tick;
            this._ConfirmButton.Location = new System.Drawing.Point(561, 3);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.Size = new System.Drawing.Size(81, 27);
            this._ConfirmButton.TabIndex = 7;
            this._ConfirmButton.Text = "Confirm";
            this._ConfirmButton.Click += new System.EventHandler(this.OnConfirmClick);
            // 
            // _ConfirmCancelPanelControl
            // 
            this._ConfirmCancelPanelControl.Controls.Add(this._CancelButton);
            this._ConfirmCancelPanelControl.Controls.Add(this._ConfirmButton);
            this._ConfirmCancelPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._ConfirmCancelPanelControl.Location = new System.Drawing.Point(0, 562);
            this._ConfirmCancelPanelControl.LookAndFeel.SkinName = "Money Twins";
            this._ConfirmCancelPanelControl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._ConfirmCancelPanelControl.Name = "_ConfirmCancelPanelControl";
            this._ConfirmCancelPanelControl.Size = new System.Drawing.Size(733, 34);
            this._ConfirmCancelPanelControl.TabIndex = 6;
            // 
            // DxLookupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 596);
            this.Controls.Add(this._ConfirmCancelPanelControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IsMdiContainer = true;
            this.Name = "DxLookupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Item selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DxLookupForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ConfirmCancelPanelControl)).EndInit();
            this._ConfirmCancelPanelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        /// <param name="dtoType">DTO type on which to base search form.</param>
        public void Init(Type dtoType)
        {
            _DtoType = dtoType;
            _Presenter = new LookupPresenter(this);
            // The null check comes after _DtoType and _Presenter are assigned, so a null argument
            // replaces both before the ArgumentException is thrown.
            if (dtoType != null)
            {
                _View = new DxGenericTableForm(dtoType, false) { _RegisterActions = false };
            }
            else
            {
                throw new ArgumentException("Dto type should not be null, otherwise InitGrid(IList customDataSource) method should be used to use custom data source.");
            }
            
            // LocalizeText needs both _View and _DtoType set, so it must follow view creation.
            LocalizeText();
            // Load and FormClosing are subscribed with +=, so each further Init call on the same
            // form adds another copy of those handlers.
            AddEventHandlers();
            _View.ExpandAllGroups();
        }

        /// <summary>
        /// Fills the grid from a caller-supplied list rather than letting the view build its own
        /// data. The DTO type is still required for columns and captions.
        /// </summary>
        public void Init(Type dtoType, IList customDataSource)
        {
            _DtoType = dtoType;
            _Presenter = new LookupPresenter(this);
            
            if (dtoType != null)
            {
                _View = new DxGenericTableForm() { _RegisterActions = false };
                _View.InitGrid(_DtoType, customDataSource);
            }
            else
            {
                throw new ArgumentException("Dto type should not be null.");
            }
            LocalizeText();
            AddEventHandlers();
            _View.ExpandAllGroups();
        }

        public void ShowCheckMarkMultiSelection()
        {
            // The view shows the check-mark column first, and then the flag makes OnConfirmClick
            // collect multiple rows.
            _View.ShowCheckMarkMultiSelection(true);
            _ShowCheckMarkMultiSelection = true;
        }

        public void SetDataToSelect(DataView dataView)
        {
            _View.SetDataToSelect(dataView);
        }
        
        private void AddEventHandlers()
        {
            Load += OnFormLoad;
            FormClosing += OnFormClosingHandler;

            // handle double click in grid
            if (_ParentControl is LookupComboBox || _ParentControl is GenericEntityRibbonForm || _ParentControl is EditorRow) 
            {
                // Removing before adding keeps a single double-click handler even when Init runs
                // repeatedly.
                _View.RemoveTableDoubleClickEventHandler();
                _View.AddTableDoubleClickEventHandler(new NcGridControlDoubleClickEventHandler(OnConfirmClick));
            }
        }

        private bool _ShowFilter = true;
        /// <summary>
        /// If to show filter in lookup
        /// </summary>
        public bool ShowFilter
        {
            set { _ShowFilter = value; }
        }

        /// <summary>
        /// Localize all captions and text of the labels using current fetched for the form culture.
        /// </summary>
        public virtual void LocalizeText()
        {
            // The type's simple name is looked up, and that result is looked up again for the
            // caption. For a type named Customer, Text becomes localized "Selection", then " - ",
            // then the localized form of the localized "Customer".
            string localizedFormText = LocalizationManager.GetLocalizedText(_DtoType.Name);
            Text = LocalizationManager.GetLocalizedText("Selection") + " - " +
                   LocalizationManager.GetLocalizedText(localizedFormText);

            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _View.Title = LocalizationManager.GetLocalizedText(localizedFormText);
            _View.Text = LocalizationManager.GetLocalizedText(localizedFormText);
        }

        /// <summary>
        /// Localize all captions and text of the labels using current fetched for the form culture.
        /// </summary>
        public virtual void LocalizeText(string formTitle, string actionDescription, string confirmButtonText)
        {
            // formTitle and confirmButtonText are used verbatim; only Cancel, the action
            // description and the grid text go through localization.
            Text = formTitle;
            _ConfirmButton.Text = confirmButtonText;
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _View.Title = LocalizationManager.GetLocalizedText(actionDescription);
            _View.Text = LocalizationManager.GetLocalizedText("Selection");
        }

        /// <summary>
        /// Passes form closing on to the view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            this._View.OnFormClosingHandler(sender, e);
            return;
        }
        
        /// <summary>
        /// Set the last selected(double-clicked) item in a grid control as a selected value on the parent control,
        /// if take action is edit/browse,
        /// otherwise return selected id on take action method entitySelected
        /// and close search form.
        /// </summary>
        /// <param name="sender">Can be SyvaRex.Client.Controls.Dx.Core.Controls.NcGridControl</param>
        /// <param name="e"></param>
        private void OnConfirmClick(object sender, EventArgs e)
        {
            // In multi-selection mode the event carries a list, and no parent control is set
            // directly.
            if (_ShowCheckMarkMultiSelection)
            {
                // Filterable master-detail parents receive ids in LookupData.Ids; every other
                // parent receives the selected objects.
                if (_ParentControl is IMasterDetailWindowsFilterableTable)
                {
                    IList resultList = _View.GetSelectedIds();
                    if (RaiseEntitySelected != null)
                    {
                        LookupData eventArgs = new LookupData { Ids = resultList };
                        RaiseEntitySelected(this, eventArgs);
                    }
                }
                else
                {
                    IList resultList = _View.GetSelectedObjects();
                    if (RaiseEntitySelected != null)
                        RaiseEntitySelected(this, new LookupData(resultList));
                }
            }
            else
            {
                // A null id means nothing usable was selected, so no parent is updated and no
                // event is raised, though the form still closes.
                object id = _View.GetSelectedObjectId(_DtoType);
                if (id != null)
                {
                    // A combo-box parent takes the id directly, and no RaiseEntitySelected event
                    // fires in this case.
                    if (_ParentControl is LookupComboBox)
                    {
                        ((LookupComboBox)_ParentControl).SelectedEntityId = id;

                    }
                    else if (_ParentControl is EditorRow)
                    {
                        EditorRow row = (EditorRow)_ParentControl;
                        // The cast assumes the row's editor is a
                        // RepositoryItemEntityLookUpButtonEdit; any other editor type throws
                        // InvalidCastException.
                        RepositoryItemEntityLookUpButtonEdit editor = (RepositoryItemEntityLookUpButtonEdit)row.Properties.RowEdit;
                        editor.SetSelectedEntityId(row, id);
                        if (RaiseEntitySelected != null)
                            RaiseEntitySelected(this, new LookupData(id));
                    }
                    else if (_ParentControl is System.Windows.Forms.Form)
                    {
                        if (RaiseEntitySelected != null)
                            RaiseEntitySelected(this, new LookupData(id));
                    }
                }
            }
            // Reached in every branch, so confirming always closes the dialog, even with an empty
            // selection.
            Close();
        }

        private void DxLookupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After Init, a closing form triggers both this handler and OnFormClosingHandler, so
            // the view is notified through two different methods.
            _View.RaiseOnFormClosingHandler(sender, e);
        }

        #region ILookupForm Members

        /// <summary>
        /// An explicit interface implementation, so callers holding an ILookupForm get the standard
        /// modal ShowDialog and its DialogResult.
        /// </summary>
        DialogResult ILookupForm.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
