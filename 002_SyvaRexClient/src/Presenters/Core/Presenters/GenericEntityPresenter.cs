/*
 * Drives a generic entity form, building it from the entity type's attributes and loading its
 * master-detail data from the remote service. Initialize calls Build, which computes the visible
 * properties and the master-detail context and has the view build itself; GetData and LoadViewData
 * then move server data into that context and on to the view. The view events subscribed here run
 * text searches, advanced searches, refreshes and tab changes against the currently selected
 * detail table. On closing, the view layout is written to an XML file whose name depends on the
 * kind of view. Most methods cast _View to IEntityManageableWindowsComponent, so the view must
 * implement that interface.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Utils.Files;
using SyvaRex.Client.Controls.Core.Core.Forms;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Settings;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Client.Controls.Core.Common.Managers;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Utils.Forms;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
	/// <summary>
	/// Entity presenter that is able to load any entity dynamically by providing its
    /// layout in AddEditView.
	/// </summary>
	public class GenericEntityPresenter : AMasterDetailEntityPresenter
	{
        #region Constants

        /// <summary>
        /// Appended to the layout file name when the view is an IGenericEntityRibbonForm, so its
        /// layout file stays apart from the edit form's file for the same entity type.
        /// </summary>
        public const string VGridSubstring = "_VGrid";
        public const string FormOnlySubstring = "_FormOnly";

        #endregion

        /// <summary>
        /// Read from the application settings in the constructor. When false, SaveLayoutToXml
        /// writes nothing, but RestoreLayoutFromXml still loads a layout file that already exists.
        /// </summary>
        protected bool _IsCustomLayoutEnabled;

        #region Constructor

        public GenericEntityPresenter(IEntityView view, Type entityType, Object idEntity, 
            bool addMode, bool copyRecordMode, DictionaryMap<string, object> additionalBuildData)
			: base(view, entityType, idEntity, addMode, copyRecordMode, additionalBuildData)
		{
            // Load on demand is the inverse of the entity type's attribute that asks for all
            // detail collections at once. When it is on, OnSelectedIndexChanged fetches a tab's
            // collection each time the selection changes.
            _IsLoadOnDemand = !AttributeManager.Instance().IsLoadDetailCollectionsAtOnce(_EntityType);

            ApplicationSettings appSettings = NcApplication.Settings;
            _IsCustomLayoutEnabled = !appSettings.DisableGenericEntityFormLayoutChanges;
        }

        #endregion

        #region IEntityPresenter Members

        /// <summary>
        /// Base subscriptions come first, then the four view events; the cast throws if the view
        /// does not implement IEntityManageableWindowsComponent.
        /// </summary>
        public override void SubscribeToWindowsDesktopViewEvents()
        {
            base.SubscribeToWindowsDesktopViewEvents();
			IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
			viewComponent.RaiseRefreshDetail += OnRefresh;
            viewComponent.RaiseTextSearch += OnTextSearch;
            viewComponent.RaiseAdvancedWhereSearch += OnAdvancedWhereSearch;
            viewComponent.RaiseSelectedIndexChanged += OnSelectedIndexChanged;
        }
        
        public override IGenericBaseEntity Initialize()
        {
            // Build runs before the base initialization, so the visible properties and the
            // master-detail context are set when it starts.
            Build();
            return base.Initialize();
        }

        /**
		 * Create the properties visibility map and pass it to the view so it would built itself.
		 */
        private void Build()
        {
            string orientationAttribute = AttributeManager.Instance().LayoutOrientationAttribute(_EntityType);
            // Must run before GetRowsCount below, which counts the entries of this map.
            _VisibleSortedProperties = CreatePropertiesVisibility(_EntityType);
            _MasterDetailContext = MasterDetailContext.GetBuildViewContext(_EntityType);

            if (_View is IEntityManageableWindowsComponent)
            {
                IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
                // The row count is the number of visible properties and is handed to the view
                // before it builds its layout.
                viewComponent.RowsCount = GetRowsCount();
                viewComponent.Build(_MasterDetailContext, _ManyToOneDataSourcesMap, orientationAttribute);

                // For an entity with detail collections, editing single records stays off when the
                // current tab's owner type is a GenericBaseDTO. With no current tab the owner type
                // is null, IsAssignableFrom(null) returns false, and editing is switched on.
                if (_MasterDetailContext.OneToManyMap.Count > 0)
                {
                    // Test whether we can allow editing in detail widget
                    bool isDtoFieldsType = typeof(GenericBaseDTO).IsAssignableFrom(GetDefaultOneToManyCollectionContaingType());

                    bool activateRemoveAction = !isDtoFieldsType;
                    viewComponent.EnableOrDisableEditRecord(activateRemoveAction);
                }
            }
        }

        protected override void LoadSavedEntity()
        {

        }

        protected override Object GetParentEntity()
        {
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
            // The parent comes from the view; ParentComponentExists below checks for a parent form
            // instead.
            return viewComponent.ParentEntity;
        }

        protected override bool ParentComponentExists()
        {
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
            return viewComponent.ParentManageableForm != null;
        }

		protected override void LoadViewData()
		{
			IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
			// Copies the current many-to-one data sources into the context before the view loads,
			// so the view sees the map that GetData may have just replaced.
			_MasterDetailContext.ManyToOneDataSourcesMap = _ManyToOneDataSourcesMap;
			viewComponent.LoadData( _MasterDetailContext );
		}

		/**
		 * Packing data and sending back to the server.
		 */
		public override object ExtractDataAndPack()
		{
            // Extracts values against the loaded entity, or against the one LoadEmptyOrSavedEntity
            // gives when none is loaded. The resulting control-name-to-value map is the object
            // that UpdateEntity later casts back.
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
            DictionaryMap<String, Object> controlNameToValueMap = 
                viewComponent.ExtractData(_Entity ?? LoadEmptyOrSavedEntity());
            return controlNameToValueMap;
		}

        protected override String GetDefaultOneToManyCollectionName()
        {
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
            return viewComponent.CollectionName;
        }

        #endregion

        #region Properties

        public override DataContext GetData()
        {
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
            // With an id, the whole context and its many-to-one map are reloaded from the server
            // for the visible properties and the view's current collection. Without an id, the
            // context built by Build is returned unchanged.
            if (_EntityId != null)
            {
                _MasterDetailContext =
                    NcRemote.GetInstance().LoadEntityMasterDetailContext(0, 
                        _EntityType, _EntityId, _VisibleSortedProperties, viewComponent.CollectionName);
                _ManyToOneDataSourcesMap = _MasterDetailContext.ManyToOneDataSourcesMap;
            }
            return _MasterDetailContext;
        }

        public bool IsLoadOnDemand
        {
            get { return _IsLoadOnDemand; }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Counts the visible entries only: five properties of which three are visible give 3.
        /// </summary>
        public virtual int GetRowsCount()
        {
            int rowsCount = 0;
            foreach(KeyValuePair<int, EntityAttributesData> kvp in _VisibleSortedProperties)
            {
                EntityAttributesData attrData = kvp.Value;
                bool visible = attrData.IsVisible;
                if(visible)
                {
                    rowsCount++;    
                }
            }
            return rowsCount;
        }

		protected override String GetParentCollectionName()
		{
			IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
			// Null when the view has no parent form.
			return viewComponent.ParentManageableForm == null ? null : viewComponent.ParentManageableForm.CollectionName;
		}

        protected virtual void SaveLayoutToXml()
        {
            // Only saves when custom layouts are enabled in the application settings.
            if (_IsCustomLayoutEnabled)
            {
                IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
                viewComponent.SaveLayoutToXml(GetFileName());
            }
        }

        public virtual void RestoreLayoutFromXml()
        {
            // Restores only when the layout file exists, so the first opening keeps the built
            // layout.
            if (File.Exists(GetFileName()))
            {
                IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
                viewComponent.RestoreLayoutFromXml(GetFileName());
            }
        }

        /// <summary>
        /// Picks the layout file in the application data folder. For a ribbon view with a parent
        /// entity of type Parent and an entity type Ns.Child the name is
        /// "ParentNs.Child_VGrid.xml", with no separator between the parent's name and the child's
        /// full name. A ribbon view without a parent gives "Ns.Child_VGrid.xml", and any other view
        /// gives "Ns.Child.xml".
        /// </summary>
        public virtual String GetFileName()
        {
            if (typeof(IGenericEntityRibbonForm).IsAssignableFrom(_View.GetType()))
            {
                IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
                if (viewComponent.ParentEntity != null)
                {
                    // master-detail form - append parent entity name
                    String parentEntityName = viewComponent.ParentEntity.GetType().Name;
                    return string.Format(
                        "{0}\\{1}.xml", 
                        ApplicationUtils.GetInstance().GetApplicationDataFolderName(),
                        parentEntityName + _EntityType.FullName + VGridSubstring);
                }
                else
                {
                    // view-only form
                    return string.Format(
                        "{0}\\{1}.xml", 
                        ApplicationUtils.GetInstance().GetApplicationDataFolderName(),
                        _EntityType.FullName + VGridSubstring);
                }
            }
            else
            {
                // edit form
                return string.Format(
                    "{0}\\{1}.xml", 
                    ApplicationUtils.GetInstance().GetApplicationDataFolderName(), 
                    _EntityType.FullName);
            }
        }

        #endregion

        #region Events

        protected virtual void OnAdvancedWhereSearch(Object sender, EventArgs e)
        {
            // No search runs until an entity is loaded.
            if (_Entity == null)
            {
                return;
            }

            Type targetedTableType = GetDefaultOneToManyCollectionContaingType();
            // When the current tab's owner type is a DTO, the filter is built against the master
            // entity type; otherwise it is built against the owner type itself.
            bool filterOnForm = typeof(GenericBaseDTO).IsAssignableFrom(targetedTableType);

            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;

            FilterDescription searchQuery = viewComponent.ExtractAdvancedWhereFilterData(filterOnForm ? _EntityType : targetedTableType);

            OneToManyAttribute otmAttribute = AttributeManager.Instance().OneToManyAttribute(
                _EntityType, viewComponent.CollectionName);

            IFilterableTable currentTab = viewComponent.GetCurrentFilterableTable();
            OneToManyContext otmContext = new OneToManyContext(viewComponent.CollectionName, currentTab.DataType,  _EntityType,
                otmAttribute.InverseManyToOnePropertyName, otmAttribute.ListIndexPropertyName);
            // Limits the search to children of the current parent record.
            otmContext.ParentId = _EntityId;
            FilterSearchResult filterSearchResult = NcRemote.GetInstance().LoadAdvancedFilterDtosOnOneToMany(currentTab.DataType, searchQuery, otmContext);
            // The search results replace the grid's data source.
            viewComponent.RefreshGridDataSource(filterSearchResult.Results);
        }

		protected virtual void OnTextSearch(Object sender, EventArgs e)
        {
            // Like the advanced search, this does nothing until an entity is loaded.
            if (_Entity == null)
            {
                return;
            }
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
			SearchContext searchQuery = viewComponent.ExtractTextSearchData();

            //Initialize OneToManyContext instance used to serve data query
            OneToManyAttribute oneToManyAttribute = AttributeManager.Instance().OneToManyAttribute(
				_EntityType, viewComponent.CollectionName); 

            IFilterableTable currentTab = viewComponent.GetCurrentFilterableTable();
            OneToManyContext otmContext = new OneToManyContext(viewComponent.CollectionName, currentTab.DataType, _EntityType,
                oneToManyAttribute.InverseManyToOnePropertyName, oneToManyAttribute.ListIndexPropertyName);
            // Limits the text search to the children of this parent record, identified by
            // _EntityId.
            otmContext.ParentId = _EntityId;

            FilterSearchResult filterSearchResult =
                NcRemote.GetInstance().LoadTextSearchDtosOnOneToMany(currentTab.DataType, searchQuery, otmContext);

            //Refresh the control with new data
            viewComponent.RefreshGridDataSource( filterSearchResult.Results );
        }

        protected override void OnFormClosing(Object sender, EventArgs e)
        {
            // The layout is saved after the base closing logic has run.
            base.OnFormClosing(sender, e);
            SaveLayoutToXml();
        }

        #endregion

        public bool IsCustomLayoutEnabled
        {
            get { return _IsCustomLayoutEnabled; }
        }

        /// <summary>
        /// Updates the data widget with the new data.
        /// </summary>
        /// <param name="controlNameToValueMap"></param>
        protected override void UpdateEntity(Object controlNameToValueMap)
        {
            // Update master entity
            DataWidgetUtils.GetInstance().UpdateEntity(_Entity, (DictionaryMap<String, Object>)controlNameToValueMap);
        }

        /// <summary>
        /// Adjusts the detail tab that has just been selected. With no current tab, editing single
        /// records is turned off. Under load on demand the tab's grid is filled with the parent's
        /// collection, fetched only when the parent entity has an id and otherwise left as an empty
        /// list. For an entity type with a CustomViewAttribute, a tab whose data type name equals
        /// the collection name is a read-only view: it loses CRUD buttons and double-click and
        /// returns early, so the final edit toggle is skipped.
        /// </summary>
        private void OnSelectedIndexChanged(Object sender, EventArgs e)
        {
                // Enable or disable edit single record button on detail container
                IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
                Type contaningType = GetDefaultOneToManyCollectionContaingType();

                if(contaningType == null)
                {
                    viewComponent.EnableOrDisableEditRecord(false);
                    return;
                }

                bool isDtoFieldsType = typeof(GenericBaseDTO).IsAssignableFrom(contaningType);

                if (IsLoadOnDemand)
                {
                    IFilterableTable currentTableTab = viewComponent.GetCurrentFilterableTable();

                    ICollection collectionPage = new ArrayList(); 
                    // An unsaved parent has no id, so the grid gets an empty list rather than a
                    // server call.
                    if (_MasterDetailContext.ParentEntity != null && _MasterDetailContext.ParentEntity.Id != null)
                    {
                        collectionPage = NcRemote.GetInstance().LoadOneToManyCollection(
                            _MasterDetailContext.ParentEntity, viewComponent.CollectionName);
                    }

                    Type dataType = currentTableTab.DataType;

                    //Load view
                    CustomViewAttribute customViewAttribute = (CustomViewAttribute)Attribute.GetCustomAttribute(EntityType, typeof(CustomViewAttribute));
                    if (customViewAttribute != null)
                    {
                        // A saved entity fills the view tab from the server's view for this id; an
                        // unsaved one leaves the grid as it was.
                        if (Entity != null && Entity.Id != null && dataType.Name.Equals(viewComponent.CollectionName))
                        {
                            currentTableTab.InitGrid(dataType, (IList)NcRemote.GetInstance().GetView(dataType, Entity.Id));
                            viewComponent.EnableCrudButtons(false);
                            currentTableTab.RemoveDoubleClickEvent();
                            return;
                        }
                        else
                        {
                            if (dataType.Name.Equals(viewComponent.CollectionName))
                            {
                                viewComponent.EnableCrudButtons(false);
                                currentTableTab.RemoveDoubleClickEvent();
                                return;
                            }
                            else
                            {
                                // Any other tab of a custom-view entity is an ordinary editable
                                // collection with CRUD buttons and double-click.
                                currentTableTab.AddDoubleClickEvent();
                                viewComponent.EnableCrudButtons(true);
                                currentTableTab.InitGrid(dataType, (IList)collectionPage);
                            }
                        }
                    }
                    else
                    {
                        currentTableTab.InitGrid(dataType, (IList)collectionPage);
                    }

                    // DTO rows cannot be opened by double-click.
                    if (isDtoFieldsType)
                    {
                        currentTableTab.RemoveDoubleClickEvent();
                    }
                }

                // Without load on demand, only this toggle runs on a tab change.
                bool activateRemoveAction = !isDtoFieldsType;
                viewComponent.EnableOrDisableEditRecord(activateRemoveAction);
        }

        public override Type GetDefaultOneToManyCollectionContaingType()
        {
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
            IFilterableTable currentTableTab = viewComponent.GetCurrentFilterableTable();
            // Returns the owner type of the current tab's data type, or null when no tab is
            // selected.
            if (currentTableTab != null)
            {
                return EntityUtils.GetInstance().GetOwnerType(currentTableTab.DataType);
            }
            return null;
        }

        /// <summary>
        /// Reloads the current detail tab for its parent and, for custom-view entities, reloads the
        /// view data.
        /// </summary>
        protected virtual void OnRefresh(Object sender, EventArgs e)
        {
            //Initialize OneToManyContext instance used to serve data query
            IEntityManageableWindowsComponent viewComponent = (IEntityManageableWindowsComponent)_View;
            OneToManyAttribute oneToManyAttribute = AttributeManager.Instance().OneToManyAttribute(
                _EntityType, viewComponent.CollectionName);

            IFilterableTable filterableTable = viewComponent.GetCurrentFilterableTable();

            if (filterableTable == null)
            {
                // With no current tab there is nothing to refresh, and the custom-view step is
                // skipped as well.
                return;
            }

            if (oneToManyAttribute != null)
            {
                OneToManyContext oneToManyContext = new OneToManyContext(viewComponent.CollectionName,
                                                                         filterableTable.DataType, _EntityType,
                                                                         oneToManyAttribute.InverseManyToOnePropertyName,
                                                                         oneToManyAttribute.ListIndexPropertyName);

                // Prefers _EntityId; an entity created in this form has no _EntityId, so its own
                // Id is used. If neither exists, the method returns before the custom-view step.
                Object parentId = (_Entity == null || _EntityId != null) ? _EntityId : _Entity.Id;

                if (parentId == null)
                {
                    return;
                }

                oneToManyContext.ParentId = parentId;

                FilterSearchResult filterSearchResult =
                    NcRemote.GetInstance().LoadTextSearchDtosOnOneToMany(filterableTable.DataType, null, oneToManyContext);

                viewComponent.RefreshGridDataSource(filterSearchResult.Results);
            }

            // Runs even when the collection has no OneToManyAttribute. For a saved custom-view
            // entity whose tab is the view collection, it runs after the one-to-many reload, so
            // the view data is what the grid finally shows.
            CustomViewAttribute custAttr = (CustomViewAttribute)Attribute.GetCustomAttribute(EntityType, typeof(CustomViewAttribute));
            if (custAttr != null && Entity != null && Entity.Id != null && filterableTable.DataType.Name.Equals(viewComponent.CollectionName))
            {
                IList orderedCollections = (IList)NcRemote.GetInstance().GetView(filterableTable.DataType, Entity.Id);
                viewComponent.RefreshGridDataSource(orderedCollections);
            }
        }

	}
}
