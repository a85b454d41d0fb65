/*
 * Installs an assembly file into the database through DbConnection.installAssembly and records the
 * outcome in public fields. The constructor stores the source file, target directory and assembly
 * name, generates a new GUID for the install, and subscribes the requestor. RunSync() opens the
 * connection, runs the install and commits, and it rolls back on a DB2 error. The caller reads the
 * outcome from m_assemblyExternalName, m_resultToken and m_resultCode, filled by installAssembly's
 * out values or by the failure handlers. The returned list is always empty.
 */
using System;
using System.Collections;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;


namespace IBM.Data.Tools.db2vdbtk
{
    public class TaskInstallAssembly : TaskDbAccess
    {
        /// <summary>
        /// m_sourceFile through m_assemblyGuid are the inputs for installAssembly. The last three
        /// fields are filled by its out parameters or by the failure paths of RunSync().
        /// </summary>
        public String m_sourceFile;
        public String m_targetDir;
        public String m_assemblyName;
        public String m_assemblyGuid;
        public String m_assemblyExternalName;
        public String m_resultToken;
        public int m_resultCode;

        public TaskInstallAssembly(String bSourceFile, String bTargetDir, String bAssemblyName,
            TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType)

            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.m_sourceFile = bSourceFile;
            this.m_targetDir = bTargetDir;
            this.m_assemblyName = bAssemblyName;

            // A fresh GUID is made for each task instance; ToString() gives the hyphenated
            // 36-character form that is passed to installAssembly.
            Guid guID = Guid.NewGuid(); // Guid = 16 bytes, written as 32 hex digits
            this.m_assemblyGuid = guID.ToString(); 

            AddListener(taskRequestorBase);
        }

        /// <summary>
        /// Compares Type objects directly, so a listener matches only when TaskRequestor is its
        /// direct base type. Unlike the other tasks here, a listener that doesn't match gets all
        /// three events: completion, result set and message.
        /// </summary>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                Type taskRequestorType = listener.GetType().BaseType;
                if (taskRequestorType == typeof(TaskRequestor))
                {
                    this.TaskCompletedEvent +=
                      new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent +=
                      new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    this.TaskCompletedEvent +=
                      new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                this.ResultSetEvent +=
                    new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                    this.MessageEvent +=
                      new db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded);
                }

            }
        }

        public override void Run()
        {
        }

        /// <summary>
        /// Opens the connection itself before installing. If open or installAssembly throws, the
        /// commit is skipped and control goes to the matching handler below.
        /// </summary>
        public override System.Collections.ArrayList RunSync()
        {
            ArrayList retCode = new ArrayList();

            try
            {
                try
                {
                    DbConnection.open();
                    DbConnection.installAssembly(
                        this.m_sourceFile, this.m_targetDir, 
                        this.m_assemblyName, this.m_assemblyGuid,
                        out this.m_assemblyExternalName, out this.m_resultToken, out this.m_resultCode);

                    // A failing commit is passed on to the handlers below, so the task reports
                    // Error when the install is not committed.
                    try { this.commitRollback(DbCommitRollback.Commit); }
                    catch (System.Exception) { throw; };

                    this.completionCode = (int)TaskCompletionCode.SUCCESS;
                    this.NotifyCompleted((int)TaskCompletionCode.SUCCESS);
                }
                catch (IBM.Data.DB2.DB2Exception de)
                {
                    // -100 marks a DB2Exception, including one raised by the commit, and -101
                    // below marks any other exception. On success, m_resultCode keeps the value
                    // returned by installAssembly.
                    m_resultCode = -100;
                    String returnMessage = "";
                    for (int index = 0; index < de.Errors.Count; index++)
                    {
                        // Each DB2 error becomes one message and is also appended, with no
                        // separator, to the text later stored in m_resultToken.
                        String dbErrorEntry = "" + index + ": " +
                            CNLS.loadString("GeneralError") +
                            ": " + de.Errors[index].Message + ": " +
                            de.Errors[index].NativeError + ": " +
                            de.Errors[index].Source + ": " + de.Errors[index].SQLState;
                        this.AddMessage(dbErrorEntry);
                        returnMessage = returnMessage + dbErrorEntry;
                    }
                    this.m_resultToken = returnMessage;

                    // Rollback errors are swallowed, so the FAIL notification is still sent after
                    // a failed install.
                    try { this.commitRollback(DbCommitRollback.Rollback); }
                    catch (System.Exception) { };

                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted((int)TaskCompletionCode.FAIL);
                }
                catch (System.Exception e)
                {
                    // Uses e.ToString(), which includes the exception type and stack trace,
                    // wrapped first in GeneralExceptionNoCode and then in GeneralErrorWindow. This
                    // branch does not roll back.
                    String[] exceptArgs = { e.ToString() };
                    String exceptMessage = CNLS.loadString("GeneralExceptionNoCode", exceptArgs);
                    String[] taskArgs = { exceptMessage };
                    String modelInstallMessage = CNLS.loadString("GeneralErrorWindow", taskArgs);
                    this.AddMessage(modelInstallMessage);
                    this.m_resultCode = -101;
                    this.m_resultToken = modelInstallMessage;
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted((int)TaskCompletionCode.FAIL);
                }
            }
            finally
            {
                // Closes the connection after success and after every failure path.
                if (DbConnection != null) DbConnection.close();
            }
            return retCode;
        }

        public override System.Collections.ArrayList RunSync(out String errorMessage)
        {
            ArrayList retCode = new ArrayList();
            errorMessage = null;
            return retCode;
        }
    }
}
