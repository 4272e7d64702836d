using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyvaRex.Client.Common;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.SearchFilter;

namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
    /// <summary>
    /// The pager under a paged grid: first, previous, next and last page buttons and the text
    /// "page x / y" with the number of records. The grid shows one page of countOfAllItems
    /// records at a time; when the user moves to another page the control reports the range of
    /// that page, from its first record (counting from 0) up to, not including, the first record
    /// of the next page, and the grid's owner loads it.
    /// </summary>
    public class GridPagingControl : XtraUserControl
    {
        /// <summary>
        /// A page change of a filtered table: the range of the page, the columns the user sorted
        /// by and the search or filter the table shows, so the page is loaded with them.
        /// </summary>
        public delegate void RaiseFilterablePageChangedEventHandler(int startItem, int endItem, ICollection<SortTuple> columnsToSort,
                                                                     SearchContext textSearchData, FilterDescription advancedWhereFilterData);

        /// <summary>
        /// A page change: the first record of the page and the first record after it.
        /// </summary>
        public delegate void RaisePageChangedEventHandler(int startItem, int endItem);

        public event RaisePageChangedEventHandler RaisePageChanged;

        private SimpleButton _FirstPageButton;
        private SimpleButton _PreviousPageButton;
        private SimpleButton _NextPageButton;
        private SimpleButton _LastPageButton;
        private LabelControl _PageLabel;

        private int _CountOfAllItems;
        private int _ItemsPerPage;
        private int _CurrentPage;

        public GridPagingControl()
        {
            InitializeComponent();
            UpdateState();
        }

        private void InitializeComponent()
        {
            _FirstPageButton = CreateButton("_FirstPageButton", "|<", 0);
            _PreviousPageButton = CreateButton("_PreviousPageButton", "<", 1);
            _PageLabel = new LabelControl();
            _NextPageButton = CreateButton("_NextPageButton", ">", 3);
            _LastPageButton = CreateButton("_LastPageButton", ">|", 4);
            SuspendLayout();
            _PageLabel.Name = "_PageLabel";
            _PageLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            _PageLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            _PageLabel.Size = new Size(220, 22);
            _PageLabel.TabIndex = 2;

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.FlowDirection = FlowDirection.LeftToRight;
            panel.WrapContents = false;
            panel.Controls.Add(_FirstPageButton);
            panel.Controls.Add(_PreviousPageButton);
            panel.Controls.Add(_PageLabel);
            panel.Controls.Add(_NextPageButton);
            panel.Controls.Add(_LastPageButton);

            _FirstPageButton.Click += delegate { GoToPage(0); };
            _PreviousPageButton.Click += delegate { GoToPage(_CurrentPage - 1); };
            _NextPageButton.Click += delegate { GoToPage(_CurrentPage + 1); };
            _LastPageButton.Click += delegate { GoToPage(PageCount - 1); };

            Controls.Add(panel);
            Name = "GridPagingControl";
            Size = new Size(400, 28);
            ResumeLayout(false);
        }

        private static SimpleButton CreateButton(string name, string text, int tabIndex)
        {
            SimpleButton button = new SimpleButton();
            button.Name = name;
            button.Text = text;
            button.Size = new Size(32, 22);
            button.TabIndex = tabIndex;
            return button;
        }

        #region Properties

        /// <summary>
        /// The number of pages; an empty result still has one (empty) page.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (_ItemsPerPage <= 0 || _CountOfAllItems <= 0)
                {
                    return 1;
                }
                return (_CountOfAllItems + _ItemsPerPage - 1) / _ItemsPerPage;
            }
        }

        /// <summary>
        /// The page shown, counting from 0.
        /// </summary>
        public int CurrentPage
        {
            get { return _CurrentPage; }
        }

        /// <summary>
        /// The first record of the page shown, counting from 0.
        /// </summary>
        public int StartItem
        {
            get { return _CurrentPage * _ItemsPerPage; }
        }

        /// <summary>
        /// The first record after the page shown.
        /// </summary>
        public int EndItem
        {
            get { return StartItem + _ItemsPerPage; }
        }

        public int ItemsPerPage
        {
            get { return _ItemsPerPage; }
        }

        #endregion

        #region Paging

        /// <summary>
        /// Takes a new record count and page size and keeps the page shown, as long as it still
        /// exists (e.g. after a record was deleted on the last page).
        /// </summary>
        public void SetPaging(int countOfAllItems, int itemsPerPage)
        {
            _CountOfAllItems = Math.Max(0, countOfAllItems);
            _ItemsPerPage = itemsPerPage;
            _CurrentPage = Math.Max(0, Math.Min(_CurrentPage, PageCount - 1));
            UpdateState();
        }

        /// <summary>
        /// Takes a new record count and page size and goes back to the first page, as after a new
        /// search whose result has another size.
        /// </summary>
        public void ResetPaging(int countOfAllItems, int itemsPerPage)
        {
            _CurrentPage = 0;
            SetPaging(countOfAllItems, itemsPerPage);
        }

        /// <summary>
        /// Reports the page shown once more, so its records are loaded again (e.g. in another
        /// order).
        /// </summary>
        public void RefreshCurrentPage()
        {
            OnPageChanged();
        }

        private void GoToPage(int page)
        {
            page = Math.Max(0, Math.Min(page, PageCount - 1));
            if (page == _CurrentPage)
            {
                return;
            }
            _CurrentPage = page;
            UpdateState();
            OnPageChanged();
        }

        private void OnPageChanged()
        {
            if (RaisePageChanged != null)
            {
                RaisePageChanged(StartItem, EndItem);
            }
        }

        private void UpdateState()
        {
            bool hasPrevious = _CurrentPage > 0;
            bool hasNext = _CurrentPage < PageCount - 1;
            _FirstPageButton.Enabled = hasPrevious;
            _PreviousPageButton.Enabled = hasPrevious;
            _NextPageButton.Enabled = hasNext;
            _LastPageButton.Enabled = hasNext;
            _PageLabel.Text = string.Format("{0} / {1}   ({2}: {3})", _CurrentPage + 1, PageCount,
                                            LocalizationManager.GetLocalizedText(NcResx.SummaryMessageNumberOfRecords),
                                            _CountOfAllItems);
        }

        #endregion
    }
}
