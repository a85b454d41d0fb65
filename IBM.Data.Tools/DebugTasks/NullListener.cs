/*
 * Listener type held by sessions and accepted by GetOrCreateInstance. It keeps DebugListener's
 * default true returns and adds empty OnSessionOpened and OnSessionDetached hooks, so it reacts to
 * nothing unless subclassed.
 */
namespace IBM.Data.Tools.DebugTasks
{
    public class NullListener : DebugListener
    {
        // -------------------------------- constructor ----------------------------------

        public NullListener()
        {
        }

        public override void OnBrokerReady(EventBroker broker)
        {
        }

        public virtual void OnSessionOpened(EventBroker broker, DebugSession session)
        {
        }

        public override bool OnSessionStarted(EventBroker broker, DebugSession session)
        {
            return true;
        }

        public virtual void OnSessionDetached(EventBroker broker, DebugSession session)
        {
        }
    }
}
