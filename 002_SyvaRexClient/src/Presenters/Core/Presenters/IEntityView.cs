/*
 * Declares a view over an IGenericBaseEntity: three save and closing events, loading data from a
 * DataContext, yes-no-cancel prompts, modification checks, refresh and validation.
 */
namespace SyvaRex.Client.Presenters.Core.Presenters
{
	using System;
	using System.Windows.Forms;
	using SyvaRex.Server.Common.Attributes.Validation;
	using SyvaRex.Server.Data.Core.Entity;

	public interface IEntityView
	{
		event EventHandler RaiseSave;
		event EventHandler RaiseSaveAndClose;
		event EventHandler RaiseFormClosing;

		void LocalizeFormTitle(string titleKey, object additionalData);

		void LoadData(DataContext dataContext);

		DialogResult ShowYesNoCancel(string message, string caption);
		
		DialogResult ShowYesNoCancel(string message, string caption, MessageBoxDefaultButton defaultButton);

		bool IsModified(IGenericBaseEntity entity);

		void Close();

		void RefreshData(IGenericBaseEntity entity);

		/// <summary>
		/// Returns void, so validation results have to be recorded in the Notification that is
		/// passed in, or in other state.
		/// </summary>
		void ValidateDataInput(Notification notification);
	}
}
