using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using TRACEDB2 = IBM.Data.Tools.db2vutlx.CTrace.traceComponents;

namespace IBM.Data.Tools.Debugger
{
   /// <summary>
   /// Central class for collecting and redirecting debug ouput
   /// </summary>
   [ComVisible(false)]
   public partial class DebugOutput
   {

      /// <summary>
      /// Trace component passed to every enter call in this class.
      /// </summary>
      private const TRACEDB2 traceDebugger = (TRACEDB2)(9); // debugger
      private const string fileName = "DebugOutput.cs";

      private struct FileMarks
      {
         /// <summary>
         /// Trace marks must be unique within this file so each trace line can be traced back to
         /// one point in the code.
         /// </summary>
         public const int OutputDebugStringEnter = 1;
         public const int OutputDebugStringExit = 2;

         public const int AddDebugOutputEnter = 3;
         public const int AddDebugOutputExit = 4;

         public const int RemoveDebugOutputEnter = 5;
         public const int RemoveDebugOutputExit = 6;

         public const int OutputDebugStringMessage = 7;
         public const int OutputDebugStringAssert0 = 8;
      }


      // Create the CTrace instances for this file.
      private static IBM.Data.Tools.db2vutlx.CTrace OutputDebugStringTrace = new db2vutlx.CTrace();
      private static IBM.Data.Tools.db2vutlx.CTrace AddDebugOutputTrace = new db2vutlx.CTrace();
      private static IBM.Data.Tools.db2vutlx.CTrace RemoveDebugOutputTrace = new db2vutlx.CTrace();

      /// <summary>
      /// Shared by all callers and guarded by the lock on typeof(DebugOutput); every read and write
      /// happens while that lock is held.
      /// </summary>
      private static IList mDebugOutputList = new ArrayList();

      /// <summary>
      /// Implements static method to output the debug strings.
      /// </summary>
      /// <param name="message">the message to output</param>
      public static void OutputDebugString(string message)
      {
         OutputDebugStringTrace.enter("DebugOutput.OutputDebugString(String)", traceDebugger, 2, fileName, FileMarks.OutputDebugStringEnter);
         OutputDebugStringTrace.text(FileMarks.OutputDebugStringMessage, message);

         bool lockTaken = false;
         try 
         {
            // Passing lockTaken by ref lets the finally block release the lock only if it was
            // actually acquired.
            Monitor.Enter(typeof(DebugOutput), ref lockTaken);
            // With no registered outputs the assert is traced, but the loop simply runs zero times
            // and the message is dropped.
            OutputDebugStringTrace.assert(mDebugOutputList.Count > 0, FileMarks.OutputDebugStringAssert0, "mDebugOuputList is empty");

            foreach(IDebugOutput item in mDebugOutputList)
            {
               try
               {
                  // Outputs are called while the lock is held, so an output that calls
                  // AddDebugOutput or RemoveDebugOutput on another thread will block until this
                  // loop finishes.
                  item.outputDebugString(message);
               }
               catch(System.Runtime.InteropServices.COMException)
               {
               }
            }
         }
         finally
         {
            // Trace exit runs after the lock is released, so tracing is not done while the lock is
            // held.
            if(lockTaken)
               Monitor.Exit(typeof(DebugOutput));
         }

         OutputDebugStringTrace.exit(FileMarks.OutputDebugStringExit, 0);
      }

      /// <summary>
      /// Output the debug string specified by the resource ID
      /// </summary>
      /// <param name="resourceId"></param>
      public static void OutputDebugString(ResourceID resourceId)
      {
         // A newline is appended here, whereas the string overload sends the message exactly as
         // given.
         OutputDebugString(resourceId.LoadString() + "\n");
      }

      /// <summary>
      /// Output the debug string specified by the resource ID. This method handles string format.
      /// </summary>
      /// <param name="resourceId"></param>
      /// <param name="arguments"></param>
      public static void OutputFormattedDebugString(ResourceID resourceId, object[] arguments)
      {
         // Throws FormatException if the resource string's placeholders need more arguments than
         // are supplied.
         OutputDebugString(string.Format(resourceId.LoadString(), arguments) + "\n");
      }

      /// <summary>
      /// Add an IDebugOutput implementation to the debug string redirection list.
      /// </summary>
      /// <param name="output">IDebugOutput implementation</param>
      public static void AddDebugOutput(IDebugOutput output)
      {
         AddDebugOutputTrace.enter("DebugOutput.AddDebugOutput(IDebugOutput)", traceDebugger, 2, fileName, FileMarks.AddDebugOutputEnter);

         // A null output is ignored, but the enter and exit trace lines are still written.
         if(output != null)
         {
            bool lockTaken = false;
            try
            {
               Monitor.Enter(typeof(DebugOutput), ref lockTaken);
               // Prevents duplicates, so each output receives each message once.
               if(!mDebugOutputList.Contains(output))
               {
                  mDebugOutputList.Add(output);
               }
            }
            finally
            {
               if(lockTaken)
                  Monitor.Exit(typeof(DebugOutput));
            }
         }

         AddDebugOutputTrace.exit(FileMarks.AddDebugOutputExit, 0);
      }

      /// <summary>
      /// Remove an IDebugOutput implementation to the debug string redirection list.
      /// </summary>
      /// <param name="output">IDebugOutput implementation</param>      
      public static void RemoveDebugOutput(IDebugOutput output)
      {
         RemoveDebugOutputTrace.enter("DebugOutput.RemoveDebugOutput(IDebugOutput)", traceDebugger, 2, fileName, FileMarks.RemoveDebugOutputEnter);

         if(output != null)
         {
            bool lockTaken = false;
            try
            {
               Monitor.Enter(typeof(DebugOutput), ref lockTaken);
               // Loops until every copy is gone, because ArrayList.Remove deletes only the first
               // match; removing an output that is not registered does nothing.
               while(mDebugOutputList.Contains(output))
               {
                  mDebugOutputList.Remove(output);
               }
            }
            finally
            {
               if(lockTaken)
                  Monitor.Exit(typeof(DebugOutput));
            }
         }

         RemoveDebugOutputTrace.exit(FileMarks.RemoveDebugOutputExit, 0);
      }
   }
}
