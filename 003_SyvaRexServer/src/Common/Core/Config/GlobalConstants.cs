/*
 * Shared constants: the text format for SQLite date values, and setting key names, several of
 * which match element names written into the service's AppSettings XML.
 */
using System;

namespace SyvaRex.Server.Common.Core.Config
{
    public class GlobalConstants
    {
        public static String DATABASE_SQLITE_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        
        public const string EnableAutomaticSqlServerSearching = "EnableAutomaticSqlServerSearching";
        public const string EnableLogging = "EnableLogging";
        public const string AppSettings = "AppSettings";
        public const string ProductVersion = "ProductVersion";
        public const string AppSubDirectory = "AppSubDirectory";
        public const string DefaultDatabaseType = "DefaultDatabaseType";
        public const string DefaultDatabaseName = "DefaultDatabaseName";
        public const string Email = "Email";
    }
}
