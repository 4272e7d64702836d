using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;

namespace SyvaRex.Client.Presenters.Security.Presenters
{
    /// <summary>
    /// Presenter of the role form: shows the role with its users and, for every system object, the
    /// operations the role allows on it (entities, executable objects, actions and web actions),
    /// adds users picked from the users not yet in the role, and saves it all.
    /// </summary>
    public class SystemRolePresenter : APresenter
    {
        private readonly ISystemRoleForm _View;
        private readonly object _IdSystemRole;

        public SystemRolePresenter(ISystemRoleForm view, object idSystemRole)
        {
            _View = view;
            _IdSystemRole = idSystemRole;
        }

        public void Initialize()
        {
            SystemRolesEntity systemRole;
            IList systemUsersInRole;
            IList permissions;
            if (_IdSystemRole == null)
            {
                systemRole = new SystemRolesEntity();
                systemUsersInRole = new ArrayList();
                permissions = new ArrayList();
            }
            else
            {
                systemRole = (SystemRolesEntity)Remote.GetInstance().Read(typeof(SystemRolesEntity), _IdSystemRole);
                systemUsersInRole = new ArrayList(Remote.GetInstance().GetSystemUsersInRolesList(_IdSystemRole));
                permissions = Remote.GetInstance().GetSystemPermissionsList(_IdSystemRole);
            }

            // The operations the role allows, by system object id.
            var allowed = new Dictionary<object, List<int>>();
            foreach (SystemPermissionsEntity permission in permissions)
            {
                object idSystemObject = permission.SystemObject.Id;
                List<int> operations;
                if (!allowed.TryGetValue(idSystemObject, out operations))
                {
                    operations = new List<int>();
                    allowed.Add(idSystemObject, operations);
                }
                operations.Add(permission.OperationType);
            }

            IList genericBaseEntityPermissions = new ArrayList();
            IList executableObjectPermissions = new ArrayList();
            IList actionPermissions = new ArrayList();
            IList webActionPermissions = new ArrayList();
            foreach (SystemObjectsEntity systemObject in Remote.GetInstance().LoadEntityList(typeof(SystemObjectsEntity)))
            {
                List<int> operations;
                if (!allowed.TryGetValue(systemObject.Id, out operations))
                {
                    operations = new List<int>();
                }
                Func<SecurityEnums.SystemOperations, bool> allows = operation => operations.Contains((int)operation);

                switch ((SecurityEnums.SystemObjectTypes)systemObject.SystemObjectType)
                {
                    case SecurityEnums.SystemObjectTypes.IGenericBaseEntity:
                        genericBaseEntityPermissions.Add(new GenericBaseEntityPermissionsDTO(systemObject.Id, systemObject.Name,
                            allows(SecurityEnums.SystemOperations.Read), allows(SecurityEnums.SystemOperations.Write),
                            allows(SecurityEnums.SystemOperations.Create), allows(SecurityEnums.SystemOperations.Delete),
                            systemObject.Description));
                        break;
                    case SecurityEnums.SystemObjectTypes.IExecutableObject:
                        executableObjectPermissions.Add(new ExecutableObjectPermissionsDTO(systemObject.Id, systemObject.Name,
                            allows(SecurityEnums.SystemOperations.Execute), systemObject.Description));
                        break;
                    case SecurityEnums.SystemObjectTypes.IAction:
                    case SecurityEnums.SystemObjectTypes.IWebAction:
                        var actionPermission = new ActionPermissionsDTO(systemObject.Id, systemObject.Name,
                            allows(SecurityEnums.SystemOperations.EnabledInMenu), allows(SecurityEnums.SystemOperations.VisibleInMenu),
                            allows(SecurityEnums.SystemOperations.EnabledInNavigation),
                            allows(SecurityEnums.SystemOperations.VisibleInNavigation), systemObject.Description);
                        if (systemObject.SystemObjectType == (int)SecurityEnums.SystemObjectTypes.IAction)
                        {
                            actionPermissions.Add(actionPermission);
                        }
                        else
                        {
                            webActionPermissions.Add(actionPermission);
                        }
                        break;
                }
            }

            _View.UpdateView(systemRole, systemUsersInRole, genericBaseEntityPermissions, executableObjectPermissions,
                             actionPermissions, webActionPermissions);

            _View.RaiseSave += OnSave;
            _View.RaiseAddUser += OnAddUser;
        }

        private void OnSave(object sender, EventArgs e)
        {
            ExecuteSafe(Save);
        }

        private void OnAddUser(object sender, EventArgs e)
        {
            ExecuteSafe(AddUser);
        }

        /// <summary>
        /// Offers the users that are not in the role yet.
        /// </summary>
        private void AddUser()
        {
            IList excludedSystemUserIds = new ArrayList();
            foreach (GenericBaseDTO systemUser in _View.GetSystemUsersInRolesList())
            {
                excludedSystemUserIds.Add(systemUser.Id);
            }

            IList systemUsers = excludedSystemUserIds.Count == 0
                                    ? Remote.GetInstance().GetSystemUserList()
                                    : Remote.GetInstance().GetSystemUserList(excludedSystemUserIds);
            _View.OpenSelectionForm(new SelectionInputContextData(true, systemUsers, typeof(SystemUsersDTO)));
        }

        /// <summary>
        /// Saves the role when the input is valid, refreshes the list of roles and closes the form.
        /// </summary>
        private void Save()
        {
            if (!_View.ValidateInput())
            {
                return;
            }

            SystemRolesContextData data = _View.ExtractSystemRolesContextData();
            Remote.GetInstance().SaveOrUpdateSystemRole(_IdSystemRole, data.Name, data.SystemUserIds,
                                                        data.GenericBaseEntityPermissionDTOList,
                                                        data.ExecutableObjectPermissionsDTOList,
                                                        data.ActionPermissionsDTOList, data.WebActionPermissionsDTOList);
            _View.RefreshData();
            _View.Close();
        }
    }
}
