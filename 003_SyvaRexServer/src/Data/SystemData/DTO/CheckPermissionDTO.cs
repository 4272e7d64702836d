/*
 * Pairs a type with an operation code, the same two arguments SecurityManager.CheckPermission
 * takes. Both are set only in the constructor and exposed through getters alone.
 */
using System;
namespace SyvaRex.Server.Data.SystemData.DTO
{
  /// <summary>
  /// Used for checking system permission
  /// </summary>
  public class CheckPermissionDTO
  {
    private readonly Type _SystemObjectType;
    private readonly int _OperationType = -1;

    public CheckPermissionDTO(Type systemObjectType, int operationType)
    {
      _SystemObjectType = systemObjectType;
      _OperationType = operationType;
    }

    public Type SystemObjectType
    {
      get
      {
        return _SystemObjectType;
      }
    }

    public int OperationType
    {
      get
      {
        return _OperationType;
      }
    }
  }
}
