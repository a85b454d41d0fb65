/*
 * Runs a query for one object type against a named instance and node, using the connection
 * supplied by the DbAccessTask base, and delivers the resulting data set. CollectResults sends the
 * data set and status to listeners. TakeMessages also returns the data set in a list and passes
 * error text out through errorMsg. Both release the connection in a finally block, so it is
 * released after every run, whether the query succeeds or throws.
 */
using System;
using System.Collections;
using System.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Db2Vdbax;
using IBM.Data.Tools.DebugTasks;

namespace IBM.Data.Tools.Tasks
{
    public class QueryTask : DbAccessTask
    {
        private ObjectType objectType;
        private string instanceName;
        private string nodeName;
        private string objectName;

        public ObjectType GetObjectType()
        {
            return this.objectType;
        }

        public string GetObjectName()
        {
            return this.objectName;
        }

        /// <summary>
        /// Returns the instance name, and GetChannel returns the node name. Both hide base members
        /// of the same names with new, so results depend on the static type used.
        /// </summary>
        public new string GetState()
        {
            return this.instanceName;
        }

        public new string GetChannel()
        {
            return this.nodeName;
        }

        public QueryTask(ObjectType oT, string sInstance, string sNode, string sObject, SessionFactory tM, NullListener tN, EventBroker tG, int iT)
            : base(tM, tN, tG, iT)
        {
            this.objectType = oT;
            this.instanceName = sInstance;
            this.nodeName = sNode;
            this.objectName = sObject;

            //add dataChangeEventListeners
            this.OnAttached((DebugListener)tN);
        }

        /// <summary>
        /// With no object name given, the node name is stored as the object name too.
        /// </summary>
        public QueryTask(ObjectType oT, string sInstance, string sNode, SessionFactory tM, NullListener tN, EventBroker tG, int iT)
            : base(tM, tN, tG, iT)
        {
            this.objectType = oT;
            this.instanceName = sInstance;
            this.nodeName = sNode;
            this.objectName = sNode;

            //add dataChangeEventListeners
            this.OnAttached((DebugListener)tN);
        }

        /// <summary>
        /// Adds int and data set handlers for any non-null listener, and string handlers only when
        /// its direct base type's full name is not TaskRequestor.
        /// </summary>
        public override void OnAttached(DebugListener value)
        {
            if (value != null)
            {
                string sBaseType = value.GetType().BaseType.ToString();
                this.SetIntCallback((DebugSession.IntHandler)Delegate.Combine(this.GetIntCallback(), new DebugSession.IntHandler(value.OnIntEvent)));
                this.SetDataSetCallback((DebugSession.DataSetHandler)Delegate.Combine(this.GetDataSetCallback(), new DebugSession.DataSetHandler(value.OnDataSetEvent)));
                if (string.Compare(sBaseType, "IBM.Data.Tools.DebugTasks.TaskRequestor", false) != 0)
                {
                    this.SetStringCallback((DebugSession.StringHandler)Delegate.Combine(this.GetStringCallback(), new DebugSession.StringHandler(value.OnStringEvent)));
                }
            }
        }

        public override void CollectResults()
        {
            try
            {
                try
                {
                    // The query is chosen by the object type, instance name and node name. If this
                    // throws, nothing is sent as data and the catch blocks set status 2.
                    DataSet dsResult = this.GetConnection().ExecuteQuery(this.objectType, this.instanceName, this.nodeName);
                    this.AddDataSet(dsResult);
                    base.state = 1; //status 1 indicates successful
                    this.ReportCode(1);
                }
                catch (DB2Exception e)
                {
                    for (int i = 0; i < e.Errors.Count; i++)
                    {
                        // Each provider error is sent to listeners as its own numbered line.
                        this.AddCommandText(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                    }
                    base.state = 2; //error
                    this.ReportCode(2);
                }
                catch (Exception e)
                {
                    string[] vsA = { e.Message };
                    this.AddCommandText(CNLS.loadString("GeneralErrorWindow", vsA));
                    base.state = 2; //error
                    this.ReportCode(2);
                }
            }
            finally
            {
                // Runs on every path, after the catch blocks have reported. The null check skips
                // release when GetConnection returns null.
                if (this.GetConnection() != null) this.GetConnection().Release();
            }
        }
        
        /// <summary>
        /// Runs the same query as CollectResults. A null result is neither returned nor sent to
        /// listeners, yet still counts as success.
        /// </summary>
        public override ArrayList TakeMessages(out string errorMsg)
        {
            ArrayList alDsResult = new ArrayList();
            errorMsg = null;
            try
            {
                try
                {
                    DataSet dsResult = this.GetConnection().ExecuteQuery(this.objectType, this.instanceName, this.nodeName);
                    if (dsResult != null)
                    {
                        alDsResult.Add(dsResult);
                        this.AddDataSet(dsResult);
                    }
                    base.state = 1; //status 1 indicates successful
                    this.ReportCode(1);
                }
                catch (DB2Exception e)
                {
                    errorMsg = "";
                    for (int i = 0; i < e.Errors.Count; i++)
                    {
                        // Entries are concatenated with no separator and returned only through
                        // errorMsg.
                        errorMsg = errorMsg + i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState;
                    }
                    base.state = 2; //error
                    this.ReportCode(2);
                }
                catch (Exception e)
                {
                    errorMsg = e.Message;
                    // Only the general-exception path ends the transaction with Rollback before
                    // reporting failure. The DB2Exception path reports without ending it.
                    this.EndTransaction(DbCommitRollback.Rollback);
                    base.state = 2; //error
                    this.ReportCode(2);
                }
            }
            finally
            {
                if (this.GetConnection() != null) this.GetConnection().Release();
            }

            return alDsResult;
        }

    }
}
