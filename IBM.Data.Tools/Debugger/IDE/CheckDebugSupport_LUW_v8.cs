using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.DB2;
using System.Windows.Forms;
using System.Security.Authentication.ExtendedProtection;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using System.Data.Common;
using EnvDTE;
using System.Text;

namespace IBM.Data.Tools.Debugger.IDE
{
	/// <summary>
	/// enabling/disabling debugging also involves creation of routines for LUW versions V8 and higher
	/// </summary>
	internal struct StoredProcedure
	{
		public string CatalogName;
		public string CatalogSchema;
		public string CreateStatement;
		public StoredProcedure(string schema, string name, string statement)
		{
			this.CatalogName = name;
			this.CatalogSchema = schema;
			this.CreateStatement = statement;
		}
		public override string ToString()
		{
			return CatalogSchema + "." + CatalogName;
		}
	}

	/// <summary>
	/// back-end for CheckDebugSupport of LUW version v8 or higher. Different backend is used for LUW version v8.2 =< x < v9.5
	/// </summary>
	[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	[Guid("1670f05f-bb73-44a2-9c6f-23e14574efb6")]
	public class CheckDebugSupportForLUWv8 : ICheckDebugSupport
	{
		/// <summary>
		/// The main method that CheckDebuggerPrerequisites() delegates its work to.
		/// </summary>
		/// <param name="connection">not-null reference to the connection we want to check debugging prerequisites for</param>
		public void CheckDebugSupport(VSConnection connection)
		{
			// Without the required feature level the user is told so and no catalog query is run.
			if (!MinorLevelIsSupported(connection))
			{
				// if connection is NOT LUW 8.x or not FP13+
				// then we show message box
				TellUserMinorLevelIsNotSupported();
				return;
			}

			List<StoredProcedure> missingStoredProcedures = new List<StoredProcedure>();
			CheckForMissingStoredProcedures(connection, ref missingStoredProcedures);

			if (missingStoredProcedures.Count > 0)
			{
				// build and show window where three different options will be presented to user
				// - cancel opration
				// - generate script to be run
				// - runs script by its own
				DebuggerStoredProceduresNotFoundForm form = new DebuggerStoredProceduresNotFoundForm(missingStoredProcedures);
				DialogResult dr = form.ShowDialog(DebuggerPackage.s_Instance.GetDialogOwnerHwnd());
				// Closing the form (DialogResult.Cancel) skips every action, whatever selection it
				// holds; the form is disposed in either case.
				if(dr!= DialogResult.Cancel)
				{
					switch (form.selection)
					{
						case DebuggerStoredProceduresNotFoundForm.Selection.Cancel:
							break;
						case DebuggerStoredProceduresNotFoundForm.Selection.CreateProcedures:
							{
								CreateMissingProcedures(connection, missingStoredProcedures);
							}
							break;
						case DebuggerStoredProceduresNotFoundForm.Selection.GenerateScript:
							{
								GenerateScript(connection, missingStoredProcedures);
							}
							break;
						default:
							break;
					}
				}
				form.Dispose();
			}
		}

		/// <summary>
		/// this method is invoked when we want to produce a script to be later run by the user
		/// </summary>
		/// <param name="connection">not-null reference to the connection to be used in the script designer</param>
		/// <param name="missingStoredProcedures">not-null collection of information gathered by CheckForMissingStoredProcedures()</param>
		private void GenerateScript(VSConnection connection, List<StoredProcedure> missingStoredProcedures)
		{
			if (missingStoredProcedures != null)
			{
				string script = ProduceScript(missingStoredProcedures);
				if (script != null)
				{
					// show script designer only if any text was produced
					AddLeadingCommentsToScript(ref script);
					OpenScriptDesignerWithScript(connection, script);
				}
			}
		}
		/// <summary>
		/// opens script designer with given script
		/// </summary>
		/// <param name="connection">not-null reference to the connection to be used in the script designer</param>
		/// <param name="script">text that will be to be shown in the script designer</param>
		private void OpenScriptDesignerWithScript(VSConnection connection, string script)
		{
			IScriptDesignerLauncher launcher = DebuggerPackage.s_Instance.TryGetService<IScriptDesignerLauncher>();
			if (launcher != null)
			{
				launcher.LaunchScriptDesigner(connection, script);
			}
		}
		/// <summary>
		/// whenever debug procedure creation fails, we shall inform about that to the user. Additionally he will be presented with the previously produced script that he could correct and re-run manualy
		/// </summary>
		/// <param name="errorMessage">message in which the reason of failure is explained</param>
		private void InformUserProcedureCreationFailed(string errorMessage)
		{
			MessageBox.Show(DebuggerPackage.s_Instance.GetDialogOwnerHwnd(), CNLS.loadString("UNIFIEDDEBUGGER_PROCEDURE_CREATION_FAILED"), CNLS.loadString("UNIFIEDDEBUGGER_DIALOG_CAPTION"));
		}
		/// <summary>
		/// common method to produce script and then run it silently
		/// </summary>
		/// <param name="connection">not-null reference to the connection that will be used for executing statements in the status</param>
		/// <param name="missingStoredProcedures">not-null reference to the collection of statements to be executed</param>
		private void CreateMissingProcedures(VSConnection connection, List<StoredProcedure> missingStoredProcedures)
		{
			if (missingStoredProcedures != null)
			{
				string script = ProduceScript(missingStoredProcedures);
				if (script != null)
				{
					// Runs the script synchronously with no results dialog; a non-null error
					// message is the only sign of failure, and the user then gets the same
					// annotated script to fix and run by hand.
					TaskManager tm = VSServiceProvider.TaskManagerInst;
					TaskServerDataAccess tsda = new TaskServerDataAccess();
					TaskExecuteScript task = tsda.createTaskExecuteScript(script, "", tm, connection.DataConn);
					string errorMessage;
					// don't display dialog with exection results, but warning if anything goes wrong
					task.RunSync(out errorMessage);
					if (errorMessage != null)
					{
						InformUserProcedureCreationFailed(errorMessage);
						AddLeadingCommentsToScript(ref script);
						OpenScriptDesignerWithScript(connection, script);
					}
				}
			}
		}
		/// <summary>
		/// common routine to add in front of the whole script the instructions for the user
		/// </summary>
		/// <param name="script">the script that will be prefixed by the informational text</param>
		private void AddLeadingCommentsToScript(ref string script)
		{
			string terminator;
			// The terminator is looked up but not used here; only the localized instructions are
			// put in front of the script.
			if (!UserSettingsUtil.getStatementSeparator(out terminator))
			{
				terminator = "@";
			}
			string text = CNLS.loadString("UNIFIEDDEBUGGER_SCRIPT_COMMENTS");
			StringBuilder sb = new StringBuilder();
			sb.Append(text).Append(Environment.NewLine).Append(script);
			script = sb.ToString();
		}

		/// <summary>
		/// query the database for the stored procedures we require for debugger, compare them with what is expected the outcome will be a list of missing procedures
		/// </summary>
		/// <param name="connection">connection to use for the queries</param>
		/// <param name="missingStoredProcedures">list to put the result of the check gets into it</param>
		private void CheckForMissingStoredProcedures(VSConnection connection, ref List<StoredProcedure> missingStoredProcedures)
		{
			// RTRIM on both catalog columns keeps trailing blanks from stopping the exact match
			// against the names in the procedures list.
			const string command_text_procedure_exists = "SELECT 'X' FROM SYSCAT.PROCEDURES WHERE RTRIM(PROCNAME)=? AND RTRIM(PROCSCHEMA)=?";
			DbCommand command = connection.CreateCommand(command_text_procedure_exists).DbCommandInst;
			try
			{
				DbParameter param_name = command.CreateParameter();
				DbParameter param_schema = command.CreateParameter();
				command.Parameters.Add(param_name);
				command.Parameters.Add(param_schema);
				// The test is on the Open bit, so a connection whose state has Open set is left as it
				// is and any other state is opened.
				if ((connection.DbConnectionInst.State & System.Data.ConnectionState.Open) == 0)
				{
					connection.DbConnectionInst.Open();
				}
				// One prepared statement is reused for every procedure; only the two parameter values
				// change between runs.
				command.Prepare();
				// The list is cleared first, so after the call it holds exactly the procedures missing
				// right now, in the order of the procedures array.
				missingStoredProcedures.Clear();
				foreach (StoredProcedure sp in procedures)
				{
					param_name.Value = sp.CatalogName;
					param_schema.Value = sp.CatalogSchema;
					object o = command.ExecuteScalar();
					// ExecuteScalar gives null when no row matches, and that is the mark of a missing
					// procedure.
					if (o == null)
					{
						// empty collection results with NULL returned
						missingStoredProcedures.Add(sp);
					}
				}
			}
			finally
			{
				command.Dispose();
			}
		}
		/// <summary>
		/// common method for informing the user if his platform minor version is FP13+ and therefore should work..well.
		/// </summary>
		private void TellUserMinorLevelIsNotSupported()
		{
			MessageBox.Show(DebuggerPackage.s_Instance.GetDialogOwnerHwnd(), CNLS.loadString("UNIFIEDDEBUGGER_NOT_SUPPORTED_LUW_VERSION"), CNLS.loadString("UNIFIEDDEBUGGER_DIALOG_CAPTION"));
		}
		/// <summary>
		/// tells whether connection's DBMS and minor version is supported by debugger
		/// </summary>
		/// <param name="connection">connection to check</param>
		/// <returns>value true if minor version is FP13+</returns>
		private bool MinorLevelIsSupported(VSConnection connection)
		{
			return ((connection != null) && connection.ListOfFeatures.IsFeatureSupported(ProviderFeature.Unified_Debugger));
		}
		/// <summary>
		/// produce SQL script from a list of procedures to be updated/created
		/// </summary>
		/// <param name="missingStoredProcedures">collection of SQL statements harvested from queries to the database</param>
		/// <returns>complete script to be run in the database</returns>
		private string ProduceScript(List<StoredProcedure> missingStoredProcedures)
		{
			string terminator;
			// Falls back to "@" when no separator is set, because the CREATE statements hold no
			// terminator of their own.
			if (!UserSettingsUtil.getStatementSeparator(out terminator))
			{
				terminator = "@";
			}
			StringBuilder sb = new StringBuilder("");
			foreach (StoredProcedure sp in missingStoredProcedures)
			{
				// Each statement is followed by the terminator on a line of its own, e.g. "CREATE
				// ...\n@\n". An empty list yields "", not null.
				sb.Append(sp.CreateStatement).Append(Environment.NewLine).Append(terminator).Append(Environment.NewLine);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every routine the debugger calls on the server; the check and the generated script both
		/// walk it in this order.
		/// </summary>
		private StoredProcedure[] procedures = new StoredProcedure[]
{
 new StoredProcedure("DB2DEBUG","PSMD_SET_DEBUGINFO","CREATE PROCEDURE DB2DEBUG.PSMD_SET_DEBUGINFO (IN  DebugInfo VARCHAR(255), OUT RESULT INT) EXTERNAL NAME 'db2psmdr!sdbg_SetDebugInfo' SPECIFIC PSMD_SetDebugInfo NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
,new StoredProcedure("DB2DEBUG","DBG_INITIALIZECLIENT","CREATE PROCEDURE DB2DEBUG.DBG_INITIALIZECLIENT ( IN    HOST  VARCHAR(128), IN    PORT  INT, IN    XMLREQUEST BLOB(32K), OUT   XMLREPLY BLOB(32K)) EXTERNAL NAME 'db2psmdr!dbgr_InitializeClient' SPECIFIC DBG_INITIALIZECLI NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
,new StoredProcedure("DB2DEBUG","DBG_TERMINATECLIENT","CREATE PROCEDURE DB2DEBUG.DBG_TERMINATECLIENT ( IN    HOST  VARCHAR(128), IN    PORT  INT, IN    XMLREQUEST BLOB(32K), OUT   XMLREPLY BLOB(32K)) EXTERNAL NAME 'db2psmdr!dbgr_TerminateClient' SPECIFIC DBG_TERMINATECLI NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
,new StoredProcedure("DB2DEBUG","DBG_SENDCLIENTREQUESTS","CREATE PROCEDURE DB2DEBUG.DBG_SENDCLIENTREQUESTS ( IN    HOST  VARCHAR(128), IN    PORT  INT, IN    XMLREQUEST BLOB(32K), OUT   XMLREPLY BLOB(32K)) EXTERNAL NAME 'db2psmdr!dbgr_SendClientRequests' SPECIFIC DBG_SENDCLIREQUEST NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
,new StoredProcedure("DB2DEBUG","DBG_SENDCLIENTCOMMANDS","CREATE PROCEDURE DB2DEBUG.DBG_SENDCLIENTCOMMANDS ( IN    HOST  VARCHAR(128), IN    PORT  INT, IN    XMLREQUEST BLOB(32K), IN    XMLDATA BLOB(32K), IN    BINDATA BLOB(32K), OUT   XMLREPLY BLOB(32K)) EXTERNAL NAME 'db2psmdr!dbgr_SendClientCommands' SPECIFIC DBG_SENDCLICOMMAND NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
,new StoredProcedure("DB2DEBUG","DBG_RECVCLIENTREPORTS","CREATE PROCEDURE DB2DEBUG.DBG_RECVCLIENTREPORTS ( IN    HOST  VARCHAR(128), IN    PORT  INT, IN    XMLREQUEST BLOB(32K), OUT   XMLREPLY BLOB(32K), OUT   XMLDATA BLOB(32K), OUT   BINDATA BLOB(32K)) EXTERNAL NAME 'db2psmdr!dbgr_RecvClientReports' SPECIFIC DBG_RECVCLIREPORTS NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
,new StoredProcedure("DB2DEBUG","DBG_PINGSESSIONMANAGER","CREATE PROCEDURE DB2DEBUG.DBG_PINGSESSIONMANAGER ( IN    HOST  VARCHAR(128), IN    PORT  INT, OUT   XMLREPLY BLOB(32K)) EXTERNAL NAME 'db2psmdr!dbgr_PingSessionManager' SPECIFIC DB2_PINGSESSIONMGR NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
,new StoredProcedure("DB2DEBUG","DBG_ENDSESSIONMANAGER","CREATE PROCEDURE DB2DEBUG.DBG_ENDSESSIONMANAGER ( IN    HOST  VARCHAR(128), IN    PORT  INT, OUT   XMLREPLY BLOB(32K)) EXTERNAL NAME 'db2psmdr!dbgr_EndSessionManager' SPECIFIC DBG_ENDSESSIONMGR NOT FENCED NOT DETERMINISTIC LANGUAGE C PARAMETER STYLE GENERAL CALLED ON NULL INPUT ")
};
	}

}
