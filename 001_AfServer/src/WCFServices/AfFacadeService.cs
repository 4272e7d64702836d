/*
 * WCF service that passes each operation unchanged to its own AfFacade. With PerSession
 * instancing, each client session gets one service object and so one facade.
 * ConcurrencyMode.Multiple lets calls in a session run at once on that shared facade. ASP.NET
 * compatibility is allowed but not required.
 */
using SyvaRex.Server.WCFServices;
using SyvaRex.Server.WCFServices.SessionBehavior;
using System.ServiceModel;
using System.ServiceModel.Activation;
using SyvaRex.Server.Data;
using System.Collections.Generic;
using Af.Server.Data.Af.DTO;
using Af.Server.Data.Af.Entity;
using Af.Server.Data.Enumerations;
using Af.Server.Services;

namespace Af.Server.WCFServices
{
  [NHibernateServiceBehavior]
  [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession,
    ConcurrencyMode = ConcurrencyMode.Multiple)]
  [AspNetCompatibilityRequirements(
    RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
  public class AfFacadeService : IAfFacadeService
  {
    /// <summary>
    /// The field initializer builds the facade before this empty constructor body runs.
    /// </summary>
    public AfFacadeService()
    {
    }    

    /// <summary>
    /// Every operation is handed on to the facade, which runs it through a request handler on the
    /// WCF call context's session.
    /// </summary>
    private readonly AfFacade _AfFacade = new AfFacade();

    public IList<TasksEntity> LoadTasks(object sessionId, int pageNumber, int numberOfRecords)
    {
      return _AfFacade.LoadTasks(sessionId, pageNumber, numberOfRecords);
    }

    /// <summary>
    /// Unlike the other operations, this one takes no session id.
    /// </summary>
    public string UserSetting(AfEnumerations.UserSettingsKeys key)
    {
      return _AfFacade.UserSetting(key);
    }

    public int GetMaxPageNumber(object sessionId)
    {
      return _AfFacade.GetMaxPageNumber(sessionId);
    }

    public int GetFirstUncompletedPageNumber(object sessionId)
    {
      return _AfFacade.GetFirstUncompletedPageNumber(sessionId);
    }

    /// <summary>
    /// Page counts come back as long, while page numbers come back as int.
    /// </summary>
    public long GetNumberOfPageTasks(object sessionId, int pageNum)
    {
      return _AfFacade.GetNumberOfPageTasks(sessionId, pageNum);
    }

    public long GetNumberOfCompletedPageTasks(object sessionId, int pageNum)
    {
      return _AfFacade.GetNumberOfCompletedPageTasks(sessionId, pageNum);
    }

    /// <summary>
    /// The caller supplies a two-letter ISO language name, such as en or sl.
    /// </summary>
    public void SaveUserSettingAfterFirstRunFinished(object sessionId, string twoLetterISOLanguageName)
    {
      _AfFacade.SaveUserSettingAfterFirstRunFinished(sessionId, twoLetterISOLanguageName);
    }

    public FirstEmptyTask FindFirstEmptyTaskAfterDescriptionNonEmpty(object sessionId)
    {
      return _AfFacade.FindFirstEmptyTaskAfterDescriptionNonEmpty(sessionId);
    }

    public void SaveUserSetting(object sessionId, AfEnumerations.UserSettingsKeys key, string value)
    {
      _AfFacade.SaveUserSetting(sessionId, key, value);
    }

    public TasksData LoadTasksData(object sessionId)
    {
      return _AfFacade.LoadTasksData(sessionId);
    }
  }
}
