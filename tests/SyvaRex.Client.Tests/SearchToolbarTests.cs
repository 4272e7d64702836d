using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyvaRex.Client.Common;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Server.Common.Core.Localization;
using Xunit;

namespace SyvaRex.Client.Tests
{
    [Collection(ClientCollection.Name)]
    public class SearchToolbarTests
    {
        [Fact]
        public void TheSearchToolbarFindsARoleByItsNameInTheFullTextIndex()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SearchRolesJob>();
            }
        }

        /// <summary>
        /// Two roles are saved (the server indexes the role names, [Field] on SystemRolesEntity.Name);
        /// with the roles module open, the main window's search toolbar searches it by relevance:
        /// the table then shows the role whose name was searched and not the other one.
        /// </summary>
        private class SearchRolesJob : ModuleTableJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                // Names of this run only: the index folder outlives the database of earlier runs.
                string token = Guid.NewGuid().ToString("N").Substring(0, 8);
                string auditors = "Auditors" + token;
                string planners = "Planners" + token;
                OnUi(main, () =>
                {
                    foreach (string name in new[] { auditors, planners })
                    {
                        Remote.GetInstance().SaveOrUpdateSystemRole(null, name, new ArrayList(), new ArrayList(), new ArrayList(),
                                                                    new ArrayList(), new ArrayList());
                    }
                });
                Form table = OpenModule(main, typeof(SystemRolesAction), "DxSystemRoleListForm");
                NcXtraGrid grid = Descendants<NcXtraGrid>(table).First();
                WaitUntil(() => RowTexts(grid).Any(r => r.Contains(auditors)) && RowTexts(grid).Any(r => r.Contains(planners)),
                          "both roles in the roles table");

                ToolStrip searchBar = Descendants<ToolStrip>(main)
                    .First(s => OnUi(s, () => s.Text) == LocalizationManager.GetLocalizedText(NcResx.GeneralSearch));
                TextEdit text = Descendants<TextEdit>(searchBar).First(e => !(e is ComboBoxEdit));
                OnUi(text, () => text.Text = auditors);
                ToolStripItem search = OnUi(searchBar, () => searchBar.Items.Cast<ToolStripItem>()
                    .First(i => i.Text == LocalizationManager.GetLocalizedText(NcResx.Search)));
                Post(searchBar, search.PerformClick);

                string[] rows = null;
                try
                {
                    WaitUntil(() => (rows = RowTexts(grid)).Length == 1 && rows[0].Contains(auditors), "the search result", 30);
                }
                catch (TimeoutException)
                {
                    throw new InvalidOperationException("searching " + auditors + " shows: " + string.Join("; ", rows));
                }
            }

            private static string[] RowTexts(NcXtraGrid grid)
            {
                return OnUi(grid, () => Enumerable.Range(0, grid.RowCount)
                    .Select(r => string.Join(" | ", Enumerable.Range(0, grid.ColumnsCount).Select(c => Convert.ToString(grid.GetCellValueAt(r, c)))))
                    .ToArray());
            }
        }
    }
}
