/*
 * Makes a Windows Forms menu item act as a module controller. Each instance creates and owns a
 * ModuleControllerManager, and the module settings and docking-form calls are all forwarded to it.
 * Name and Checked are the exceptions: they map onto the menu item's own properties, so they
 * always match what the menu shows.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using log4net;

namespace SyvaRex.Client.Controls.Core.Common.Actions{
	public class MenuModuleController: ToolStripMenuItem,IModuleController,ICheckable{
        private static readonly ILog _Log = LogManager.GetLogger(typeof(MenuModuleController));
        
        /// <summary>
        /// Assigned once in the constructor and never replaced, so every forwarding member below
        /// reads and writes the same manager.
        /// </summary>
        private readonly ModuleControllerManager _Manager ;

        public MenuModuleController(){
			_Manager= new ModuleControllerManager();
        }

		public void ShowDockingForm(Control control,System.Drawing.Image image){
			_Manager.ShowDockingForm(control, image);
        }

		public void ShowDockingForm(Control control, System.Drawing.Image image, Type editFormType){
			_Manager.ShowDockingForm(control, image, editFormType);
		}

		public string MenuId{
			get { return _Manager.MenuId; }
			set { _Manager.MenuId = value; }
		}

		public Type ModuleType{
			get { return _Manager.ModuleType; }
			set { _Manager.ModuleType = value; }
		}

		/// <summary>
		/// Explicit implementation, so IModuleController callers set the menu item's own Name
		/// rather than a value held in the manager.
		/// </summary>
		string IModuleController.Name{
			get { return Name; }
			set { Name = value; }
		}

		public string ParentMenuId{
			get { return _Manager.ParentMenuId; }
			set { _Manager.ParentMenuId = value; }
		}

		public bool ShowDialog{
			get { return _Manager.ShowDialog; }
			set { _Manager.ShowDialog = value; }
		}

		public IModuleForm ModuleForm{
			get { return _Manager.ModuleForm; }
			set { _Manager.ModuleForm = value; }
		}

		public Type DtoType{
			get { return _Manager.DTOType; }
			set { _Manager.DTOType = value; }
		}

		public int RecordsPerPage{
			get { return _Manager.RecordsPerPage; }
			set { _Manager.RecordsPerPage = value; }
		}

		/// <summary>
		/// This typed property hides ToolStripItem.Tag. Code that holds the item as a ToolStripItem
		/// still reaches the base object Tag, not the manager's.
		/// </summary>
		public IModuleController Tag{
			get { return _Manager.Tag; }
			set { _Manager.Tag = value; }
		}

		public AAction Action{
			get { return _Manager.Action; }
			set { _Manager.Action = value; }
		}

		/// <summary>
		/// Maps ICheckable onto the menu item's own check mark, so checking through the interface
		/// updates the menu directly.
		/// </summary>
		bool ICheckable.Checked{
			get { return Checked; }
			set { Checked = value; }
		}
	}
}
