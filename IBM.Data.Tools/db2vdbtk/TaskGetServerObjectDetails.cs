/*
 * Fetches the details of one database object, picked by object type, owner and unique name, as a
 * DataSet and reports the outcome to listeners. The constructor stores the three keys and, when a
 * requestor is given, subscribes it through AddListener. Run or RunSync then makes one call to
 * DbConnection.getServerObjectDetails. Run delivers results only through AddResultSet, AddMessage
 * and NotifyCompleted, while RunSync also returns the DataSet and an error string. Both set
 * completionCode before notifying, and both close DbConnection in a finally block whether the
 * query succeeded or not.
 */
using System;
using System.Data;
using System.Collections;

using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
    public class TaskGetServerObjectDetails : TaskDbAccess
    {
        /// <summary>
        /// Object type, owner and unique name are fixed at construction and passed unchanged to
        /// getServerObjectDetails; the class offers no setters for them.
        /// </summary>
        private ObjectType objectType;
        private String owner;
        private String uniqueName;

        public ObjectType ObjectType
        {
            get
            {
                return this.objectType;
            }
        }

        public String Owner
        {
            get
            {
                return this.owner;
            }
        }

        public String UniqueName
        {
            get
            {
                return this.uniqueName;
            }
        }

        /// <summary>
        /// Subscribes taskRequestorBase at once, so it receives the completion event of a later Run
        /// or RunSync; a null requestor is ignored by AddListener.
        /// </summary>
        public TaskGetServerObjectDetails(ObjectType objectType,
          String owner, String uniqueName, TaskServer taskServer, 
          TaskRequestorBase  taskRequestorBase, TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            AddListener(taskRequestorBase);
        }

        /// <summary>
        /// Builds the task with no requestor: base gets null and AddListener isn't called, so only
        /// listeners added later through AddListener are notified.
        /// </summary>
        public TaskGetServerObjectDetails(ObjectType objectType,
           String owner, String uniqueName, TaskServer taskServer, TaskManager taskManager, int taskType)
            : base(taskServer, null, taskManager, taskType)
        {
            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;           
        }

        /// <summary>
        /// Wires events by the listener's direct base type, compared by full name with case taken
        /// into account. A listener whose base class is exactly TaskRequestor gets completion and
        /// result-set events, and any other listener gets completion and message events. A class
        /// two levels below TaskRequestor falls into the second branch, and adding the same
        /// listener twice subscribes it twice.
        /// </summary>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                String clsName = listener.GetType().BaseType.ToString();
                if (String.Compare(clsName, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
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
                    this.MessageEvent +=
                      new db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        public override void Run()
        {
            try
            {
                try
                {
                    DataSet ds = DbConnection.getServerObjectDetails(objectType, owner, uniqueName);
                    // A null DataSet or one with no tables still ends as SUCCESS; the task just
                    // publishes no result set.
                    if (ds != null && ds.Tables.Count != 0)
                    {
                        this.AddResultSet(ds);
                    }

                    // completionCode is set before NotifyCompleted, so it already holds the
                    // outcome when the completion event fires.
                    this.completionCode = (int)TaskCompletionCode.SUCCESS;
                    this.NotifyCompleted((int)TaskCompletionCode.SUCCESS);
                }
                catch (IBM.Data.DB2.DB2Exception de)
                {
                    // Adds one message per DB2 error in the form index: GeneralError text:
                    // Message: NativeError: Source: SQLState. An exception carrying two errors
                    // yields two messages, starting with 0: and 1:.
                    for (int index=0; index<de.Errors.Count; index++)
                    {
                        this.AddMessage(""+index+": "+
                            CNLS.loadString("GeneralError")+	
                            ": "+de.Errors[index].Message+": "+
                            de.Errors[index].NativeError+": "+
                            de.Errors[index].Source+": "+de.Errors[index].SQLState);
                    }
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted((int)TaskCompletionCode.FAIL);
                }
                catch (System.Exception e)
                {
                    // Any other exception becomes a single GeneralErrorWindow message built from
                    // e.Message.
                    String[] msgText = { e.Message };
                    this.AddMessage(CNLS.loadString("GeneralErrorWindow", msgText));
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted((int)TaskCompletionCode.FAIL);
                }
            }
            finally
            {
                // Runs after success and after every failure path, so the connection is closed
                // once the task has run.
                if (DbConnection != null) DbConnection.close();
            }
        }

        /// <summary>
        /// Returns a list holding the DataSet only when it is non-null and has at least one table,
        /// and an empty list otherwise. errorMessage stays null on success, and listeners still get
        /// the result set and the completion event.
        /// </summary>
        public override System.Collections.ArrayList RunSync(out String errorMessage)
        {
            ArrayList retCode = new ArrayList();
            errorMessage = null;
            try
            {
                try
                {
                    DataSet ds = DbConnection.getServerObjectDetails(objectType, owner, uniqueName);
                    if (ds != null && ds.Tables.Count != 0)
                    {
                        retCode.Add(ds);
                        this.AddResultSet(ds);
                    }

                    this.completionCode = (int)TaskCompletionCode.SUCCESS;
                    this.NotifyCompleted ((int)TaskCompletionCode.SUCCESS);
                }
                catch (IBM.Data.DB2.DB2Exception de)
                {
                    // Starts from an empty string, so a DB2Exception with no errors leaves
                    // errorMessage as "" rather than null. Entries are joined with no separator:
                    // two errors give "0: ...SQLState1: ...".
                    errorMessage = "";
                    for (int index=0; index<de.Errors.Count; index++)
                    {
                        errorMessage = errorMessage + index + ": " +
                            CNLS.loadString("GeneralError") + 
                            ": " + de.Errors[index].Message + ": " +
                            de.Errors[index].NativeError + ": " +
                            de.Errors[index].Source + ": " + de.Errors[index].SQLState;
                    }
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted ((int)TaskCompletionCode.FAIL);
                }
                catch (System.Exception e)
                {
                    errorMessage = e.Message;
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted((int)TaskCompletionCode.FAIL);
                }
            }
            finally
            {
                if (DbConnection != null) DbConnection.close();
            }
            return retCode;
        }
    }
}
