/*
 * Retrieves the list of database objects of one type, narrowed by a filter, and delivers it to
 * listeners as a DataSet. One constructor takes only the object type and filter. The other also
 * records a related object type, schema and name, which the retrieval call does not use; they are
 * read through GetChannel, RelatedSchema and RelatedName. CollectResults and TakeMessages each run
 * RetrieveObjects once and store a non-empty result. Unless a routine signature was fetched, they
 * post a status message, then set state 1 or 2 and close the connection in finally.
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
    /// The ObjectRetrievalTask class is used to retrieve the database 
    /// objects of a given type.
    /// </summary>
    public class ObjectRetrievalTask : DbAccessTask
	{
        /// <summary>
        /// Passed unchanged to RetrieveObjects; it is the only thing that narrows the query in this
        /// class.
        /// </summary>
        private FilterCollection filter;
        private ObjectType objectType;
        /// <summary>
        /// These three are set only by the second constructor; with the first, relatedObjectType
        /// keeps the enum default and both strings stay null.
        /// </summary>
        private ObjectType relatedObjectType;
        private string relatedSchema;
        private string relatedName;

        public ObjectType ObjectKind
        {
            get
            {
                return objectType;
            }
        }

        /// <summary>
        /// Returns relatedObjectType. Declared with new, it hides the base GetChannel, so calls
        /// through a base reference do not reach this version.
        /// </summary>
        public new ObjectType GetChannel()
        {
            return relatedObjectType;
        }

        public string RelatedSchema
        {
            get
            {
                return relatedSchema;
            }
        }

        public string RelatedName
        {
            get
            {
                return relatedName;
            }
        }

        public ObjectRetrievalTask(ObjectType p_objectType, FilterCollection p_refObject, SessionFactory p_Type, NullListener ListenerRegTask, EventBroker TaskListenerQueue, int TaskUID) : base(p_Type, ListenerRegTask, TaskListenerQueue, TaskUID)
        {
            objectType = p_objectType;
            filter = p_refObject;

            // Register method with TaskListenerQueue
            OnAttached((DebugListener) ListenerRegTask);
        }

        public ObjectRetrievalTask(ObjectType p_objectType, ObjectType p_relatedObjectType, string p_RelatedSchema, string p_RelatedName, FilterCollection p_refObject, SessionFactory p_Type, NullListener ListenerRegTask, EventBroker TaskListenerQueue, int TaskUID) : base(p_Type, ListenerRegTask, TaskListenerQueue, TaskUID)
        {
            objectType = p_objectType;
            filter = p_refObject;
            relatedObjectType = p_relatedObjectType;
            relatedSchema = p_RelatedSchema;
            relatedName = p_RelatedName;

            // Register method with TaskListenerQueue
            OnAttached((DebugListener) ListenerRegTask);
        }

        /// <summary>
        /// Delegate.Combine appends to the existing chains, so repeated attachment duplicates
        /// delivery. A listener whose immediate base type is named exactly
        /// IBM.Data.Tools.db2vtask.TaskRequestor gets int and DataSet events; any other listener
        /// gets int and string events.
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

				dataSet = Connection.RetrieveObjects(objectType, filter);
                // Null or table-less results are skipped without any message but still end with
                // state 1.
                if (dataSet != null && dataSet.Tables.Count != 0)
                {
                    // Copy table to results list for filling the view list later on
                    AddDataSet(dataSet);

                    // Not if fetching a routine's function/procedure signature
                    if (this.objectType != ObjectType.Function_Signature && this.objectType != ObjectType.Procedure_Signature)
                    {
                        // Log status bar work
                        string[] args = new string[] { XmlLoader.GetObjectTypeName(objectType) };
						// Posts TaskRetrievedFromDatabase filled with the type's display name from
						// XmlLoader; the check above skips it for Function_Signature and
						// Procedure_Signature, whose DataSet is still stored.
						AddCommandText(CNLS.loadString("TaskRetrievedFromDatabase", args));
                    }
                }
                
				state = 1;
				
				// Pulse event
				ReportCode(1);
			}

            catch (DB2Exception ex)
            {
                // One command-text line per DB2 error, indexed from 0, carrying message, native
                // error, source and SQL state.
                for (int i = 0; i < ex.Errors.Count; i++)
                    AddCommandText(i + ": " + CNLS.loadString("GeneralError")+ ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState);

                state = 2;
				ReportCode(2);
            }

            catch (Exception ex)
            {
                // Non-DB2 failures yield a single line: the exception message formatted through
                // GeneralErrorWindow.
                string[] args = new string[] { ex.Message };
                AddCommandText(CNLS.loadString("GeneralErrorWindow", args));

                state = 2;
				ReportCode(2);
            }

            finally
            {
				// Runs on success and failure alike, so the connection is closed after every
				// retrieval.
				if (Connection != null)
				    Connection.Close();
			}
		}

        /// <summary>
        /// This method runs in the same thread
        /// </summary>
        public override ArrayList TakeMessages(out string p_DbRetCode)
        {
            // Holds at most one DataSet; callers get an empty list on failure or when nothing came
            // back.
            ArrayList zalResults = new ArrayList();
            p_DbRetCode = null;

            try
            {
                DataSet dataSet;

                dataSet = Connection.RetrieveObjects(objectType, filter);
                if (dataSet != null && dataSet.Tables.Count != 0)
                {
                    zalResults.Add(dataSet);
                    AddDataSet(dataSet);

                    // Not if fetching a routine's function/procedure signature
                    if (this.objectType != ObjectType.Function_Signature && this.objectType != ObjectType.Procedure_Signature)
                    {
                        // Log status bar work
                        string[] args = new string[] { XmlLoader.GetObjectTypeName(this.objectType) };
                        AddCommandText(CNLS.loadString("TaskRetrievedFromDatabase", args));
                    }
                }

                state = 1;
                ReportCode(1);
            }

            catch (DB2Exception ex)
            {
                // Starts empty so the loop can append; the per-error entries follow one another
                // with no separator.
                p_DbRetCode = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                    p_DbRetCode += i + ": " + CNLS.loadString("GeneralError") + ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState;

                state = 2;
                ReportCode(2);
            }

            catch (Exception ex)
            {
                // Only the exception message is returned; the type and stack trace are dropped.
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
