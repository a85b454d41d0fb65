/*
 * Discovers DB2 servers or, for one named server, its databases, depending on retObjectType, and
 * converts the resulting list into a DataSet through DiscoveryUtil. The raw lists are also kept in
 * the public servers and databases fields, so callers can read them after the task runs. Run
 * publishes the DataSet through the result-set event and decides success from the list it got,
 * while RunSync also returns the DataSet in a list and raises the completion notification. DB2 and
 * other exceptions become messages or errorMessage text instead of propagating.
 */
using System;
using System.Data;
using System.Collections;

using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vdbtk
{
    /// <summary>
    /// Fetches the source of one routine through the task's DbConnection and hands the resulting
    /// DataSet to listeners; RunSync also returns it. Both run methods raise the completion
    /// notification with SUCCESS or FAIL. In an outer finally, both close the connection whether
    /// the lookup succeeded or threw. Failures are reported as messages in Run and as errorMessage
    /// text in RunSync.
    /// </summary>
    public class TaskGetRoutineSource : TaskDbAccess
    {
        private ObjectType objectType;
        private String owner;
        private String uniqueName;        
        /// <summary>
        /// Display name; the shorter constructor uses uniqueName in its place.
        /// </summary>
        private String friendlyName;
        public ObjectType ObjectType { get { return objectType; } }
        public String FriendlyName { get { return friendlyName; } }
        public String Owner { get { return owner; } }
        public String UniqueName { get { return uniqueName; } }
        
        public TaskGetRoutineSource(ObjectType objectType, String owner, String uniqueName, string friendlyName, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager,
                                int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {

            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            this.friendlyName = friendlyName;

            AddListener(taskRequestorBase);
        }

        public TaskGetRoutineSource(ObjectType objectType, String owner, String uniqueName, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager,
                                       int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {

            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            this.friendlyName = uniqueName;
            AddListener(taskRequestorBase);
        }
        
        /// <summary>
        /// The immediate base type's full name decides the events: exactly TaskRequestor gets
        /// completion and result-set events, any other listener also gets MessageEvent, and null is
        /// ignored.
        /// </summary>
        public override void AddListener(TaskListener listener)
        {

            if (listener != null)
            {
                string requestorType = listener.GetType().BaseType.ToString();
                if (0 == String.Compare(requestorType, "IBM.Data.Tools.db2vtask.TaskRequestor", false))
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
        
        public override void Run()
        {            
            try
            {
                System.Data.DataSet result;
                try
                {                    
                    // Run passes the result to AddResultSet as returned, while RunSync adds it
                    // only when it is not null.
                    result = DbConnection.getRoutineSource(objectType, owner, uniqueName);
                    AddResultSet(result);
                    completionCode = (int)TaskCompletionCode.SUCCESS;
                    NotifyCompleted((int)TaskCompletionCode.SUCCESS);

                }
                catch (IBM.Data.DB2.DB2Exception db2Ex)
                {
                    for (int i = 0; i < db2Ex.Errors.Count; i++)
                    {
                        // One message per DB2 error, numbered from 0, with general-error text,
                        // message, native code, source and SQLSTATE.
                        AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + db2Ex.Errors[i].Message + ": " + db2Ex.Errors[i].NativeError + ": " + db2Ex.Errors[i].Source + ": " + db2Ex.Errors[i].SQLState);
                    }
                    completionCode = (int)TaskCompletionCode.FAIL;
                    NotifyCompleted((int)TaskCompletionCode.FAIL);
                }
                catch (Exception e)
                {
                    String[] errorMsgArgs = new String[1] { e.Message };
                    AddMessage(CNLS.loadString("GeneralErrorWindow", errorMsgArgs));                    
                    completionCode = (int)TaskCompletionCode.FAIL;
                    NotifyCompleted((int)TaskCompletionCode.FAIL);
                }
            }
            finally
            {
                // Runs after either catch as well, so the connection is closed on success and on
                // failure. If DbConnection is null, the lookup above throws and is reported
                // through the general catch, and the close is skipped here.
                if (DbConnection != null)
                    DbConnection.close();
            }
        }

        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList datasets = new ArrayList();
            errorMessage = null;            
            try
            {
                try
                {                    
                    System.Data.DataSet result = DbConnection.getRoutineSource(objectType, owner, uniqueName);
                    if (result != null)
                    {
                        datasets.Add(result);
                        AddResultSet(result);
                    }
                    completionCode = (int)TaskCompletionCode.SUCCESS;
                    NotifyCompleted((int)TaskCompletionCode.SUCCESS);
                }
                catch (IBM.Data.DB2.DB2Exception db2Ex)
                {
                    // Built up from empty; the entries are concatenated with no separator.
                    errorMessage = "";
                    for (int i = 0; i < db2Ex.Errors.Count; i++)
                    {
                        errorMessage = errorMessage + i + ": " + CNLS.loadString("GeneralError") + ": " + db2Ex.Errors[i].Message + ": " + db2Ex.Errors[i].NativeError + ": " + db2Ex.Errors[i].Source + ": " + db2Ex.Errors[i].SQLState;
                    }
                    completionCode = (int)TaskCompletionCode.FAIL;
                    NotifyCompleted((int)TaskCompletionCode.FAIL);

                }
                catch (Exception exc)
                {            
                    errorMessage = exc.Message;
                    // Only this general-exception path rolls back before failing; a DB2Exception
                    // goes straight to FAIL without a rollback.
                    commitRollback(DbCommitRollback.Rollback);
                    completionCode = (int)TaskCompletionCode.FAIL;
                    NotifyCompleted((int)TaskCompletionCode.FAIL);

                }
            }
            finally
            {
                // Closes the connection after every synchronous run, including failed ones, before
                // the list is returned.
                if (DbConnection != null)
                    DbConnection.close();
            }
            return datasets;
            
        }
    
    }

}
