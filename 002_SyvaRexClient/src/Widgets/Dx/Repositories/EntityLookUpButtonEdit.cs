/*
 * Implements the button editor that a vertical-grid row uses to pick a related entity. A click on
 * one of its buttons, told apart by Tag, opens either a lookup form or a generic entity form for
 * adding or editing. When the lookup form reports a selection, the grid closes the in-place
 * editor. When an entity form reports refreshed data that carries an entity, the row's repository
 * item receives that entity's id and the editor closes. The grid and the row are captured on each
 * click and reused by the event handlers that fire later.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using SyvaRex.Client.Widgets.Dx.Repositories;
using DevExpress.XtraVerticalGrid.Rows;
using System.ComponentModel;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Controls.Dx.Core.Controls;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
    public class EntityLookUpButtonEdit : ButtonEdit
    {
        static EntityLookUpButtonEdit()
        {
            // Registering in the static constructor puts the editor type into the DevExpress
            // registry before any instance is created, so the grid can create the editor by
            // EditorTypeName.
            RepositoryItemEntityLookUpButtonEdit.Register();
        }

        private DevExpress.XtraVerticalGrid.Rows.EditorRow _EditorRow;
        private NcVGridControl _GridControl;


        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {            
            // The editor expects to sit directly in an NcVGridControl; the cast throws for any
            // other parent.
            _GridControl = (NcVGridControl)Parent;
            _EditorRow = Properties.EditorRow;
                        
            // Settings are read from the row's RowEdit rather than from this instance's
            // Properties, so the ids and types come from the item the row owns.
            RepositoryItemEntityLookUpButtonEdit properties = (RepositoryItemEntityLookUpButtonEdit)_EditorRow.Properties.RowEdit;
            if (buttonInfo.Button.Tag != null)
            {
                if ("LookUp".Equals(buttonInfo.Button.Tag))
                {
                    ILookupForm form = ANcFactory.Instance().CreateLookupForm(_EditorRow, properties.ManyToOneDTOType, properties.SelectedEntityId);
                    NcSplashScreen.Stop();
                    SubcribeToChildFormEvents(form);
                    form.ShowDialog();
                }
                else if ("Add".Equals(buttonInfo.Button.Tag))
                {
                    OpenGenericEntityComponent(properties.AssociatedProperty.PropertyType, null, true, this, null);
                }
                else if ("Edit".Equals(buttonInfo.Button.Tag))
                {
                    OpenGenericEntityComponent(properties.AssociatedProperty.PropertyType, properties.SelectedEntityId, false, this, null);
                }
            }
            // The base handler runs after every click, including clicks on buttons with an unknown
            // tag or a null tag.
            base.OnClickButton(buttonInfo);
        }

        private void SubcribeToChildFormEvents(ILookupForm form)
        {
            form.RaiseEntitySelected += new EventHandler(OnRaiseEntitySelected);
        }

        void OnRaiseEntitySelected(object sender, EventArgs e)
        {
            _GridControl.CloseEditor();
        }

        public void OpenGenericEntityComponent(Type entityType, object idEntity, bool addMode, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run((o, args) =>
            {
                OnOpenGenericEditForm(entityType, idEntity, addMode);
            }, sender, e);
        }

        private void OnOpenGenericEditForm(Type entityType, object idEntity, bool addMode)
        {
            IEntityManageableWindowsComponent form = (IEntityManageableWindowsComponent)ANcFactory.Instance().CreateGenericEntityForm(entityType, idEntity, addMode, false);
            // The cast picks the overload that subscribes to RaiseRefreshData rather than the
            // lookup form's selection event.
            SubcribeToChildFormEvents((IEntityManageableComponent)form);
            NcSplashScreen.Stop();
            form.ShowDialog();
        }

        private void SubcribeToChildFormEvents(IEntityManageableComponent editForm)
        {
            ((IEntityManageableWindowsComponent)editForm).RaiseRefreshData += new EventHandler(OnGenericEntityFormRaiseRefreshData);
        }


        void OnGenericEntityFormRaiseRefreshData(object sender, EventArgs e)
        {
            // The handler assumes the event arguments are ContextData carrying an EntityContext;
            // any other arguments throw an InvalidCastException.
            ContextData data = (ContextData)e;
            EntityContext context = (EntityContext)data.Value;
            RepositoryItem repositoryItem3 = _EditorRow.Properties.RowEdit;
            // A null entity leaves the row's value unchanged and the editor open.
            if (context.Entity != null)
            {               
                ((RepositoryItemEntityLookUpButtonEdit)repositoryItem3).SetSelectedEntityId(_EditorRow, context.Entity.Id);
                _GridControl.CloseEditor();
            }
        }

        public override string EditorTypeName
        {
            get
            {
                return RepositoryItemEntityLookUpButtonEdit.EntityLookUpButtonEditName;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemEntityLookUpButtonEdit Properties
        {
            get { return base.Properties as RepositoryItemEntityLookUpButtonEdit; }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (e.Cancel)
            {
                return;
            }
            if (this.Properties.IsRequired && (EditValue == null))
            {
                string str = "The data is required";
                // A standalone editor shows the message as error text, while an in-place editor
                // throws a WarningException instead.
                if (InplaceType == InplaceType.Standalone)
                {
                    ErrorText = str;
                }
                else
                {
                    throw new WarningException(str);
                }
            }
        }
    }
}
