/*
 * Exception for a daemon that failed to stop, built the same way as the start failure. It has a
 * fixed resource message, a wrapping form, and forms that take the caller's message.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region DaemonStopException

	[ComVisible(false)]
		public class DaemonStopException : DebuggerException
		{
			public DaemonStopException() : base(ResourceIDs.FailedToStopDaemon)
			{
				// nothing
			}
			/// <summary>
			/// Casting the resource ID to string picks the message-plus-inner base constructor, so
			/// the caught exception survives as InnerException.
			/// </summary>
			public DaemonStopException(Exception ex) : base((string)ResourceIDs.FailedToStopDaemon, ex)
			{
				// nothing
			}
			public DaemonStopException(String _exceptionMessage) : base(_exceptionMessage)
			{
				// nothing
			}
			public DaemonStopException(String _exceptionMessage, Exception _innerException) : base(_exceptionMessage,_innerException)
			{
				// nothing
			}
		}
	#endregion
}
