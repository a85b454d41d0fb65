/*
 * Defines the callbacks a listener can supply for session, data set, text and code events. Every
 * boolean handler returns true by default, so a subclass can override only the events it needs
 * without cutting a chain short.
 */
using System;

namespace IBM.Data.Tools.DebugTasks
{
    public class DebugListener
    {
        // -------------------------------- constructor ----------------------------------

        public DebugListener()
        {
        }

        /// <summary>
        /// Returning false here stops the session from calling the remaining int handlers.
        /// </summary>
        public virtual bool OnIntEvent(Object sender, IntEventArgs args)
        {
            return true;
        }

        public virtual bool OnDataSetEvent(Object sender, DataSetEventArgs args)
        {
            return true;
        }

        public virtual bool OnStringEvent(Object sender, StringEventArgs args)
        {
            return true;
        }

        public virtual void OnBrokerReady(EventBroker broker)
        {
        }

        public virtual bool OnSessionAdded(Object sender, SessionEventArgs args)
        {
            return true;
        }

        public virtual bool OnSessionStarted(EventBroker broker, DebugSession session)
        {
            return true;
        }

        public virtual bool OnSessionRemoved(Object sender, SessionEventArgs args)
        {
            return true;
        }
    }
}
