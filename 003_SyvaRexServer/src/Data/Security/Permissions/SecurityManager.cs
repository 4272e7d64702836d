/*
 * Decides whether the logged-in user may perform an operation on a type, and throws a permission
 * exception for that operation when not. CheckPermission uses two settings captured once at type
 * load. It loads the user through the server factory's DAO, or through the UsersDao singleton when
 * there is no factory, and lets superusers through. Otherwise it requires the type to implement
 * one of the known system-object interfaces, then scans the user's stored permissions for that
 * type. The type is identified by a class-plus-assembly name built by the reflection manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using SyvaRex.Server.Common.Core.Exceptions;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;
using SyvaRex.Server.Data.Settings;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Data.SystemData.DTO;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Security.Dao;

namespace SyvaRex.Server.Data.Security.Permissions
{
  /// <summary>
  /// Responsible for handling permissions on all objects in the system
  /// that represent system objects.
  /// </summary>
  public sealed class SecurityManager
  {
    private static readonly ILog _Log = LogManager.GetLogger(typeof(SecurityManager));

    /// <summary>
    /// Read once when the class is first used, so the value stays fixed for the life of the
    /// application domain.
    /// </summary>
    private static readonly bool _CheckPermissions = ((ApplicationSettings)NcServerApplication.Settings(typeof(ApplicationSettings))).Security.CheckPermissions;
    private static readonly bool _InheritsCreate = ((ApplicationSettings)NcServerApplication.Settings(typeof(ApplicationSettings))).Security.InheritsCreate;

    private static SecurityManager _Instance;

    private SecurityManager()
    {}

    /// <summary>
    /// Lazily creates the single instance. CheckPermission is static and does not use it.
    /// </summary>
    public static SecurityManager GetInstance()
    {
      if (_Instance == null) 
      {
        _Instance = new SecurityManager();
      }

      return _Instance;
    }

    /// <summary>
    /// Checks if current user has permission for certain operation type on given system object
    /// </summary>
    public static void CheckPermission(Type systemObjectType, int operationType)
    {
      // With checking switched off, every call returns at once, before any user lookup or logging.
      if (!_CheckPermissions)
      {
        return;
      }

      AXServerFactory factory = AXServerFactory.GetInstance();

      // The factory is optional: when GetInstance returns null, the DAO singletons are used
      // directly, and the permission lookup below makes the same choice.
      SystemUsersEntity user = factory == null ? UsersDao.GetInstance().GetLoggedUser() : factory.CreateUserDao().GetLoggedUser();

      // The user is loaded and logged only after the CheckPermissions switch is tested.
      _Log.Debug("Checking " + operationType + " permission for user " + user.Username + " on " + systemObjectType.FullName + ".");

      string systemObjectTypeName = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(systemObjectType);
      IList objectPermissions;

      // Superusers return here, before both the system-object test and the permission scan.
      if (user.IsSuperuser)
      {
        return;
      }

      // A type that implements none of the system-object interfaces is rejected even if
      // permissions exist under its name.
      if (!IsSystemObject(systemObjectType))
      {
        throw new NotSystemObjectException(systemObjectTypeName);
      }

      objectPermissions = factory == null ? SecurityDao.GetInstance().GetCurrentUserPermissionsOnObject(systemObjectTypeName) : factory.CreateSecurityDao().GetCurrentUserPermissionsOnObject(systemObjectTypeName);

      foreach (SystemPermissionsEntity spe in objectPermissions)
      {
        // A permission for the exact operation grants access, and with InheritsCreate on, any
        // Create permission grants every operation. Example: asking for Write with stored
        // permissions {Read, Create}. Without InheritsCreate nothing matches and
        // WritePermissionException follows; with it, the Create entry returns at once.
        if (spe.OperationType == operationType || (_InheritsCreate && spe.OperationType == (int)SecurityEnums.SystemOperations.Create))
        {
          return;
        }
      }

      _Log.Debug("No permission: " + operationType + " for user " + user.Username + " on " + systemObjectTypeName + ".");

      // Maps the denied operation to its own exception. A code outside the five known operations
      // raises UnknownPermissionException instead.
      if (operationType.Equals((int)SecurityEnums.SystemOperations.Read))
      {
        throw new ReadPermissionException(systemObjectTypeName);
      }
      else 
      if (operationType.Equals((int)SecurityEnums.SystemOperations.Write))
      {
        throw new WritePermissionException(systemObjectTypeName);
      }
      else 
      if (operationType.Equals((int)SecurityEnums.SystemOperations.Create))
      {
        throw new CreatePermissionException(systemObjectTypeName);
      }
      else 
      if (operationType.Equals((int)SecurityEnums.SystemOperations.Delete))
      {
        throw new DeletePermissionException(systemObjectTypeName);
      }
      else 
      if (operationType.Equals((int)SecurityEnums.SystemOperations.Execute))
      {
        throw new ExecutePermissionException(systemObjectTypeName);
      }
      else
      {
        throw new UnknownPermissionException("Unknown permission: " + operationType);
      }
    }

    /// <summary>
    /// Builds a new SystemObjectsManager on each call and returns true at the first listed
    /// interface assignable from the type, so subclasses of an implementing class also count. An
    /// empty list yields false.
    /// </summary>
    private static bool IsSystemObject(Type systemObjectType)
    {
      bool ret = false;
      ISystemObjectsManager systemObjectsDao = new SystemObjectsManager();

      IList<Type> systemObjects = systemObjectsDao.GetCommonSystemObjectInterfaceList();

      foreach (Type systObjInterface in systemObjects)
      {
        if (systObjInterface.IsAssignableFrom(systemObjectType))
        {
          ret = true;
          break;
        }
      }

      return ret;
    }
  }
}
