namespace IBM.Data.Tools.Task.Common
{
  /// <summary>
  /// Used to wire up callbacks from the task manager
  /// </summary>
  public interface ITaskManagerListener
  {
    #region methods

    /// <summary>
    /// Callback executed when a task manager is shutting down
    /// </summary>
    /// <param name="taskManager">task manager instance</param>
    void TaskManagerShuttingDown(TaskManager taskManager);

    /// <summary>
    /// Callback executed when a new task is added to a task manager
    /// </summary>
    /// <param name="taskManager">task manager instance</param>
    /// <param name="newTask">new task instance</param>
    void TaskAdded(TaskManager taskManager, Task newTask);

    /// <summary>
    /// Callback executed when a task is going to be removed from a task manager
    /// </summary>
    /// <param name="taskManager">task manager instance</param>
    /// <param name="oldTask">task instance</param>
    /// <returns>true to allow the task to be removed</returns>
    bool TaskRemovePending(TaskManager taskManager, Task oldTask);

    /// <summary>
    /// Callback executed when a task has been removed from a task manager
    /// </summary>
    /// <param name="taskManager">task manager instance</param>
    /// <param name="oldTask">task instance</param>
    void TaskRemoved(TaskManager taskManager, Task oldTask);

    #endregion
  }
}
