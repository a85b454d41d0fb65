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
			public DebuggerException(String _exceptionMessage) : base(_exceptionMessage)
			{
				// nothing
			}
        
			public DebuggerException(ResourceID _exceptionMessageResourceID) : base(_exceptionMessageResourceID.LoadString())
			{
				// nothing
			}
							
			public DebuggerException(String _exceptionMessage, Exception _innerException) : 
				base(_exceptionMessage,_innerException)
			{
				// nothing
			}
		}

	#endregion
	#region ConnectionNotFoundException

		[ComVisible(false)]
		public class ConnectionNotFoundException : DebuggerException
		{
			public ConnectionNotFoundException() : base(ResourceIDs.ConnectionNotFound)
			{
				// nothing
			}
		}
	#endregion
	#region TaskCreationException

		[ComVisible(false)]
		public class TaskCreationException : DebuggerException
		{
			public TaskCreationException() : base(ResourceIDs.TaskCreationFailed)
			{
				// nothing
			}
		}	
	#endregion
	#region DebuggerMessageException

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

	[ComVisible(false)]
		public class DaemonManagerNotFoundException : DebuggerException
		{
			public DaemonManagerNotFoundException() : base(ResourceIDs.DaemonManagerNotFound)
			{
				// nothing
			}
		}
	#endregion
	#region DebuggerProtocolException

		[ComVisible(false)]
		public class DebuggerProtocolException : DebuggerException
		{
			private int m_sessionManagerErrorCode;
			private string m_sessionManagerProtocolResponse;
			private string m_sessionManagerProtocolToken;
			public DebuggerProtocolException(int _sessionManagerErrorCode, string _sessionManagerProtocolResponse) : base(GetMessage(_sessionManagerErrorCode, _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "", ""))
			{
				m_sessionManagerErrorCode = _sessionManagerErrorCode;
				m_sessionManagerProtocolResponse = _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "";
				m_sessionManagerProtocolToken = "";
			}
			public DebuggerProtocolException(int _sessionManagerErrorCode, string _sessionManagerProtocolResponse, string _sessionManagerProtocolToken) : base(GetMessage(_sessionManagerErrorCode, _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "", _sessionManagerProtocolToken != null ? _sessionManagerProtocolToken : ""))
			{
				m_sessionManagerErrorCode = _sessionManagerErrorCode;
				m_sessionManagerProtocolResponse = _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "";
				m_sessionManagerProtocolToken = _sessionManagerProtocolToken != null ? _sessionManagerProtocolToken : "";
			}			
			static private string GetMessage(int _sessionManagerErrorCode, string _sessionManagerProtocolResponse, string _sessionManagerProtocolToken )
			{
				string errorString = "";
				try
				{
					switch ((TaskStatus)_sessionManagerErrorCode)
					{
						case TaskStatus.Busy:
							errorString = ResourceIDs.ClientAlreadyExistsError.ToString();
							break;
						case TaskStatus.Conflict:
							errorString = ResourceIDs.ClientNotFoundError.ToString();
							break;
						case TaskStatus.Unavailable:
							errorString = ResourceIDs.ConnectionTimeoutError.ToString();
							break;
						case TaskStatus.AccessDenied:
							errorString = ResourceIDs.ConnectionNotFound.ToString();
							break;
						case TaskStatus.InvalidArgument:
							errorString = ResourceIDs.RoutineNotSupportedError.ToString();
							break;
						case TaskStatus.NotFound:
							errorString = ResourceIDs.RoutineNotFoundError.ToString();
							break;
						case TaskStatus.Cancelled:
							errorString = ResourceIDs.ManagerCommunicationError.ToString();
							break;
						case TaskStatus.Timeout:
							errorString = ResourceIDs.UserPrivilegeError.ToString();
							break;
						default:
							if(!string.IsNullOrEmpty(_sessionManagerProtocolToken))
								errorString = ResourceIDs.DebuggerProtocolError.FormatString(_sessionManagerErrorCode.ToString(), _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "", _sessionManagerProtocolToken != null ? _sessionManagerProtocolToken : "");
							else
								errorString = ResourceIDs.DebuggerProtocolErrorNoToken.FormatString(_sessionManagerErrorCode.ToString(), _sessionManagerProtocolResponse != null ? _sessionManagerProtocolResponse : "");
							break;
					}
				}
				catch  //General Exceptions
				{
				}
				return errorString;
			}
		}
		#endregion
	#region DaemonStartException

	[ComVisible(false)]
		public class DaemonStartException : DebuggerException
		{
			public DaemonStartException() : base(ResourceIDs.FailedToStartDaemon)
			{
				// nothing
			}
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
	#region DaemonStopException

	[ComVisible(false)]
		public class DaemonStopException : DebuggerException
		{
			public DaemonStopException() : base(ResourceIDs.FailedToStopDaemon)
			{
				// nothing
			}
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
	#region CommandTimeoutException

	[ComVisible(false)]
		public class CommandTimeoutException : DebuggerException
		{
			public CommandTimeoutException() : base(ResourceIDs.CommandExecutionTimedout)
			{
				// nothing
			}		  
		}
	#endregion		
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
	#region SessionManagerConnectionNotSpecifiedException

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
	#region ExternalDebuggingEnablingException

	[ComVisible(false)]
		public class ExternalDebuggingEnablingException : DebuggerException
		{
			public ExternalDebuggingEnablingException() : base(ResourceIDs.EnablingExternalDebuggingFailed)
			{
				// nothing
			}		  
		}
	#endregion
	#region VHostDebugException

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
		public InvalidSessionManagerPortException() : base(ResourceIDs.InvalidSessionManagerPortValue)
		{
			// Nothing
		}
	}
	#endregion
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
