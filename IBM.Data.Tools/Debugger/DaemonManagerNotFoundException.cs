/*
 * Exception for a daemon manager that cannot be found. Its only constructor passes a fixed
 * resource ID to DebuggerException, which loads the message text.
 */
using System;
using System.Runtime.InteropServices;
using SR = System.Runtime;

namespace IBM.Data.Tools.Debugger
{
     [ComVisible(false)]
     public class DaemonManagerNotFoundException : DebuggerException
     {
            public DaemonManagerNotFoundException() : base(ResourceIDs.DaemonManagerNotFound) { }
     }
}
