/*
 * Keeps user settings in a static dictionary, loaded once from the settings entities. Changes are
 * written to that dictionary and through the session. An instance is a request for a handler to
 * process. The key/value constructor makes Process store one setting. The first-run constructor
 * makes Process store FirstRunFinished as "True" when its flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote;
using NHibernate;
using Af.Server.Data.Af.Entity;
using Af.Server.Data.Enumerations;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace Af.Server.Services
{
    public class UserSettingsManager : IServiceProcessor
    {
        readonly bool _IsFirstRun;
        readonly bool _IsFirstRunRequest;
        readonly string _TwoLetterISOLanguageName;

        readonly AfEnumerations.UserSettingsKeys _Key;
        readonly string _Value;

        /// <summary>
        /// Keyed by setting Id as a string, and shared by all instances. Lookups use
        /// key.ToString(), which is the enum member name, so Ids must match those names.
        /// </summary>
        static readonly Dictionary<string, string> _Cache = new Dictionary<string, string>();

        static UserSettingsManager()
        {
            // The callback given to ActionableList adds each loaded setting to the cache.
            // Dictionary.Add throws if two settings share an Id string.
            ISession session = SessionContext.SessionProvider.GetSession();

            session.CreateCriteria(typeof (AfUserSettingsEntity)).List((IList)
                                                                       new ActionableList<AfUserSettingsEntity>(setting =>
                                                                                                                _Cache.Add((string)(object)setting.Id, setting.SettingValue)));
        }

        public UserSettingsManager(AfEnumerations.UserSettingsKeys key, string value)
        {
            _Key = key;
            _Value = value;
        }

        public UserSettingsManager(bool isFirstRun, string twoLetterISOLanguageName)
        {
            _IsFirstRun = isFirstRun;
            _IsFirstRunRequest = true;
            _TwoLetterISOLanguageName = twoLetterISOLanguageName;
        }

        public static string Value(AfEnumerations.UserSettingsKeys key)
        {
            string value;
            // TryGetValue leaves value null when the key is missing, so an unknown setting reads
            // as null.
            _Cache.TryGetValue(key.ToString(), out value);
            return value;
        }

        /// <summary>
        /// The dictionary changes before the entity write. If no row has that Id, NHibernate's Load
        /// fails only when the proxy is touched, here at the SettingValue assignment.
        /// </summary>
        public void Cache(AfEnumerations.UserSettingsKeys key, string value)
        {
            _Cache[key.ToString()] = value;
            ISession session = SessionContext.SessionProvider.GetSession();
            AfUserSettingsEntity setting = session.Load<AfUserSettingsEntity>(key.ToString());
            setting.SettingValue = value;
            session.Update(setting);
        }

        public void Process()
        {
            // A first-run request writes FirstRunFinished only when its flag is set and always
            // skips the key/value pair, which is unset in that constructor.
            if (_IsFirstRunRequest)
            {
                if (_IsFirstRun)
                    Cache(AfEnumerations.UserSettingsKeys.FirstRunFinished, true.ToString());
                return;
            }

            // Only instances built by the key/value constructor reach this call.
            Cache(_Key, _Value);

        }

    }
}
