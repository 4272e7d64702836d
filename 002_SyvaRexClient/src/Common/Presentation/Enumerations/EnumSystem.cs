namespace SyvaRex.Client.Common.Presentation.Enumerations
{
    /// <summary>
    /// This class contains all the enumerations used in project.
    /// The main idea of this is to have all the information about
    /// enums in one place and also be able to easly add some kind of
    /// exposition of this to the won 
    /// </summary>
    public class EnumSystem
    {
        public enum Answer
        {
            Yes,
            No,
            Cancel,
            OK,
            Reject
        }

        /// <summary>
        /// NotDefined comes first, so it is the default value of an unset field of this type.
        /// </summary>
        public enum Shortcut
        {
            NotDefined,
            AltF1,
            AltF2,
            CtrlF,
            F3,
            ShiftF3,
            CtrlShift0,
            CtrlShift1,
            CtrlShift2,
            CtrlShiftE,
            CtrlShiftA,
            CtrlN,
            CtrlD,
            // The WinForms spellings of NotDefined that the menu generators use.
            None = NotDefined,
            NONE = NotDefined
        }

        /// <summary>
        /// Keys of module actions whose name is also passed on as a title key.
        /// </summary>
        public enum ActionsKeys
        {
            PREVIEW
        }

        public enum EditMode
        {
            Edit,
            Add
        }

        /// <summary>
        /// Starts at 1, so Normal is 1 and SaveAs is 2, and a default of 0 matches neither.
        /// </summary>
        public enum SaveType
        {
            Normal = 1,
            SaveAs
        }

        public enum MoveDirectionType
        {
            Down,
            Up
        }

        public enum FilterSearchType
        {
            None,
            Text,
            Advanced
        }

        /// <summary>
        /// Add is 2, and this value is passed as the item id by AddRecordAction.
        /// </summary>
        public enum MenuItemActions
        {
            Edit,
            Delete,
            Add
        }

        /// <summary>
        /// The members are not in alphabetical order, so reordering them changes the numeric values
        /// of existing members.
        /// </summary>
        public enum ExportType
        {
            Html,
            Xml,
            Xls,
            Txt,
            Any,
            Pdf,
            Xlsx,
            Mht,
            Rtf
        }
    }
}
