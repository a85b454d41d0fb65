/*
 * Defines the exact key strings under which tool options are stored and read. They cover the
 * debugger, session and trace settings, default owner and schema, procedure build options, and
 * trigger, view and script defaults. Every member is a compile-time string constant.
 */
namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Tools settings constants
	/// </summary>
	public class SettingKeys
	{
		public const string  Debugger = "Debugger";
		public const string  EnableLogging = "EnableLogging";
		public const string  SessionTimeout = "SessionTimeout";
		public const string  MaxVariableLength = "MaxVariableLength";
		public const string  DaemonHost = "DaemonHost";
		public const string  DaemonPort = "DaemonPort";
		public const string  TraceLevel = "TraceLevel";
		public const string  SessionManagerPort = "SessionManagerPort";
		public const string  SessionManagerConnection = "SessionManagerConnection";
		public const string  DefaultOwner = "DefaultOwner";
		public const string  DefaultCurrentSchema = "DefaultCurrentSchema";
		/// <summary>
		/// The stored key ends in a capital ID, unlike the member name. SettingsAs400 and
		/// SettingsLuw likewise store AS400 and LUW in capitals. A lookup written as a literal must
		/// match these values, not the member names.
		/// </summary>
		public const string  CollectionId = "CollectionID";
		public const string  DefaultProcedureScript = "DefaultProcedureScript";
		public const string  DefaultFunctionScript = "DefaultFunctionScript";
		public const string  SettingsAs400 = "SettingsAS400";
		public const string  SettingsLuw = "SettingsLUW";
		public const string  DefaultExternalSecurity = "DefaultExternalSecurity";
		public const string  DefaultStayResident  = "DefaultStayResident";
		public const string  DefaultRuntimeOptions = "DefaultRuntimeOptions";
		public const string  DefaultBuildOwner = "DefaultBuildOwner";
		public const string  DefaultPrecompileOptions = "DefaultPrecompileOptions";
		public const string  DefaultCompileOptions = "DefaultCompileOptions";
		public const string  DefaultPrelinkOptions = "DefaultPrelinkOptions";
		public const string  DefaultLinkOptions = "DefaultLinkOptions";
		public const string  DefaultBindOptions = "DefaultBindOptions";
		public const string  DefaultWhenCondition = "DefaultWhenCondition";
		public const string  DefaultTriggerAction = "DefaultTriggerAction";
		public const string  DefaultViewScript = "DefaultViewScript";
	}
}
