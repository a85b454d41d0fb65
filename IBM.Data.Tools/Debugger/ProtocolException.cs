/*
 * A COM-hidden DebuggerException whose constructor always passes the ProtocolError resource ID to
 * its base.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region ProtocolException

	[ComVisible(false)]
		public class ProtocolException : DebuggerException
		{
			public ProtocolException():base(ResourceIDs.ProtocolError)
			{
				// nothing
			}		  
		}
	#endregion
}
