/*
 * Defines a debug task runner that takes an EventBroker in Initialize and a broker with a
 * DebugSession in Run.
 */
namespace IBM.Data.Tools.DebugTasks
{
    public interface ITaskRunner
    {

        void Initialize(EventBroker broker);

        void Run(EventBroker broker, DebugSession session);
    }
}
