/*
 * Carries one lock record between server and client: which object instance is locked, since when,
 * by which user and on which system object. The user and the system object are held as plain
 * strings. The class is tied to SystemObjectLocksEntity through its RootEntityType attribute. The
 * constructor fills the four fields and the inherited Id in one step, and each property reads and
 * writes its own backing field.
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

namespace SyvaRex.Server.Data.Security.DTO
{
  [Serializable]
  [DataContract]
  [RootEntityType(typeof(SystemObjectLocksEntity))]
  public class SystemObjectLocksDTO : GenericBaseDTO
  {
    /// <summary>
    /// Equals the class's own name.
    /// </summary>
    public const string SystemObjectLocksDTOName = "SystemObjectLocksDTO";

    public const string SystemObjectTypeSystemObjectTypeNamePropertyName = "SystemObjectTypeSystemObjectTypeName";
    
    #region Instance variables

    private string _IdObjectInstance;
    private DateTime _LockBegin;
    private string _SystemUser;
    private string _SystemObject;

    #endregion

    #region Constructors

    /// <summary>
    /// This is the only constructor, so C# generates no parameterless one, and building the DTO
    /// needs all five values.
    /// </summary>
    public SystemObjectLocksDTO(object id, string idObjectInstance, DateTime lockBegin, string systemUser, string systemObject)
    {
      Id = id;
      _IdObjectInstance = idObjectInstance;
      _LockBegin = lockBegin;
      _SystemUser = systemUser;
      _SystemObject = systemObject;
    }


    #endregion

    /// <summary>
    /// IdObjectInstance is the only data member here without Visible or Sort.
    /// </summary>
    [DataMember]
    [RootPropertyName("IdObjectInstance")]
    public string IdObjectInstance
    {
      get
      {
        return _IdObjectInstance;
      }
      set
      {
        this._IdObjectInstance = value;
      }
    }

    /// <summary>
    /// Among the visible properties, Sort gives SystemObject 0, SystemUser 1 and LockBegin 2.
    /// </summary>
    [RootPropertyName("LockBegin")]
    [Sort(2)]
    [DataMember]
    [Visible]
    public DateTime LockBegin
    {
      get
      {
        return _LockBegin;
      }
      set
      {
        this._LockBegin = value;
      }
    }

    /// <summary>
    /// Both SystemUser and SystemObject carry ManyToOneProperty, naming "Username" and "Name"
    /// respectively.
    /// </summary>
    [DataMember]
    [Sort(1)]
    [Visible]
    [RootPropertyName("SystemUser")]
    [ManyToOneProperty("Username")]
    public string SystemUser
    {
      get
      {
        return _SystemUser;
      }
      set
      {
        this._SystemUser = value;
      }
    }

    [Visible]
    [DataMember]
    [RootPropertyName("SystemObject")]
    [ManyToOneProperty("Name")]
    [Sort(0)]
    public string SystemObject
    {
      get
      {
        return _SystemObject;
      }
      set
      {
        this._SystemObject = value;
      }
    }
  }
}
