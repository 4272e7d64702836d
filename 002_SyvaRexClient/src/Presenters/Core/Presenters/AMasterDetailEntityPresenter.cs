using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    /// <summary>
    /// Base of the presenters of the entity edit forms. It loads the entity with its detail
    /// collections (or prepares a new one), saves or updates it when the view asks, and on
    /// closing offers to save unsaved changes and releases the server's edit lock. How the data
    /// reaches and leaves the view is left to the subclass.
    /// </summary>
    public abstract class AMasterDetailEntityPresenter : APresenter
    {
        protected readonly IEntityView _View;
        protected readonly Type _EntityType;
        protected readonly bool _AddMode;
        protected readonly bool _CopyRecordMode;
        protected readonly DictionaryMap<string, object> _AdditionalBuildData;

        protected object _EntityId;
        protected IGenericBaseEntity _Entity;
        protected bool _IsLoadOnDemand;
        protected MasterDetailContext _MasterDetailContext;
        protected IDictionary<string, IList> _ManyToOneDataSourcesMap;
        protected SortedDictionary<int, EntityAttributesData> _VisibleSortedProperties;

        protected AMasterDetailEntityPresenter(IEntityView view, Type entityType, object idEntity, bool addMode,
                                               bool copyRecordMode, DictionaryMap<string, object> additionalBuildData)
        {
            _View = view;
            _EntityType = entityType;
            _EntityId = addMode && !copyRecordMode ? null : idEntity;
            _AddMode = addMode;
            _CopyRecordMode = copyRecordMode;
            _AdditionalBuildData = additionalBuildData;
            _ManyToOneDataSourcesMap = new Dictionary<string, IList>();
        }

        #region Properties

        public IGenericBaseEntity Entity
        {
            get { return _Entity; }
        }

        public Type EntityType
        {
            get { return _EntityType; }
        }

        /// <summary>
        /// What the form that opened the editor passed on for building it, keyed by name.
        /// </summary>
        public DictionaryMap<string, object> AdditionalBuildData
        {
            get { return _AdditionalBuildData; }
        }

        #endregion

        #region Initialization

        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            _View.RaiseSave += OnSave;
            _View.RaiseSaveAndClose += OnSaveAndClose;
            _View.RaiseFormClosing += OnFormClosing;
        }

        /// <summary>
        /// Loads the data into the view and titles it. A copied record keeps the data of the
        /// original but no id, so saving it adds a new record.
        /// </summary>
        public virtual IGenericBaseEntity Initialize()
        {
            DataContext dataContext = GetData();
            _Entity = dataContext == null ? null : dataContext.ParentEntity;

            if (_CopyRecordMode && _Entity != null)
            {
                Remote.GetInstance().ReleaseLock(_Entity);
                _Entity.Id = null;
                _EntityId = null;
            }

            LoadViewData();
            _View.LocalizeFormTitle(GetTitleKey(),
                                    LocalizationManager.GetLocalizedText(
                                        EntityUtils.GetInstance().GetEntityTitleKeyByEntityType(_EntityType)));
            SubscribeToWindowsDesktopViewEvents();
            return _Entity;
        }

        private string GetTitleKey()
        {
            if (AttributeManager.Instance().ReadOnlyObjectAttributeValue(_EntityType))
            {
                return NcResx.ShowEntity;
            }
            if (_CopyRecordMode)
            {
                return NcResx.CopyEntity;
            }
            return _EntityId == null ? NcResx.CreateEntity : NcResx.EditEntity;
        }

        /// <summary>
        /// The properties of the entity in display order with their attributes.
        /// </summary>
        protected SortedDictionary<int, EntityAttributesData> CreatePropertiesVisibility(Type entityType)
        {
            return CollectionUtils.SortProperties(entityType);
        }

        /// <summary>
        /// The entity being edited or, before the first save of a new record, a new empty one
        /// from the server that already belongs to the parent record.
        /// </summary>
        protected IGenericBaseEntity LoadEmptyOrSavedEntity()
        {
            if (_Entity != null)
            {
                return _Entity;
            }

            IGenericBaseEntity entity;
            if (_EntityId != null)
            {
                entity = (IGenericBaseEntity)Remote.GetInstance().Read(_EntityType, _EntityId);
            }
            else
            {
                MasterDetailContext context = Remote.GetInstance().CreateEmptyEntity(_EntityType);
                entity = context == null || context.ParentEntity == null
                             ? (IGenericBaseEntity)Activator.CreateInstance(_EntityType)
                             : context.ParentEntity;
            }
            EntityUtils.GetInstance().SetParent(ParentComponentExists(), GetParentEntity(), entity);
            return entity;
        }

        /// <summary>
        /// The entity with its detail collections as the view shows them.
        /// </summary>
        public virtual DataContext GetData()
        {
            return _MasterDetailContext;
        }

        #endregion

        #region Hooks of the subclasses

        /// <summary>
        /// Called after every save with the saved entity in _Entity.
        /// </summary>
        protected abstract void LoadSavedEntity();

        protected abstract object GetParentEntity();

        protected abstract bool ParentComponentExists();

        protected abstract void LoadViewData();

        /// <summary>
        /// The values the user entered, as UpdateEntity and SaveOrUpdate take them.
        /// </summary>
        public abstract object ExtractDataAndPack();

        protected abstract string GetDefaultOneToManyCollectionName();

        protected abstract string GetParentCollectionName();

        public abstract Type GetDefaultOneToManyCollectionContaingType();

        /// <summary>
        /// Writes the extracted values into _Entity.
        /// </summary>
        protected abstract void UpdateEntity(object controlNameToValueMap);

        #endregion

        #region Saving

        private void OnSave(object sender, EventArgs e)
        {
            ExecuteSafe(() => Save());
        }

        private void OnSaveAndClose(object sender, EventArgs e)
        {
            ExecuteSafe(() =>
            {
                if (Save())
                {
                    _View.Close();
                }
            });
        }

        /// <summary>
        /// Takes the user's input into the entity, lets the server validate it and saves it. The
        /// view shows the messages of an invalid entity, which is then not saved.
        /// </summary>
        protected bool Save()
        {
            _Entity = LoadEmptyOrSavedEntity();
            object context = ExtractDataAndPack();
            UpdateEntity(context);

            Notification notification = Remote.GetInstance().ValidateObject(_Entity);
            _View.ValidateDataInput(notification);
            if (notification != null && !notification.IsValid())
            {
                return false;
            }

            SaveOrUpdate(context);
            _View.RefreshData(_Entity);
            return true;
        }

        /// <summary>
        /// Saves a new entity into the parent's collection, or updates an existing one, and keeps
        /// the entity the server returns.
        /// </summary>
        protected virtual void SaveOrUpdate(object context)
        {
            _Entity = _Entity.Id == null
                          ? Remote.GetInstance().Save(_Entity, GetParentCollectionName())
                          : Remote.GetInstance().Update(_Entity);
            _EntityId = _Entity.Id;
            LoadSavedEntity();
        }

        #endregion

        #region Closing

        /// <summary>
        /// Offers to save changes that were not saved (Cancel keeps the form open) and releases
        /// the edit lock of a record that was loaded for editing.
        /// </summary>
        protected virtual void OnFormClosing(object sender, EventArgs e)
        {
            if (_Entity != null && _View.IsModified(_Entity))
            {
                DialogResult answer = _View.ShowYesNoCancel(
                    LocalizationManager.GetLocalizedText("DataModifiedMessage"),
                    LocalizationManager.GetLocalizedText("TitleDataModified"));
                if (answer == DialogResult.Cancel)
                {
                    FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
                    if (closingArgs != null)
                    {
                        closingArgs.Cancel = true;
                    }
                    return;
                }
                if (answer == DialogResult.Yes && !Save())
                {
                    FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
                    if (closingArgs != null)
                    {
                        closingArgs.Cancel = true;
                    }
                    return;
                }
            }

            if (_Entity != null && _Entity.Id != null)
            {
                Remote.GetInstance().ReleaseLock(_Entity);
            }
        }

        #endregion
    }
}
