/*
 * A permissions DTO that adds one flag: whether the execute operation is allowed on the system
 * object. The flag is serialized, shown, editable and sorted at position 3. Identity, name and
 * description are kept by BasePermissionsDTO.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;

namespace SyvaRex.Server.Data.Security.DTO
{
    /// <summary>
    /// Datos de un Objeto del sistema Abstracto
    /// </summary>
    [Serializable]
    [DataContract]
    public class ExecutableObjectPermissionsDTO: BasePermissionsDTO
    {
        #region Attributes

        private bool _OperationTypeExecute;
        #endregion
        #region Constructors
        /// <summary>
        /// Leaves OperationTypeExecute false.
        /// </summary>
        public ExecutableObjectPermissionsDTO(object idSystemObject, string systemObjectName, string systemObjectDescription):
                base(idSystemObject, systemObjectName, systemObjectDescription){}

        public ExecutableObjectPermissionsDTO(object idSystemObject, string systemObjectName, bool operationTypeExecute, string systemObjectDescription)
            : base(idSystemObject, systemObjectName, systemObjectDescription)
        {
            _OperationTypeExecute = operationTypeExecute;
        }
        /// <summary>
        /// Sets nothing here, so the flag is false.
        /// </summary>
        public ExecutableObjectPermissionsDTO(){}
        #endregion
        
        #region Properties
        [DataMember]
        [Visible]
        [Editable]
        [Sort(3)]
        public bool OperationTypeExecute
        {
            get { return _OperationTypeExecute; }
            set { _OperationTypeExecute = value; }
        }
        #endregion
    }
}
