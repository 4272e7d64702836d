/*
 * Gathers shared enumerations as types nested in CoreEnums, so they are written CoreEnums.SortType
 * and so on. Each member carries EnumMember so that it is included when the enums are serialized
 * as data contracts.
 */
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;

namespace SyvaRex.Server.Common.Core.Enums
{
    public class CoreEnums
    {
        /// <summary>
        /// Stored as a byte with values 1 to 4. The default value 0 matches no named member, so a
        /// field that was never set differs from UnChanged.
        /// </summary>
        public enum EntityState : byte
        {
            [EnumMember]
            UnChanged = 1,
            [EnumMember]
            Added = 2,
            [EnumMember]
            Changed = 3,
            [EnumMember]
            Deleted = 4
        }

        /// <summary>
        /// Members take implicit values from 0, so Ascending is 0 and the default value, and None
        /// is 2.
        /// </summary>
        public enum SortType
        {
            [EnumMember]
            Ascending,
            [EnumMember]
            Descending,
            [EnumMember]
            None
        }

        public enum HorzAlignment
        {
            [EnumMember]
            Default,
            [EnumMember]
            Near,
            [EnumMember]
            Center,
            [EnumMember]
            Far
        }

        public enum GuiControlType
        {
            [EnumMember]
            ComboBox,
            [EnumMember] 
            TextBox
        }

        /// <summary>
        /// None is 0 and therefore the default value of a FormatType variable.
        /// </summary>
        public enum FormatType
        {
            [EnumMember]
            None,
            [EnumMember]
            Numeric,
            [EnumMember]
            DateShort,
            [EnumMember]
            DateLong,
            [EnumMember]
            Time,
            [EnumMember]
            Custom,
            [EnumMember]
            GeneralDateShortTime
        }

        /// <summary>
        /// Only the names of these relative periods are defined here, from Yesterday (0) to
        /// NextYear (11); this type computes no date ranges.
        /// </summary>
        public enum Interval
        {
            [EnumMember]
            Yesterday,
            [EnumMember]
            Today,
            [EnumMember]
            Tomorrow,
            [EnumMember]
            LastWeek,
            [EnumMember]
            CurrentWeek,
            [EnumMember]
            NextWeek,
            [EnumMember]
            LastMonth,
            [EnumMember]
            CurrentMonth,
            [EnumMember]
            NextMonth,
            [EnumMember]
            LastYear,
            [EnumMember]
            CurrentYear,
            [EnumMember]
            NextYear
        }

        public enum LanguageTypes
        {
            [EnumMember]
            Slovenian,
            [EnumMember]
            English
        }

        public enum RunningApplicationMode
        {
            [EnumMember]
            Production,
            [EnumMember]
            Development
        }

        /// <summary>
        /// Add is 0 and so the default value of a ManageRecordMode variable.
        /// </summary>
        public enum ManageRecordMode
        {
            [EnumMember]
            Add,
            [EnumMember]
            Edit,
            [EnumMember]
            Properties,
            [EnumMember]
            Copy
        }
    }

}
