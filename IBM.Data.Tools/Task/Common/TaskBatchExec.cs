/*
 * Runs a list of tasks one after another on the calling thread and stops at the first one that
 * reports an error. Listeners are registered as in the other task classes: a listener whose
 * immediate base type is the requestor class gets completion and result set events only, and any
 * other listener also gets message events.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Task.Common
{
   /// <summary>
   /// Task class that executes multiple tasks 
   /// </summary>
   public class TaskBatchExec: TaskDbAccess
   {
      /// <summary>
      /// Tasks in the order they run; Run iterates this list, so it must not be null by the time
      /// Run is called.
      /// </summary>
      private List<Task> tasks;

      public TaskBatchExec( List<Task>tasks, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, VSConnection vsConn, int taskType )
         : base(taskServer, taskRequestorBase, taskManager, vsConn, taskType)
      {
         this.tasks= tasks;

         // add a listner
         AddListener( taskRequestorBase );   // started intrnally
      }

      public TaskBatchExec( List<Task> tasks,  TaskServer taskServer, TaskManager taskManager, VSConnection vsConn, int taskType)
         : base(taskServer, null, taskManager, vsConn, taskType)
      {
         this.tasks = tasks ;
      }

      public override void AddListener(TaskListener listener)
      {
        if (listener == null) return;

        string baseClass = listener.GetType().BaseType.ToString(); 

        if ( String.Compare( baseClass, "IBM.Data.Tools.db2vtask.TaskRequestor")==0)
        {
           TaskCompletedEvent += new TaskCompletedHandler( listener.TaskCompleted );
           ResultSetEvent += new ResultsetEventHandler( listener.TaskResultSetAdded );
        }
        else 
        {
           TaskCompletedEvent += new TaskCompletedHandler( listener.TaskCompleted );
           ResultSetEvent += new ResultsetEventHandler( listener.TaskResultSetAdded );
           MessageEvent += new MessageEventHandler( listener.TaskMessageAdded );
        }
      }
      
      public override void Run()
      {
         string errMsg=null;

         // run each task sync
         foreach( Task task in tasks)
         {
            // look for any errros.
            if (errMsg!=null && errMsg.Length >0)
               break;       // quit if error was seen

            // The result sets that RunSync returns are discarded and only its error text is kept;
            // a non-empty value adds one localized error message and ends the loop on the next
            // pass.
            task.RunSync(out errMsg);
           
            if (errMsg != null  && errMsg.Length>0)
            {
               AddMessage(CNLS.loadString("ErrorwhileexecutingBatchscript")+":"+ errMsg);
            }
         }
      }
   }
}
