using System.Collections.Generic;
using System.Linq;
using Af.Server.Data.Af.DTO;
using Af.Server.Data.Af.Entity;
using Af.Server.Services;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Af
{
    /// <summary>
    /// The task pages of the Af module through AfFacade, as the Af client calls it, on the
    /// in-process server (MariaDB). Every test starts from an empty Tasks table; the page size is
    /// the seed's TasksPerPage (25).
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class AfTaskPagesTests
    {
        private const int PageSize = 25;

        private readonly LocalServerFixture _Server;
        private readonly AfFacade _Facade = new AfFacade();
        private readonly object _SessionId;

        public AfTaskPagesTests(LocalServerFixture server)
        {
            _Server = server;
            _SessionId = server.Login();
            AfDatabase.Execute("DELETE FROM Tasks");
        }

        [Fact]
        public void LoadTasksDataOpensTheFirstUncompletedPageFilledWithBlankTasks()
        {
            TasksData first = _Facade.LoadTasksData(_SessionId);

            Assert.Equal(1, first.CurrentPageNumber);
            Assert.Equal(1, first.NumberOfPages);
            Assert.Equal(PageSize, first.NumberOfRecords);
            Assert.Equal(PageSize, first.Tasks.Count);
            Assert.All(first.Tasks, task => Assert.Equal(string.Empty, task.Description));
            Assert.Equal(PageSize, _Server.CountRows("Tasks"));

            AfDatabase.Execute("UPDATE Tasks SET IsCompleted = 1");
            IList<TasksEntity> secondPage = _Facade.LoadTasks(_SessionId, 2, PageSize);
            TasksData second = _Facade.LoadTasksData(_SessionId);
            // The GetTasksData action gives the same summary without the facade.
            var service = new TasksService(TaskServiceAction.GetTasksData);
            new RemoteRequestHandler(_SessionId).ProcessRequest(service);

            Assert.Equal(2, second.CurrentPageNumber);
            Assert.Equal(2, second.NumberOfPages);
            Assert.Equal(Ids(secondPage), Ids(second.Tasks));
            Assert.Equal(2, service.TasksData.CurrentPageNumber);
            Assert.Equal(Ids(secondPage), Ids(service.TasksData.Tasks));
            Assert.Equal(2 * PageSize, _Server.CountRows("Tasks"));
        }

        [Fact]
        public void LoadTasksReturnsTheStoredPageAndFillsAShortOne()
        {
            IList<TasksEntity> created = _Facade.LoadTasks(_SessionId, 1, PageSize);
            AfDatabase.Execute("UPDATE Tasks SET Description = @description WHERE IdTask = @id",
                AfDatabase.Parameter("@description", "Buy milk"), AfDatabase.Parameter("@id", created[0].Id));
            AfDatabase.Execute("DELETE FROM Tasks WHERE IdTask > @id", AfDatabase.Parameter("@id", created[19].Id));

            IList<TasksEntity> loaded = _Facade.LoadTasks(_SessionId, 1, PageSize);

            Assert.Equal(PageSize, created.Count);
            Assert.All(created, task => Assert.Equal(1, task.PageNum));
            Assert.Equal(Ids(created).Take(20), Ids(loaded).Take(20));
            Assert.Equal("Buy milk", loaded[0].Description);
            Assert.Equal(PageSize, loaded.Count);
            Assert.All(loaded.Skip(20), task => Assert.True(task.Id != null && task.PageNum == 1 && task.Description == string.Empty));
            Assert.Equal(PageSize, _Server.CountRows("Tasks"));
        }

        [Fact]
        public void PageNumbersAndCountsAnswerForFilledAndEmptyPages()
        {
            _Facade.LoadTasks(_SessionId, 1, PageSize);
            IList<TasksEntity> second = _Facade.LoadTasks(_SessionId, 2, PageSize);
            AfDatabase.Execute("UPDATE Tasks SET IsCompleted = 1 WHERE PageNum = 1 OR IdTask <= @id",
                AfDatabase.Parameter("@id", second[2].Id));

            Assert.Equal(2, _Facade.GetMaxPageNumber(_SessionId));
            Assert.Equal(2, _Facade.GetFirstUncompletedPageNumber(_SessionId));
            Assert.Equal(PageSize, _Facade.GetNumberOfPageTasks(_SessionId, 1));
            Assert.Equal(PageSize, _Facade.GetNumberOfCompletedPageTasks(_SessionId, 1));
            Assert.Equal(3, _Facade.GetNumberOfCompletedPageTasks(_SessionId, 2));
            // Page 3 has no tasks.
            Assert.Equal(0, _Facade.GetNumberOfPageTasks(_SessionId, 3));
            Assert.Equal(0, _Facade.GetNumberOfCompletedPageTasks(_SessionId, 3));

            AfDatabase.Execute("UPDATE Tasks SET IsCompleted = 1");
            Assert.Equal(0, _Facade.GetFirstUncompletedPageNumber(_SessionId));
        }

        [Fact]
        public void FirstEmptyTaskFollowsTheLastDescribedTaskOrAddsAPage()
        {
            FirstEmptyTask none = _Facade.FindFirstEmptyTaskAfterDescriptionNonEmpty(_SessionId);
            Assert.True(none.IncreaseNumberOfPages);
            Assert.Null(none.FindFirstEmptyTaskAfterDescriptionNonEmpty.Id);

            IList<TasksEntity> page = _Facade.LoadTasks(_SessionId, 1, PageSize);
            DescribeTasksUpTo(page[2]);
            FirstEmptyTask next = _Facade.FindFirstEmptyTaskAfterDescriptionNonEmpty(_SessionId);
            Assert.False(next.IncreaseNumberOfPages);
            Assert.Equal(page[3].Id, next.FindFirstEmptyTaskAfterDescriptionNonEmpty.Id);

            DescribeTasksUpTo(page[PageSize - 1]);
            FirstEmptyTask newPage = _Facade.FindFirstEmptyTaskAfterDescriptionNonEmpty(_SessionId);
            Assert.True(newPage.IncreaseNumberOfPages);
            Assert.Equal(2, newPage.FindFirstEmptyTaskAfterDescriptionNonEmpty.PageNum);
            Assert.NotNull(newPage.FindFirstEmptyTaskAfterDescriptionNonEmpty.Id);
            Assert.Equal(2 * PageSize, _Server.CountRows("Tasks"));
        }

        [Fact]
        public void NoTaskAfterTheLastDescribedOneGivesABlankTaskOnANewPage()
        {
            // The highest page holds only a task with a lower Id, so no task follows the last
            // described one, the highest Id, on page 1.
            IList<TasksEntity> first = _Facade.LoadTasks(_SessionId, 1, PageSize);
            AfDatabase.Execute("UPDATE Tasks SET PageNum = 2 WHERE IdTask = @id", AfDatabase.Parameter("@id", first[0].Id));
            DescribeTasksUpTo(first[PageSize - 1]);

            FirstEmptyTask found = _Facade.FindFirstEmptyTaskAfterDescriptionNonEmpty(_SessionId);

            Assert.True(found.IncreaseNumberOfPages);
            Assert.Null(found.FindFirstEmptyTaskAfterDescriptionNonEmpty.Id);
        }

        private static void DescribeTasksUpTo(TasksEntity task)
        {
            AfDatabase.Execute("UPDATE Tasks SET Description = @description WHERE IdTask <= @id",
                AfDatabase.Parameter("@description", "Call back"), AfDatabase.Parameter("@id", task.Id));
        }

        private static IEnumerable<object> Ids(IEnumerable<TasksEntity> tasks)
        {
            return tasks.Select(task => task.Id).ToList();
        }
    }
}
