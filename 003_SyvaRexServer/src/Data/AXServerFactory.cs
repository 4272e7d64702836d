/*
 * Process-wide access point for creating DAOs and request contexts; the application settings name
 * each concrete factory type. Register must run first: it builds the configured AXServerFactory
 * subclass and stores it in the static field that GetInstance returns. On that instance, the DAO
 * factory and the request context factory are each created on first use and then reused. The
 * Create methods delegate to those two factories.
 */
using System.Configuration;
using SyvaRex.Server.Data.Core.Dao;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Common.Core.Reflection;
using NHibernate.Util;

namespace SyvaRex.Server.Data
{
    public abstract class AXServerFactory
    {
        #region Members

        private static AXServerFactory _Instance;
        private IDaoFactory _DaoFactory;
        private IRequestContextFactory _RequestContextFactory;

        #endregion

        #region Methods Public

        ///<summary>
        /// Returns singleton instance of class AXServerFactory.
        ///</summary>
        ///<returns>returns the instance of AXServerFactory</returns>
        public static AXServerFactory GetInstance()
        {
            // Returns null until Register has been called.
            return _Instance;
        }

        public static void Register()
        {
            // The DefaultApplicationProjectFactory setting goes to InvokeObjectConstructor as a
            // plain string, and the cast throws unless the result is an AXServerFactory. Calling
            // Register again replaces the instance, and with it the factories cached on the old
            // instance.
            _Instance = (AXServerFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(ConfigurationManager.AppSettings.Get("DefaultApplicationProjectFactory"));
        }

        public IDaoFactory GetDaoFactory()
        {
            // The DaoFactory setting names the class. NHibernate's ReflectHelper.ClassForName
            // resolves it to a Type, and the constructed object must implement IDaoFactory for the
            // cast to succeed.
            if (_DaoFactory == null) {
                string classForName = ConfigurationManager.AppSettings.Get("DaoFactory");
                _DaoFactory = (IDaoFactory) ReflectionManager.GetInstance().InvokeObjectConstructor(ReflectHelper.ClassForName(classForName));
            }

            return _DaoFactory;
        }

        /// <summary>
        /// Virtual so a subclass can supply a different DAO. The base version asks the lazily
        /// created DAO factory.
        /// </summary>
        public virtual IEntityDao CreateEntityDao()
        {
            IEntityDao dao = GetDaoFactory().CreateEntityDao();
            return dao;
        }

        public virtual IUserDao CreateUserDao()
        {
            IUserDao dao = GetDaoFactory().CreateUserDao();
            return dao;
        }

        public virtual ISecurityDao CreateSecurityDao()
        {
            ISecurityDao dao = GetDaoFactory().CreateSecurityDao();
            return dao;
        }

        public virtual ISettingsDao CreateSettingsDao()
        {
            var dao = GetDaoFactory().CreateSettingsDao();
            return dao;
        }

        public IRequestContextFactory GetRequestContextFactory()
        {
            if (_RequestContextFactory == null)
            {
                // Resolved and constructed the same way as the DAO factory, but from the
                // RequestContextFactory setting.
                string classForName = ConfigurationManager.AppSettings.Get("RequestContextFactory");
                _RequestContextFactory = (IRequestContextFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(ReflectHelper.ClassForName(classForName));
            }

            return _RequestContextFactory;
        }

        public IRequestContext CreateRequestContext()
        {
            IRequestContext requestContext = GetRequestContextFactory().CreateRequestContext();
            return requestContext;
        }

        public IRequestContext CreateRequestContext(string username, string password)
        {
            // Passes the credentials unchanged to the configured request context factory.
            IRequestContext requestContext = GetRequestContextFactory().CreateRequestContext(username,password);
            return requestContext;
        }

        #endregion

        #region Public interface

        #endregion

    }
}
