/*
 * Table form that lists system roles and hands data loading to a SystemRoleListPresenter, which
 * InitPresenter creates and initializes. RefreshData must not run before InitPresenter has
 * assigned the presenter. Base-class refresh requests are wrapped in ExceptionEventHandler and
 * passed on to the presenter. ShowSystemRoleForm opens a modal detail form for one entity and
 * forwards that form's refresh event as this form's RaiseRefreshData.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Security.Controls;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Client.Presenters.Security.Presenters;
using SyvaRex.Server.Data.SystemData;

namespace SyvaRex.Client.Controls.Core.Security.Controls
{
    public partial class DxSystemRoleListForm : DxGenericTableForm, ISystemRoleListForm
    {
        private SystemRoleListPresenter _Presenter;

        public event EventHandler RaiseRefreshData;

        public DxSystemRoleListForm()
        {
            InitializeComponent();
        }

        public DxSystemRoleListForm(Type entityDataType)
            : base(entityDataType)
        {
            InitializeComponent();

        }

        /// <summary>
        /// On PermissionException, a localized info message is shown, keyed by the exception type
        /// name and followed by the exception message, and _Presenter is left unassigned.
        /// </summary>
        protected override void InitPresenter(System.Windows.Forms.Control parent, Type dtoDataType)
        {
            try
            {
                _Presenter = new SystemRoleListPresenter(this, dtoDataType);
                _Presenter.Initialize();
            }
            catch (PermissionException exc)
            {
                string message = LocalizationManager.GetLocalizedText(exc.GetType().Name) + exc.Message;
                ANcFactory.Instance().CreateInfoMessageBox(message);
            }

        }

        /// <summary>
        /// Routes the base-class refresh through ExceptionEventHandler.Run, passing along the
        /// original sender and event args.
        /// </summary>
        protected override void RefreshData(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(delegate
            {
                RefreshData();
            }, sender, e);
        }

        public void RefreshData()
		{
			_Presenter.RefreshData();
		}

		public void ShowSystemRoleForm(Object idEntity)
		{
             NcSplashScreen.Start();
             try
             {
                 // The splash stays up only while the factory creates the form, and it is stopped
                 // before the blocking ShowDialog call.
                 ISystemRoleForm form = ANcFactory.Instance().CreateSystemRoleForm(idEntity);
                 NcSplashScreen.Stop();
                 // Re-raises the detail form's refresh as this form's RaiseRefreshData through
                 // ExceptionEventHandler.Run, with a null sender and null args.
                 form.RaiseRefreshData += delegate
                 {
                     ExceptionEventHandler.Run(RaiseRefreshData, null, null);
                 };
                 form.ShowDialog();
             }
             catch (Exception exc)
             {
                 // Any failure in creating or showing the form is reported in a message box that
                 // carries the exception. Stop also runs again in finally on every path.
                 NcSplashScreen.Stop();
                 ANcFactory.Instance().CreateSuperMessageBox(exc.Message, exc);
             }
             finally
             {
                 NcSplashScreen.Stop();

             }

		}


	}
}
