/*
 * A COM-hidden DebuggerException whose constructor always passes the SpecificNameNotSpecified
 * resource ID to its base.
 */
using System;
using System.Runtime.InteropServices;
using SR = System.Runtime;

namespace IBM.Data.Tools.Debugger
{
     
     [ComVisible(false)]
     public class SpecificNameNotSpecifiedException : DebuggerException
     {
         public SpecificNameNotSpecifiedException() : base(ResourceIDs.SpecificNameNotSpecified) { }
     }
}
