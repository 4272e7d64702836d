/*
 * Describes one audit record: when an event happened, which object instance and system object it
 * touched, the kind of event, the user name, and an optional reference to the entity itself. The
 * class and its properties carry metadata attributes for read-only handling, visibility, sort
 * position, filtering, field length and required input. The DataMember marks make the fields part
 * of the WCF data contract. The string constants repeat the property names, so callers can refer
 * to them without writing the names out.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using Validation = SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;

namespace SyvaRex.Server.Data.Audit.Entity
{
	[Serializable]
	[DataContract]
	[PrimaryKeyType(typeof(int))]
	[Default("IdObjectInstance")]
	[ReadOnlyObject]
	public class EntityAuditsEntity : GenericBaseEntity
	{
		#region Constant

		/// <summary>
		/// Holds the class name as a string, which matches the type's own name.
		/// </summary>
		public const string EntityAuditsEntityName = "EntityAuditsEntity";
		public const string AuditEventTimeProperty = "AuditEventTime";
		public const string IdObjectInstanceProperty = "IdObjectInstance";
		public const string AuditTypeProperty = "AuditType";
		public const string SystemObjectNameProperty = "SystemObjectName";
		public const string UsernameProperty = "Username";

		#endregion

		#region Fields

		private DateTime _AuditEventTime;
		/// <summary>
		/// The object instance id is kept as free text of up to 200 characters, as the FieldLength
		/// on its property states.
		/// </summary>
		private string _IdObjectInstance;
		private string _AuditType;
		private string _SystemObjectName;
		private string _Username;
		private IGenericBaseEntity _entity;
		#endregion

		#region Properties

		/// <summary>
		/// Sort positions start at 0 here and continue at 2, so no visible property in this class
		/// takes position 1.
		/// </summary>
		[Visible]
		[Sort(0)]
        [FilterableField]
        [Validation.Required]
        [FieldLength(16)]
		[DataMember]
		public virtual DateTime AuditEventTime
		{
			get { return _AuditEventTime; }
			set { _AuditEventTime = value; }
		}

		[Visible]
		[Sort(2)]
        [FilterableField]
        [FieldLength(200)]
		[DataMember]
		public virtual string IdObjectInstance
		{
			get { return _IdObjectInstance; }
			set { _IdObjectInstance = value; }
		}

		[Visible]
		[Sort(3)]
        [FilterableField]
        [FieldLength(10)]
        [Validation.Required]
        [DataMember]
        public virtual string AuditType
		{
			get { return _AuditType; }
			set { _AuditType = value; }
		}

		[Visible]
		[Sort(4)]
        [FilterableField]
        [FieldLength(500)]
        [Validation.Required]
        [DataMember]
        public virtual string SystemObjectName
		{
			get { return _SystemObjectName; }
			set { _SystemObjectName = value; }
		}

		[Visible]
		[Sort(5)]
        [FilterableField]
        [FieldLength(50)]
        [Validation.Required]
        [DataMember]
        public virtual string Username
		{
			get { return _Username; }
			set { _Username = value; }
		}

		/// <summary>
		/// Unlike the other properties, Entity has no Visible, Sort, filter or length attributes,
		/// but it is still a DataMember, so it travels with the record.
		/// </summary>
		[DataMember]
		public virtual IGenericBaseEntity Entity
		{
			get { return _entity; }
			set { _entity = value; }
		}

		#endregion
	}
}
