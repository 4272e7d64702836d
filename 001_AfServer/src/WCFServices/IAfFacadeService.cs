using System.Collections.Generic;
using System.ServiceModel;
using Af.Server.Data.Af.DTO;
using Af.Server.Data.Af.Entity;
using Af.Server.Data.Enumerations;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.WCFServices.ContractsOperationBehavior;

namespace Af.Server.WCFServices
{
    /// <summary>
    /// WCF contract of the Af task pages: the operations of AfFacade, with the client session
    /// passed as the first argument.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(SessionDTO))]
    public interface IAfFacadeService
    {
        [OperationContract, UseNetDataContractSerializer]
        IList<TasksEntity> LoadTasks(object sessionId, int pageNumber, int numberOfRecords);

        [OperationContract]
        string UserSetting(AfEnumerations.UserSettingsKeys key);

        [OperationContract, UseNetDataContractSerializer]
        int GetMaxPageNumber(object sessionId);

        [OperationContract, UseNetDataContractSerializer]
        int GetFirstUncompletedPageNumber(object sessionId);

        [OperationContract, UseNetDataContractSerializer]
        long GetNumberOfPageTasks(object sessionId, int pageNum);

        [OperationContract, UseNetDataContractSerializer]
        long GetNumberOfCompletedPageTasks(object sessionId, int pageNum);

        [OperationContract, UseNetDataContractSerializer]
        void SaveUserSettingAfterFirstRunFinished(object sessionId, string twoLetterISOLanguageName);

        [OperationContract, UseNetDataContractSerializer]
        FirstEmptyTask FindFirstEmptyTaskAfterDescriptionNonEmpty(object sessionId);

        [OperationContract, UseNetDataContractSerializer]
        void SaveUserSetting(object sessionId, AfEnumerations.UserSettingsKeys key, string value);

        [OperationContract, UseNetDataContractSerializer]
        TasksData LoadTasksData(object sessionId);
    }
}
