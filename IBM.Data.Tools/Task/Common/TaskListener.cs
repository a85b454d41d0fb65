using System;
using System.Diagnostics.CodeAnalysis;

namespace IBM.Data.Tools.Task.Common
{
   /// <summary>
   /// A TaskListener is a class that can act as a base class for the receivers of
   /// events from Tasks.
   /// </summary>
   // we need to be able to instantiate a listener class
   [SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
   public class TaskListener
   {
      public TaskListener()
      {
      }

      /// <summary>
      /// Handle TaskCompleted event.
      /// </summary>
      /// <param name="sender">Task object that fired event</param>
      /// <param name="eventData">event data</param>
      /// <returns>false to delete registration in the sender's event list</returns>
      public virtual bool TaskCompleted(Object sender, TaskCompletedEventArgs eventData)
      {
         // Returning true keeps this listener registered with the sender; false asks the sender to
         // drop the registration.
         return true;
      }

      /// <summary>
      /// Handle ResultSetAdded event.
      /// </summary>
      /// <param name="sender">Task object that fired event</param>
      /// <param name="eventData">event data</param>
      /// <returns>false to delete registration in the sender's event list</returns>
      public virtual bool TaskResultSetAdded(Object sender, ResultsetEventArgs eventData)
      {
         // The default keeps the registration, so a listener that ignores result sets stays
         // subscribed for later events.
         return true;
      }

      /// <summary>Handle TaskMessageAdded event.
      /// </summary>
      /// <param name="sender">Task object that fired event</param>
      /// <param name="eventData">event data</param>
      /// <returns>false to delete registration in the sender's event list</returns>
      public virtual bool TaskMessageAdded(Object sender, MessageEventArgs eventData)
      {
         // The default keeps the registration, so message events keep arriving until a subclass
         // returns false.
         return true;
      }

      /// <summary>
      /// Handle TaskManagerShuttingDown event.
      /// </summary>
      /// <param name="taskManager">Task Manager object that fired event</param>
      public virtual void TaskManagerShuttingDown(TaskManager taskManager)
      {
      }

      /// <summary>
      /// Task added event.
      /// </summary>
      /// <param name="sender">The task manager</param>
      /// <param name="eventData">added task event args.</param>
      public virtual bool TaskAdded(Object sender, AddRemoveTaskEventArgs eventData)
      {
         // The default of true keeps this listener subscribed to later task manager events.
         return true;
      }

      /// <summary>
      /// Returns true, if it is safe to go ahead and remove the completed task from scheduler.
      /// </summary>
      /// <param name="taskManager"></param>
      /// <param name="oldTask"></param>
      public virtual bool TaskRemovePending(TaskManager taskManager, Task oldTask)
      {
         // The default never blocks removal; an override returns false to keep a completed task in
         // the scheduler for now.
         return true;
      }

      /// <summary>
      /// Task removed event.
      /// </summary>
      /// <param name="sender">The Task based owner class</param>
      /// <param name="eventData">Base TaskEventArgs that will be 
      /// either TaskCompletedEventArgs or MessageEventArgs</param>
      public virtual bool TaskRemoved(Object sender, AddRemoveTaskEventArgs eventData)
      {
         // The default of true keeps this listener subscribed after a task is removed.
         return true;
      }
   }

   /// <summary>
   /// Adds TaskAdded and TaskRemoved overloads that take the task manager and task directly, next
   /// to the inherited event-args forms.
   /// </summary>
   public class TaskRequestorBase : TaskListener
   {

      ///
      /// Override to take action just prior to shutting down and after shutdown of taskManager is
      /// complete. 
      ///
      /// <param name="taskManager">The taskManager to operate on</param>
      public override void TaskManagerShuttingDown(TaskManager taskManager)
      {
      }

      /// <summary>
      /// Task added event
      /// </summary>
      /// <param name="taskManager">Task manager object that fired event</param>
      /// <param name="newTask">The new task being added</param>
      public virtual void TaskAdded(TaskManager taskManager, Task newTask)
      {
      }

      /// <summary>
      /// At the point this event is raised the Task has already been dequeued from the scheduler.
      /// At this point it is safe to call Task.Dispose() make changes to the overall state
      /// of the thread pool.  The task is guaranteed to be in the Completed state at this 
      /// point.
      /// </summary>
      /// <param name="taskManager">Task manager object that fired event</param>
      /// <param name="oldTask">The task being removed</param>
      public override bool TaskRemovePending(TaskManager taskManager, Task oldTask)
      {
         // No removal is held back here; subclasses that still need the task must override and
         // return false.
         return true;
      }


      /// <summary>
      /// Task removed event
      /// </summary>
      /// <param name="taskManager">Task manager object that fired event</param>
      /// <param name="oldTask">The task being removed</param>
      public virtual void TaskRemoved(TaskManager taskManager, Task oldTask)
      {
      }
   }

   /// <summary>
   /// Override TaskCompleted(), TaskResultSetAdded() and/or TaskMessageAdded() to take
   /// action for tasks for which you register a TaskListener object.
   /// </summary>
   public class TaskRequestor : TaskRequestorBase
   {
      /// <summary>
      /// Concrete, instantiable listener; subclasses override only the events they care about and
      /// inherit true, keep-registered defaults.
      /// </summary>
      public TaskRequestor()
      {
      }
   }

}
