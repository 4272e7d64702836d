/*
 * Shows the list of system users and hands loading and refreshing to a SystemUserListPresenter,
 * which receives this form as its view. InitPresenter builds and initializes the presenter. A
 * PermissionException raised there is shown to the user as a localized message rather than passed
 * on. Refresh requests from the base table form, and from the user-edit dialog, pass through
 * ExceptionEventHandler.Run and then reach the presenter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Security.Controls;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Client.Presenters.Security.Presenters;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.SystemData.Exceptions;

namespace SyvaRex.Client.Controls.Core.Security.Controls
{
    /// <summary>
    /// List of system users.
    /// </summary>
    public class DxSystemUsersForm : DxGenericTableForm, ISystemUserListForm
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(DxSystemUsersForm));

        private IContainer components;
        /// <summary>
        /// Assigned in InitPresenter; RefreshData calls into it, so InitPresenter has to run before
        /// any refresh.
        /// </summary>
        private SystemUserListPresenter _Presenter;

        #region Constructors

        public DxSystemUsersForm()
        {
            InitializeComponent();
        }

        public DxSystemUsersForm(Type entityDataType)
            : base(entityDataType)
        {
            InitializeComponent();
        }

        #endregion

        #region DisposePattern

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not during finalization; base
            // cleanup runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "DxSystemUsersForm";
        }

        #region Presenter

        protected override void InitPresenter(Control parent, Type dtoDataType)
        {
            try
            {
                _Presenter = new SystemUserListPresenter(this, dtoDataType);
                _Presenter.Initialize();
            }
            catch (PermissionException permissionException)
            {
                // The localized text is looked up by the exception's type name, and the
                // exception's own message is appended after it.
                var message = LocalizationManager.GetLocalizedText(permissionException.GetType().Name) + 
                              permissionException.Message;
                NcMessageBox.ShowMessage(message, permissionException);
            }
        }
		
        protected override void RefreshData(object key, object sender, EventArgs e)
        {
            // The key is not used; the refresh runs under ExceptionEventHandler with the original
            // sender and event args.
            ExceptionEventHandler.Run((c, f) => RefreshData(), sender, e);
        }

        /// <summary>
        /// Reload the list of system users.
        /// </summary>
        public void RefreshData()
        {
            _Presenter.RefreshData();
        }

        #endregion

        #region ISystemUserListForm Interface

        /// <summary>
        /// Open the form to set a user's password
        /// </summary>
        /// <param name="idSystemUser"></param>
        public void ShowSetPasswordForm(object idSystemUser)
        {
            var frmSetPasswordForm = global::SyvaRex.Client.Common.ANcFactory.Instance().CreateSetPasswordForm(idSystemUser);
            // Modal: this call returns only after the password dialog closes.
            frmSetPasswordForm.ShowDialog();
        }

        /// <summary>
        /// Show the form to register a new user
        /// </summary>
        public void ShowSystemUserForm(object idEntity)
        {
            var systemUserForm = global::SyvaRex.Client.Common.ANcFactory.Instance().CreateSystemUserForm(idEntity);
            // Subscribed before ShowDialog, so refresh requests the modal dialog raises while it
            // is open reload this list, passing null sender and args.
            systemUserForm.RaiseRefreshData += (c, e) => ExceptionEventHandler.Run((f, g) => RefreshData(), null, null);
            systemUserForm.ShowDialog();
        }
        #endregion
    }
}
