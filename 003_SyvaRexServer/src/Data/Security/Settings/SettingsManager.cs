/*
 * Keeps the database rows for application and user settings in step with the settings classes
 * named in the configuration file, and builds application settings objects from the stored rows.
 * Each sync reflects over the configured classes to get a map from type to property names and
 * default values. It then loads the stored groups and settings, deletes those whose type or
 * property is gone, adds the new ones, and flushes the shared session at the end. A group is named
 * by the class-plus-assembly name of a settings type, and a setting is keyed as group name, a dot,
 * then property name. GetApplicationSettings goes the other way, turning rows into keys of type
 * full name plus property name that SetProperties matches against reflected properties. When
 * AXServerFactory.GetInstance returns null, data access falls back to the EntityDao singleton and
 * RequestCallContext.Session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using NHibernate;
using NHibernate.Criterion;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services.Core;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.WCFServices.SessionBehavior;
using log4net;
namespace SyvaRex.Server.Data.Security.Settings
{
	/// <summary>
	/// Holds no instance state besides the static logger; each method picks its DAO and session
	/// when it is called.
	/// </summary>
	public class SettingsManager : ISettingsManager
	{
		#region Member Variables
		private static readonly ILog _Log = LogManager.GetLogger (typeof (SettingsManager));
		#endregion Member Variables

		#region Member Methods
		/// <summary>
		/// Only the keys of the ApplicationSettingClasses section are used, as settings class
		/// names. A missing section gives null, and the foreach inside the sync then throws.
		/// </summary>
		public void UpdateApplicationSettingsWithTransactionProcessor ()
		{
			IDictionary applicationSettingClasses = (IDictionary)ConfigurationManager.GetSection ("ApplicationSettingClasses");
			TransactionProcessor.Execute (
				() => AddNewAndDeleteNonExistentApplicationSettings(applicationSettingClasses));
		}

		/// <summary>
		/// Same as the application path, but reads UserSettingClasses and syncs user setting groups
		/// and rows.
		/// </summary>
		public void UpdateUserSettingsWithTransactionProcessor ()
		{
			IDictionary userSettingClasses = (IDictionary)ConfigurationManager.GetSection ("UserSettingClasses");
			TransactionProcessor.Execute (
				() => AddNewAndDeleteNonExistentUserSettings(userSettingClasses));
		}

		/// <summary>
		/// Builds a fresh instance of settingsType and fills its properties, and those of any
		/// nested settings objects, from every stored application setting row. Properties with no
		/// stored value keep whatever the constructor set.
		/// </summary>
		public object GetApplicationSettings (Type settingsType)
		{
			AXServerFactory afactory = AXServerFactory.GetInstance ();

			IList entities = afactory == null ? 
				EntityDao.GetInstance ().LoadEntityList (typeof (ApplicationSettingsEntity)) :
				afactory.CreateEntityDao ().LoadEntityList (typeof (ApplicationSettingsEntity));

			// settingsType must have a parameterless instance constructor, public or not;
			// otherwise ci is null and the Invoke call throws.
			ConstructorInfo ci = settingsType.GetConstructor (
				BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
				null, CallingConventions.HasThis, new Type [0], null) ;

			object result = ci.Invoke (null);

			DictionaryMap<string, string> classPropertyNameAndValue = new DictionaryMap<string, string> ();
			foreach (ApplicationSettingsEntity settings in entities) {
				// Keeps only the text before the first comma of the group name. For example, a
				// group "Acme.MailSettings,Acme" and a setting "Port" give the key
				// "Acme.MailSettings.Port", which is the form SetProperties builds from a
				// property's declaring full name.
				string bindingGroup = settings.ApplicationSettingGroup.Name.Split (new char [1] {','}) [0];
				string key = bindingGroup + "." + settings.Name;
				classPropertyNameAndValue.Add (key, settings.SettingValue);
			}
			// Passing IBaseApplicationSettings makes SetProperties create and descend into any
			// property whose type implements it, rather than looking up a string value for it.
			SetProperties (classPropertyNameAndValue, settingsType, result, typeof (IBaseApplicationSettings));
			return result;
		}

		/// <summary>
		/// Walks the public properties of classType. A property whose type is assignable to
		/// assignableBaseInterface gets a newly constructed object, which is then filled
		/// recursively. Every other property is set from settingValues under the key
		/// "&lt;ReflectedType.FullName&gt;.&lt;property name&gt;".
		/// </summary>
		public static void SetProperties (DictionaryMap<string, string> settingValues, Type classType, object classInstance, Type assignableBaseInterface)
		{
			foreach (PropertyInfo pi in classType.GetProperties()) {
				if (assignableBaseInterface.IsAssignableFrom (pi.PropertyType)) {
					// Nested settings types have the same precondition as the root: a
					// parameterless instance constructor must exist.
					ConstructorInfo ci = pi.PropertyType.GetConstructor (
						BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
						null, CallingConventions.HasThis, new Type [0], null);
					object obj = ci.Invoke (null);
					pi.SetValue (classInstance, obj, null);
					SetProperties (settingValues, pi.PropertyType, obj, assignableBaseInterface);
				} else {
					// ReflectedType is classType here because the properties come from
					// classType.GetProperties(), so inherited properties are keyed under the type
					// being filled, not under their declaring base type.
					string key = pi.ReflectedType.FullName + "." + pi.Name;
					string value = settingValues [key];	
					// A null or empty stored value leaves the property unchanged, so an empty
					// string can never be assigned to a string property this way.
					if (!string.IsNullOrEmpty (value)) {
						// Matches the exact property type and uses the culture-sensitive Parse
						// overloads, so malformed text throws FormatException. Any type not
						// listed, including enums and nullable types, receives the raw string and
						// must accept a string.
						if (pi.PropertyType.Equals (typeof (bool)))
							pi.SetValue (classInstance, bool.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (short))) 
							pi.SetValue (classInstance, short.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (ushort))) 
							pi.SetValue (classInstance, ushort.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (int)))
							pi.SetValue (classInstance, int.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (uint)))
							pi.SetValue (classInstance, uint.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (long))) 
							pi.SetValue (classInstance, long.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (ulong))) 
							pi.SetValue (classInstance, ulong.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (float))) 
							pi.SetValue (classInstance, float.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (double))) 
							pi.SetValue (classInstance, double.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (decimal))) 
							pi.SetValue (classInstance, decimal.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (DateTime))) 
							pi.SetValue (classInstance, DateTime.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (byte)))
							pi.SetValue (classInstance, byte.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (sbyte)))
							pi.SetValue (classInstance, sbyte.Parse (value), null);
						else if (pi.PropertyType.Equals (typeof (char)))
							pi.SetValue (classInstance, char.Parse (value), null);
						else
							pi.SetValue (classInstance, value, null);
					}
				}
			}
		}

		/// <summary>
		/// Syncs application setting groups and rows with the classes named in the dictionary keys,
		/// using one session for every delete and save. The changes are written by the Flush at the
		/// end.
		/// </summary>
		public void AddNewAndDeleteNonExistentApplicationSettings (IDictionary applicationSettingClasses)
		{
			//need a list of current settings i.e. <class name, Dictionary<name/defaultvalue>
			DictionaryMap<Type, DictionaryMap<string, string>> classesWithCurrentProperties = new DictionaryMap<Type, DictionaryMap<string, string>> ();
			// Each ClassForName result is passed to GetPropertyNamesAndDefaultValuesList together
			// with the accumulated map, and the returned map replaces it. After the loop, the map
			// holds an entry for every configured class.
			foreach (DictionaryEntry de in applicationSettingClasses) {
				Type type = ReflectionManager.GetInstance ().ClassForName (de.Key.ToString ());
				classesWithCurrentProperties = ReflectionManager.GetInstance().GetPropertyNamesAndDefaultValuesList (
					type, classesWithCurrentProperties, typeof(IBaseApplicationSettings));
			}

			AXServerFactory afactory = AXServerFactory.GetInstance ();
			ISession session = afactory == null ?
				RequestCallContext.Session :
				afactory.CreateRequestContext ().CurrentSession;

			IList applicationSettingGroupList = afactory == null ? 
				EntityDao.GetInstance().LoadEntityList(typeof(ApplicationSettingGroupsEntity)) :
				afactory.CreateEntityDao().LoadEntityList(typeof(ApplicationSettingGroupsEntity));
			// Stored groups are keyed by their Name column, which is the class-plus-assembly name
			// that AddNewApplicationSettingGroupsToDatabase writes.
			DictionaryMap<string, object> dbApplicationSettingGroups = HashtableUtils.GetDictionaryMap(applicationSettingGroupList, "Name");
			
			//ORDER MAKES A DIFFERENCE
			//Delete NonExistent ApplicationSettingGroups
			DeleteNonExistentApplicationSettingGroupsFromDatabase (dbApplicationSettingGroups, classesWithCurrentProperties, session);
			//Add ApplicationSettingGroups
			AddNewApplicationSettingGroupsToDatabase (dbApplicationSettingGroups, classesWithCurrentProperties, session);
			
			//Delete NonExistent ApplicationSettings
			IList applicationSettingList = afactory == null ?
				EntityDao.GetInstance ().LoadEntityList (typeof (ApplicationSettingsEntity)) :
				afactory.CreateEntityDao ().LoadEntityList (typeof (ApplicationSettingsEntity));
			// Settings are loaded only after the group pass, and the add step looks groups up by
			// name. Groups saved just before must therefore be found by that lookup for their
			// settings to be created.
			DictionaryMap<string, object> dbApplicationSettings = new DictionaryMap<string, object> ();
			// Uses the same key format as GetApplicationSettingsDictionaryMap, group name plus dot
			// plus setting name.
			foreach (ApplicationSettingsEntity appStg in applicationSettingList)
				dbApplicationSettings.Add (appStg.ApplicationSettingGroup.Name + "." + appStg.Name, appStg);
			// Deleted rows stay in dbApplicationSettings, so the add step still sees them as
			// existing within this run.
			DeleteNonExistentApplicationSettingFromDatabase (dbApplicationSettings, classesWithCurrentProperties, session);
			//Add ApplicationSettings
			AddNewApplicationSettingToDatabase (dbApplicationSettings, classesWithCurrentProperties, session);

			// Pushes every pending save and delete made through the session in this run.
			session.Flush ();
		}

		/// <summary>
		/// Deletes a stored group if its name no longer resolves to a type, or if the resolved type
		/// has no entry among the current classes. The code takes a null lookup result as "no
		/// entry".
		/// </summary>
		private static void DeleteNonExistentApplicationSettingGroupsFromDatabase (IEnumerable<KeyValuePair<string, object>> databaseApplicationSettingGroups, IDictionary<Type, DictionaryMap<string, string>> currentApplicationSettings, ISession session)
		{
			foreach (KeyValuePair<string, object> kvp in databaseApplicationSettingGroups)
			{
				ApplicationSettingGroupsEntity appStgGrp = (ApplicationSettingGroupsEntity)kvp.Value;
				Type type = ReflectionManager.GetInstance().TypeFromAssembly(appStgGrp.Name);
				if (type == null) {
					session.Delete (appStgGrp);
				} else {
					DictionaryMap<string, string> dmap = currentApplicationSettings [type];
					if (dmap == null)
						session.Delete (appStgGrp);
				}
			}
		}

		/// <summary>
		/// Creates a group for each current settings type whose class-plus-assembly name is not
		/// already stored. The short type name fills both FriendlyName and Description.
		/// </summary>
		private static void AddNewApplicationSettingGroupsToDatabase (DictionaryMap<string, object> databaseApplicationSettingGroups, IEnumerable<KeyValuePair<Type, DictionaryMap<string, string>>> currentApplicationSettings, ISession session)
		{
			foreach (KeyValuePair<Type, DictionaryMap<string, string>> kvp in currentApplicationSettings)
			{
				Type type = kvp.Key;
				ApplicationSettingGroupsEntity appStgGrp = (ApplicationSettingGroupsEntity)
					databaseApplicationSettingGroups [ReflectionManager.GetInstance().CreateClassPlusAssemblyName(type)];
				if (appStgGrp == null) {
					appStgGrp = new ApplicationSettingGroupsEntity ();
					appStgGrp.Name = ReflectionManager.GetInstance ().CreateClassPlusAssemblyName (type);
					appStgGrp.FriendlyName = type.Name;
					appStgGrp.Description = type.Name;
					session.Save (appStgGrp);
				}
			}
		}

		/// <summary>
		/// Deletes a stored setting when its group's type no longer resolves, when that type has no
		/// current entry, or when the type's entry gives null for the setting's name. So a setting
		/// is kept only if its property name maps to a non-null value.
		/// </summary>
		private static void DeleteNonExistentApplicationSettingFromDatabase (IEnumerable<KeyValuePair<string, object>> databaseApplicationSetting, DictionaryMap<Type, DictionaryMap<string, string>> currentApplicationSettings, ISession session)
		{
			foreach (KeyValuePair<string, object> kvp in databaseApplicationSetting)
			{
				ApplicationSettingsEntity appStg = (ApplicationSettingsEntity)kvp.Value;
				Type type = ReflectionManager.GetInstance().TypeFromAssembly(appStg.ApplicationSettingGroup.Name);
				if (type == null) {
					// Detaching the setting from its group's set first means the parent collection
					// no longer references a deleted entity when the session flushes.
					appStg.ApplicationSettingGroup.ApplicationSettingsSet.Remove (appStg);
					session.Delete (appStg); 
				} else {
					DictionaryMap<string, string> dmap = currentApplicationSettings [type];
					if (dmap == null || dmap [appStg.Name] == null) {
						appStg.ApplicationSettingGroup.ApplicationSettingsSet.Remove (appStg);
						session.Delete (appStg);
					}
				}
			}
		}

		/// <summary>
		/// Creates a row for each property of each current type that has no stored setting under
		/// "group name.property name". The property's default value becomes the row's SettingValue.
		/// </summary>
		private static void AddNewApplicationSettingToDatabase(IEnumerable<KeyValuePair<string, object>> databaseApplicationSetting, IEnumerable<KeyValuePair<Type, DictionaryMap<string, string>>> currentApplicationSettings, ISession session)
		{
			IEnumerator<KeyValuePair<Type, DictionaryMap<string, string>>> enumerator = currentApplicationSettings.GetEnumerator();
			//get all of the class names for use in one criteria
			DictionaryMap<string, ApplicationSettingsEntity> appStgMap = GetApplicationSettingsDictionaryMap(databaseApplicationSetting);
			DictionaryMap<string, KeyValuePair<Type, DictionaryMap<string, string>>> classNamesDMap = new DictionaryMap<string, KeyValuePair<Type, DictionaryMap<string, string>>> ();
			IList classNames = new ArrayList ();
			while (enumerator.MoveNext ()) {
				// Builds the list of group names for one IN query, and a lookup from each name
				// back to its type and property map for the loop below.
				string cname = ReflectionManager.GetInstance ().CreateClassPlusAssemblyName (enumerator.Current.Key);
				classNames.Add (cname);
				classNamesDMap.Put (cname, enumerator.Current);
			}
			// Fetches every group for the current types in a single query instead of one query per
			// type.
			AbstractCriterion crit = Restrictions.In ("Name", (ICollection)classNames);
			AXServerFactory afactory = AXServerFactory.GetInstance ();
			IList appStgGrps = afactory == null ?
				EntityDao.GetInstance ().LoadEntityListWithCriteria (typeof (ApplicationSettingGroupsEntity), crit) :
				afactory.CreateEntityDao ().LoadEntityListWithCriteria (typeof (ApplicationSettingGroupsEntity), crit); 

			foreach (ApplicationSettingGroupsEntity appStgGrp in appStgGrps) {
				if (appStgGrp != null) {
					// The group's stored Name is the same string used as the key above, so the
					// lookup returns that type's property map.
					DictionaryMap<string, string> settings = classNamesDMap [appStgGrp.Name].Value;
					foreach (KeyValuePair<string, string> kvp in settings) {
						string appStgkey = appStgGrp.Name + "." + kvp.Key;
						//see if this applicationsetting name already exists; create and save it if it doesn't
						ApplicationSettingsEntity appStg = (ApplicationSettingsEntity)appStgMap [appStgkey];
						if (appStg == null) {
							appStg = new ApplicationSettingsEntity ();
							appStg.Name = kvp.Key;
							appStg.FriendlyName = kvp.Key;
							appStg.Description = kvp.Key;
							appStg.SettingValue = kvp.Value;
							appStg.ApplicationSettingGroup = appStgGrp;
							appStgGrp.ApplicationSettingsSet.Add (appStg);
							// The new setting is not saved on its own; it is attached to the
							// group's set and the group is passed to session.Save.
							session.Save (appStgGrp);
						}
					}   
				}
			}
		}
		/// <summary>
		/// Re-keys the stored settings by "group name.setting name" with typed values, so the add
		/// step can test each property with a single lookup.
		/// </summary>
		private static DictionaryMap<string, ApplicationSettingsEntity> GetApplicationSettingsDictionaryMap (IEnumerable<KeyValuePair<string, object>> source)
		{
			DictionaryMap<string, ApplicationSettingsEntity> appStgMap = new DictionaryMap<string, ApplicationSettingsEntity> ();
			foreach (KeyValuePair<string, object> kvp in source)
			{
				ApplicationSettingsEntity appStg = (ApplicationSettingsEntity)kvp.Value;
				string key = appStg.ApplicationSettingGroup.Name + "." + appStg.Name;
				appStgMap.Add (key, appStg);
			}
			return appStgMap;
		}

		/// <summary>
		/// Indexes user setting values by the Id of the user setting each one belongs to.
		/// </summary>
		public DictionaryMap<object, UserSettingValuesEntity> GetUserSettingValuesByUserSettingDictionaryMap (IList source)
		{
			DictionaryMap<object, UserSettingValuesEntity> userSettingValuesMap = new DictionaryMap<object, UserSettingValuesEntity> ();
			foreach (UserSettingValuesEntity userSettingValue in source)
			{
				userSettingValuesMap.Add (userSettingValue.UserSetting.Id, userSettingValue);
			}
			return userSettingValuesMap;
		}

		/// <summary>
		/// Mirrors the application sync for user settings, using IBaseUserSettings to pick nested
		/// settings types and the user setting group and row entities.
		/// </summary>
		public void AddNewAndDeleteNonExistentUserSettings (IDictionary userSettingClasses)
		{
			//need a list of current settings i.e. <class name, Dictionary<name/defaultvalue>
			DictionaryMap<Type, DictionaryMap<string, string>> classesWithCurrentProperties = new DictionaryMap<Type, DictionaryMap<string, string>> ();
			foreach (DictionaryEntry de in userSettingClasses) {
				Type type =  ReflectionManager.GetInstance ().ClassForName (de.Key.ToString ());
				classesWithCurrentProperties = ReflectionManager.GetInstance().GetPropertyNamesAndDefaultValuesList (
					type, classesWithCurrentProperties, typeof(IBaseUserSettings));
			}

			AXServerFactory afactory = AXServerFactory.GetInstance ();
			ISession session = afactory == null ?
				RequestCallContext.Session
				: afactory.CreateRequestContext ().CurrentSession;

			IList userSettingGroupList = afactory == null ?
				EntityDao.GetInstance ().LoadEntityList (typeof (UserSettingGroupsEntity)) :
				afactory.CreateEntityDao ().LoadEntityList (typeof (UserSettingGroupsEntity));
			
			DictionaryMap<string, object> dbUserSettingGroups = HashtableUtils.GetDictionaryMap(userSettingGroupList, "Name");

			//ORDER MAKES A DIFFERENCE
			//Delete NonExistent UserSettingGroups
			DeleteNonExistentUserSettingGroupsFromDatabase (dbUserSettingGroups, classesWithCurrentProperties, session);
			//Add UserSettingGroups
			AddNewUserSettingGroupsToDatabase (dbUserSettingGroups, classesWithCurrentProperties, session);
			
			//Delete NonExistent UserSettings
			IList userSettingList = afactory == null ?
				EntityDao.GetInstance ().LoadEntityList (typeof (UserSettingsEntity)) :
				afactory.CreateEntityDao ().LoadEntityList (typeof (UserSettingsEntity));
			DictionaryMap<string, object> dbUserSettings = new DictionaryMap<string, object> ();
			foreach (UserSettingsEntity usrStg in userSettingList)
				dbUserSettings.Add (usrStg.UserSettingGroup.Name + "." + usrStg.Name, usrStg);
			DeleteNonExistentUserSettingFromDatabase (dbUserSettings, classesWithCurrentProperties, session);
			//Add UserSettings
			AddNewUserSettingToDatabase (dbUserSettings, classesWithCurrentProperties, session);
			
			session.Flush ();
		}

		/// <summary>
		/// Deletes a stored user setting group whose name no longer resolves to a type, or whose
		/// type has no current entry.
		/// </summary>
		private static void DeleteNonExistentUserSettingGroupsFromDatabase (IEnumerable<KeyValuePair<string, object>> databaseUserSettingGroups, IDictionary<Type, DictionaryMap<string, string>> currentUserSettings, ISession session)
		{
			foreach (KeyValuePair<string, object> kvp in databaseUserSettingGroups)
			{
				UserSettingGroupsEntity usrStgGrp = (UserSettingGroupsEntity)kvp.Value;
				Type type = ReflectionManager.GetInstance().TypeFromAssembly(usrStgGrp.Name);
				if (type == null) {
					session.Delete (usrStgGrp);
				} else {
					DictionaryMap<string, string> dmap = currentUserSettings [type];
					if (dmap == null)
						session.Delete (usrStgGrp);
				}
			}
		}

		/// <summary>
		/// Creates a user setting group for each current type that is not yet stored, named by its
		/// class-plus-assembly name.
		/// </summary>
		private static void AddNewUserSettingGroupsToDatabase (DictionaryMap<string, object> databaseUserSettingGroups, IEnumerable<KeyValuePair<Type, DictionaryMap<string, string>>> currentUserSettings, ISession session)
		{
			foreach (KeyValuePair<Type, DictionaryMap<string, string>> kvp in currentUserSettings)
			{
				Type type = kvp.Key;
				UserSettingGroupsEntity usrStgGrp = (UserSettingGroupsEntity)
					databaseUserSettingGroups[ReflectionManager.GetInstance().CreateClassPlusAssemblyName(type)];
				if (usrStgGrp == null) {
					usrStgGrp = new UserSettingGroupsEntity();
					usrStgGrp.Name = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(type);
					usrStgGrp.FriendlyName = type.Name;
					usrStgGrp.Description = type.Name;
					session.Save (usrStgGrp);
				}
			}
		}

		/// <summary>
		/// Uses the same rule as the application version: a user setting survives only if its group
		/// type resolves and its name maps to a non-null value.
		/// </summary>
		private static void DeleteNonExistentUserSettingFromDatabase (IEnumerable<KeyValuePair<string, object>> databaseUserSetting, DictionaryMap<Type, DictionaryMap<string, string>> currentUserSettings, ISession session)
		{
			foreach (KeyValuePair<string, object> kvp in databaseUserSetting)
			{
				UserSettingsEntity usrStg = (UserSettingsEntity)kvp.Value;
				Type type = ReflectionManager.GetInstance().TypeFromAssembly(usrStg.UserSettingGroup.Name);
				if (type == null) {
					usrStg.UserSettingGroup.UserSettingsSet.Remove (usrStg);
					session.Delete (usrStg); 
				} else {
					DictionaryMap<string, string> dmap = currentUserSettings [type];
					if (dmap == null || dmap [usrStg.Name] == null) {
						usrStg.UserSettingGroup.UserSettingsSet.Remove (usrStg);
						session.Delete (usrStg);
					}
				}
			}
		}

		/// <summary>
		/// Unlike the application version, this runs one equality query per current type to find
		/// its group. A default value is stored in DefaultValue rather than in a setting value.
		/// </summary>
		private static void AddNewUserSettingToDatabase(IEnumerable<KeyValuePair<string, object>> databaseUserSetting, IEnumerable<KeyValuePair<Type, DictionaryMap<string, string>>> currentUserSettings, ISession session)
		{
			IEnumerator<KeyValuePair<Type, DictionaryMap<string, string>>> enumerator = currentUserSettings.GetEnumerator();
			DictionaryMap<string, UserSettingsEntity> usrStgMap = GetUserSettingsDictionaryMap(databaseUserSetting);
			while (enumerator.MoveNext()) {				
				string clazz = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(enumerator.Current.Key);

				SimpleExpression simpleExpression = Restrictions.Eq("Name", clazz);
				AXServerFactory afactory = AXServerFactory.GetInstance ();
				IList usrStgGrp = afactory == null ?
					EntityDao.GetInstance ().LoadEntityListWithCriteria (typeof (UserSettingGroupsEntity), simpleExpression) :
					afactory.CreateEntityDao ().LoadEntityListWithCriteria (typeof (UserSettingGroupsEntity), simpleExpression);
				// Settings for a type are added only when exactly one group matches its name; zero
				// or several matches skip that type.
				if (usrStgGrp.Count == 1) {
					var usrStgGrpEntity = (UserSettingGroupsEntity)usrStgGrp [0];
					DictionaryMap<string, string> settings = enumerator.Current.Value;
					foreach (KeyValuePair<string, string> kvp in settings)
					{
						string usrStgkey = clazz + "." + kvp.Key;
						//see if this UserSetting name already exists; create and save it if it doesn't
						UserSettingsEntity usrStg = (UserSettingsEntity)usrStgMap[usrStgkey];
						if (usrStg == null) {
							usrStg = new UserSettingsEntity();
							usrStg.Name = kvp.Key;
							usrStg.FriendlyName = kvp.Key;
							usrStg.Description = kvp.Key;
							usrStg.DefaultValue = kvp.Value;
							usrStg.UserSettingGroup = usrStgGrpEntity;
							usrStgGrpEntity.UserSettingsSet.Add (usrStg);
							// As on the application side, the new row reaches the session through
							// its group's set when the group is saved.
							session.Save (usrStgGrpEntity);
						}
					}   
				}
			}
		}

		/// <summary>
		/// Re-keys stored user settings by "group name.setting name" so that
		/// AddNewUserSettingToDatabase can test each property by key.
		/// </summary>
		private static DictionaryMap<string, UserSettingsEntity> GetUserSettingsDictionaryMap (IEnumerable<KeyValuePair<string, object>> source)
		{
			DictionaryMap<string, UserSettingsEntity> usrStgMap = new DictionaryMap<string, UserSettingsEntity> ();
			foreach (KeyValuePair<string, object> kvp in source)
			{
				UserSettingsEntity usrStg = (UserSettingsEntity)kvp.Value;
				string key = usrStg.UserSettingGroup.Name + "." + usrStg.Name;
				usrStgMap.Add (key, usrStg);
			}
			return usrStgMap;
		}
		#endregion Member Methods
	}
}
