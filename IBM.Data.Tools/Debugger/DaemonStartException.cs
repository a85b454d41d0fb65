/*
 * Exception for a daemon that failed to start. The parameterless and wrapping constructors use one
 * fixed resource message, and the other two take a message from the caller.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region DaemonStartException

	[ComVisible(false)]
		public class DaemonStartException : DebuggerException
		{
			public DaemonStartException() : base(ResourceIDs.FailedToStartDaemon)
			{
				// nothing
			}
			/// <summary>
			/// The cast to string selects the base constructor that takes a message and an inner
			/// exception, so the original error is kept as InnerException.
			/// </summary>
			public DaemonStartException(System.Exception ex) : base((string)ResourceIDs.FailedToStartDaemon, ex)
			{
				// nothing
			}
			public DaemonStartException(String _exceptionMessage) : base(_exceptionMessage)
			{
				// nothing
			}
			public DaemonStartException(String _exceptionMessage, Exception _innerException) : base(_exceptionMessage, _innerException)
			{
				// nothing
			}
		}
	#endregion
}
