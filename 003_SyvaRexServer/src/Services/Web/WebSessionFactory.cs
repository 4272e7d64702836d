/*
 * Keeps one process-wide NHibernate configuration and session factory, both built when the static
 * instance is created. The build uses the SyvaRex.Server assembly, the assembly named by the
 * UserDefinedModule app setting, and a custom delete listener. Registering a class marks the
 * configuration as changed, and Rebuild replaces the factory only in that case, so a factory
 * obtained before Rebuild keeps the earlier mappings.
 */
using System;
using System.Configuration;
using Castle.Core;
using Castle.Core.Configuration;
using SyvaRex.Server.Common.Core.EventListeners;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using Configuration=NHibernate.Cfg.Configuration;

namespace SyvaRex.Server.Services.Web
{
	public class WebSessionFactory
	{
		#region <SINGLETON PATTERN>

		private static readonly WebSessionFactory _SessionFactory =
			new WebSessionFactory();

		protected WebSessionFactory()
		{
			RegisterCoreClasses();
		}

		public static WebSessionFactory GetInstance()
		{
			return _SessionFactory;
		}

		#endregion

		#region <NHIBERNATE METHODS>

		private Configuration _NHibernateConfiguration;
		private ISessionFactory _NHibernateFactory;
		private bool _ClassesAdded = false;



		public ISessionFactory GetNHibernateFactory()
		{
			return _NHibernateFactory;
		}

		/// <summary>
		/// Returns the type of dialect used in the current session
		/// </summary>
		public Dialect Dialect
		{
			get { return Dialect.GetDialect(_NHibernateConfiguration.Properties); }
		}

		public void RegisterPersistentClass(System.Type type)
		{
            // Types that are already mapped are skipped, so a duplicate registration neither sets
            // the flag nor forces a rebuild.
            if (_NHibernateConfiguration.GetClassMapping(type) == null)
            {
                _NHibernateConfiguration.AddClass(type);
                _ClassesAdded = true;
            }
		}

		public bool Rebuild()
		{
			// Returns true only when it built a new factory; the flag is reset, so a second call
			// with no new classes returns false.
			if (_ClassesAdded)
			{
				_NHibernateFactory = _NHibernateConfiguration.BuildSessionFactory();
                _ClassesAdded = false;
                return true;
			}
            return false;
		}

		#endregion

		protected void RegisterCoreClasses()
		{
            Configuration nConfig=new Configuration();
            _NHibernateConfiguration = nConfig;
            AddAssemblies();
            // The listener is set before BuildSessionFactory, because the factory takes its
            // listeners from the configuration at build time.
            nConfig.EventListeners.DeleteEventListeners = new[] { new NcDeleteEventListener() }; ;
            _NHibernateFactory = _NHibernateConfiguration.BuildSessionFactory();
		}

        protected virtual void AddAssemblies()
        {
            _NHibernateConfiguration = _NHibernateConfiguration.AddAssembly("SyvaRex.Server");
            _NHibernateConfiguration.AddAssembly(ConfigurationManager.AppSettings.Get("UserDefinedModule"));
        }

        public Configuration NHibernateConfiguration
        {
            get { return _NHibernateConfiguration; }
        }
	}
}
