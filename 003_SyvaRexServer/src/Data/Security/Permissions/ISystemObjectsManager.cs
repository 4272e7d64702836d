using System;
using System.Collections;
using System.Collections.Generic;

using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Server.Data.Security.Permissions
{
    public interface ISystemObjectsManager
    {
        void UpdateSystemObjectsWithTransactionProcessor(bool enableSyvaRexSystem);

        /// <summary>
        /// Assemblies, interface types and the exception map together decide which system objects
        /// exist. enableSyvaRexSystem is the same flag as in the transaction-wrapped call above.
        /// </summary>
        void AddNewAndDeleteNonExistentSystemObjects(IDictionary systemObjectAssemblies, IList<Type> systemObjectInterfaceList, DictionaryMap<string, Type> exceptionSystemObjectList, bool enableSyvaRexSystem);

        /// <summary>
        /// systemObjectType is a plain int code, the same as in
        /// ISecurityFacade.AddNewSystemObjects.
        /// </summary>
        void AddNewSystemObjectsListInDatabase(IList currentSystemObjectsNames, int systemObjectType);

        IList<Type> GetCommonSystemObjectInterfaceList();
    }
}
