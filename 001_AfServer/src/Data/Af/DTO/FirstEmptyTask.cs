/*
 * Pairs a task entity with a flag saying whether the page count should grow. AfFacade hands this
 * object back as the result of FindFirstEmptyTaskAfterDescriptionNonEmpty.
 */
using Af.Server.Data.Af.Entity;

namespace Af.Server.Data.Af.DTO
{
    [System.Serializable]
    public class FirstEmptyTask
    {
        public FirstEmptyTask(TasksEntity emptyTask, bool increaseNumberOfPages)
        {
            FindFirstEmptyTaskAfterDescriptionNonEmpty = emptyTask;
            IncreaseNumberOfPages = increaseNumberOfPages;
        }

        public TasksEntity FindFirstEmptyTaskAfterDescriptionNonEmpty { get; set; }
        public bool IncreaseNumberOfPages { get; set; }
    }
}
