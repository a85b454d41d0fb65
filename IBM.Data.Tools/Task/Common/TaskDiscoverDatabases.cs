/*
 * Runs a database discovery for one server as a task and reports the outcome to its listeners. A
 * constructor stores the discovery object and the connection details, and subscribes the requestor
 * when one is given. Run asks the discovery object for a DataSet and publishes it as a result set
 * when it holds rows. It then sets completionCode and notifies completion with SUCCESS or FAIL.
 * Progress and error texts go out as localized messages that carry the server name.
 */
using System;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskDiscoverDatabases: Task
    {	
		VSDiscoveryDatabases vsDiscoveryInst;	
		string serverName;
		string userName;
		string password;
		string serverport;
		
        public VSDiscoveryDatabases VsDiscoveryInst
		{
			get
			{
				return vsDiscoveryInst;
			}	
			set
			{
				vsDiscoveryInst = value;
			}	
		}
         
        public string ServerName
		{
			get
			{
				return serverName;
			}	
			set
			{
				serverName = value;
			}	
		}

	    public string UserName 
		{
			get 
			{
				return userName;
			}
			set 
			{
				userName = value;
			}
		}

        public string Password 
		{
			get 
			{
				return password;
			}
			set 
			{
				password = value;
			}
		}

		public string ServerPort
		{
			get 
			{
				return serverport;
			}
			set 
			{
				serverport = value;
			}
		}
		
		/// <summary>
		/// With this constructor, port, user name and password stay null and are passed to the
		/// discovery call as null.
		/// </summary>
		public TaskDiscoverDatabases(VSDiscoveryDatabases vsDiscovery, string serverName, 
			TaskServer taskServer, TaskRequestorBase taskRequestorBase, 
			TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType) 
		{
			vsDiscoveryInst = vsDiscovery;
			this.serverName = serverName;
			AddListener(taskRequestorBase);
		}				

		public TaskDiscoverDatabases(VSDiscoveryDatabases vsDiscovery, string serverName, string port, string username, string password,
			TaskServer taskServer, TaskRequestorBase taskRequestorBase,
			TaskManager taskManager, int taskType)
			: base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			vsDiscoveryInst = vsDiscovery;
			this.serverName = serverName;
			this.serverport = port;
			this.userName = username;
			this.password = password;
			AddListener(taskRequestorBase);
		}

		/// <summary>
		/// Passes no requestor to the base and subscribes nobody, so listeners must be added later
		/// through AddListener.
		/// </summary>
		public TaskDiscoverDatabases(VSDiscoveryDatabases vsDiscovery, string serverName, 
			TaskServer taskServer, 
			TaskManager taskManager, int taskType)
            : base(taskServer, null, taskManager, taskType)
		{
			vsDiscoveryInst = vsDiscovery;
			this.serverName = serverName;
		}				
		
		/// <summary>
		/// A listener whose direct base type is named exactly IBM.Data.Tools.db2vtask.TaskRequestor
		/// (case-sensitive) hears only completion and result sets; every other listener hears
		/// messages too. A null listener is ignored. Only the immediate base type is compared, so a
		/// deeper subclass takes the second branch.
		/// </summary>
		public override void AddListener(TaskListener listener)
		{
            if (listener != null)
            {
				string sType = listener.GetType().BaseType.ToString();
				if (string.Compare(sType, "IBM.Data.Tools.db2vtask.TaskRequestor", false)==0)
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent +=new ResultsetEventHandler(listener.TaskResultSetAdded);
					
				}else
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
					MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}

        public override void Run()
        {					
			System.Data.DataSet dsResults = null;
			try
			{							
				string[] args = {serverName};
				AddMessage(CNLS.loadString("TaskGettingDatabases", args));
				dsResults = vsDiscoveryInst.GetDiscoveredObjectDataSet(serverName, serverport, userName, password);
				// Success needs a non-null DataSet whose first table has at least one row. A
				// DataSet with no tables, or with an empty first table, completes as FAIL with the
				// no-databases message.
				if ((dsResults != null) && (dsResults.Tables.Count > 0) && (dsResults.Tables[0].Rows.Count > 0))
				{
					AddResultSet(dsResults);
					string[] args3 = {serverName};
					AddMessage(CNLS.loadString("TaskRetrievedDatabases", args3));
                    // completionCode is set before NotifyCompleted, so it already holds the
                    // outcome when listeners are called.
                    completionCode = (int)TaskCompletionCode.SUCCESS;
					NotifyCompleted((int)TaskCompletionCode.SUCCESS);
				}else
				{
					string[] args1 = {serverName };
					AddMessage(CNLS.loadString("TaskDiscoveryNoDbsDiscovered", args1));
                    completionCode = (int)TaskCompletionCode.FAIL;
					NotifyCompleted((int)TaskCompletionCode.FAIL);
				}
			}
			catch (Exception exc)
			{
				// Any exception, whether from loading a message or from discovery, ends as FAIL;
				// the message sent carries only the server name, not the exception text.
				string sMessage = exc.Message;
				string[] args2 = {serverName };
				AddMessage(CNLS.loadString("TaskErrorRetrievingDbs", args2));
                completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
			}			
        }       
    }
}
