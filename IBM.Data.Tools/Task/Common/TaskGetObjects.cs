/*
 * Runs catalog queries for Visual Studio data tools and reports their progress and results. Each
 * retrieval task goes through one provider object: it gets a command from it, reads a DataTable,
 * puts that table in a DataSet, lets the provider customize the table and stores it in the
 * provider's cache. On the way it adds messages and sets a completion code. Failures are turned
 * into a message and a FAIL notification instead of being rethrown. TaskUpdateView switches an
 * update task to the views folder provider, and TaskServer is the base listener that keeps a
 * server type and creates plain tasks.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data;

using IBM.Data.DB2;
using IBM.Data.Tools.Task;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;

// Visual Studio Data Tools Component: Task Namespace
namespace IBM.Data.Tools.Task.Common
{
  // TaskUpdateView
	public class TaskUpdateView : TaskUpdateTable
	{
    #region Constructors

		// Internal Constructor for TaskUpdateObject
		internal TaskUpdateView(String schemaName, String uniqueName, DataSet dsToUpdate, TaskServer taskServer, TaskRequestorBase taskRequestorBase, 
                              TaskManager taskManager, VSConnection vsConn, int taskType) : 
		base(schemaName, uniqueName, dsToUpdate, taskServer, taskRequestorBase, taskManager, vsConn, taskType)
		{
            // Assigns the views folder provider to the inherited VsDbObjectInst once the base
            // constructor has run, so it replaces any value the base set.
            VsDbObjectInst = vsConn.ViewsFolderProvider;
		}

		// External Constructor for TaskUpdateObject
		public TaskUpdateView(String schemaName, String uniqueName, DataSet dsToUpdate, TaskServer taskServer, TaskManager taskManager, VSConnection vsConn, int taskType) : 
		base(schemaName, uniqueName, dsToUpdate, taskServer, null, taskManager, vsConn, taskType)
		{
            // Same provider assignment as the internal constructor; the base gets a null requestor
            // here.
            VsDbObjectInst = vsConn.ViewsFolderProvider;
		}

        // External constructor for TaskUpdateObject in which the sql string and the database path is given.
        public TaskUpdateView(String schemaName, String uniqueName, DataSet dsToUpdate, String sql, TaskServer taskServer,
                              TaskManager taskManager, VSConnection vsConn, int taskType) :
        base (schemaName, uniqueName, dsToUpdate, sql, taskServer, taskManager, vsConn, taskType)
        {
            // This overload passes the SQL text on to the base, and the provider is still replaced
            // with the views folder provider.
            VsDbObjectInst = vsConn.ViewsFolderProvider;
        }

		#endregion

		#region Override Methods
        /// <summary>
        /// Builds the qualified name from the formatted schema and unique name joined by a dot, and
        /// fills it into the view-specific success text.
        /// </summary>
        protected override void SuccessMessage()
	      {
            //Message in Message window
            String[] param = { SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName) }; 
		        AddMessage(CNLS.loadString("EditGrid_UpdateViewSucceeded", param));		        
        }
        #endregion

    }

	
	/// <summary>
	/// Fetches the list of objects for one provider folder and caches it as the folder's table.
	/// </summary>
	public class TaskGetObjects : TaskDbAccess
	{
		#region Member Variables
                /// <summary>
                /// The provider that supplies the command, customizes the table and owns the cache;
                /// it is set once in a constructor.
                /// </summary>
                private readonly VSDbProviderObjectBase VsDbObjectInst;
		#endregion
		
    #region Constructors

		// internal constructor so that only our code can create us!
		internal TaskGetObjects(VSDbProviderObjectBase vsDbObject, TaskServer taskServer, TaskRequestorBase taskRequestorBase, 
                              TaskManager taskManager, VSConnection vsConn, int taskType) : 
		base (taskServer, taskRequestorBase, taskManager, vsConn, taskType)
		{
			VsDbObjectInst = vsDbObject;
                        // Only the internal constructor registers a listener; the public one
                        // leaves the events without subscribers.
                        AddListener(taskRequestorBase);
		}
		
		// external constructor for when there is no listener
		public TaskGetObjects(VSDbProviderObjectBase vsDbObject, TaskServer taskServer, TaskManager taskManager, 
                              VSConnection vsConn, int taskType) : 
		base (taskServer, null, taskManager, vsConn, taskType)
		{
			VsDbObjectInst = vsDbObject;
		}
		
		#endregion
		
		#region Override Methods

		// add listener
		public override void AddListener(TaskListener listener)
		{   
			// A null listener is ignored, so nothing is subscribed.
			if (listener != null)
			{
        // Compares the full name of the listener's direct base type with this exact,
        // case-sensitive text; on a match the listener gets completion and result-set events but
        // not message events.
        if (string.Compare(listener.GetType().BaseType.ToString(), "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
        {
				base.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
				base.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
        }
        else
        {
				// Any other listener also subscribes to message events, so it receives every
				// AddMessage text from this task.
				base.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
				base.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
				base.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
			}
		}
		}
        // run the task
		public override void Run()
        {
            // The error text is discarded here; callers of Run learn the outcome only through
            // completion events.
            string errorMessage = null;
            getObjects(out errorMessage);
	    }
        // run the task
        public override ArrayList RunSync(out string errorMessage)
        {
            // The list always holds exactly one element: the DataSet, or null when retrieval
            // failed.
            ArrayList result = new ArrayList();
            errorMessage = null;
            result.Add(getObjects(out errorMessage));
            return result;
        }
		#endregion
		
		#region Private Methods

        /// <summary>
        /// Returns null on any caught failure, because ret is only assigned after the command
        /// produced a table.
        /// </summary>
        private DataSet getObjects(out string errorMessage)
		{
			DataSet ret = null;
			errorMessage = null;
			try
			{
				// Message in Message window,
                String[] param = { VsDbObjectInst.FolderName, VsConnInst.DataConn.ConnectionName };
				// Announces the folder name and the connection name before the query runs.
				AddMessage(CNLS.loadString("TaskGettingFromDatabase", param));
								
				// Call the VSDbProvider object to execute the command object
				VSCommand rowEnum = VsDbObjectInst.GetDbObject();				
				// GetDataTable runs the provider's command; DbException and VSCommandException
				// thrown here are handled by the catch blocks below.
				DataTable dt = rowEnum.GetDataTable();
				
				// A table with no owning DataSet is wrapped in a new one. Otherwise its existing
				// DataSet is returned, and it may hold other tables too.
				if (dt.DataSet == null)
				{
					ret = new DataSet();
					ret.Tables.Add(dt);
				}
				else
				{
					ret = dt.DataSet;
				}
				if (dt != null)
				{
          // The table is passed by ref, so the provider may hand back a different table instance,
          // and that one is renamed and cached.
          VsDbObjectInst.customizeVSDataTable(ref dt);
          // Caching is skipped only when all three hold: an EDM procedure folder provider exists,
          // it reports ISEDM, and the platform name is "IDS". Otherwise the table is renamed to
          // the cache element name and stored.
          if (!(VsDbObjectInst.VsConnectionInst.EDMProcedureFolderProvider != null && VsDbObjectInst.VsConnectionInst.EDMProcedureFolderProvider.ISEDM && VsDbObjectInst.VsConnectionInst.DataConn.DbPlatformName.Equals("IDS")))
          {
              dt.TableName = VsDbObjectInst.VSCacheElementStr;
              VsDbObjectInst.SetDataTableToVSCache(dt);
          }
				}
                ret.GetXml();
				// Completion is signalled before the "retrieved" message is added, so completion
				// listeners are notified first.
				completionCode = (int)TaskCompletionCode.SUCCESS;
				NotifyCompleted((int)TaskCompletionCode.SUCCESS);
				// Message in Message window

				String[] param2 = { VsDbObjectInst.FolderName };
				AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", param2));
				
			} 
			catch (DbException dbex)
			{
				// DbException text takes the form GeneralError: message: error code: source.
				errorMessage = "";
				errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " + dbex.Message 
					+ ": " + dbex.ErrorCode + ": " + dbex.Source;
					AddMessage(errorMessage);
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);				
			}

			catch (VSCommandException e)
			{
				errorMessage = "";
				bool printed = false;

				// A VSCommandException that wraps a DbException is reported with the database
				// details, in the order message, source, error code.
				if ( e.InnerException != null )
				{
					DbException dbe = e.InnerException as DbException;
					if ( dbe != null )
					{
						errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " + dbe.Message 
							+ ": " + dbe.Source + ": " + dbe.ErrorCode;
							printed = true;
					}
				}

				// Without a wrapped DbException, the command exception's own message is filled
				// into the general error window template.
				if ( ! printed )
				{
      		        String[] param = { e.Message }; 
					errorMessage = (CNLS.loadString("GeneralErrorWindow", param));
				}

				AddMessage(errorMessage);				
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);				
			}
			catch (Exception e)
			{
				// For other exceptions the caller receives the raw message, while the message
				// window gets the templated text.
				errorMessage = e.Message;
      		    String[] param = { errorMessage }; 
				AddMessage(CNLS.loadString("GeneralErrorWindow", param));
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
			}
			return ret;
		}
		#endregion
	}
	
	// TaskGetObjectDetails
	public class TaskGetObjectDetails : TaskDbAccess
	{
    #region Member Variables
    /// <summary>
    /// Marker compared with the second dot-separated part of SchemaName; when it matches, only the
    /// first part is used for display.
    /// </summary>
    private const string MODULE_IGNORE = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";
    /// <summary>
    /// Provider that runs the detail query for a single object and caches its detail table.
    /// </summary>
    private readonly VSDbProviderObjectBase VsDbObjectInst;
		/// <summary>
		/// Raw schema and object names; they are passed unformatted to the provider and cache
		/// calls.
		/// </summary>
		private readonly String SchemaName;
		private readonly String UniqueName;
		#endregion
		
    #region Constructors

		// internal constructor so that only our code can create us!
		internal TaskGetObjectDetails(String schemaName, String uniqueName, VSDbProviderObjectBase vsDbObject, TaskServer taskServer, TaskRequestorBase taskRequestorBase, 
                              TaskManager taskManager, VSConnection vsConn, int taskType) : 
		base (taskServer, taskRequestorBase, taskManager, vsConn, taskType)
		{
			VsDbObjectInst = vsDbObject;
   		SchemaName = schemaName;
			UniqueName = uniqueName;
            // As in TaskGetObjects, only the internal constructor subscribes a listener.
            AddListener(taskRequestorBase);
		}
		
		// external constructor for when there is no listener
		public TaskGetObjectDetails(String schemaName, String uniqueName, VSDbProviderObjectBase vsDbObject, TaskServer taskServer, TaskManager taskManager, 
                              VSConnection vsConn, int taskType) : 
		base (taskServer, null, taskManager, vsConn, taskType)
		{
			VsDbObjectInst = vsDbObject;
			SchemaName = schemaName;
			UniqueName = uniqueName;
		}
		
		#endregion
		
		#region Override Methods

		// add listener
		public override void AddListener(TaskListener listener)
		{   
			if (listener != null)
			{
        // Same base-type test: a matching listener does not get message events.
        if (string.Compare(listener.GetType().BaseType.ToString(), "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
        {
				base.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
				base.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
        }
        else
        {
				base.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
				base.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
				base.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
			}
		}
		}
		
		// run the task
		public override void Run()
    {
        // Discards the error text; outcome is visible only through events and messages.
        string errorMessage = null;
        getObjectDetails(out errorMessage);
	  }
       // run the task
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList result = new ArrayList();
            errorMessage = null;
            // Single-element list holding the detail DataSet, or null on failure.
            result.Add(getObjectDetails(out errorMessage));
            return result;
        }

		#endregion
		
		#region Private Methods

		/// <summary>
		/// Builds a display name, runs the detail query for SchemaName/UniqueName, caches the
		/// customized table under that pair and reports progress.
		/// </summary>
		private DataSet getObjectDetails(out string errorMessage)
		{
			DataSet ret = null;

            errorMessage = null;
            bool isIDSConnection = false;
            // Any exception while reading the platform name is treated as a non-IDS connection
            // rather than ending the task.
            try
            {
                isIDSConnection = VsConnInst.DataConn.DbPlatformName.Equals("IDS");
            }
            catch
            {
                isIDSConnection = false;
            }

			try
			{
                string schemaName = null;
                if (isIDSConnection)
                {
                    // IDS connections format both parts with the IDS-specific formatter and ignore
                    // the module marker.
                    schemaName = SQLIdentifierFormatter.FormatModelIdentifierIDS(SchemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifierIDS(UniqueName);
                }
                else
                {
                    // Example: a SchemaName of "S1" followed by a dot and the marker splits into
                    // two parts, so only "S1" (trimmed here) is formatted in front of the object
                    // name. A SchemaName with no dot gives one part and takes the else branch.
                    string[] splits = SchemaName.Split(new char[] { '.' });
                    if (splits.Length > 1 && MODULE_IGNORE.Equals(splits[1]))
                    {
                        schemaName = SQLIdentifierFormatter.FormatModelIdentifier(splits[0].Trim()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName);
                    }
                    else
                    {
                       schemaName = SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "."  + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName);
                    }
                }

                // When the provider's column cache element string differs from the name of
                // CacheElem.COLUMN, it is appended after a space, so the message says which detail
                // kind is being fetched.
                if (string.Compare(VsDbObjectInst.VSCacheElementColumnStr, CacheElem.COLUMN.ToString()) != 0)
                {
                    schemaName = schemaName + " " + VsDbObjectInst.VSCacheElementColumnStr;
                }
				// Message in Message window
                String[] param = { schemaName, VsConnInst.DataConn.ConnectionName };
				// The formatted name serves only for messages; the query below gets the raw names.
				AddMessage(CNLS.loadString("TaskGettingDetailsFromDatabase", param));
								
				// Call the VSDbProvider object to execute the command object
				VSCommand rowEnum = VsDbObjectInst.GetDbObjectDetails(SchemaName, UniqueName);				
				DataTable dt = rowEnum.GetDataTable();
				
				// Same wrapping rule as the list task: reuse the owning DataSet or create one.
				if (dt.DataSet == null)
				{
					ret = new DataSet();
					ret.Tables.Add(dt);
				}
				else
				{
					ret = dt.DataSet;
				}
				
				if (dt != null)
				{
                    // The ref parameter lets customization replace the table before it is renamed
                    // and cached.
                    VsDbObjectInst.customizeVSDataTableDetails(ref dt);
                    // The table is named after the column cache element string, not the folder
                    // element string used by TaskGetObjects.
                    dt.TableName = VsDbObjectInst.VSCacheElementColumnStr;
					// Stores the details keyed by the raw schema and object names; unlike the list
					// task, no IDS/EDM exception applies here.
					VsDbObjectInst.SetDataTableDetailsToVSCache(SchemaName, UniqueName, dt);
				}
    	        ret.GetXml();
				completionCode = (int)TaskCompletionCode.SUCCESS;
				NotifyCompleted((int)TaskCompletionCode.SUCCESS);

				// Message in Message window

                if (isIDSConnection)
                {
                    // The display name is rebuilt with the same rules for the completion message;
                    // this copy does not trim the first split part.
                    schemaName = SQLIdentifierFormatter.FormatModelIdentifierIDS(SchemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifierIDS(UniqueName);
                }
                else
                {
                    string[] splits = SchemaName.Split(new char[] { '.' });
                    if (splits.Length > 1 && MODULE_IGNORE.Equals(splits[1]))
                    {
                        schemaName = SQLIdentifierFormatter.FormatModelIdentifier(splits[0]) + "." + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName);
                    }
                    else
                    {
                       schemaName = SQLIdentifierFormatter.FormatModelIdentifier(SchemaName) + "."  + SQLIdentifierFormatter.FormatModelIdentifier(UniqueName);
                    }
                }
                
                // The detail kind is appended again under the same COLUMN comparison.
                if (string.Compare(VsDbObjectInst.VSCacheElementColumnStr, CacheElem.COLUMN.ToString()) != 0)
                {
                    schemaName = schemaName + " " + VsDbObjectInst.VSCacheElementColumnStr;
                }
				String[] param2 = { schemaName };
				AddMessage(CNLS.loadString("TaskRetrievedDetailsFromDatabase", param2));
				
			} 
			catch (DbException dbex)
			{
				// Database errors are reported as GeneralError: message: error code: source, and
				// the task is marked FAIL.
				errorMessage = "";
				errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " + dbex.Message 
					+ ": " + dbex.ErrorCode + ": " + dbex.Source;
					AddMessage(errorMessage);
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);				
			}

			catch (VSCommandException e)
			{
				errorMessage = "";
				bool printed = false;

				// The inner exception is used only when it is a DbException; any other inner type
				// falls through to the generic template.
				if ( e.InnerException != null )
				{
					DbException dbe = e.InnerException as DbException;
					if ( dbe != null )
					{
						errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " 
							+ dbe.Message + ": " + dbe.Source + ": " + dbe.ErrorCode;
							printed = true;
					}
				}

				if ( ! printed )
				{
      		        String[] param = { e.Message }; 
					errorMessage = (CNLS.loadString("GeneralErrorWindow", param));
				}

				AddMessage(errorMessage);				
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);				
			}
			catch (Exception e)
			{
				// Caller gets the bare exception message; the window shows it inside the
				// GeneralErrorWindow template.
				errorMessage = e.Message;
      		    String[] param = { errorMessage }; 
				AddMessage(CNLS.loadString("GeneralErrorWindow", param));
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
			}
			return ret;
		}


		#endregion
	}

	/// <summary>
	/// Fetches details for every object of a provider folder in one query and caches them as one
	/// table, without schema or object keys.
	/// </summary>
	public class TaskGetObjectsDetails : TaskDbAccess
	{
		#region Member Variables
        /// <summary>
        /// Provider whose parameterless detail query and cache are used.
        /// </summary>
        private readonly VSDbProviderObjectBase VsDbObjectInst;
		#endregion
		
    #region Constructors

		// internal constructor so that only our code can create us!
		internal TaskGetObjectsDetails(VSDbProviderObjectBase vsDbObject, TaskServer taskServer, TaskRequestorBase taskRequestorBase, 
                              TaskManager taskManager, VSConnection vsConn, int taskType) : 
		base (taskServer, taskRequestorBase, taskManager, vsConn, taskType)
		{
			VsDbObjectInst = vsDbObject;
                        // The listener is subscribed only on this internal path.
                        AddListener(taskRequestorBase);
		}
		
		// external constructor for when there is no listener
		public TaskGetObjectsDetails(VSDbProviderObjectBase vsDbObject, TaskServer taskServer, TaskManager taskManager, 
                              VSConnection vsConn, int taskType) : 
		base (taskServer, null, taskManager, vsConn, taskType)
		{
			VsDbObjectInst = vsDbObject;
		}
		
		#endregion
		
		#region Override Methods

		// add listener
		public override void AddListener(TaskListener listener)
		{   
			if (listener != null)
			{
        // A listener whose base type matches exactly receives no message events.
        if (string.Compare(listener.GetType().BaseType.ToString(), "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
        {
					base.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					base.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
        }
        else
        {
					base.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					base.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
					base.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}
		// run the task
		public override void Run()
    {
        string errorMessage = null;
        // Result and error text are dropped; listeners see only the events.
        getObjectsDetails(out errorMessage);
	  }
       // run the task
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList result = new ArrayList();
            errorMessage = null;
            // Holds the DataSet, or null when any caught failure occurred.
            result.Add(getObjectsDetails(out errorMessage));
            return result;
        }


		#endregion
		
		#region Private Methods

		/// <summary>
		/// Unlike the single-object version, progress messages use the folder name, and the result
		/// DataSet is not serialized.
		/// </summary>
		private DataSet getObjectsDetails(out string errorMessage)
		{
			 DataSet ret = null;
             errorMessage = null;
			try
			{
				// Message in Message window
                String[] para = { VsDbObjectInst.FolderName, VsConnInst.DataConn.ConnectionName };
				// Reuses the single-object detail message key, filled with the folder name and the
				// connection name.
				AddMessage(CNLS.loadString("TaskGettingDetailsFromDatabase", para));
								
				// Call the VSDbProvider object to execute the command object
				VSCommand rowEnum = VsDbObjectInst.GetDbObjectDetails();
				DataTable dt = rowEnum.GetDataTable();
				
				// Wraps a table that has no DataSet, otherwise returns its owner.
				if (dt.DataSet == null)
				{
					ret = new DataSet();
					ret.Tables.Add(dt);
				}
				else
				{
					ret = dt.DataSet;
				}
				if (dt != null)
				{
              // Customization may replace the table through the ref parameter before naming and
              // caching it.
              VsDbObjectInst.customizeVSDataTableDetails(ref dt);
    	        dt.TableName = VsDbObjectInst.VSCacheElementColumnStr;
				  // Caches through the overload without schema or object names, so the details are
				  // stored for the folder as a whole.
				  VsDbObjectInst.SetDataTableDetailsToVSCache(dt);
				}
				// SUCCESS is notified before the retrieved-details message is added.
				completionCode = (int)TaskCompletionCode.SUCCESS;
				NotifyCompleted((int)TaskCompletionCode.SUCCESS);
				// Message in Message window
				String name = VsDbObjectInst.FolderName;
				String[] param = { name };
				AddMessage(CNLS.loadString("TaskRetrievedDetailsFromDatabase", param));
				
			} 
			catch (DbException dbex)
			{
				// DbException formatting matches the other tasks: message, error code, source.
				errorMessage = "";
				errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " + dbex.Message 
					+ ": " + dbex.ErrorCode + ": " + dbex.Source;
					AddMessage(errorMessage);
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);				
			}

			catch (VSCommandException e)
			{
				errorMessage = "";
				bool printed = false;

				// A wrapped DbException yields message, source and error code; otherwise the
				// command message is templated.
				if ( e.InnerException != null )
				{
					DbException dbe = e.InnerException as DbException;
					if ( dbe != null )
					{
						errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " 
							+ dbe.Message + ": " + dbe.Source + ": " + dbe.ErrorCode;
							printed = true;
					}
				}

				if ( ! printed )
				{
      		        String[] param = { e.Message }; 
					errorMessage = (CNLS.loadString("GeneralErrorWindow", param));
				}
				AddMessage(errorMessage);				
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);				
			}
			catch (Exception e)
			{
				// An exception whose message is exactly "Not implemented for ifx" is swallowed: no
				// message, no completion code and no completion notification, and the method
				// returns null.
				if(string.Compare(e.Message, "Not implemented for ifx") != 0)
				{
					errorMessage = e.Message;
		  	  	    String[] param = { errorMessage }; 
					AddMessage(CNLS.loadString("GeneralErrorWindow", param));
					completionCode = (int)TaskCompletionCode.FAIL;
					NotifyCompleted((int)TaskCompletionCode.FAIL);
				}
			}
			return ret;
		}
		#endregion
	}

/// <summary>
/// Keeps an integer server type fixed at construction and offers default, do-nothing listener
/// behavior that subclasses can override.
/// </summary>
public class TaskServer : TaskListener
	// This class is employed by TaskManger to do "set up and tear down" of Tasks
	//   and to give Completion code a place to go.
	//   it is also the factory for Tasks we want TaskManager to turn in to tasks.
	//   A TaskRequestor makes a GetTask request on the TaskManager.
  {
    #region Private Type(s)/Constant(s)
    /// <summary>
    /// Server type given to the constructor and returned unchanged by GetTaskServerType.
    /// </summary>
    private int myType;
    #endregion

    #region Constructors

			/// <summary>
			/// Protected, so only subclasses can create a server and choose its type.
			/// </summary>
			protected TaskServer (int serverType) : base ()
			{
        myType = serverType;
			}

		#endregion

    #region Methods

      /// <summary>
      /// Returns the type passed to the constructor; it never changes after construction.
      /// </summary>
      public int GetTaskServerType ()
      {
        return myType;
      }

		  #region Task Servers Responsibilities
		  
		    //  we want TaskManager to instantiate the correct task
			   protected virtual Task CreateTask(int taskType, TaskRequestor taskRequestor, TaskManager taskManager)  
         {
  		     // The default creates a base Task that carries this server, the requestor, the
  		     // manager and the task type.
  		     return new Task(this, taskRequestor, taskManager, taskType); 
			     // NOTE: when creating a subclass, call the Task class's related Constructor.
				   //       Do NOT use the default constructor of Task !!

			   }
		  #endregion

		#region TaskListener override methods


			// We are required to implement (override) the following methods because 
			// we are a TaskListener, even though we do nothing specific with them.
		// called by TaskManager to tell us app is shutting down.
		public override void TaskManagerShuttingDown(TaskManager taskManager) { }

		// called by TaskManager when we ask to add task to queue
   		public override Boolean TaskRemovePending(TaskManager taskManager, Task oldTask)
			{ return true; }
		
		#endregion
		#region TaskListener Virtual Methods

     //------------------------------------------------------------------------------
     // Task Server-specific Responsibility to methods that will be used
			//     to "turn out tasks" to other classes
			//------------------------------------------------------------------------------
      public virtual void TaskAdded(TaskManager taskManager, Task newTask)
      { }


		// called by TaskRequestor when we ask to remove oldTask from queue
      public virtual void TaskRemoved(TaskManager taskManager, Task oldTask)
      { }

		#endregion
    #endregion
  }
}
