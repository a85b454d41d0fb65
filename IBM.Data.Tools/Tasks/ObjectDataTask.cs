/*
 * Fetches the data of one database object, identified by type, schema and name, through the task's
 * Connection and hands it on as a DataSet. The constructor that takes a listener wires that
 * listener's callbacks through OnAttached; the other constructor wires none. CollectResults and
 * TakeMessages each make one RetrieveObjectData call, set state to 1 on success or 2 on failure,
 * report that code, and close Connection in finally, so every run ends with the connection closed.
 * CollectResults reports errors as command text, while TakeMessages returns the DataSet in a list
 * and the error text through its out parameter.
 */
using System;
using System.Data;
using System.Collections;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.DebugTasks;

// Import utility API package
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Tasks
{
    /// <summary>
    /// The ObjectDataTask class is used to retrieve the data of a 
    /// database object.
    /// </summary>
    public class ObjectDataTask : DbAccessTask
	{
        /// <summary>
        /// Type, schema and name select the object whose data is fetched; only the constructors set
        /// them.
        /// </summary>
        private ObjectType objectType;
        private string schemaName;
        private string objectName;

        public ObjectType ObjectKind
        {
            get
            {
                return objectType;
            }
        }

        /// <summary>
        /// Returns the schema name. Because it is declared with new, it hides the base GetChannel
        /// rather than overriding it, so a caller holding a DbAccessTask reference gets the base
        /// version.
        /// </summary>
        public new string GetChannel()
        {
            return schemaName;
        }

        public string ObjectName
        {
            get
            {
                return objectName;
            }
        }

        public ObjectDataTask(ObjectType p_objectType, string p_SchemaName, string p_ObjectName, SessionFactory p_Type, NullListener ListenerRegTask, EventBroker TaskListenerQueue, int TaskUID) : base(p_Type, ListenerRegTask, TaskListenerQueue, TaskUID)
        {
            objectType = p_objectType;

            // Copy the schema name
            schemaName = p_SchemaName;
            objectName = p_ObjectName;

            // Process event
            OnAttached((DebugListener) ListenerRegTask);
        }

		/// <summary>
		/// Passes null as the listener to the base and never calls OnAttached, so this constructor
		/// wires no callbacks.
		/// </summary>
		public ObjectDataTask(ObjectType p_objectType, string p_SchemaName, string p_ObjectName, SessionFactory p_Type, EventBroker TaskListenerQueue, int TaskUID) : base(p_Type, null, TaskListenerQueue, TaskUID)
		{
			objectType = p_objectType;

			// Copy the schema name
			schemaName = p_SchemaName;
			objectName = p_ObjectName;
		}

        /// <summary>
        /// Delegate.Combine appends the listener's handlers to the existing chains, so attaching
        /// the same listener twice delivers each event to it twice. Only a listener whose immediate
        /// base type is named exactly IBM.Data.Tools.db2vtask.TaskRequestor (case-sensitive) gets
        /// DataSet events; any other listener gets string events instead. Both kinds get int
        /// events.
        /// </summary>
        public override void OnAttached(DebugListener listener)
        {
            if (listener != null)
            {
                string baseTypeName = listener.GetType().BaseType.ToString();

                if (string.Compare(baseTypeName, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
                {
                    SetIntCallback((DebugSession.IntHandler) Delegate.Combine(GetIntCallback(), new DebugSession.IntHandler(listener.OnIntEvent)));
                    SetDataSetCallback((DebugSession.DataSetHandler) Delegate.Combine(GetDataSetCallback(), new DebugSession.DataSetHandler(listener.OnDataSetEvent)));
                }
                else
                {
                    SetIntCallback((DebugSession.IntHandler) Delegate.Combine(GetIntCallback(), new DebugSession.IntHandler(listener.OnIntEvent)));
                    SetStringCallback((DebugSession.StringHandler) Delegate.Combine(GetStringCallback(), new DebugSession.StringHandler(listener.OnStringEvent)));
                }
            }
        }

        /// <summary>
        /// This method runs as an autonomous thread
        /// </summary>
        public override void CollectResults()
        {
            try
            {
                DataSet dataSet;

				dataSet = Connection.RetrieveObjectData(objectType, schemaName, objectName);
                // A null result, or one with no tables, is not stored but still ends with state 1
                // below.
                if (dataSet != null && dataSet.Tables.Count != 0)
                {
                    // Copy table to results list for filling the view list later on
                    AddDataSet(dataSet);
                }

				state = 1;

                // Report task progress
                ReportCode(1);
            }

            catch (DB2Exception ex)
            {
                // Each DB2 error becomes its own command-text line, indexed from 0; two errors
                // give lines starting "0: " and "1: ".
                for (int i = 0; i < ex.Errors.Count; i++)
                    AddCommandText(i + ": " + CNLS.loadString("GeneralError") + ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState);
                
                state = 2;
				ReportCode(2);
            }

            catch (Exception ex)
            {
                // Any other failure yields one line: the exception message formatted through
                // GeneralErrorWindow.
                string[] args = new string[] { ex.Message };
                AddCommandText(CNLS.loadString("GeneralErrorWindow", args));

                state = 2;
				ReportCode(2);
            }

            finally
            {
				if (Connection != null)
				    Connection.Close();
            }
          }

        /// <summary>
        /// This method runs in the same thread
        /// </summary>
        public override ArrayList TakeMessages(out string p_DbRetCode)
        {
            // Holds at most one DataSet; it stays empty on failure or when nothing usable came
            // back.
            ArrayList zalResults = new ArrayList();

            p_DbRetCode = null;

            try
            {
                DataSet dataSet;

                dataSet = Connection.RetrieveObjectData(objectType, schemaName, objectName);
                if (dataSet != null && dataSet.Tables.Count != 0)
                {
                    zalResults.Add(dataSet);
                    AddDataSet(dataSet);
                }

                state = 1;
                ReportCode(1);
            }

            catch (DB2Exception ex)
            {
                // Starts from an empty string so the loop can append; the entries are joined with
                // no separator, e.g. "0: ...1: ...".
                p_DbRetCode = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                    p_DbRetCode += i + ": " + CNLS.loadString("GeneralError") + ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState;

                state = 2;
                ReportCode(2);
            }

            catch (Exception ex)
            {
                // Only the message is kept, not the exception type or stack trace.
                p_DbRetCode = ex.Message;
                state = 2;
                ReportCode(2);
            }

            finally
            {
                if (Connection != null)
				    Connection.Close();
            }

            return zalResults;
        }
    }
}
