/*
 * Holds shared EventId values as static fields, each obtained from EventId.GetInstance with a
 * string key during static initialization.
 */
namespace SyvaRex.Client.Common.Presentation.Events
{
    public class NcEvents
    {
        public static EventId CreateOutlookReminder = EventId.GetInstance("CreateOutlookReminder");
        /// <summary>
        /// The key is "RaiseSave", not "Save", and Edit below uses "RaiseEdit"; the other fields
        /// use their own names as keys.
        /// </summary>
        public static EventId Save = EventId.GetInstance("RaiseSave");
        public static EventId Delete = EventId.GetInstance("Delete");
        public static EventId Edit = EventId.GetInstance("RaiseEdit");
        public static EventId ResetValues = EventId.GetInstance("ResetValues");
        public static EventId Refresh = EventId.GetInstance("Refresh");
        public static EventId Add = EventId.GetInstance("Add");
        public static EventId Insert = EventId.GetInstance("Insert");
        public static EventId EditDetail = EventId.GetInstance("EditDetail");
        public static EventId SetPassword = EventId.GetInstance("SetPassword");
    }
}
