using System.Collections.Generic;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote;
using NHibernate;
using Af.Server.Data.Af.Entity;
using Af.Server.Data.Af.DTO;
using Af.Server.Services.Dao;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;
namespace Af.Server.Services
{
    public enum TaskServiceAction
    {
        LoadTasks,
        GetTasksData,
        FindFirstEmptyTaskAfterDescriptionNonEmpty,
        LoadTasksData
    }

    public class TasksService : IServiceProcessor
    {
        readonly TaskServiceAction _Action;

        public TasksData TasksData { get; private set; }
        public FirstEmptyTask FirstEmptyTask { get; private set; }
        public IList<TasksEntity> Tasks { get; private set; }

        readonly int _PageNumber;
        readonly int _NumberOfRecords;
        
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

        /// <summary>
        /// Uses whatever session the context provides; committing or flushing the updates is left
        /// to the request handler around it.
        /// </summary>
        public void Process()
        {
            ISession session = SessionContext.SessionProvider.GetSession();
            var dao = new TasksDao(session);
            switch (_Action)
            {
                case TaskServiceAction.GetTasksData:
                    TasksData = dao.GetTasksData();
                    break;

                case TaskServiceAction.FindFirstEmptyTaskAfterDescriptionNonEmpty:
                    TasksEntity emptyTask = dao.FindFirstEmptyTaskEntity();
                    // No empty slot on any existing page means the caller must add a page; a fresh
                    // unsaved entity is returned so callers never receive a null task.
                    bool increaseNumberOfPages = emptyTask == null;
                    if (increaseNumberOfPages)
                        FirstEmptyTask =
                            new FirstEmptyTask(new TasksEntity(), increaseNumberOfPages);
                    else
                         FirstEmptyTask =
                             new FirstEmptyTask(emptyTask, increaseNumberOfPages);
                    break;

                case TaskServiceAction.LoadTasks:
                    Tasks = dao.LoadTasks(_PageNumber, _NumberOfRecords);
                    break;

                // Loads the summary first, because its current page number and page size choose
                // which tasks are returned.
                case TaskServiceAction.LoadTasksData:
                    TasksData = dao.GetTasksData();
                    Tasks = dao.LoadTasks(TasksData.CurrentPageNumber, TasksData.NumberOfRecords);
                    break;
            }

        }
    }
}
