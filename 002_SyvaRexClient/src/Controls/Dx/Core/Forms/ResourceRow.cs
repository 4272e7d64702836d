/*
 * Holds one localization entry as a plain row: a key with its text in a default, home and foreign
 * language. It is filled either through the four-argument constructor or by setting the properties
 * after using the empty constructor.
 */
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    internal class ResourceRow
    {
        public ResourceRow(string key, string defaultLanguage, string homeLanguage, string foreignLanguage)
        {
            Key = key;
            DefaultLanguage = defaultLanguage;
            HomeLanguage = homeLanguage;
            ForeignLanguage = foreignLanguage;
        }

        public ResourceRow()
        {
        }

        public string Key { get; set; }

        public string DefaultLanguage { get; set; }

        public string HomeLanguage { get; set; }

        public string ForeignLanguage { get; set; }
    }
}
