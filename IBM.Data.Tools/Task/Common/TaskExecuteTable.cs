/*
 * Defines three database tasks built on the shared TaskDbAccess plumbing. TaskExecuteTable reads a
 * table, or runs caller-supplied SQL, into a DataSet; TaskExecuteView reuses it for views;
 * TaskUpdateTable writes the edited rows of a DataSet back to the table. Each task is built with
 * schema, object name and connection, may subscribe a requestor's events through AddListener, and
 * is then started with Run, where the outcome reaches listeners only through events, or RunSync,
 * which returns the DataSet in a one-element ArrayList. The worker method posts progress messages,
 * then sets completionCode and calls NotifyCompleted on success and in every catch, so failures
 * never propagate to the caller.
 */
using System;
using System.Linq;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using System.Collections;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Data;

namespace IBM.Data.Tools.Task.Common
{
    /// <summary>Description: select * from schema.table (with maximum row restriction) and return DataSet.
    /// </summary>
    public class TaskExecuteTable : TaskDbAccess
    {
        #region Member variables
        /// <summary>
        /// Row limit read from the user settings in every constructor; only the generated table
        /// query applies it, and caller-supplied SQL is run without it.
        /// </summary>
        private readonly int MaxRows;    // The maximum row restriction
        #endregion Member variables

        #region VSider Extended Members
        /// <summary>
        /// Provider whose GetSQLForMaxRowsSQL supplies the row-limit clause appended to the
        /// generated SELECT; it is the tables folder provider by default, and TaskExecuteView
        /// replaces it after the base constructor has run.
        /// </summary>
        protected VSDbProviderObjectBase VsDbObjectInst;
        protected readonly string SchemaName;
        protected readonly string UniqueName;
        /// <summary>
        /// Optional SQL text; when it is null or empty, executeTable builds its own SELECT on
        /// SchemaName.UniqueName instead. Only the SQL-taking constructor sets it.
        /// </summary>
        protected readonly string sql;
        #endregion VSider Extended Members

        #region Constructors
        /// <summary>
        /// Listener-taking constructor; sql stays null, so the generated table query is used.
        /// </summary>
        internal TaskExecuteTable(
            string schemaName,
            string uniqueName,
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
        {
            this.SchemaName = schemaName;
            this.UniqueName = uniqueName;
            this.VsDbObjectInst = vsConn.TablesFolderProvider;
            // AddListener ignores a null requestor, so passing null here subscribes nothing.
            AddListener(taskRequestorBase);
            // A readonly field can be passed as an out argument only inside a constructor, so
            // every constructor repeats this call to fill MaxRows.
            UserSettingsUtil.getMaxRows(out MaxRows);
        }

        // This constructor is used by TaskMgr to run tasks that have no event listeners
        public TaskExecuteTable(
            string schemaName,
            string uniqueName,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, null, taskManager, vsConn, taskType)
        {
            // No AddListener call here: the base receives a null requestor, and no events are
            // subscribed unless AddListener is called later.
            this.SchemaName = schemaName;
            this.UniqueName = uniqueName;
            this.VsDbObjectInst = vsConn.TablesFolderProvider;
            UserSettingsUtil.getMaxRows(out MaxRows);
        }

        /// <summary>Following constructor is used to run a given SQL.
        /// </summary>
        /// <param name="schemaName">schema to be used in error messages</param>
        /// <param name="uniqueName">unique name to be used in error messages</param>
        /// <param name="sql">SQL to be executed</param>
        /// <param name="taskServer">TaskServer instance</param>
        /// <param name="taskManager">TaskManager instance</param>
        /// <param name="vsConn">connection to be used by the command</param>
        /// <param name="taskType">such as connect database, create database</param>
        public TaskExecuteTable(
            string schemaName,
            string uniqueName,
            string sql,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, null, taskManager, vsConn, taskType)
        {
            this.SchemaName = schemaName;
            this.UniqueName = uniqueName;
            // Non-empty text makes executeTable run it as given, without a row limit; schema and
            // name are then used only in the success message.
            this.sql = sql;
            this.VsDbObjectInst = vsConn.TablesFolderProvider;
            UserSettingsUtil.getMaxRows(out MaxRows);
        }
        #endregion Constructors

        #region Base class override
        /// <summary>add a listener
        /// </summary>
        /// <param name="listener">listener to add</param>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Only the listener's immediate base type name is compared, case-sensitively; a
                // listener that derives from that type through an intermediate class takes the
                // else branch.
                string strChildType = listener.GetType().BaseType.ToString();
                if (String.Compare(strChildType,
                    "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
                {
                    // Listeners whose direct base matches get completion and result-set events but
                    // are not subscribed to MessageEvent.
                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    // Every other listener is subscribed to all three events, including
                    // MessageEvent.
                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                    this.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        /// <summary>Retrieves the table contents or runs the given SQL.
        /// </summary>
        public override void Run()
        {
            string errorMessage = null;
            // The error text and the DataSet are discarded; callers of Run learn the outcome only
            // from the completion event and the messages.
            executeTable(out errorMessage);
        }

        /// <summary>Synchronous way to start a task
        /// </summary>
        /// <param name="errorMessage">error message if returned arraylist is null</param>
        /// <returns>ArrayList of DataSet objects that represents the task result</returns>
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList resultsList = new ArrayList();
            errorMessage = null;
            // The list always holds exactly one element, which is null if the failure came before
            // a DataSet was built; errorMessage then carries the failure text.
            resultsList.Add(executeTable(out errorMessage));
            return resultsList;
        }
        #endregion Base class override

        #region private methods
        /// <summary>Provide an SQL message with default assumption of retrieving a table.
        /// </summary>
        protected virtual void SuccessMessage()
        {
            // Both identifiers go through FormatModelIdentifier and are joined with a dot, the
            // same form used in the generated SELECT. TaskExecuteView overrides this method only
            // to change the message key.
            string[] param = {SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName) };
            AddMessage(CNLS.loadString("EditGrid_RetrieveTableSucceeded", param));
        }
        /// <summary>
        /// Shared worker for Run and RunSync. It builds or takes the SQL, announces it, loads a
        /// DataTable, wraps it in a DataSet and reports SUCCESS; any exception becomes a message
        /// and a FAIL completion instead of reaching the caller.
        /// </summary>
        private DataSet executeTable(out string errorMessage) 
        {
            DataSet returnDS = null;
            errorMessage = null;
            try
            {
                VSCommand cmd = null;
                if (sql == null || sql.Length == 0)
                {
                    // With schema S, name T and MaxRows 500, this yields "Select * from S.T "
                    // followed by whatever clause the provider returns for 500, each identifier
                    // first passed through FormatModelIdentifier.
                    cmd = VsConnInst.CreateCommand("Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "." +
                        SQLIdentifierFormatter.FormatModelIdentifier(UniqueName) + " " + VsDbObjectInst.GetSQLForMaxRowsSQL(MaxRows), CommandType.Text);
                }
                else
                {
                    // Caller SQL goes through the CreateCommand overload that takes no
                    // CommandType, and no row limit is added.
                    cmd = VsConnInst.CreateCommand(sql);
                }
                // The command text is posted before execution, so it appears in the messages even
                // when execution fails.
                AddMessage(CNLS.loadString("ExecutingSQL") + cmd.DbCommandInst.CommandText);
                DataTable returnDT = cmd.GetDataTable();
                // A DataTable can belong to only one DataSet, and Tables.Add throws for a table
                // already owned elsewhere, so an owned table is returned through its existing set.
                if (returnDT.DataSet == null)
                {
                    returnDS = new DataSet();
                    returnDS.Tables.Add(returnDT);
                }
                else
                {
                    // The owning set may hold other tables besides this one; the caller receives
                    // all of them.
                    returnDS = returnDT.DataSet;
                }
                // The success message is posted before completion is signalled.
                SuccessMessage();
                // In every path completionCode is set to the same value that is then passed to
                // NotifyCompleted.
                completionCode = (int)TaskCompletionCode.SUCCESS;
                NotifyCompleted((int)TaskCompletionCode.SUCCESS); 
            }
            // DB errors
            catch (DbException dbException)
            {
                errorMessage = "";
                // Format: localized GeneralError, then Message, ErrorCode and Source, each
                // separated by ": ".
                errorMessage += CNLS.loadString("GeneralError") + ": " + dbException.Message + ": "
                    + dbException.ErrorCode + ": " + dbException.Source;
                AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            catch (VSCommandException commandException)
            {
                // For a VSCommandException from a DbException, pull out more information such as error code
                // since it's rare to have a VSProvider-specific have an error code that we can interpret.
                bool isDbException = false;
                errorMessage = "";
                // A VSCommandException that wraps a provider error is unpacked so the database
                // details reach the message.
                if (commandException.InnerException != null)
                {
                    DbException innerDbException = commandException.InnerException as DbException;
                    if (innerDbException != null)
                    {
                        // For the wrapped error the order is Message, Source, ErrorCode.
                        errorMessage += CNLS.loadString("GeneralError") + ": " + innerDbException.Message + ": "
                            + innerDbException.Source + ": " + innerDbException.ErrorCode;
                        isDbException = true;
                    }
                    // When the inner exception is not a DbException, the connection's provider is
                    // asked to recognise it; IsDbException must assign its out argument, so
                    // errorMessage is replaced by whatever text it produces.
                    if (!isDbException && VsConnInst.VsProviderInst.IsDbException(commandException.InnerException,
                        out errorMessage))
                    {
                        isDbException = true;
                    }
                }
                // If neither check recognised the cause, the command's own message is wrapped in
                // GeneralErrorWindow and appended to the current errorMessage. That is an empty
                // string when there is no inner exception, or the text IsDbException left
                // otherwise.
                if (!isDbException)
                {
                    string[] param = { commandException.Message };
                    errorMessage = errorMessage + CNLS.loadString("GeneralErrorWindow",
                        param);
                }
                AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            catch (Exception e)
            {
                // RunSync callers receive the raw exception text, while the posted message wraps
                // it in GeneralErrorWindow.
                errorMessage = e.Message;
                string[] param = { errorMessage };
                AddMessage(
                    CNLS.loadString("GeneralErrorWindow",
                        param));
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            // Null unless the try block got as far as assigning the DataSet.
            return returnDS;
        }
        #endregion private methods
    } // end of class

    /// <summary>
    /// Writes the pending changes in the first table of a DataSet back to SchemaName.UniqueName
    /// through a provider-built data adapter. It follows the same constructor, listener and
    /// error-reporting pattern as TaskExecuteTable, without a row limit.
    /// </summary>
    public class TaskUpdateTable : TaskDbAccess
    {

        #region VSider Extended Members
        protected VSDbProviderObjectBase VsDbObjectInst;
        protected readonly string SchemaName;
        protected readonly string UniqueName;
        /// <summary>
        /// Edited DataSet supplied by the caller; only Tables[0] is sent to the database, but
        /// AcceptChanges is later applied to the whole set.
        /// </summary>
        protected readonly DataSet dsToUpdate;
        /// <summary>
        /// Optional SELECT that replaces the generated one as the adapter's base command.
        /// </summary>
        protected readonly string sql;
        #endregion VSider Extended Members

        #region Constructors
        internal TaskUpdateTable(
            string schemaName,
            string uniqueName,
            DataSet dsToUpdate,
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
        {
            this.SchemaName = schemaName;
            this.UniqueName = uniqueName;
            this.dsToUpdate = dsToUpdate;
            this.VsDbObjectInst = vsConn.TablesFolderProvider;
            // Only this constructor subscribes the requestor; the public overloads pass null to
            // the base and subscribe nothing.
            AddListener(taskRequestorBase);
        }

        // This constructor is used by TaskMgr to run tasks that have no event listeners
        public TaskUpdateTable(
            string schemaName,
            string uniqueName,
            DataSet dsToUpdate,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, null, taskManager, vsConn, taskType)
        {
            this.SchemaName = schemaName;
            this.UniqueName = uniqueName;
            this.dsToUpdate = dsToUpdate;
            this.VsDbObjectInst = vsConn.TablesFolderProvider;
        }

        /// <summary>Following constructor is used to run a given SQL.
        /// </summary>
        /// <param name="schemaName">schema to be used in error messages</param>
        /// <param name="uniqueName">unique name to be used in error messages</param>
        /// <param name="dsToUpdate">DataSet holding the changed rows</param>
        /// <param name="sql">SQL to be executed</param>
        /// <param name="taskServer">TaskServer instance</param>
        /// <param name="taskManager">TaskManager instance</param>
        /// <param name="vsConn">connection to be used by the command</param>
        /// <param name="taskType">such as connect database, create database</param>
        public TaskUpdateTable(
            string schemaName,
            string uniqueName,
            DataSet dsToUpdate,
            string sql,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(taskServer, null, taskManager, vsConn, taskType)
        {
            this.SchemaName = schemaName;
            this.UniqueName = uniqueName;
            this.dsToUpdate = dsToUpdate;
            // A non-empty value becomes the command handed to the adapter in place of the
            // generated SELECT.
            this.sql = sql;
            this.VsDbObjectInst = vsConn.TablesFolderProvider;
        }
        #endregion Constructors

        #region Base class override
        /// <summary>add a listener
        /// </summary>
        /// <param name="listener">listener to add</param>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Same rule as in TaskExecuteTable: listeners whose immediate base type matches
                // get no MessageEvent subscription.
                string strChildType = listener.GetType().BaseType.ToString();
                if (String.Compare(strChildType,
                    "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
                {
                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                    this.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        /// <summary>Writes the changed rows back to the table.
        /// </summary>
        public override void Run()
        {
            string errorMessage = null;
            // The returned DataSet and error text are dropped; Run callers rely on the events.
            updateTable(out errorMessage);
        }

        /// <summary>Synchronous way to start a task
        /// </summary>
        /// <param name="errorMessage">error message if returned arraylist is null</param>
        /// <returns>ArrayList of DataSet objects that represents the task result</returns>
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList resultsList = new ArrayList();
            errorMessage = null;
            // The single element is the caller's own dsToUpdate on success, and null if the
            // failure came before that assignment.
            resultsList.Add(updateTable(out errorMessage));
            return resultsList;
        }
        #endregion Base class override

        #region private methods
        /// <summary>Provide an SQL message with default assumption of updating a table.
        /// </summary>
        protected virtual void SuccessMessage()
        {
            // Formats the table name the same way as the read task, under the update message key.
            string[] param = { SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName) };
            AddMessage(CNLS.loadString("EditGrid_UpdateTableSucceeded", param));
        }
        private DataSet updateTable(out string errorMessage)
        {
            DataSet returnDS = null;
            errorMessage = null;
            try
            {
                VSCommand cmd = null;
                if (sql == null || sql.Length == 0)
                {
                    // Unlike the read task, no row-limit clause is appended; this SELECT is the
                    // base command for the adapter built below.
                    cmd = VsConnInst.CreateCommand("Select * from "                         + SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "."                         + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName));
                }
                else
                {
                    cmd = VsConnInst.CreateCommand(sql);
                }
                // The posted text is the SELECT, not the statements the adapter will run.
                AddMessage(CNLS.loadString("EditGrid_UpdatingTable") + cmd.DbCommandInst.CommandText);
                // The provider wraps the SELECT in a DbDataAdapter; the Update call below is the
                // step that writes to the database.
                DbDataAdapter da = VsConnInst.VsProviderInst.CreateDASetAllCommands(cmd).DbDataAdapterInst;
                // A null dsToUpdate or a set with no tables throws here, and the generic catch
                // reports FAIL.
                DataTable dt = dsToUpdate.Tables[0];
                // Make sure we use GetChanges() to get a proper update for only changed and inserted rows.
                DataTable changes = dt.GetChanges();
                // GetChanges returns null when no row was added, modified or deleted, so an
                // unedited table skips Update and is still reported as a success.
                if (changes != null)
                {
                    // Update runs on the copy returned by GetChanges, so the rows in dt keep their
                    // Added, Modified or Deleted state until AcceptChanges below.
                    da.Update(changes);
                }
                returnDS = dsToUpdate;
                // This is reached only after Update succeeds; it marks every row in every table of
                // the set Unchanged. On failure it is skipped, so the edits stay pending for
                // another attempt.
                returnDS.AcceptChanges();
                SuccessMessage();
                completionCode = (int)TaskCompletionCode.SUCCESS;
                NotifyCompleted((int)TaskCompletionCode.SUCCESS); 
            }
            // DB errors
            catch (DbException dbException)
            {
                errorMessage = "";
                errorMessage += CNLS.loadString("GeneralError") + ": " + dbException.Message + ": "
                    + dbException.ErrorCode + ": " + dbException.Source;
                AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            catch (VSCommandException commandException)
            {
                errorMessage = "";
                bool isDbException = false;
                // Only a direct DbException inner cause is unpacked here; the provider's
                // IsDbException is not consulted.
                if (commandException.InnerException != null)
                {
                    DbException innerDbException = commandException.InnerException as DbException;
                    if (innerDbException != null)
                    {
                        errorMessage += CNLS.loadString("GeneralError") + ": " + innerDbException.Message + ": "
                            + innerDbException.Source + ": " + innerDbException.ErrorCode;
                        isDbException = true;
                    }
                }
                if (!isDbException)
                {
                    string[] param = { commandException.Message };
                    // This assigns rather than appends, so errorMessage becomes just the wrapped
                    // command message.
                    errorMessage = CNLS.loadString("GeneralErrorWindow",
                        param);
                }
                AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            catch (Exception e)
            {
                // As in the read task, RunSync gets the raw text while the posted message is
                // wrapped.
                errorMessage = e.Message;
                string[] param = { errorMessage };
                AddMessage(
                    CNLS.loadString("GeneralErrorWindow",
                        param));
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            // The same DataSet instance passed in, now with accepted changes, or null on failure.
            return returnDS;
        }
        #endregion private methods
    } // end of class

    /// <summary>
    /// Reads a view instead of a table. All querying comes from TaskExecuteTable; only the provider
    /// for the row-limit clause and the success message differ.
    /// </summary>
    public class TaskExecuteView : TaskExecuteTable
    {
        internal TaskExecuteView(
            string schemaName,
            string uniqueName,
            TaskServer taskServer,
            TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(schemaName, uniqueName, taskServer, taskRequestorBase, taskManager, vsConn, taskType)
        {
            // Replaces the tables provider set by the base constructor, so the generated query
            // takes its row-limit clause from the views folder provider.
            this.VsDbObjectInst = vsConn.ViewsFolderProvider;
        }

        // This consturctor is used by TaskMgr to run a task with no listeners associated
        public TaskExecuteView(string schemaName, string uniqueName,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(schemaName, uniqueName, taskServer, (TaskRequestorBase)null, taskManager, vsConn, taskType)
        {
            // The base call passes a typed null to reach the listener-taking constructor;
            // AddListener ignores null, so no events are subscribed.
            this.VsDbObjectInst = vsConn.ViewsFolderProvider;
        }
        
        public TaskExecuteView(string schemaName, string uniqueName,
            string sql,
            TaskServer taskServer,
            TaskManager taskManager,
            VSConnection vsConn,
            int taskType)
            : base(schemaName, uniqueName,sql, taskServer, taskManager, vsConn, taskType)
        {
            this.VsDbObjectInst = vsConn.ViewsFolderProvider;
        }

        /// <summary>
        /// Same identifier text as the base method; only the message key differs.
        /// </summary>
        protected override void SuccessMessage()
        {
            string[] param = { SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName) };
            AddMessage(CNLS.loadString("EditGrid_RetrieveViewSucceeded", param));
        }
    }

} // end of namespace
