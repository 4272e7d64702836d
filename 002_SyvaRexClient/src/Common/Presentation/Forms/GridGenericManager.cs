/*
 * Maps an export format to its file extension without a leading dot, so callers can build a
 * default file name such as report.xlsx from EnumSystem.ExportType.Xlsx.
 */
using DevExpress.XtraGrid.Export;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Base;
using SyvaRex.Client.Common.Presentation.Enumerations;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public class GridGenericManager
    {
        public static string GetExportDefaultExtenstions(EnumSystem.ExportType exportType)
        {
            switch (exportType)
            {
                case EnumSystem.ExportType.Html:
                    return "html";
                case EnumSystem.ExportType.Xml:
                    return "xml";
                case EnumSystem.ExportType.Xls:
                    return "xls";
                case EnumSystem.ExportType.Txt:
                    return "txt";
                case EnumSystem.ExportType.Rtf:
                    return "rtf";
                case EnumSystem.ExportType.Pdf:
                    return "pdf";
                case EnumSystem.ExportType.Xlsx:
                    return "xlsx";
                case EnumSystem.ExportType.Mht:
                    return "mht";
                // Any format without a case here yields an empty string, so callers get no
                // extension rather than an exception.
                default:
                    return "";
            }
        }
    }
}
