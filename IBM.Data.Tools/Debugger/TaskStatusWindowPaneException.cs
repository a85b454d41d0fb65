/*
 * A COM-hidden DebuggerException whose only constructor passes the fixed
 * TaskStatusWindowPaneExceptionMessage resource ID to its base class.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
	#region TaskStatusWindowPaneException

	[ComVisible(false)]
		public class TaskStatusWindowPaneException : DebuggerException
		{
			public TaskStatusWindowPaneException() : base(ResourceIDs.TaskStatusWindowPaneExceptionMessage)
			{
				// nothing
			}		  
		}
	#endregion
}
