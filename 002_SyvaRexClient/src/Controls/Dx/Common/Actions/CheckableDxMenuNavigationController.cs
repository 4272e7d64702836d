using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Controls.Dx.Common.Actions
{
    /// <summary>
    /// A menu item of the DevExpress main menu with a check mark, for a choice among several
    /// (for example the language of the user interface): it runs its action, which sets the
    /// check marks through ICheckable. Otherwise it works as DxMenuModuleController does.
    /// </summary>
    public class CheckableDxMenuNavigationController : BarCheckItem, IModuleController, ICheckable
    {
        private readonly ModuleControllerManager _Manager;

        public CheckableDxMenuNavigationController()
        {
            _Manager = new ModuleControllerManager();
            _Manager.Tag = this;
        }

        #region IModuleController

        public void ShowDockingForm(Control control, Image image)
        {
            _Manager.ShowDockingForm(control, image);
        }

        public void ShowDockingForm(Control control, Image image, Type editFormType)
        {
            _Manager.ShowDockingForm(control, image, editFormType);
        }

        public AAction Action
        {
            get { return _Manager.Action; }
            set { _Manager.Action = value; }
        }

        public string MenuId
        {
            get { return _Manager.MenuId; }
            set { _Manager.MenuId = value; }
        }

        public string ParentMenuId
        {
            get { return _Manager.ParentMenuId; }
            set { _Manager.ParentMenuId = value; }
        }

        public Type ModuleType
        {
            get { return _Manager.ModuleType; }
            set { _Manager.ModuleType = value; }
        }

        public Type DtoType
        {
            get { return _Manager.DTOType; }
            set { _Manager.DTOType = value; }
        }

        public int RecordsPerPage
        {
            get { return _Manager.RecordsPerPage; }
            set { _Manager.RecordsPerPage = value; }
        }

        public bool ShowDialog
        {
            get { return _Manager.ShowDialog; }
            set { _Manager.ShowDialog = value; }
        }

        public IModuleForm ModuleForm
        {
            get { return _Manager.ModuleForm; }
            set { _Manager.ModuleForm = value; }
        }

        #endregion
    }
}
