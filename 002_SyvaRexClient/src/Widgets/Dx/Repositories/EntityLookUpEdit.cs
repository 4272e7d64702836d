/*
 * Drives a lookup editor hosted in a vertical grid whose extra Add and Edit buttons open a generic
 * entity form, then reload the lookup list and select the saved entity when that form asks for a
 * refresh. Button clicks are routed by the button Tag that
 * RepositoryItemEntityLookUpEdit.CreateDefaultButton assigns. When the repository item has a
 * subscriber for its add or edit event, that event is raised instead of opening the form. The grid
 * and editor row are captured on each click and read back later by the refresh handler. Validation
 * rejects a null value on editors marked as required.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Events;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Core;
using SyvaRex.Client.Properties;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Widgets.Dx.Repositories;
using SyvaRex.Client.Common.Presentation.Exceptions;

namespace SyvaRex.Client.Widgets.Dx.Repositories {
	/// <summary> Custom component implementation.</summary>
	public class EntityLookUpEdit : LookUpEdit {
		private EditorRow _EditorRow;
		private NcVGridControl _GridControl;

		#region Init
		/// <summary>
		/// Registering in the static constructor makes the editor class known to the DevExpress
		/// editor registry before any instance is created.
		/// </summary>
		static EntityLookUpEdit() {
			RepositoryItemEntityLookUpEdit.Register();
		}

		public EntityLookUpEdit() {
		}
		#endregion

		/// <summary>
		/// Captures the parent control as an NcVGridControl along with the editor row, then acts on
		/// the clicked button's Tag. With no editor row the method returns at once, so even the
		/// base click handling is skipped.
		/// </summary>
		protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo) {

			_GridControl = (NcVGridControl)((Control)this).Parent;
			this._EditorRow = this.Properties.EditorRow;
			if (this._EditorRow == null) {
				return;
			}
			RepositoryItemEntityLookUpEdit repositoryItemEntityLookUpEdit = (RepositoryItemEntityLookUpEdit)this._EditorRow.Properties.RowEdit;
			object tag = buttonInfo.Button.Tag;
			if (tag != null) {
				if (("Add").Equals(tag)) {
					if (repositoryItemEntityLookUpEdit.IsAddItemEventNull) {
						// No add handler is attached, so the generic form opens in add mode with
						// no id. The entity type is the associated property's type when one is
						// set, otherwise AssociatedType.
						OpenGenericEntityComponent(
							repositoryItemEntityLookUpEdit.AssociatedProperty == null ? repositoryItemEntityLookUpEdit.AssociatedType
							: repositoryItemEntityLookUpEdit.AssociatedProperty.PropertyType
							, null, true, this, null);
					}
					else {
						this.Properties.OnAddItemEvent(new EventArgs());
					}
				}
				if (("Edit").Equals(tag)) {
					// The grid editor is closed before the form opens. The row's current value is
					// then passed as the id of the entity to edit, and the form opens in edit
					// mode.
					this._GridControl.CloseEditor();
					if (repositoryItemEntityLookUpEdit.IsEditItemEventNull) {
						OpenGenericEntityComponent(
							repositoryItemEntityLookUpEdit.AssociatedProperty == null ? repositoryItemEntityLookUpEdit.AssociatedType
							: repositoryItemEntityLookUpEdit.AssociatedProperty.PropertyType
							, this._EditorRow.Properties.Value, false, this, null);
					}
					else {
						this.Properties.OnEditItemEvent(new EventArgs());
					}
				}
			}
			// Reached for every button, including the drop-down, so the standard lookup behaviour
			// still runs after the Add and Edit handling.
			base.OnClickButton(buttonInfo);
		}

		/// <summary>
		/// The form opening runs through ExceptionEventHandler.Run, which receives the caller's
		/// sender and event args unchanged.
		/// </summary>
		public void OpenGenericEntityComponent(Type entityType, object idEntity, bool addMode, object sender, EventArgs e) {
			ExceptionEventHandler.Run(delegate(object s, EventArgs c) {
				OnOpenGenericEditForm(entityType, idEntity, addMode);
			}, sender, e);
		}

		/// <summary>
		/// Builds the form through the factory and subscribes to its refresh event before showing
		/// it. This order matters because ShowDialog blocks, so a later subscription would miss
		/// refreshes raised while the form is open. The splash screen is stopped next, and the form
		/// opens modal or modeless according to the logged user's settings.
		/// </summary>
		private void OnOpenGenericEditForm(Type entityType, object idEntity, bool addMode) {
			IEntityManageableWindowsComponent genericForm = (IEntityManageableWindowsComponent)ANcFactory.Instance()
				.CreateGenericEntityForm(entityType, idEntity, addMode, false);

			SubcribeToChildFormEvents(genericForm);

			NcSplashScreen.Stop();
			genericForm.TopMost = NcApplication.LoggedUserSettings.TopMostGenericEntityForms;
			if (NcApplication.LoggedUserSettings.ShowDialogGenericEntityForms) {
				genericForm.ShowDialog();
			}
			else {
				genericForm.Show();
			}
		}

		public void SubcribeToChildFormEvents(IEntityManageableComponent editEntityForm) {
			((IEntityManageableWindowsComponent)editEntityForm).RaiseRefreshData += OnGenericEntityFormRaiseRefreshData;
		}

		private void OnGenericEntityFormRaiseRefreshData(object sender, EventArgs e) {
			// The event args must be a ContextData whose Value is an EntityContext; any other
			// argument type fails on these casts.
			ContextData ctxData = (ContextData)e;
			EntityContext ctxEntity = (EntityContext)ctxData.Value;
			// Reloads the full list for the associated property's type, or for AssociatedType when
			// no property is set, and sorts it into the row's repository item. When an entity came
			// back, it is selected by its Id and the grid editor is closed.
			var list = Remote.GetInstance().LoadEntityList(Properties.AssociatedProperty == null ? Properties.AssociatedType : Properties.AssociatedProperty.PropertyType);
			RepositoryItem editor = _EditorRow.Properties.RowEdit;
			((RepositoryItemEntityLookUpEdit)editor).SetSortedDataSource(list);
			if (ctxEntity.Entity != null) {
				((RepositoryItemEntityLookUpEdit)editor).SetValueId(_EditorRow, ctxEntity.Entity);
				((VGridControlBase)_GridControl).CloseEditor();
			}
		}

		#region Properties
		public override string EditorTypeName {
			get { return RepositoryItemEntityLookUpEdit.EntityLookUpEditName; }
		}

#pragma warning disable 0109
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public new RepositoryItemEntityLookUpEdit Properties {
			get { return base.Properties as RepositoryItemEntityLookUpEdit; }
		}
#pragma warning restore 0109
		#endregion

		/// <summary>
		/// Runs only when the base validation did not cancel. For a required editor with a null
		/// value, a standalone editor shows the message as error text, while an in-place editor
		/// throws a WarningException instead.
		/// </summary>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
			base.OnValidating(e);
			if (e.Cancel) {
				return;
			}
			if (this.Properties.IsRequired && EditValue == null) {
				string msg = "The data is required";
				if (InplaceType == InplaceType.Standalone) {
					base.ErrorText = msg;
				}
				else {
					throw new System.ComponentModel.WarningException(msg);
				}
			}
		}
	}
}
