/*
 * Static helpers that open embedded resources as streams and log every resource name found at
 * debug level. Lookup tries the executing assembly first and then an assembly named in app
 * settings. Other helpers read a resource as XML into a DataTable and cut a Windows file path back
 * to its directory.
 */
#region Using Directives

using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using log4net;

#endregion

namespace SyvaRex.Server.Common.Core.Utils
{
    public class AssemblyReader
    {
        #region Fields

        #region Private and protected

        private static readonly ILog _Log = LogManager.GetLogger(typeof(AssemblyReader));

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Private constructor: every member is static, so no instance is created.
        /// </summary>
        private AssemblyReader()
        {
        }

        #endregion

        #region Public

        /// <summary>
        /// Get the embedded resource files based on Assembly Type.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>Data table that has been constructed from a XML file.</returns>
        public static DataTable GetXML(string resourceName)
        {
            DataSet ds = new DataSet();

            ds.ReadXml(GetIOStream(resourceName));

            // Only the first table inferred from the XML is returned; any others are dropped.
            return ds.Tables[0];
        }

        public static Stream GetIOStream(string resourceName)
        {
            // Display emcedded resource file in current executing assembly (bin folder Manager)
            Assembly execAsm = Assembly.GetExecutingAssembly();

            string extendedClientAssemblyName 
                        = ConfigurationManager.AppSettings.Get("ExtendedClientAssemblyName");
            // This load runs on every call, before the executing assembly is searched, so the
            // setting must name a loadable assembly even when the resource is found in the
            // executing assembly.
            Assembly extendedClientAssembly = Assembly.Load(extendedClientAssemblyName);

            PrintManifestResourceNames("Resources resx in 'ExecutingAssembly' - " + execAsm.GetName() + ": ", execAsm);
            PrintManifestResourceNames("Resources resx in 'Load-ed ExtendedClientAssemblyName' assembly - " + extendedClientAssemblyName + ": ", extendedClientAssembly);

            // The executing assembly is searched first, so a resource with the same name there
            // hides the one in the extended assembly.
            Stream stream = execAsm.GetManifestResourceStream(resourceName);

            if (stream == null)
            {
                stream = extendedClientAssembly.GetManifestResourceStream(resourceName);
            }

            // Null when neither assembly has a resource with this exact name.
            return stream;
        }

        public static Stream GetEntryAssemblyIOStream(string resourceName)
        {
            Assembly entryAsm = Assembly.GetEntryAssembly();

            PrintManifestResourceNames("Resources resx in 'ntryAssembly' - " + entryAsm.GetName() + ": ", entryAsm);

            Stream stream = entryAsm.GetManifestResourceStream(resourceName);

            return stream;
        }

        private static void PrintManifestResourceNames(string prefixDescription, Assembly execAsm)
        {

            string[] resourceNames = execAsm.GetManifestResourceNames();

            foreach (string str in resourceNames)
            {
                _Log.Debug(prefixDescription + str);
            }
        }

        public static string GetPathFromFullFileName(string fullFileName)
        {
            string path = fullFileName;

            // Scans from the end for the last backslash and keeps everything up to and including
            // it: C:\dir\a.xml gives C:\dir\.
            for (int i = path.Length; i >= 1; i--)
            {
                if (path.Substring(i - 1, 1) == "\\")
                {
                    path = path.Substring(0, i);
                    break;
                }
            }

            // An unchanged string means either that no backslash was found or that the input
            // already ended with one, as in C:\dir\; both cases return an empty string.
            if (fullFileName != path)
            {
                return path;
            }
            return string.Empty;
        }
        #endregion
    }
}
