namespace SyvaRex.Client.Common.Utils.Enums
{
    using System;
    using System.Collections;
    using System.Resources;
    using log4net;
    using SyvaRex.Server.Data.Core.Entity;

    /// <summary>
    /// Localised texts for enumeration members. The resource key of a member is the full name of
    /// its enumeration with '.' and '+' replaced by '_', then '_' and the member, for example
    /// "SyvaRex_Server_Data_Security_Enum_SecurityEnums_SystemLockTypes_None".
    /// </summary>
    public static class EnumManager
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(EnumManager));

        /// <summary>
        /// The text of the key from the application resources, else from the common resources,
        /// else the key itself. Either manager may be null.
        /// </summary>
        public static string LocalizeEnumeration(string key, ResourceManager commonResourceManager,
                                                 ResourceManager resourceManager)
        {
            string text = GetText(key, commonResourceManager, resourceManager);
            if (String.IsNullOrEmpty(text))
            {
                _Log.Warn("Put the following value into *.resx: " + key);
                return key;
            }
            return text;
        }

        public static string GetResourceKey(Type enumType, object member)
        {
            return enumType.FullName.Replace(".", "_").Replace("+", "_") + "_" + member;
        }

        /// <summary>
        /// One EnumObject per member, in the order of the members' values: Id is the member, Name
        /// its localised text or, without one, the member's name.
        /// </summary>
        public static IList CreateEnumerationsList(Type enumType, ResourceManager commonResourceManager,
                                                   ResourceManager resourceManager)
        {
            IList list = new ArrayList();
            foreach (object member in Enum.GetValues(enumType))
            {
                string text = GetText(GetResourceKey(enumType, member), commonResourceManager, resourceManager);
                list.Add(new EnumObject(member, String.IsNullOrEmpty(text) ? member.ToString() : text));
            }
            return list;
        }

        private static string GetText(string key, ResourceManager commonResourceManager, ResourceManager resourceManager)
        {
            string text = resourceManager == null ? null : resourceManager.GetString(key);
            if (String.IsNullOrEmpty(text) && commonResourceManager != null)
            {
                text = commonResourceManager.GetString(key);
            }
            return text;
        }
    }
}
