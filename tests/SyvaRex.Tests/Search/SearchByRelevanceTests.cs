using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using NHibernate.Search.Event;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Search
{
    /// <summary>
    /// Full-text search by relevance (CoreFacade.LoadDtosByRelevance) over the roles, whose Name
    /// is indexed by the full-text listeners when a role is saved or deleted through CoreFacade.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class SearchByRelevanceTests
    {
        private readonly LocalServerFixture _Server;

        /// <summary>
        /// The fixture starts on an emptied database, so the index folder of the tests
        /// (appSetting hibernate.search.default.indexBase) is emptied too: entries of an earlier
        /// run would name ids that the new rows take again.
        /// </summary>
        static SearchByRelevanceTests()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationManager.AppSettings.Get(FullTextIndexEventListener.IndexBaseProperty));
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        public SearchByRelevanceTests(LocalServerFixture server)
        {
            _Server = server;
        }

        [Fact]
        public void FindsTheMatchingRolesBestFirstAndNotADeletedOne()
        {
            object sessionId = _Server.Login();
            CoreFacade coreFacade = new CoreFacade();
            Dictionary<string, object> ids = new Dictionary<string, object>();
            foreach (string name in new[] { "Quokka Keepers", "Quokka Wombat Watchers", "Platypus Keepers" })
            {
                ids.Add(name, coreFacade.Save(sessionId, true, new SystemRolesEntity { Name = name }).Id);
            }

            Assert.Equal(new[] { "Quokka Wombat Watchers", "Quokka Keepers" },
                Names(coreFacade.LoadDtosByRelevance(sessionId, true, typeof(SystemRolesDTO), "wombat quokka")));
            // Spaces around and between the words separate them as one space does.
            Assert.Equal(new[] { "Quokka Wombat Watchers", "Quokka Keepers" },
                Names(coreFacade.LoadDtosByRelevance(sessionId, true, typeof(SystemRolesDTO), " wombat  quokka ")));

            coreFacade.DeleteEntityById(sessionId, true, typeof(SystemRolesEntity), ids["Quokka Wombat Watchers"]);

            Assert.Equal(new[] { "Quokka Keepers" },
                Names(coreFacade.LoadDtosByRelevance(sessionId, true, typeof(SystemRolesDTO), "wombat quokka")));

            coreFacade.DeleteEntityById(sessionId, true, typeof(SystemRolesEntity), ids["Quokka Keepers"]);
            coreFacade.DeleteEntityById(sessionId, true, typeof(SystemRolesEntity), ids["Platypus Keepers"]);
        }

        private static List<string> Names(IList dtos)
        {
            List<string> names = new List<string>();
            foreach (SystemRolesDTO dto in dtos)
            {
                names.Add(dto.Name);
            }
            return names;
        }
    }
}
