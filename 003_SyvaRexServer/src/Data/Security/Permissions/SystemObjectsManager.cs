using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using log4net;
using SyvaRex.Server.Common;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Audit.Entity;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.WCFServices;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Data.Core.Utils;
using NHibernate;
using NHibernate.Criterion;

namespace SyvaRex.Server.Data.Security.Permissions
{
    /// <summary>
    /// Keeps the SystemObjects table in step with the securable types found by reflection in the
    /// configured assemblies.
    /// </summary>
    public class SystemObjectsManager : ISystemObjectsManager
    {
        /// <summary>
        /// Runs the whole sync in one transaction, so deletions and inserts are committed or
        /// discarded together.
        /// </summary>
        public void UpdateSystemObjectsWithTransactionProcessor(bool enableSyvaRexSystem)
        {
            //start a new transaction
            TransactionProcessor.Execute(delegate
                               {
                                   //If the application is started for the first time after the installation, 
                                   //fill all common objects in SecurityObjects table
                                   //we take application object list from configuration file
                                   IDictionary systemObjectAssemblies = (IDictionary) ConfigurationManager.GetSection("SystemObjectList");
                                   // Only types carrying one of these interfaces are picked up as
                                   // system objects.
                                   IList<Type> systemObjectInterfaceList = GetCommonSystemObjectInterfaceList();
                                   // The exception list depends on the flag: with it off, the
                                   // security and audit entities are excluded as well.
                                   DictionaryMap<string, Type> exceptionSystemObjectList = GetCommonExceptionSystemObjectList(enableSyvaRexSystem);
                                   AddNewAndDeleteNonExistentSystemObjects(systemObjectAssemblies, systemObjectInterfaceList, exceptionSystemObjectList, enableSyvaRexSystem);
                               }
            );
        }

        /// <summary>
        /// Update existing objects list in database; Delete nonexistent objects for this version
        /// of application.For this we must take an objects with castom interface from this assembly,
        /// and update all objects that were created in database with creation from this app. 
        /// </summary>
        public void AddNewAndDeleteNonExistentSystemObjects(IDictionary systemObjectAssemblies, IList<Type> systemObjectInterfaceList, DictionaryMap<string, Type> exceptionSystemObjectList,bool enableSyvaRexSystem)
        {
            //creates enumerator for application 
            IDictionaryEnumerator assemblyDictionaryEnum = systemObjectAssemblies.GetEnumerator();
            // Maps each interface to the SystemObjectType code stored for the types that implement
            // it.
            DictionaryMap<Type, int> systemObjectInterfaceTypeMap = new DictionaryMap<Type, int>();
            // 0 is the value of SystemObjectTypes.IGenericBaseEntity, the first member of the
            // enum.
            systemObjectInterfaceTypeMap.Put(typeof(IGenericBaseEntity), 0);
            systemObjectInterfaceTypeMap.Put(typeof(IExecutableObject), (int)SecurityEnums.SystemObjectTypes.IExecutableObject);
            // Keys are (name, type code) pairs; a type matching no interface falls back to
            // Unknown, which is 99.
            DictionaryMap<Pair<string, int>, Type> resultList = ReflectionManager.GetInstance().GetCurrentSystemObjectsList(assemblyDictionaryEnum, exceptionSystemObjectList, systemObjectInterfaceList, systemObjectInterfaceTypeMap, (int)(SecurityEnums.SystemObjectTypes.Unknown));

            //If N-construct system is switched on
            if (enableSyvaRexSystem)
            {
                // Only in this mode does the database get changed, with stale rows deleted and new
                // rows inserted.
                AddNewAndDeleteNonExistentSystemObjectsListInDatabase(resultList);
            }
            else
            {
                // With the flag off, nothing is written to the database; the objects are
                // registered in memory only.
                AddApplicationEntities(resultList.Values);
            }                          
        }

        /// <summary>
        /// Inserts any missing names for a single type code; unlike the full sync, it never deletes
        /// anything.
        /// </summary>
        public void AddNewSystemObjectsListInDatabase(IList currentSystemObjectsNames, int systemObjectType)
        {
            AXServerFactory factory = AXServerFactory.GetInstance();
            // When there is no factory, the session of the current WCF request is used; the same
            // rule applies to the DAO below.
            ISession session = factory == null ? WCFServices.SessionBehavior.RequestCallContext.Session : factory.CreateRequestContext().CurrentSession;
            
            AbstractCriterion criteria = Expression.Eq("SystemObjectType", systemObjectType);
            IList databaseSystemObjectsList = factory == null
                                                  ? EntityDao.GetInstance().LoadEntityListWithCriteria(typeof(SystemObjectsEntity),
                                                                                                       criteria)
                                                  : factory.CreateEntityDao().LoadEntityListWithCriteria(
                                                        typeof(SystemObjectsEntity), criteria);

            // Indexed by Name alone, so duplicate names within this type code collapse into a
            // single entry.
            IDictionary databaseSystemObjects = HashtableUtils.GetHashtable(databaseSystemObjectsList, "Name");
            //We must add to database new system objects and delete all objects that aren't exist in our current application version
            AddNewSystemObjectsToDatabase(currentSystemObjectsNames, databaseSystemObjects, systemObjectType, session);
            // Flushes so the new rows reach the database inside the surrounding transaction.
            session.Flush();
        }

        /// <summary>
        /// Deletes first and inserts afterwards, both against the snapshot loaded here, so a
        /// deleted row is never looked up again.
        /// </summary>
        private static void AddNewAndDeleteNonExistentSystemObjectsListInDatabase(
            DictionaryMap<Pair<string, int>, Type> currentSystemObjects)
        {
            //Getting context and session
            AXServerFactory factory = AXServerFactory.GetInstance();
            ISession session = factory == null ? WCFServices.SessionBehavior.RequestCallContext.Session : factory.CreateRequestContext().CurrentSession;                 
            
            
            // Loads every system object of every type, because deletion has to compare against the
            // whole table.
            IList databaseSystemObjectsList = factory == null
                                                  ? EntityDao.GetInstance().LoadEntityList(
                                                        typeof(SystemObjectsEntity))
                                                  : factory.CreateEntityDao().LoadEntityList(
                                                        typeof(SystemObjectsEntity));

            // Keyed by (Name, SystemObjectType), so a name that appears under two type codes makes
            // two separate entries.
            DictionaryMap<Pair<string, int>, object> databaseSystemObjects = HashtableUtils.GetHashtable(
                databaseSystemObjectsList, "Name", "SystemObjectType");

            //We must delete nonexistent in current.dll system objects from database and their permissions
            DeleteNonExistentSystemObjectsFromDatabase(databaseSystemObjects, currentSystemObjects, session);

            //Now we must add to database new system objects and delete all objects that aren't exist in our current application version
            AddNewSystemObjectsToDatabase(currentSystemObjects, databaseSystemObjects, session);
            session.Flush();
        }

        public IList<Type> GetCommonSystemObjectInterfaceList()
        {
            IList<Type> interfaces = new List<Type> { typeof(IGenericBaseEntity), typeof(IExecutableObject) };
            return interfaces;
        }

        /// <summary>
        /// Saves a row only for keys that are absent from the database snapshot; existing rows are
        /// left untouched.
        /// </summary>
        private static void AddNewSystemObjectsToDatabase(IEnumerable<KeyValuePair<Pair<string, int>, Type>> currentSystemObjects, DictionaryMap<Pair<string, int>, object> databaseSystemObjects, ISession session)
        {
            foreach (KeyValuePair<Pair<string, int>, Type> kvp in currentSystemObjects)
            {
                Pair<string, int> key = kvp.Key;
                SystemObjectsEntity systemObject = (SystemObjectsEntity)databaseSystemObjects[key];
                //If database hashtable doesn't contain objects with such name then create and save for such a type
                if (systemObject == null)
                {
                    // The type code is derived again from the interfaces rather than taken from
                    // key.Second; both come from the same interface checks.
                    systemObject = new SystemObjectsEntity
                    {
                        LockType = (int) SecurityEnums.SystemLockTypes.None,
                        Name = key.First,
                        Description = kvp.Value.Name,
                        SystemObjectType = (int)GetSystemObjectType(kvp.Value)                        
                    };
                    
                    session.Save(systemObject);
                }
            }
        }

        private static void AddNewSystemObjectsToDatabase(IEnumerable currentSystemObjectsNames, IDictionary databaseSystemObjects, int systemObjectType, ISession session)
        {
            IEnumerator enumerator = currentSystemObjectsNames.GetEnumerator();

            while (enumerator.MoveNext())
            {
                string systemObjectName = enumerator.Current.ToString();
                SystemObjectsEntity systemObject = (SystemObjectsEntity)databaseSystemObjects[systemObjectName];

                //If database hashtable doesn't contain objects with such name then create and save for such a type
                if (systemObject == null)
                {
                    systemObject = new SystemObjectsEntity
                    {
                        LockType = (int) SecurityEnums.SystemLockTypes.None,
                        Name = systemObjectName
                    };

                    // A name such as "My.Ns.Foo, MyAssembly" gives entityName "My.Ns.Foo", and the
                    // Substring below then gives "Foo".
                    String entityName = systemObjectName.Split(',')[0];

                    // If there is no dot, LastIndexOf returns -1, so the whole of entityName is
                    // used.
                    systemObject.Description = systemObjectName.Substring(
                        entityName.LastIndexOf(".") + 1,
                        entityName.Length - entityName.LastIndexOf(".") - 1);

                    systemObject.SystemObjectType = systemObjectType;
                    session.Save(systemObject);
                }
            }
        }
        
        /// <summary>
        /// Removes rows whose (name, type) pair no longer exists in the scanned code, together with
        /// their entity filters.
        /// </summary>
        private static void DeleteNonExistentSystemObjectsFromDatabase(
            IEnumerable<KeyValuePair<Pair<string, int>, object>> databaseSystemObjects,
            DictionaryMap<Pair<string, int>, Type> currentSystemObjects, ISession session)
        {
            foreach (KeyValuePair<Pair<string, int>, object> kvp in databaseSystemObjects)
            {
                KeyValuePair<Pair<string, int>, object> kvp1 = kvp;
                Pair<string, int> systemObjectKey = kvp1.Key;
                string systemObjectName = systemObjectKey.First;
                
                object systemObjectValue = currentSystemObjects[systemObjectKey];
                // Action and web-action rows are skipped, because they cannot be rediscovered from
                // the server assemblies and would otherwise be deleted on every run.
                SystemObjectsEntity systemObjectsEntity = (SystemObjectsEntity)kvp1.Value;
                //context can't delete action or web action becouse action and web action systenobject are not reachable in client without dll
                if (systemObjectsEntity.SystemObjectType != (int)SecurityEnums.SystemObjectTypes.IAction && systemObjectsEntity.SystemObjectType != (int)SecurityEnums.SystemObjectTypes.IWebAction)
                {
                    if (systemObjectValue == null)
                    {
                        AXServerFactory factory = AXServerFactory.GetInstance();
                        // The lookup is by name only, so with one name under several type codes it
                        // may return a different row; then the snapshot row for this key is used.
                        SystemObjectsEntity entity = factory == null ? SecurityDao.GetInstance().GetSystemObject(systemObjectName) : factory.CreateSecurityDao().GetSystemObject(systemObjectName);
                        if (entity != null && entity.SystemObjectType != systemObjectKey.Second)
                        {
                            entity = systemObjectsEntity;
                        }

                        if (entity != null)
                        {
                            //Oblast za filtere
                            String query = "select e from EntityFiltersEntity e where e.SystemObject =:SystemObject";
                            // The filters are deleted before their system object so that their
                            // references to it never dangle.
                            IQuery namedQuery = session.CreateQuery(query);
                            namedQuery.SetEntity("SystemObject", entity);
                            IList filters = namedQuery.List();

                            if (filters.Count > 0)
                            {
                                foreach (object obj in filters)
                                {
                                    session.Delete(obj);

                                }
                            }
                            session.Delete(entity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets common exceptions list for all applications. All these objects and subclasses are excluded from
        /// above loaded filling. This objects are common for all our applications
        /// </summary>
        public DictionaryMap<string, Type> GetCommonExceptionSystemObjectList(bool enableSyvaRexSystem)
        {
            // Keys are full type names, and the types listed here are never registered as system
            // objects.
            DictionaryMap<string, Type> exceptionSystemObjectList = new DictionaryMap<string, Type>();
            if (!enableSyvaRexSystem)
            {
                // These core security and audit entities are excluded only when the flag is off.
                exceptionSystemObjectList.Add(typeof (EntityAuditsEntity).FullName, typeof (EntityAuditsEntity));
                exceptionSystemObjectList.Add(typeof(SystemRolesEntity).FullName, typeof(SystemRolesEntity));
                exceptionSystemObjectList.Add(typeof(SystemUsersEntity).FullName, typeof(SystemUsersEntity));
                exceptionSystemObjectList.Add(typeof(SystemPermissionsEntity).FullName, typeof(SystemPermissionsEntity));
                exceptionSystemObjectList.Add(typeof(ClientSessionsEntity).FullName, typeof(ClientSessionsEntity));
                exceptionSystemObjectList.Add(typeof(SystemObjectsEntity).FullName, typeof(SystemObjectsEntity));
                exceptionSystemObjectList.Add(typeof(EntityFiltersEntity).FullName, typeof(EntityFiltersEntity));
                exceptionSystemObjectList.Add(typeof(SystemUsersInRolesEntity).FullName, typeof(SystemUsersInRolesEntity));
                exceptionSystemObjectList.Add(typeof(ApplicationSettingGroupsEntity).FullName, typeof(ApplicationSettingGroupsEntity));
            }

            // If objects are loaded by IGenericBaseEntity, GenericBaseEntity is also added as SystemObject.
            // But speaking from business perspective, GenericBaseEntity can be considered as a base
            // abstract class without a real relationship with a persistent entity.
            exceptionSystemObjectList.Add(typeof(GenericBaseEntity).FullName, typeof(GenericBaseEntity));

            //If objects are loaded by IAction / IWebAction, AExecutableSecure is also added as SystemObject
            exceptionSystemObjectList.Add(typeof(SystemObjectLockHistoryEntity).FullName, typeof(SystemObjectLockHistoryEntity));
            exceptionSystemObjectList.Add(typeof(AExecutableSecure).FullName, typeof(AExecutableSecure));
            exceptionSystemObjectList.Add(typeof(SystemObjectLocksEntity).FullName, typeof(SystemObjectLocksEntity));
            exceptionSystemObjectList.Add(typeof (EnumObject).FullName, typeof (EnumObject));
            exceptionSystemObjectList.Add(typeof(UserSettingGroupsEntity).FullName, typeof(UserSettingGroupsEntity));        
            exceptionSystemObjectList.Add(typeof(ApplicationSettingsEntity).FullName, typeof(ApplicationSettingsEntity));        
            exceptionSystemObjectList.Add(typeof(UserSettingsEntity).FullName, typeof(UserSettingsEntity));        
            exceptionSystemObjectList.Add(typeof(UserSettingValuesEntity).FullName, typeof(UserSettingValuesEntity));

            return exceptionSystemObjectList;
        }

        /// <summary>
        /// Lets us that if a Applications SystemObject in architecture don't exist then create them
        /// </summary>
        /// <param name="resultList"></param>
        public static void AddApplicationEntities(ICollection resultList)
        {
            // Each element must be a Type, otherwise the cast throws.
            foreach (object obj in resultList)
            {
                string element = ReflectionManager.GetInstance().CreateClassPlusAssemblyName((Type) obj);

                // The key is the class name plus the assembly name, the same format that the
                // name-based insert path splits on a comma.
                NcServerApplication.ApplicationObjects.Put(element, new SystemObjectsEntity(element));
            }
            
        }

        /// <summary>
        /// IGenericBaseEntity is checked first, so a type implementing both interfaces is classed
        /// as an entity.
        /// </summary>
        private static SecurityEnums.SystemObjectTypes GetSystemObjectType(Type type)
        {
            TypeFilter typeFilter = ReflectionManager.GetInstance().SimpleTypeFilter;
            Type []interfaceTypes= type.FindInterfaces(typeFilter, typeof (IGenericBaseEntity).FullName);
            if (interfaceTypes.Length > 0)
            {
                return SecurityEnums.SystemObjectTypes.IGenericBaseEntity;
            }
            
            interfaceTypes = type.FindInterfaces(typeFilter, typeof(IExecutableObject).FullName);
            if (interfaceTypes.Length > 0)
            {
                return SecurityEnums.SystemObjectTypes.IExecutableObject;
            }

            // Unknown is stored as 99.
            return SecurityEnums.SystemObjectTypes.Unknown;
        }
    }
}
