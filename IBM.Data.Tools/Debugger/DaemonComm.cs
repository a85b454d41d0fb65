using IBM.Data.Tools.Debugger;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// Raised when an exception occurs in the protocol.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DebuggerProtocolException : DebuggerException
    {
        // Private vars to hold codes
        int m_rc;
        /// <summary>
        /// This field and the token below are never null after construction; a null argument is
        /// stored as an empty string.
        /// </summary>
        string m_messageCode;
        string m_messageToken;

        /// <summary>
        /// Constructor. Note that the exception message is going to be localized.
        /// </summary>
        /// <param name="rc">Reason code.</param>
        /// <param name="messageCode">Messge code, without token (if applicable).</param>
        public DebuggerProtocolException(int rc, string messageCode) :
            base(GetMessageForException(rc, messageCode == null ? "" : messageCode, null))
        {
            // The same null-to-empty rule used for the message code is applied here; the token
            // is passed as null to the message so the no-token text is used.
            this.m_rc = rc;
            this.m_messageCode = messageCode == null ? "" : messageCode;
            this.m_messageToken = "";
        }

        /// <summary>
        /// Constructor. Note that the exception message is going to be localized.
        /// </summary>
        /// <param name="rc">Reason code.</param>
        /// <param name="messageCode">Messge code, without token (if applicable).</param>
        /// <param name="messageToken">Message token (optional)</param>
        public DebuggerProtocolException(int rc, string messageCode, string messageToken) :
            base(GetMessageForException(rc, messageCode == null ? "" : messageCode, messageToken))
        {
            // The null-to-empty normalization of the message code is applied both in the base call
            // and here, because the base call runs before this body and cannot share its locals.
            this.m_rc = rc;
            this.m_messageCode = messageCode == null ? "" : messageCode;
            this.m_messageToken = messageToken == null ? "" : messageToken;
        }

        /// <summary>
        /// Helper function to construct the protocol exception message.
        /// </summary>
        /// <param name="rc">Return code.</param>
        /// <param name="messageCode">Message code.</param>
        /// <param name="messageToken">Message token.</param>
        /// <returns>(localized) error message.</returns>
        private static string GetMessageForException(int rc, string messageCode, string messageToken)
        {
            // This starts empty so that a failure before any assignment still returns a string,
            // not null.
            string m = "";
            try
            {
                // The reason code is cast to the enum without a range check, so a value the enum
                // does not name falls to the default branch rather than failing.
                switch ((IBM.Data.Tools.Debugger.Unified.ErrorCode)rc)
                {
                    // Each code named from here to the first grouped case returns at once with its
                    // own resource message, so rc, the message code and the token do not appear in
                    // that message.
                    case Unified.ErrorCode.RTN_NOT_FOUND:
                        m = ResourceIDs.RoutineNotFoundError.ToString();
                        return m;
                    case Unified.ErrorCode.RTN_NOT_SUPPORTED:
                        m = ResourceIDs.RoutineNotSupportedError.ToString();
                        return m;
                    case Unified.ErrorCode.CON_NOT_FOUND:
                        m = ResourceIDs.ConnectionNotFound.ToString();
                        return m;
                    case Unified.ErrorCode.CON_TIMEOUT:
                        m = ResourceIDs.ConnectionTimeoutError.ToString();
                        return m;
                    case Unified.ErrorCode.CLI_NOT_FOUND:
                        m = ResourceIDs.ClientNotFoundError.ToString();
                        return m;
                    case Unified.ErrorCode.CLIENT_ALREADY_EXISTS:
                        m = ResourceIDs.ClientAlreadyExistsError.ToString();
                        return m;
                    case Unified.ErrorCode.MGR_COMMUNICATION:
                        m = ResourceIDs.ManagerCommunicationError.ToString();
                        return m;
                    case Unified.ErrorCode.USER_PRIVILEGE:
                        m = ResourceIDs.UserPrivilegeError.ToString();
                        return m;
                    // These codes are listed only for visibility. They share the default path and
                    // get the generic formatted message with rc, code and token.
                    case Unified.ErrorCode.GET_DEBUGINFO:
                    case Unified.ErrorCode.INIT_DEBUGBUFF_DSNX9I4R:
                    case Unified.ErrorCode.HANDLE_INVALID:
                    case Unified.ErrorCode.INIT_DEBUGBUFF_REG_EMPTY:
                    case Unified.ErrorCode.PROC_DEBUGINFO:
                    case Unified.ErrorCode.REG_INVALID_CONTENT:
                    case Unified.ErrorCode.REG_UNABLE_QUERY:
                    default:
                        break;
                }

                if (messageToken == null)
                {
                    // The constructors pass a null token when none was given, so this call is
                    // reached whenever there is no token.
                    m = ResourceIDs.DebuggerProtocolErrorNoToken.FormatString(new string[] { rc.ToString(), (messageCode == null ? "" : messageCode) });
                }
                else
                {
                    // The placeholders are filled in order: reason code, message code, token. For
                    // rc 17, code "X" and token "T", the arguments are "17", "X" and "T".
                    m = ResourceIDs.DebuggerProtocolError.FormatString(new string[] { rc.ToString(), (messageCode == null ? "" : messageCode), (messageToken == null ? "" : messageToken) });
                }
            }
            catch { }

            // Any exception raised while looking up or formatting the message is swallowed above.
            // What is returned is whatever m held then, possibly empty, so building the exception
            // never throws from here.
            return m;
        }
    }

    /// <summary>
    /// Raised when the debugger service cannot be started.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DaemonStartException : DebuggerException
    {
        /// <summary>
        /// This uses the fixed localized start-failure text. Use the string overloads to give a
        /// more specific message.
        /// </summary>
        public DaemonStartException()
            : base(ResourceIDs.FailedToStartDaemon)
        {
        }
        /// <summary>
        /// The cast makes the resource value a string so that the (message, inner) base constructor
        /// is chosen and the inner exception is kept.
        /// </summary>
        public DaemonStartException(System.Exception inner)
            : base((string)ResourceIDs.FailedToStartDaemon, inner)
        {
        }
        public DaemonStartException(string message)
            : base(message)
        {
        }
        public DaemonStartException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Raised when the debugger service cannot be stopped.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DaemonStopException : DebuggerException
    {
        /// <summary>
        /// This uses the fixed localized stop-failure text. Use the string overloads to give a more
        /// specific message.
        /// </summary>
        public DaemonStopException()
            : base(ResourceIDs.FailedToStopDaemon)
        {
        }
        /// <summary>
        /// The cast makes the resource value a string so that the (message, inner) base constructor
        /// is chosen and the inner exception is kept.
        /// </summary>
        public DaemonStopException(System.Exception inner)
            : base((string)ResourceIDs.FailedToStopDaemon, inner)
        {
        }
        public DaemonStopException(string message)
            : base(message)
        {
        }
        public DaemonStopException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Raised when an exception occurs in the protocol.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ProtocolException : DebuggerException
    {
        /// <summary>
        /// This carries only a fixed message, with no reason code. Use DebuggerProtocolException
        /// when a code from the other side is known.
        /// </summary>
        public ProtocolException()
            : base(ResourceIDs.ProtocolError)
        {
        }
    }

    /// <summary>
    /// Raised when execution failed or execution timed out.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CommandExecutionException : DebuggerException
    {
        /// <summary>
        /// One message is used for both a failed run and a timed-out run. The type alone does not
        /// tell them apart.
        /// </summary>
        public CommandExecutionException()
            : base(ResourceIDs.CommandExecutionTimedout)
        {
        }
    }

    /// <summary>
    /// Raised when no connection is available.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NoConnectionAvailableException : DebuggerException
    {
        public NoConnectionAvailableException()
            : base(ResourceIDs.NoConnectionAvailable)
        {
        }
    }

    /// <summary>
    /// Raised when there is already an instance of the debugger running with the given identifier.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DebuggerAlreadyRunningException : DebuggerException
    {
        public DebuggerAlreadyRunningException()
            : base(ResourceIDs.DebuggerAlreadyRunning)
        {
        }
    }

    /// <summary>
    /// Raised when a session manager connection required, but not specified in the attaching host configuration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SessionManagerConnectionNotSpecified : DebuggerException
    {
        public SessionManagerConnectionNotSpecified()
            : base(ResourceIDs.SessionManagerConnectionNotSpecified)
        {
        }
    }

    /// <summary>
    /// Raised when a session manager connection that is not valid for the project is selected.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SessionManagerConnectionNotValidInProject : DebuggerException
    {
        public SessionManagerConnectionNotValidInProject()
            : base(ResourceIDs.SessionManagerConnectionNotValidInProject)
        {
        }
    }
    /// <summary>
    /// Raised when a session manager connection is not specified in the project, but is required.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SessionManagerConnectionNotSpecifiedInProject : DebuggerException
    {
        public SessionManagerConnectionNotSpecifiedInProject()
            : base(ResourceIDs.SessionManagerConnectionNotSpecifiedInProject)
        {
        }
    }

    /// <summary>
    /// Raised when the selected session manager connection is not valid.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SessionManagerConnectionNotValid : DebuggerException
    {
        public SessionManagerConnectionNotValid()
            : base(ResourceIDs.SessionManagerConnectionNotValid)
        {
        }
    }

    /// <summary>
    /// Raised when the password for the selected session manager connection is not available.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SessionManagerPasswordNotAvailable : DebuggerException
    {
        public SessionManagerPasswordNotAvailable()
            : base(ResourceIDs.SessionManagerPasswordNotAvailable)
        {
        }
    }

    /// <summary>
    /// Raised when an instance of the task status window pane cannot be created or found.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TaskStatusWindowPaneException : DebuggerException
    {
        public TaskStatusWindowPaneException()
            : base(ResourceIDs.TaskStatusWindowPaneExceptionMessage)
        {
        }
    }

    /// <summary>
    /// This, like the exception types that follow, takes no arguments and always carries the single
    /// localized resource message it names.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EnablingExternalDebuggingFailedException : DebuggerException
    {
        public EnablingExternalDebuggingFailedException()
            : base(ResourceIDs.EnablingExternalDebuggingFailed)
        {
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class VHostDebuggingException : DebuggerException
    {
        public VHostDebuggingException()
            : base(ResourceIDs.VHostDebuggingException)
        {
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ScriptDebuggingException : DebuggerException
    {
        public ScriptDebuggingException()
            : base(ResourceIDs.ScriptDebuggingException)
        {
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class NativeDebuggingException : DebuggerException
    {
        public NativeDebuggingException()
            : base(ResourceIDs.NativeDebuggingException)
        {
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class SQLServerDebuggingException : DebuggerException
    {
        public SQLServerDebuggingException()
            : base(ResourceIDs.SQLServerDebuggingException)
        {
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class RemoteDebuggingException : DebuggerException
    {
        public RemoteDebuggingException()
            : base(ResourceIDs.RemoteDebuggingException)
        {
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class InvalidSessionPortValueException : DebuggerException
    {
        /// <summary>
        /// Neither the rejected port value nor its allowed range is kept on the exception. Only the
        /// fixed message reaches the user.
        /// </summary>
        public InvalidSessionPortValueException()
            : base(ResourceIDs.InvalidSessionManagerPortValue)
        {
        }
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SessionManagerNotSupportedException : DebuggerException
    {
        public SessionManagerNotSupportedException()
            : base(ResourceIDs.SessionManagerNotSupported)
        {
        }
    }

}
