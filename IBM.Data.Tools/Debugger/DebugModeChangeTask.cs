using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;

namespace IBM.Data.Tools.Debugger
{
   /// <summary>
   /// ILabelTask to track the status of the debugger before giving the debugging task to the
   /// configured debugger.
   /// </summary>
   [ComVisible(false)]
   [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
   public class DebugModeChangeTask : Task, IVsDebuggerEvents, ILabelTask
   {
      #region Constructor

      //-------------------------------------------------------------------------------
      // The description is used as the ID for this task since the description won't
      // change based on the language.
      //-------------------------------------------------------------------------------
      public DebugModeChangeTask(ResourceID description, DBGMODE expectedMode) : base(description)
      {
         // Only the debugger mode that equals this value completes the task; every other mode
         // change is ignored and the task stays pending.
         m_expectedMode = expectedMode;

         //----------------------------------------------------------------------------
         // Attach this task to listen for debugger mode change events.
         //----------------------------------------------------------------------------
         IVsDebugger vsDebugger = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();

         //----------------------------------------------------------------------------
         // If we have a valid debugger instance, advise it on debugger events.
         //----------------------------------------------------------------------------
         if (null != vsDebugger)
         {
            // When no debugger service is found, no events are advised and m_cookie stays zero, so
            // this task never completes through OnModeChange and only an explicit complete() call
            // can finish it.
            vsDebugger.AdviseDebuggerEvents(this, out m_cookie);
         }
      }

      #endregion

      #region ILabelTask

      //-------------------------------------------------------------------------------
      /// <see cref="Task::Cancel"/>
      //-------------------------------------------------------------------------------
      public override bool canCancel()
      {
         // The task ends only when the expected debugger mode is reached or complete() is called,
         // so callers cannot cancel it.
         return false;
      }

      //-------------------------------------------------------------------------------
      /// <see cref="Task::Cancel"/>
      //-------------------------------------------------------------------------------
      public override bool cancel()
      {
         // Always reports that cancellation did not happen, which keeps this consistent with
         // canCancel returning false.
         return false;
      }

      //-------------------------------------------------------------------------------
      /// <see cref="Task::Run"/>
      //-------------------------------------------------------------------------------
      protected override void run()
      {
      }
      #endregion

      #region IVsDebuggerEvents

#pragma warning disable 1591
      //-------------------------------------------------------------------------------
      /// <see cref="IVsDebuggerEvents::OnModeChange"/>
      //-------------------------------------------------------------------------------
      int IVsDebuggerEvents.OnModeChange(DBGMODE dbgmodeNew)
      {
         //----------------------------------------------------------------------------
         // If we have transitioned to the desired mode, mark this task to be completed
         // and unadvise on debugger events.
         //----------------------------------------------------------------------------
         if (m_expectedMode == dbgmodeNew)
         {
            //-------------------------------------------------------------------------
            // If unadvise fails, we should still mark the task to be complete, hence no
            // throwing of exceptions and/or checking the output.
            //-------------------------------------------------------------------------
            try
            {
               // The service is fetched again here rather than stored, so unadvise goes to
               // whatever debugger instance the package returns now.
               IVsDebugger vsDebugger = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();

               //----------------------------------------------------------------------
               // If we have a valid debugger instance, unadvise it on debugger events.
               //----------------------------------------------------------------------
               if (null != vsDebugger)
               {
                  // m_cookie is the value written by AdviseDebuggerEvents in the constructor;
                  // unadvising stops further mode callbacks so complete() runs at most once per
                  // advise.
                  vsDebugger.UnadviseDebuggerEvents(m_cookie);
                  m_cookie = 0;
               }
            }
            catch (Exception )
            { }

            //----------------------------------------------------------------------------
            // Mark this task to be done and return.
            //----------------------------------------------------------------------------
            complete();
         }
         // Zero is S_OK, and it is returned for every mode, including the ones that are ignored.
         return 0;
      }
#pragma warning restore 1591
      //-------------------------------------------------------------------------------
      /// <summary>
      /// Marks the task as complete.
      /// </summary>
      //-------------------------------------------------------------------------------
      public void complete()
      {
         if (0 != m_cookie)
         {
            try
            {
               IVsDebugger vsDebugger = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();
               if (null != vsDebugger)
               {
                  vsDebugger.UnadviseDebuggerEvents(m_cookie);
               }
            }
            catch (Exception )
            { }
            m_cookie = 0;
         }
         // Status is set before the event is raised, so handlers of OnCompleted already see the
         // task as completed.
         m_status = TaskStatus.Completed;
         OnCompleted(this, new EventArgs());
      }
      #endregion

      #region Member Variables
      private DBGMODE m_expectedMode;
      /// <summary>
      /// Zero until AdviseDebuggerEvents succeeds, and zero again once unadvised.
      /// </summary>
      private uint m_cookie;
      #endregion
   }
}
