/*
 * Declares what a caller needs from a form bound to a SystemRolesEntity: four EventHandler events
 * that the form raises, and methods to load data, append users, validate input, read values back
 * and open a selection form.
 */
namespace SyvaRex.Client.Common.Security.Forms
{
	using System;
	using System.Collections;
	using SyvaRex.Client.Common.Presentation.Context;
	using SyvaRex.Client.Common.Presentation.Forms;
	using SyvaRex.Server.Data.Security.Entity;

	public interface ISystemRoleForm : INcForm
	{
		event EventHandler RaiseSave;
		event EventHandler RaiseFormClosing;
		event EventHandler RaiseAddUser;
		event EventHandler RaiseRefreshData;

		/// <summary>
		/// All five lists are non-generic IList, so any argument fits any slot and nothing checks
		/// element types at compile time; pass them in the declared order.
		/// </summary>
		void UpdateView(
			SystemRolesEntity systemRolesEntity,
			IList systemUsersInRolesList,
			IList genericBaseEntityPermissionDTOList,
			IList executableObjectPermissionsDTOList,
			IList actionPermissionsDTOList,
			IList webActionPermissionsDTOList);

		void AppendSystemUsers(IList systemUsersInRolesList);
		Boolean ValidateInput();
		void ShowInformationMessage(String message, String caption);
		SystemRolesContextData ExtractSystemRolesContextData();
		IList GetSystemUsersInRolesList();
		void OpenSelectionForm(SelectionInputContextData selectionInputContextData);
		Object GetSelectedSystemUserId();
		void RefreshData();
	}
}
