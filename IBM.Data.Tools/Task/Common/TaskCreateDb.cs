/*
 * Creates a database by handing its name, an optional server address, credentials and a logging
 * mode to DB2ConnPool.InternalOperation17, and reports progress through localized messages. The
 * inputs sit in fields that one of three constructors or the properties set, and only the
 * constructor taking a requestor registers a listener. Run catches every exception, turns it into
 * failure messages, sets completionCode to FAIL and notifies listeners.
 */
using System;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using IBM.Data.Tools;

namespace IBM.Data.Tools.Task.Common
{
   /// <summary>
   /// Task that creates a database
   /// </summary>
   public class TaskCreateDb: Task
   {
      // connection for current scirpr task
      private string dbName;
      /// <summary>
      /// Read as "host" or "host:port"; when it is null or only whitespace, Run passes null for
      /// both host and port.
      /// </summary>
      private string serverName;
      private string userName;
      private string password;
      /// <summary>
      /// Passed through unchanged to the create call; only the longest constructor or the property
      /// sets it.
      /// </summary>
      private string loggingMode;
      // provider instance
      private VSProvider vsProviderInst;

      /// <summary>
      /// Database Name
      /// </summary>
      public string DbName
      {
         get
         {
            return dbName;
         }
         set
         {
            dbName = value;
         }
      }

      /// <summary>
      /// Server Name
      /// </summary>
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

      /// <summary>
      /// database username
      /// </summary>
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

      /// <summary>
      /// database password
      /// </summary>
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


      /// <summary>
      /// Logging mode
      /// </summary>
      public string LoggingMode
      {
         get
         {
            return loggingMode;
         }
         set
         {
            loggingMode = value;
         }
      }

      /// <summary>
      /// Provider Instance
      /// </summary>
      public VSProvider VsProviderInst
      {
         get
         {
            return vsProviderInst;
         }
         set
         {
            vsProviderInst = value;
         }
      }

      #region constructors
      /// <summary>
      /// Registers the requestor as a listener right away; the other constructors pass a null
      /// requestor to the base and add no listener.
      /// </summary>
      public TaskCreateDb( string dbName, VSProvider vsProvider, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType)
         : base(taskServer, taskRequestorBase, taskManager,taskType)
      {
         this.dbName = dbName;
         this.vsProviderInst= vsProvider;

         // add listener
         AddListener(taskRequestorBase);
      }

      public TaskCreateDb(string dbName, VSProvider vsProvider, TaskServer taskServer, TaskManager taskManager, int taskType)
         : base(taskServer, null, taskManager, taskType)
      {
         this.dbName = dbName ;
         this.vsProviderInst = vsProvider;
      }

      /// <summary>
      /// The only constructor that sets the server, credentials and logging mode; the others leave
      /// them null, so Run then passes null for host, port, user, password and logging mode.
      /// </summary>
      public TaskCreateDb(string dbName, string serverName, string userName, string password, string loggingoption, VSProvider vsProvider, TaskServer taskServer, TaskManager taskManager, int taskType)
         : base(taskServer, null, taskManager, taskType)
      {
         this.dbName = dbName;
         this.vsProviderInst = vsProvider;
         this.serverName = serverName;
         this.userName = userName;
         this.password = password;
         this.loggingMode = loggingoption;
      }
      #endregion

      /// <summary>
      /// Add a task regestry for completion notification
      /// </summary>
      /// <param name="listener"></param>
      public override void AddListener(TaskListener listener)
      {
        if( listener == null )
          return;

        // Only the listener's immediate base type is checked, with its full name matched through
        // String.Compare returning 0, so a class one level further down takes the else branch and
        // also receives message events.
        string baseClass = listener.GetType().BaseType.ToString(); 

        if ( String.Compare( baseClass, "IBM.Data.Tools.db2vtask.TaskRequestor")==0)
        {
          // its a requestor
          TaskCompletedEvent += new TaskCompletedHandler( listener.TaskCompleted );
          ResultSetEvent += new ResultsetEventHandler( listener.TaskResultSetAdded );
        }
        else 
        {
          // some listener
          TaskCompletedEvent += new TaskCompletedHandler( listener.TaskCompleted );
          ResultSetEvent += new ResultsetEventHandler( listener.TaskResultSetAdded );
          MessageEvent += new MessageEventHandler( listener.TaskMessageAdded );
        }
      }

      /// <summary>
      /// run a task
      /// </summary>
      public override void Run()
      {
         string errMsg ="";
         try
         {
             // The database name is the single argument substituted into the localized
             // Creatingdatabase text.
             AddMessage(CNLS.loadString("Creatingdatabase", new string[]{dbName}));

            // internal operation
            string port = null;
            string hostName = null;
            if (serverName != null && serverName.Trim().Length != 0)
            {
                // Splits on every colon: "dbhost:50000" gives host "dbhost" and port "50000",
                // "dbhost" alone leaves port null, and any part after a second colon is ignored.
                string[] splits = serverName.Split(new Char[]{':'});
                hostName = splits[0];
                if (splits.Length > 1)
                    port = splits[1];
            }
            DB2ConnPool.InternalOperation17(dbName, hostName, port, userName, password, loggingMode);            
            // Reached only if the create call returned without throwing.
            completionCode = (int)TaskCompletionCode.SUCCESS;
            AddMessage(CNLS.loadString("DatabaseCreatedSuccessfully", new string[] { dbName }));
         }
         catch (DbException de)  // provider exceptions are wrapped into a DbException
         {
             errMsg = "";
             // The parts are joined as prefix, exception text, error code, source, while the
             // VSCommandException branch below puts source before error code.
             errMsg += CNLS.loadString("GeneralError") + ": " + de.Message + ": " + de.ErrorCode.ToString()+ ": "+de.Source;
             AddMessage(CNLS.loadString("DatabaseCreateFailed", new string[] { dbName }));
             AddMessage(errMsg);
             completionCode = (int)TaskCompletionCode.FAIL;
             NotifyCompleted((int)TaskCompletionCode.FAIL);  // completed with errors
         }
         catch (VSCommandException vce)
         {
            errMsg = "";

            // check for underlying data exception
            bool RetriveErMsg = false;

            // A wrapped DbException supplies the detailed text; with no inner exception, or one of
            // another type, the flag stays false and the outer message is shown through the
            // GeneralErrorWindow string instead.
            if (vce.InnerException != null)
            {
               DbException dbEx = vce.InnerException as DbException;
               if (dbEx != null)
               {
                  errMsg += CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source +": "+ dbEx.ErrorCode.ToString() ;
                  RetriveErMsg = true;
               }
            }
            if (RetriveErMsg == false)
            {
               errMsg = CNLS.loadString("GeneralErrorWindow", new string[] { vce.Message });
            }
            AddMessage(CNLS.loadString("DatabaseCreateFailed", new string[] { dbName }));
            AddMessage(errMsg);
            completionCode = (int)TaskCompletionCode.FAIL;
            NotifyCompleted((int)TaskCompletionCode.FAIL);  // completed with errors
         }   
         catch(Exception e)  // any other provider exceptions are thrown here
         {
            // Catches every other exception raised inside the try block and wraps the raw message
            // in the GeneralErrorWindow string after the failure line.
            errMsg = e.Message;
            AddMessage(CNLS.loadString("DatabaseCreateFailed", new string[] { dbName }));
            AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] { errMsg }));
            completionCode = (int)TaskCompletionCode.FAIL;
            NotifyCompleted((int)TaskCompletionCode.FAIL);  // completed with errors
         }  // catch
      }    // Run
   }
}
