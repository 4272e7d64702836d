/*
 * Groups the application's option enums and language-code maps as nested members of one class.
 * Apart from TaskTypes, which starts at 1, each enum numbers its members from 0 in declaration
 * order, so reordering members changes their integer values and the keys of LanguagesMap.
 */
using System;
using System.Collections.Generic;

namespace Af.Server.Data.Enumerations
{
  public class AfEnumerations
  {

    public enum AlwaysImportOutlookTasksAtStartup
    {
      Yes, No
    }

    public enum CanDoOptions
    {
      Allow, Forbidden
    }

    public enum DeleteDeletedRecurrencePatternsTasksInTheFutureOptions
    {
      DeleteRelatedTasksInTheFuture, LeaveAllGeneratedTask
    }

    public enum GlobalAppearanceOptions
    {
      Black, Blue, Green, Silver
    }

    public enum ImportFromOutlookBehaviourOptions
    {
      AlwaysImportToClosedList,
      ImportToUrgentListWhenClosedListIsClosed,
      AlwaysImportToUrgentList
    }

    public enum Languages
    {
      English,
      Slovenian      
    }

    /// <summary>
    /// Maps each language to its two-letter code, English to "en" and Slovenian to "sl".
    /// </summary>
    public static Dictionary<Languages, String> LanguagesEnumMap = new Dictionary<Languages, string>()
    {
      {Languages.English, "en"},
      {Languages.Slovenian, "sl" }
    };

    /// <summary>
    /// Holds the same codes keyed by the enum's integer value, English 0 and Slovenian 1, so a
    /// language added to the enum needs an entry in both maps.
    /// </summary>
    public static Dictionary<int, string> LanguagesMap = new Dictionary<int, string>()
    {
      {(int)Languages.English, "en"},      
      {(int)Languages.Slovenian, "sl" }
    };

    public enum MinimizeAppToSystemTrayOptions
    {
      NoMinimizeToTaskbar, YesMinimizeToSystemTray
    }

    public enum MoveOrCopyAction
    {
      Move,
      Copy,
      MoveFromBacklog,
      CopyFromBacklog
    }

    public enum NewItemRowPositionOptions
    {
      Top, Bottom
    }

    public enum PrinterPaperKind
    {
      A4, Letter
    }

    public enum RecurrenceRanges {
      OccurrenceCount, EndByDate, NoEndDate
    }

    public enum RecurrenceTypes {
      None, Daily, Weekly, Monthly, Yearly
    }

    public enum StrictClosedListOptions
    {
      StrictlyClosed, ChangesAllowed
    }

    public enum SynchronizationLevels
    {
      ImportNewTasksOnly, 
      ImportNewTasksAndReplaceExisting, 
      FullSynchronizationWithAddUpdateDelete
    }

    public enum SynchronizationScopes
    {
      NextWeek, NextMonth, Next3Months
    }

    public enum TaskTypeAction
    {
      Urgent, Today, Tomorrow
    }

    /// <summary>
    /// The explicit values 1 to 3 mean 0 is not a task type here.
    /// </summary>
    public enum TaskTypes
    {
      CommonTask = 1,
      Recurrence = 2,
      CurrentInitiative = 3
    }

    public enum TimePeriodTypes
    {
      Weekly,
      Monthly,
      Annual
    }

    /// <summary>
    /// Key names for per-user settings; TasksDao reads TasksPerPage through UserSettingsManager,
    /// and an upgrade step inserts a row for TaskFont.
    /// </summary>
    public enum UserSettingsKeys
    {
      GlobalAppearance,
      Language,
      TasksPerPage,
      FirstRunFinished,
      TaskFont
    }

  }
}
