using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// The detail part of the entity forms: one tab per one-to-many collection of the entity,
    /// each with the table of the collection's records (with its filter panel when the
    /// collection asks for one), the Add, Edit, Delete and Refresh buttons of the selected
    /// table above the tabs, and the custom tab a form may add. The events of the tables and
    /// buttons are passed on to the form.
    /// </summary>
    public class GenericEntityDetailTabs : PanelControl
    {
        private readonly Form _Owner;
        private readonly XtraTabControl _TabControl;
        private readonly PanelControl _ButtonsPanel;
        private readonly SimpleButton _AddButton;
        private readonly SimpleButton _EditButton;
        private readonly SimpleButton _DeleteButton;
        private readonly SimpleButton _RefreshButton;
        private readonly Dictionary<TabPage, string> _CollectionNames = new Dictionary<TabPage, string>();
        private int _LastTabIndex;

        public event EventHandler RaiseSelectedIndexChanged;
        public event EventHandler RaiseTextSearch;
        public event EventHandler RaiseAdvancedWhereSearch;
        public event NcGridControlDoubleClickEventHandler RaiseTableDoubleClick;
        public event EventHandler RaiseSelectionChanged;
        public event EventHandler RaiseAdd;
        public event EventHandler RaiseEdit;
        public event EventHandler RaiseDelete;
        public event EventHandler RaiseRefresh;

        /// <summary>
        /// owner is the form the tables belong to; their filter panels ask it for the selected
        /// record.
        /// </summary>
        public GenericEntityDetailTabs(Form owner)
        {
            _Owner = owner;
            _TabControl = WidgetUtils.GetInstance().CreateTabControl();
            _TabControl.Name = "_TabControl";
            _TabControl.SelectedPageChanged += OnSelectedPageChanged;

            _ButtonsPanel = new PanelControl();
            _ButtonsPanel.Dock = DockStyle.Top;
            _ButtonsPanel.Height = 32;
            _ButtonsPanel.Name = "_DetailButtonsPanel";
            _AddButton = CreateButton("_AddButton", "Add", Properties.Resources.grey_add_16, 4, delegate { Raise(RaiseAdd); });
            _EditButton = CreateButton("_EditButton", "Edit", Properties.Resources.grey_edit_16, 90, delegate { Raise(RaiseEdit); });
            _DeleteButton = CreateButton("_DeleteButton", "Delete", Properties.Resources.grey_delete_24, 176, delegate { Raise(RaiseDelete); });
            _RefreshButton = CreateButton("_RefreshButton", "Refresh", null, 262, delegate { Raise(RaiseRefresh); });

            Name = "_DetailTabs";
            Controls.Add(_TabControl);
            Controls.Add(_ButtonsPanel);
        }

        private SimpleButton CreateButton(string name, string textKey, Image image, int left, EventHandler click)
        {
            SimpleButton button = new SimpleButton();
            button.Name = name;
            button.Text = LocalizationManager.GetLocalizedText(textKey);
            button.Image = image;
            button.Location = new Point(left, 3);
            button.Size = new Size(84, 26);
            button.Click += click;
            _ButtonsPanel.Controls.Add(button);
            return button;
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(_Owner, EventArgs.Empty);
            }
        }

        #region Building and loading

        /// <summary>
        /// A tab with an empty table for each collection of the context, in the collections'
        /// order.
        /// </summary>
        public void Build(MasterDetailContext masterDetailContext)
        {
            if (masterDetailContext == null)
            {
                return;
            }
            foreach (KeyValuePair<SortableCollectionType, ICollection> pair in masterDetailContext.OneToManyMap)
            {
                SortableCollectionType collection = pair.Key;
                XtraTabPage page = WidgetUtils.GetInstance().GenerateTab(collection.CollectionName, ref _LastTabIndex);
                Type entityType = EntityUtils.GetInstance().GetOwnerType(collection.CollectionType);
                DxFilterableTable table = WidgetUtils.GetInstance().CreateFilterableTable(_Owner, collection.CollectionType,
                                                                                          new ArrayList(pair.Value ?? new ArrayList()),
                                                                                          collection.FilterVisible && entityType != null,
                                                                                          entityType, collection.CollectionName);
                table.OnTableDoubleClick += OnTableDoubleClick;
                table.RaiseSimpleSearch += delegate(object sender, EventArgs e) { Forward(RaiseTextSearch, sender, e); };
                table.RaiseAdvancedSearch += delegate(object sender, EventArgs e) { Forward(RaiseAdvancedWhereSearch, sender, e); };
                table.RaiseSelectionChanged += delegate(object sender, EventArgs e) { Forward(RaiseSelectionChanged, sender, e); };
                page.Controls.Add(table);
                _CollectionNames[page] = collection.CollectionName;
                _TabControl.TabPages.Add(page);
            }
        }

        /// <summary>
        /// A tab of the form's own, for example the date ranges of a saved filter.
        /// </summary>
        public void AddCustomTab(string tabName, Control view)
        {
            XtraTabPage page = WidgetUtils.GetInstance().GenerateTab(tabName, ref _LastTabIndex);
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            _TabControl.TabPages.Add(page);
        }

        /// <summary>
        /// Shows the records of every collection the context holds.
        /// </summary>
        public void LoadData(MasterDetailContext masterDetailContext)
        {
            foreach (KeyValuePair<TabPage, string> pair in _CollectionNames)
            {
                DxFilterableTable table = GetTable(pair.Key);
                if (table != null)
                {
                    table.InitGrid(table.DataType, masterDetailContext.GetCurrentGridDataSource(pair.Value));
                }
            }
        }

        #endregion

        #region State

        public bool HasTabs
        {
            get { return _TabControl.TabPages.Count > 0; }
        }

        /// <summary>
        /// The collection of the selected tab, or null when the selected tab shows none.
        /// </summary>
        public string CollectionName
        {
            get
            {
                TabPage page = _TabControl.SelectedTabPage;
                string collectionName;
                if (page != null && _CollectionNames.TryGetValue(page, out collectionName))
                {
                    return collectionName;
                }
                return null;
            }
        }

        public DxFilterableTable CurrentTable
        {
            get { return GetTable(_TabControl.SelectedTabPage); }
        }

        private static DxFilterableTable GetTable(TabPage page)
        {
            if (page == null)
            {
                return null;
            }
            foreach (Control control in page.Controls)
            {
                if (control is DxFilterableTable)
                {
                    return (DxFilterableTable)control;
                }
            }
            return null;
        }

        public void EnableCrudButtons(bool enable)
        {
            _AddButton.Enabled = enable;
            _EditButton.Enabled = enable;
            _DeleteButton.Enabled = enable;
        }

        public void EnableOrDisableEditRecord(bool enable)
        {
            _EditButton.Enabled = enable;
        }

        #endregion

        #region Events

        private void OnSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            Forward(RaiseSelectedIndexChanged, _Owner, e);
        }

        private void OnTableDoubleClick(object sender, EventArgs e)
        {
            if (RaiseTableDoubleClick != null)
            {
                RaiseTableDoubleClick(sender, e);
            }
        }

        private static void Forward(EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion
    }
}
