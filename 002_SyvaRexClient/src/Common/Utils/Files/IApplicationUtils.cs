/*
 * Declares a single method that returns an application data folder name as a string.
 */
namespace SyvaRex.Client.Common.Utils.Files
{
    public interface IApplicationUtils
    {
        string GetApplicationDataFolderName();
    }
}
