/*
 * Extends IEntityView with add, edit, delete and double-click events, and with methods that the
 * caller answers through: the selected id, edit and add forms that take a parent entity, a yes-no
 * box, and row removal.
 */
namespace SyvaRex.Client.Presenters.Core.Presenters
{
	using System;
	using SyvaRex.Client.Common.Core.ValueObjects;
	using SyvaRex.Client.Controls.Dx.Core.Controls;
	using SyvaRex.Server.Data.Core.Entity;

	public interface IChildEntityManagableView : IEntityView
	{
		event NcGridControlDoubleClickEventHandler OnTableDoubleClick;
		event EventHandler RaiseEdit;
		event EventHandler RaiseDelete;
		event EventHandler RaiseAdd;

		Object GetSelectedObjectId();

		void ShowErrorMessage(String message, String title);

		void ShowEditForm(Type tableContainingType, object selectedId, String collectionPropertyName, IGenericBaseEntity parentEntity);

		void ShowAddForm(Type ownerEntity, IGenericBaseEntity parent);

		/// <summary>
		/// Returns void, so the answer has to come back through the AnswerArg object or other
		/// state.
		/// </summary>
		void ShowYesNoMessageBox(object sender, AnswerArg e);

		void RemoveViewRowOrNode();
	}
}
