/*
 * Serializable result of one task-page load: TasksDao.LoadTasksData fills it with the current page
 * number, the page size, the highest page number and that page's tasks.
 */
using Af.Server.Data.Af.Entity;
using System.Collections.ObjectModel;

namespace Af.Server.Data.Af.DTO
{
  [System.Serializable]
  public class TasksData
  {
    private int _CurrentPageNumber;
    public int CurrentPageNumber
    {
      get { return _CurrentPageNumber; }
      set { _CurrentPageNumber = value; }
    }
    private int _NumberOfPages;
    public int NumberOfPages
    {
      get { return _NumberOfPages; }
      set { _NumberOfPages = value; }
    }
    /// <summary>
    /// LoadTasksData fills this with the tasks-per-page setting, so it holds the page size, not a
    /// count of stored tasks.
    /// </summary>
    private int _NumberOfRecords;
    public int NumberOfRecords
    {
      get { return _NumberOfRecords; }
      set { _NumberOfRecords = value; }
    }
    private ObservableCollection<TasksEntity> _Tasks;
    public ObservableCollection<TasksEntity> Tasks
    {
      get { return _Tasks; }
      set { _Tasks = value; }
    }
  }
}
