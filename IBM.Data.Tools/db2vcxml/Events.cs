/*
 * Event data carrying two read-only strings, plus two handler classes whose virtual HandleEvent
 * does nothing, so a subclass overrides the one it needs and a plain instance ignores events.
 */
using System;

namespace IBM.Data.Tools.db2vcxml
{
    public class StringPairEventArgs : EventArgs
    {
        public readonly string First;
        public readonly string Second;

        public StringPairEventArgs(string first, string second)
        {
            this.First = first;
            this.Second = second;
        }
    }

    public class StringPairEventHandler
    {
        public StringPairEventHandler() { }

        public virtual void HandleEvent(object sender, StringPairEventArgs e)
        {
        }
    }

    public class EventArgsHandler
    {
        public EventArgsHandler() { }

        public virtual void HandleEvent(object sender, EventArgs e)
        {
        }
    }
}
