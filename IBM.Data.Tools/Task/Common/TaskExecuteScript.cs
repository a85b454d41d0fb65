/*
 * Runs a multi-statement script through the base class's ExecuteScript, choosing one of its
 * overloads by whether a transaction and a transaction option were supplied. Run discards the
 * outcome, while RunSync returns the result sets and error text from the same call. Constructors
 * that take a requestor register it as a listener; the others pass a null requestor to the base.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Collections;
using System.Data.Common;

namespace IBM.Data.Tools.Task.Common
{
   /// <summary>
   /// Task that executes a multiple statement script
   /// </summary>
   public class TaskExecuteScript : TaskDbAccess
   {
      /// <summary>
      /// Passed unchanged, along with the script, to every ExecuteScript call.
      /// </summary>
      private string           config;       // provider specific identifier
      private string           script;       // multiple command script
      /// <summary>
      /// When null, the script runs without a transaction and transOption is not consulted.
      /// </summary>
      private DbTransaction    dbTrans;      // transaction instance
      /// <summary>
      /// Only the constructors that take a transaction set this; otherwise it keeps the enum's zero
      /// value, which matters only if DbTrans is later set through the property.
      /// </summary>
      private VSTransactionOption transOption;  // default, none or use trans

      public string Script
      {
         get { return script; }
         set { script = value; }
      }

      public string Config
      {
         get { return config; }
         set { config = value; }
      }

      public DbTransaction DbTrans
      {
         get { return dbTrans; }
         set { dbTrans = value; }
      }

      public VSTransactionOption TransOption
      {
         get { return transOption; }
         set { transOption = value; }
      }

      internal TaskExecuteScript( string script, string config,  TaskServer taskServer, TaskManager taskManager, VSConnection vsConn, int taskType)
         : base(taskServer, null, taskManager, vsConn, taskType)
      {
         this.script = script ;
         this.config = config ;
      }

      internal TaskExecuteScript(string script, string config,  TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, VSConnection vsConn, int taskType)
         : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
      {
         this.script = script ;
         this.config = config ;

         // add a listner
         AddListener( taskRequestorBase );   // started intrnally
      }

      /// <summary>
      /// Joins a transaction the caller supplies and registers the requestor as a listener.
      /// </summary>
      internal TaskExecuteScript( string script, string config, DbTransaction dbTrans, VSTransactionOption transOption, 
         TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, VSConnection vsConn, int taskType)
         : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
      {
         this.script = script ;
         this.config = config ;
         this.dbTrans = dbTrans ;
         this.transOption = transOption ;

         // add a listner
         AddListener( taskRequestorBase );   // started intrnally
      }
      
      internal TaskExecuteScript( string script, string config, DbTransaction dbTrans, VSTransactionOption transOption, 
         TaskServer taskServer, TaskManager taskManager, VSConnection vsConn, int taskType)
         : base(taskServer, null, taskManager, vsConn, taskType)
      {
         this.script = script ;
         this.config = config ;
         this.dbTrans = dbTrans ;
         this.transOption = transOption ;
      }
      
      public override void AddListener(TaskListener listener)
      {
        if (listener == null)
            return;
        string baseClass = listener.GetType().BaseType.ToString(); 
        // Compares the full name of the immediate base type; a requestor of that class gets
        // completion and result set events, and any other listener also gets messages.
        if ( String.Compare( baseClass, "IBM.Data.Tools.db2vtask.TaskRequestor")==0)
        {
            TaskCompletedEvent += new TaskCompletedHandler( listener.TaskCompleted );
            ResultSetEvent += new ResultsetEventHandler( listener.TaskResultSetAdded );
        }
        else 
        {
            TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
            ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
            MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
        }
      }

      public override void Run()
      {
            string errorMessage = null;
            // for the transaction case
            if (DbTrans == null)
            {
                base.ExecuteScript(script, config, out errorMessage);
            }
            else if (transOption != VSTransactionOption.eVSTNone)
            {
                base.ExecuteScript(script, config, dbTrans, transOption, out errorMessage);
            }
            else
            {
                base.ExecuteScript(script, config, dbTrans, out errorMessage);
            }
      }   
      
       /// <summary>
      /// Run the script synchronously and return the result set.
      /// </summary>
      /// <returns></returns>
      public override ArrayList RunSync(out string errorMessage)
      {
         // Each branch replaces this list with whatever ExecuteScript returns, so callers receive
         // the base's list and not this empty one.
         ArrayList arrList = new ArrayList();
         errorMessage = null;

         // for the transaction case
         if (DbTrans == null)
         {
            // Same overload choice as Run; the base call fills errorMessage, which goes back to
            // the caller unchanged.
            arrList = base.ExecuteScript(script, config, out errorMessage);
         }
         else if (transOption != VSTransactionOption.eVSTNone)
         {
            arrList = base.ExecuteScript(script, config, dbTrans, transOption, out errorMessage);
         }
         else
         {
            arrList = base.ExecuteScript(script, config, dbTrans, out errorMessage);
         }

         return arrList;
      }

   }
}
