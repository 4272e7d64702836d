using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraGrid.Columns;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Common.Actions;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Server.Common.Core.Localization;
using Xunit;

namespace SyvaRex.Client.Tests
{
    [Collection(ClientCollection.Name)]
    public class FindExportPrintTests
    {
        [Fact]
        public void FindFindNextAndFindPreviousWalkTheMatchingRowsOfTheActiveTable()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<FindJob>();
            }
        }

        /// <summary>
        /// The system objects table: Search > Find opens the find dialog, whose Find button
        /// focuses the first row holding the text; Find next and Find previous of the menu move to
        /// the next and the previous such row, wrapping around at the ends.
        /// </summary>
        private class FindJob : ModuleTableJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form table = OpenModule(main, typeof(SystemObjectsAction), "DxSystemObjectListForm");
                NcXtraGrid grid = Descendants<NcXtraGrid>(table).First();
                const string text = "roles";
                int[] matches = OnUi(grid, () => Enumerable.Range(0, grid.RowCount)
                    .Where(r => Enumerable.Range(0, grid.ColumnsCount)
                        .Any(c => (grid.GetCellValueAt(r, c) ?? "").ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                    .ToArray());
                Check(matches.Length >= 3 && matches[0] > 0, "rows holding '" + text + "': " + string.Join(", ", matches));

                ClickMenu(main, "Search", "Find");
                Form dialog = WaitForForm("SimpleFindDialogForm");
                Type(dialog, "_SearchTextEdit", text);
                Click(dialog, "_FindButton");
                WaitForFocusedRow(grid, matches[0], "Find");

                ClickMenu(main, "Search", "Find next");
                WaitForFocusedRow(grid, matches[1], "Find next");
                ClickMenu(main, "Search", "Find next");
                WaitForFocusedRow(grid, matches[2], "Find next again");
                ClickMenu(main, "Search", "Find previous");
                WaitForFocusedRow(grid, matches[1], "Find previous");
                ClickMenu(main, "Search", "Find previous");
                ClickMenu(main, "Search", "Find previous");
                WaitForFocusedRow(grid, matches[matches.Length - 1], "Find previous from the first match (wraps to the last)");
                ClickMenu(main, "Search", "Find next");
                WaitForFocusedRow(grid, matches[0], "Find next from the last match (wraps to the first)");
            }
        }

        [Fact]
        public void ExportWritesTheRowsOfTheTableInEachFormatOfTheExportDialog()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<ExportJob>();
            }
        }

        /// <summary>
        /// The system objects table: the toolbar's Export opens the export dialog; each of its
        /// links asks for a file name and writes the rows of the table there.
        /// </summary>
        private class ExportJob : ModuleTableJob
        {
            private static readonly string[][] Formats =
                {
                    new[] { "_ExportToExcelNCLinkLabel", ".xls" }, new[] { "_ExportToExcel2007NCLinkLabel", ".xlsx" },
                    new[] { "_ExportToTxtNCLinkLabel", ".txt" }, new[] { "_ExportToHtmlNCLinkLabel", ".html" },
                    new[] { "_ExportToMhtNCLinkLabel", ".mht" }, new[] { "_ExportToXmlNCLinkLabel", ".xml" },
                    new[] { "_ExportToRtfNCLinkLabel", ".rtf" }, new[] { "_ExportToPdfNCLinkLabel", ".pdf" }
                };

            protected override void Run()
            {
                Form main = LogIn();
                Form table = OpenModule(main, typeof(SystemObjectsAction), "DxSystemObjectListForm");
                string[] rows = ShortestColumnTexts(Descendants<NcXtraGrid>(table).First());
                Check(rows.Length > 10, "the table shows " + rows.Length + " rows");
                string folder = Path.Combine(Path.GetTempPath(), "syvarex-export-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    ClickToolbar(main, "Export");
                    Form export = WaitForForm("GridViewExportForm");
                    foreach (string[] format in Formats)
                    {
                        DevExpress.XtraEditors.HyperLinkEdit link = (DevExpress.XtraEditors.HyperLinkEdit)Find(export, format[0]);
                        // Runs after the form's own handler: the export marks the link handled, so its text is
                        // not opened as an address.
                        bool? handled = null;
                        link.OpenLink += (sender, e) => handled = e.Handled;
                        Post(link, link.ShowBrowser);
                        string file = Path.Combine(folder, "SystemObjects" + format[1]);
                        SaveAs(file);
                        WaitUntil(() => File.Exists(file) && new FileInfo(file).Length > 0, format[1] + " file written", 30);
                        string content = ReadExport(file);
                        string[] missing = rows.Where(r => content.IndexOf(r, StringComparison.Ordinal) < 0).ToArray();
                        Check(missing.Length == 0, format[1] + " export lacks the rows " + string.Join(", ", missing));
                        WaitUntil(() => handled != null, format[1] + " link opened", 30);
                        Check(handled == true, format[1] + " link is left to be opened as an address");
                    }
                    Click(export, "_CloseButton");
                    WaitUntil(() => !OpenForms().Any(f => f == export && f.Visible), "the export dialog closed");
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }

            /// <summary>
            /// The texts of a column that tells the rows apart, the one whose longest text is the
            /// shortest (each fits in the narrowest format, the PDF page), one per row.
            /// </summary>
            private static string[] ShortestColumnTexts(NcXtraGrid grid)
            {
                return OnUi(grid, () =>
                {
                    string[][] columns = Enumerable.Range(0, grid.ColumnsCount)
                        .Select(c => Enumerable.Range(0, grid.RowCount).Select(r => Convert.ToString(grid.GetCellValueAt(r, c))).ToArray())
                        .Where(texts => texts.All(t => t.Length > 3) && texts.Distinct().Count() == texts.Length)
                        .ToArray();
                    return columns.OrderBy(texts => texts.Max(t => t.Length)).First();
                });
            }

            private static string ReadExport(string file)
            {
                if (file.EndsWith(".xlsx"))
                {
                    // The workbook's parts, read through System.IO.Compression's ZipFile (the test
                    // project does not reference that assembly).
                    System.Type zipFile = System.Type.GetType("System.IO.Compression.ZipFile, System.IO.Compression.FileSystem, " +
                                                              "Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", true);
                    IDisposable zip = (IDisposable)zipFile.GetMethod("OpenRead").Invoke(null, new object[] { file });
                    using (zip)
                    {
                        StringBuilder parts = new StringBuilder();
                        foreach (object entry in (System.Collections.IEnumerable)zip.GetType().GetProperty("Entries").GetValue(zip, null))
                        {
                            using (StreamReader reader = new StreamReader((Stream)entry.GetType().GetMethod("Open").Invoke(entry, null)))
                            {
                                parts.Append(reader.ReadToEnd());
                            }
                        }
                        return parts.ToString();
                    }
                }
                string content = File.ReadAllText(file, Encoding.GetEncoding(1252));
                if (file.EndsWith(".mht"))
                {
                    // The page is the base64 body of the first part.
                    string[] lines = content.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    int start = Array.FindIndex(lines, l => l.StartsWith("Content-Location")) + 2;
                    int end = Array.FindIndex(lines, start, l => l.Length == 0);
                    content += Encoding.UTF8.GetString(Convert.FromBase64String(string.Concat(lines.Skip(start).Take(end - start))));
                }
                return content;
            }
        }

        [Fact]
        public void TheGridLayoutIsSavedOnClosingRestoredOnOpeningAndReset()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<LayoutJob>();
            }
        }

        /// <summary>
        /// The system objects table: a column the user moved to the front and widened stays so
        /// when the table is closed (the layout goes to the XML file of its DTO type in the
        /// application data folder) and opened again; Reset grid layout deletes the file and
        /// puts the columns back as the DTO type defines them.
        /// </summary>
        private class LayoutJob : ModuleTableJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form table = OpenModule(main, typeof(SystemObjectsAction), "DxSystemObjectListForm");
                NcXtraGrid grid = Descendants<NcXtraGrid>(table).First();
                RunAction(main, typeof(ResetGridLayoutAction));
                string file = OnUi(grid, () => grid.GetFileName());
                string[] defaultOrder = VisibleColumns(grid);
                Check(defaultOrder.Length >= 3 && !File.Exists(file), "default layout: " + string.Join(", ", defaultOrder));

                string moved = defaultOrder[defaultOrder.Length - 1];
                OnUi(grid, () =>
                {
                    GridColumn column = grid.GridView.Columns[moved];
                    column.VisibleIndex = 0;
                    column.Width = 333;
                });
                string[] userOrder = VisibleColumns(grid);
                Check(userOrder[0] == moved, "moved column: " + string.Join(", ", userOrder));

                Post(table, table.Close);
                WaitUntil(() => File.Exists(file), "the layout file " + file, 30);
                XmlElement saved = new XmlDocument { InnerXml = File.ReadAllText(file) }.DocumentElement
                    .GetElementsByTagName("Column").Cast<XmlElement>().First(c => c.GetAttribute("FieldName") == moved);
                Check(saved.GetAttribute("VisibleIndex") == "0" && saved.GetAttribute("Width") == "333", "saved layout: " + saved.OuterXml);

                table = OpenModule(main, typeof(SystemObjectsAction), "DxSystemObjectListForm");
                grid = Descendants<NcXtraGrid>(table).First();
                NcXtraGrid reopened = grid;
                WaitUntil(() => OnUi(reopened, () => reopened.RowCount) > 0, "the reopened table's rows");
                string[] restored = VisibleColumns(grid);
                Check(restored.SequenceEqual(userOrder) && OnUi(reopened, () => reopened.GridView.Columns[moved].Width) == 333,
                      "restored layout: " + string.Join(", ", restored));

                RunAction(main, typeof(ResetGridLayoutAction));
                string[] reset = VisibleColumns(grid);
                Check(reset.SequenceEqual(defaultOrder) && !File.Exists(file), "reset layout: " + string.Join(", ", reset));
            }

            private static string[] VisibleColumns(NcXtraGrid grid)
            {
                return OnUi(grid, () => grid.GridView.GetVisibleColumns().Select(c => c.FieldName).ToArray());
            }
        }

        [Fact]
        public void PreviewShowsTheTableAndPrintWritesItOnTheFilePrinter()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<PreviewAndPrintJob>();
            }
        }

        /// <summary>
        /// The system objects table: the toolbar's Preview shows the table's pages as they will
        /// be printed, and Print, in the print dialog with the printers CUPS knows, prints them
        /// on the file printer .ci/setup installs (CUPS-PDF, which writes each job as a PDF file
        /// into the folder PDF of the user's home).
        /// </summary>
        private class PreviewAndPrintJob : ModuleTableJob
        {
            protected override void Run()
            {
                Check(PrinterSettings.InstalledPrinters.Count > 0, "no printer: bash .ci/setup installs the PDF file printer");
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
                string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
                Form main = LogIn();
                OpenModule(main, typeof(SystemObjectsAction), "DxSystemObjectListForm");

                ClickToolbar(main, "Preview");
                Form preview = WaitForForm("PrintPreviewDialog");
                Check(ErrorShown() == null, ErrorShown());
                Post(preview, preview.Close);
                WaitUntil(() => !OpenForms().Any(f => f == preview && f.Visible), "the preview closed");

                ClickToolbar(main, "Print");
                Form print = WaitForForm("DialogForm");
                Check(print.Text == "Print", "the dialog " + print.Text);
                ComboBox printers = Descendants<ComboBox>(print).First();
                string[] listed = OnUi(printers, () => printers.Items.Cast<object>().Select(Convert.ToString).ToArray());
                Check(listed.SequenceEqual(PrinterSettings.InstalledPrinters.Cast<string>()), "printers: " + string.Join(", ", listed));
                Button ok = Descendants<Button>(print).First(b => b.Text == "OK");
                Post(ok, ok.PerformClick);
                WaitFor(() => Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault(f => new FileInfo(f).Length > 0) : null,
                        "the printed table in " + folder, 60);
                Check(ErrorShown() == null, ErrorShown());
            }
        }
    }

    /// <summary>
    /// A job on a module table: logs in as the superuser and opens a module as its menu item
    /// does.
    /// </summary>
    public abstract class ModuleTableJob : UiJob
    {
        protected static Form LogIn()
        {
            Form login = WaitForForm("LoginForm");
            Type(login, "_UsernameTextEdit", "admin");
            Type(login, "_PasswordTextEdit", "Start123");
            Click(login, "_ConfirmBasicSimpleButton");
            return WaitForForm("MainForm");
        }

        /// <summary>
        /// Runs the module action as its menu item does (the security actions are hidden from
        /// the local-mode menu) and returns the module's table form.
        /// </summary>
        /// <summary>
        /// Clicks the item of the main menu's group, as the user does.
        /// </summary>
        protected static void ClickMenu(Form main, string group, string item)
        {
            MenuStrip menu = Descendants<MenuStrip>(main).First();
            ToolStripItem menuItem = OnUi(menu, () => menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == group)
                .DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item));
            Check(OnUi(menu, () => menuItem.Enabled), group + " > " + item + " is disabled");
            Post(menu, menuItem.PerformClick);
        }

        /// <summary>
        /// Clicks the button of the main window's record toolbar that performs that action.
        /// </summary>
        protected static void ClickToolbar(Form main, string actionKey)
        {
            string caption = LocalizationManager.GetLocalizedText(actionKey);
            ToolStripItem button = OnUi(main, () => Descendants<ToolStrip>(main).Where(s => !(s is MenuStrip))
                .SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == caption));
            Check(OnUi(main, () => button.Enabled), "the toolbar button " + caption + " is disabled");
            Post(main, button.PerformClick);
        }

        /// <summary>
        /// Answers the save file dialog with the file name and its Save button.
        /// </summary>
        protected static void SaveAs(string file)
        {
            Form dialog = WaitForForm("DialogForm");
            ComboBox fileName = Descendants<ComboBox>(dialog).First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList);
            OnUi(fileName, () => fileName.Text = file);
            Button save = Descendants<Button>(dialog).First(b => b.Text == "Save");
            Post(save, save.PerformClick);
            WaitUntil(() => !OpenForms().Any(f => f == dialog && f.Visible), "the save file dialog closed");
        }

        /// <summary>
        /// Runs an action of the logged user's menu as its menu item does.
        /// </summary>
        protected static void RunAction(Form main, System.Type actionType)
        {
            AAction action = OnUi(main, () => NcApplicationContext.MenuManager.GetAction(actionType));
            Check(action != null, actionType.Name + " is not among the logged user's actions");
            OnUi(main, () => action.Execute(main, EventArgs.Empty));
        }

        protected static void WaitForFocusedRow(NcXtraGrid grid, int row, string what)
        {
            int focused = -1;
            try
            {
                WaitUntil(() => (focused = OnUi(grid, () => grid.GridView.FocusedRowHandle)) == row, what, 10);
            }
            catch (TimeoutException)
            {
                throw new InvalidOperationException(what + ": row " + focused + " is focused, not row " + row);
            }
        }

        protected static Form OpenModule(Form main, System.Type actionType, string formTypeName)
        {
            AAction action = OnUi(main, () => NcApplicationContext.MenuManager.GetAction(actionType));
            Check(action != null, actionType.Name + " is not among the logged user's actions");
            Post(main, () =>
            {
                // The menu generator's item for the action; a security action has none in local
                // mode, so it is made here as DxMenuGenerator makes it, without showing it.
                DxMenuModuleController item = action.Component as DxMenuModuleController;
                if (item == null)
                {
                    AModuleAction moduleAction = (AModuleAction)action;
                    item = new DxMenuModuleController();
                    item.Name = actionType.Name;
                    item.MenuId = actionType.Name;
                    item.ShowDialog = action.ShowDialog;
                    item.ModuleType = moduleAction.ModuleType;
                    item.DtoType = moduleAction.DtoType;
                    item.RecordsPerPage = moduleAction.RecordsPerPage;
                    item.Action = action;
                    action.MainForm = (IMainForm)main;
                    action.Component = item;
                }
                action.Execute(item, EventArgs.Empty);
            });
            return WaitForForm(formTypeName);
        }
    }
}
