/*
 * Runs a statement through the connection's CallProcedure, commits on success or rolls back on a
 * DB2 error, and records the outcome in public fields. ExecuteSynchronously does all the work: it
 * connects, makes the call, ends the transaction and closes the connection in finally.
 * CollectResults and TakeMessages do no database work. Callers read outputValue, errorText and
 * returnCode after the call.
 */
using System;
using System.Collections;

using IBM.Data.DB2;
using IBM.Data.Tools.Db2Vdbax;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Tasks {
	public class ProcedureCallTask : DbAccessTask {
		/// <summary>
		/// schemaName holds the sqlStatement argument, and tableName and ownerName hold the two row
		/// values. Each is passed to CallProcedure in that order, together with requestId.
		/// </summary>
		public string schemaName;
		public string tableName;
		public string ownerName;
		public string requestId;
		public string outputValue;
		public string errorText;
		public int returnCode;	

		public ProcedureCallTask(
			string sqlStatement,
			string p_PreviouslySelectedRowAdecBatchValue,
			string p_PreviouslySelectedRowCurrentSchemaValue,
			SessionFactory p_Type,
			NullListener ListenerRegTask,
			EventBroker TaskListenerQueue,
			int TaskUID
		) : base(p_Type, ListenerRegTask, TaskListenerQueue, TaskUID) {
			schemaName = sqlStatement;	
			tableName = p_PreviouslySelectedRowAdecBatchValue;
			ownerName = p_PreviouslySelectedRowCurrentSchemaValue;
			// A fresh GUID per task instance, so each task carries its own request id.
			requestId = System.Guid.NewGuid().ToString();
			// Register method with TaskListenerQueue
			OnAttached((DebugListener) ListenerRegTask);
		}

		public override void OnAttached(DebugListener listener) {
			if (listener != null) {
				Type baseT = listener.GetType().BaseType;

				// Compares Type objects, so only a listener whose immediate base is exactly
				// SilentListener gets int and DataSet events without string events; every other
				// listener gets all three.
				if (baseT == typeof(SilentListener)) {
					SetIntCallback((DebugSession.IntHandler) Delegate.Combine(GetIntCallback(), new DebugSession.IntHandler(listener.OnIntEvent)));
					SetDataSetCallback((DebugSession.DataSetHandler) Delegate.Combine(GetDataSetCallback(), new DebugSession.DataSetHandler(listener.OnDataSetEvent)));
				}
				else {
					SetIntCallback((DebugSession.IntHandler) Delegate.Combine(GetIntCallback(), new DebugSession.IntHandler(listener.OnIntEvent)));
					SetDataSetCallback((DebugSession.DataSetHandler) Delegate.Combine(GetDataSetCallback(), new DebugSession.DataSetHandler(listener.OnDataSetEvent)));
					SetStringCallback((DebugSession.StringHandler) Delegate.Combine(GetStringCallback(), new DebugSession.StringHandler(listener.OnStringEvent)));
				}
			}
		}

        public override void CollectResults() {
            
        }

        /// <summary>
        /// The returned list is always empty; outcomes travel through outputValue, errorText and
        /// returnCode.
        /// </summary>
        public override ArrayList ExecuteSynchronously() {
            ArrayList zalResults = new ArrayList();

            try {
                Connection.Connect();

                Connection.CallProcedure(schemaName, tableName, ownerName, requestId, out outputValue, out errorText, out returnCode);

                // commit
                try {
                    // A failing commit is passed on to the handlers below, so the task ends with state 2.
                    EndTransaction(DbCommitRollback.Commit);
                }

                catch (Exception) { throw; }
          
                state = 1;
                ReportCode(1);
            }

            catch (DB2Exception ex) {
                // -100 marks a DB2 error and -101 any other exception, overwriting any earlier
                // value.
                returnCode = -100;
                string tmenmsg = "";
								
				// Each error line goes both to the command text and into errorText, where the
				// lines are joined with no separator.
				for (int i = 0; i < ex.Errors.Count; i++) {
					String temp = i + ": " + CNLS.loadString("GeneralError") + ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState;
					AddCommandText(temp);
					tmenmsg += temp;
				}

				this.errorText = tmenmsg;

				// rollback
                try {
                    // Rollback failures are swallowed so the original DB2 error stays the reported
                    // one.
                    EndTransaction(DbCommitRollback.Rollback);
                }

                catch (Exception) {}
                
                state = 2;
                ReportCode(2);
			}

			catch (Exception ex) {
				// ex.ToString() includes the exception type and stack trace. That text is wrapped
				// in GeneralExceptionNoCode and again in GeneralErrorWindow for the command text,
				// while errorText keeps only the inner wrapped text.
				string[] args = new string[]{ex.ToString()};
				string[] args2 = new string[]{CNLS.loadString("GeneralExceptionNoCode", args)};

				AddCommandText(CNLS.loadString("GeneralErrorWindow", args2));

				returnCode = -101;
				this.errorText = args2[0];
				state = 2;
				ReportCode(2);
			}

			finally {
				if (Connection != null)
				    Connection.Close();            
			}

			return zalResults;
        }

        /// <summary>
        /// Returns an empty list and a null code without touching the connection.
        /// </summary>
        public override ArrayList TakeMessages(out string p_DbRetCode)
        {
            ArrayList zalResults = new ArrayList();
            p_DbRetCode = null;

            return zalResults;
        }
	}
}
