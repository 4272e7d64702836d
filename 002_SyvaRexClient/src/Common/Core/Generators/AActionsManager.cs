/*
 * Builds and caches the tree of menu actions the client may show, and switches individual actions
 * on or off. A subclass supplies the permission rows through GetActions, keyed by
 * class-plus-assembly name. GetSortedMap turns each row into a live action by reflection and files
 * it under its parent group, sorted by its Sort value. Both maps are static, so every manager
 * shares them. GetAction, EnableAction and CheckAction only find actions after GetSortedMap has
 * filled the leaf map; before that they quietly do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Client.Common.Core.Generators
{
    public abstract class AActionsManager
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(AActionsManager));
        /// <summary>
        /// Top-level group action mapped to its children, keyed by Sort. Static, so it is built
        /// once for all manager instances and reused while it is non-empty.
        /// </summary>
        public static SortedMap<AAction, SortedMap<int, AAction>> SortedGroupActionsToChildrenActionsMap = new SortedMap<AAction, SortedMap<int, AAction>>();
        /// <summary>
        /// Child actions keyed by their own type. Group actions are never added here, so GetAction
        /// cannot find a group.
        /// </summary>
        protected static DictionaryMap<Type, AAction> _LeafActionsMap = new DictionaryMap<Type, AAction>();

        #region Abstracts
        /// <summary>
        /// Permission rows keyed by the string that ReflectionManager resolves to a type, as
        /// produced by AddActionToActionPermissionList.
        /// </summary>
        public abstract Dictionary<string, ActionPermissionsDTO> GetActions();
        #endregion
        #region Protected methods
        /// <summary>
        /// Builds the group tree on first use. If GetActions yields no usable actions, the map
        /// stays empty and the whole build is retried on the next call.
        /// </summary>
        protected SortedMap<AAction, SortedMap<int, AAction>> GetSortedMap()
        {
            if (SortedGroupActionsToChildrenActionsMap.Count == 0)
            {
                //Force initialization of all the actions from the dB.
                Dictionary<string, ActionPermissionsDTO> actionPermissionsData = GetActions(); 
                var actions = new List<AAction>();

                // Children collected per parent type before sorting. Group types get an entry too,
                // even with no children, so the second loop finds a list for every group.
                var notSortedChildMap = new DictionaryMap<Type, IList<AAction>>();

                foreach (KeyValuePair<string, ActionPermissionsDTO> actPermDTO in actionPermissionsData)
                {
                    string clas = actPermDTO.Key;
                    ActionPermissionsDTO dto = actPermDTO.Value;
                    Type type = null;
                    try
                    {
                        // A TypeLoadException leaves type null and the row is skipped by the check
                        // below. A FileNotFoundException skips it at once through continue.
                        type = ReflectionManager.GetInstance().ClassForName(clas);
                    }
                    catch (TypeLoadException e)
                    {
                        _Log.Warn("Action '" + clas + "' found in database but not in the client assemblies. " + Environment.NewLine + e.StackTrace);
                    }
                    catch (FileNotFoundException e)
                    {
                        _Log.Warn("Action '" + clas + "' found in database but client assemblies does not exist." + Environment.NewLine + e.StackTrace);
                        continue;
                    }

                    if (type != null)
                    {
                        // Only action classes with a constructor taking the manager plus four
                        // flags are built. Other types are silently ignored.
                        Type[] param = new[] { typeof(AActionsManager), typeof(bool), typeof(bool), typeof(bool), typeof(bool) };
                        ConstructorInfo constructor = type.GetConstructor(param);
                        // The four flags come from the database row in the order menu visible,
                        // menu enabled, navigation visible, navigation enabled.
                        object[] argm = new object[] { this, dto.OperationTypeVisibleInMenu, dto.OperationTypeEnabledInMenu, dto.OperationTypeVisibleInNavigation, dto.OperationTypeEnabledInNavigation };

                        if (constructor != null)
                        {
                            var action = constructor.Invoke(argm) as AAction;
                            // The as cast yields null when the built object is not an AAction.
                            if(action == null)
                                throw new NullReferenceException("AAction did not initialize. Check the constructor of an action: " + action);

                            // No Parent marks a top-level group. Otherwise Parent is the type of
                            // the group the action belongs under.
                            if (action.Parent == null)
                            {
                                actions.Add(action);

                                IList<AAction> list = notSortedChildMap[action.GetType()];
                                if (list == null)
                                {
                                    list = new List<AAction>();
                                    notSortedChildMap.Put(action.GetType(), list);
                                }
                            }
                            else
                            {
                                IList<AAction> list = notSortedChildMap[action.Parent];
                                if (list == null)
                                {
                                    list = new List<AAction>();
                                    notSortedChildMap.Put(action.Parent, list);
                                }
                                list.Add(action);
                            }
                        }
                    }
                }

                // Runs after every row has been read, so children listed before their group are
                // still attached. Children whose parent type never appears as a loaded group are
                // dropped.
                foreach (AAction action in actions)
                {
                    IList<AAction> list = notSortedChildMap[action.GetType()];
                    var map = new SortedMap<int, AAction>();
                    SortedGroupActionsToChildrenActionsMap.Put(action, map);
                    foreach (AAction child in list)
                    {
                        // Ordering within a group comes from Sort. For example, children with Sort
                        // 3 and 1 end up in the order 1, 3.
                        map.Put(child.Sort, child);
                        _LeafActionsMap.Put(child.GetType(), child);
                    }
                }
            }
            return SortedGroupActionsToChildrenActionsMap;
        }
        #endregion Protected methods

        #region Action enabling methods
        public virtual void Generate()
        {
        }

        /// <summary>
        /// Toggles the three find actions together. This has effect only for those that
        /// GetSortedMap placed in the leaf map.
        /// </summary>
        public void RegisterSearchableMenuActions(bool register)
        {
            IList<Type> actionsToEnable = new List<Type>
                                              {
                                                  typeof(FindAction),
                                                  typeof(FindNextAction),
                                                  typeof(FindPreviousAction)
                                              };
            EnableActions(register, actionsToEnable);
        }

        public void RegisterCrudMenuActions(bool register)
        {
            IList<Type> actionsToEnable = new List<Type>
                                              {
                                                  typeof(EditRecordAction),
                                                  typeof(AddRecordAction),
                                                  typeof(DeleteRecordAction)
                                              };
            EnableActions(register, actionsToEnable);
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Only meaningful after GetSortedMap has run. Callers below treat a null result as an
        /// action that is not loaded.
        /// </summary>
        public AAction GetAction(Type actionType)
        {
            AAction action = _LeafActionsMap[actionType];
            return action;
        }

        public void CheckActions(bool check, IList<Type> actions)
        {
            foreach (Type actionyType in actions)
            {
                CheckAction(check, actionyType);
            }
        }

        /// <summary>
        /// Changes only the checked state of the action's component, and only when that component
        /// is ICheckable. Other actions are left as they are.
        /// </summary>
        public void CheckAction(bool check, Type actionType)
        {
            AAction action = GetAction(actionType);
            if(action != null)
            {
                object component = action.Component;
                if (component is ICheckable)
                {
                    var checkable = (ICheckable)component;
                    checkable.Checked = check;
                }
            }
        }

        public void EnableActions(bool enabled, IList<Type> actionyTypes)
        {
            foreach(var actionyType in actionyTypes)
            {
                EnableAction(actionyType, enabled);
            }
        }

        /// <summary>
        /// Enables or disables through the component's IModuleController. Components without it are
        /// skipped without an error.
        /// </summary>
        public void EnableAction(Type actionType, bool enabled)
        {
            AAction action = GetAction(actionType);
            if (action != null)
            {
                object component = action.Component;
                if (component is IModuleController)
                {
                    var controllable = (IModuleController)component;
                    controllable.Enabled = enabled;
                }
            }
        }
        #endregion
        #region Static methods

        protected static void AddCommonActionsToActionPermissionList(Dictionary<string, ActionPermissionsDTO> map)
        {
            AddActionToActionPermissionList(map, typeof(EditGroupAction));
            AddActionToActionPermissionList(map, typeof(AddRecordAction));
            AddActionToActionPermissionList(map, typeof(EditRecordAction));
            AddActionToActionPermissionList(map, typeof(DeleteRecordAction));
        }

        /// <summary>
        /// Adds a default row for actionType, with all four flags false and its short type name. An
        /// existing row is left untouched, so database permissions win over these defaults.
        /// </summary>
        public static void AddActionToActionPermissionList(Dictionary<string, ActionPermissionsDTO> map, Type actionType)
        {
            var actionClass = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(actionType);

            ActionPermissionsDTO dto;
            map.TryGetValue(actionClass, out dto);
            if (dto == null)
            {
                dto = new ActionPermissionsDTO(null, actionClass, false, false, false, false, actionType.Name);
                // Covers a key that is present with a null value. Such a key gets no replacement,
                // and Add would throw on the duplicate.
                if (!map.ContainsKey(actionClass))
                {
                    map.Add(actionClass, dto);
                }
            }
        }
        #endregion Static methods
    }
}
