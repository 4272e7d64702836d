/*
 * Lazily creates one shared RemoteFactory and, through it, one IRemote whose type is named by the
 * ClientRemote app setting and built by ReflectionManager on first use; later calls return the
 * cached objects.
 */
using System.Configuration;
using SyvaRex.Server.Common.Core.Reflection;

namespace SyvaRex.Client.Common
{
    public class RemoteFactory
    {
        private static RemoteFactory _Instance;
        protected const string ClientRemote = "ClientRemote";
        protected IRemote _Remote;

        public static RemoteFactory Instance()
        {
            if (_Instance == null)
            {
                _Instance = new RemoteFactory();
            }

            return _Instance;
        }

        /// <summary>
        /// Virtual, so a subclass can supply its own IRemote in place of the cached one.
        /// </summary>
        public virtual IRemote CreateRemote()
        {
            if (_Remote == null)
            {
                _Remote = (IRemote)ReflectionManager.GetInstance().InvokeObjectConstructor(ConfigurationManager.AppSettings.Get(ClientRemote));
            }

            return _Remote;
        }
    }
}
