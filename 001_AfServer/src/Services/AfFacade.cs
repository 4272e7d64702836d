/*
 * Exposes task queries and user-setting reads and writes to callers in other application domains.
 * Because it derives from MarshalByRefObject, those callers reach it through a proxy. Each method
 * builds a RemoteRequestHandler from the caller's session id and wraps the request in a
 * TasksService, ScalarService or UserSettingsManager. It passes that object to ProcessRequest and
 * then reads the result property off the same object. No state is kept between calls. UserSetting
 * alone skips the handler and reads UserSettingsManager's static cache.
 */
using System;
using System.Collections.Generic;
using Af.Server.Data.Af.DTO;
using Af.Server.Data.Af.Entity;
using Af.Server.Data.Enumerations;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote;

namespace Af.Server.Services
{
    public class AfFacade : MarshalByRefObject
    {
        public AfFacade()
        {
        }

        /// <summary>
        /// pageNumber and numberOfRecords go unchanged into the TasksService request. The list
        /// returned is whatever that service holds in Tasks after ProcessRequest.
        /// </summary>
        public IList<TasksEntity> LoadTasks(object sessionId, int pageNumber, int numberOfRecords)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            TasksService tasksService = new TasksService(TaskServiceAction.LoadTasks, pageNumber,
                                                         numberOfRecords);
            remoteHandler.ProcessRequest(tasksService);
            return tasksService.Tasks;
        }

        /// <summary>
        /// No session is involved, and a key missing from the cache yields null. The first use of
        /// UserSettingsManager runs its static constructor, which loads the cache.
        /// </summary>
        public string UserSetting(AfEnumerations.UserSettingsKeys key)
        {
            return UserSettingsManager.Value(key);
        }

        /// <summary>
        /// The unboxing cast requires the scalar to be a boxed int.
        /// </summary>
        public int GetMaxPageNumber(object sessionId)
        {
            return
                (int)
                GetScalarValue(sessionId, Dao.TasksDao.ScalarOperations.GetMaxPageNumber);
        }

        public int GetFirstUncompletedPageNumber(object sessionId)
        {
            object result = GetScalarValue(sessionId, Dao.TasksDao.ScalarOperations.GetFirstUncompletedPageNumber);

            // A null scalar becomes 0 instead of failing the unboxing cast.
            return result == null ? 0 : (int)result;
        }

        /// <summary>
        /// Casts to long, so the DAO must return a boxed long for this operation; a boxed int would
        /// throw InvalidCastException.
        /// </summary>
        public long GetNumberOfPageTasks(object sessionId, int pageNum)
        {
            return
                (long)
                GetScalarValue(sessionId, Dao.TasksDao.ScalarOperations.GetNumberOfPageTasks,
                               pageNum);
        }

        public long GetNumberOfCompletedPageTasks(object sessionId, int pageNum)
        {
            return
                (long)
                GetScalarValue(sessionId, Dao.TasksDao.ScalarOperations.GetNumberOfCompletedPageTasks,
                               pageNum);
        }

        /// <summary>
        /// The two overloads differ only in whether pageNum reaches ScalarService. ScalarService
        /// treats a pageNum of 0 as no page.
        /// </summary>
        static object GetScalarValue(object sessionId, Dao.TasksDao.ScalarOperations scalarOperation)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            ScalarService tasksService = new ScalarService(scalarOperation);
            remoteHandler.ProcessRequest(tasksService);
            return tasksService.Result;
        }

        static object GetScalarValue(object sessionId, Dao.TasksDao.ScalarOperations scalarOperation, int pageNum)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            ScalarService tasksService = new ScalarService(scalarOperation, pageNum);
            remoteHandler.ProcessRequest(tasksService);
            return tasksService.Result;
        }

        /// <summary>
        /// Passes true as the first-run flag, so processing stores FirstRunFinished; the language
        /// name is passed along as well.
        /// </summary>
        public void SaveUserSettingAfterFirstRunFinished(object sessionId, string twoLetterISOLanguageName)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            UserSettingsManager sm = new UserSettingsManager(true, twoLetterISOLanguageName);
            remoteHandler.ProcessRequest(sm);
        }

        public FirstEmptyTask FindFirstEmptyTaskAfterDescriptionNonEmpty(object sessionId)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            TasksService tasksService =
                new TasksService(TaskServiceAction.FindFirstEmptyTaskAfterDescriptionNonEmpty);
            remoteHandler.ProcessRequest(tasksService);
            return tasksService.FirstEmptyTask;
        }

        /// <summary>
        /// The key/value constructor makes processing overwrite one setting in both the static
        /// cache and the session.
        /// </summary>
        public void SaveUserSetting(object sessionId, AfEnumerations.UserSettingsKeys key, string value)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            UserSettingsManager sm = new UserSettingsManager(key, value);
            remoteHandler.ProcessRequest(sm);
        }

        public TasksData LoadTasksData(object sessionId)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            TasksService tasksService = new TasksService(TaskServiceAction.LoadTasksData);
            remoteHandler.ProcessRequest(tasksService);
            return tasksService.TasksData;
        }
    }
}
