/*
 * Describes one system object for permission display: its id, name and description, all flagged
 * ReadOnlyObject, with name and description Visible and given Sort positions. The KnownType entry
 * lets the data contract serializer accept an ActionPermissionsDTO wherever this base type is
 * declared.
 */
using SyvaRex.Server.Common.Attributes;
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Security.DTO
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(ActionPermissionsDTO))]
    public class BasePermissionsDTO
    {
        private object _IdSystemObject;

        private string _SystemObjectName;

        private string _SystemObjectDescription;

        public const string SystemObjectDescriptionProperty = "SystemObjectDescription";

        public const string SystemObjectNameProperty = "SystemObjectName";

        public BasePermissionsDTO() { }

        public BasePermissionsDTO(object idSystemObject, string systemObjectName, string systemObjectDescription)
        {
            _IdSystemObject = idSystemObject;
            _SystemObjectName = systemObjectName;
            _SystemObjectDescription = systemObjectDescription;
        }

        /// <summary>
        /// Not Visible, unlike the name and description, and no name constant is defined for it.
        /// </summary>
        [DataMember]
        [ReadOnlyObject]
        public object IdSystemObject
        {
            get { return _IdSystemObject; }
            set { _IdSystemObject = value; }
        }

        [DataMember]
        [Visible]
        [ReadOnlyObject]
        [Sort(2)]
        public string SystemObjectName
        {
            get { return _SystemObjectName; }
            set { _SystemObjectName = value; }
        }

        /// <summary>
        /// Sort(1) here and Sort(2) on SystemObjectName give the description the lower position
        /// number.
        /// </summary>
        [Sort(1)]
        [DataMember]
        [Visible]
        [ReadOnlyObject]
        public string SystemObjectDescription
        {
            get { return _SystemObjectDescription; }
            set { _SystemObjectDescription = value; }
        }
    }
}
