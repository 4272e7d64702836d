using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using FilterDescription = SyvaRex.Server.Data.Core.SearchFilter.FilterDescription;


namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// Module form whose whole client area is a DxFilterableTable. Nearly every member forwards to
    /// that table, and the presenter is attached through the abstract InitPresenter.
    /// </summary>
    public abstract class ADxGenericTableForm : DxModuleForm, ISearchable, IGroupableTable, ISelectableTable, 
        IReadOnlyTable, IPageable, IOfficeExportable, IPrintable, IHibernateSearchable
    {
        #region Private Fields

        // ReSharper disable InconsistentNaming
        // ReSharper disable TooManyDeclarations
        private IContainer components;
        protected DxFilterableTable _Table;
        protected Type _DTODataType;
        /// <summary>
        /// Set only by the constructor that takes recordsPerPage. The other constructors leave it
        /// 0, and that value is passed on to the table.
        /// </summary>
        protected readonly int _RecordsPerPage;
        protected OneToManyContext _OneToManyContext;
        // ReSharper restore InconsistentNaming
        // ReSharper restore TooManyDeclarations
        protected abstract void InitPresenter(Control tableForm, Type dtoDataType);

        #endregion Private Fields

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes the designer.
        /// </summary>
        protected void InitializeComponent()
        {
            SuspendLayout();
            // 
            // TableForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(492, 373);
            Name = "TableForm";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion Windows Form Designer generated code

        #region Events

        /// <summary>
        /// Occurs when [raise preview].
        /// </summary>
        public event EventHandler RaisePreview;
        /// <summary>
        /// Occurs when [raise print].
        /// </summary>
        public event EventHandler RaisePrint;
        /// <summary>
        /// Occurs when [raise export].
        /// </summary>
        public event EventHandler RaiseExport;
        /// <summary>
        /// Occurs when [raise selection changed].
        /// </summary>
        public event EventHandler RaiseSelectionChanged;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref = "ADxGenericTableForm" /> class.
        /// </summary>
        protected ADxGenericTableForm()
            : this((Type)null, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref = "ADxGenericTableForm" /> class.
        /// </summary>
        /// <param name="dtoDataType">Type of the DTO Data.</param>
        /// <param name="registerActions">if set to <c>true</c> [register actions].</param>
        /// <param name="recordsPerPage">The records per page.</param>
        protected ADxGenericTableForm(Type dtoDataType, bool registerActions, int recordsPerPage)
            : base(registerActions)
        {
            // The base constructor has already run RegisterActions and RegisterToolbars by this
            // point, before any table exists, so those overrides must not use _Table.
            InitializeComponent();

            // This must be assigned before Init, because CreateTable reads it when building the
            // table.
            _RecordsPerPage = recordsPerPage;
            Init(dtoDataType);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref = "ADxGenericTableForm" /> class.
        /// </summary>
        /// <param name="dtoDataType">Type of the DTO Data.</param>
        /// <param name="registerActions">if set to <c>true</c> [register actions].</param>
        protected ADxGenericTableForm(Type dtoDataType, bool registerActions)
            : base(registerActions)
        {
            InitializeComponent();

            Init(dtoDataType);
        }

        /// <summary>
        /// data must not be null, since DtoCollectionType is read from it. Unlike Init, this path
        /// does not catch exceptions from AddTable, so they propagate to the caller.
        /// </summary>
        protected ADxGenericTableForm(OneToManyContext data, bool registerActions)
            : base(registerActions)
        {
            InitializeComponent();
            
            _OneToManyContext = data;

            _DTODataType = data.DtoCollectionType;
            AddTable();

        }


        #endregion Constructors

        #region SyvaRex.Client.Controls.Apr.Resources.Forms

        /// <summary>
        /// Initializes the specified DTO data type.
        /// </summary>
        /// <param name="dtoDataType">Type of the DTO Data.</param>
        protected void Init(Type dtoDataType)
        {
            _DTODataType = dtoDataType;
            // Any exception from table creation or presenter setup is written to the console and
            // swallowed, so construction completes either way.
            try
            {
                AddTable();
            }
// ReSharper disable EmptyGeneralCatchClause
            catch (Exception ex)
// ReSharper restore EmptyGeneralCatchClause
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Adds the grid.
        /// </summary>
        private void AddTable()
        {
            // Clearing first keeps the table as the only control, docked to fill the form.
            Controls.Clear();
           
            CreateTable();

            // The table is added before the presenter starts, so the presenter finds it already in
            // place.
            Controls.Add(_Table);

            InitPresenter();
        }

        protected virtual void CreateTable()
        {
            // Overrides must assign _Table and hook both events. Without them, selection changes
            // are not forwarded and page changes never reach OnRaiseFilterablePageChanged.
            _Table = new DxFilterableTable(this, true, _RecordsPerPage) {Dock = DockStyle.Fill};
            _Table.RaiseSelectionChanged += ForwardParentSelectionChanged;
            _Table.RaiseFilterablePageChanged += OnRaiseFilterablePageChanged;
        }

        protected virtual void OnRaiseFilterablePageChanged(int startitem, int enditem, ICollection<SortTuple> columnsToSort, 
            SearchContext textSearchData, FilterDescription advancedWhereFilterData)
        {
            
        }

        /// <summary>
        /// Inits the presenter.
        /// </summary>
        private void InitPresenter()
        {
            try
            {
                // Only PermissionException is handled here. It is shown as an info box whose text
                // is the localized exception type name followed by the message. Other exceptions
                // propagate to Init's catch or out of the OneToMany constructor.
                InitPresenter(this, _DTODataType);
            }
            catch(Server.Data.SystemData.Exceptions.PermissionException ex)
            {
                string message = LocalizationManager.GetLocalizedText(ex.GetType().Name) + ex.Message;
                ANcFactory.Instance().CreateInfoMessageBox(message);
            }
        }

        /// <summary>
        /// Forwards the parent selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ForwardParentSelectionChanged(object sender, EventArgs e)
        {
            // The table's own sender is passed on, not this form.
            if (RaiseSelectionChanged != null) RaiseSelectionChanged(sender, e);
        }



        /// <summary>
        /// Sets the module title.
        /// </summary>
        /// <value>The title.</value>
        public override string Title
        {
            // The title lives on the table; this override never touches the base _Title field.
            get
            {
                return _Table.Title;
            }
            set
            {
                _Table.Title = value;
            }
        }

        public void InitPagingGrid(Type dtoType, IList dataSource, int count, int itemsPerPage)
        {
            // Columns and data are set before the pager, so the pager follows a grid that already
            // holds its rows.
            InitGrid(dtoType, dataSource);
            _Table.SetGridPagingControl(count, itemsPerPage);
        }

        public ICollection<SortTuple> GetClientSortedColumns(Type dtoType)
        {
            return _Table.GetClientSortedColumns(dtoType);
        }

        public void BuildPagingGrid(Type dtoType)
        {
            _Table.BuildPagingGrid(dtoType);
        }

        public void FillPagingGridWithData(Type dtoType, IList dataSource, int count, int itemsPerPage)
        {
            _Table.FillPagingGridWithData(dtoType, dataSource);
            _Table.SetGridPagingControl(count, itemsPerPage);
        }

        public void FillPagingGridWithDataAndReset(Type dtoType, IList dataSource, int count, int itemsPerPage)
        {
            _Table.FillPagingGridWithData(dtoType, dataSource);
            // Unlike FillPagingGridWithData, this resets the pager rather than only updating it,
            // for example after a new filter returns a different total.
            _Table.ResetGridPagingControl(count, itemsPerPage);
        }

        protected virtual string GetTitle()
        {
            return LocalizationManager.GetLocalizedText("TableFormTitle");
        }

        /// <summary>
        /// Initializes the grid.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="dataSource">The data source.</param>
        public void InitGrid(Type dataType, IList dataSource)
        {
            _Table.InitGrid(dataType, dataSource);
        }

        /// <summary>
        /// Gets the id of the selected item, if non is selected then returns null. 
        /// </summary> 
        /// <param name="entityType">Type of the entity that will identify the selected object.</param>
        /// <returns>
        /// The id of the selected item, or null if non is selected.
        /// </returns>
        public object GetSelectedObjectId(Type entityType)
        {
            return _Table.GetSelectedObjectId();
        }

        public object GetSelectedObjectId(string propertyName)
        {
            return _Table.GetSelectedObjectId(propertyName);
        }

        /// <summary>
        /// Previews the grid.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void PreviewGrid(object key, object sender, EventArgs e)
        {
            // Listeners run through ExceptionEventHandler.Run; key is not used.
            ExceptionEventHandler.Run(RaisePreview, sender, e);
        }

        /// <summary>
        /// Prints the grid.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void PrintGrid(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaisePrint, sender, e);
        }

        /// <summary>
        /// Exports the grid.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void ExportGrid(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseExport, sender, e);
        }

        /// <summary>
        /// Previews the grid.
        /// </summary>
        public virtual void Preview(string titleKey)
        {
            _Table.Preview(titleKey);
        }

        /// <summary>
        /// Prints the specified title key.
        /// </summary>
        /// <param name="titleKey">The title key.</param>
        public virtual void Print(string titleKey)
        {
            _Table.Print(titleKey);
        }

        /// <summary>
        /// Exports the specified title key.
        /// </summary>
        /// <param name="titleKey">The title key.</param>
        public virtual void Export(string titleKey)
        {
            _Table.Export(titleKey);
        }

        public override void ShowSummaryMessage(string summaryMessage)
        {
            _Table.ShowSummaryMessage(summaryMessage);
        }

        public bool IsDirty
        {
            get
            {
                return _Table.IsDirty;
            }
            set
            {
                _Table.IsDirty = value;
            }
        }

        public override void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {

            // The layout is saved before the closing event is raised, so it is kept even if a
            // listener cancels the close.
            _Table.SaveLayoutToXml();
          
            base.OnFormClosingHandler(sender, e);
        }


        #endregion SyvaRex.Client.Controls.Apr.Resources.Forms

        #region IReadOnlyTable Members

        /// <summary>
        /// Gets the form used as the component for the splash.
        /// </summary>
        /// <returns>The UI component to be used with a splash page.</returns>
        public Form GetComponent()
        {
            // The form itself is the component the splash attaches to.
            return this;
        }

        public void DisableComponentShown()
        {
            _Table.DisableComponentShown();
        }

        public void EnableComponentShown()
        {
            _Table.EnableComponentShown();
        }

        #endregion IReadOnlyTable Members

        #region Implementation of ISearchable

        /// <summary>
        /// Shows the generic by relevance search data.
        /// </summary>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="dataList">The data list.</param>
        public void ShowGenericByRelevanceSearchData(Type dtoType, IList dataList)
        {
            _Table.ShowGenericByRelevanceSearchData(dtoType, dataList);
        }

        /// <summary>
        /// Currents the item.
        /// </summary>
        /// <returns>Returns the base type of the object that is related to the current cursor position.</returns>
        public object CurrentItem()
        {
            return _Table.CurrentItem();
        }

        /// <summary>
        /// Previouses the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Returns the item before the given one, or null at the first row.</returns>
        public object PreviousItem(object item)
        {
            return _Table.PreviousItem(item);
        }

        /// <summary>
        /// Nexts the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Returns the base type of the object that is related next object.</returns>
        public object NextItem(object item)
        {
            return _Table.NextItem(item);
        }

        /// <summary>
        /// Determines whether [is same item] [the specified item1].
        /// </summary>
        /// <param name="item1">The item1.</param>
        /// <param name="item2">The item2.</param>
        /// <returns>
        /// 	<c>true</c> if [is same item] [the specified item1]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSameItem(object item1, object item2)
        {
            return _Table.IsSameItem(item1, item2);
        }

        /// <summary>
        /// Gets the texts to search.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Returns a list with the texts to find.</returns>
        public Collection<string> GetTextsToSearch(object item)
        {
            return _Table.GetTextsToSearch(item);
        }

        /// <summary>
        /// Selects the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="searchedText">The searched text.</param>
        /// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
        public void SelectItem(object item, string searchedText, bool caseSensitive)
        {
            _Table.SelectItem(item, searchedText, caseSensitive);
        }

        /// <summary>
        /// Firsts the item.
        /// </summary>
        /// <returns>Returns the base type of the object that is related to the top object.</returns>
        public object FirstItem()
        {
            return _Table.FirstItem();
        }

        /// <summary>
        /// Lasts the item.
        /// </summary>
        /// <returns>Returns the base type of the object that is related to the last object.</returns>
        public object LastItem()
        {
            return _Table.LastItem();
        }

        #endregion

        #region IGroupableTable Members

        /// <summary>
        /// Switches the table view.
        /// </summary>
        /// <param name="dataSourceList">The data source list.</param>
        /// <param name="isGroupableView">if set to <c>true</c> [is groupable view].</param>
        public void SwitchTableView(IList dataSourceList, bool isGroupableView)
        {
            // The order matters. The flag is set first, the current view's layout is saved, the
            // view is switched, and then the saved layout is restored onto the new view.
            _Table.IsGroupableView = isGroupableView;
            _Table.SaveLayoutToXml();
            _Table.SwitchTableView(dataSourceList,isGroupableView);
            _Table.RestoreLayoutFromXml();
        }

        #endregion

        #region Default Sort full page (not only pagefilter one)

        public ICollection<SortTuple> GetClientSortedColumns()
        {
            // Sorting is taken for the form's own DTO type, which covers the whole data set rather
            // than a single page filter.
            return _Table.GetClientSortedColumns(_DTODataType);
        }

        #endregion

    }
}
