using System;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Controls;

namespace SyvaRex.Client.Presenters.Security.Presenters
{
    /// <summary>
    /// Presenter of the list of system roles: roles are added and edited in the role form and
    /// deleted from the list.
    /// </summary>
    public class SystemRoleListPresenter : ATablePresenter
    {
        private readonly ISystemRoleListForm _SystemRoleListView;

        public SystemRoleListPresenter(ISystemRoleListForm view, Type dtoType)
            : base(dtoType)
        {
            _SystemRoleListView = view;
        }

        public void Initialize()
        {
            BuildGuiAndInitData(_SystemRoleListView);
            SubscribeToWindowsDesktopViewEvents();
        }

        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            _SystemRoleListView.RaiseAdd += (sender, e) => Execute(AddRecord);
            _SystemRoleListView.RaiseEdit += (sender, e) => Execute(EditRecord);
            _SystemRoleListView.OnTableDoubleClick += (sender, e) => Execute(EditRecord);
            _SystemRoleListView.RaiseDelete += (sender, e) => ExecuteSafe(DeleteRecord);
            _SystemRoleListView.RaiseRefreshData += (sender, e) => ExecuteSafe(RefreshData);
            SubscribeToCommonTableViewEvents();
        }

        public void RefreshData()
        {
            RefreshData(_SystemRoleListView);
        }

        private void AddRecord()
        {
            _SystemRoleListView.ShowSystemRoleForm(null);
        }

        private void EditRecord()
        {
            object id = _SystemRoleListView.GetSelectedObjectId(null);
            if (id != null)
            {
                _SystemRoleListView.ShowSystemRoleForm(id);
            }
        }
    }
}
