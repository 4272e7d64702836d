/*
 * Runs one task operation, chosen at construction, against a TasksDao built on the current
 * SessionContext session, and leaves the result in public properties to be read after Process. The
 * page number and record count are used only by LoadTasks; the one-argument constructor leaves
 * both at 0.
 */
using System.Collections.Generic;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace Af.Server.Services
{
  using Af.Server.Data.Af.DTO;  
  using Af.Server.Data.Af.Entity;  
  using Af.Server.Services.Dao;  
  using SyvaRex.Server.Data.Core.Request;
  using SyvaRex.Server.Services;
  using SyvaRex.Server.Services.SystemRemote;
  using System.Collections.Generic;

  public enum TaskServiceAction
  {
    LoadTasks,
    GetTasksData,
    FindFirstEmptyTaskAfterDescriptionNonEmpty,
    LoadTasksData
  }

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

      // Matches on the enum member's name, so renaming a member without its case string makes
      // Process do nothing for it.
      switch (_Action.ToString())
      {
        // Performs the same load as LoadTasksData, but only TasksData is filled; Tasks is left as
        // it was.
        case "GetTasksData":
          TasksDao tasksDao = new TasksDao(SessionContext.SessionProvider.GetSession());
          this.TasksData = tasksDao.LoadTasksData();
          break;
        // The summary's current page number and page size choose which tasks are returned; the
        // summary carries that page of tasks.
        case "LoadTasksData":
          tasksDao = new TasksDao(SessionContext.SessionProvider.GetSession());
          this.TasksData = tasksDao.LoadTasksData();
          this.Tasks = this.TasksData.Tasks;
          break;
        // Here the page size comes from the caller, not from the user setting.
        case "LoadTasks":
          tasksDao = new TasksDao(SessionContext.SessionProvider.GetSession());
          this.Tasks = tasksDao.LoadTasks(_PageNumber, _NumberOfRecords);
          break;
        case "FindFirstEmptyTaskAfterDescriptionNonEmpty":
          tasksDao = new TasksDao(SessionContext.SessionProvider.GetSession());
          FirstEmptyTask = tasksDao.FindFirstEmptyTaskAfterDescriptionNonEmpty();
          // No task with a description, or none after it: a fresh unsaved entity is returned so callers never
          // receive a null task.
          if (FirstEmptyTask == null)
            FirstEmptyTask = new FirstEmptyTask(new TasksEntity(), true);
          break;
      }
    }
    #endregion
  }
}
