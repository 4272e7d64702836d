using System.IO;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Utils.Files
{
    /// <summary>
    /// Places of the application's own files on this machine.
    /// </summary>
    public class ApplicationUtils : IApplicationUtils
    {
        private static ApplicationUtils _Instance;

        protected ApplicationUtils()
        {
        }

        public static ApplicationUtils GetInstance()
        {
            return _Instance ?? (_Instance = new ApplicationUtils());
        }

        /// <summary>
        /// The folder of the application (named by its product name) under the user's
        /// application data folder; it is created when missing.
        /// </summary>
        public string GetApplicationDataFolderName()
        {
            string folder = Path.Combine(NcApplication.UserProfileDirectory, Application.ProductName);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }
    }
}
