/*
 * Serializable data contract that adds four flags, enabled and visible for the menu and for
 * navigation, to the system object id, name and description held by BasePermissionsDTO. Each flag
 * is a contract member marked editable and visible.
 */
#region Namespaces

using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;

#endregion

namespace SyvaRex.Server.Data.Security.DTO
{
    [Serializable]
    [DataContract]
    public class ActionPermissionsDTO : BasePermissionsDTO
    {
        #region Variables

        /// <summary>
        /// Backing fields for the four flag properties, changed only through the full constructor
        /// or the setters.
        /// </summary>
        private bool _OperationTypeEnabledInMenu;
        private bool _OperationTypeVisibleInMenu;
        private bool _OperationTypeEnabledInNavigation;
        private bool _OperationTypeVisibleInNavigation;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves all four flags at their default of false.
        /// </summary>
        public ActionPermissionsDTO(
            object idSystemObject,
            string systemObjectName,
            string systemObjectDescription) :
            base(idSystemObject, systemObjectName, systemObjectDescription)
        {
        }

        /// <summary>
        /// The flags come before systemObjectDescription here, although the base receives the
        /// description as its third argument.
        /// </summary>
        public ActionPermissionsDTO(
            object idSystemObject,
            string systemObjectName,
            bool operationTypeEnabledInMenu,
            bool operationTypeVisibleInMenu,
            bool operationTypeEnabledInNavigation,
            bool operationTypeVisibleInNavigation,
            string systemObjectDescription) :
            base(
                idSystemObject,
                systemObjectName,
                systemObjectDescription)
        {
            _OperationTypeEnabledInMenu = operationTypeEnabledInMenu;
            _OperationTypeVisibleInMenu = operationTypeVisibleInMenu;
            _OperationTypeEnabledInNavigation = operationTypeEnabledInNavigation;
            _OperationTypeVisibleInNavigation = operationTypeVisibleInNavigation;
        }

        /// <summary>
        /// All flags start false, and the base part is set up by its parameterless constructor,
        /// called implicitly.
        /// </summary>
        public ActionPermissionsDTO()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        [Editable]
        [Sort(3)]
        [Visible]
        public bool OperationTypeEnabledInMenu
        {
            get { return _OperationTypeEnabledInMenu; }
            set { _OperationTypeEnabledInMenu = value; }
        }

        [DataMember]
        [Editable]
        [Sort(3)]
        [Visible]
        public bool OperationTypeVisibleInMenu
        {
            get { return _OperationTypeVisibleInMenu; }
            set { _OperationTypeVisibleInMenu = value; }
        }

        [DataMember]
        [Editable]
        [Sort(3)]
        [Visible]
        public bool OperationTypeEnabledInNavigation
        {
            get { return _OperationTypeEnabledInNavigation; }
            set { _OperationTypeEnabledInNavigation = value; }
        }

        [DataMember]
        [Editable]
        [Sort(3)]
        [Visible]
        public bool OperationTypeVisibleInNavigation
        {
            get { return _OperationTypeVisibleInNavigation; }
            set { _OperationTypeVisibleInNavigation = value; }
        }

        #endregion
    }
}
