/*
 * Edit dialog for one system object entity that acts as the view of a SystemObjectPresenter. The
 * constructor fills the lock-type list from an enum, creates and initializes the presenter with
 * the entity id, and then localizes the captions. UpdateView writes an entity into the controls,
 * and ExtractSystemObjectsContextData and ValidateInput read them back. Confirm, closing and
 * refresh are passed on as the RaiseSave, RaiseFormClosing and RaiseRefreshData events.
 */
using System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Presenters.Security;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Client.Presenters.Security.Presenters;
using SyvaRex.Server.Data.Security.Enum;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Client.Common.Presentation.Exceptions;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SyvaRex.Client.Controls.Core.Security.Forms
{
    public partial class SysObjectForm :  NcDxForm,ISystemObjectForm, INcForm
    {
        private readonly SystemObjectPresenter _SystemObjectPresenter;

        public event EventHandler RaiseSave;
        public event EventHandler RaiseFormClosing;
        public event EventHandler RaiseRefreshData;

        public SysObjectForm(object idEntity)
        {
            InitializeComponent();
            // Runs before the presenter is initialized, so the list already holds its items if
            // that initialization shows an entity and sets SelectedIndex.
            InitLockTypeListBox();
            _SystemObjectPresenter = new SystemObjectPresenter(this, idEntity);
            _SystemObjectPresenter.Initialize();
            
            this.Text = LocalizationManager.GetLocalizedText("SystemObjectForm");
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _NameLabel.Text = LocalizationManager.GetLocalizedText("Name") ;
            _SystemObjectTypeLabel.Text = LocalizationManager.GetLocalizedText("SystemObjectType");
            _DescriptionLabel.Text = LocalizationManager.GetLocalizedText("Description");
            _LockTypeLabel.Text = LocalizationManager.GetLocalizedText("LockType");
        }

        #region ISysObjectForm Members

        public void UpdateView(SystemObjectsEntity systemObjectsEntity)
        {
            _NameTextEdit.Text = systemObjectsEntity.Name;
            // The stored number is cast to SecurityEnums.SystemObjectTypes and shown by its member
            // name; a number with no named member shows as digits.
            _SystemObjectTypeTextEdit.Text = ((SecurityEnums.SystemObjectTypes)systemObjectsEntity.SystemObjectType).ToString();
            // The lock type is used as a list position, so it must match the order of the bound
            // enum list; for example, 1 selects the second item.
            _LockTypeListBox.SelectedIndex = systemObjectsEntity.LockType;
            _DescriptionTextEdit.Text = systemObjectsEntity.Description;
        }

        #endregion

        private void InitLockTypeListBox()
        { 
            // Items come from GetEnumObjectList with localized names; Name is displayed and Id is
            // kept as the value.
            _LockTypeListBox.DataSource =
                Remote.GetInstance().GetEnumObjectList(typeof(SecurityEnums.SystemLockTypes),
                                                       LocalizationManager.CommonLocalizationResourceManager);

            _LockTypeListBox.DisplayMember = "Name";
            _LockTypeListBox.ValueMember = "Id";
        }

        #region Private methods

        private void OnSystemUserFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel also ends up here, because Close raises FormClosing.
            ExceptionEventHandler.Run(RaiseFormClosing, sender, e);
        }
        #endregion
        public void RefreshData()
        {

            // Raised directly with null event args, not through ExceptionEventHandler.
            RaiseRefreshData(this, null);
        }

        private void OnConfirmClick(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseSave, sender, e);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        #region ISysObjectForm Members

        public SystemObjectsContextData ExtractSystemObjectsContextData() {
            // Only the selected list position and the description go back; the name and type boxes
            // are not included.
            return new SystemObjectsContextData(
                   _LockTypeListBox.SelectedIndex,
                   _DescriptionTextEdit.Text);
        }

        public bool ValidateInput()
        {
            // Validation is handed the form's top-level Controls collection.
            var ret = ValidatorUtils.ValidateInput(this.Controls);
            return ret;
        }

        #endregion

        #region ISiterectedForm Members

        /// <summary>
        /// These explicit INcForm members forward to the inherited Form properties.
        /// </summary>
        Form INcForm.MdiParent
        {
            get { return this.MdiParent; }
            set { this.MdiParent = value; }
        }

        bool INcForm.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        #endregion
    }
}
