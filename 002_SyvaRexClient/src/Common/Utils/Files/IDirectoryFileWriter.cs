/*
 * Declares one void method taking a directory name, so it reports nothing back to callers.
 */
namespace SyvaRex.Client.Common.Utils.Files
{
	public interface IDirectoryFileWriter
	{
		void GetDirFiles(string dirName);
	}
}
