/*
 * Declares the session-bound WCF contract for security work: logging in, listing and saving users
 * and roles, reading and registering permissions, and reading and updating application and user
 * settings. Login is the only operation that takes neither a session id nor a logged-in user.
 * Every other operation receives an identifier obtained beforehand, so clients call Login before
 * the rest. Several list operations carry an explicit Name and no
 * UseNetDataContractSerializerAttribute, unlike the other operations.
 */
using System.Collections.Generic;
namespace SyvaRex.Server.WCFServices
{
    using SyvaRex.Server.WCFServices.ContractsOperationBehavior;
    using System;
    using System.Collections;
    using System.ServiceModel;
    using SyvaRex.Server.Data.Core;
    using SyvaRex.Server.Data.Core.Entity;
    using SyvaRex.Server.Data.Security;
    using SyvaRex.Server.Data.Security.DTO;
    using SyvaRex.Server.Data.Security.Entity;
    using SyvaRex.Server.Data.Core.Settings;

    /// <summary>
    /// Service for all actions related with security.
    /// </summary>
    [ServiceContract(SessionMode = System.ServiceModel.SessionMode.Required)]
    [ServiceKnownType(typeof(SessionDTO))]
    public interface ISecurityFacadeService
    {
        #region Authentication and Authorization
        /// <summary>
        /// Takes the credentials and a trusted-connection flag and returns a LoginDTO.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        LoginDTO Login(String userName, String password, bool isTrustedConn);
        #endregion Authentication and Authorization

        [OperationContract()]
        [UseNetDataContractSerializerAttribute()]
        IList GetSystemRolesList(object sessionId);

        /// <summary>
        /// Unlike GetSystemRolesList, this lacks UseNetDataContractSerializerAttribute, so whatever
        /// that attribute adds does not apply. Its explicit Name pins the wire name.
        /// </summary>
        [OperationContract(Name = "GetSystemUsersInRolesList")]
        IList GetSystemUsersInRolesList(object sessionId);
       

        /// <summary>
        /// Same marking as GetSystemUsersInRolesList, narrowed to one role id.
        /// </summary>
        [OperationContract(Name = "GetSystemUsersInRolesListByRole")]
        IList GetSystemUsersInRolesListByRole(object sessionId, object idSystemRole);

        /// <summary>
        /// isLoggedUser is passed in by the client alongside the user id and both password strings.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        void SetPassword(object sessionId, bool closeSession, object userId, string oldEncryptedPassword, string newEncryptedPassword, bool isLoggedUser);


        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        SystemUsersEntity GetLoggedUser(object sessionId);


        /// <summary>
        /// Saves a role together with its user ids and four permission lists, all as non-generic
        /// IList values. The result is returned as object.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        object SaveOrUpdateSystemRole(object sessionId
                                                , object idSystemRole
                                                , string name
                                                , IList systemUserIds
                                                , IList genericBaseEntityPermissionDTOList
                                                , IList executableObjectPermissionsDTOList
                                                , IList actionPermissionsDTOList
                                                , IList webActionPermissionsDTOList);
    
        [OperationContract(Name = "GetSystemUserList")]
        IList GetSystemUserList(object sessionId);

        /// <summary>
        /// The wire name is spelled GetSystemUserListByExludedUsers, exactly like the method, and
        /// clients must use that spelling.
        /// </summary>
        [OperationContract(Name = "GetSystemUserListByExludedUsers")]
        IList GetSystemUserListByExludedUsers(object sessionId, IList excludedSystemUserIds);

        /// <summary>
        /// Role ids arrive as IList&lt;int&gt;, while the user id travels as object.
        /// authenticationType is a plain int.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        object SaveOrUpdateSystemUser(object sessionId, object id, string username
                                                            , string password
                                                            , string firstName
                                                            , string lastName
                                                            , string email
                                                            , int authenticationType
                                                            , bool isSuperuser
                                                            , IList<int> selectedRolesIds);
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        void AddNewSystemObjects(object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType);

        [UseNetDataContractSerializerAttribute]
        [OperationContract]
         void AddNewApplicationObjects(object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType);

        /// <summary>
        /// Returns permissions keyed by string for one systemObjectType value.
        /// </summary>
        [OperationContract(Name = "GetCurrentUserActionPermissionList")]
        Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(object sessionId, int systemObjectType);

        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        IList GetSystemPermissionsList(object sessionId, object idSystemRole);



        /// <summary>
        /// The caller passes the concrete settings Type it expects, and the result is typed as the
        /// IBaseApplicationSettings interface.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        IBaseApplicationSettings GetApplicationSettings(object sessionId, System.Type applicationSettingsType);


        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        IBaseUserSettings GetUserSettings(object sessionId, object idSystemUser, System.Type userSettingsType);
        

        /// <summary>
        /// Unlike UpdateUserSettingValues, this takes no settings object.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        void UpdateUserSettingValuesWithDefaults(object sessionId, bool closeSession, object idSystemUser);
        
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        void UpdateUserSettingValues(object sessionId, bool closeSession, object idSystemUser, IBaseUserSettings userSettings);
        
        /// <summary>
        /// No closeSession argument, unlike the two user-settings updates.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        void UpdateApplicationSettingValues(object sessionId, IBaseApplicationSettings applicationSettings);




        #region V3.0

        /// <summary>
        /// Identifies the caller by a SystemUsersEntity instead of a session id, and publishes
        /// under an explicit Name.
        /// </summary>
        [OperationContract(Name="GetCurrentUserActionPermissionListByLoggedUser")]
        Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionListByLoggedUser(object closeSession, int systemObjectType, SystemUsersEntity loggedUser);

        #endregion


    }
}
