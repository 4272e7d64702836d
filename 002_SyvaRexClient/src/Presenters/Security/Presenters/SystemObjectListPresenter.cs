using System;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Controls;

namespace SyvaRex.Client.Presenters.Security.Presenters
{
    /// <summary>
    /// Presenter of the list of system objects. The objects are registered by the application
    /// itself, so they are only edited (lock type and description) in the system object form.
    /// </summary>
    public class SystemObjectListPresenter : ATablePresenter
    {
        private readonly ISystemObjectListForm _SystemObjectListView;

        public SystemObjectListPresenter(ISystemObjectListForm view, Type dtoType)
            : base(dtoType)
        {
            _SystemObjectListView = view;
        }

        public void Initialize()
        {
            BuildGuiAndInitData(_SystemObjectListView);
            SubscribeToWindowsDesktopViewEvents();
        }

        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            _SystemObjectListView.RaiseEdit += (sender, e) => Execute(EditRecord);
            _SystemObjectListView.OnTableDoubleClick += (sender, e) => Execute(EditRecord);
            _SystemObjectListView.RaiseRefreshData += (sender, e) => ExecuteSafe(RefreshData);
            SubscribeToCommonTableViewEvents();
        }

        public void RefreshData()
        {
            RefreshData(_SystemObjectListView);
        }

        private void EditRecord()
        {
            object id = _SystemObjectListView.GetSelectedObjectId(null);
            if (id != null)
            {
                _SystemObjectListView.ShowSystemObjectForm(id);
            }
        }
    }
}
