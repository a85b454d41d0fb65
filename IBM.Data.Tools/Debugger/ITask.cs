/*
 * A startable, possibly cancellable unit of work with a description and status, raising events
 * when started, completed or cancelled.
 */
namespace IBM.Data.Tools.Debugger
{
    public interface ITask
    {
        event System.EventHandler started;
        event System.EventHandler completed;
        event System.EventHandler cancelled;
        string description { get; }
        TaskStatus status { get; }
        bool start();
        bool canCancel();
        bool cancel();
    }
}
