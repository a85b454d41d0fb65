/*
 * Checks whether a database connection can be debugged and whether the server has a fixed set of
 * debugger stored procedures, then lets the user create or script the missing ones.
 * CheckDebugSupport is the entry point: it tests a connection feature flag, probes each entry of
 * the procedures table with one prepared scalar query, and shows the ones that return null in a
 * list dialog. The user's choice either runs one combined script synchronously through the task
 * service, opening it in the script designer only on error, or opens the script in the designer
 * straight away. Every message box and dialog is parented to the debugger package's owner window.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Debugger.IDE
{
    #region struct

    /// <summary>
    /// Holds one required server object: a schema and name that identify it in the catalog probe,
    /// and the script text that creates it.
    /// </summary>
    internal struct StoredProcedure
    {
        public String Name;

        public String Schema;
        /// <summary>
        /// This text is emitted unchanged by ProduceScript for each missing entry.
        /// </summary>
        public string Definition;

        public StoredProcedure(string schema, string name, string definition)
        {
            this.Name = name;
            this.Schema = schema;
            this.Definition = definition;
        }

        public override string ToString()
        {
            return Schema + "::" + Name;
        }
    }

    #endregion


    /// <summary>
    /// Implements the debug-support check for one server level; the fixed Guid gives the class a
    /// stable COM identity.
    /// </summary>
    [Guid("f9df2ec1-2e0f-46c8-9f04-f633ab14bce0")]
    public class CheckDebugSupportForLUWv8 : Utilities.Common.ICheckDebugSupport
    {
        /// <summary>
        /// The constructor takes schema first, so each entry stores the procedure name in Schema
        /// and the parenthesized parameter list in Name; ToString therefore yields text such as
        /// "DEBUG_ATTACH::(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),INTEGER)".
        /// </summary>
        private StoredProcedure[] procedures = new StoredProcedure[] 
        {
           new StoredProcedure("DEBUG_ATTACH", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),INTEGER)",Scripts.DEBUG_ATTACH),
          new StoredProcedure("DEBUG_INIT_SESSION", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),INTEGER,INTEGER,VARCHAR(64))",Scripts.DEBUG_INIT_SESSION),
           new StoredProcedure("DEBUG_LAUNCH", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),VARCHAR(128),INTEGER)",Scripts.DEBUG_LAUNCH),
           new StoredProcedure("DEBUG_SET_BREAKPOINTS", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),INTEGER,INTEGER,INTEGER,INTEGER,INTEGER,INTEGER,VARCHAR(64),INTEGER)",Scripts.DEBUG_SET_BREAKPOINTS),
           new StoredProcedure("DEBUG_PERSIST", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),VARCHAR(128),VARCHAR(2048),VARCHAR(128),INTEGER,INTEGER)",Scripts.DEBUG_PERSIST),
           new StoredProcedure("DEBUG_ARRAY_BREAK", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),INTEGER,INTEGER,INTEGER,INTEGER)",Scripts.DEBUG_ARRAY_BREAK),
           new StoredProcedure("DEBUG_ARRAY_RETREIVE", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),INTEGER,INTEGER,INTEGER,INTEGER)" ,Scripts.DEBUG_ARRAY_RETREIVE),
           new StoredProcedure("DEBUG_CLEANUP_DATA", "(INTEGER,INTEGER,VARCHAR(64),INTEGER,VARCHAR(64),INTEGER,INTEGER,INTEGER)",Scripts.DEBUG_CLEANUP_DATA)
         } ;

        /// <summary>
        /// If the feature test fails, only a message is shown and the catalog is never queried;
        /// with no missing entries no dialog appears.
        /// </summary>
        public void CheckDebugSupport(VSConnection connection)
        {
            if (MinorLevelIsSupported(connection))
            {
                List<StoredProcedure> missingStoredProcedures = new List<StoredProcedure> ();

                CheckForMissingStoredProcedures(connection, ref missingStoredProcedures);

                if (missingStoredProcedures.Count > 0)
                {
                    using (ObjectListForm checkStoredProcedures = new ObjectListForm(missingStoredProcedures))
                    {
                        // Closing the dialog with Cancel does nothing; otherwise the form's own
                        // result field picks the action, and any choice other than the first two
                        // also does nothing.
                        DialogResult result = checkStoredProcedures.ShowDialog(DebuggerPackage.s_Instance.GetDialogOwnerHwnd());

                        if (result != DialogResult.Cancel)
                        {
                            switch (checkStoredProcedures.result)
                            {
                                case ObjectListForm.UserChoice.FirstChoice:
                                    CreateMissingProcedures(connection, missingStoredProcedures);

                                    break;

                                case ObjectListForm.UserChoice.SecondChoice:
                                    GenerateScript(connection, missingStoredProcedures);

                                    break;
                            }
                        }
                    }
                }
            }
            else
                TellUserMinorLevelIsNotSupported();
        }

        /// <summary>
        /// Opens the script for the user to edit or run instead of executing it.
        /// </summary>
        private void GenerateScript(VSConnection connection, List<StoredProcedure> missingStoredProcedures)
        {
            if (missingStoredProcedures != null)
            {
                String script = ProduceScript(missingStoredProcedures);

                if (script != null)
                {
                    AddLeadingCommentsToScript(ref script);
                    OpenScriptDesignerWithScript(connection, script);
                }

            }
        }

        private void OpenScriptDesignerWithScript(VSConnection connection, string script)
        {
            // If the service is not available, nothing is opened and no message is shown.
            IConnectionNotifier scriptDesigner = DebuggerPackage.s_Instance.TryGetService<IConnectionNotifier>() ;

            if (scriptDesigner != null)
                scriptDesigner.NotifyConnection(connection, script);
        }

        private void InformUserProcedureCreationFailed(String errorMessage)
        {
            MessageBox.Show(DebuggerPackage.s_Instance.GetDialogOwnerHwnd(),
                            CNLS.loadString("kUnableToExecuteScript"),
                            CNLS.loadString("kProvidersTitle"));
        }

        /// <summary>
        /// Runs the whole combined script as one synchronous task on the connection's data
        /// connection, so a failure reports one error for all procedures.
        /// </summary>
        private void CreateMissingProcedures(VSConnection connection, List<StoredProcedure> missingStoredProcedures)
        {
            if (missingStoredProcedures != null)
            {
                String script = ProduceScript(missingStoredProcedures);

                if (script != null)
                {
                    var taskManager = VSServiceProvider.TaskManagerInst;
                    var taskServiceDataAccess = new TaskServerDataAccess();
                    var taskExecuteScript = taskServiceDataAccess.createTaskExecuteScript(script, "", taskManager, connection.DataConn);

                    string errorMessage;

                    // A null errorMessage after the run means success, and nothing further is
                    // shown.
                    taskExecuteScript.RunSync(out errorMessage);

                    if (errorMessage != null)
                    {
                        // An error has occured. Warn the user and open the script.
                        InformUserProcedureCreationFailed(errorMessage);

                        // The header is added only to the copy shown in the designer, so the
                        // executed script never carries it.
                        AddLeadingCommentsToScript(ref script);

                        OpenScriptDesignerWithScript(connection, script);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the localized header text, then a newline, in front of the script; the string is
        /// replaced through the ref argument.
        /// </summary>
        private void AddLeadingCommentsToScript(ref string script)
        {
            String comments = (CNLS.loadString("kMessageGenerateMissingProcedures"));

            StringBuilder sb = new StringBuilder();

            sb.Append(comments).Append(Environment.NewLine).Append(script);

            script = sb.ToString();
        }


        /// <summary>
        /// Probes the catalog once per table entry, reusing a single prepared command whose two
        /// parameters change on each pass.
        /// </summary>
        private void CheckForMissingStoredProcedures(VSConnection connection, ref List<StoredProcedure> missingStoredProcedures)
        {
            String command = "VALUES (SYSPROC.DEBUG_ATTACH(?, ?)) ";

            VSCommand vsCommand = connection.CreateCommand(command);
            DbCommand dbCommand = vsCommand.DbCommandInst;
            DbParameter parameter1 = dbCommand.CreateParameter();
            DbParameter parameter2 = dbCommand.CreateParameter();

            dbCommand.Parameters.Add(parameter1);
            dbCommand.Parameters.Add(parameter2);

            // make sure the connection is open
            if ((connection.DbConnectionInst.State & ConnectionState.Open) == 0)
            {
                // The command is prepared and run on this connection, so it has to be open first;
                // an already open connection is left as is.
                connection.DbConnectionInst.Open();
            }

            dbCommand.Prepare();

            // Clearing first makes the list reflect only this probe, even if the caller passed a
            // list with entries.
            missingStoredProcedures.Clear();

            foreach (StoredProcedure storedProcedure in procedures)
            {
                // Because of the table's argument order, the first parameter gets the parameter
                // list (for example "(INTEGER,INTEGER,...)") and the second gets the procedure
                // name (for example "DEBUG_ATTACH").
                parameter1.Value = storedProcedure.Name;

                parameter2.Value = storedProcedure.Schema;

                // A null scalar result is the only case counted as missing; every other result,
                // whatever its value, counts as present.
                object result = dbCommand.ExecuteScalar();
                // If the value is null, the procedure isn't in the catalogs
                if (result == null)
                {
                    missingStoredProcedures.Add(storedProcedure);
                }
            }
            dbCommand.Dispose();
        }

        private void TellUserMinorLevelIsNotSupported()
        {
            MessageBox.Show(DebuggerPackage.s_Instance.GetDialogOwnerHwnd(), 
                            CNLS.loadString("kMinorLevelNotSupported"), 
                            CNLS.loadString("kProvidersTitle"));
        }

        /// <summary>
        /// A null connection counts as unsupported, which makes CheckDebugSupport show the
        /// not-supported message.
        /// </summary>
        private bool MinorLevelIsSupported(VSConnection connection)
        {
            if (connection != null)
                return connection.ListOfFeatures.IsFeatureSupported(ProviderFeature.RuntimeClient);
            else
                return false;
        }

        /// <summary>
        /// Builds one script by appending, for each entry in order, its Definition, a newline, the
        /// fixed block text and another newline; two missing entries give two such sections, and an
        /// empty list gives an empty string.
        /// </summary>
        private string ProduceScript(List<StoredProcedure> missingStoredProcedures)
        {
            String format = "\n\r/*\n\rif object does not exist, create\n\r*/" +
                 "\n\t if TotallyMissing = '1' then " +
                 "\n\t\t create procedure {0}.{1} {2} " +
                 "\n\t\t ......... \n\n";

            StringBuilder sb = new StringBuilder("");

            foreach (StoredProcedure storedProcedure in missingStoredProcedures)
            {
                sb.Append(storedProcedure.Definition).Append(Environment.NewLine).Append(format).Append(Environment.NewLine);
            }

            return sb.ToString();
        }


    }
}
