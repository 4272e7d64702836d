using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
    /// <summary>
    /// The text search (find, find next, find previous) of one searchable table. The manager of
    /// the table whose form was activated last is the active one, which the find actions of the
    /// main window use. The find dialog stays open between searches; each search walks the items
    /// of the table from the cursor or from the start, wraps around once and selects the first
    /// item with a text that holds the searched text.
    /// </summary>
    public class SearchManager
    {
        private static SearchManager _ActiveSearchManager;

        private readonly ISearchable _Searchable;
        private ISearchDialog _SearchDialog;
        private object _LastFoundItem;

        public SearchManager(ISearchable searchable)
        {
            _Searchable = searchable;
            _ActiveSearchManager = this;
            Form form = searchable.GetComponent();
            if (form != null)
            {
                form.Activated += OnFormActivated;
                form.FormClosed += OnFormClosed;
            }
        }

        /// <summary>
        /// The manager of the table the user worked with last, or null when no table is open.
        /// </summary>
        public static SearchManager ActiveSearchManager
        {
            get { return _ActiveSearchManager; }
        }

        public ISearchable Searchable
        {
            get { return _Searchable; }
        }

        private void OnFormActivated(object sender, EventArgs e)
        {
            _ActiveSearchManager = this;
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (_ActiveSearchManager == this)
            {
                _ActiveSearchManager = null;
            }
            if (_SearchDialog != null)
            {
                _SearchDialog.Close();
                _SearchDialog.Dispose();
                _SearchDialog = null;
            }
        }

        /// <summary>
        /// Shows the find dialog of the table; its Find button searches forward.
        /// </summary>
        public void ShowSearchDialog()
        {
            if (_SearchDialog == null)
            {
                _SearchDialog = ANcFactory.Instance().CreateSearchDialog();
                _SearchDialog.RaiseFind += OnSearchDialogFind;
            }
            _SearchDialog.Show();
            _SearchDialog.BringToFront();
            _SearchDialog.Activate();
        }

        private void OnSearchDialogFind(object sender, EventArgs e)
        {
            _LastFoundItem = null;
            Find(true);
        }

        /// <summary>
        /// Searches the next item with the text of the find dialog; opens the dialog when nothing
        /// was searched yet.
        /// </summary>
        public void FindNext()
        {
            if (!HasSearchText())
            {
                ShowSearchDialog();
                return;
            }
            Find(true);
        }

        public void FindPrevious()
        {
            if (!HasSearchText())
            {
                ShowSearchDialog();
                return;
            }
            Find(false);
        }

        private bool HasSearchText()
        {
            return _SearchDialog != null && !string.IsNullOrEmpty(_SearchDialog.GetText());
        }

        /// <summary>
        /// Walks the items from the one after the last match (or after the cursor, or from the
        /// first item), wrapping around once, and selects the first match; says so when there is
        /// none. Returns whether an item was found.
        /// </summary>
        public bool Find(bool forward)
        {
            string text = _SearchDialog.GetText();
            bool caseSensitive = _SearchDialog.IsCaseSensitive();
            bool wholeWord = _SearchDialog.IsMatchWholeWord();

            object first = forward ? _Searchable.FirstItem() : _Searchable.LastItem();
            object last = forward ? _Searchable.LastItem() : _Searchable.FirstItem();
            if (first == null || last == null || (first is int && (int)first < 0) || (last is int && (int)last < 0))
            {
                ShowNotFound();
                return false;
            }

            object start;
            if (_LastFoundItem != null)
            {
                start = Step(_LastFoundItem, forward) ?? first;
            }
            else if (_SearchDialog.IsSearchFromCursor())
            {
                start = _Searchable.CurrentItem() ?? first;
            }
            else
            {
                start = first;
            }

            object item = start;
            do
            {
                if (Matches(_Searchable.GetTextsToSearch(item), text, caseSensitive, wholeWord))
                {
                    _LastFoundItem = item;
                    _Searchable.SelectItem(item, text, caseSensitive);
                    return true;
                }
                item = Step(item, forward) ?? first;
            }
            while (!_Searchable.IsSameItem(item, start));

            _LastFoundItem = null;
            ShowNotFound();
            return false;
        }

        private object Step(object item, bool forward)
        {
            return forward ? _Searchable.NextItem(item) : _Searchable.PreviousItem(item);
        }

        private static bool Matches(Collection<string> texts, string searchedText, bool caseSensitive, bool wholeWord)
        {
            if (texts == null)
            {
                return false;
            }
            RegexOptions options = caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase;
            string pattern = wholeWord ? @"\b" + Regex.Escape(searchedText) + @"\b" : Regex.Escape(searchedText);
            foreach (string text in texts)
            {
                if (text != null && Regex.IsMatch(text, pattern, options))
                {
                    return true;
                }
            }
            return false;
        }

        private static void ShowNotFound()
        {
            ANcFactory.Instance().CreateInfoMessageBox(LocalizationManager.GetLocalizedText(NcResx.SearchedTextDoesNotExist));
        }
    }
}
