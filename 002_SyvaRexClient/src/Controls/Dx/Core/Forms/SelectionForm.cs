/*
 * Implements a dialog that shows a list of entities in a non-editable grid and lets the user pick
 * rows. The constructor builds the controls, localizes button and title text, then hands itself
 * and the context data to a SelectionFormPresenter and initializes it. UpdateView fills the grid.
 * Confirm raises RaiseConfirm, and UpdateParentWithSelectionResult sends the grid's selected
 * objects out through RaiseUpdateParentOfSelectionForm. Cancel closes the form, and closing is
 * routed through ExceptionEventHandler to RaiseFormClosing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Presenters.Core.Presenters;
using SyvaRex.Client.Common.Core.Forms;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Presenters;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public class SelectionForm : NcDxForm, ISelectionForm, INcForm
    {
        #region Member variables
        private readonly SelectionFormPresenter _SelectionFormPresenter;
        private System.ComponentModel.IContainer components = null;
        protected SimpleButton _CancelButton;
        protected SimpleButton _ConfirmButton;
        private NcXtraGrid _GridControl;
        #endregion

        #region Events
        public event EventHandler RaiseConfirm;
        public event EventHandler RaiseFormClosing;
        public event UpdateParentOfSelectionForm RaiseUpdateParentOfSelectionForm;
        #endregion

        #region Constructor
        public SelectionForm(SelectionInputContextData selectionInputContextData)
        {
            // The controls must exist before LocalizeText writes their text and before the
            // presenter receives this form as its view.
            InitializeComponent();
            LocalizeText();
            _SelectionFormPresenter = new SelectionFormPresenter(this, selectionInputContextData);
            _SelectionFormPresenter.Initialize();
        }
        #endregion

        #region Localization
        private void LocalizeText()
        {
            // Overwrites the fixed English captions set in InitializeComponent with localized
            // text.
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");

            this.Text = LocalizationManager.GetLocalizedText("SelectionForm_Text");
        }
        #endregion

        #region Update View

        /// <summary>
        /// The grid type effectively comes from entityType. The first item's runtime type is used
        /// only when it equals entityType, so a null or empty list, or items of another type, still
        /// yield entityType.
        /// </summary>
        public void UpdateView(IList dataSource, bool isMultiSelect, Type entityType)
        {
            Type type = null;
            if (dataSource != null && dataSource.Count > 0)
            {
                type = dataSource[0].GetType();
            }

            if (type != null && type.Equals(entityType))
            {
                _GridControl.InitGrid(type, dataSource);
            }
            else
            {
                _GridControl.InitGrid(entityType, dataSource);
            }

            // Multi-selection is only switched on here, never off; the grid starts with
            // AllowMultiSelect set to false.
            if (isMultiSelect)
            {
                _GridControl.ShowCheckMarkMultiSelection(true);
                _GridControl.AllowMultiSelect = true;
            }
        }

        /// <summary>
        /// Invokes the event directly, so at least one handler must be attached before this is
        /// called.
        /// </summary>
        public void UpdateParentWithSelectionResult()
        {
            IList selectedObjects = SelectionResult();
            RaiseUpdateParentOfSelectionForm(selectedObjects);
        }

        private IList SelectionResult()
        {
            IList selectedObjects = _GridControl.GetSelectedObjects();
            return selectedObjects;
        }
        #endregion

        #region Event Handlers

        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            // The same requirement holds here: RaiseConfirm needs a subscriber when Confirm is
            // clicked.
            RaiseConfirm(sender, e);
        }

        private void OnFormFormClosing(object sender, FormClosingEventArgs e)
        {
            ExceptionEventHandler.Run(RaiseFormClosing, sender, e);
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // The button also has DialogResult set to Cancel. Closing raises FormClosing, which
            // reaches RaiseFormClosing through OnFormFormClosing.
            this.Close();
        } 
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._GridControl = new NcXtraGrid();
            this._CancelButton = new DevExpress.XtraEditors.SimpleButton();
            this._ConfirmButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _GridControl
            // 
            this._GridControl.AllowMultiSelect = false;
            this._GridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._GridControl.IsEditable = false;
            this._GridControl.IsGroupableView = false;
            this._GridControl.Location = new System.Drawing.Point(2, 2);
            this._GridControl.Name = "_GridControl";
            this._GridControl.RecordsPerPage = 0;
            this._GridControl.ShowAutoFilterRow = true;
            this._GridControl.ShowGroupPanel = true;
            this._GridControl.ShowStatusStrip = true;
            this._GridControl.Size = new System.Drawing.Size(669, 466);
            this._GridControl.TabIndex = 1;
            this._GridControl.UseEmbeddedNavigator = true;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Image = global::SyvaRex.Client.Properties.Resources.cross1;
            this._CancelButton.Location = new System.Drawing.Point(586, 479);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(81, 27);
            this._CancelButton.TabIndex = 8;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ConfirmButton.Image = global::SyvaRex.Client.Properties.Resources.tick;
            this._ConfirmButton.Location = new System.Drawing.Point(503, 479);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.Size = new System.Drawing.Size(81, 27);
            this._ConfirmButton.TabIndex = 9;
            this._ConfirmButton.Text = "Confirm";
            this._ConfirmButton.Click += new System.EventHandler(this.OnConfirmButtonClick);
            // 
            // SelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(673, 538);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ConfirmButton);
            this.Controls.Add(this._GridControl);
            this.Name = "SelectionForm";
            this.Text = "SelectionForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormFormClosing);
            this.Controls.SetChildIndex(this._GridControl, 0);
            this.Controls.SetChildIndex(this._ConfirmButton, 0);
            this.Controls.SetChildIndex(this._CancelButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// These explicit INcForm members forward to the inherited Form properties, so the
        /// interface and the form read and write the same value.
        /// </summary>
        Form INcForm.MdiParent
        {
            get
            {
                return MdiParent;
            }
            set
            {
                MdiParent = value;
            }
        }
        bool INcForm.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }
    }
}
