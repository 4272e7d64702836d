// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Plain file writers for grid export: text, CSV, HTML, MHT, XML, Excel (SpreadsheetML
// for .xls, Office Open XML through System.IO.Compression for .xlsx), RTF and a simple PDF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Export
{
    /// <summary>
    /// Writes a table of display texts to a file in one of the export formats.
    /// </summary>
    public static class TableExporter
    {
        public static void Export(TableData table, ExportTarget target, string filePath)
        {
            Export(table, target, filePath, null);
        }

        public static void Export(TableData table, ExportTarget target, string filePath, object options)
        {
            if (table == null)
                throw new ArgumentNullException("table");
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("A file path is needed.", "filePath");
            switch (target)
            {
                case ExportTarget.Text:
                    WriteText(table, filePath, options as TextExportOptions ?? new TextExportOptions());
                    break;
                case ExportTarget.Csv:
                    WriteText(table, filePath, options as TextExportOptions ?? new CsvExportOptions());
                    break;
                case ExportTarget.Html:
                    File.WriteAllText(filePath, BuildHtml(table), Encoding.UTF8);
                    break;
                case ExportTarget.Mht:
                    WriteMht(table, filePath);
                    break;
                case ExportTarget.Xml:
                    WriteXml(table, filePath);
                    break;
                case ExportTarget.Xls:
                    WriteSpreadsheetMl(table, filePath, options as XlsExportOptions ?? new XlsExportOptions());
                    break;
                case ExportTarget.Xlsx:
                    WriteXlsx(table, filePath, options as XlsExportOptions ?? new XlsxExportOptions());
                    break;
                case ExportTarget.Rtf:
                    File.WriteAllText(filePath, BuildRtf(table), Encoding.ASCII);
                    break;
                case ExportTarget.Pdf:
                    WritePdf(table, filePath);
                    break;
                default:
                    throw new NotSupportedException("Export to " + target + " is not supported.");
            }
        }

        /// <summary>
        /// The export target for a file extension (without the dot); Text when unknown.
        /// </summary>
        public static ExportTarget TargetFromExtension(string extension)
        {
            switch ((extension ?? string.Empty).TrimStart('.').ToLowerInvariant())
            {
                case "xls": return ExportTarget.Xls;
                case "xlsx": return ExportTarget.Xlsx;
                case "htm":
                case "html": return ExportTarget.Html;
                case "mht":
                case "mhtml": return ExportTarget.Mht;
                case "pdf": return ExportTarget.Pdf;
                case "csv": return ExportTarget.Csv;
                case "rtf": return ExportTarget.Rtf;
                case "xml": return ExportTarget.Xml;
                default: return ExportTarget.Text;
            }
        }

        private static IEnumerable<string[]> DataLines(TableData table)
        {
            foreach (TableRow row in table.Rows)
            {
                if (row.IsGroup)
                    yield return new[] { new string(' ', row.Level * 2) + row.GroupText };
                else
                    yield return row.Cells;
            }
        }

        #region Text and CSV

        private static void WriteText(TableData table, string filePath, TextExportOptions options)
        {
            string separator = string.IsNullOrEmpty(options.Separator) ? "\t" : options.Separator;
            StringBuilder text = new StringBuilder();
            AppendTextLine(text, table.Captions, separator, options.QuoteStringsWithSeparators);
            foreach (string[] line in DataLines(table))
                AppendTextLine(text, line, separator, options.QuoteStringsWithSeparators);
            File.WriteAllText(filePath, text.ToString(), options.Encoding ?? Encoding.UTF8);
        }

        private static void AppendTextLine(StringBuilder text, IList<string> cells, string separator, bool quote)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                if (i > 0)
                    text.Append(separator);
                string cell = cells[i] ?? string.Empty;
                bool needsQuotes = quote && (cell.Contains(separator) || cell.Contains("\"") || cell.Contains("\n") || cell.Contains("\r"));
                text.Append(needsQuotes ? "\"" + cell.Replace("\"", "\"\"") + "\"" : cell);
            }
            text.Append("\r\n");
        }

        #endregion

        #region HTML and MHT

        public static string BuildHtml(TableData table)
        {
            StringBuilder html = new StringBuilder();
            string title = WebUtility.HtmlEncode(table.Title ?? string.Empty);
            html.Append("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"/><title>").Append(title).Append("</title>");
            html.Append("<style>table{border-collapse:collapse;font-family:sans-serif;font-size:9pt}th,td{border:1px solid #999;padding:2px 4px}th{background:#ddd}td.group{background:#eee;font-weight:bold}</style>");
            html.Append("</head><body>");
            if (title.Length > 0)
                html.Append("<h3>").Append(title).Append("</h3>");
            html.Append("<table><tr>");
            foreach (string caption in table.Captions)
                html.Append("<th>").Append(WebUtility.HtmlEncode(caption)).Append("</th>");
            html.Append("</tr>\r\n");
            foreach (TableRow row in table.Rows)
            {
                html.Append("<tr>");
                if (row.IsGroup)
                {
                    html.Append("<td class=\"group\" colspan=\"").Append(Math.Max(1, table.ColumnCount)).Append("\" style=\"padding-left:")
                        .Append(4 + row.Level * 16).Append("px\">").Append(WebUtility.HtmlEncode(row.GroupText)).Append("</td>");
                }
                else
                {
                    for (int i = 0; i < row.Cells.Length; i++)
                    {
                        string align = i < table.Alignments.Count && table.Alignments[i] == HorizontalAlignment.Right ? " style=\"text-align:right\""
                            : i < table.Alignments.Count && table.Alignments[i] == HorizontalAlignment.Center ? " style=\"text-align:center\"" : string.Empty;
                        html.Append("<td").Append(align).Append(">").Append(WebUtility.HtmlEncode(row.Cells[i] ?? string.Empty)).Append("</td>");
                    }
                }
                html.Append("</tr>\r\n");
            }
            html.Append("</table></body></html>");
            return html.ToString();
        }

        private static void WriteMht(TableData table, string filePath)
        {
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            StringBuilder mht = new StringBuilder();
            mht.Append("MIME-Version: 1.0\r\n");
            mht.Append("Content-Type: multipart/related; boundary=\"").Append(boundary).Append("\"; type=\"text/html\"\r\n\r\n");
            mht.Append("--").Append(boundary).Append("\r\n");
            mht.Append("Content-Type: text/html; charset=\"utf-8\"\r\n");
            mht.Append("Content-Transfer-Encoding: base64\r\n");
            mht.Append("Content-Location: file:///export.htm\r\n\r\n");
            string encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(BuildHtml(table)));
            for (int i = 0; i < encoded.Length; i += 76)
                mht.Append(encoded, i, Math.Min(76, encoded.Length - i)).Append("\r\n");
            mht.Append("\r\n--").Append(boundary).Append("--\r\n");
            File.WriteAllText(filePath, mht.ToString(), Encoding.ASCII);
        }

        #endregion

        #region XML

        private static void WriteXml(TableData table, string filePath)
        {
            string[] names = new string[table.ColumnCount];
            for (int i = 0; i < names.Length; i++)
                names[i] = XmlConvert.EncodeLocalName(string.IsNullOrEmpty(table.Captions[i]) ? "Column" + (i + 1) : table.Captions[i]);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                writer.WriteStartElement("Table");
                foreach (TableRow row in table.Rows)
                {
                    if (row.IsGroup)
                    {
                        writer.WriteStartElement("Group");
                        writer.WriteAttributeString("Level", row.Level.ToString(CultureInfo.InvariantCulture));
                        writer.WriteString(row.GroupText);
                        writer.WriteEndElement();
                        continue;
                    }
                    writer.WriteStartElement("Row");
                    for (int i = 0; i < row.Cells.Length && i < names.Length; i++)
                        writer.WriteElementString(names[i], row.Cells[i] ?? string.Empty);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        #endregion

        #region Excel

        private static void WriteSpreadsheetMl(TableData table, string filePath, XlsExportOptions options)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", ss);
                writer.WriteAttributeString("xmlns", "ss", null, ss);
                writer.WriteStartElement("Styles", ss);
                writer.WriteStartElement("Style", ss);
                writer.WriteAttributeString("ID", ss, "header");
                writer.WriteStartElement("Font", ss);
                writer.WriteAttributeString("Bold", ss, "1");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteStartElement("Worksheet", ss);
                writer.WriteAttributeString("Name", ss, string.IsNullOrEmpty(options.SheetName) ? "Sheet1" : options.SheetName);
                writer.WriteStartElement("Table", ss);
                WriteSpreadsheetRow(writer, ss, table.Captions, "header");
                foreach (string[] line in DataLines(table))
                    WriteSpreadsheetRow(writer, ss, line, null);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        private static void WriteSpreadsheetRow(XmlWriter writer, string ss, IList<string> cells, string style)
        {
            writer.WriteStartElement("Row", ss);
            foreach (string cell in cells)
            {
                writer.WriteStartElement("Cell", ss);
                if (style != null)
                    writer.WriteAttributeString("StyleID", ss, style);
                writer.WriteStartElement("Data", ss);
                double number = 0;
                bool isNumber = style == null && IsPlainNumber(cell, out number);
                writer.WriteAttributeString("Type", ss, isNumber ? "Number" : "String");
                writer.WriteString(isNumber ? number.ToString(CultureInfo.InvariantCulture) : cell ?? string.Empty);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static bool IsPlainNumber(string text, out double number)
        {
            number = 0;
            if (string.IsNullOrEmpty(text) || text.Length > 15 || (text.Length > 1 && text[0] == '0' && char.IsDigit(text[1])))
                return false;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
        }

        private static void WriteXlsx(TableData table, string filePath, XlsExportOptions options)
        {
            if (File.Exists(filePath))
                File.Delete(filePath);
            using (ZipArchive zip = ZipFile.Open(filePath, ZipArchiveMode.Create))
            {
                AddEntry(zip, "[Content_Types].xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                    "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>" +
                    "<Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>" +
                    "</Types>");
                AddEntry(zip, "_rels/.rels",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/>" +
                    "</Relationships>");
                string sheetName = SecurityElement.Escape(string.IsNullOrEmpty(options.SheetName) ? "Sheet1" : options.SheetName);
                AddEntry(zip, "xl/workbook.xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                    "<sheets><sheet name=\"" + sheetName + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                AddEntry(zip, "xl/_rels/workbook.xml.rels",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/>" +
                    "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/>" +
                    "</Relationships>");
                AddEntry(zip, "xl/styles.xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">" +
                    "<fonts count=\"2\"><font><sz val=\"10\"/><name val=\"Arial\"/></font><font><b/><sz val=\"10\"/><name val=\"Arial\"/></font></fonts>" +
                    "<fills count=\"2\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill></fills>" +
                    "<borders count=\"1\"><border><left/><right/><top/><bottom/><diagonal/></border></borders>" +
                    "<cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>" +
                    "<cellXfs count=\"2\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\"/><xf numFmtId=\"0\" fontId=\"1\" fillId=\"0\" borderId=\"0\" xfId=\"0\" applyFont=\"1\"/></cellXfs>" +
                    "</styleSheet>");
                StringBuilder sheet = new StringBuilder();
                sheet.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
                sheet.Append("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
                int rowNumber = 1;
                AppendXlsxRow(sheet, rowNumber++, table.Captions, true);
                foreach (string[] line in DataLines(table))
                    AppendXlsxRow(sheet, rowNumber++, line, false);
                sheet.Append("</sheetData></worksheet>");
                AddEntry(zip, "xl/worksheets/sheet1.xml", sheet.ToString());
            }
        }

        private static void AppendXlsxRow(StringBuilder sheet, int rowNumber, IList<string> cells, bool header)
        {
            sheet.Append("<row r=\"").Append(rowNumber).Append("\">");
            for (int i = 0; i < cells.Count; i++)
            {
                string reference = ColumnLetters(i) + rowNumber.ToString(CultureInfo.InvariantCulture);
                string cell = cells[i] ?? string.Empty;
                double number;
                if (!header && IsPlainNumber(cell, out number))
                {
                    sheet.Append("<c r=\"").Append(reference).Append("\"><v>").Append(number.ToString(CultureInfo.InvariantCulture)).Append("</v></c>");
                }
                else
                {
                    sheet.Append("<c r=\"").Append(reference).Append("\" t=\"inlineStr\"").Append(header ? " s=\"1\"" : string.Empty)
                        .Append("><is><t xml:space=\"preserve\">").Append(SecurityElement.Escape(StripControl(cell))).Append("</t></is></c>");
                }
            }
            sheet.Append("</row>");
        }

        private static string ColumnLetters(int index)
        {
            string letters = string.Empty;
            index++;
            while (index > 0)
            {
                int rest = (index - 1) % 26;
                letters = (char)('A' + rest) + letters;
                index = (index - 1) / 26;
            }
            return letters;
        }

        private static string StripControl(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c >= ' ' || c == '\t' || c == '\n' || c == '\r')
                    result.Append(c);
            }
            return result.ToString();
        }

        private static void AddEntry(ZipArchive zip, string name, string content)
        {
            ZipArchiveEntry entry = zip.CreateEntry(name);
            using (Stream stream = entry.Open())
            {
                byte[] bytes = new UTF8Encoding(false).GetBytes(content);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        #endregion

        #region RTF

        public static string BuildRtf(TableData table)
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\fs18\r\n");
            if (!string.IsNullOrEmpty(table.Title))
                rtf.Append("{\\b\\fs24 ").Append(RtfEscape(table.Title)).Append("}\\par\r\n");
            int totalWidth = 0;
            foreach (int width in table.Widths)
                totalWidth += width;
            const int pageTwips = 9600;
            AppendRtfRow(rtf, table.Captions, table, totalWidth, pageTwips, true);
            foreach (TableRow row in table.Rows)
            {
                if (row.IsGroup)
                {
                    rtf.Append("\\trowd\\trgaph60\\clbrdrt\\brdrs\\clbrdrl\\brdrs\\clbrdrb\\brdrs\\clbrdrr\\brdrs\\cellx").Append(pageTwips)
                        .Append("\\pard\\intbl\\b ").Append(RtfEscape(new string(' ', row.Level * 2) + row.GroupText)).Append("\\b0\\cell\\row\r\n");
                }
                else
                {
                    AppendRtfRow(rtf, row.Cells, table, totalWidth, pageTwips, false);
                }
            }
            rtf.Append("\\pard\\par}");
            return rtf.ToString();
        }

        private static void AppendRtfRow(StringBuilder rtf, IList<string> cells, TableData table, int totalWidth, int pageTwips, bool header)
        {
            rtf.Append("\\trowd\\trgaph60");
            int right = 0;
            for (int i = 0; i < table.ColumnCount; i++)
            {
                right += totalWidth <= 0 ? pageTwips / Math.Max(1, table.ColumnCount) : table.Widths[i] * pageTwips / totalWidth;
                rtf.Append("\\clbrdrt\\brdrs\\clbrdrl\\brdrs\\clbrdrb\\brdrs\\clbrdrr\\brdrs\\cellx").Append(right);
            }
            rtf.Append("\\pard\\intbl");
            for (int i = 0; i < table.ColumnCount; i++)
            {
                string text = i < cells.Count ? cells[i] : string.Empty;
                string align = i < table.Alignments.Count && table.Alignments[i] == HorizontalAlignment.Right ? "\\qr" : "\\ql";
                rtf.Append(align).Append(header ? "\\b " : " ").Append(RtfEscape(text)).Append(header ? "\\b0" : string.Empty).Append("\\cell");
            }
            rtf.Append("\\row\r\n");
        }

        private static string RtfEscape(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}')
                    result.Append('\\').Append(c);
                else if (c == '\n')
                    result.Append("\\line ");
                else if (c == '\r')
                    continue;
                else if (c > 127)
                    result.Append("\\u").Append((int)(short)c).Append('?');
                else
                    result.Append(c);
            }
            return result.ToString();
        }

        #endregion

        #region PDF

        /// <summary>
        /// A plain PDF: Helvetica text in columns, landscape A4 pages, header on every page.
        /// </summary>
        private static void WritePdf(TableData table, string filePath)
        {
            const float pageWidth = 842, pageHeight = 595, margin = 36, fontSize = 8, lineHeight = 11;
            float usable = pageWidth - 2 * margin;
            int totalWidth = 0;
            foreach (int width in table.Widths)
                totalWidth += width;
            float[] x = new float[table.ColumnCount];
            float[] w = new float[table.ColumnCount];
            float position = margin;
            for (int i = 0; i < table.ColumnCount; i++)
            {
                w[i] = totalWidth <= 0 ? usable / Math.Max(1, table.ColumnCount) : table.Widths[i] * usable / totalWidth;
                x[i] = position;
                position += w[i];
            }
            List<string> pages = new List<string>();
            StringBuilder page = null;
            float y = 0;
            int rowIndex = 0;
            while (page == null || rowIndex < table.Rows.Count)
            {
                page = new StringBuilder();
                y = pageHeight - margin;
                if (pages.Count == 0 && !string.IsNullOrEmpty(table.Title))
                {
                    AppendPdfText(page, "F2", 12, margin, y - 12, table.Title, usable);
                    y -= 20;
                }
                y -= lineHeight;
                for (int i = 0; i < table.ColumnCount; i++)
                    AppendPdfText(page, "F2", fontSize, x[i] + 1, y, table.Captions[i], w[i] - 2);
                page.Append("0.5 w ").Append(Pdf(margin)).Append(' ').Append(Pdf(y - 3)).Append(" m ").Append(Pdf(margin + usable)).Append(' ').Append(Pdf(y - 3)).Append(" l S\n");
                while (rowIndex < table.Rows.Count && y - lineHeight > margin)
                {
                    y -= lineHeight;
                    TableRow row = table.Rows[rowIndex++];
                    if (row.IsGroup)
                    {
                        AppendPdfText(page, "F2", fontSize, margin + row.Level * 10, y, row.GroupText, usable);
                        continue;
                    }
                    for (int i = 0; i < table.ColumnCount && i < row.Cells.Length; i++)
                        AppendPdfText(page, "F1", fontSize, x[i] + 1, y, row.Cells[i], w[i] - 2);
                }
                pages.Add(page.ToString());
            }

            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                Encoding latin = Encoding.GetEncoding(1252);
                List<long> offsets = new List<long>();
                Action<string> write = delegate(string s)
                {
                    byte[] bytes = latin.GetBytes(s);
                    stream.Write(bytes, 0, bytes.Length);
                };
                write("%PDF-1.4\n");
                int pageCount = pages.Count;
                // Objects: 1 catalog, 2 pages, 3 font regular, 4 font bold, then page + content pairs.
                StringBuilder kids = new StringBuilder();
                for (int i = 0; i < pageCount; i++)
                    kids.Append(5 + i * 2).Append(" 0 R ");
                offsets.Add(stream.Position);
                write("1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n");
                offsets.Add(stream.Position);
                write("2 0 obj << /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >> endobj\n");
                offsets.Add(stream.Position);
                write("3 0 obj << /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >> endobj\n");
                offsets.Add(stream.Position);
                write("4 0 obj << /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >> endobj\n");
                for (int i = 0; i < pageCount; i++)
                {
                    int pageObject = 5 + i * 2;
                    offsets.Add(stream.Position);
                    write(pageObject + " 0 obj << /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Pdf(pageWidth) + " " + Pdf(pageHeight) +
                          "] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (pageObject + 1) + " 0 R >> endobj\n");
                    byte[] content = latin.GetBytes(pages[i]);
                    offsets.Add(stream.Position);
                    write((pageObject + 1) + " 0 obj << /Length " + content.Length + " >> stream\n");
                    stream.Write(content, 0, content.Length);
                    write("\nendstream endobj\n");
                }
                long xref = stream.Position;
                StringBuilder table2 = new StringBuilder();
                table2.Append("xref\n0 ").Append(offsets.Count + 1).Append("\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                    table2.Append(offset.ToString("0000000000", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
                table2.Append("trailer << /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
                write(table2.ToString());
            }
        }

        private static void AppendPdfText(StringBuilder page, string font, float size, float x, float y, string text, float maxWidth)
        {
            text = text ?? string.Empty;
            int maxChars = Math.Max(1, (int)(maxWidth / (size * 0.5f)));
            if (text.Length > maxChars)
                text = text.Substring(0, Math.Max(0, maxChars - 1)) + ".";
            page.Append("BT /").Append(font).Append(' ').Append(Pdf(size)).Append(" Tf ").Append(Pdf(x)).Append(' ').Append(Pdf(y))
                .Append(" Td (").Append(PdfEscape(text)).Append(") Tj ET\n");
        }

        private static string PdfEscape(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                    result.Append('\\').Append(c);
                else if (c < ' ')
                    result.Append(' ');
                else if (c > 255 && c != '\u20AC')
                    result.Append('?');
                else
                    result.Append(c);
            }
            return result.ToString();
        }

        private static string Pdf(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
