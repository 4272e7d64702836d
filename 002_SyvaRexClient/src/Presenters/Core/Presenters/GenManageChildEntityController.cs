/*
 * Handles child-entity add and delete for views that are Windows manageable components. Adding a
 * child opens a form on the view itself, and deleting routes the record to a many-to-many or
 * one-to-many delete based on the owner type. After a delete succeeds, the matching grid row is
 * removed from the view.
 */
using System;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Common.Security;

using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Client.Controls.Core.Common.Managers;


namespace SyvaRex.Client.Presenters.Core.Presenters
{
    public partial class GenManageChildEntityController : ManageChildEntityController
    {
        public GenManageChildEntityController(IChildEntityManagableView view, IGenericBaseEntity entity, Type tableContainingType, string collectionPropertyName)
            : base(view, entity, tableContainingType, collectionPropertyName)
        {
        }

        protected override void ShowAddForm(Type ownerEntity, IGenericBaseEntity parent)
        {
            // A many-to-many edit calls the one-argument ShowAddChildEntityForm without the
            // parent. Other Windows component views get the parent as well, and any other view
            // falls back to the base behaviour.
            if (IsManyToManyEdit(ownerEntity))
            {
                ((IEntityManageableWindowsComponent)_View).ShowAddChildEntityForm(ownerEntity);
            }
            else if (_View is IEntityManageableWindowsComponent)
            {
                ((IEntityManageableWindowsComponent)_View).ShowAddChildEntityForm(ownerEntity, parent);
            }
            else
            {
                base.ShowAddForm(ownerEntity, parent);
            }
        }

        protected override void DeleteChildRecord(Type ownerEntity, string collectionName, object id)
        {
            // _View is cast without a check, so deleting needs a view that implements
            // IEntityManageableWindowsComponent. parentView may be null when there is no parent
            // form.
            IEntityManageableWindowsComponent parentView = ((IEntityManageableWindowsComponent)_View).ParentManageableForm;
            bool areDeleted;
            // An owner type derived from GenericBaseDTO is deleted as a many-to-many link; any
            // other type is deleted as a one-to-many child.
            if (typeof(GenericBaseDTO).IsAssignableFrom(ownerEntity))
            {
                areDeleted = DeleteManyToManyRecord(ownerEntity, id, parentView, false);
            }
            else
            {
                areDeleted = DeleteOneToManyRecord(ownerEntity, id, parentView);
            }
            // The grid row is removed only when the delete reports success, so a declined prompt
            // or a failed delete leaves the row in place.
            if (areDeleted)
            {
               ((IEntityManageableWindowsComponent)_View).RemoveDataGridViewRow();
            }
        }
        
        private bool DeleteOneToManyRecord(Type ownerEntity, object id, IMasterDetailManageableWindowsComponent parentView)
        {
            // With no parent form, the controller's own collection property name is used;
            // otherwise the parent form's CollectionName is used.
            string cp = ((IEntityManageableWindowsComponent)_View).ParentManageableForm == null ? _CollectionPropertyName : parentView.CollectionName;
            DeleteManager manager = new DeleteManager();
            // The view's ShowYesNoMessageBox is passed as a callback, so the confirmation that
            // DeleteManager asks for is shown by the view.
            bool isDeleted = manager.DeleteOneToManyCollectionEntity(ownerEntity, id, cp, new DeleteManager.MessageBoxYesNo(((IEntityManageableWindowsComponent)_View).ShowYesNoMessageBox));            
            return isDeleted;
        }
    }
}
