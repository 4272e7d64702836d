/*
 * Holds per-user interface preferences as data contract members: modal or top-most entity forms, a
 * grid record limit, the navigation tree, a default language, tab-page editing and the copy
 * ability. Field initializers set the grid limit to 1000 and the language to "en", and the
 * booleans start false. The DefaultValue attributes repeat these starting values for tools that
 * read them, but they assign nothing themselves.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.Core.Settings;

namespace SyvaRex.Server.Data.Settings
{
    /// <summary>
    /// Data contract serializers use the DataMember properties, while serialization through
    /// Serializable copies the private fields directly.
    /// </summary>
    [DataContract, Serializable]
    public class UserSettings : BaseUserSettings
    {
        private bool _ShowDialogGenericEntityForms;
        private bool _TopMostGenericEntityForms;
        /// <summary>
        /// The data contract serializer runs no constructor or field initializer when it
        /// deserializes. A payload without this member therefore leaves it at 0 rather than 1000,
        /// and DefaultLanguage would likewise be null.
        /// </summary>
        private int _DefaultMaxNumberOfRecordsToShowInGrid = 1000;
        private bool _ShowNavigationTree;
        private string _DefaultLanguage = "en";
        private bool _OpenEditFormAsTabPage;
        private bool _CopyAbilityEnabled;

        public UserSettings() { }

        [DataMember]
        [DefaultValue(false)]
        [Description("Defines the way the GenericEntity forms are displayed. If set to 'True' the forms will be displayed modal (using ShowDialog method) otherwise they will be displayed normally (with Show method).")]
        public bool ShowDialogGenericEntityForms
        {
            get { return _ShowDialogGenericEntityForms; }
            set { _ShowDialogGenericEntityForms = value; }
        }

        [DataMember]
        [DefaultValue(false)]
        [Description("Set the TopMost property's value of the GenericEntity form.")]
        public bool TopMostGenericEntityForms
        {
            get { return _TopMostGenericEntityForms; }
            set { _TopMostGenericEntityForms = value; }
        }


        [DefaultValue(1000)]
        [Description("Defines the maximum number of records which will be displayed in grid forms. If the actual number of records exceedes this number only specified number of record will be shown.")]
        [DataMember]
        public int DefaultMaxNumberOfRecordsToShowInGrid
        {
            get { return _DefaultMaxNumberOfRecordsToShowInGrid; }
            // Stored as given with no range check, so zero or a negative limit is kept as is.
            set { _DefaultMaxNumberOfRecordsToShowInGrid = value; }
        }

        [DefaultValue(false)]
        [Description("If set to 'True' the navigation tree will be displayed by the navigation panel. In some cases when many navigation actions are needed tree structure might be more convenient control for handling.")]
        [DataMember]
        public bool ShowNavigationTree
        {
            get { return _ShowNavigationTree; }
            set { _ShowNavigationTree = value; }
        }

        [DataMember]
        [DefaultValue("en")]
        [Description("Default language is a standard ISO two-letter string (TwoLetterISOLanguageName) used for multilanguage applications. There must exist Localization.resx files with the same two-letter suffix.")]
        public string DefaultLanguage
        {
            get { return _DefaultLanguage; }
            // Any string is stored unchanged, including null or one that is not two letters.
            set { _DefaultLanguage = value; }
        }

        [DataMember]
        [Description("Set this property to 'True' if you want to open your edit form as a tab page and not in a pop up window (available only in case of DevExpress GUI components).")]
        [DefaultValue(false)]
        public bool OpenEditFormAsTabPage
        {
            get { return _OpenEditFormAsTabPage; }
            set { _OpenEditFormAsTabPage = value; }
        }

        [DefaultValue(false)]
        [Description("Copy parent attributes to its child functionality enabled?")]
        [DataMember]
        public bool CopyAbilityEnabled
        {
            get { return _CopyAbilityEnabled; }
            set { _CopyAbilityEnabled = value; }
        }
    }
}
