/*
 * Exception for an attempt to start the debugger while one is already running. Its message comes
 * from a fixed resource ID.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region DebuggerAlreadyRunningException

	[ComVisible(false)]
		public class DebuggerAlreadyRunningException : DebuggerException
		{
			public DebuggerAlreadyRunningException() : base(ResourceIDs.DebuggerAlreadyRunning)
			{
				// nothing
			}		  
		}
	#endregion
}
