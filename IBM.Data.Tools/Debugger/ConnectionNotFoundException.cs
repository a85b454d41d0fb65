/*
 * Defines the exception LaunchDebugger throws, and then reports to the user, when it gets a null
 * connection.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region ConnectionNotFoundException

		[ComVisible(false)]
		public class ConnectionNotFoundException : DebuggerException
		{
			/// <summary>
			/// The base class receives the ConnectionNotFound resource ID, which selects the
			/// message.
			/// </summary>
			public ConnectionNotFoundException() : base(ResourceIDs.ConnectionNotFound)
			{
				// nothing
			}
		}
	#endregion
}
