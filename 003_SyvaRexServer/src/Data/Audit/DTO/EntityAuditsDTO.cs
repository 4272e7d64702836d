/*
 * Carries one audit record (event time, object instance id, operation type, system object name and
 * user) over data contracts, and is tied to EntityAuditsEntity by RootEntityType. Each visible
 * property names its entity counterpart through a PropertyName constant passed to
 * RootPropertyName. Sort values set the display order of the visible properties.
 */
using System;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Audit.Entity;
using SyvaRex.Server.Common.Core.Enums;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Audit.DTO
{
    [Serializable]
    [DataContract]
    [RootEntityType(typeof(EntityAuditsEntity))]
    public class EntityAuditsDTO : GenericBaseDTO
    {
        public const string EntityAuditsDTOName = "EntityAuditsDTO";
        public const string DataKeyNames = "";
        /// <summary>
        /// These strings go into RootPropertyName to link DTO properties to entity properties, so
        /// they follow the entity's property names rather than the DTO's.
        /// </summary>
        public const string AuditEventTimePropertyName = "AuditEventTime";
        public const string IdObjectInstancePropertyName = "IdObjectInstance";
        /// <summary>
        /// OperationType is linked to the entity property AuditType, so the DTO name and the entity
        /// name differ here.
        /// </summary>
        public const string OperationTypePropertyName = "AuditType";
        public const string SystemObjectNamePropertyName = "SystemObjectName";
        public const string UsernameName = "Username";

        private DateTime _AuditEventTime;
        private string _IdObjectInstance;
        private string _OperationType;
        private string _SystemObjectName;
        private string _Username;

        /// <summary>
        /// Id is set through the property inherited from GenericBaseDTO, and the other values go
        /// straight into backing fields with no null checks.
        /// </summary>
        public EntityAuditsDTO(int id, DateTime auditEventTime, string idObjectInstance, string operationType, string systemObjectName, string username)
        {
            this.Id = id;
            this._AuditEventTime = auditEventTime;
            this._IdObjectInstance = idObjectInstance;
            this._OperationType = operationType;
            this._SystemObjectName = systemObjectName;
            this._Username = username;
        }

        /// <summary>
        /// Sort(0) puts the event time first, and the other visible properties follow with values 2
        /// through 5.
        /// </summary>
        [Visible]
        [DataMember]
        [RootPropertyName(AuditEventTimePropertyName)]
        [Sort(0)]
        public virtual DateTime AuditEventTime
        {
            get
            {
                return _AuditEventTime;
            }
            set { _AuditEventTime = value; }
        }

        [Visible]
        [DataMember]
        [RootPropertyName(IdObjectInstancePropertyName)]
        [Format(CoreEnums.FormatType.DateLong)]
        [Sort(2)]
        public virtual string IdObjectInstance
        {
            get
            {
                return _IdObjectInstance;
            }
            set { _IdObjectInstance = value; }
        }

        [Visible]
        [DataMember]
        [RootPropertyName(OperationTypePropertyName)]
        [Sort(3)]
        public virtual string OperationType
        {
            get
            {
                return _OperationType;
            }
            set { _OperationType = value; }
        }

        [Visible]
        [DataMember]
        [RootPropertyName(SystemObjectNamePropertyName)]
        [Sort(4)]
        public virtual string SystemObjectName
        {
            get
            {
                return _SystemObjectName;
            }
            set { _SystemObjectName = value; }
        }

        [Visible]
        [DataMember]
        [RootPropertyName(UsernameName)]
        [Sort(5)]
        public virtual string Username
        {
            get
            {
                return _Username;
            }
            set { _Username = value; }
        }
    }
}
