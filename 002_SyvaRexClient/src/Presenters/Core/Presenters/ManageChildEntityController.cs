using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Controls.Core.Common.Managers;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    /// <summary>
    /// Handles add, edit and delete of the records of one detail collection of an entity that is
    /// shown in an edit form.
    /// </summary>
    public abstract class ManageChildEntityController : APresenter
    {
        protected readonly IChildEntityManagableView _View;
        protected readonly IGenericBaseEntity _Entity;
        protected readonly Type _TableContainingType;
        protected readonly string _CollectionPropertyName;

        protected ManageChildEntityController(IChildEntityManagableView view, IGenericBaseEntity entity,
                                              Type tableContainingType, string collectionPropertyName)
        {
            _View = view;
            _Entity = entity;
            _TableContainingType = tableContainingType;
            _CollectionPropertyName = collectionPropertyName;

            _View.RaiseAdd += OnAdd;
            _View.RaiseEdit += OnEdit;
            _View.RaiseDelete += OnDelete;
            _View.OnTableDoubleClick += OnEdit;
        }

        /// <summary>
        /// True when the records of the collection are links to records of their own (shown
        /// through data transfer objects), which are picked rather than created.
        /// </summary>
        protected bool IsManyToManyEdit(Type ownerEntity)
        {
            return typeof(GenericBaseDTO).IsAssignableFrom(ownerEntity);
        }

        private void OnAdd(object sender, EventArgs e)
        {
            ExecuteSafe(() =>
            {
                if (_Entity == null || _Entity.Id == null)
                {
                    _View.ShowErrorMessage(LocalizationManager.GetLocalizedText(NcResx.SaveMasterBeforeAddDetail),
                                           LocalizationManager.GetLocalizedText(NcResx.Information));
                    return;
                }
                ShowAddForm(_TableContainingType, _Entity);
            });
        }

        private void OnEdit(object sender, EventArgs e)
        {
            ExecuteSafe(() =>
            {
                object id = _View.GetSelectedObjectId();
                if (id == null)
                {
                    _View.ShowErrorMessage(LocalizationManager.GetLocalizedText(NcResx.SelectItemBeforeEdit),
                                           LocalizationManager.GetLocalizedText(NcResx.Information));
                    return;
                }
                _View.ShowEditForm(_TableContainingType, id, _CollectionPropertyName, _Entity);
            });
        }

        private void OnDelete(object sender, EventArgs e)
        {
            ExecuteSafe(() =>
            {
                object id = _View.GetSelectedObjectId();
                if (id == null)
                {
                    _View.ShowErrorMessage(LocalizationManager.GetLocalizedText(NcResx.SelectItemBeforeDelete),
                                           LocalizationManager.GetLocalizedText(NcResx.Information));
                    return;
                }
                DeleteChildRecord(_TableContainingType, _CollectionPropertyName, id);
            });
        }

        protected virtual void ShowAddForm(Type ownerEntity, IGenericBaseEntity parent)
        {
            _View.ShowAddForm(ownerEntity, parent);
        }

        /// <summary>
        /// Deletes the child record from the collection after the user confirmed it.
        /// </summary>
        protected virtual void DeleteChildRecord(Type ownerEntity, string collectionName, object id)
        {
            DeleteManager manager = new DeleteManager();
            if (manager.DeleteOneToManyCollectionEntity(ownerEntity, id, collectionName, _View.ShowYesNoMessageBox))
            {
                _View.RemoveViewRowOrNode();
            }
        }

        /// <summary>
        /// Removes the link between the entity and the record with the id after the user
        /// confirmed it; with deleteEntity the record itself is deleted instead.
        /// </summary>
        protected bool DeleteManyToManyRecord(Type ownerEntity, object id, IMasterDetailManageableWindowsComponent parentView,
                                              bool deleteEntity)
        {
            string collectionName = parentView == null ? _CollectionPropertyName : parentView.CollectionName;
            DeleteManager manager = new DeleteManager();
            return deleteEntity
                       ? manager.DeleteOneToManyCollectionEntity(ownerEntity, id, null, _View.ShowYesNoMessageBox)
                       : manager.DeleteManyToManyCollectionEntity(_Entity, ownerEntity, id, collectionName,
                                                                  _View.ShowYesNoMessageBox);
        }
    }
}
