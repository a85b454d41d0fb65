/*
 * Factory that is registered with the broker and found there by port. The protected constructor
 * means only subclasses create factories, and CreateSession builds sessions that register
 * themselves with the given broker.
 */
namespace IBM.Data.Tools.DebugTasks
{
    public class SessionFactory : DebugListener
    {
        private int port; // unique id for this factory

        // -------------------------------- constructor ----------------------------------

        protected SessionFactory(int id)
        {
            port = id;
        }

        public int GetPort()
        {
            return port;
        }

        // A factory pattern routine.
        protected virtual DebugSession CreateSession(int sessionId, SilentListener listener, EventBroker broker)
        {
            // sessionId becomes the session's channel, and the constructor adds the session to
            // broker unless broker is null.
            return new DebugSession(this, listener, broker, sessionId);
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
