/*
 * Finds the resource files of one base name in a folder and works out which language each file is
 * for. ResxFilesManager lists the folder's files, wraps each one in a ResxFile, and keeps those
 * whose name before the first dot matches the given base name and whose language part equals the
 * HomeLanguage or ForeignLanguage app setting or marks the default file. ResxFile offers the same
 * language tests as instance methods on a stored path and as static methods on a plain file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.IO;
using System.Collections;

namespace SyvaRex.Client.Controls.Core.Common.Managers
{
    public class ResxFilesManager
    {
        private readonly ISet<string> _UniqueFileNames = new HashSet<string>();
        private readonly String _ResourcesPath;
        private readonly String _FileNameWithoutLanguageAndExtension;

        public ResxFilesManager(String resourcesPath, String fileNameWithoutLanguageAndExtension)
        {
            this._ResourcesPath = resourcesPath;
            this._FileNameWithoutLanguageAndExtension = fileNameWithoutLanguageAndExtension;
        }

        public IList<ResxFile> GetFilesToProcess() {
            // Only the top directory is searched, and every path must contain a dot, or the
            // ResxFile constructor throws.
            var fileNamePaths = Directory.GetFiles(_ResourcesPath);
            var files = new List<ResxFile>();
            for (int i = 0; i < fileNamePaths.Length; i++)
            {
                String fileNamePath = fileNamePaths[i];
                var file = new ResxFile(fileNamePath);
                String fileNamewithoutLanguageAndExtension = file.GetFileNameWithoutLanguageAndExtension();
                if (fileNamewithoutLanguageAndExtension.Equals(this._FileNameWithoutLanguageAndExtension))
                {
                    if (file.IsHomeLanguage() || file.IsForeignLanguage() || file.IsDefault())
                    {
                        files.Add(file);
                    }
                    // Added for every file with the matching base name, whatever its language;
                    // because that name must equal _FileNameWithoutLanguageAndExtension, the set
                    // holds at most one entry.
                    this._UniqueFileNames.Add(file.GetFileNameWithoutLanguageAndExtension());
                }
            }
            return files;
        }

        public ISet<string> UniqueFileNames
        {
            get { return _UniqueFileNames; }
        }
    }
    
    public class ResxFile {
        private String _FileNamePath;
        private String _FileLanguageExtension;
        public ResxFile(String fileNamePath) {
            this._FileNamePath = fileNamePath;
            // For "C:\Res\Strings.de.resx" the ".resx" is dropped and the text after the last
            // remaining dot, "de", becomes the language part; for "C:\Res\Strings.resx" no dot
            // remains, so the whole "C:\Res\Strings" is kept.
            String fileNamePathWithouExtension = _FileNamePath.Substring(0, _FileNamePath.LastIndexOf("."));
            this._FileLanguageExtension = fileNamePathWithouExtension.Substring(fileNamePathWithouExtension.LastIndexOf(".") + 1);
        }

        public bool IsForeignLanguage() {
            // Equals returns false when the setting is missing, so no file counts as foreign then.
            return this._FileLanguageExtension.Equals(ConfigurationManager.AppSettings.Get("ForeignLanguage"));
        }

        public static bool IsForeignLanguage(String fileName)
        {

            String foreignLanguage = ConfigurationManager.AppSettings.Get("ForeignLanguage");
            String fileNamePathWithouExtension = fileName.Substring(0, fileName.LastIndexOf("."));
            String fileLanguageExtension = fileNamePathWithouExtension.Substring(fileNamePathWithouExtension.LastIndexOf(".") + 1);
            return fileLanguageExtension.Equals(foreignLanguage);
        }

        public bool IsHomeLanguage()
        {
            return this._FileLanguageExtension.Equals(ConfigurationManager.AppSettings.Get("HomeLanguage"));
        }

        public static bool IsHomeLanguage(String fileName)
        {
            String homeLanguage = ConfigurationManager.AppSettings.Get("HomeLanguage");
            String fileNamePaWithouthExtension = fileName.Substring(0, fileName.LastIndexOf("."));
            String fileLanguageExtension = fileNamePaWithouthExtension.Substring(fileNamePaWithouthExtension.LastIndexOf(".") + 1);
            return fileLanguageExtension.Equals(homeLanguage);
        }

        public bool IsDefault() {

            // A default file keeps its whole path as the language part, so a backslash from its
            // directory marks it; this depends on the stored path including a directory.
            return this._FileLanguageExtension.Contains("\\");

        }

        public static bool IsDefault(String fileName) {
            String fileWithouthExtension = fileName.Substring(0, fileName.LastIndexOf("."));
            // Here the argument is a bare name: "Strings.resx" leaves "Strings" with no dot, so it
            // is default, while "Strings.de.resx" is not.
            return fileWithouthExtension.LastIndexOf(".").Equals(-1);
        }

        public String GetFileName() {
            return Path.GetFileName(this._FileNamePath);
        }
        public String GetFileNameWithoutLanguageAndExtension() {
            String fileName = Path.GetFileName(this._FileNamePath);
            // Takes the text before the first dot, so "Strings.de.resx" gives "Strings"; a name
            // without a dot makes Substring throw.
            return fileName.Substring(0, fileName.IndexOf("."));
        }
        
        public String FileNamePath
        {
            get { return _FileNamePath; }
        }
    }
}
