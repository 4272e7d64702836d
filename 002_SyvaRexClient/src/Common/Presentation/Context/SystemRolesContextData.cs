/*
 * Bundles a role name, a list of system user ids and four permission lists into one object; the
 * constructor stores every argument in its settable property, with no checks for null.
 */
using System.Collections;

namespace SyvaRex.Client.Common.Presentation.Context
{
    public class SystemRolesContextData
    {
        public string Name { get; set; }
        public IList SystemUserIds { get; set; }

        public IList GenericBaseEntityPermissionDTOList { get; set; }
        public IList ExecutableObjectPermissionsDTOList { get; set; }
        public IList ActionPermissionsDTOList { get; set; }
        public IList WebActionPermissionsDTOList { get; set; }

        /// <summary>
        /// Keeps the caller's list references rather than copies, so later changes to those lists
        /// show through these properties.
        /// </summary>
        public SystemRolesContextData(string name, IList systemUserIds, IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList, IList actionPermissionsDTOList, IList webActionPermissionsDTOList)
        {
            this.Name = name;
            this.SystemUserIds = systemUserIds;
            this.GenericBaseEntityPermissionDTOList = genericBaseEntityPermissionDTOList;
            this.ExecutableObjectPermissionsDTOList = executableObjectPermissionsDTOList;
            this.ActionPermissionsDTOList = actionPermissionsDTOList;
            this.WebActionPermissionsDTOList = webActionPermissionsDTOList;
        }
    }
}
