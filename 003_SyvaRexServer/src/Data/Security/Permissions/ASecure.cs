/*
 * Queues permission checks for a service processor: the Add methods store CheckPermissionDTO
 * entries, and CheckPermission passes each one to SecurityManager.CheckPermission. Process is left
 * to subclasses.
 */
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.SystemData.DTO;
using System;
using System.Collections;

namespace SyvaRex.Server.Data.Security.Permissions
{
    public abstract class ASecure : IServiceProcessor
    {
        private IList _CheckPermissionDataList = new ArrayList();

        public abstract void Process();

        /// <summary>
        /// Operation codes used here: read 0, write 1, create 2, delete 3.
        /// </summary>
        protected void AddReadPermissionToCheck(Type type)
        {
            PermissionDataList.Add(CreateCheckPermission(type, 0));
        }

        protected void AddWritePermissionToCheck(Type type)
        {
            PermissionDataList.Add(CreateCheckPermission(type, 1));
        }

        protected void AddCreatePermissionToCheck(Type type)
        {
            PermissionDataList.Add(CreateCheckPermission(type, 2));
        }

        protected void AddDeletePermissionToCheck(Type type)
        {
            PermissionDataList.Add(CreateCheckPermission(type, 3));
        }

        /// <summary>
        /// Add read data permission to check list.
        /// </summary>
        /// <param name="type">Current <see cref="Type"/> in process.Depending the Type, the corresponding entity type will be added to PermissionDataList.</param>
        protected void AddCorrespondingEntityReadPermissionToCheck(Type type)
        {
            // The type must carry RootEntityTypeAttribute; without it the lookup returns null and
            // reading Value throws a NullReferenceException. For SystemUsersDTO this queues a read
            // check on SystemUsersEntity.
            var baseType =
                (Type)
                ((RootEntityTypeAttribute)Attribute.GetCustomAttribute(type, typeof(RootEntityTypeAttribute))).Value;

            PermissionDataList.Add(CreateCheckPermission(baseType, 0));
        }

        protected static CheckPermissionDTO CreateCheckPermission(Type type, int operationType)
        {
            return new CheckPermissionDTO(type, operationType);
        }

        /// <summary>
        /// Checks run in the order they were added; duplicates are checked again.
        /// </summary>
        public void CheckPermission()
        {
            foreach (CheckPermissionDTO checkPermissionData in PermissionDataList)
            {
                SecurityManager.CheckPermission(checkPermissionData.SystemObjectType, checkPermissionData.OperationType);
            }
        }

        /// <summary>
        /// The setter swaps the whole list, so checks queued earlier are dropped unless the new
        /// list holds them.
        /// </summary>
        public IList PermissionDataList
        {
            get { return _CheckPermissionDataList; }
            set { _CheckPermissionDataList = value; }
        }
    }
}
