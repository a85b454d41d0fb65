/*
 * An application exception for debugger failures, made from a message, a resource's loaded text,
 * or a message wrapping an inner exception.
 */
using System;
using System.Runtime.InteropServices;
using SR = System.Runtime;

namespace IBM.Data.Tools.Debugger
{
    [ComVisible(false)]
    public class DebuggerException : ApplicationException
    {
        public DebuggerException(String message) : base(message) { }
        /// <summary>
        /// The message is the text the resource id loads, read when the exception is built.
        /// </summary>
        public DebuggerException(ResourceID resourceID) : base(resourceID.LoadString()) { }
        public DebuggerException(String message, Exception inner) : base(message, inner) { }
    }
}
