using System;
using System.Collections.Generic;
using System.Linq;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Data
{
    /// <summary>
    /// Saved filters of the logged user through CoreFacade, as ManageFilterPresenter saves them
    /// (FilterDefinition is the FilterUtils XML of the advanced filter).
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class SavedFilterTests
    {
        private readonly CoreFacade _Facade = new CoreFacade();
        private readonly object _Session;

        public SavedFilterTests(LocalServerFixture server)
        {
            _Session = server.Login();
        }

        [Fact]
        public void SavedFilterIsListedRunAndDeletableOnlyByItsOwner()
        {
            string prefix = EntityTests.UniqueName("Filtered");
            EntityTests.SaveSystemObject(_Facade, _Session, prefix + "A");
            EntityTests.SaveSystemObject(_Facade, _Session, prefix + "B");
            var filterDescription = new FilterDescription { Operator = SearchOperator.And };
            filterDescription.Properties.Add("Name", new FilterItem(typeof(string), prefix + "*"));
            filterDescription.Properties.Add("LockType", new FilterItem(typeof(int), 1));
            string definition = FilterUtils.ParseXmlDoc(filterDescription, new DictionaryMap<PropertyInfoLight, object>()).OuterXml;
            string systemObjectName = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(SystemObjectsEntity));
            var own = new EntityFiltersEntity { Name = prefix + "Own", Description = "Mine", FilterDefinition = definition };
            var otherUser = (SystemUsersEntity)_Facade.Save(_Session, true, new SystemUsersEntity
            {
                Username = EntityTests.UniqueName("other"), Password = "x", FirstName = "Other", LastName = "User",
                Email = "other@localhost", DateCreated = DateTime.Now
            });
            var owner = (SystemObjectsEntity)_Facade.LoadEntityListWithCriteria(_Session, typeof(SystemObjectsEntity),
                new System.Collections.Hashtable { { "Name", systemObjectName } })[0];
            _Facade.Save(_Session, true, new EntityFiltersEntity
            {
                Name = prefix + "Shared", Description = "Theirs", FilterDefinition = definition, IsShared = true,
                SystemUser = otherUser, SystemObject = owner
            });
            _Facade.Save(_Session, true, new EntityFiltersEntity
            {
                Name = prefix + "Private", Description = "Theirs only", FilterDefinition = definition, SystemUser = otherUser, SystemObject = owner
            });

            _Facade.AddFilter(_Session, true, own, systemObjectName);
            IList<EntityFiltersDTO> filters = _Facade.GetFiltersByUser(_Session, true, typeof(SystemObjectsEntity))
                .Where(f => f.Name.StartsWith(prefix)).OrderBy(f => f.Name).ToList();
            FilterSearchResult result = _Facade.LoadDtosByFilterId(_Session, true, typeof(SystemObjectsDTO), filters[0].Id);

            Assert.Equal(new[] { prefix + "Own", prefix + "Shared" }, filters.Select(f => f.Name));
            Assert.Equal(new[] { prefix + "A", prefix + "B" }, result.Results.Cast<SystemObjectsDTO>().Select(o => o.Name).OrderBy(n => n));
            Assert.Equal(SearchOperator.And, result.FilterDescription.Operator);
            Assert.True(_Facade.IsFilterDeletionAllowed(_Session, filters[0].Id));
            Assert.False(_Facade.IsFilterDeletionAllowed(_Session, filters[1].Id));
            Assert.Empty(_Facade.GetFiltersByUser(_Session, true, typeof(ClientSessionsEntity)).Where(f => f.Name.StartsWith(prefix)));
        }
    }
}
