/*
 * Presents a table view, which may be a plain read-only table or a Windows module table with add,
 * edit, copy, delete, refresh and view switching. Initialize() builds the grid and data through
 * the base class. Only when the view is an IWindowsModuleTable does it wire that view's events to
 * the handlers here. Add, edit and copy run under a splash screen through Execute, while refresh
 * and delete go through ExecuteSafe. Switching between groupable and plain views reuses the
 * current data source.
 */
using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Common.Core.Localization;
using System.Reflection;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    /// <summary>
    /// To be used when not all information is sufficient to 
    /// orchestarate the showing of GroupableTable and TableView windows.
    /// Typical usage is executing queries against the server, and loading
    /// a grid with the result.
    /// </summary>
    public class GenericTablePresenter : ATablePresenter
    {
        /// <summary>
        /// Both constructors only store the view. The base class receives either the DTO type or
        /// the one-to-many context, and no events are wired until Initialize is called.
        /// </summary>
        public GenericTablePresenter(IReadOnlyTable view, Type dtoType) : base(dtoType)
        {
            _View = view;
        }

        public GenericTablePresenter(IReadOnlyTable view, OneToManyContext oneToManyContext)
            : base(oneToManyContext)
        {
            _View = view;
        }

        #region Subscribe to View events
        /// <summary>
        /// Casts the view to IWindowsModuleTable without checking, so callers and overrides must
        /// ensure the view implements it. Double-click goes to the same handler as Edit, and
        /// calling this twice attaches every handler twice.
        /// </summary>
        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            ((IWindowsModuleTable)_View).RaiseAdd += AddRecordEventReceived;
            ((IWindowsModuleTable)_View).RaiseEdit += EditRecordEventReceived;
            ((IWindowsModuleTable)_View).RaiseDelete += DeleteEventReceived;
            ((IWindowsModuleTable)_View).RaiseRefreshData += RaiseRefreshDataEventReceived;
            ((IWindowsModuleTable)_View).OnTableDoubleClick += EditRecordEventReceived;
            ((IWindowsModuleTable)_View).RaiseCopy += CopyRecordEventReceived;

            //- do not remove `one to many` events subscription
            //   just because there are no `many to many` relationships.
            //   child views use this mechanism for showing themselves.

            ((IWindowsModuleTable)_View).RaiseShowOneToManyCollectionTable += HandleAfterContextMenuItemClick;
            ((IWindowsModuleTable)_View).RaiseShowGroupableTableView += ShowGroupableTableView;
            ((IWindowsModuleTable)_View).RaiseShowTableView += ShowTableView;

            SubscribeToCommonTableViewEvents();
        }
        #endregion

        #region Initialize View

        public void Initialize()
        {
            BuildGuiAndInitData(_View);

            if (_View is IWindowsModuleTable)
            {
                SubscribeToWindowsDesktopViewEvents();
            }
        }

        /// <summary>
        /// This overload builds the grid for the given columns and never subscribes to view events.
        /// </summary>
        public void Initialize(PropertyInfo[] columns)
        {
            BuildGuiAndInitData(_View, columns);
        } 
        #endregion

        #region Operation Implementations
        private void CopyRecordEventReceived(object sender, EventArgs e)
        {
            if (_View is IWindowsModuleTable)
            {
                ((IWindowsModuleTable)_View).StartSplash();
            }

            // The finally block stops the splash even when Execute throws, so a failed copy does
            // not leave the splash open.
            try
            {
                Execute(new IHandleSafeExecution(CopyRecord));
            }
            finally
            {
                if (_View is IWindowsModuleTable)
                {
                    ((IWindowsModuleTable)_View).StopSplash();
                }
            }
        }



        private void RaiseRefreshDataEventReceived(object sender, EventArgs e)
        {
            // Refresh and delete use ExecuteSafe and show no splash, unlike add, edit and copy.
            ExecuteSafe(new IHandleSafeExecution(RefreshData));
        }

        public void RefreshData()
        {
            // Requires the view to implement IManageableTable; the cast throws otherwise.
            RefreshData((IManageableTable)_View);
        }

        private void DeleteEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(new IHandleSafeExecution(Delete));
        }

        private void EditRecordEventReceived(object sender, EventArgs e)
        {
            if (_View is IWindowsModuleTable)
            {
                ((IWindowsModuleTable)_View).StartSplash();
            }
            try
            {
                Execute(new IHandleSafeExecution(Edit));
            }
            finally
            {
                if (_View is IWindowsModuleTable)
                {
                    ((IWindowsModuleTable)_View).StopSplash();
                }
            }
        }

        private void AddRecordEventReceived(object sender, EventArgs e)
        {
            // Add is the only operation that passes its own splash text; edit and copy use the
            // parameterless overload.
            if (_View is IWindowsModuleTable)
            {
                ((IWindowsModuleTable)_View).StartSplash("Server processing...");
            }
            try
            {
                Execute(new IHandleSafeExecution(Add));
            }
            finally
            {
                if (_View is IWindowsModuleTable)
                {
                    ((IWindowsModuleTable)_View).StopSplash();
                }
            }
        }

        #region Switch Windows
        private void ShowGroupableTableView(object sender, EventArgs e)
        {
            ShowGroupableTableView();
        }

        public void ShowGroupableTableView()
        {
            // Data is reloaded only when the view reports changes. Afterwards the flag is cleared,
            // so the next switch reuses the current data source.
            if (((IWindowsModuleTable)_View).IsDirty == true)
            {
                RefreshData();
            }

            ((IWindowsModuleTable)_View).SwitchTableView(_DataSource, true);
            ((IWindowsModuleTable)_View).IsDirty = false;
        }

        private void ShowTableView(object sender, EventArgs e)
        {
            ShowTableView();
        }

        /// <summary>
        /// Unlike the groupable switch, this neither checks nor clears IsDirty.
        /// </summary>
        public void ShowTableView()
        {
            ((IWindowsModuleTable)_View).SwitchTableView(_DataSource, false);
        }

        #endregion
        #endregion

        #region Context Menu
        protected override void CreateContextMenu()
        {
            // Read-only views get no context menu at all, not even the base items.
            if (!(_View is IWindowsModuleTable))
            {
                return;
            }

            // The base items are added first, then the Edit and Delete entries for one-to-many
            // rows.
            base.CreateContextMenu();

            ((IWindowsModuleTable)_View).AddContextMenuOneToManyItem("Edit", EnumSystem.MenuItemActions.Edit);
            ((IWindowsModuleTable)_View).AddContextMenuOneToManyItem("Delete", EnumSystem.MenuItemActions.Delete);
        } 

        void HandleAfterContextMenuItemClick(object sender, EventArgs e)
        {
            // The event arguments are cast through object to OneToManyContext, so the raising view
            // must pass a OneToManyContext instance or the cast throws InvalidCastException.
            HandleAfterContextMenuItemClick((OneToManyContext)(object)e);
        }

        #endregion

        #region Delete Template Methods

        /// <summary>
        /// Forwards the deletion to the server through Remote.GetInstance().DeleteManyToManyEntity,
        /// passing the id, type, parent and collection name unchanged.
        /// </summary>
        public void Delete(object id, Type entityType, IGenericBaseEntity parent, string collectionName)
        {
            Remote.GetInstance().DeleteManyToManyEntity(id, entityType, parent, collectionName);
        }
        #endregion
    }
}
