/*
 * A COM-hidden DebuggerException whose constructor always passes the SchemaNameNotSpecified
 * resource ID to its base.
 */
using System;
using System.Runtime.InteropServices;
using SR = System.Runtime;

namespace IBM.Data.Tools.Debugger
{
     [ComVisible(false)]
     public class SchemaNameNotSpecifiedException : DebuggerException
     {
            public SchemaNameNotSpecifiedException() : base(ResourceIDs.SchemaNameNotSpecified) { }
     }
}
