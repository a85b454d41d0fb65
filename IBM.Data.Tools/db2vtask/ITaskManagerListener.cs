/*
 * Callbacks for observers of a TaskManager: shutdown, a task added, a removal pending that returns
 * a bool, and a removal completed.
 */
namespace IBM.Data.Tools.db2vtask
{
    public interface ITaskManagerListener
    {
        void TaskManagerShuttingDown(TaskManager taskManager);

        void TaskAdded(TaskManager taskManager, Task newTask);

        bool TaskRemovePending(TaskManager taskManager, Task oldTask);

        void TaskRemoved(TaskManager taskManager, Task oldTask);
    }
}
