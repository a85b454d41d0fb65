/*
 * Collects the resource keys the debugger code refers to, one public static ResourceID per key, so
 * callers name a field instead of spelling out the key string. Each field is built by passing its
 * key string to the ResourceID constructor when the class is first used. The runtime runs these
 * initializers in declaration order, but none reads another, so their order has no effect. The
 * class holds no instance state and declares no methods. A field name and its key string match
 * only by convention, and the key string is what the constructor receives.
 */
namespace IBM.Data.Tools.Debugger
{
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible(false) keeps this type from being exposed to COM.
    /// </summary>
    [ComVisible(false), Obfuscation(Exclude=true, ApplyToMembers=true, Feature="renaming")]
    public class ResourceIDs
    {
        /// <summary>
        /// Keys with the UNIFIEDDEBUGGER_ prefix form the largest group. Every other key in this
        /// class uses DEBUGPROJECT_, DB2VDBG_, DB2VDBGC_ or SP_TB_.
        /// </summary>
        public static ResourceID AddDebuggerProjectCaption = new ResourceID("UNIFIEDDEBUGGER_ADD_PROJECT_CAPTION");
        public static ResourceID AddFlavorPrompt = new ResourceID("UNIFIEDDEBUGGER_ADD_FLAVOR_PROMPT");
        public static ResourceID AddFlavorTitle = new ResourceID("UNIFIEDDEBUGGER_ADD_FLAVOR_TITLE");
        public static ResourceID ClientAlreadyExistsError = new ResourceID("UNIFIEDDEBUGGER_CLIENT_ALREADY_EXISTS_ERROR");
        public static ResourceID ClientNotFoundError = new ResourceID("UNIFIEDDEBUGGER_CLIENT_NOT_FOUND_ERROR");
        /// <summary>
        /// The field says Timedout where the key says TIMEOUT, so searching the resources for the
        /// field name will not find the entry; search for the key string instead.
        /// </summary>
        public static ResourceID CommandExecutionTimedout = new ResourceID("UNIFIEDDEBUGGER_COMMAND_EXECUTION_TIMEOUT");
        public static ResourceID ConnectionAssociationResetDescription = new ResourceID("UNIFIEDDEBUGGER_CONNECTION_ASSOCIATION_RESET_DESCRIPTION");
        public static ResourceID ConnectionAssociationResetLabel = new ResourceID("UNIFIEDDEBUGGER_CONNECTION_ASSOCIATION_RESET_LABEL");
        /// <summary>
        /// ConnectionNotFound and the next field, ConnectionNotFoundError, are different key
        /// strings under different prefixes, so they name different entries and one cannot stand in
        /// for the other.
        /// </summary>
        public static ResourceID ConnectionNotFound = new ResourceID("DEBUGPROJECT_CONNECTION_NOT_FOUND");
        public static ResourceID ConnectionNotFoundError = new ResourceID("UNIFIEDDEBUGGER_CONNECTION_NOT_FOUND_ERROR");
        /// <summary>
        /// This is the only key in this class with the DB2VDBG_ prefix that lacks the trailing C,
        /// so it does not belong with the DB2VDBGC_ keys below.
        /// </summary>
        public static ResourceID ConnectionPasswordMissingMessage = new ResourceID("DB2VDBG_CONNECTION_PASSWORD_MISSING");
        public static ResourceID ConnectionTimeoutError = new ResourceID("UNIFIEDDEBUGGER_CONNECTION_TIMED_OUT_ERROR");
        public static ResourceID DaemonManagerNotFound = new ResourceID("DEBUGPROJECT_DAEMON_MANAGER_NOT_FOUND");
        public static ResourceID DebuggerAlreadyRunning = new ResourceID("UNIFIEDDEBUGGER_DEBUGGER_ALREADY_RUNNING");
        /// <summary>
        /// This key and DebuggerProtocolErrorNoToken share a stem, and the second adds _NO_TOKEN.
        /// Both field names say Error where the keys say EXCEPTION.
        /// </summary>
        public static ResourceID DebuggerProtocolError = new ResourceID("UNIFIEDDEBUGGER_DEBUGGER_PROTOCOL_EXCEPTION");
        public static ResourceID DebuggerProtocolErrorNoToken = new ResourceID("UNIFIEDDEBUGGER_DEBUGGER_PROTOCOL_EXCEPTION_NO_TOKEN");
        public static ResourceID DebuggerTaskStatusTitle = new ResourceID("UNIFIEDDEBUGGER_DEBUGGER_TASK_STATUS_TITLE");
        public static ResourceID DebugProjectCaption = new ResourceID("DEBUGPROJECT_CAPTION");
        /// <summary>
        /// Only the key string is defined here; no port number is held in this class.
        /// </summary>
        public static ResourceID DefaultSessionManagerPortMagicValue = new ResourceID("UNIFIEDDEBUGGER_DEFAULT_SESSION_MANAGER_PORT");
        /// <summary>
        /// The field says EnablingExternalDebuggingFailed, but the key has no EXTERNAL part. Like a
        /// few fields further down, this one sits slightly out of alphabetical order, which has no
        /// effect because the initializers are independent.
        /// </summary>
        public static ResourceID EnablingExternalDebuggingFailed = new ResourceID("UNIFIEDDEBUGGER_ENABLING_DEBUGGING_FAILURE");
        public static ResourceID EnableDB2SQLDebuggingCommandCaption = new ResourceID("UNIFIEDDEBUGGER_ENABLE_DB2_SQL_DEBUGGING_CAPTION");
        public static ResourceID EnableIBMDebuggingLabel = new ResourceID("UNIFIEDDEBUGGER_ENABLE_IBM_DEBUGGING_LABEL");
        public static ResourceID EndingSessionManager = new ResourceID("UNIFIEDDEBUGGER_ENDING_SESSION_MANAGER");
        /// <summary>
        /// This field and StepIntoExceptionCaption below are the only two keys with the SP_TB_
        /// prefix.
        /// </summary>
        public static ResourceID ExecuteExceptionCaption = new ResourceID("SP_TB_EXECUTE");
        /// <summary>
        /// Six fields use the DB2VDBGC_ prefix: this one, FailedToStartDaemon, FailedToStopDaemon,
        /// ProtocolError, StartedDaemon and StoppedDaemon.
        /// </summary>
        public static ResourceID FatalException = new ResourceID("DB2VDBGC_FATAL_EXCEPTION");
        public static ResourceID FailedToStartDaemon = new ResourceID("DB2VDBGC_FAILED_TO_START_DAEMON");
        public static ResourceID FailedToStopDaemon = new ResourceID("DB2VDBGC_FAILED_TO_STOP_DAEMON");
        public static ResourceID InvalidSessionManagerPortValue = new ResourceID("UNIFIEDDEBUGGER_INVALID_SESSION_MANAGER_PORT");
        public static ResourceID LookingUpSessionManager = new ResourceID("UNIFIEDDEBUGGER_LOOKING_UP_SESSION_MANAGER");
        public static ResourceID ManagerCommunicationError = new ResourceID("UNIFIEDDEBUGGER_MANAGER_COMMUNICATION_ERROR");
        public static ResourceID NativeDebuggingException = new ResourceID("UNIFIEDDEBUGGER_NATIVE_DEBUGGING_EXCEPTION");
        public static ResourceID NoConnectionAvailable = new ResourceID("UNIFIEDDEBUGGER_NO_CONNECTION_AVAILABLE");
        public static ResourceID OpeningConnectionMessage = new ResourceID("UNIFIEDDEBUGGER_OPENING_CONNECTION");
        public static ResourceID PingingSessionManager = new ResourceID("UNIFIEDDEBUGGER_PINGING_SESSION_MANAGER");
        /// <summary>
        /// ProtocolError (DB2VDBGC_) and DebuggerProtocolError (UNIFIEDDEBUGGER_) are distinct
        /// keys, so choose the one whose resource entry holds the wanted message.
        /// </summary>
        public static ResourceID ProtocolError = new ResourceID("DB2VDBGC_PROTOCOL_ERROR");
        public static ResourceID RemoteDebuggingException = new ResourceID("UNIFIEDDEBUGGER_REMOTE_DEBUGGING_EXCEPTION");
        public static ResourceID RemoveDB2SQLDebuggingCommandCaption = new ResourceID("UNIFIEDDEBUGGER_REMOVE_DB2_SQL_DEBUGGING_CAPTION");
        public static ResourceID RemoveDebuggerProjectCaption = new ResourceID("UNIFIEDDEBUGGER_REMOVE_PROJECT_CAPTION");
        public static ResourceID RemoveFlavorTitle = new ResourceID("UNIFIEDDEBUGGER_REMOVE_FLAVOR_TITLE");
        public static ResourceID RoutineNotFoundError = new ResourceID("UNIFIEDDEBUGGER_ROUTINE_NOT_FOUND_ERROR");
        public static ResourceID RoutineNotSupportedError = new ResourceID("UNIFIEDDEBUGGER_ROUTINE_NOT_SUPPORTED_ERROR");
        public static ResourceID ScriptDebuggingException = new ResourceID("UNIFIEDDEBUGGER_SCRIPT_DEBUGGING_EXCEPTION");
        /// <summary>
        /// This is one of six DEBUGPROJECT_ keys, along with ConnectionNotFound,
        /// DaemonManagerNotFound, DebugProjectCaption, SpecificNameNotSpecified and
        /// TaskCreationFailed.
        /// </summary>
        public static ResourceID SchemaNameNotSpecified = new ResourceID("DEBUGPROJECT_SCHEMA_NAME_NOT_SPECIFIED");
        public static ResourceID SessionManagerAdminTitle = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_ADMIN_TITLE");
        public static ResourceID SessionManagerConnectionLabel = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_CONNECTION_LABEL");
        public static ResourceID SessionManagerConnectionNotSpecified = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_CONNECTION_NOT_SPECIFIED");
        public static ResourceID SessionManagerConnectionNotValid = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_CONNECTION_NOT_SPECIFIED");
        /// <summary>
        /// The InProject variants are separate keys from the plain SessionManagerConnection fields
        /// above. The key for NotValidInProject uses INVALID_CONNECTION wording rather than
        /// CONNECTION_NOT_VALID.
        /// </summary>
        public static ResourceID SessionManagerConnectionNotSpecifiedInProject = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_CONNECTION_NOT_SPECIFIED_IN_PROJECT");
        public static ResourceID SessionManagerConnectionNotValidInProject = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_INVALID_CONNECTION_SPECIFIED_IN_PROJECT");
        public static ResourceID SessionManagerNotSupported = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_NOT_SUPPORTED");
        public static ResourceID SessionManagerPasswordNotAvailable = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_CONNECTION_PASSWORD_NOT_AVAILABLE");
        public static ResourceID SessionManagerPortLabel = new ResourceID("UNIFIEDDEBUGGER_SESSION_MANAGER_PORT_LABEL");
        public static ResourceID ShowDebuggerTaskStatusCaption = new ResourceID("UNIFIEDDEBUGGER_SHOW_DEBUGGER_TASK_STATUS_CAPTION");
        public static ResourceID SpecificNameNotSpecified = new ResourceID("DEBUGPROJECT_SPECIFIC_NAME_NOT_SPECIFIED");
        public static ResourceID SQLServerDebuggingException = new ResourceID("UNIFIEDDEBUGGER_SQL_SERVER_DEBUGGING_EXCEPTION");
        public static ResourceID StartedDaemon = new ResourceID("DB2VDBGC_STARTED_DAEMON");
        public static ResourceID StartingDebugger = new ResourceID("UNIFIEDDEBUGGER_STARTING_DEBUGGER");
        public static ResourceID StartingSessionManager = new ResourceID("UNIFIEDDEBUGGER_STARTING_SESSION_MANAGER");
        public static ResourceID StatusNotRunning = new ResourceID("UNIFIEDDEBUGGER_STATUS_NOT_RUNNING");
        /// <summary>
        /// The key ends in STATUS_RUNNING with no SESSION part, whereas the starting and stopping
        /// status keys around it name the daemon or the session in both the field and the key.
        /// </summary>
        public static ResourceID StatusRunningSession = new ResourceID("UNIFIEDDEBUGGER_STATUS_RUNNING");
        public static ResourceID StatusStartingDaemon = new ResourceID("UNIFIEDDEBUGGER_STATUS_STARTING_DAEMON");
        public static ResourceID StatusStartingSession = new ResourceID("UNIFIEDDEBUGGER_STATUS_STARTING_SESSION");
        public static ResourceID StatusStoppingDaemon = new ResourceID("UNIFIEDDEBUGGER_STATUS_STOPPING_DAEMON");
        public static ResourceID StatusStoppingSession = new ResourceID("UNIFIEDDEBUGGER_STATUS_STOPPING_SESSION");
        public static ResourceID StepIntoExceptionCaption = new ResourceID("SP_TB_STEP_INTO");
        public static ResourceID StoppedDaemon = new ResourceID("DB2VDBGC_STOPPED_DAEMON");
        public static ResourceID StoppingDebugger = new ResourceID("UNIFIEDDEBUGGER_STOPPING_DEBUGGER");
        public static ResourceID TaskExecutionFailed = new ResourceID("UNIFIEDDEBUGGER_TASK_EXECUTION_FAILED");
        /// <summary>
        /// TaskCreationFailed uses the DEBUGPROJECT_ prefix, while TaskExecutionFailed just above
        /// uses UNIFIEDDEBUGGER_, so the two task failure keys sit under different prefixes.
        /// </summary>
        public static ResourceID TaskCreationFailed = new ResourceID("DEBUGPROJECT_TASK_CREATION_FAILED");
        public static ResourceID TaskStatusCancelButtonLabel = new ResourceID("UNIFIEDDEBUGGER_TASK_STATUS_CANCEL_BUTTON_LABEL");
        public static ResourceID TaskStatusCancelled = new ResourceID("UNIFIEDDEBUGGER_TASK_STATUS_CANCELLED");
        public static ResourceID TaskStatusCompleted = new ResourceID("UNIFIEDDEBUGGER_TASK_STATUS_COMPLETED");
        /// <summary>
        /// This key drops the STATUS part that the neighbouring TaskStatus keys carry, ending in
        /// NO_TASK_DESCRIPTION.
        /// </summary>
        public static ResourceID TaskStatusNoTaskDescription = new ResourceID("UNIFIEDDEBUGGER_NO_TASK_DESCRIPTION");
        public static ResourceID TaskStatusPending = new ResourceID("UNIFIEDDEBUGGER_TASK_STATUS_PENDING");
        public static ResourceID TaskStatusRunning = new ResourceID("UNIFIEDDEBUGGER_TASK_STATUS_RUNNING");
        public static ResourceID TaskStatusWindowPaneExceptionMessage = new ResourceID("UNIFIEDDEBUGGER_TASK_STATUS_WINDOW_PANE_EXCEPTION_MESSAGE");
        public static ResourceID UnifiedDebuggerProjectPropertyPageTitle = new ResourceID("UNIFIEDDEBUGGER_UNIFIED_DEBUGGER_PROJECT_PROPERTY_PAGE_TITLE");
        public static ResourceID UserPrivilegeError = new ResourceID("UNIFIEDDEBUGGER_USER_PRIVILEGE_ERROR");
        /// <summary>
        /// The key spells VSHOST where the field says VHost, so search the resources by the key
        /// string.
        /// </summary>
        public static ResourceID VHostDebuggingException = new ResourceID("UNIFIEDDEBUGGER_VSHOST_DEBUGGING_EXCEPTION");
    }
}
