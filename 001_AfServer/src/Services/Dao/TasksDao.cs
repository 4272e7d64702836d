/*
 * Reads and pages task records through an NHibernate session given at construction, and pads short
 * pages by saving placeholder tasks. LoadTasksData picks the first page that holds an uncompleted
 * task and the tasks-per-page setting, then calls LoadTasks.
 * FindFirstEmptyTaskAfterDescriptionNonEmpty finds the slot after the last described task and
 * generates a new page when that task ends the last page. Aggregates are chosen by enum and mapped
 * to HQL in one switch. Nothing here flushes or commits the session.
 */
using Af.Server.Data.Af.DTO;


namespace Af.Server.Services.Dao
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
	
  using SyvaRex.Server.Data.Core.Dao;

  using NhSession = NHibernate.ISession;  
  using NHibernate.Linq;
  using NHibernate.Criterion;
  using Af.Server.Data.Af.Entity;
  using System.Collections.ObjectModel;

  #region classes TasksDao
  public class TasksDao
  {
    public IList<TasksEntity> LoadTasks(int pageNumber, int pageSize)
    {
      // Slices by Id order, not by PageNum: page 3 of size 10 skips 20 rows and returns the 21st
      // to 30th tasks.
      IEnumerable<TasksEntity> tasksEnumerable = _Session.CreateCriteria(typeof(TasksEntity))
        .AddOrder(Order.Asc("Id"))
        .SetFirstResult((pageNumber - 1) * pageSize)
        .SetMaxResults(pageSize)
        .List<TasksEntity>();

      List<TasksEntity> loadedTasks = tasksEnumerable.ToList();
      IList<TasksEntity> generatedEmptyTasks = new List<TasksEntity>();
      // With 7 loaded of 10, this saves 3 placeholders tagged with this page number, so the result
      // holds pageSize entries.
      if (loadedTasks.Count < pageSize)
      {
        //last tasks on page                
        generatedEmptyTasks = GenerateEmptyTasks(pageSize - loadedTasks.Count, pageNumber);
      }

      // LoadTasksData casts the result back to ObservableCollection, so that type must stay.
      ObservableCollection<TasksEntity> tasks = new ObservableCollection<TasksEntity>();
      foreach (TasksEntity taskEntity in loadedTasks)
      {
        tasks.Add(taskEntity);
      }

      foreach (TasksEntity taskEntity in generatedEmptyTasks)
      {
        tasks.Add(taskEntity);
      }
      
      return tasks;
    }

    /// <summary>
    /// True marks a slot taken from a newly generated page, false an existing task.
    /// </summary>
    public FirstEmptyTask FindFirstEmptyTaskAfterDescriptionNonEmpty()
    {
      TasksEntity lastNonEmptyTask = FindLastNonEmptyTask();
      object maxPageValue = GetScalarValue(ScalarOperations.GetMaxPageNumber);
      int maxPageNum = maxPageValue == null ? 1 : (int) maxPageValue;
      if (lastNonEmptyTask != null)
      {
        // Only the highest page can need a new page; in every other case the Id search below runs.
        if (lastNonEmptyTask.PageNum.Equals(maxPageNum))
        {
          //poglej ali je zadnji na strani
          int tasksPerPage = Convert.ToInt32(UserSettingsManager.Value(Data.Enumerations.AfEnumerations.UserSettingsKeys.TasksPerPage));
          bool lastOnPage = IsLastOnPage(lastNonEmptyTask);          
          if (lastOnPage)
          {
            // Example: if the last described task has Id 20 and ends page 2, the highest page,
            // with 10 per page, this saves ten placeholders on page 3 and returns the first of
            // them.
            IList<TasksEntity> generatedEmptyTasksIdNull
              = GenerateEmptyTasks(tasksPerPage, ++maxPageNum);
            TasksEntity firstEmptyId = generatedEmptyTasksIdNull[0];
            return new FirstEmptyTask(firstEmptyId, true);
          }
        }
      }

      if (lastNonEmptyTask != null)
      {
        int taskId = (int)lastNonEmptyTask.Id;
        TasksEntity firstEmptyId = 
          FindFirstEmptyTaskAfterNonEmpty(++taskId);
        if (firstEmptyId == null)
          return null;
        return new FirstEmptyTask(firstEmptyId, false);
      }

      // Null when no task has a description, or when no task follows the last described one.
      return null;
    }

    private bool IsLastOnPage(TasksEntity task)
    {
      // A task is last on its page when its Id equals the highest Id stored with that page number.
      if(((int)GetScalarValue(ScalarOperations.MaxIdByPageNumber,task.PageNum)).Equals(task.Id))
        return true;

      return false;
    }


    /// <summary>
    /// Walks Ids upward to the next existing task and re-reads the last task at each step. With Ids
    /// 5 and 9 and id 6: 6 is missing and 9 is not 7, so it recurses with 7; 7 is missing and 9 is
    /// not 8, so it recurses with 8; 8 is missing and 9 equals 9, so task 9 is returned. Returns
    /// null once id passes the highest Id or when no tasks exist.
    /// </summary>
    private TasksEntity FindFirstEmptyTaskAfterNonEmpty(int id)
    {      
      string hqlSelect = "select e from TasksEntity e where e.Id = :id";      
      NHibernate.IQuery query = _Session.CreateQuery(hqlSelect);
      query.SetInt32("id", id);
      TasksEntity emptyEntity = query.UniqueResult() as TasksEntity;
      if(emptyEntity!=null)
        return emptyEntity;

      TasksEntity lastTask= FindLastTask();      
      if(lastTask!=null)
      {
        if((int)lastTask.Id < id)
          return null;

        if(lastTask.Id.Equals(++id))        
          return lastTask;

        emptyEntity = FindFirstEmptyTaskAfterNonEmpty(id);
        return emptyEntity;
      }

      return null;        
    } //EO FindFirstEmptyTaskAfterNonEmpty

    


    /// <summary>
    /// Each placeholder is saved on the session as it is built, so it is tracked for persistence
    /// and not only returned.
    /// </summary>
    private IList<TasksEntity> GenerateEmptyTasks(int numberOfTasksToCreate, int pageNumber)
    {
      IList<TasksEntity> emptyTasks = new List<TasksEntity>();
      for (int i = 0; i < numberOfTasksToCreate; i++)
      {
        TasksEntity emptyTask = TasksEntity.EmptyTask(pageNumber);          
        _Session.Save(emptyTask);
        emptyTasks.Add(emptyTask);
      }

      return emptyTasks;
    }

    /// <summary>
    /// Returns the highest Id task with a non-blank description, or null.
    /// </summary>
    public TasksEntity FindLastNonEmptyTask()
    {      
      string hqlSelect = "select e from TasksEntity e where e.Description <> ''  order by e.Id desc";      
      NHibernate.IQuery query = _Session.CreateQuery(hqlSelect)
        .SetFirstResult(0)
        .SetMaxResults(1);

      return (query.UniqueResult() as TasksEntity);
    }

    public TasksEntity FindLastTask()
    {      
      string hqlSelect = "select e from TasksEntity e order by e.Id desc";      
      NHibernate.IQuery query = _Session.CreateQuery(hqlSelect)
        .SetFirstResult(0)
        .SetMaxResults(1);

      return (query.UniqueResult() as TasksEntity);
    }


    /// <summary>
    /// This is the caller's session, used for every query and save; it is never opened or closed
    /// here.
    /// </summary>
    private readonly NhSession _Session;

    public TasksDao(NhSession session)
    {
      _Session = session;
    }


    /// <summary>
    /// The last three members need the overload that binds :pageNum, which their HQL contains.
    /// </summary>
    public enum ScalarOperations : int 
    {
      GetMaxPageNumber,
      GetFirstUncompletedPageNumber,
      GetNumberOfPageTasks,
      GetNumberOfCompletedPageTasks,
      MaxIdByPageNumber
    }

    public object GetScalarValue(ScalarOperations scalarOperation)
    {      
      string hqlSelect = GetHqlByScalarOperation(scalarOperation);            
      NHibernate.IQuery query = _Session.CreateQuery(hqlSelect);
      return query.UniqueResult();
    }

    public object GetScalarValue(ScalarOperations scalarOperation, int pageNum)
    {
      string hqlSelect = GetHqlByScalarOperation(scalarOperation);
      NHibernate.IQuery query = _Session.CreateQuery(hqlSelect);
      query.SetInt32("pageNum", pageNum);
      return query.UniqueResult();
    }

    private static string GetHqlByScalarOperation(ScalarOperations scalarOperation)
    {
      string hqlSelect = null;
      switch (scalarOperation)
      {
        case ScalarOperations.GetMaxPageNumber:
          hqlSelect = "select max(e.PageNum) from TasksEntity e";
          break;
        case ScalarOperations.GetFirstUncompletedPageNumber:
          hqlSelect = "select min(e.PageNum) from TasksEntity e where e.IsCompleted = 0";
          break;
        case ScalarOperations.GetNumberOfPageTasks:
          hqlSelect = "select count(e.Id) from TasksEntity e where e.PageNum = :pageNum";
          break;
        case ScalarOperations.GetNumberOfCompletedPageTasks:
          hqlSelect = "select count(e.Id) from TasksEntity e where e.IsCompleted = 1 and e.PageNum = :pageNum";
          break;
        case ScalarOperations.MaxIdByPageNumber:
          hqlSelect = "select max(e.Id) from TasksEntity e where e.PageNum = :pageNum";
          break;
      }
      return hqlSelect;
    }

    /// <summary>
    /// When no task is uncompleted, the current page is 1. Example: the first uncompleted task on
    /// page 3, highest page 5 and 10 per page give CurrentPageNumber 3, NumberOfPages 5,
    /// NumberOfRecords 10 and the 21st to 30th tasks by Id, padded to 10. That slice matches page 3
    /// only while each page holds tasksPerPage tasks in Id order.
    /// </summary>
    public TasksData LoadTasksData()
    {
      object value = GetScalarValue(ScalarOperations.GetFirstUncompletedPageNumber);
      object pageNumberForLastRecord = GetScalarValue(ScalarOperations.GetMaxPageNumber);
      
      int tasksPerPage = Convert.ToInt32(UserSettingsManager.Value(Data.Enumerations.AfEnumerations.UserSettingsKeys.TasksPerPage));

      int firstRecordPageNumber = value == null ? 1 : (int) value;
      int lastRecordPageNumber = pageNumberForLastRecord == null ? 1 : (int)pageNumberForLastRecord;

      ObservableCollection<TasksEntity> tasks = (ObservableCollection<TasksEntity>)LoadTasks(firstRecordPageNumber, tasksPerPage);

      TasksData tasksData = new TasksData()
      {
        CurrentPageNumber = firstRecordPageNumber,
        NumberOfRecords = tasksPerPage,
        NumberOfPages = lastRecordPageNumber,
        Tasks = tasks
      };

      return tasksData;
    }
  }
  #endregion
}
