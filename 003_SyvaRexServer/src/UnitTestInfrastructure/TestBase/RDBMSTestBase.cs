/*
 * Base class for test fixtures, derived from IntegrationTestBase; each construction runs Init,
 * which creates a ConfigurationUtils instance.
 */
using System.Security.Cryptography;
using Microsoft.Win32;
using NHibernate.Linq;
using NHibernate;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using NHibernate.SqlCommand;
using NHibernate.Cfg;
using IsolationLevel = System.Transactions.IsolationLevel;

namespace SyvaRex.Server.UnitTestInfrastructure.TestBase
{
    public class RDBMSTestBase : IntegrationTestBase
    {
        public RDBMSTestBase()
            : base()
        {
            // Runs after IntegrationTestBase's constructor has finished, so base setup precedes
            // Init.
            Init();
        }

        protected void Init()
        {
            ConfigurationUtils ctils = new ConfigurationUtils();
        }
    }
}
