/*
 * A COM-hidden DebuggerException whose only constructor, taking no arguments, passes the fixed
 * SessionManagerNotSupported resource ID to its base class.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region SessionManagerNotSupportedException

	[ComVisible(false)]
		public class SessionManagerNotSupportedException : DebuggerException
		{
			public SessionManagerNotSupportedException() : base(ResourceIDs.SessionManagerNotSupported)
			{
				// nothing
			}		  
		}
	#endregion
}
