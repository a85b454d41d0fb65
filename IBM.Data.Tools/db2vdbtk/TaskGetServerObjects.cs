/*
 * Lists the database objects of one type that match a Filter, returns them as a DataSet and
 * reports progress to listeners. The constructors store the type and the filter, and the longer
 * one also records the type, name and schema of an invoking object; AddListener then subscribes
 * the requestor. Run and RunSync make one DbConnection.getServerObjects call and publish the
 * DataSet through AddResultSet. For most object types they add a retrieved message, then set
 * completionCode and call NotifyCompleted. RunSync also returns the DataSet and an error string,
 * and both close DbConnection in a finally block.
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
    public class TaskGetServerObjects : TaskDbAccess
    {
        /// <summary>
        /// filter and objectType are the only values passed to getServerObjects.
        /// </summary>
        private Filter filter;
        private ObjectType objectType;
        /// <summary>
        /// Set only by the longer constructor. With the shorter one, the name and schema stay null
        /// and invocationObjType keeps the enum's default value. Run and RunSync never read these
        /// three fields; only the properties expose them.
        /// </summary>
        private ObjectType invocationObjType;
        private String invocationObjName = null;
        private String invocationObjSchema = null;


        public ObjectType ObjectType
        {
            get
            {
                return this.objectType;
            }
        }

        public ObjectType InvocationObjType
        {
            get
            {
                return this.invocationObjType;
            }
        }

        public String InvocationObjName
        {
            get
            {
                return this.invocationObjName;
            }
        }

        public String InvocationObjSchema
        {
            get
            {
                return this.invocationObjSchema;
            }
        }

        /// <summary>
        /// Builds a plain listing task with no invoking object, and subscribes the requestor at
        /// once.
        /// </summary>
        public TaskGetServerObjects(ObjectType objectType, Filter filter, 
          TaskServer taskServer, TaskRequestorBase  taskRequestorBase, TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.objectType = objectType;
            this.filter = filter;
            AddListener(taskRequestorBase);
        }

        /// <summary>
        /// Works like the shorter constructor but also records the invoking object's type, name and
        /// schema for readers of the properties.
        /// </summary>
        public TaskGetServerObjects(ObjectType objectType, 
            ObjectType invocationObjType, String invocationObjName, String invocationObjSchema, 
            Filter filter, 
          TaskServer taskServer, TaskRequestorBase  taskRequestorBase, TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.objectType = objectType;
            this.filter = filter;
            this.invocationObjType = invocationObjType;
            this.invocationObjName = invocationObjName;
            this.invocationObjSchema = invocationObjSchema;
            
            AddListener(taskRequestorBase);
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
                    DataSet ds = DbConnection.getServerObjects(objectType, filter);
                    // A null DataSet or one with no tables still ends as SUCCESS, with no result
                    // set and no retrieved message.
                    if (ds != null && ds.Tables.Count != 0)
                    {
                        this.AddResultSet(ds);
                        // SCHEMA and TABLESPACE listings add no TaskRetrievedFromDatabase message.
                        // For every other type, the message carries the type's display name from
                        // XmlObjectUtil.
                        if (objectType != ObjectType.SCHEMA && objectType != ObjectType.TABLESPACE)
                        {
                            String[] taskArgs = { db2vcxml.XmlObjectUtil.getObjectTypeDisplayName(objectType) };
                            this.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", taskArgs));
                        }
                    }                    

                    // completionCode is set before NotifyCompleted, so it already holds the
                    // outcome when the completion event fires.
                    this.completionCode = (int)TaskCompletionCode.SUCCESS;
                    this.NotifyCompleted ((int)TaskCompletionCode.SUCCESS);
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
        /// Returns a list holding the DataSet only when it is non-null and has at least one table,
        /// otherwise an empty list. Listeners still get the result set, the retrieved message and
        /// the completion event, and errorMessage stays null on success.
        /// </summary>
        public override System.Collections.ArrayList RunSync(out String errorMessage)
        {
            ArrayList retCode = new ArrayList();
            errorMessage = null;
            try
            {
                try
                {
                    DataSet ds = DbConnection.getServerObjects(objectType, filter);
                    if (ds != null && ds.Tables.Count != 0)
                    {
                        // The DataSet goes both into the returned list and to AddResultSet for
                        // listeners.
                        retCode.Add(ds);
                        this.AddResultSet(ds);
                        if (objectType != ObjectType.SCHEMA && objectType != ObjectType.TABLESPACE)
                        {
                            String[] taskArgs = { db2vcxml.XmlObjectUtil.getObjectTypeDisplayName(objectType) };
                            this.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", taskArgs));
                        }
                    }

                    this.completionCode = (int)TaskCompletionCode.SUCCESS;
                    this.NotifyCompleted ((int)TaskCompletionCode.SUCCESS);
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
                    // Only e.Message is returned. Unlike Run, no message is added, and the text
                    // isn't wrapped in GeneralErrorWindow.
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
