/*
 * A COM-hidden DebuggerException whose only constructor passes the fixed NoConnectionAvailable
 * resource ID to its base class.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region NoConnectionAvailableException

	[ComVisible(false)]
		public class NoConnectionAvailableException : DebuggerException
		{
			public NoConnectionAvailableException() : base(ResourceIDs.NoConnectionAvailable)
			{
				// nothing
			}		  
		}
	#endregion
}
