/*
 * Retrieves the details of database objects of one type, selected by a filter, and passes them on
 * as a DataSet. It treats a null result from RetrieveObjectDetails as failure, while any non-null
 * DataSet is stored even if it has no tables. The task also carries a detail name, which
 * Initialize captures from the connection details or DetailName sets, and which Close3 reads back.
 * CollectResults reports outcomes through command text and codes. TakeMessages returns the DataSet
 * and the error text to its caller. Both close the connection when done.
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
    /// The ObjectDetailsTask class is used to retrieve the details of 
    /// database objects.
    /// </summary>
    public class ObjectDetailsTask : DbAccessTask
	{
        private ObjectType objectType;
        private FilterCollection filter;
        /// <summary>
        /// Not used by the retrieval itself; it is read only through Close3.
        /// </summary>
        private string detailName;

        /// <summary>
        /// Captures the name before the base initialization. A null argument leaves detailName
        /// unchanged but is still passed to base.Initialize. Declared with new, so only calls made
        /// through an ObjectDetailsTask reference run this capture.
        /// </summary>
        internal new void Initialize(ConnectionInfo p_objDetails)
        {
            if (p_objDetails != null)
                detailName = p_objDetails.GetName();
            base.Initialize(p_objDetails);
        }

        public new string Close3()
        {
            return detailName;
        }

        /// <summary>
        /// Overwrites whatever Initialize captured.
        /// </summary>
        public void DetailName(string value)
        {
            detailName = value;
        }

        public ObjectType ObjectKind
        {
            get
            {
                return objectType;
            }
        }

        public FilterCollection Filter
        {
            get
            {
                return filter;
            }
        }

        public ObjectDetailsTask(ObjectType p_objectType, FilterCollection p_refObject, SessionFactory p_Type, NullListener ListenerRegTask, EventBroker TaskListenerQueue, int TaskUID) : base(p_Type, ListenerRegTask, TaskListenerQueue, TaskUID)
        {
            objectType = p_objectType;
            filter = p_refObject;

            // Register method with TaskListenerQueue
            OnAttached((DebugListener) ListenerRegTask);
        }

        /// <summary>
        /// Passes null as the listener and skips OnAttached, so no callbacks are wired by this
        /// constructor.
        /// </summary>
        public ObjectDetailsTask(ObjectType p_objectType, FilterCollection p_refObject, SessionFactory p_Type, EventBroker TaskListenerQueue, int TaskUID) : base(p_Type, null, TaskListenerQueue, TaskUID)
        {
            objectType = p_objectType;
            filter = p_refObject;
        }

        /// <summary>
        /// Combined delegates accumulate, so attaching twice doubles delivery. A listener whose
        /// immediate base type is named exactly IBM.Data.Tools.db2vtask.TaskRequestor gets DataSet
        /// events; any other listener gets string events. All listeners get int events.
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

				dataSet = Connection.RetrieveObjectDetails(objectType, filter);
                // Only null counts as failure here; in that case code 2 is reported with no error
                // text added.
                if (dataSet != null)
                {
                    // Copy table to results list for filling the view list later on
                    AddDataSet(dataSet);
                    // Listeners receive code 1 before the status text is queued; TakeMessages
                    // queues the text first and sets the state after.
                    state = 1;

                    // Report task progress
                    ReportCode(1);

					string[] args = new string[] { XmlLoader.GetObjectTypeName(objectType) };
					AddCommandText(CNLS.loadString("TaskRetrievedDetailsFromDatabase", args));

				}
                else
                {
                    state = 2;
                    ReportCode(2);
                }
            }

            catch (DB2Exception ex)
            {
                // One command-text line per DB2 error, indexed from 0.
                for (int i = 0; i < ex.Errors.Count; i++)
                    AddCommandText(i + ": " + CNLS.loadString("GeneralError") + ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState);
                
                state = 2;
				ReportCode(2);
            }

            catch (Exception ex)
            {
                // Other failures give one line: the exception message formatted through
                // GeneralErrorWindow.
                string[] args = new string[] { ex.Message };
                AddCommandText(CNLS.loadString("GeneralErrorWindow", args));

                state = 2;
				ReportCode(2);
            }

            finally
            {
                // Closes the connection whatever the outcome.
                if (Connection != null)
                    Connection.Close();
            }
        }

        /// <summary>
        /// This method runs in the same thread
        /// </summary>
        public override ArrayList TakeMessages(out string p_DbRetCode)
        {
            // Holds the DataSet when a non-null one is returned, otherwise stays empty.
            ArrayList zalResults = new ArrayList();

            p_DbRetCode = null;

            try
            {
                DataSet dataSet;

                dataSet = Connection.RetrieveObjectDetails(objectType, filter);

                if (dataSet != null)
                {
                    zalResults.Add(dataSet);
                    AddDataSet(dataSet);

                    string[] args = new string[] { XmlLoader.GetObjectTypeName(objectType) };
                    AddCommandText(CNLS.loadString("TaskRetrievedDetailsFromDatabase", args));
                    state = 1;
                    ReportCode(1);
                }
                else
                {
                    // A null result sets state 2 while p_DbRetCode stays null and the list stays
                    // empty.
                    state = 2;
                    ReportCode(2);
               }
            }

            catch (DB2Exception ex)
            {
                // Starts empty so the loop can append; the per-error entries are joined with no
                // separator.
                p_DbRetCode = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                    p_DbRetCode += i + ": " + CNLS.loadString("GeneralError") + ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState;

                state = 2;
                ReportCode(2);
            }

            catch (Exception ex)
            {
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
