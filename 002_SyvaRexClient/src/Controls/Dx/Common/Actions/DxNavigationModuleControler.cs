/*
 * Exposes a DevExpress navigation-bar item as an IModuleController without holding module state
 * itself. Each interface property except Name, and both ShowDockingForm overloads, forward
 * unchanged to a private ModuleControllerManager created in the constructor. The item and its
 * manager therefore share one set of settings for the item's lifetime. Name reads and writes the
 * item's own Name inherited from NavBarItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using log4net;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;


namespace SyvaRex.Client.Controls.Dx.Common.Actions
{
    public class DxNavigationModuleControler : NavBarItem, IModuleController
    {
        #region Fields

        private static readonly ILog _Log = LogManager.GetLogger
            (typeof (DxNavigationModuleControler));

        /// <summary>
        /// Created once per item and never replaced; every forwarding member reads and writes this
        /// one instance.
        /// </summary>
        private readonly ModuleControllerManager _Manager;

        #endregion


        #region Constructors

        public DxNavigationModuleControler(string text)
            : base(text)
        {
            _Manager = new ModuleControllerManager();
        }

        #endregion


        #region Methods

        public void ShowDockingForm(Control control, Image image)
        {
            _Manager.ShowDockingForm(control, image);
        }

        /// <summary>
        /// Passes the edit form type to the manager as given; the item adds no handling of its own.
        /// </summary>
        public void ShowDockingForm(Control control, Image image, Type editFormType)
        {
            _Manager.ShowDockingForm(control, image, editFormType);
        }

        #endregion


        #region Interface Implementations

        #region IModuleController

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

        public Type ModuleType
        {
            get { return _Manager.ModuleType; }
            set { _Manager.ModuleType = value; }
        }

        public string ParentMenuId
        {
            get { return _Manager.ParentMenuId; }
            set { _Manager.ParentMenuId = value; }
        }

        public bool ShowDialog
        {
            get { return _Manager.ShowDialog; }
            set { _Manager.ShowDialog = value; }
        }

        /// <summary>
        /// Implemented explicitly so that naming the controller through the interface renames the
        /// nav-bar item itself, rather than storing a separate name in the manager.
        /// </summary>
        string IModuleController.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        public IModuleForm ModuleForm
        {
            get { return _Manager.ModuleForm; }
            set { _Manager.ModuleForm = value; }
        }

        /// <summary>
        /// Maps to the manager's DTOType, which is spelled differently from this property.
        /// </summary>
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

        public IModuleController Tag
        {
            get { return _Manager.Tag; }
            set { _Manager.Tag = value; }
        }

        #endregion

        #endregion
    }
}
