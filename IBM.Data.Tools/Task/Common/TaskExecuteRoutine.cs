/*
 * Runs one stored procedure or function through a prepared command and returns its result as a
 * DataSet, optionally inside a transaction that also covers pre- and post-execution scripts. Run
 * and RunSync both go through executeRoutine, which opens the connection if needed, runs the pre
 * script, the routine and the post script in that order, commits, and then notifies listeners of
 * success. On any failure it rolls back the transaction if one was begun, sets completionCode to
 * FAIL and notifies listeners; afterwards it closes the connection only if it opened it.
 */
using System;
using System.Collections;

using System.Data;
using System.Data.Common;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools;

namespace IBM.Data.Tools.Task.Common
{
   /// <summary>
   /// Task that executes a Procedure or function with settings.
   /// </summary>
   public class TaskExecuteRoutine: TaskDbAccess
   {
      /// <summary>
      /// Supplies the command to run, the transaction option and the optional pre and post scripts
      /// that executeRoutine reads.
      /// </summary>
      public readonly RuntimeSettingsRoutine RuntimeSettings;    // routine settings
      public readonly ObjectType RoutineType;                    // routine type
      
      // flag to build the connection without timeout
      // for example, for discovery task is that we don't want
      // any CLI timeout for it - should use 0
      private bool bIgnoreTimeout;
      /// <summary>
      /// When false, the DataSet is still returned to the caller but no result set event is raised.
      /// </summary>
      private bool bDisplayGrid = true;		//By default result set will be displayed

      /// <summary>
      /// Internal constructor that registers the requestor as a listener; the public constructors
      /// pass a null requestor and register nothing.
      /// </summary>
      internal TaskExecuteRoutine(ObjectType routineType, RuntimeSettingsRoutine settings, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, VSConnection vsConn, int taskType)
         : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
      {
         this.RoutineType= routineType;
         this.RuntimeSettings= settings;

         AddListener(taskRequestorBase);   // started intrnally
      }
      public TaskExecuteRoutine(ObjectType routineType, RuntimeSettingsRoutine settings, TaskServer taskServer, TaskManager taskManager, VSConnection vsConn, int taskType)
         : base(taskServer, null, taskManager, vsConn, taskType)
      {
         this.RoutineType= routineType;
         this.RuntimeSettings = settings;
      }

      /// <summary>
      /// Same as the constructor above, but lets the caller ask GetDataSet to ignore the timeout.
      /// </summary>
      public TaskExecuteRoutine(ObjectType routineType, RuntimeSettingsRoutine settings, TaskServer taskServer, TaskManager taskManager, VSConnection vsConn, int taskType, bool ignoreTimeout)
          : base(taskServer, null, taskManager, vsConn, taskType)
      {
          this.RoutineType = routineType;
          this.RuntimeSettings = settings;
          this.bIgnoreTimeout = ignoreTimeout;
      }


	  /// <summary>
	  /// Display Grid or not
	  /// </summary>
	  public bool DisplayGrid
	  {
		  get
		  {
			  return bDisplayGrid;
		  }
		  set
		  {
			  bDisplayGrid = value;
		  }
	  }
      /**
       * Add customer as a Listener and register it with the source task
       * Task adds listener and notify them Task events like completion/
       * error, notice etc
       */
      public override  void AddListener (TaskListener listener)
      {
          if( listener == null )
              return;

         // Only the immediate base type's full name is compared; such requestors get completion
         // and result set events, and every other listener also gets message events.
         string baseClass = listener.GetType().BaseType.ToString(); 
       
         if ( String.Compare( baseClass, "IBM.Data.Tools.db2vtask.TaskRequestor")==0)
         {
             TaskCompletedEvent += new TaskCompletedHandler( listener.TaskCompleted );
             ResultSetEvent += new ResultsetEventHandler( listener.TaskResultSetAdded );
         }
         else 
         {
            // its someother listener - eg. Output window 
            TaskCompletedEvent += new TaskCompletedHandler( listener.TaskCompleted );
            ResultSetEvent += new ResultsetEventHandler( listener.TaskResultSetAdded );
            MessageEvent += new MessageEventHandler( listener.TaskMessageAdded );
         }
      }    // AddListener

      public override void Run()
      {
         string errorMessage = null;
         executeRoutine(out errorMessage);
      }   

      /// <summary>
      /// The list holds a single element, the DataSet from executeRoutine, which may be null; a
      /// failure is reported through errorMessage.
      /// </summary>
      public override ArrayList RunSync(out string errorMessage)
      {
         ArrayList arrList = new ArrayList();
         errorMessage = null;
         arrList.Add(executeRoutine(out errorMessage));
         return arrList;
      }
      
      private DataSet executeRoutine(out string errorMessage)
      {
         DataSet dsReturn = null;
         // Set only when this method opened the connection, so a connection that was already open
         // on entry is left open for its owner.
         bool closeConnection = false;
         errorMessage = null;

          DbTransaction tran = null;
         try
         {
            if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
            {
               VsConnInst.DbConnectionInst.Open();
               closeConnection = true;
            }

            // run the command
            // use a transaction in case specified
            if (RuntimeSettings.TransactionOption != VSTransactionOption.eVSTNone)
            {
               // The transaction is begun on the routine command's own connection and attached to
               // that command; the same transaction is passed to both scripts, so all three commit
               // or roll back together.
               tran = RuntimeSettings.RunRtnCommand.DbCommandInst.Connection.BeginTransaction();
               RuntimeSettings.RunRtnCommand.DbCommandInst.Transaction = tran; 
            }

            // show message
            ArrayList routineName = SQLIdentifierFormatter.ParseUserIdentifiers(RuntimeSettings.RunRtnCommand.DbCommandInst.CommandText);
            if (routineName != null && routineName.Count == 2)
            {
               AddMessage(CNLS.loadString("TaskExecutingRoutine", new string[] { SQLIdentifierFormatter.FormatModelIdentifier((string) routineName[0]) + "." + SQLIdentifierFormatter.FormatModelIdentifier((string) routineName[1])}));
            }
            // pre execution script
            if (RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length != 0)
            {
               AddMessage("Executing Pre Exec Script");

               if (tran == null)
               {
                  ExecuteScript(RuntimeSettings.PreExecScript, null, out errorMessage);
               }
               else
               {
                  // A script error reported in errorMessage stops the routine from running next.
                  ExecuteScript(RuntimeSettings.PreExecScript, null, tran, out errorMessage);
               }
               // A script reports its error in errorMessage rather than by throwing; rethrowing it
               // sends control to the general catch block, which rolls back and reports the
               // failure.
               if (!String.IsNullOrEmpty(errorMessage))
                  throw new Exception(errorMessage);
               
               AddMessage("Pre Exec Script completed");
            }

            // A null DataSet skips the result set event.
            dsReturn = RuntimeSettings.RunRtnCommand.GetDataSet(bIgnoreTimeout);
            if (dsReturn != null && DisplayGrid)
            {
               AddResultSet(dsReturn);
            }

            // post execution script
            if (RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length != 0)
            {
               AddMessage("Executing Post Exec Script");

               if (tran == null)
               {
                  ExecuteScript(RuntimeSettings.PostExecScript, null, out errorMessage);
               }
               else
               {
                  ExecuteScript(RuntimeSettings.PostExecScript, null, tran, out errorMessage);
               }
               // A post script error also rolls back, undoing the routine's work when a
               // transaction is in use, even though its result set may already have gone to
               // listeners.
               if (!String.IsNullOrEmpty(errorMessage))
                  throw new Exception(errorMessage);
               
               AddMessage("Post Exec Script completed");
            }

            // Commit comes after both scripts, so under a transaction nothing from the pre script,
            // routine or post script is committed unless all three succeed.
            if( tran != null ) 
               tran.Commit();

            // Notify the completion and result set - for now result should be last/only
            completionCode = (int)TaskCompletionCode.SUCCESS;
            NotifyCompleted( (int)TaskCompletionCode.SUCCESS );

            AddMessage( CNLS.loadString("executedSuccessfully"));
         }
         catch (DbException de)
         {
            errorMessage = "";
            // The parts are ordered prefix, exception text, error code, source; the
            // VSCommandException branch below puts source before error code.
            errorMessage += CNLS.loadString("GeneralError") + ": " + de.Message + ": " + de.ErrorCode.ToString()+ ": "+ de.Source;

            AddMessage( errorMessage);

            if( tran != null ) 
               tran.Rollback();

            // Notify the completion
            completionCode = (int)TaskCompletionCode.FAIL;

            NotifyCompleted( (int)TaskCompletionCode.FAIL );  // completed with errors
         }
         catch (VSCommandException ve)
         {
            errorMessage = "";

            // check for underlying data exception
            bool RetriveErMsg = false;

            if (ve.InnerException != null)
            {
               DbException dbEx = ve.InnerException as DbException;
               if (dbEx != null)
               {
                  errorMessage +=  CNLS.loadString("GeneralError")+ ": " + dbEx.Message + ": " + dbEx.Source + ": "+dbEx.ErrorCode.ToString();
                  RetriveErMsg = true;
               }
            }
            // Without an inner DbException, the command exception's message is shown through the
            // GeneralErrorWindow string.
            if (RetriveErMsg == false)
            {
               errorMessage = CNLS.loadString("GeneralErrorWindow", new string[] { ve.Message });
            }

            if( tran != null ) 
               tran.Rollback();

            AddMessage( errorMessage );
            
            // Notify the completion
            completionCode = (int)TaskCompletionCode.FAIL;

            NotifyCompleted( (int)TaskCompletionCode.FAIL );  // completed with errors
         }
         catch(Exception e)
         {
             errorMessage = e.Message;
             AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] { errorMessage }));
            
            if( tran != null ) 
               tran.Rollback();

            completionCode = (int)TaskCompletionCode.FAIL;

            NotifyCompleted( (int)TaskCompletionCode.FAIL );  // completed with errors

         }
         finally
         {
            // Runs after success and failure alike, undoing the open done at the start of the try
            // block.
            if (closeConnection)
            {
               VsConnInst.DbConnectionInst.Close();
            }
         }
         return dsReturn;
      }

   }    // end The class

}    // end Namespace IBM.Data.Tools.Task.Common
