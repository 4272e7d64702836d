/*
 * Makes a tree node act as a menu module controller by forwarding every IModuleController member
 * except the name to a private ModuleControllerManager. The node itself stores no menu state.
 * Callers set the menu ids, module and DTO types, dialog flag, page size and action on the node,
 * and the manager keeps them. ShowDockingForm hands a control and image, and optionally an edit
 * form type, to the manager to display. The interface's Name is mapped onto TreeNode.Name, so the
 * tree label key and the controller name are one value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using log4net;

namespace SyvaRex.Client.Controls.Core.Common.Actions
{
    public class TreeMenuModuleController : TreeNode, IModuleController
    {
        /// <summary>
        /// Holds all controller state; it is created once per node and is readonly, so each
        /// forwarded property reads back what was last written through this node.
        /// </summary>
        private readonly ModuleControllerManager _Manager;
        private static readonly ILog _Log = LogManager.GetLogger(typeof (TreeMenuModuleController));

        #region Constructores

        public TreeMenuModuleController()
        {
            _Manager = new ModuleControllerManager();
        }

        #endregion

        #region Metodos

        public void ShowDockingForm(Control control, Image image)
        {
            _Manager.ShowDockingForm(control, image);
        }

        public void ShowDockingForm(Control control, Image image, Type editFormType)
        {
            _Manager.ShowDockingForm(control, image, editFormType);
        }

        #endregion

        #region Propiedades

        public string MenuId
        {
            get { return _Manager.MenuId; }
            set { _Manager.MenuId = value; }
        }

        public bool Enabled
        {
            get { return _Manager.Enabled; }
            set { _Manager.Enabled = value; }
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

        public IModuleForm ModuleForm
        {
            get { return _Manager.ModuleForm; }
            set { _Manager.ModuleForm = value; }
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

        /// <summary>
        /// Explicit implementation, so the controller name is stored in the TreeNode itself rather
        /// than in the manager.
        /// </summary>
        string IModuleController.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>
        /// Hides TreeNode.Tag with a typed controller reference kept in the manager; code holding
        /// the node as a plain TreeNode reads the base Tag instead.
        /// </summary>
        public IModuleController Tag
        {
            get { return _Manager.Tag; }
            set { _Manager.Tag = value; }
        }

        public AAction Action
        {
            get { return _Manager.Action; }
            set { _Manager.Action = value; }
        }

        #endregion
    }
}
