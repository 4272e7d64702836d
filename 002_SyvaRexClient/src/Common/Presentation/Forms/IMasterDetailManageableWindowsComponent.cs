using System;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    /// <summary>
    /// An edit form with detail tables: the records of a one-to-many collection of the entity
    /// shown, and the parent form when the form itself edits a detail record.
    /// </summary>
    public interface IMasterDetailManageableWindowsComponent
    {
        event EventHandler RaiseRefreshDetail;

        event EventHandler RaiseSelectedIndexChanged;

        /// <summary>
        /// The collection of the detail tab that is selected.
        /// </summary>
        string CollectionName { get; }

        /// <summary>
        /// The entity whose collection this form edits a record of, or null.
        /// </summary>
        IGenericBaseEntity ParentEntity { get; }

        /// <summary>
        /// The form this one was opened from to edit a detail record, or null.
        /// </summary>
        IEntityManageableWindowsComponent ParentManageableForm { get; set; }

        /// <summary>
        /// The table of the selected detail tab, or null when the form has none.
        /// </summary>
        IFilterableTable GetCurrentFilterableTable();

        void EnableCrudButtons(bool enable);

        void EnableOrDisableEditRecord(bool enable);

        /// <summary>
        /// Opens the form that links existing records of the owner type to the entity.
        /// </summary>
        void ShowAddChildEntityForm(Type ownerEntity);

        /// <summary>
        /// Opens the form that adds a new detail record to the parent.
        /// </summary>
        void ShowAddChildEntityForm(Type ownerEntity, IGenericBaseEntity parent);

        void RemoveDataGridViewRow();
    }
}
