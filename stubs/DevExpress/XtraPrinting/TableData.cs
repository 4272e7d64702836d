// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Export and printing: a table of display texts that the writers of
// DevExpress.XtraGrid.Export save as files and TablePrintDocument prints through
// System.Drawing.Printing.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public enum ExportTarget
    {
        Xls,
        Xlsx,
        Html,
        Mht,
        Pdf,
        Text,
        Csv,
        Rtf,
        Xml
    }

    /// <summary>
    /// One row of a table to export or print: cells, or a group caption spanning the row.
    /// </summary>
    public class TableRow
    {
        public TableRow(string[] cells)
        {
            Cells = cells ?? new string[0];
        }

        public TableRow(string groupText, int level)
        {
            Cells = new string[0];
            GroupText = groupText ?? string.Empty;
            Level = level;
            IsGroup = true;
        }

        public string[] Cells { get; private set; }
        public bool IsGroup { get; private set; }
        public string GroupText { get; private set; }
        public int Level { get; private set; }
    }

    /// <summary>
    /// A table of display texts: column captions, widths, alignments and rows.
    /// </summary>
    public class TableData
    {
        private readonly List<string> _Captions = new List<string>();
        private readonly List<int> _Widths = new List<int>();
        private readonly List<HorizontalAlignment> _Alignments = new List<HorizontalAlignment>();
        private readonly List<TableRow> _Rows = new List<TableRow>();

        public string Title { get; set; }

        public IList<string> Captions { get { return _Captions; } }
        public IList<int> Widths { get { return _Widths; } }
        public IList<HorizontalAlignment> Alignments { get { return _Alignments; } }
        public IList<TableRow> Rows { get { return _Rows; } }

        public int ColumnCount { get { return _Captions.Count; } }

        public void AddColumn(string caption, int width, HorizontalAlignment alignment)
        {
            _Captions.Add(caption ?? string.Empty);
            _Widths.Add(Math.Max(10, width));
            _Alignments.Add(alignment);
        }
    }

    public class TextExportOptions
    {
        public TextExportOptions()
        {
            Separator = "\t";
            QuoteStringsWithSeparators = true;
        }

        public TextExportOptions(string separator) : this()
        {
            Separator = separator;
        }

        public string Separator { get; set; }
        public bool QuoteStringsWithSeparators { get; set; }
        public System.Text.Encoding Encoding { get; set; }
    }

    public class CsvExportOptions : TextExportOptions
    {
        public CsvExportOptions() : base(",")
        {
        }
    }

    public class HtmlExportOptions
    {
        public string Title { get; set; }
    }

    public class XlsExportOptions
    {
        public XlsExportOptions()
        {
            SheetName = "Sheet1";
            ShowGridLines = true;
        }

        public string SheetName { get; set; }
        public bool ShowGridLines { get; set; }
    }

    public class XlsxExportOptions : XlsExportOptions
    {
    }
}
