using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Server.Common.Core.Localization;
using ExportType = SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.ExportType;

namespace SyvaRex.Client.Controls.Dx.Common.Utils
{
    /// <summary>
    /// Exports the rows of a grid view to a file of one format, after asking where to save it.
    /// The options are those of the export dialog: with or without the group
    /// rows, with or without the grid lines ("design"), and with the columns fitted to the page
    /// width.
    /// </summary>
    public class XtraGridExporter
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(XtraGridExporter));

        private readonly GridView _GridView;
        private readonly string _FileNamePrefix;
        private readonly bool _WithSubGroups;
        private readonly bool _WithDesign;
        private readonly bool _AutoWidth;
        private readonly ExportType _ExportType;

        public XtraGridExporter(GridView gridView, string fileNamePrefix, bool withSubGroups, bool withDesign, bool autoWidth,
                                ExportType exportType)
        {
            _GridView = gridView;
            _FileNamePrefix = fileNamePrefix;
            _WithSubGroups = withSubGroups;
            _WithDesign = withDesign;
            _AutoWidth = autoWidth;
            _ExportType = exportType;
        }

        /// <summary>
        /// Asks for the file and writes it; a cancelled dialog writes nothing. Errors are shown,
        /// not thrown.
        /// </summary>
        public void Export()
        {
            string fileName = AskFileName();
            if (fileName == null)
            {
                return;
            }
            try
            {
                ExportTo(fileName);
            }
            catch (Exception ex)
            {
                _Log.Error("Export to " + fileName + " failed", ex);
                ANcFactory.Instance().CreateSuperMessageBox(LocalizationManager.GetLocalizedText(NcResx.MsgExportError), ex);
            }
        }

        /// <summary>
        /// Writes the file without asking. The grouping of the view is taken off for an export
        /// without group rows and the column widths follow the option; both are restored
        /// afterwards.
        /// </summary>
        public void ExportTo(string fileName)
        {
            List<GridColumn> groupedColumns = _WithSubGroups ? new List<GridColumn>() : _GridView.GetGroupedColumns();
            bool columnAutoWidth = _GridView.OptionsView.ColumnAutoWidth;
            try
            {
                if (groupedColumns.Count > 0)
                {
                    _GridView.ClearGrouping();
                }
                _GridView.OptionsView.ColumnAutoWidth = _AutoWidth;
                switch (_ExportType)
                {
                    case ExportType.Xls:
                        _GridView.ExportToXls(fileName, new XlsExportOptions { ShowGridLines = _WithDesign });
                        break;
                    case ExportType.Xlsx:
                        _GridView.ExportToXlsx(fileName, new XlsxExportOptions { ShowGridLines = _WithDesign });
                        break;
                    case ExportType.Txt:
                        _GridView.ExportToText(fileName, new TextExportOptions("\t"));
                        break;
                    case ExportType.Html:
                        _GridView.ExportToHtml(fileName);
                        break;
                    case ExportType.Mht:
                        _GridView.ExportToMht(fileName);
                        break;
                    case ExportType.Xml:
                        _GridView.ExportToXml(fileName);
                        break;
                    case ExportType.Rtf:
                        _GridView.ExportToRtf(fileName);
                        break;
                    case ExportType.Pdf:
                        _GridView.ExportToPdf(fileName);
                        break;
                    default:
                        _GridView.ExportToHtml(fileName);
                        break;
                }
            }
            finally
            {
                _GridView.OptionsView.ColumnAutoWidth = columnAutoWidth;
                for (int i = 0; i < groupedColumns.Count; i++)
                {
                    groupedColumns[i].GroupIndex = i;
                }
            }
        }

        private string AskFileName()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = LocalizationManager.GetLocalizedText(NcResx.TitleSaveFile);
                dialog.FileName = (_FileNamePrefix ?? "Export") + GetExtension();
                dialog.Filter = GetFilter();
                dialog.OverwritePrompt = true;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private string GetExtension()
        {
            switch (_ExportType)
            {
                case ExportType.Xls:
                    return ".xls";
                case ExportType.Xlsx:
                    return ".xlsx";
                case ExportType.Txt:
                    return ".txt";
                case ExportType.Mht:
                    return ".mht";
                case ExportType.Xml:
                    return ".xml";
                case ExportType.Rtf:
                    return ".rtf";
                case ExportType.Pdf:
                    return ".pdf";
                default:
                    return ".html";
            }
        }

        private string GetFilter()
        {
            string extension = GetExtension();
            return _ExportType + " (*" + extension + ")|*" + extension;
        }
    }
}
