using System;
using System.Collections;
using System.Data;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// This class is the class taks which performs the action of refreshing the 
	/// server object. 
	/// </summary>
	public class TaskRefreshServerObject : TaskDbAccess
	{		
		/// <summary>
		/// Identify the object to refresh. All three are passed unchanged to refreshServerObject in
		/// both Run and RunSync.
		/// </summary>
		private ObjectType	objectType;
		private string		owner;
		private string		uniqueName;
		/// <summary>
		/// Set only by the constructor that takes a config argument. Otherwise it stays null.
		/// </summary>
		private string		config;
                
		public string Config
        {
            get
            {
                return config;
            }
        }

		public ObjectType ObjectType
		{
			get
			{
				return objectType;
			}
		}
		public string UniqueName
		{
			get
			{
				return uniqueName;
			}
		}
		public string Owner
		{
			get
			{
				return owner;
			}
		}
		// This constructor is called when it is executed from DB2 Tools Perspective/Nav.
		public TaskRefreshServerObject(	ObjectType      objectType,
										string			owner,
										string			uniqueName,
										TaskServer		taskServer,
										TaskRequestorBase		taskRequestorBase,
										TaskManager		taskManager,
										int taskType) : 
										base(taskServer,taskRequestorBase, taskManager, taskType)		
		{
			
			this.objectType                 = objectType;
			this.owner                      = owner;
			this.uniqueName                 = uniqueName;
			// Subscribes the requestor to this task's events. AddListener does nothing when the
			// requestor is null.
			AddListener(taskRequestorBase);
		}

        // This constructor is called when it is executed from DB2 Tools Perspective/Nav.
        public TaskRefreshServerObject(ObjectType objectType,
                                        string owner,
                                        string uniqueName,
                                        string config,
                                        TaskServer taskServer,
                                        TaskRequestorBase taskRequestorBase,
                                        TaskManager taskManager,
                                        int taskType) :
                                        base(taskServer, taskRequestorBase, taskManager, taskType)
        {

            this.objectType = objectType;
            this.owner = owner;
            this.uniqueName = uniqueName;
            this.config = config;
            AddListener(taskRequestorBase);
        }

		// This constructor is used to get the stddata from DB2 Tools plugins.
		public TaskRefreshServerObject(ObjectType      objectType,
										string			owner,
										string			uniqueName,
										TaskServer		taskServer,
										TaskManager		taskManager,
										int taskType) :
                                        base(taskServer, null, taskManager, taskType)		
		{
			
			// No listener is attached here, and the base also receives a null requestor. Results
			// are only available to the caller through RunSync's return value.
			this.objectType                 = objectType;
			this.owner                      = owner;
			this.uniqueName                 = uniqueName;
		}

        /// <summary>
        /// Attaches a listener to listen to the various events of the Task.
        /// </summary>
        /// <param name="listener">Object of any of the TaskListerner classes.</param>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Only the immediate base type's name is compared. A listener two levels below
                // TaskRequestor therefore takes the else branch.
                String baseTypeName = listener.GetType().BaseType.ToString();

                // We don't need any message if the request is not async. If it is async, the GUI interface has to be TaskRequestor.
                if (string.Compare(baseTypeName, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
                {
                    // Listeners derived directly from TaskRequestor get completion and result sets
                    // but no messages.
                    TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    // All other listeners get completion and messages but no result sets.
                    TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        public override void Run()
        {
            try
            {
                DataSet ds;
                ds = this.DbConnection.refreshServerObject(objectType,
                                                                                    owner,
                                                                                    uniqueName);                         
								                
                // The data set is raised before the emptiness check, so listeners can receive null
                // here.
                this.AddResultSet(ds);
                // Empty means a null data set, no tables, or a first table with no rows. Tables
                // after the first are not inspected.
                if (ds == null || ds.Tables == null || ds.Tables.Count == 0 ||
                    ds.Tables[0].Rows == null || ds.Tables[0].Rows.Count == 0)
                {
                    AddMessage(CNLS.loadString("NoDataRetrieved"));
                }

                // Completion code 1 means success and 2 means failure in all of these tasks.
                this.completionCode = 1;
                NotifyCompleted(1);
            }
            catch (DB2Exception DBexc)
            {
                // Emits one message per provider error, prefixed with its index, for example "0:
                // GeneralError text: message: native code: source: SQLSTATE".
                for (int i = 0; i < DBexc.Errors.Count; i++)
                {

                    AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " +
                        DBexc.Errors[i].Message + ": " +
                        DBexc.Errors[i].NativeError + ": " +
                        DBexc.Errors[i].Source + ": " +
                        DBexc.Errors[i].SQLState);
                }
                this.completionCode = 2;
                NotifyCompleted(2);
            }
            catch (Exception exc)
            {
                string[] argsError = new string[1];
                argsError[0] = exc.Message;
                
                AddMessage(CNLS.loadString("GeneralErrorWindow", argsError));

                this.completionCode = 2;
                NotifyCompleted(2);

            }
            finally
            {
                // Closes the connection on every path, including after a failure.
                if (DbConnection != null)
                {
                    DbConnection.close();
                }
            }
        }

        /// <summary>
        ///  This function will refresh a server object when called directly bypassing the task infrastructure.
        /// Returns
        ///     ArrayList :    Array List of DataSet holding the object definition returned from the stored procedure
        ///     outparam: errorMessage :   Error message and appropriate message sent back to the caller.
        ///    
        /// </summary>
        /// <param name="errorMessage">The error message output will be stored here</param>
        /// <returns>The result set of metadata queried</returns>

        public override ArrayList RunSync(out string errorMessage)
        {
            // Returned on every path. It stays empty when the call fails or returns null.
            ArrayList DataSetArray = new ArrayList();
            errorMessage = null;
            try
            {
                DataSet ds;
                
                ds = this.DbConnection.refreshServerObject(objectType,
                                                                                    owner,
                                                                                    uniqueName);
                // A null data set is neither listed nor raised as a result set.
                if (ds != null)
                {
                    DataSetArray.Add(ds);
                    this.AddResultSet(ds);
                }
                if (ds == null || ds.Tables == null || ds.Tables.Count == 0 ||
                    ds.Tables[0].Rows == null || ds.Tables[0].Rows.Count == 0)
                {
                    AddMessage(CNLS.loadString("NoDataRetrieved"));
                }

                // Success here sets the code without calling NotifyCompleted, while both failure
                // paths do notify.
                this.completionCode = 1 ;
            }
            catch (DB2Exception DBexc)
            {
                // Starts as an empty string so that each error can be appended.
                errorMessage = "";
                for (int i = 0; i < DBexc.Errors.Count; i++)
                {

                    errorMessage += i + ": " + CNLS.loadString("GeneralError") + ": " +
                        DBexc.Errors[i].Message + ": " +
                        DBexc.Errors[i].NativeError + ": " +
                        DBexc.Errors[i].Source + ": " +
                        DBexc.Errors[i].SQLState;

                }
                this.completionCode = 2 ;
                NotifyCompleted(2);
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                this.completionCode = 2 ;
                NotifyCompleted(2);

            }
            finally
            {
                if (DbConnection != null)
                {
                    DbConnection.close();
                }
            }

            return DataSetArray;
       }
	}

}
