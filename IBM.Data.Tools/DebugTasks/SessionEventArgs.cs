/*
 * Carries the session being added or removed to the broker's session handlers.
 */
using System;

namespace IBM.Data.Tools.DebugTasks
{
    public class SessionEventArgs : EventArgs
    {
        public readonly DebugSession Session;

        public SessionEventArgs(DebugSession session)
        {
            Session = session;
        }
    }
}
