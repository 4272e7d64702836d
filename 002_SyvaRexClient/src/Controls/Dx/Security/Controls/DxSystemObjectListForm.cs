using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.NcDelegates;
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
    /// The system objects module: the actions, web actions and entity types the application
    /// registered. The objects are only edited (lock type and description) in the system object
    /// form, never added or deleted here.
    /// </summary>
    public class DxSystemObjectListForm : DxGenericTableForm, ISystemObjectListForm
    {
        private SystemObjectListPresenter _Presenter;

        public new event EventHandler RaiseRefreshData;

        public DxSystemObjectListForm()
        {
        }

        public DxSystemObjectListForm(Type entityDataType)
            : base(entityDataType)
        {
        }

        /// <summary>
        /// A user without the permission to see the objects gets the reason as an information
        /// message and an empty list.
        /// </summary>
        protected override void InitPresenter(System.Windows.Forms.Control parent, Type dtoDataType)
        {
            try
            {
                _Presenter = new SystemObjectListPresenter(this, dtoDataType);
                _Presenter.Initialize();
            }
            catch (PermissionException exc)
            {
                string message = LocalizationManager.GetLocalizedText(exc.GetType().Name) + exc.Message;
                ANcFactory.Instance().CreateInfoMessageBox(message);
            }
        }

        /// <summary>
        /// Objects are registered by the application, so there is no add, copy or delete.
        /// </summary>
        protected override void RegisterActions()
        {
            if (_RegisterActions)
            {
                _ActionsManager.AddSupportedAction("RefreshData", RefreshData);
                _ActionsManager.AddSupportedAction("EditRecord", EditRecord);
                _ActionsManager.AddSupportedAction("Preview", PreviewGrid);
                _ActionsManager.AddSupportedAction("Print", PrintGrid);
                _ActionsManager.AddSupportedAction("Export", ExportGrid);
                _ActionsManager.AddSupportedAction("ResetGridLayout", new ActionModuleHandler(ResetGridLayout));
            }
        }

        protected override void RefreshData(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(delegate { RefreshData(); }, sender, e);
        }

        public void RefreshData()
        {
            if (_Presenter != null)
            {
                _Presenter.RefreshData();
            }
        }

        /// <summary>
        /// Opens the system object form of the object; a save there refreshes the list.
        /// </summary>
        public void ShowSystemObjectForm(object idEntity)
        {
            NcSplashScreen.Start();
            try
            {
                ISystemObjectForm form = ANcFactory.Instance().CreateSystemObjectForm(idEntity);
                NcSplashScreen.Stop();
                form.RaiseRefreshData += delegate { ExceptionEventHandler.Run(RaiseRefreshData, null, null); };
                form.ShowDialog();
            }
            catch (Exception exc)
            {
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
