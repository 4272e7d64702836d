/*
 * Makes a navigation-bar item also act as a module controller. Every IModuleController property
 * and docking-form call forwards to a private ModuleControllerManager that the constructor
 * creates. Settings made through this item are therefore stored only in that manager, and its
 * docking-form methods act on them. ShowChildModuleForm overrides the base item and routes to the
 * manager's child docking form for a one-to-many context.
 */
namespace SyvaRex.Client.Controls.Core.Common.Actions
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using log4net;

	using SyvaRex.Client.Common.Presentation.Actions;
	using SyvaRex.Client.Common.Presentation.Actions.System;
	using SyvaRex.Client.Common.Presentation.Forms;
	using SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar;
	using SyvaRex.Server.Data.Core.Entity;

	public class NavigationModuleController : NavigationItem, IModuleController
	{
		/// <summary>
		/// Holds all controller state for this item; readonly and created once per instance, so the
		/// properties below always read and write the same manager.
		/// </summary>
		private readonly ModuleControllerManager _Manager;

		public NavigationModuleController(Icon icon, string name, string text, bool enabled) : base(icon, name, text, enabled)
		{
			_Manager = new ModuleControllerManager();
		}

		#region IModuleController Members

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

		public IModuleForm ModuleForm
		{
			get { return _Manager.ModuleForm; }
			set { _Manager.ModuleForm = value; }
		}

		public Type DtoType
		{
			// Forwards to the manager's DTOType, which is spelled differently from this property.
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

		public AAction Action
		{
			get { return _Manager.Action; }
			set { _Manager.Action = value; }
		}

		public void ShowDockingForm(Control control, Image image)
		{
			_Manager.ShowDockingForm(control, image);
		}

		public void ShowDockingForm(Control control, Image image, Type editFormType)
		{
			_Manager.ShowDockingForm(control, image, editFormType);
		}

		/// <summary>
		/// Opens the manager's child docking form, not ShowDockingForm, passing the one-to-many
		/// context through unchanged.
		/// </summary>
		public override void ShowChildModuleForm(Control control, OneToManyContext data)
		{
			_Manager.ShowChildDockingForm(control, data);
		}

		#endregion

		#region Logging

		private static readonly ILog _Log = LogManager.GetLogger(typeof(NavigationModuleController));

		#endregion
	}
}
