/*
 * Drops a database by passing its name, an optional server address and credentials to
 * DB2ConnPool.InternalOperation18, with localized messages before and after. The inputs come from
 * one of three constructors or from the properties, and only the constructor taking a requestor
 * registers a listener. Run notifies listeners with SUCCESS once the drop call and its message
 * have gone through, and with FAIL from each catch block after setting completionCode to match.
 */
using System;
using System.Data.Common;
using IBM.Data.Tools;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Task.Common
{
   /// <summary>
   /// Task that Drops a database
   /// </summary>
   public class TaskDropDb: Task
   {
      // connection for current scirpr task
      private string dbName;
      /// <summary>
      /// Read as "host" or "host:port"; when it is null or only whitespace, Run passes null for
      /// both host and port.
      /// </summary>
      private string serverName;
      private string userName;
      /// <summary>
      /// Forwarded as it is to the drop call; null unless the server-aware constructor or the
      /// property sets it.
      /// </summary>
      private string password;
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
      /// Registers the requestor as a listener at once; server, user name and password stay null
      /// unless the properties set them later.
      /// </summary>
      public TaskDropDb( string dbName, VSProvider vsProvider, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType)
         : base(taskServer, taskRequestorBase, taskManager,taskType)
      {
         this.dbName = dbName;
         this.vsProviderInst= vsProvider;

         // add listener
         AddListener(taskRequestorBase);
      }

      /// <summary>
      /// Targets a server with explicit credentials; the base receives a null requestor and no
      /// listener is added here.
      /// </summary>
      public TaskDropDb(string dbName, string serverName, string userName, string password, VSProvider vsProvider, TaskServer taskServer, TaskManager taskManager, int taskType)
         : base(taskServer, null, taskManager, taskType)
      {
            this.dbName = dbName;
            this.vsProviderInst = vsProvider;
            this.serverName = serverName;
            this.userName = userName;
            this.password = password;
      }

      public TaskDropDb(string dbName, VSProvider vsProvider, TaskServer taskServer, TaskManager taskManager, int taskType)
         : base(taskServer, null, taskManager, taskType)
      {
         this.dbName = dbName ;
         this.vsProviderInst = vsProvider;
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

        // Only the immediate base type's full name is matched; a listener derived directly from
        // the requestor class skips message events, and every other listener gets all three.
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
             // Announces the drop with the database name before the call, so the output shows this
             // start line ahead of any success or failure lines.
             AddMessage(CNLS.loadString("Droppingdatabase", new string[] { dbName }));

            // internal operation
            string port = null;
            string hostName = null;
            if (serverName != null && serverName.Trim().Length != 0)
            {
               // "dbhost:50000" yields host "dbhost" and port "50000"; "dbhost" yields host
               // "dbhost" and a null port; further colon-separated parts are dropped.
               string[] splits = serverName.Split(new Char[] { ':' });
               hostName = splits[0];
               if (splits.Length > 1)
                  port = splits[1];
            }
            // Any exception from this call skips the success code, message and notification below
            // and lands in the matching catch block.
            DB2ConnPool.InternalOperation18(dbName, hostName, port, userName, password);
            // Success sets code 1 and notifies listeners of completion.
            completionCode = (int)TaskCompletionCode.SUCCESS;
            AddMessage(CNLS.loadString("DatabaseDroppedSuccessfully", new string[] { dbName }));
            NotifyCompleted((int)TaskCompletionCode.SUCCESS);  // completed successfully
         }
         catch (DbException de)  // provider exceptions are wrapped into a DbException
         {
             errMsg = "";
             // Built from the localized prefix, the exception text, the provider error code and
             // the source, joined by colons.
             errMsg += CNLS.loadString("GeneralError") + ": " + de.Message + ": " + de.ErrorCode.ToString() + ": " + de.Source;
             AddMessage(CNLS.loadString("DatabaseDropFailed", new string[] { dbName }));
             AddMessage(errMsg);
             completionCode = (int)TaskCompletionCode.FAIL;
             NotifyCompleted((int)TaskCompletionCode.FAIL);  // completed with errors
         }
         catch (VSCommandException vce)
         {
            errMsg = "";

            // check for underlying data exception
            bool RetriveErMsg = false;
            // Only a DbException wrapped inside the command exception gives the detailed format;
            // otherwise the command exception's own message is shown through GeneralErrorWindow.
            if (vce.InnerException != null)
            {
               DbException dbEx = vce.InnerException as DbException;
               if (dbEx != null)
               {
                  errMsg += CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString();
                  RetriveErMsg = true;
               }
            }
            if (RetriveErMsg == false)
            {
               errMsg = CNLS.loadString("GeneralErrorWindow", new string[] { vce.Message });
            }
            AddMessage(CNLS.loadString("DatabaseDropFailed", new string[] { dbName }));
            AddMessage(errMsg);
            completionCode = (int)TaskCompletionCode.FAIL;
            NotifyCompleted((int)TaskCompletionCode.FAIL);  // completed with errors
         }   
         catch(Exception e)  // any other provider exceptions are thrown here
         {
            // Handles any other exception; the failure line is followed by the raw message inside
            // the GeneralErrorWindow text.
            errMsg = e.Message;
            AddMessage(CNLS.loadString("DatabaseDropFailed", new string[] { dbName }));
            AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] { errMsg }));
            completionCode = (int)TaskCompletionCode.FAIL;
            NotifyCompleted((int)TaskCompletionCode.FAIL);  // completed with errors
         }  // catch
      }    // Run
   }
}
