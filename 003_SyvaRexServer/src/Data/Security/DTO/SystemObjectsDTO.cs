/*
 * Describes one registered system object for transfer: its type and lock type as raw integers, its
 * name and its description. Two read-only views turn those integers into security enum values.
 * SystemObjectTypeName and LockTypeName are computed on every get from the stored ints, so they
 * always agree with SystemObjectType and LockType, and anything written to them is discarded. The
 * visible columns are ordered by Sort: Name 0, SystemObjectTypeName 1, LockTypeName 2, Description
 * 3.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Services.Core.Dao;

using AppDomain = System.AppDomain;
using BindingFlags = System.Reflection.BindingFlags;
using TypeFilter = System.Reflection.TypeFilter;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Enum;

namespace SyvaRex.Server.Data.Security.DTO
{
  /// <summary>
  /// Representation of SystemObjectsEntity
  /// </summary>
  [Serializable]
  [DataContract]
  [RootEntityType(typeof(SystemObjectsEntity))]
  public class SystemObjectsDTO : GenericBaseDTO
  {
    public const string SystemObjectsDTOName = "SystemObjectsDTO";

    public const string SystemObjectTypeSystemObjectTypeNamePropertyName = "SystemObjectTypeSystemObjectTypeName";

    #region Instance variables

    private int _SystemObjectType;
    private string _Name;
    private int _LockType;
    private string _Description;

    #endregion

    #region Constructors

    /// <summary>
    /// Type and lock type are stored exactly as given. Nothing checks them against the enums, so an
    /// unknown value is kept and later appears as a number in the computed names.
    /// </summary>
    public SystemObjectsDTO(object id, int systemObjectType, string name, int lockType, string description)
    {
      Id = id;
      _SystemObjectType = systemObjectType;
      _Name = name;
      _LockType = lockType;
      _Description = description;
    }

    #endregion

    [DataMember]
    [RootPropertyName("SystemObjectType")]
    public int SystemObjectType
    {
      get
      {
        return _SystemObjectType;
      }
      set
      {
        this._SystemObjectType = value;
      }
    }

    [DataMember]
    [Sort(1)]
    [Visible]
    public string SystemObjectTypeName
    {
      get
      {
        // Casting an int that matches no SystemObjectTypes member does not throw. ToString then
        // yields the digits, so 99 becomes "99".
        return ((SecurityEnums.SystemObjectTypes)_SystemObjectType).ToString();
      }

      // The setter ignores its value, for example one set during data contract deserialization,
      // because the name is always read from _SystemObjectType.
      set
      {}
    }

    [Visible]
    [RootPropertyName("Name")]
    [DataMember]
    [Sort(0)]
    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        this._Name = value;
      }
    }

    [RootPropertyName("LockType")]
    [DataMember]
    public int LockType
    {
      get
      {
        return _LockType;
      }
      set
      {
        this._LockType = value;
      }
    }

    [Visible]
    [Sort(2)]
    [DataMember]
    public EnumObject LockTypeName
    {
      get
      {
        // Wraps the lock type in an EnumObject so the enum value and its text travel together. A
        // new object is built on every read.
        SecurityEnums.SystemLockTypes lockTypeEnum = (SecurityEnums.SystemLockTypes)_LockType;
        return new EnumObject() { Id = lockTypeEnum, Name = lockTypeEnum.ToString() };
      }

      set
      {}
    }

    [Visible]
    [RootPropertyName("Description")]
    [DataMember]
    [Sort(3)]
    public string Description
    {
      get
      {
        return _Description;
      }
      set
      {
        this._Description = value;
      }
    }
  }
}
