/*
 * Runs the scripts of a routine definition around a channel read, in three variants. Run only
 * reports, CollectResults returns what GetChannel produced, and TakeMessages also returns error
 * text. Each variant checks the connection and calls GetState when the definition's commit mode is
 * nonzero. It then runs PreScript, calls GetChannel, runs the text in Alias as the post script and
 * ends the transaction with the commit mode, disposing connections at the end. Two private helpers
 * build comma-separated text from the definition's input parameters, one as typed values and one
 * as plain literals.
 */
using System;
using System.Collections;
using System.Data;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Db2Vdbax;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities;

namespace IBM.Data.Tools.Tasks {
   #region "ExecuteRoutineTask"
   /// <summary>
   /// ExecuteRoutineTask - runs the pre and post exec scripts of a routine definition
   /// and ends the transaction with the commit mode of the definition.
   /// </summary>
   public class ExecuteRoutineTask : DbAccessTask {
      #region "ExecuteRoutineTask Data Members"
      /// <summary>
      /// Routine definition whose CommitMode, PreScript, Alias and Parameters drive every run and
      /// both text helpers.
      /// </summary>
      public readonly RoutineDefinition Script;
      public readonly string RoutineName;
      public readonly ObjectType RoutineKind;
      /// <summary>
      /// Defaults to true and can be changed through IsEnabled.
      /// </summary>
      private bool isEnabled = true;

      /// <summary>
      /// Static logger shared by all instances; CollectResults writes its entry and exit records
      /// here.
      /// </summary>
      private static TraceLog traceLogger = new TraceLog();
      #endregion

      #region "Constructor"
      /// <summary shortDescription="">
      /// constructor
      /// </summary>
      /// <param name="PasRoutineName">name of routine</param>
      /// <param name="PanRoutineKind">type of routine</param>
      /// <param name="PaScript">routine definition with scripts and parameters</param>
      /// <param name="PanSessionFactory">session factory</param>
      /// <param name="PanListener">listener that is attached to the task</param>
      /// <param name="PanBroker">event broker</param>
      /// <param name="PanCommitFrequency">frequency of commits</param>
      public ExecuteRoutineTask(string PasRoutineName,
                             ObjectType PanRoutineKind,
                             RoutineDefinition PaScript,
                             SessionFactory PanSessionFactory,
                             NullListener PanListener,
                             EventBroker PanBroker,
                             int PanCommitFrequency)
         : base(PanSessionFactory, PanListener, PanBroker, PanCommitFrequency) {
         this.RoutineName = PasRoutineName;
         this.RoutineKind = PanRoutineKind;
         this.Script = PaScript;
         // Attaches the listener's callbacks at construction; a null listener adds nothing.
         this.OnAttached((DebugListener)PanListener);
      }//ExecuteRoutineTask
      #endregion

      #region "Properties"
      /// <summary PropertyDescription="">
      /// gets/sets whether the task is enabled
      /// </summary>
      public bool IsEnabled {
         get {
            return isEnabled;
         }
         set {
            isEnabled = value;
         }
      }
      #endregion

      #region "Methods"

      ///<summary PropertyDescription="">
      ///Attaches the callbacks of the given listener to this task.
      ///</summary>
      ///<param name="PetTask">DebugListener</param>
      public override void OnAttached(DebugListener PetTask) {
         if (PetTask != null) {
            // Only an exact match of the listener's direct base type name with TaskRequestor skips
            // the string callback.
            string ll_ClassType = PetTask.GetType().BaseType.ToString();
            if (
               ll_ClassType.Equals("IBM.Data.Tools.DebugTasks.TaskRequestor")
               ) {

               // Handlers are combined with +, so earlier subscribers stay attached.
               this.SetIntCallback(this.GetIntCallback() + new DebugSession.IntHandler(PetTask.OnIntEvent));
               this.SetDataSetCallback(this.GetDataSetCallback() + new DebugSession.DataSetHandler(PetTask.OnDataSetEvent));

            }//if
            else {
               // Other listeners also receive string events, besides the int and dataset events.
               this.SetIntCallback(this.GetIntCallback() + new DebugSession.IntHandler(PetTask.OnIntEvent));
               this.SetDataSetCallback(this.GetDataSetCallback() + new DebugSession.DataSetHandler(PetTask.OnDataSetEvent));
               this.SetStringCallback(this.GetStringCallback() + new DebugSession.StringHandler(PetTask.OnStringEvent));
            }//else
         }//if
      }//OnAttached

      /// <summary shortDescription="">
      /// Runs the pre and post exec scripts and ends the transaction
      /// with the commit mode of the routine definition.
      /// </summary>
      public override void Run() {

         try {
            // Checks the connection before any script runs.
            GetSqlastmt().GetConnectionStatus();
            // A commit mode of 0 skips both GetState and EndTransaction, so this task then does
            // not end the transaction itself.
            if (this.Script.CommitMode != 0) {
               this.GetState();
            }//if
            // The pre script runs only when it is non-null and non-empty, with progress lines
            // added before and after it.
            if (this.Script.PreScript != null && this.Script.PreScript.Length > 0) {
               this.AddCommandText("Executing Pre Exec Script");
               this.RunScript(this.Script.PreScript);
               this.AddCommandText("Pre Exec Script completed");
            }//if
            // Run calls GetChannel between the two scripts but discards its result.
            this.GetChannel();
            // The text held in Alias is run as the post script under the same non-null, non-empty
            // rule.
            if (this.Script.Alias != null && this.Script.Alias.Length > 0) {
               this.AddCommandText("Executing Post Exec Script");
               this.RunScript(this.Script.Alias);
               this.AddCommandText("Post Exec Script completed");
            }//if
            if (this.Script.CommitMode != 0) {
               // Ends the transaction with the mode stored in the definition, after both scripts.
               this.EndTransaction(this.Script.CommitMode);
            }//if
            // State 1 and ReportCode(1) signal success to the callbacks.
            this.state = 1;
            this.ReportCode(1);
         }//try 
         catch (DB2Exception dbe) {
            // Each DB2 error is listed with its index, message, native error, source and SQLSTATE.
            for (int ikd = 0; ikd < dbe.Errors.Count; ikd++) {
               AddCommandText(ikd + ": " + Common.CNLS.loadString("GeneralError") + ": "
                                    + dbe.Errors[ikd].Message + ": " + dbe.Errors[ikd].NativeError + ": "
                                    + dbe.Errors[ikd].Source + ": " + dbe.Errors[ikd].SQLState);
            }//for
            this.state = 2;
            this.ReportCode(2);
         }//catch
         catch (Exception dbe) {
            // A non-DB2 failure is shown with its message only.
            string[] args = { dbe.Message };
            AddCommandText(Common.CNLS.loadString("GeneralErrorWindow", args)); 
            this.state = 2;
            this.ReportCode(2);
         }
         finally {
            // Connections are disposed whether the run succeeded or failed.
            if (GetSqlastmt() != null)
               GetSqlastmt().DisposeConnections();
         }
      }//Run


      /// <summary shortDescription="">
      /// Runs the pre and post exec scripts, collects the results and ends
      /// the transaction with the commit mode of the routine definition.
      /// </summary>
      public override ArrayList CollectResults() 
      {
         // Records entry into the routine run in the trace log.
         traceLogger.TraceEntry("RunSync", TraceLog.TraceLevel.Entry, 1, "TaskExecuteRoutine.cs", 10);

         // Returned empty when a failure happens before GetChannel completes.
         ArrayList returnText = new ArrayList();

         try 
         {
            GetSqlastmt().GetConnectionStatus();
            if (this.Script.CommitMode != 0)
            {
               this.GetState();
            }//if
            if (this.Script.PreScript != null && this.Script.PreScript.Length > 0)
            {
               this.AddCommandText("Executing Pre Exec Script");
               this.RunScript(this.Script.PreScript);
               this.AddCommandText("Pre Exec Script completed");
            }//if
            // The channel result read between the two scripts is what this method returns.
            returnText = this.GetChannel();
            if (this.Script.Alias != null && this.Script.Alias.Length > 0)
            {
               this.AddCommandText("Executing Post Exec Script");
               this.RunScript(this.Script.Alias);
               this.AddCommandText("Post Exec Script completed");
            }//if
            if (this.Script.CommitMode != 0)
            {
               this.EndTransaction(this.Script.CommitMode);
            }//if
            this.state = 1;
            this.ReportCode(1);
         }//try 
         catch (DB2Exception) {
            // when there's a DB2 error, we don't want to continue, rollback
            this.EndTransaction(DbCommitRollback.Rollback);
            // State 2 is set after the rollback. An exception thrown by the rollback leaves the
            // method before this, after the finally block disposes connections.
            this.state = 2;
            this.ReportCode(2);
         }//catch
         catch (Exception) {
            // when there's a NON-DB2 error, we don't want to continue, rollback
            this.EndTransaction(DbCommitRollback.Rollback);
            this.state = 2;
            this.ReportCode(2);
         }
         finally {
            if (GetSqlastmt() != null)
               GetSqlastmt().DisposeConnections();
         }
         traceLogger.TraceExit(20, 0);
         // On success this holds the GetChannel result even if the post script produced more
         // output.
         return returnText;
      }//CollectResults


      /// <summary shortDescription="">
      /// Runs the pre and post exec scripts, collects the results and ends
      /// the transaction with the commit mode of the routine definition.
      /// The error text is returned in err.
      /// </summary>
      public override ArrayList TakeMessages(out string err) {

         ArrayList returnText = new ArrayList();
         // Stays null on success so callers can test it for an error.
         err = null;
         try {
            GetSqlastmt().GetConnectionStatus();
            if (this.Script.CommitMode != 0)
            {
               this.GetState();
            }//if
            if (this.Script.PreScript != null && this.Script.PreScript.Length > 0)
            {
               this.AddCommandText("Executing Pre Exec Script");
               this.RunScript(this.Script.PreScript);
               this.AddCommandText("Pre Exec Script completed");
            }//if
            returnText = this.GetChannel();
            if (this.Script.Alias != null && this.Script.Alias.Length > 0)
            {
               this.AddCommandText("Executing Post Exec Script");
               this.RunScript(this.Script.Alias);
               this.AddCommandText("Post Exec Script completed");
            }//if
            if (this.Script.CommitMode != 0)
            {
               this.EndTransaction(this.Script.CommitMode);
            }//if
            this.state = 1;
            this.ReportCode(1);
         }//try
         catch (DB2Exception dbe) {
            // Error entries are concatenated with no separator between entries, as in the drop
            // task.
            err = "";
            for (int ikd = 0; ikd < dbe.Errors.Count; ikd++) {
               err += ikd + ": " + Common.CNLS.loadString("GeneralError") + ": "
                                    + dbe.Errors[ikd].Message + ": " + dbe.Errors[ikd].NativeError + ": "
                                    + dbe.Errors[ikd].Source + ": " + dbe.Errors[ikd].SQLState;
            }//for
            this.EndTransaction(DbCommitRollback.Rollback);
            this.state = 2;
            this.ReportCode(2);
         }//catch
         catch (Exception dbe) {
            // Any other failure returns its message and then rolls back.
            err = dbe.Message;
            this.EndTransaction(DbCommitRollback.Rollback);
            this.state = 2;
            this.ReportCode(2);
         }
         finally {
            if (GetSqlastmt() != null)
               GetSqlastmt().DisposeConnections();
         }
         // Holds the GetChannel result when it was reached, otherwise an empty list.
         return returnText;

      }//TakeMessages

      /// <summary>
      /// Appends, for each Input or InputOutput parameter, its type text and value in parentheses,
      /// separated by commas. Other directions are skipped, and a null Parameters leaves insertLine
      /// unchanged.
      /// </summary>
      private void SetGetClauses(ref string insertLine) {

         // the IN and INOUT parameters, each with its type name
         bool firstTime = true;
         if (Script.Parameters != null) {
            foreach (DB2Parameter dbpa in Script.Parameters) {
               if (dbpa.Direction != ParameterDirection.Input && dbpa.Direction != ParameterDirection.InputOutput) {
                  continue;
               }
               // The comma goes before every counted parameter except the first, so skipped
               // parameters leave no empty slots.
               if (firstTime) {
                  firstTime = false;
               }//if
               else {
                  insertLine += ",";
               }//else
               string typeText = ParameterTextFormatter.GetTypeText(dbpa.DB2Type);
               // Empty type text is replaced by the default type text.
               if (string.Compare(typeText, ParameterTextFormatter.EmptyTypeText) == 0) {
                  typeText = ParameterTextFormatter.DefaultTypeText;
               }//if
               switch (dbpa.DB2Type) {
                  case DB2Type.SmallInt:
                  case DB2Type.Integer:
                  case DB2Type.BigInt:
                  case DB2Type.Double:
                  case DB2Type.Decimal:
                  case DB2Type.Numeric:
                     // Numeric kinds are written unquoted, so an Integer parameter with value 5
                     // becomes typeText(5).
                     insertLine += typeText + "(" + dbpa.Value.ToString() + ")";
                     break;
                  default:
                     // Other kinds are quoted with single quotes doubled, so the value O'Neil
                     // becomes typeText('O''Neil').
                     insertLine += typeText + "('" + dbpa.Value.ToString().Replace("'", "''") + "')";
                     break;

               }//switch
            }//foreach iterator
         }//if dbpArray
      }//SetGetClauses()

      /// <summary>
      /// Appends the values of the Input and InputOutput parameters as a comma-separated list of
      /// plain literals, with no type text.
      /// </summary>
      private void SetInClauses(ref string insertLine)
      {
         // the values of the IN and INOUT parameters
         bool firstTime = true;
         if (Script.Parameters != null) {
            foreach (DB2Parameter dbpa in Script.Parameters) 
            {
               if (dbpa.Direction != ParameterDirection.Input && dbpa.Direction != ParameterDirection.InputOutput) 
               {
                  continue;
               }//if
               if (firstTime) 
               {
                  firstTime = false;
               }//if
               else 
               {
                  insertLine += ",";
               }//else
               switch (dbpa.DB2Type) {
                  case DB2Type.SmallInt:
                  case DB2Type.Integer:
                  case DB2Type.BigInt:
                  case DB2Type.Double:
                  case DB2Type.Decimal:
                  case DB2Type.Numeric:
                     // Numeric kinds are written as their unquoted ToString text.
                     insertLine += dbpa.Value.ToString();
                     break;
                  default:
                     string quotedValue = dbpa.Value.ToString();
                     // The text passes through escapeSingleQuotes by ref before being wrapped in
                     // single quotes.
                     SqlTextHelper.escapeSingleQuotes(ref quotedValue);
                     insertLine += "'" + quotedValue + "'";
                     break;
               }//switch
            }//foreach iterator
         }//if dbpArray
      }//SetInClauses(ref insertLine)

      #endregion
   }//ExecuteRoutineTask
   #endregion
}
