/*
 * Retrieves details for all database objects of one type that match a Filter, as one DataSet, and
 * reports the outcome to listeners. It also keeps the name of the connection model it was set up
 * with. The constructors store the type and the filter and can subscribe a requestor. Run and
 * RunSync call DbConnection.getServerObjectDetails with the filter, publish the DataSet, add a
 * TaskRetrievedDetailsFromDatabase message, set completionCode and call NotifyCompleted, then
 * close DbConnection in a finally block. Unlike the other query tasks here, a null DataSet counts
 * as a failure.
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
    public class TaskGetServerObjectsDetails : TaskDbAccess 
    {
        private ObjectType objectType;
        private Filter filter;
        /// <summary>
        /// Name of the connection model, filled by initializeConn or by the ConnName setter; no
        /// other member of the class reads it.
        /// </summary>
        private String connName; 

        /// <summary>
        /// Hides the base method rather than overriding it, so this version runs only when called
        /// through a TaskGetServerObjectsDetails reference; a call through a base-typed reference
        /// skips the ConnName update. The name is recorded before delegating to base. A null
        /// modelConn leaves connName unchanged but is still passed on.
        /// </summary>
        internal new void initializeConn(ModelConn modelConn)
        {
            if (modelConn != null) connName = modelConn.ConnName;
            base.initializeConn(modelConn);
        }

        public String ConnName
        {
            get 
            {
                return (this.connName);
            }
            set 
            {
                this.connName = value;
            }
        }

        public ObjectType ObjectType
        {
            get
            {
                return this.objectType;
            }
        }

        public Filter Filter
        {
            get
            {
                return this.filter;
            }
        }

        /// <summary>
        /// Subscribes taskRequestorBase at once; AddListener ignores a null requestor.
        /// </summary>
        public TaskGetServerObjectsDetails(ObjectType objectType,
          Filter filter, TaskServer taskServer, 
          TaskRequestorBase  taskRequestorBase, TaskManager taskManager, int taskType)
          : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.objectType = objectType;
            this.filter = filter;
            AddListener(taskRequestorBase);
        }

        /// <summary>
        /// Builds the task with no requestor: base gets null and AddListener isn't called, so only
        /// listeners added later are notified.
        /// </summary>
        public TaskGetServerObjectsDetails(ObjectType objectType, Filter filter, TaskServer taskServer, 
            TaskManager taskManager, int taskType)
            : base(taskServer, null, taskManager, taskType)
        {
            this.objectType = objectType;
            this.filter = filter;
        }

        /// <summary>
        /// A listener whose direct base type's full name matches TaskRequestor exactly gets
        /// completion and result-set events. Any other listener gets completion and message events,
        /// and a null listener is ignored.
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
                    // Uses the Filter overload of getServerObjectDetails, not the owner and
                    // unique-name overload.
                    DataSet ds = DbConnection.getServerObjectDetails(objectType, filter);
                    // Only null counts as failure. A DataSet with no tables still ends as SUCCESS
                    // and gets the retrieved message, whereas the other query tasks need at least
                    // one table before they publish.
                    if (ds != null)
                    {
                        this.AddResultSet(ds);
                        this.completionCode = (int)TaskCompletionCode.SUCCESS;
                        this.NotifyCompleted ((int)TaskCompletionCode.SUCCESS);
                        String[] taskArgs = { db2vcxml.XmlObjectUtil.getObjectTypeDisplayName(objectType) };
                        this.AddMessage(CNLS.loadString("TaskRetrievedDetailsFromDatabase", taskArgs));
                    }
                    else
                    {
                        // A null result reports FAIL without adding any message for listeners.
                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        this.NotifyCompleted ((int)TaskCompletionCode.FAIL);
                    }
                   
                }
                catch (IBM.Data.DB2.DB2Exception de)
                {
                    // Adds one message per DB2 error, numbered from 0, in the form index:
                    // GeneralError text: Message: NativeError: Source: SQLState.
                    for (int index=0; index<de.Errors.Count; index++)
                    {
                        this.AddMessage(""+index+": "+
                            CNLS.loadString("GeneralError")+	
                            ": "+de.Errors[index].Message+": "+
                            de.Errors[index].NativeError+": "+
                            de.Errors[index].Source+": "+de.Errors[index].SQLState);
                    }
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted ((int)TaskCompletionCode.FAIL);
                }
                catch (System.Exception e)
                {
                    // Any other exception becomes a single GeneralErrorWindow message built from
                    // e.Message.
                    String[] msgText = { e.Message };
                    this.AddMessage(CNLS.loadString("GeneralErrorWindow", msgText));
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted ((int)TaskCompletionCode.FAIL);
                }
            }
            finally
            {
                // Closes the connection after success and after every failure path.
                if (DbConnection != null) DbConnection.close();
            }
        }

        /// <summary>
        /// Returns a list with the DataSet whenever it is non-null, even if it has no tables. A
        /// null DataSet yields an empty list and FAIL while errorMessage stays null, so
        /// errorMessage alone doesn't show that the call failed.
        /// </summary>
        public override System.Collections.ArrayList RunSync(out String errorMessage)
        {
            ArrayList retCode = new ArrayList();
            errorMessage = null;
            try
            {
                try
                {
                    DataSet ds = DbConnection.getServerObjectDetails(objectType, filter);
                    if (ds != null)
                    {
                        retCode.Add(ds);
                        this.AddResultSet(ds);
                        String[] taskArgs = { db2vcxml.XmlObjectUtil.getObjectTypeDisplayName(objectType) };
                        this.AddMessage(CNLS.loadString("TaskRetrievedDetailsFromDatabase", taskArgs));
                        this.completionCode = (int)TaskCompletionCode.SUCCESS;
                        this.NotifyCompleted ((int)TaskCompletionCode.SUCCESS);
                    }
                    else
                    {
                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        this.NotifyCompleted ((int)TaskCompletionCode.FAIL);
                    }
                }
                catch (IBM.Data.DB2.DB2Exception de)
                {
                    // Starts from an empty string, so a DB2Exception with no errors yields ""
                    // rather than null. Entries are joined with no separator: two errors give "0:
                    // ...SQLState1: ...".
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
                    // Only e.Message is returned; no message is added for listeners.
                    errorMessage = e.Message;
                    this.completionCode = (int)TaskCompletionCode.FAIL;
                    this.NotifyCompleted ((int)TaskCompletionCode.FAIL);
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
