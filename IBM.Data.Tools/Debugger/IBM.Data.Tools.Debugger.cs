/*
 * Holds the debugger's text resource keys and a helper that cleans control characters out of text.
 * ResourceIDs exposes one public static ResourceID per debugger message, caption, label or status
 * text, and its static constructor fills each from a key made of "Debugger." and the field's own
 * name. TextNormalizer.Normalize copies a string into a StringBuilder, walks it once and rewrites
 * characters in place, returning a string of the same length. The two classes share no state, and
 * neither needs any call made before it, since each static constructor runs on first use of its
 * class.
 */
namespace IBM.Data.Tools.Debugger {
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Windows.Forms;
	using IBM.Data.Tools.db2vcmui;
	using IBM.Data.Tools.db2vcmui.DB2HelpNamespace;
	using IBM.Data.Tools.db2vcnui;
	using IBM.Data.Tools.db2vdbdi;
	using IBM.Data.Tools.db2vdbdi.DB2ExternalDebuggerProject;
	using IBM.Data.Tools.db2vdbdi.DB2ProjectDebuggerInterface;
	using IBM.Data.Tools.db2vdbgi;
	using IBM.Data.Tools.db2vmdlx;
	using IBM.Data.Tools.db2voldt;
	using IBM.Data.Tools.db2vutlx;
	using Microsoft.VisualStudio.Shell;
	
	
	/// <summary>Public resource IDs of the debugger.</summary>
	[ComVisible(false)]
	public class ResourceIDs {
		/// <summary>
		/// These fields are public static and not readonly, and they get their values only in the
		/// static constructor at the end of the class. Until that constructor has run, or for any
		/// field it does not assign, the value is null.
		/// </summary>
		public static ResourceID FatalException;
		
		public static ResourceID ProtocolError;
		
		public static ResourceID StartedDaemon;
		
		public static ResourceID FailedToStartDaemon;
		
		public static ResourceID StoppedDaemon;
		
		public static ResourceID FailedToStopDaemon;
		
		public static ResourceID CommandExecutionTimedout;
		
		public static ResourceID NoConnectionAvailable;
		
		public static ResourceID DebuggerAlreadyRunning;
		
		public static ResourceID ConnectionNotFound;
		
		public static ResourceID TaskCreationFailed;
		
		public static ResourceID SchemaNameNotSpecified;
		
		public static ResourceID SpecificNameNotSpecified;
		
		public static ResourceID DaemonManagerNotFound;
		
		public static ResourceID UserPrivilegeError;
		
		public static ResourceID ManagerCommunicationError;
		
		public static ResourceID RoutineNotFoundError;
		
		public static ResourceID RoutineNotSupportedError;
		
		public static ResourceID ConnectionNotFoundError;
		
		public static ResourceID ConnectionTimeoutError;
		
		public static ResourceID ClientNotFoundError;
		
		public static ResourceID ClientAlreadyExistsError;
		
		public static ResourceID DebuggerProtocolError;
		
		public static ResourceID DebuggerProtocolErrorNoToken;
		
		public static ResourceID DebugProjectCaption;
		
		public static ResourceID StepIntoExceptionCaption;
		
		public static ResourceID ExecuteExceptionCaption;
		
		public static ResourceID StatusStartingDaemon;
		
		public static ResourceID StatusStartingSession;
		
		public static ResourceID StatusRunningSession;
		
		public static ResourceID StatusStoppingSession;
		
		public static ResourceID StatusStoppingDaemon;
		
		public static ResourceID StatusNotRunning;
		
		public static ResourceID AddDebuggerProjectCaption;
		
		public static ResourceID RemoveDebuggerProjectCaption;
		
		public static ResourceID SessionManagerAdminTitle;
		
		public static ResourceID DebuggerTaskStatusTitle;
		
		public static ResourceID TaskStatusPending;
		
		public static ResourceID TaskStatusRunning;
		
		public static ResourceID TaskStatusCompleted;
		
		public static ResourceID TaskStatusCancelled;
		
		public static ResourceID LookingUpSessionManager;
		
		public static ResourceID PingingSessionManager;
		
		public static ResourceID StartingSessionManager;
		
		public static ResourceID EndingSessionManager;
		
		public static ResourceID SessionManagerConnectionNotValid;
		
		public static ResourceID SessionManagerConnectionNotSpecified;
		
		public static ResourceID SessionManagerPasswordNotAvailable;
		
		public static ResourceID EnableDB2SQLDebuggingCommandCaption;
		
		public static ResourceID RemoveDB2SQLDebuggingCommandCaption;
		
		public static ResourceID AddFlavorPrompt;
		
		public static ResourceID AddFlavorTitle;
		
		public static ResourceID RemoveFlavorTitle;
		
		public static ResourceID UnifiedDebuggerProjectPropertyPageTitle;
		
		public static ResourceID SessionManagerConnectionLabel;
		
		public static ResourceID SessionManagerPortLabel;
		
		public static ResourceID EnableIBMDebuggingLabel;
		
		public static ResourceID ConnectionPasswordMissingMessage;
		
		public static ResourceID TaskStatusWindowPaneExceptionMessage;
		
		public static ResourceID TaskExecutionFailed;
		
		public static ResourceID OpeningConnectionMessage;
		
		public static ResourceID ConnectionAssociationResetDescription;
		
		public static ResourceID ConnectionAssociationResetLabel;
		
		public static ResourceID StartingDebugger;
		
		public static ResourceID StoppingDebugger;
		
		public static ResourceID TaskStatusCancelButtonLabel;
		
		public static ResourceID TaskStatusNoTaskDescription;
		
		public static ResourceID EnablingExternalDebuggingFailed;
		
		public static ResourceID VHostDebuggingException;
		
		public static ResourceID RemoteDebuggingException;
		
		public static ResourceID NativeDebuggingException;
		
		public static ResourceID ScriptDebuggingException;
		
		public static ResourceID SQLServerDebuggingException;
		
		public static ResourceID ShowDebuggerTaskStatusCaption;
		
		/// <summary>
		/// Like every field here, this holds only the resource key
		/// "Debugger.DefaultSessionManagerPortMagicValue"; the text that key resolves to is not
		/// part of this class.
		/// </summary>
		public static ResourceID DefaultSessionManagerPortMagicValue;
		
		public static ResourceID InvalidSessionManagerPortValue;
		
		public static ResourceID SessionManagerConnectionNotSpecifiedInProject;
		
		public static ResourceID SessionManagerConnectionNotValidInProject;
		
		public static ResourceID SessionManagerNotSupported;
		
		/// <summary>
		/// The runtime runs this once, before the first access to any ResourceIDs member, so
		/// callers never see these fields unset. Each key is the prefix "Debugger." joined to the
		/// field's name, for example ConnectionNotFound gets "Debugger.ConnectionNotFound". A new
		/// field needs its own line here in the same pattern, or it stays null.
		/// </summary>
		static ResourceIDs() {
			FatalException = new ResourceID("Debugger.FatalException");
			ProtocolError = new ResourceID("Debugger.ProtocolError");
			StartedDaemon = new ResourceID("Debugger.StartedDaemon");
			FailedToStartDaemon = new ResourceID("Debugger.FailedToStartDaemon");
			StoppedDaemon = new ResourceID("Debugger.StoppedDaemon");
			FailedToStopDaemon = new ResourceID("Debugger.FailedToStopDaemon");
			CommandExecutionTimedout = new ResourceID("Debugger.CommandExecutionTimedout");
			NoConnectionAvailable = new ResourceID("Debugger.NoConnectionAvailable");
			DebuggerAlreadyRunning = new ResourceID("Debugger.DebuggerAlreadyRunning");
			ConnectionNotFound = new ResourceID("Debugger.ConnectionNotFound");
			TaskCreationFailed = new ResourceID("Debugger.TaskCreationFailed");
			SchemaNameNotSpecified = new ResourceID("Debugger.SchemaNameNotSpecified");
			SpecificNameNotSpecified = new ResourceID("Debugger.SpecificNameNotSpecified");
			DaemonManagerNotFound = new ResourceID("Debugger.DaemonManagerNotFound");
			UserPrivilegeError = new ResourceID("Debugger.UserPrivilegeError");
			ManagerCommunicationError = new ResourceID("Debugger.ManagerCommunicationError");
			RoutineNotFoundError = new ResourceID("Debugger.RoutineNotFoundError");
			RoutineNotSupportedError = new ResourceID("Debugger.RoutineNotSupportedError");
			ConnectionNotFoundError = new ResourceID("Debugger.ConnectionNotFoundError");
			ConnectionTimeoutError = new ResourceID("Debugger.ConnectionTimeoutError");
			ClientNotFoundError = new ResourceID("Debugger.ClientNotFoundError");
			ClientAlreadyExistsError = new ResourceID("Debugger.ClientAlreadyExistsError");
			DebuggerProtocolError = new ResourceID("Debugger.DebuggerProtocolError");
			DebuggerProtocolErrorNoToken = new ResourceID("Debugger.DebuggerProtocolErrorNoToken");
			DebugProjectCaption = new ResourceID("Debugger.DebugProjectCaption");
			StepIntoExceptionCaption = new ResourceID("Debugger.StepIntoExceptionCaption");
			ExecuteExceptionCaption = new ResourceID("Debugger.ExecuteExceptionCaption");
			StatusStartingDaemon = new ResourceID("Debugger.StatusStartingDaemon");
			StatusStartingSession = new ResourceID("Debugger.StatusStartingSession");
			StatusRunningSession = new ResourceID("Debugger.StatusRunningSession");
			StatusStoppingSession = new ResourceID("Debugger.StatusStoppingSession");
			StatusStoppingDaemon = new ResourceID("Debugger.StatusStoppingDaemon");
			StatusNotRunning = new ResourceID("Debugger.StatusNotRunning");
			AddDebuggerProjectCaption = new ResourceID("Debugger.AddDebuggerProjectCaption");
			RemoveDebuggerProjectCaption = new ResourceID("Debugger.RemoveDebuggerProjectCaption");
			SessionManagerAdminTitle = new ResourceID("Debugger.SessionManagerAdminTitle");
			DebuggerTaskStatusTitle = new ResourceID("Debugger.DebuggerTaskStatusTitle");
			TaskStatusPending = new ResourceID("Debugger.TaskStatusPending");
			TaskStatusRunning = new ResourceID("Debugger.TaskStatusRunning");
			TaskStatusCompleted = new ResourceID("Debugger.TaskStatusCompleted");
			TaskStatusCancelled = new ResourceID("Debugger.TaskStatusCancelled");
			LookingUpSessionManager = new ResourceID("Debugger.LookingUpSessionManager");
			PingingSessionManager = new ResourceID("Debugger.PingingSessionManager");
			StartingSessionManager = new ResourceID("Debugger.StartingSessionManager");
			EndingSessionManager = new ResourceID("Debugger.EndingSessionManager");
			SessionManagerConnectionNotValid = new ResourceID("Debugger.SessionManagerConnectionNotValid");
			SessionManagerConnectionNotSpecified = new ResourceID("Debugger.SessionManagerConnectionNotSpecified");
			SessionManagerPasswordNotAvailable = new ResourceID("Debugger.SessionManagerPasswordNotAvailable");
			EnableDB2SQLDebuggingCommandCaption = new ResourceID("Debugger.EnableDB2SQLDebuggingCommandCaption");
			RemoveDB2SQLDebuggingCommandCaption = new ResourceID("Debugger.RemoveDB2SQLDebuggingCommandCaption");
			AddFlavorPrompt = new ResourceID("Debugger.AddFlavorPrompt");
			AddFlavorTitle = new ResourceID("Debugger.AddFlavorTitle");
			RemoveFlavorTitle = new ResourceID("Debugger.RemoveFlavorTitle");
			UnifiedDebuggerProjectPropertyPageTitle = new ResourceID("Debugger.UnifiedDebuggerProjectPropertyPageTitle");
			SessionManagerConnectionLabel = new ResourceID("Debugger.SessionManagerConnectionLabel");
			SessionManagerPortLabel = new ResourceID("Debugger.SessionManagerPortLabel");
			EnableIBMDebuggingLabel = new ResourceID("Debugger.EnableIBMDebuggingLabel");
			ConnectionPasswordMissingMessage = new ResourceID("Debugger.ConnectionPasswordMissingMessage");
			TaskStatusWindowPaneExceptionMessage = new ResourceID("Debugger.TaskStatusWindowPaneExceptionMessage");
			TaskExecutionFailed = new ResourceID("Debugger.TaskExecutionFailed");
			OpeningConnectionMessage = new ResourceID("Debugger.OpeningConnectionMessage");
			ConnectionAssociationResetDescription = new ResourceID("Debugger.ConnectionAssociationResetDescription");
			ConnectionAssociationResetLabel = new ResourceID("Debugger.ConnectionAssociationResetLabel");
			StartingDebugger = new ResourceID("Debugger.StartingDebugger");
			StoppingDebugger = new ResourceID("Debugger.StoppingDebugger");
			TaskStatusCancelButtonLabel = new ResourceID("Debugger.TaskStatusCancelButtonLabel");
			TaskStatusNoTaskDescription = new ResourceID("Debugger.TaskStatusNoTaskDescription");
			EnablingExternalDebuggingFailed = new ResourceID("Debugger.EnablingExternalDebuggingFailed");
			VHostDebuggingException = new ResourceID("Debugger.VHostDebuggingException");
			RemoteDebuggingException = new ResourceID("Debugger.RemoteDebuggingException");
			NativeDebuggingException = new ResourceID("Debugger.NativeDebuggingException");
			ScriptDebuggingException = new ResourceID("Debugger.ScriptDebuggingException");
			SQLServerDebuggingException = new ResourceID("Debugger.SQLServerDebuggingException");
			ShowDebuggerTaskStatusCaption = new ResourceID("Debugger.ShowDebuggerTaskStatusCaption");
			DefaultSessionManagerPortMagicValue = new ResourceID("Debugger.DefaultSessionManagerPortMagicValue");
			InvalidSessionManagerPortValue = new ResourceID("Debugger.InvalidSessionManagerPortValue");
			SessionManagerConnectionNotSpecifiedInProject = new ResourceID("Debugger.SessionManagerConnectionNotSpecifiedInProject");
			SessionManagerConnectionNotValidInProject = new ResourceID("Debugger.SessionManagerConnectionNotValidInProject");
			SessionManagerNotSupported = new ResourceID("Debugger.SessionManagerNotSupported");
		}
	}
	
	/// <summary>
	/// Has only static members, so it is used without an instance. Its one operation maps a string
	/// to a copy in which stray control characters have been replaced.
	/// </summary>
	public class TextNormalizer {
		/// <summary>
		/// Passed to each TraceScope this class creates, so the scope is tagged with the Debugger
		/// trace category.
		/// </summary>
		private const TraceCategory Category = TraceCategory.Debugger;
		
		/// <summary>
		/// Set once in the static constructor and passed as the fourth TraceScope argument; the
		/// first argument in Normalize uses the same literal.
		/// </summary>
		private static string SourceFile;
		
		static TextNormalizer() {
			SourceFile = "IBM.Data.Tools.Debugger.ZExceptions.cs";
		}
		
		public static string Normalize(string A_0) {
			// The scope is created before any work is done, and the same scope object receives a
			// call for each replaced control character and one more before the return.
			TraceScope scope = new TraceScope("IBM.Data.Tools.Debugger.ZExceptions.cs", Category, 6, SourceFile, 0);
			// Editing a StringBuilder copy leaves the caller's string untouched. Because
			// StringBuilder treats a null string as empty, a null or empty A_0 makes the loop run
			// zero times and yields an empty string.
			StringBuilder builder = new StringBuilder(A_0);
			// Each replacement swaps one char for one char, so builder.Length stays fixed and the
			// index stays in range for the whole walk.
			for (int index = 0; index < builder.Length; index++) {
				char current = builder[index];
				// Characters below a space are the C0 control range U+0000 to U+001F; U+0085 lies
				// above it and is handled by the separate branch below.
				if (current < ' ') {
					// Tab, line feed and carriage return are whitespace that should keep its
					// meaning, so only the other C0 controls are rewritten.
					if (current != '\t' && current != '\n' && current != '\r') {
						// The message is built with string.Format from the current index and
						// char.GetNumericValue of the character, and is handed to the scope before
						// that character is overwritten.
						scope.a(false, 0, string.Format("Debugger.ExceptionFormatting---New Char at 0x{0}: {1}", index, char.GetNumericValue(current)));
						// Replacing with a space, rather than removing, keeps the surrounding
						// words apart and keeps every later index in the same place.
						builder[index] = ' ';
					}
				}
				else if (current == '\u0085') {
					// U+0085 is the Unicode next-line character, so turning it into a line feed
					// keeps the break it marks. Only this one character above U+001F is changed.
					builder[index] = '\n';
				}
			}
			// This is reached only when the loop finishes normally; an exception thrown inside the
			// loop would leave the method without this second call on the scope.
			scope.a(0, 0);
			// The result is a new string of the same length as the input, with no characters added
			// or removed.
			return builder.ToString();
		}
	}
}
