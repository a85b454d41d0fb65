/*
 * Defines three debugger exceptions on top of DebuggerException: two carry fixed resource IDs for
 * a missing connection and a failed task creation, and one carries a caller-supplied message for a
 * failed task execution.
 */
using System;
using System.Runtime.InteropServices;
using SR = System.Runtime;

namespace IBM.Data.Tools.Debugger
{

    [ComVisible(false)]
    public class ConnectionNotFoundException : DebuggerException
    {
        public ConnectionNotFoundException() : base(ResourceIDs.ConnectionNotFound) { }
    }

     [ComVisible(false)]
    public class TaskCreationFailedException : DebuggerException
     {
            public TaskCreationFailedException() : base(ResourceIDs.TaskCreationFailed) { }
     }

     [ComVisible(false)]
     public class TaskExecutionFailedException : DebuggerException
     {
            public TaskExecutionFailedException(String message) : base(message) { }
     }
}
