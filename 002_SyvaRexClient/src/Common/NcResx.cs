/*
 * Defines NcResx, a class of public static string fields whose values are text keys. Each field's
 * value repeats its own name, except AtStart and Anywhere, whose values end in "Label". Comments
 * and regions group the fields by area: message boxes, splash screens, filters, entity actions and
 * grouping. The fields are static and neither const nor readonly, so they are read at run time and
 * any code can reassign one, which changes that key for every reader in the process.
 */
namespace SyvaRex.Client.Common
{
    /// <summary>
    /// Holds no instance state. Every member is static, so callers reach the keys through the class
    /// name, or through a subclass such as NcDxResx, without creating an instance.
    /// </summary>
    public class NcResx
    {
        //--------------------------------------------------------
        // MESSAGE BOXES

        public static string WelcomeTitle = "WelcomeTitle";
        public static string TitleError = "TitleError";
        public static string MsgRecordNoLongerExists = "MsgRecordNoLongerExists";
        public static string MsgApplicationMustRestart = "MsgApplicationMustRestart";
        public static string RestartApp1 = "RestartApp1";
        public static string RestartApp2 = "RestartApp2";
        public static string RestartApp3 = "RestartApp3";
        public static string PasswordChangedSuccess = "PasswordChangedSuccess";
        public static string GridNotInitCorrectly = "GridNotInitCorrectly";

        public static string Information = "Information";
        public static string Error = "Error";

        // SPLASH SCREENS
        public static string SplashProcessing = "SplashProcessing";
        public static string SplashCaption = "SplashCaption";
        public static string SplashWaitingText = "SplashWaitingText";
        public static string SplashLoginCaption = "SplashLoginCaption";
        public static string SplashLoginWaitingText = "SplashLoginWaitingText";
        public static string SplashSavingCaption = "SplashSavingCaption";

        public static string MsgDeleteConfirmation = "MsgDeleteConfirmation";
        public static string TitleQuestion = "TitleQuestion";

        public static string MsgExtractDataError = "MsgExtractDataError";
        /// <summary>
        /// As with the other fields, the string is the full field name spelled out literally, so
        /// renaming the field does not rename the key it holds.
        /// </summary>
        public static string MsgExtractDataErrorDueToInvalidFromIsGreaterThenToDateTime = "MsgExtractDataErrorDueToInvalidFromIsGreaterThenToDateTime";


        public static string AlertMaxNumberOfRecordsToShowInGridExceeded = "AlertMaxNumberOfRecordsToShowInGridExceeded";
        public static string SummaryMessageNumberOfRecords = "SummaryMessageNumberOfRecords";

        public static string MsgSaveNotPossible = "MsgSaveNotPossible";
        public static string TableSearchFilter = "TableSearchFilter";


        public static string ImageError = "ImageError";
        public static string TitleExclamation = "TitleExclamation";
        public static string TitleInformation = "TitleInformation";
        public static string TitleSaveFile = "TitleSaveFile";
        public static string TitleOpenFile = "TitleOpenFile";

        public static string MsgExportError = "MsgExportError";
        public static string MsgSystemExceptionMessage = "MsgSystemExceptionMessage";

        public static string SearchByAllData = "SearchByAllData";
        public static string SearchByRow = "SearchByRow";
        public static string SearchByColumn = "SearchByColumn";

        public static string SearchedTextDoesNotExist = "SearchedTextDoesNotExist";
        public static string GridCellInvalidValue = "GridCellInvalidValue";
        public static string Warning = "Warning";

        public static string ManageEntity = "ManageEntity";

        public static string SaveAndContinue = "SaveAndContinue";
        public static string SupportingTables = "SupportingTables";


        #region Filters

        public static string Search = "Search";
        /// <summary>
        /// The keys AND and OR sit beside LogicalOperatorInFilters in the Filters region, and their
        /// values are the upper-case words themselves.
        /// </summary>
        public static string AND = "AND";
        public static string OR = "OR";
        public static string LogicalOperatorInFilters = "LogicalOperatorInFilters";
        public static string GeneralSearch = "GeneralSearch";
        public static string Clear = "Clear";
        public static string RemoveAll = "RemoveAll";

        #region Filter Criteria Editor

        /// <summary>
        /// The Filter Criteria Editor region nests inside the Filters region. Regions only group
        /// the source and have no effect on the fields.
        /// </summary>
        public static string SelectAll = "SelectAll";
        public static string UnselectAll = "UnselectAll";
        public static string IncludeBlanks = "IncludeBlanks";
        #endregion

        public static string SelectFields = "SelectFields";

        public static string SearchString = "SearchString";

        /// <summary>
        /// Here the key differs from the field name: AtStart holds "AtStartLabel", so code that
        /// uses the field name as text instead of the field's value would get a different key.
        /// </summary>
        public static string AtStart = "AtStartLabel";
        /// <summary>
        /// Anywhere likewise holds "AnywhereLabel" rather than its own name.
        /// </summary>
        public static string Anywhere = "AnywhereLabel";

        public static string SearchByIndividualFields = "SearchByIndividualFields"; 
        #endregion

        public static string CopyEntity = "CopyEntity";
        public static string EditEntity = "EditEntity";
        public static string CreateEntity = "CreateEntity";
        public static string ShowEntity = "ShowEntity";

        public static string MsgToManyRecords = "MsgToManyRecords";

        //--------------------------------------------------------
        // Group Tables
        public static string GroupBy = "GroupBy";


        /// <summary>
        /// The initializer is split across two lines, but it is a single string identical to the
        /// field name.
        /// </summary>
        public static string SaveMasterBeforeAddDetail =
            "SaveMasterBeforeAddDetail";


        public static string SelectItemBeforeDelete = "SelectItemBeforeDelete";
        public static string SelectItemBeforeEdit = "SelectItemBeforeEdit";

        public static string SummaryMessageTooManyResults = "SummaryMessageTooManyResults";
    }
}
