using System;
using System.Runtime.InteropServices;
using SR = System.Runtime;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// DebuggerException is the base type for the tool's errors. It is not exposed to COM. The
    /// ResourceID constructor loads a localized message.
    /// </summary>
    [ComVisible(false)]
    public class DebuggerException : ApplicationException
    {
        public DebuggerException(String message) : base(message) { }
        public DebuggerException(ResourceID resourceID) : base(resourceID.LoadString()) { }
        public DebuggerException(String message, Exception inner) : base(message, inner) { }
    }

    [ComVisible(false)]
    public class ConnectionNotFoundException : DebuggerException
    {
        /// <summary>
        /// The subclasses with no arguments take a fixed localized message from ResourceIDs. They
        /// carry no other data, so callers tell them apart only by type.
        /// </summary>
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
            /// <summary>
            /// TaskExecutionFailedException takes a caller-supplied message, not a resource, so the
            /// failure text can carry run-time details.
            /// </summary>
            public TaskExecutionFailedException(String message) : base(message) { }
     }

     [ComVisible(false)]
     public class SchemaNameNotSpecifiedException : DebuggerException
     {
            public SchemaNameNotSpecifiedException() : base(ResourceIDs.SchemaNameNotSpecified) { }
     }
     
     [ComVisible(false)]
     public class SpecificNameNotSpecifiedException : DebuggerException
     {
         public SpecificNameNotSpecifiedException() : base(ResourceIDs.SpecificNameNotSpecified) { }
     }

     [ComVisible(false)]
     public class DaemonManagerNotFoundException : DebuggerException
     {
            public DaemonManagerNotFoundException() : base(ResourceIDs.DaemonManagerNotFound) { }
     }
}
