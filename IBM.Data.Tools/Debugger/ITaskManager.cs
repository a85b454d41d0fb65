/*
 * Declares cancel, isBusy and AddTask(ITask), each returning a bool result.
 */
namespace IBM.Data.Tools.Debugger
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface ITaskManager
    {
        bool cancel();
        bool isBusy();
        bool AddTask(ITask task);
    }
}
