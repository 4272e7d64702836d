/*
 * Declares file dialog helpers: open and save take the same four strings and return a string, and
 * a third builds a filter string from an EnumSystem.ExportType.
 */
namespace SyvaRex.Client.Common.Utils.Files
{
    using SyvaRex.Client.Common.Presentation.Enumerations;

    public interface IFileDialogUtils
    {
        string ShowSaveFileDialog(string title, string filter, string fileName, string defaultExt);

        string ShowOpenFileDialog(string title, string filter, string fileName, string defaultExt);

        string GetFileDialogFilter(EnumSystem.ExportType exportType);
    }
}
