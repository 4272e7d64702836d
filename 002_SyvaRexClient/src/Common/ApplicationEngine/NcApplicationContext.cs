/*
 * Holds client-wide state for a WinForms application: a lazily created single context, static
 * session data such as the logged user, session id and menu managers, and version numbers. The
 * version string is set by the static constructor. The requested database version starts at 51,
 * while LoadDbInfoFromXml reads a value from an XML file beside the executable. Disposing the
 * context also disposes its main form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Common.Core.Utils.FileUtils;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Client.Common.ApplicationEngine
{
    /// <summary>
    ///     <para>This class represents the Windows context of this application.</para>
    /// </summary>
    public class NcApplicationContext : ApplicationContext
    {
        #region internal fields
        /// <summary>
        /// Created by the first GetInstance call and returned by every later call.
        /// </summary>
        private static NcApplicationContext _Instance;

        public static string DbType;
        /// <summary>
        /// LoadDbInfoFromXml returns its value and does not write this field, so this default stays
        /// unless a caller assigns it.
        /// </summary>
        public static int ApplicationRequestedDbVersion = 51;

        #endregion

        #region
        /// <summary>
        /// Created once when the type is first used, then shared by every LoadDbInfoFromXml call.
        /// </summary>
        private static readonly IXmlTextReaderManager _ReaderManager = new XmlTextReaderManager();
        #endregion

        #region construction

        static NcApplicationContext()
        {
            // The static constructor runs before any static member is first used, so Version
            // already holds this value at its first read unless the setter replaces it.
            Version = "2.8.0";
        }

        /// <summary>
        ///     <para>
        ///         Constructor.
        ///     </para>
        /// </summary>
        private NcApplicationContext()
        {
        }
        #endregion

        #region properties

        public SyvaRex.Client.Common.Core.Find.HibernateSearchManager HibernateSearchManager { get; set; }

        #endregion

        public static NcApplicationContext GetInstance()
        {
            // On the first call the assignment inside the expression stores the new instance, and
            // later calls return it.
            return _Instance ?? (_Instance = new NcApplicationContext());
        }

        public static AActionsManager MenuManager { get; set; }

        public static AActionsManager MenuBarNavigationManager { get; set; }

        public static SystemUsersEntity LoggedUser { get; set; }

        public static object SessionId { get; set; }

        public static string Version { get; set; }

        public static void ResetLoggedUser()
        {
            // Replaces the cached user with whatever the server call returns.
            LoggedUser = Remote.GetInstance().GetLoggedUser();
        }

        public static int LoadDbInfoFromXml()
        {
            //try to retrieve version by xml
            var applicationRequestedDbVersionFilePath = String.Format("{0}ApplicationRequestedDbVersion.xml", AssemblyReader.GetPathFromFullFileName(Application.ExecutablePath));
            // The path is the executable's directory followed by a fixed file name; when the file
            // is missing the method returns 0 and reads nothing.
            if (!File.Exists(applicationRequestedDbVersionFilePath))
            {
                return 0;
            }
            else
            {
                // Returns the integer stored under the dbVersion name in the file.
                return _ReaderManager.ReadInt(applicationRequestedDbVersionFilePath, "dbVersion");
            }
        }

        
        #region method

        /// <summary>
        /// Releases the resources used by the <see cref="T:System.Windows.Forms.ApplicationContext"/>.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        /// <filterpriority>2</filterpriority>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (MainForm != null)
            {
                MainForm.Dispose();
            }
        }
        #endregion
    }
}
