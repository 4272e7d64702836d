using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Audit.DTO;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Data
{
    /// <summary>
    /// DTO lists, pages, text searches and advanced filters through CoreFacade: the HQL that
    /// DtoHqlStatement builds from the DTO attributes, run on MariaDB.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class DtoListTests
    {
        private readonly LocalServerFixture _Server;
        private readonly CoreFacade _Facade = new CoreFacade();
        private readonly object _Session;
        private readonly string _Prefix = EntityTests.UniqueName("Dto");

        public DtoListTests(LocalServerFixture server)
        {
            _Server = server;
            _Session = server.Login();
        }

        /// <summary>
        /// Three system objects saved in the order prefix + A, B, C, with lock types base + 2, 3, 1
        /// and system object types base + 5, 5, 6: by name, by newest first (the order of a page
        /// without a sort) and by lock type they come in three different orders.
        /// </summary>
        private void SaveThreeObjects(int typeBase)
        {
            string[] letters = { "A", "B", "C" };
            int[] lockTypes = { 2, 3, 1 };
            for (int i = 0; i < 3; i++)
            {
                var entity = new SystemObjectsEntity(_Prefix + letters[i])
                {
                    Description = "Row " + letters[i], LockType = typeBase + lockTypes[i], SystemObjectType = typeBase + (i < 2 ? 5 : 6)
                };
                _Facade.Save(_Session, true, entity);
            }
        }

        private static List<string> Names(FilterSearchResult result)
        {
            return result.Results.Cast<SystemObjectsDTO>().Select(dto => dto.Name).ToList();
        }

        private SearchContext Search(string text)
        {
            return new SearchContext(text, SearchStringLocation.AtStart, SearchOperator.Or, new List<PropertyInfo>
            {
                typeof(SystemObjectsEntity).GetProperty("Name"), typeof(SystemObjectsEntity).GetProperty("Description"),
                typeof(SystemObjectsEntity).GetProperty("LockType")
            });
        }

        private FilterDescription NameFilter()
        {
            var filter = new FilterDescription { Operator = SearchOperator.And };
            filter.Properties.Add("Name", new FilterItem(typeof(string), _Prefix + "*"));
            return filter;
        }

        [Fact]
        public void DtosAreListedWithTheirManyToOneColumnsAndCutAtTheLimit()
        {
            long objects = _Server.CountRows("SYSTEM_OBJECTS");

            FilterSearchResult all = _Facade.LoadDtos(_Session, true, typeof(SystemObjectsDTO), int.MaxValue);
            FilterSearchResult two = _Facade.LoadDtos(_Session, true, typeof(SystemObjectsDTO), 2);
            FilterSearchResult sessions = _Facade.LoadDtos(_Session, true, typeof(ClientSessionDTO), int.MaxValue);

            Assert.Equal(objects, all.Results.Count);
            Assert.False(all.TooManyResults);
            Assert.Equal(2, two.Results.Count);
            Assert.True(two.TooManyResults);
            Assert.Equal(_Server.CountRows("CLIENT_SESSIONS"), sessions.Results.Count);
            ClientSessionDTO own = sessions.Results.Cast<ClientSessionDTO>().Single(s => s.Id.Equals(((SessionDTO)_Session).IdSession));
            Assert.Equal(LocalServerFixture.AdminUsername, own.Username);
        }

        [Fact]
        public void EveryFrameworkDtoIsBuiltFromItsRootEntity()
        {
            var tables = new Dictionary<Type, string>
            {
                { typeof(SystemUsersDTO), "SYSTEM_USERS" }, { typeof(SystemRolesDTO), "SYSTEM_ROLES" },
                { typeof(SystemObjectLocksDTO), "SYSTEM_OBJECT_LOCKS" }, { typeof(EntityFiltersDTO), "ENTITY_FILTERS" },
                { typeof(EntityAuditsDTO), "ENTITY_AUDITS" }
            };
            _Facade.Save(_Session, true, new SystemRolesEntity { Name = _Prefix });

            foreach (KeyValuePair<Type, string> dtoAndTable in tables)
            {
                FilterSearchResult result = _Facade.LoadDtos(_Session, true, dtoAndTable.Key, int.MaxValue);
                Assert.Equal(_Server.CountRows(dtoAndTable.Value), result.Results.Count);
                Assert.All(result.Results.Cast<object>(), dto => Assert.IsType(dtoAndTable.Key, dto));
            }
            List<string> usernames = _Facade.LoadDtos(_Session, true, typeof(SystemUsersDTO), int.MaxValue).Results
                .Cast<SystemUsersDTO>().Select(u => u.Username).ToList();
            Assert.Equal(usernames.OrderBy(u => u, StringComparer.OrdinalIgnoreCase), usernames);
            Assert.Contains(_Facade.LoadDtos(_Session, true, typeof(EntityAuditsDTO), int.MaxValue).Results.Cast<EntityAuditsDTO>(),
                audit => audit.SystemObjectName.Contains("SystemRolesEntity"));
        }

        [Fact]
        public void PagesFollowTheClientSortAndCountEveryRow()
        {
            // The highest lock types of any test, so that they lead the whole table.
            SaveThreeObjects(9000);
            var byLockTypeDescending = new List<SortTuple> { new SortTuple("LockType", CoreEnums.SortType.Descending) };
            var defaultValues = new FilterDescription();
            defaultValues.Properties.Add("SystemObjectType", new FilterItem(typeof(int), 9005));
            long objects = _Server.CountRows("SYSTEM_OBJECTS");

            FilterSearchResult first = _Facade.LoadPageDtos(_Session, true, typeof(SystemObjectsDTO), null, 0, 2, byLockTypeDescending);
            FilterSearchResult second = _Facade.LoadPageDtos(_Session, true, typeof(SystemObjectsDTO), null, 2, 1, byLockTypeDescending);
            FilterSearchResult typeFive = _Facade.LoadPageDtos(_Session, true, typeof(SystemObjectsDTO), defaultValues, 0, 1, byLockTypeDescending);
            // No column of the sort is known: the page comes newest first, as without a sort.
            FilterSearchResult unknownSort = _Facade.LoadPageDtos(_Session, true, typeof(SystemObjectsDTO), null, 0, 2,
                new List<SortTuple> { new SortTuple("NoSuchColumn", CoreEnums.SortType.Ascending) });

            Assert.Equal(new[] { _Prefix + "B", _Prefix + "A" }, Names(first));
            Assert.Equal(objects, first.Count);
            Assert.Equal(new[] { _Prefix + "C" }, Names(second));
            Assert.Equal(new[] { _Prefix + "B" }, Names(typeFive));
            Assert.Equal(2, typeFive.Count);
            Assert.Equal(new[] { _Prefix + "C", _Prefix + "B" }, Names(unknownSort));
        }

        [Fact]
        public void TextSearchFindsTheMatchesAndNothingForAnUnknownText()
        {
            SaveThreeObjects(7100);

            FilterSearchResult found = _Facade.LoadTextSearchDtos(_Session, true, typeof(SystemObjectsDTO), Search(_Prefix), 100);
            SearchContext inside = Search(_Prefix.Substring(3));
            inside.SearchStringLocation = SearchStringLocation.AnyWhere;
            FilterSearchResult foundInside = _Facade.LoadTextSearchDtos(_Session, true, typeof(SystemObjectsDTO), inside, 100);
            FilterSearchResult notAtStart = _Facade.LoadTextSearchDtos(_Session, true, typeof(SystemObjectsDTO), Search(_Prefix.Substring(3)), 100);
            FilterSearchResult none = _Facade.LoadTextSearchDtos(_Session, true, typeof(SystemObjectsDTO), Search("NoSuch" + _Prefix), 100);
            FilterSearchResult capped = _Facade.LoadTextSearchDtos(_Session, true, typeof(SystemObjectsDTO), Search(_Prefix), 2);

            Assert.Equal(new[] { _Prefix + "A", _Prefix + "B", _Prefix + "C" }, Names(found).OrderBy(n => n));
            Assert.Equal(3, foundInside.Results.Count);
            Assert.Empty(notAtStart.Results);
            Assert.Empty(none.Results);
            Assert.Equal(2, capped.Results.Count);
            Assert.True(capped.TooManyResults);
        }

        [Fact]
        public void TextSearchPagesFollowTheClientSortWithinTheDefaultValues()
        {
            SaveThreeObjects(7200);
            var byNameAscending = new List<SortTuple> { new SortTuple("Name", CoreEnums.SortType.Ascending) };

            var defaultValues = new FilterDescription();
            defaultValues.Properties.Add("SystemObjectType", new FilterItem(typeof(int), 7206));

            FilterSearchResult page = _Facade.LoadTextSearchPageDtosByClientSort(_Session, true, typeof(SystemObjectsDTO), Search(_Prefix),
                null, 1, 2, byNameAscending);
            FilterSearchResult typeSix = _Facade.LoadTextSearchPageDtosByClientSort(_Session, true, typeof(SystemObjectsDTO), Search(_Prefix),
                defaultValues, 0, 2, byNameAscending);

            Assert.Equal(new[] { _Prefix + "B", _Prefix + "C" }, Names(page));
            Assert.Equal(3, page.Count);
            Assert.Equal(new[] { _Prefix + "C" }, Names(typeSix));
            Assert.Equal(1, typeSix.Count);
        }

        [Fact]
        public void AdvancedFilterMatchesLikeEqualAndAndOr()
        {
            SaveThreeObjects(7300);
            FilterDescription likeAndType = NameFilter();
            likeAndType.Properties.Add("SystemObjectType", new FilterItem(typeof(int), 7306));
            var nameOrLockType = new FilterDescription { Operator = SearchOperator.Or };
            nameOrLockType.Properties.Add("Name", new FilterItem(typeof(string), _Prefix + "A"));
            nameOrLockType.Properties.Add("LockType", new FilterItem(typeof(int), 7301));
            var exact = new FilterDescription { Operator = SearchOperator.And };
            exact.Properties.Add("Name", new FilterItem(typeof(string), (_Prefix + "b").ToUpper()));

            FilterSearchResult andResult = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(SystemObjectsDTO), likeAndType, 100);
            FilterSearchResult orResult = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(SystemObjectsDTO), nameOrLockType, 100);
            FilterSearchResult exactResult = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(SystemObjectsDTO), exact, 100);
            FilterSearchResult capped = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(SystemObjectsDTO), NameFilter(), 2);

            Assert.Equal(new[] { _Prefix + "C" }, Names(andResult));
            Assert.Equal(new[] { _Prefix + "A", _Prefix + "C" }, Names(orResult).OrderBy(n => n));
            Assert.Equal(new[] { _Prefix + "B" }, Names(exactResult));
            Assert.Equal(2, capped.Results.Count);
            Assert.True(capped.TooManyResults);
        }

        [Fact]
        public void AdvancedFilterMatchesManyToOneAndDateIntervals()
        {
            var clientSession = (ClientSessionsEntity)_Facade.Read(_Session, true, typeof(ClientSessionsEntity), ((SessionDTO)_Session).IdSession);
            object adminId = clientSession.User.Id;
            DateTime start = clientSession.SessionStart;
            var thisSession = new FilterDescription { Operator = SearchOperator.And };
            thisSession.Properties.Add("User", new FilterItem(typeof(SystemUsersEntity), adminId));
            thisSession.Properties.Add("SessionStart", new FilterItem(typeof(DateTime), new DateInterval(start, start)));
            var fromStart = new FilterDescription { Operator = SearchOperator.And };
            fromStart.Properties.Add("SessionStart", new FilterItem(typeof(DateTime), new DateInterval(start, null)));
            fromStart.Properties.Add("SessionEnd", new FilterItem(typeof(DateTime?), new DateInterval(null, new DateTime(2000, 1, 1))));
            var usersList = new FilterItem(typeof(SystemUsersEntity));
            usersList.AddValue(adminId);
            usersList.AddValue(-1);
            var anyOfUsers = new FilterDescription { Operator = SearchOperator.And };
            anyOfUsers.Properties.Add("User", usersList);
            // A saved filter keeps the "(NonBlanks)" marker in front of the ids.
            var nonBlankUsers = new FilterItem(typeof(SystemUsersEntity));
            nonBlankUsers.AddValue("(NonBlanks)");
            nonBlankUsers.AddValue(adminId);
            var anyUser = new FilterDescription { Operator = SearchOperator.And };
            anyUser.Properties.Add("User", nonBlankUsers);
            var longAgo = new FilterDescription { Operator = SearchOperator.And };
            longAgo.Properties.Add("SessionStart", new FilterItem(typeof(DateTime), new DateInterval(null, new DateTime(2000, 1, 1))));

            FilterSearchResult own = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(ClientSessionDTO), thisSession, 100);
            FilterSearchResult ended = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(ClientSessionDTO), fromStart, 100);
            FilterSearchResult ofUsers = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(ClientSessionDTO), anyOfUsers, 100);
            FilterSearchResult withUser = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(ClientSessionDTO), anyUser, 100);
            FilterSearchResult none = _Facade.LoadAdvancedFilterDtos(_Session, true, typeof(ClientSessionDTO), longAgo, 100);

            Assert.Contains(own.Results.Cast<ClientSessionDTO>(), s => s.Id.Equals(clientSession.Id));
            Assert.All(own.Results.Cast<ClientSessionDTO>(), s => Assert.Equal(start, s.SessionStart));
            Assert.Empty(ended.Results);
            Assert.Contains(ofUsers.Results.Cast<ClientSessionDTO>(), s => s.Id.Equals(clientSession.Id));
            Assert.All(ofUsers.Results.Cast<ClientSessionDTO>(), s => Assert.Equal(LocalServerFixture.AdminUsername, s.Username));
            Assert.Contains(withUser.Results.Cast<ClientSessionDTO>(), s => s.Id.Equals(clientSession.Id));
            Assert.Empty(none.Results);
        }

        [Fact]
        public void AdvancedFilterPagesFollowTheClientSortWithinTheDefaultValues()
        {
            SaveThreeObjects(7400);
            var byNameAscending = new List<SortTuple> { new SortTuple("Name", CoreEnums.SortType.Ascending) };
            var defaultValues = new FilterDescription();
            defaultValues.Properties.Add("SystemObjectType", new FilterItem(typeof(int), 7405));

            FilterSearchResult page = _Facade.LoadAdvancedFilterPageDtos(_Session, true, typeof(SystemObjectsDTO), NameFilter(), null, 1, 2, byNameAscending);
            FilterSearchResult typeFive = _Facade.LoadAdvancedFilterPageDtos(_Session, true, typeof(SystemObjectsDTO), NameFilter(), defaultValues, 0, 5, byNameAscending);

            Assert.Equal(new[] { _Prefix + "B", _Prefix + "C" }, Names(page));
            Assert.Equal(3, page.Count);
            Assert.Equal(new[] { _Prefix + "A", _Prefix + "B" }, Names(typeFive));
        }

        [Fact]
        public void OneToManyListsHoldOnlyTheChildrenOfTheParent()
        {
            SystemObjectsEntity parent = EntityTests.SaveSystemObject(_Facade, _Session, _Prefix + "Parent");
            SystemObjectsEntity other = EntityTests.SaveSystemObject(_Facade, _Session, _Prefix + "Other");
            var clientSession = (ClientSessionsEntity)_Facade.Read(_Session, true, typeof(ClientSessionsEntity), ((SessionDTO)_Session).IdSession);
            foreach (SystemObjectsEntity owner in new[] { parent, parent, parent, other })
            {
                _Facade.Save(_Session, true, new SystemObjectLocksEntity
                {
                    IdObjectInstance = "child" + _Server.CountRows("SYSTEM_OBJECT_LOCKS"), LockBegin = new DateTime(2024, 3, 1),
                    SystemObject = owner, SystemUser = clientSession.User, ClientSession = clientSession
                });
            }
            var context = new OneToManyContext("SystemObjectLocksSet", typeof(SystemObjectLocksDTO), typeof(SystemObjectsEntity), "SystemObject", null)
            {
                ParentId = parent.Id
            };
            string firstChild = ((SystemObjectLocksDTO)_Facade.LoadDtosOnOneToMany(_Session, true, context, 10).Results[0]).IdObjectInstance;
            var search = new SearchContext(firstChild, SearchStringLocation.AtStart, SearchOperator.Or,
                new List<PropertyInfo> { typeof(SystemObjectLocksEntity).GetProperty("IdObjectInstance") });
            var filter = new FilterDescription { Operator = SearchOperator.And };
            filter.Properties.Add("LockBegin", new FilterItem(typeof(DateTime), new DateInterval(new DateTime(2024, 2, 1), new DateTime(2024, 4, 1))));

            FilterSearchResult children = _Facade.LoadDtosOnOneToMany(_Session, true, context, int.MaxValue);
            FilterSearchResult found = _Facade.LoadTextSearchDtosOnOneToMany(_Session, true, typeof(SystemObjectLocksDTO), search, int.MaxValue, context);
            FilterSearchResult filtered = _Facade.LoadAdvancedFilterDtosOnOneToMany(_Session, true, typeof(SystemObjectLocksDTO), filter, int.MaxValue, context);

            Assert.Equal(3, children.Results.Count);
            Assert.All(children.Results.Cast<SystemObjectLocksDTO>(), dto => Assert.Equal(parent.Name, dto.SystemObject));
            Assert.Equal(firstChild, ((SystemObjectLocksDTO)Assert.Single(found.Results)).IdObjectInstance);
            Assert.Equal(3, filtered.Results.Count);
        }
    }
}
