/*
 * Carries a system role's id and name as a serializable data contract tied to SystemRolesEntity;
 * Id comes from GenericBaseDTO, and with no parameterless constructor declared, callers must
 * supply both values.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Server.Data.Security.DTO
{
    [Serializable]
    [DataContract]
    [RootEntityType(typeof (SystemRolesEntity))]
    public class SystemRolesDTO : GenericBaseDTO
    {
        private string _Name;

        public SystemRolesDTO(object id, string name)
        {
            Id = id;
            _Name = name;
        }

        #region Properties

        [DataMember]
        [RootPropertyName("Name")]
        [Visible]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        #endregion
    }
}
