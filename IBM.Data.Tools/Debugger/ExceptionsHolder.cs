/*
 * Defines the exceptions the debugger throws. DebuggerException, derived from
 * ApplicationException, is their common base, so one catch of it handles every type here. It
 * accepts a literal message, a resource ID whose string becomes the message, or a message plus an
 * inner exception. Every other type except DebuggerMessageException has only a parameterless
 * constructor that passes a fixed resource ID, so its message is always that resource's text. All
 * are marked ComVisible(false), which hides them from COM clients.
 */
namespace IBM.Data.Tools.Debugger
{
	#region References

	using System;
	using System.Runtime.InteropServices;
	using IBM.Data.Tools.Debugger.Unified;

	#endregion
	#region DebuggerException : Base class of all debugger exceptions

	[ComVisible(false)]
		public class DebuggerException : System.ApplicationException
		{
			/// <summary>
			/// Uses the given text verbatim as Message.
			/// </summary>
			public DebuggerException(String _exceptionMessage) : base(_exceptionMessage)
			{
				// nothing
			}
        
			/// <summary>
			/// The resource string is loaded once, when the exception is constructed, and stays as
			/// the Message however the exception is later caught or rethrown.
			/// </summary>
			public DebuggerException(ResourceID _exceptionMessageResourceID) : base(_exceptionMessageResourceID.LoadString())
			{
				// nothing
			}
							
			/// <summary>
			/// Keeps the causing exception as InnerException so its details and stack trace travel
			/// with the debugger message.
			/// </summary>
			public DebuggerException(String _exceptionMessage, Exception _innerException) : 
				base(_exceptionMessage,_innerException)
			{
				// nothing
			}
		}
	#endregion
	#region TaskCreationException

		[ComVisible(false)]
		public class TaskCreationException : DebuggerException
		{
			/// <summary>
			/// Message comes from the TaskCreationFailed resource; this path uses the base overload
			/// without an inner exception, so InnerException is null.
			/// </summary>
			public TaskCreationException() : base(ResourceIDs.TaskCreationFailed)
			{
				// nothing
			}
		}	
	#endregion
	#region DebuggerMessageException

		/// <summary>
		/// The only subclass that takes caller-supplied text, for errors that have no fixed
		/// resource message.
		/// </summary>
		[ComVisible(false)]
		public class DebuggerMessageException: DebuggerException
		{
			public DebuggerMessageException(string _errorString):base(_errorString)
			{
				// nothing
			}
		}	
	#endregion
	#region SchemaNameNotSpecifiedException

		[ComVisible(false)]
		public class SchemaNameNotSpecifiedException : DebuggerException
		{
			/// <summary>
			/// Like SpecificNameNotSpecifiedException below, it carries nothing beyond its resource
			/// message, so which object lacked the name is not recorded.
			/// </summary>
			public SchemaNameNotSpecifiedException() : base(ResourceIDs.SchemaNameNotSpecified)
			{
				// nothing
			}
		}
	#endregion
	#region SpecificNameNotSpecifiedException

	[ComVisible(false)]
		public class SpecificNameNotSpecifiedException : DebuggerException
		{
			public SpecificNameNotSpecifiedException() : base(ResourceIDs.SpecificNameNotSpecified)
			{
				// nothing
			}
		}
	#endregion
	#region DaemonManagerNotFoundException

	/// <summary>
	/// Message comes from the DaemonManagerNotFound resource.
	/// </summary>
	[ComVisible(false)]
		public class DaemonManagerNotFoundException : DebuggerException
		{
			public DaemonManagerNotFoundException() : base(ResourceIDs.DaemonManagerNotFound)
			{
				// nothing
			}
		}
	#endregion		
	#region CommandTimeoutException

	[ComVisible(false)]
		public class CommandTimeoutException : DebuggerException
		{
			/// <summary>
			/// The timeout value is not part of the message, which is always the
			/// CommandExecutionTimedout resource text.
			/// </summary>
			public CommandTimeoutException() : base(ResourceIDs.CommandExecutionTimedout)
			{
				// nothing
			}		  
		}
	#endregion
	#region SessionManagerConnectionNotSpecifiedException

	/// <summary>
	/// The five types whose names start with SessionManager differ only in their resource ID, so
	/// callers tell the cases apart by type rather than by message text.
	/// </summary>
	[ComVisible(false)]
		public class SessionManagerConnectionNotSpecifiedException : DebuggerException
		{
			public SessionManagerConnectionNotSpecifiedException() : base(ResourceIDs.SessionManagerConnectionNotSpecified)
			{
				// nothing
			}		  
		}	
	#endregion
	#region SessionManagerConnectionNotValidInProjectException

	[ComVisible(false)]
		public class SessionManagerConnectionNotValidInProjectException : DebuggerException
		{
			public SessionManagerConnectionNotValidInProjectException() : base(ResourceIDs.SessionManagerConnectionNotValidInProject)
			{
				// nothing
			}		  
		}
	#endregion
	#region SessionManagerConnectionNotSpecifiedInProjectException

	[ComVisible(false)]
		public class SessionManagerConnectionNotSpecifiedInProjectException : DebuggerException
		{
			public SessionManagerConnectionNotSpecifiedInProjectException() : base(ResourceIDs.SessionManagerConnectionNotSpecifiedInProject)
			{
				// nothing
			}		  
		}
	#endregion
	#region SessionManagerConnectionNotValidException

	[ComVisible(false)]
		public class SessionManagerConnectionNotValidException : DebuggerException
		{
			public SessionManagerConnectionNotValidException() : base(ResourceIDs.SessionManagerConnectionNotValid)
			{
				// nothing
			}		  
		}
	#endregion
	#region SessionManagerPasswordNotAvailableException

	[ComVisible(false)]
		public class SessionManagerPasswordNotAvailableException : DebuggerException
		{
			public SessionManagerPasswordNotAvailableException() : base(ResourceIDs.SessionManagerPasswordNotAvailable)
			{
				// nothing
			}		  
		}
	#endregion
	#region ExternalDebuggingEnablingException

	[ComVisible(false)]
		public class ExternalDebuggingEnablingException : DebuggerException
		{
			/// <summary>
			/// Message comes from the EnablingExternalDebuggingFailed resource.
			/// </summary>
			public ExternalDebuggingEnablingException() : base(ResourceIDs.EnablingExternalDebuggingFailed)
			{
				// nothing
			}		  
		}
	#endregion
	#region VHostDebugException

	/// <summary>
	/// The VHost, Script, Native, SqlServer and Remote debug types each map one debugging kind to
	/// its own resource message, and none of them carries the underlying error.
	/// </summary>
	[ComVisible(false)]
		public class VHostDebugException : DebuggerException
		{
			public VHostDebugException() : base(ResourceIDs.VHostDebuggingException)
			{
				// nothing
			}		  
		}
	#endregion
	#region ScriptDebugException

	[ComVisible(false)]
		public class ScriptDebugException : DebuggerException
		{
			public ScriptDebugException() : base(ResourceIDs.ScriptDebuggingException)
			{
				// nothing
			}		  
		}
	#endregion
	#region NativeDebugException

	[ComVisible(false)]
		public class NativeDebugException : DebuggerException
		{
			public NativeDebugException() : base(ResourceIDs.NativeDebuggingException)
			{
				// nothing
			}		  
		}
	#endregion
	#region SqlServerDebugException

	[ComVisible(false)]
		public class SqlServerDebugException : DebuggerException
		{
			public SqlServerDebugException() : base(ResourceIDs.SQLServerDebuggingException)
			{
				// nothing
			}		  
		}
	#endregion
	#region RemoteDebugException

	[ComVisible(false)]
		public class RemoteDebugException : DebuggerException
		{
			public RemoteDebugException() : base(ResourceIDs.RemoteDebuggingException)
			{
				// nothing
			}		  
		}
	#endregion
	#region InvalidSessionManagerPortException
	
	[ComVisible(false)]
	public class InvalidSessionManagerPortException : DebuggerException
	{
		/// <summary>
		/// Reports a bad port value with the InvalidSessionManagerPortValue text, without including
		/// the offending value itself.
		/// </summary>
		public InvalidSessionManagerPortException() : base(ResourceIDs.InvalidSessionManagerPortValue)
		{
			// Nothing
		}
	}
	#endregion
}
