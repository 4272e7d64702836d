/*
 * Dialog for viewing one system object and editing its lock type and description. The constructor
 * builds the controls, fills the lock-type list and hands this view to a SystemObjectPresenter
 * with the entity id. The presenter shows data through UpdateView and reads edits back through
 * ExtractSystemObjectsContextData and ValidateInput. Confirm and closing do no work themselves and
 * raise events for the presenter, while Cancel just closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Controls.Core.Common.Forms;
using SyvaRex.Client.Presenters.Security.Presenters;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;

namespace SyvaRex.Client.Controls.Core.Security.Forms
{
    public class SystemObjectForm : MsForm, ISystemObjectForm
    {
        private IContainer components;
        private Widgets.Core.NcTextEdit _NameTextEdit;
        private Widgets.Core.NcLabel _NameLabel;
        private Widgets.Core.NcLabel _SystemObjectTypeLabel;
        private Widgets.Core.NcTextEdit _SystemObjectTypeTextEdit;
        private Widgets.Core.NcLabel _DescriptionLabel;
        private Widgets.Core.NcTextEdit _DescriptionTextEdit;
        private Widgets.Core.NcLabel _LockTypeLabel;
        private Widgets.Core.NcListBox _LockTypeListBox;
        private Widgets.Core.NcGradientLabel _NcGradientLabel3;
        private KryptonButton _ConfirmButton;
        private KryptonButton _CancelButton;

        private readonly SystemObjectPresenter _SystemObjectPresenter;

        /// <summary>
        /// Frees the designer container that owns the list box and text edits.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Name and object type are read-only and not required. Description and lock type are
        /// required fields. Captions set here are later replaced by localized text in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemObjectForm));
            this._LockTypeListBox = new Widgets.Core.NcListBox(this.components);
            this._LockTypeLabel = new Widgets.Core.NcLabel();
            this._DescriptionLabel = new Widgets.Core.NcLabel();
            this._DescriptionTextEdit = new Widgets.Core.NcTextEdit(this.components);
            this._SystemObjectTypeLabel = new Widgets.Core.NcLabel();
            this._SystemObjectTypeTextEdit = new Widgets.Core.NcTextEdit(this.components);
            this._NameLabel = new Widgets.Core.NcLabel();
            this._NameTextEdit = new Widgets.Core.NcTextEdit(this.components);
            this._NcGradientLabel3 = new Widgets.Core.NcGradientLabel();
            this._ConfirmButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._CancelButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.SuspendLayout();
            // 
            // _LockTypeListBox
            // 
            this._LockTypeListBox.FormattingEnabled = true;
            this._LockTypeListBox.IsRequiredField = true;
            this._LockTypeListBox.Location = new System.Drawing.Point(159, 93);
            this._LockTypeListBox.Name = "_LockTypeListBox";
            this._LockTypeListBox.Size = new System.Drawing.Size(249, 88);
            this._LockTypeListBox.TabIndex = 8;
            // 
            // _LockTypeLabel
            // 
            this._LockTypeLabel.Location = new System.Drawing.Point(12, 93);
            this._LockTypeLabel.Name = "_LockTypeLabel";
            this._LockTypeLabel.Size = new System.Drawing.Size(62, 20);
            this._LockTypeLabel.TabIndex = 7;
            this._LockTypeLabel.Values.Text = "LockType";
            // 
            // _DescriptionLabel
            // 
            this._DescriptionLabel.Location = new System.Drawing.Point(12, 41);
            this._DescriptionLabel.Name = "_DescriptionLabel";
            this._DescriptionLabel.Size = new System.Drawing.Size(73, 20);
            this._DescriptionLabel.TabIndex = 3;
            this._DescriptionLabel.Values.Text = "Description";
            // 
            // _DescriptionTextEdit
            // 
            this._DescriptionTextEdit.FieldName = null;
            this._DescriptionTextEdit.IsRequiredField = true;
            this._DescriptionTextEdit.Location = new System.Drawing.Point(159, 41);
            this._DescriptionTextEdit.Name = "_DescriptionTextEdit";
            this._DescriptionTextEdit.Size = new System.Drawing.Size(498, 20);
            this._DescriptionTextEdit.TabIndex = 4;
            this._DescriptionTextEdit.Value = "";
            this._DescriptionTextEdit.ValueType = null;
            // 
            // _SystemObjectTypeLabel
            // 
            this._SystemObjectTypeLabel.Location = new System.Drawing.Point(12, 67);
            this._SystemObjectTypeLabel.Name = "_SystemObjectTypeLabel";
            this._SystemObjectTypeLabel.Size = new System.Drawing.Size(112, 20);
            this._SystemObjectTypeLabel.TabIndex = 5;
            this._SystemObjectTypeLabel.Values.Text = "SystemObjectType";
            // 
            // _SystemObjectTypeTextEdit
            // 
            this._SystemObjectTypeTextEdit.FieldName = null;
            this._SystemObjectTypeTextEdit.IsRequiredField = false;
            this._SystemObjectTypeTextEdit.Location = new System.Drawing.Point(159, 67);
            this._SystemObjectTypeTextEdit.Name = "_SystemObjectTypeTextEdit";
            this._SystemObjectTypeTextEdit.ReadOnly = true;
            this._SystemObjectTypeTextEdit.Size = new System.Drawing.Size(249, 20);
            this._SystemObjectTypeTextEdit.TabIndex = 6;
            this._SystemObjectTypeTextEdit.Value = "";
            this._SystemObjectTypeTextEdit.ValueType = null;
            // 
            // _NameLabel
            // 
            this._NameLabel.Location = new System.Drawing.Point(12, 16);
            this._NameLabel.Name = "_NameLabel";
            this._NameLabel.Size = new System.Drawing.Size(43, 20);
            this._NameLabel.TabIndex = 1;
            this._NameLabel.Values.Text = "Name";
            // 
            // _NameTextEdit
            // 
            this._NameTextEdit.FieldName = null;
            this._NameTextEdit.IsRequiredField = false;
            this._NameTextEdit.Location = new System.Drawing.Point(159, 16);
            this._NameTextEdit.Name = "_NameTextEdit";
            this._NameTextEdit.ReadOnly = true;
            this._NameTextEdit.Size = new System.Drawing.Size(498, 20);
            this._NameTextEdit.TabIndex = 2;
            this._NameTextEdit.Value = "";
            this._NameTextEdit.ValueType = null;
            // 
            // _NcGradientLabel3
            // 
            this._NcGradientLabel3.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this._NcGradientLabel3.BackColor = System.Drawing.Color.Gray;
            this._NcGradientLabel3.BackColorBegin = System.Drawing.Color.Silver;
            this._NcGradientLabel3.BackColorEnd = System.Drawing.Color.Silver;
            this._NcGradientLabel3.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel3.ForeColor = System.Drawing.Color.Gray;
            this._NcGradientLabel3.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel3.Location = new System.Drawing.Point(0, 192);
            this._NcGradientLabel3.Name = "_NcGradientLabel3";
            this._NcGradientLabel3.Size = new System.Drawing.Size(688, 1);
            this._NcGradientLabel3.TabIndex = 9;
            this._NcGradientLabel3.Text = " ";
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._ConfirmButton.Location = new System.Drawing.Point(471, 204);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._ConfirmButton.Size = new System.Drawing.Size(90, 25);
            this._ConfirmButton.TabIndex = 10;
            this._ConfirmButton.Values.Image = Resources.tick;
            this._ConfirmButton.Values.Text = "Confirm";
            this._ConfirmButton.Click += new System.EventHandler(OnConfirmBasicSimpleButtonClick);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(567, 204);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._CancelButton.Size = new System.Drawing.Size(90, 25);
            this._CancelButton.TabIndex = 11;
            this._CancelButton.Values.Image = Resources.cross1;
            this._CancelButton.Values.Text = "Cancel";
            this._CancelButton.Click += new System.EventHandler(OnCancelBasicSimpleButtonClick);
            // 
            // SystemObjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(688, 262);
            this.Controls.Add(this._NcGradientLabel3);
            this.Controls.Add(this._ConfirmButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._LockTypeListBox);
            this.Controls.Add(this._LockTypeLabel);
            this.Controls.Add(this._DescriptionLabel);
            this.Controls.Add(this._DescriptionTextEdit);
            this.Controls.Add(this._SystemObjectTypeLabel);
            this.Controls.Add(this._SystemObjectTypeTextEdit);
            this.Controls.Add(this._NameLabel);
            this.Controls.Add(this._NameTextEdit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SystemObjectForm";
            this.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SystemObjectForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnSystemUserFormFormClosing);
            this.Controls.SetChildIndex(this._NameTextEdit, 0);
            this.Controls.SetChildIndex(this._NameLabel, 0);
            this.Controls.SetChildIndex(this._SystemObjectTypeTextEdit, 0);
            this.Controls.SetChildIndex(this._SystemObjectTypeLabel, 0);
            this.Controls.SetChildIndex(this._DescriptionTextEdit, 0);
            this.Controls.SetChildIndex(this._DescriptionLabel, 0);
            this.Controls.SetChildIndex(this._LockTypeLabel, 0);
            this.Controls.SetChildIndex(this._LockTypeListBox, 0);
            this.Controls.SetChildIndex(this._CancelButton, 0);
            this.Controls.SetChildIndex(this._ConfirmButton, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel3, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public event EventHandler RaiseSave;
        public event EventHandler RaiseFormClosing;
        public event EventHandler RaiseRefreshData;

        public SystemObjectForm(object idEntity)
        {
            InitializeComponent();
            // Fills the list before the presenter is created, so its entries exist when the
            // presenter starts working with the view.
            InitLockTypeListBox();
            _SystemObjectPresenter = new SystemObjectPresenter(this, idEntity);
            _SystemObjectPresenter.Initialize();

            Text = LocalizationManager.GetLocalizedText("SystemObjectForm");
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _NameLabel.Text = LocalizationManager.GetLocalizedText("Name");
            _SystemObjectTypeLabel.Text = LocalizationManager.GetLocalizedText("SystemObjectType");
            _DescriptionLabel.Text = LocalizationManager.GetLocalizedText("Description");
            _LockTypeLabel.Text = LocalizationManager.GetLocalizedText("LockType");
        }

        #region Implementation of ISystemObjectForm
        public void UpdateView(SystemObjectsEntity systemObjectsEntity)
        {
            _NameTextEdit.Text = systemObjectsEntity.Name;
            // Shows the stored number as the name of the matching SystemObjectTypes member.
            _SystemObjectTypeTextEdit.Text = ((SecurityEnums.SystemObjectTypes)systemObjectsEntity.SystemObjectType).ToString();
            // List position stands for the lock type number. For example, LockType 2 selects the
            // third entry, so the list order must match the stored values.
            _LockTypeListBox.SelectedIndex = systemObjectsEntity.LockType;
            _DescriptionTextEdit.Text = systemObjectsEntity.Description;
        }

        private void InitLockTypeListBox()
        {
            // Items come from the SystemLockTypes enum. Each shows its Name, and its Id is the
            // value member.
            _LockTypeListBox.DataSource = Remote.GetInstance().GetEnumObjectList(typeof(SecurityEnums.SystemLockTypes), LocalizationManager.CommonLocalizationResourceManager);
            _LockTypeListBox.DisplayMember = "Name";
            _LockTypeListBox.ValueMember = "Id";
        }

        public SystemObjectsContextData ExtractSystemObjectsContextData()
        {
            // Returns the selected position rather than the Id, mirroring UpdateView. No selection
            // gives -1.
            return new SystemObjectsContextData(_LockTypeListBox.SelectedIndex, _DescriptionTextEdit.Text);
        }

        public bool ValidateInput()
        {
            var retVal = ValidatorUtils.ValidateInput(Controls);
            return retVal;
        }
        #endregion

        #region Events
        private void OnSystemUserFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Each handler routes its event through ExceptionEventHandler.Run instead of invoking
            // it directly.
            ExceptionEventHandler.Run(RaiseFormClosing, sender, e);
        }

        private void OnConfirmBasicSimpleButtonClick(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseSave, sender, e);
        }

        private void OnCancelBasicSimpleButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        public void RefreshData()
        {
            // Sends the form as sender with null event args.
            RaiseRefreshData(this, null);
        } 
        #endregion
    }
}
