using System.Collections.Generic;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace Af.Server.Services
{
  using Af.Server.Data.Af.DTO;  
  using Af.Server.Data.Af.Entity;  
  using Af.Server.Services.Dao;  
  using SyvaRex.Server.Data.Common.Request;
  using SyvaRex.Server.Data.Core.Request;
  using SyvaRex.Server.Services;
  using SyvaRex.Server.Services.SystemRemote;
  using System.Collections.Generic;

  /// <summary>
  /// Runs one task action chosen at construction and leaves its result in the matching property;
  /// other properties stay null.
  /// </summary>
  public class TasksService : IServiceProcessor
  {
    public TasksData TasksData { get; set; }
    public IList<TasksEntity> Tasks { get; set; }
    public TasksEntity Task { get; set; }
    public FirstEmptyTask FirstEmptyTask { get; set; }

    #region fields

    private readonly TaskServiceAction _Action;
    private readonly int _PageNumber;
    private readonly int _NumberOfRecords;

    #endregion
    
    #region ctor

    public TasksService(TaskServiceAction action)
    {
      _Action = action;
    }

    /// <summary>
    /// Page number and size are only used by LoadTasks.
    /// </summary>
    public TasksService(TaskServiceAction action, int pageNumber, int numberOfRecords)
    {
      _Action = action;
      _PageNumber = pageNumber;
      _NumberOfRecords = numberOfRecords;
    }

    #endregion

    #region implementation of IServiceProcessor.Process

    public void Process()
    {

      // Dispatches on the action name; an action with no case does nothing and leaves every result
      // null.
      switch (_Action.ToString())
      {
        case "LoadTasksData":
          TasksDao tasksDao = new TasksDao(SessionContext.SessionProvider.GetSession());
          this.TasksData = tasksDao.LoadTasksData();
          break;
        case "LoadTasks":
          tasksDao = new TasksDao(SessionContext.SessionProvider.GetSession());
          this.Tasks = tasksDao.LoadTasks(_PageNumber, _NumberOfRecords);
          break;
        case "FindFirstEmptyTaskAfterDescriptionNonEmpty":
          tasksDao = new TasksDao(SessionContext.SessionProvider.GetSession());
          FirstEmptyTask = tasksDao.FindFirstEmptyTaskAfterDescriptionNonEmpty();
          break;
      }
    }
    #endregion
  }
}
