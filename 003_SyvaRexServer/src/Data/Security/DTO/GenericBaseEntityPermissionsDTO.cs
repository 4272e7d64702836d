/*
 * Defines the permissions DTO for generic base entities: four boolean flags for read, write,
 * create and delete, on top of the system object id, name and description that are passed to
 * BasePermissionsDTO. It also defines a top-level class of string constants naming those
 * properties. The DTO is marked both [Serializable] and [DataContract], so under data contract
 * serialization only the [DataMember] properties take part.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;

/// <summary>
/// String constants that repeat the DTO's property names, with ClassName holding the DTO class
/// name. The three SystemObject constants name values that the DTO passes to its base constructor
/// rather than declaring them itself.
/// </summary>
public class GenericBaseEntityPermissionsDtoClass
{
	public const string ClassName = "GenericBaseEntityPermissionsDTO";
	public const string OperationTypeRead = "OperationTypeRead";
	public const string OperationTypeWrite = "OperationTypeWrite";
	public const string OperationTypeCreate = "OperationTypeCreate";
	public const string OperationTypeDelete = "OperationTypeDelete";
	public const string IdSystemObject = "IdSystemObject";
	public const string SystemObjectName = "SystemObjectName";
	public const string SystemObjectDescription = "SystemObjectDescription";

	public GenericBaseEntityPermissionsDtoClass()
	{
	}
}

namespace SyvaRex.Server.Data.Security.DTO
{
	/// <summary>
    /// <para>
	///		The DTO class to display GenericBaseEntityPermissions.
    /// </para>
    /// </summary>
	[Serializable]
	[DataContract]
	public class GenericBaseEntityPermissionsDTO : BasePermissionsDTO
	{
		#region fields
		private bool _OperationTypeRead;
		private bool _OperationTypeWrite;
		private bool _OperationTypeCreate;
		private bool _OperationTypeDelete;
		#endregion	

		#region constructors

		/// <summary>
		/// Leaves all four operation flags at false, the bool default.
		/// </summary>
		public GenericBaseEntityPermissionsDTO(object idSystemObject, String systemObjectName, string systemObjectDescription) : base(idSystemObject, systemObjectName, systemObjectDescription)
		{
		}

		/// <summary>
		/// Sets all four flags as well as the base values. Here the description comes last in the
		/// parameter list, while in the three-argument constructor it comes third.
		/// </summary>
		public GenericBaseEntityPermissionsDTO(object idSystemObject, String systemObjectName, bool operationTypeRead, bool operationTypeWrite, bool operationTypeCreate, bool operationTypeDelete, string systemObjectDescription) : base(idSystemObject, systemObjectName, systemObjectDescription)
		{
			this._OperationTypeRead = operationTypeRead;
			this._OperationTypeWrite = operationTypeWrite;
			this._OperationTypeCreate = operationTypeCreate;
			this._OperationTypeDelete = operationTypeDelete;

		}

		/// <summary>
		/// Needs a parameterless base constructor to compile; all four flags start false.
		/// </summary>
		public GenericBaseEntityPermissionsDTO()
		{
		}
		#endregion

        #region properties

        /// <summary>
        /// Sort values 3 to 6 put the flags in Read, Write, Create, Delete order, and every flag is
        /// also marked Visible and Editable.
        /// </summary>
        [Sort(3)]
		[DataMember]
		[Visible, Editable]
		public bool OperationTypeRead
		{
			get { return _OperationTypeRead; }
			set { _OperationTypeRead = value; }
		}

		[DataMember]
		[Visible, Editable]
		[Sort(4)]
		public bool OperationTypeWrite
		{
			get { return _OperationTypeWrite; }
			set { _OperationTypeWrite = value; }
		}

		[DataMember]
		[Visible, Editable]
		[Sort(5)]
		public bool OperationTypeCreate
		{
			get { return _OperationTypeCreate; }
			set { _OperationTypeCreate = value; }
		}

		[Visible]
		[DataMember]
		[Editable]
		[Sort(6)]
		public bool OperationTypeDelete
		{
			get { return _OperationTypeDelete; }
			set { _OperationTypeDelete = value; }
		}
		#endregion
	}
}
