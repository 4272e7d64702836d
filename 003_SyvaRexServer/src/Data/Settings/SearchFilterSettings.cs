/*
 * Serializable settings for the search filter panel: label length, panel width, label column width
 * and a cap on records exported to Excel. ExpandableObjectConverter lets a property grid show the
 * object as an expandable node, and ToString gives that node its localized title. Each field
 * initializer matches the DefaultValue on its property.
 */
using System;
using System.ComponentModel;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Settings;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Settings
{
    [Serializable]
    [DataContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SearchFilterSettings : BaseApplicationSettings
    {
        #region Fields

        /// <summary>
        /// The setters accept any value, including zero or negative numbers; no range is checked
        /// here.
        /// </summary>
        private int _LabelLength = 25;
        private int _PanelWidth = 500;
        private float _LabelColumnWidth = 180.0f;
        /// <summary>
        /// 500 unless changed, the same as PanelWidth's default.
        /// </summary>
        private int _MaxRecordsNumberToExcelExport = 500;
        #endregion

        #region Public

        /// <summary>
        /// Number of letters shown in SearchFilter labels.
        /// </summary>
        [DefaultValue(25)]
        [Description("Number of letters shown in Search Filter labels.")]
        [DataMember]
        public int LabelLength
        {
            get { return _LabelLength; }
            set { _LabelLength = value; }
        }

        /// <summary>
        /// Width of an expanded SearchFilter panel
        /// </summary>
        [DefaultValue(500)]
        [Description("Initial width of expanded Search Filter panel.")]
        [DataMember]
        public int PanelWidth
        {
            get { return _PanelWidth; }
            set { _PanelWidth = value; }
        }

        /// <summary>
        /// Width of an column labels first container in expanded search filter
        /// </summary>
        [DataMember]
        [DefaultValue(180)]
        [Description("Initial width of labels' column in the Search Filter panel.")]
        public float LabelColumnWidth
        {
            get { return _LabelColumnWidth; }
            set { _LabelColumnWidth = value; }
        }

        [DataMember]
        [DefaultValue(500)]
        [Description("Max. number of records exported to MS Office Excel.")]
        public int MaxRecordsNumberToExcelExport
        {
            get { return _MaxRecordsNumberToExcelExport; }
            set { _MaxRecordsNumberToExcelExport = value; }
        }

        /// <summary>
        /// Looks up localized text by the full type name,
        /// SyvaRex.Server.Data.Settings.SearchFilterSettings, so a grid shows that text in place of
        /// the type name.
        /// </summary>
        public override string ToString()
        {
            return LocalizationManager.GetLocalizedText(typeof(SearchFilterSettings).FullName);
        }
        #endregion
    }
}
