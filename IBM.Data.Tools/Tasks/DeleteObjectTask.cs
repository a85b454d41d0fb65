/*
 * Builds and runs a DROP statement for one schema-qualified database object. Run reports only
 * through command text and trace, while TakeMessages also returns the script results and the error
 * text. Both paths choose a drop verb from the object kind and platform, delimit the schema and
 * the name, and may first set the current SQL id or schema from the session's authorization id.
 * They then execute the drop through the inherited script executor and commit, or roll back on
 * failure. The shared sqlCommand field carries the built text into execution, and connections are
 * disposed in every outcome.
 */
using System;
using System.Collections;

namespace IBM.Data.Tools.Tasks
{
   using IBM.Data.DB2;
   using IBM.Data.Tools.DebugTasks;
   using IBM.Data.Tools.db2vcxml;
   using IBM.Data.Tools.db2vutlx;
   using IBM.Data.Tools.Utilities;
   using IBM.Data.Tools.Db2Vdbax;

   #region "Class DeleteObjectTask"
   /// <summary>
   /// Task for deleting an object from a database
   /// </summary>
   public class DeleteObjectTask : ScriptExecuteTask
   {
      #region "Class DeleteObjectTask Data Members"
      /// <summary>
      /// Schema part of the qualified name; it is copied and delimited before use, so the field
      /// itself is never modified by a run.
      /// </summary>
      private       string               itsSchema;
      /// <summary>
      /// Unqualified object name; for functions and procedures on platforms other than AS400 it is
      /// used after "drop specific", so it is taken as the specific name there.
      /// </summary>
      private       string               itsObjectName;
      /// <summary>
      /// Object kind chosen by the caller; only View, Table, Function and Procedure produce a drop
      /// verb.
      /// </summary>
      private       ObjectType           itsObjectType;
      private       string               itsScriptText;
      /// <summary>
      /// Starts as IntPtr.Zero; the constructors and the Handle property only store it, and neither
      /// run path reads it.
      /// </summary>
      private       IntPtr               itsConnectionHandle = IntPtr.Zero;
      /// <summary>
      /// Platform given at construction; it decides the drop verb for functions and procedures and
      /// whether the delimited parts are trimmed.
      /// </summary>
      private       DbPlatformName       itsPlatform;
      /// <summary>
      /// Passed as the second argument to ExecuteScript in both execution paths.
      /// </summary>
      private       string               itsSqlStatement;
      /// <summary>
      /// Starts null; the switch assigns the verb and the qualified name is appended to it. A null
      /// or empty value makes both paths skip execution entirely.
      /// </summary>
      private       string               sqlCommand = null;

      private static   TraceLog         traceLogger2     = new TraceLog();
      /// <summary>
      /// Static logger shared by all instances; Run writes its entry, completion and exit records
      /// here.
      /// </summary>
      private static   TraceLog         traceLogger      = new TraceLog();
      #endregion

      #region "Class DeleteObjectTask Properties"
      /// <summary PropertyDescription="">
      /// gets/sets the schema
      /// </summary>
      public string Schema
      {
         get
         {
            return itsSchema;
         }
         set
         {
            itsSchema = value;
         }
      }

      /// <summary PropertyDescription="">
      /// sets/gets the objectname
      /// </summary>
      public string ObjectName
      {
         get
         {
            return itsObjectName;
         }
         set
         {
            itsObjectName = value;
         }
      }

      /// <summary PropertyDescription="">
      /// gets/sets the script text
      /// </summary>
      public string ScriptText
      {
         get
         {
            return itsScriptText;
         }
         set
         {
            itsScriptText = value;
         }
      }

      /// <summary PropertyDescription="">
      /// gets/sets the connection handle
      /// </summary>
      public IntPtr Handle
      {
         get
         {
            return itsConnectionHandle;
         }
         set
         {
            itsConnectionHandle = value;
         }
      }

      /// <summary PropertyDescription="">
      /// gets/sets the object type (TABLE, VIEW, etc.)
      /// </summary>
      public ObjectType ObjectKind
      {
         get
         {
            return itsObjectType;
         }
         set
         {
            itsObjectType = value;
         }
      }
      #endregion

      #region "Class DeleteObjectTask Constructor/Destructors"
      /// <summary shortDescription="">
      /// Deletes an object from a database
      /// </summary>
      /// <param name="Paschema">schema name</param>
      /// <param name="PasobjectName">object name</param>
      /// <param name="PanObjectType">object type</param>
      /// <param name="PasScriptText">script text</param>
      /// <param name="PapPlatformName">platform name</param>
      /// <param name="PahConnHandle">connection handle</param>
      /// <param name="PasTaskName">Taskname</param>
      /// <param name="PanSessionFactory">session factory</param>
      /// <param name="PanListener">listener that is attached to the task</param>
      /// <param name="PanBroker">event broker</param>
      /// <param name="panCommitFrequency">frequency of the commit</param>
      public DeleteObjectTask(string Paschema,
                              string PasobjectName,
                              ObjectType PanObjectType,
                              string PasScriptText,
                              DbPlatformName PapPlatformName,
                              IntPtr PahConnHandle,
                              string PasTaskName,
                              SessionFactory PanSessionFactory,
                              NullListener PanListener,
                              EventBroker PanBroker,
                              int panCommitFrequency)
         : base((string)null, PasTaskName, PanSessionFactory, PanListener, PanBroker, panCommitFrequency)
      {
         // The base receives null as its first argument; the drop text is built later from these
         // stored values rather than passed in here.
         itsSchema = Paschema;
         itsObjectName = PasobjectName;
         itsObjectType = PanObjectType;
         itsScriptText = PasScriptText;
         this.itsPlatform = PapPlatformName;
         this.itsConnectionHandle = PahConnHandle;
         // Forwards the listener's events to this task; a null listener adds nothing because
         // OnAttached checks for null.
         this.OnAttached((DebugListener)PanListener);
      }

      /// <summary shortDescription="">
      /// Deletes an object from a database
      /// </summary>
      /// <param name="Paschema">schema name</param>
      /// <param name="PasobjectName">object name</param>
      /// <param name="PanObjectType">object type</param>
      /// <param name="PasScriptText">script text</param>
      /// <param name="PapPlatformName">platform name</param>
      /// <param name="PahConnHandle">connection handle</param>
      /// <param name="PasTaskName">Taskname</param>
      /// <param name="PanSessionFactory">session factory</param>
      /// <param name="PanBroker">event broker</param>
      /// <param name="panCommitFrequency">frequency of the commit</param>
      public DeleteObjectTask(string Paschema,
                              string PasobjectName,
                              ObjectType PanObjectType,
                              string PasScriptText,
                              DbPlatformName PapPlatformName,
                              IntPtr PahConnHandle,
                              string PasTaskName,
                              SessionFactory PanSessionFactory,
                              EventBroker PanBroker,
                              int panCommitFrequency)
         : base((string)null, PasTaskName, PanSessionFactory, (NullListener)null, PanBroker, panCommitFrequency)
      {
         // This overload passes a null listener to the base and does not call OnAttached, so no
         // callbacks are attached at construction.
         itsSchema = Paschema;
         itsObjectName = PasobjectName;
         itsObjectType = PanObjectType;
         itsScriptText = PasScriptText;
         this.itsPlatform = PapPlatformName;
         this.itsConnectionHandle = PahConnHandle;
      }
      #endregion

      #region "Class DeleteObjectTask Methods"

      ///<summary PropertyDescription="">
      ///Attaches the callbacks of the given listener to this task.
      ///</summary>
      ///<param name="PetTask">DebugListener</param>
      public override void OnAttached(DebugListener PetTask)
      {
         // A null listener leaves every callback as it was.
         if (PetTask != null)
         {
            // Compares the full name of the listener's direct base type; only an exact match with
            // TaskRequestor takes the first branch.
            string ll_ClassType = PetTask.GetType().BaseType.ToString();
            if (
               ll_ClassType.Equals("IBM.Data.Tools.DebugTasks.TaskRequestor")
               )
            {
               // Callbacks are combined with +, so any handlers already attached stay and the
               // listener's handler is added to the chain. TaskRequestor listeners get only the
               // int and dataset events.
               SetIntCallback(GetIntCallback() + new IntHandler(PetTask.OnIntEvent));
               SetDataSetCallback(GetDataSetCallback() + new DataSetHandler(PetTask.OnDataSetEvent));
            }
            else
            {
               // Other listeners also receive string events, besides the int and dataset events.
               SetIntCallback(GetIntCallback() + new IntHandler(PetTask.OnIntEvent));
               SetDataSetCallback(GetDataSetCallback() + new DataSetHandler(PetTask.OnDataSetEvent));
               SetStringCallback(GetStringCallback() + new StringHandler(PetTask.OnStringEvent));
            }
         }
      }

      /// <summary shortDescription="">
      /// Builds the drop statement for the object, executes it and commits.
      /// On failure the transaction is rolled back.
      /// </summary>
      public override void Run()
      {
         traceLogger.TraceEntry("Run", TraceLog.TraceLevel.Entry, 1, "TaskDeleteObject.cs", 40);
         // Deferred, Database, Instance and any kind not listed leave sqlCommand as it is, so on a
         // new task nothing is executed for them.
         switch ((int) itsObjectType)
         {
            case (int) ObjectType.Deferred:
            case (int) ObjectType.Database:
            case (int) ObjectType.Instance:
               {
                  break;
               }//switch
            case (int) ObjectType.View:
               {
                  sqlCommand = "drop view ";
                  break;
               }//switch
            case (int) ObjectType.Table:
               {
                  sqlCommand = "drop table ";
                  break;
               }//switch
            case (int) ObjectType.Function:
               {
                  // AS400 drops a function by name; other platforms use "drop specific function".
                  if (itsPlatform == DbPlatformName.AS400)
                  {
                     sqlCommand = "drop function ";
                  }
                  else
                  {
                     sqlCommand = "drop specific function ";
                  }
                  break;
               }//switch
            case (int) ObjectType.Procedure:
               {
                  // Same platform split as for functions: AS400 uses "drop procedure", others use
                  // "drop specific procedure".
                  if (itsPlatform == DbPlatformName.AS400)
                  {
                     sqlCommand = "drop procedure ";
                  }
                  else
                  {
                     sqlCommand = "drop specific procedure ";
                  }
                  break;
               }//switch
         }//switch
         // Appends the qualified name only when a verb was chosen.
         if (sqlCommand != null && sqlCommand.Length > 0)
         {
            string ln, ld;
            ln = itsSchema;
            ld = itsObjectName;
            // appendDelimitersForObjects works by ref, so local copies are passed to keep the
            // schema and name fields unchanged.
            SqlTextHelper.appendDelimitersForObjects(ref ln);
            SqlTextHelper.appendDelimitersForObjects(ref ld);
            //ugly code because of as 400
            if (itsPlatform == DbPlatformName.AS400)
            {
               // On AS400 each delimited part is trimmed before joining. For example, a table with
               // schema S and name T becomes "drop table " + delimited S + "." + delimited T.
               sqlCommand += ln.Trim() + "." + ld.Trim();
            }
            else
            {
               sqlCommand += ln + "." + ld;
            }
         }//if
         if (sqlCommand != null && sqlCommand.Length > 0)
         {
            try
            {
               // Checks the connection before any statement is run.
               GetSqlastmt().GetConnectionStatus();
               string sqlid = null;
               // The SQL id or schema statement is only built when CheckDb2String accepts the
               // authorization id.
               if (StringHelper.CheckDb2String(GetSqlastmt().GetAuthorizationID))
               {
                  if (GetSqlastmt().GetServerPlatform() == DbPlatformName.AS400)
                  {
                     // AS400 sets the current SQL id as a quoted literal with single quotes
                     // doubled, so an id of O'HARA becomes 'O''HARA'.
                     sqlid = "set current sqlid ='" + GetSqlastmt().GetAuthorizationID.Replace("'", "''") + "';";
                  }
                  else
                  {
                     // Other platforms set the current schema, with the authorization id appended
                     // unquoted.
                     sqlid = "set current schema " + GetSqlastmt().GetAuthorizationID + ";";
                  }
               }
               // GetState runs before the SQL id statement and the drop.
               GetState();
               // Both the id and the built statement must pass CheckDb2String before the statement
               // is sent.
               if (StringHelper.CheckDb2String(GetSqlastmt().GetAuthorizationID) && StringHelper.CheckDb2String(sqlid))
               {
                  GetSqlastmt().ExecuteNonQuery(sqlid);
               }
               // Executes the drop; any failure skips the commit below and lands in a catch block.
               this.ExecuteScript(sqlCommand, this.itsSqlStatement);
               // Commits only after the drop succeeded; state 1 then marks success.
               EndTransaction(DbCommitRollback.Commit);
               state = 1;
               traceLogger.TraceHigh(42, "completion notify success");
               AddCommandText(Common.CNLS.loadString("executedSuccessfully"));
            }//try
            catch (DB2Exception dbe)
            {
               // If the connection is no longer open, no rollback is attempted and each DB2 error
               // is listed with its index, message, native error, source and SQLSTATE.
               if (GetSqlastmt().GetConnection().State != System.Data.ConnectionState.Open)
               {
                  for (int ikd = 0; ikd < dbe.Errors.Count; ikd++)
                  {
                     AddCommandText(ikd + ": " + Common.CNLS.loadString("GeneralError") + ": "
                     + dbe.Errors[ikd].Message + ": " + dbe.Errors[ikd].NativeError + ": "
                     + dbe.Errors[ikd].Source + ": " + dbe.Errors[ikd].SQLState);
                  }//for
               }
               else
               {
                  // With an open connection the error details are not listed; the transaction is
                  // rolled back and any rollback failure is ignored.
                  try
                  {
                     EndTransaction(DbCommitRollback.Rollback);
                  }
                  catch (Exception)
                  {
                  }
               }
               // State 2 marks failure for both catch paths.
               state = 2;
               traceLogger.TraceHigh(44, "completion notify fail");
            }
            catch (Exception dbe)
            {
               // A non-DB2 failure is shown with its message, then a rollback is tried; a failing
               // rollback is reported as a connection failure.
               string[] args = { dbe.Message };
               AddCommandText(Common.CNLS.loadString("GeneralErrorWindow", args));
               try
               {
                  EndTransaction(DbCommitRollback.Rollback);
               }
               catch (Exception)
               {
                  string[] args1 = { Common.CNLS.loadString("ConnectionFailed") };
                  AddCommandText(Common.CNLS.loadString("GeneralErrorWindow", args1));
               }
               state = 2;
               traceLogger.TraceHigh(46, "completion notify fail");
            }
            finally
            {
               // Connections are disposed on success and on failure alike.
               if (this.GetSqlastmt() != null)
                  this.GetSqlastmt().DisposeConnections();
            }
         }//if
         traceLogger.TraceExit(50, 0);
      }

      /// <summary shortDescription="">
      /// Builds the drop statement for the object, executes it and commits.
      /// On failure the transaction is rolled back and the error text is returned.
      /// </summary>
      public override ArrayList TakeMessages(out string outErr)
      {
         // The list stays empty unless the drop executes successfully.
         ArrayList rtStmt = new ArrayList();
         // Stays null on success and when no statement was built, so callers can test it for an
         // error.
         outErr = null;
         {
            // Same verb selection as Run; see the comments there for the kinds that build nothing.
            switch ((int) itsObjectType)
            {
               case (int) ObjectType.Deferred:
               case (int) ObjectType.Database:
               case (int) ObjectType.Instance:
               {
                  break;
               }//switch
               case (int) ObjectType.View:
               {
                  sqlCommand = "drop view "; 
                  break;
               }//switch
               case (int) ObjectType.Table:
               {
                  sqlCommand = "drop table "; 
                  break;
               }//switch
               case (int) ObjectType.Function:
               {
                  if (itsPlatform == DbPlatformName.AS400)
                  {
                     sqlCommand = "drop function ";
                  }
                  else
                  {
                     sqlCommand = "drop specific function ";
                  }
                  break;
               }//switch
               case (int) ObjectType.Procedure:
               {
                  if (itsPlatform == DbPlatformName.AS400)
                  {
                     sqlCommand = "drop procedure ";
                  }
                  else
                  {
                     sqlCommand = "drop specific procedure ";
                  }
                  break;
               }//switch
            }//switch
            if (sqlCommand != null && sqlCommand.Length > 0)
            {
               string ln, ld;
               ln = itsSchema;
               ld = itsObjectName;
               SqlTextHelper.appendDelimitersForObjects(ref ln);
               SqlTextHelper.appendDelimitersForObjects(ref ld);
               //ugly code because of as 400
               if (itsPlatform == DbPlatformName.AS400)
               {
                  // On AS400 the delimited parts are trimmed before joining, as in Run.
                  sqlCommand += ln.Trim() + "." + ld.Trim();
               }
               else
               {
                  sqlCommand += ln + "." + ld;
               }
            }//if
            if (sqlCommand != null && sqlCommand.Length > 0)
            {
               try
               {
                  GetSqlastmt().GetConnectionStatus();               
                  string sqlid = null;

                  if (StringHelper.CheckDb2String(GetSqlastmt().GetAuthorizationID))
                  {
                     if (GetSqlastmt().GetServerPlatform() == DbPlatformName.AS400)
                     {
                        // AS400 gets a quoted SQL id with single quotes doubled; other platforms
                        // get an unquoted schema name.
                        sqlid = "set current sqlid ='"
                                + GetSqlastmt().GetAuthorizationID.Replace("'", "''") + "';";
                     }
                     else
                     {
                        sqlid = "set current schema "
                                + GetSqlastmt().GetAuthorizationID + ";";
                     }
                  }

                  GetState();
                  if (StringHelper.CheckDb2String(GetSqlastmt().GetAuthorizationID) && StringHelper.CheckDb2String(sqlid))
                  {
                     GetSqlastmt().ExecuteNonQuery(sqlid);
                  }

                  // The results of the drop script are what this method returns on success.
                  rtStmt = this.ExecuteScript(sqlCommand, this.itsSqlStatement);
                  EndTransaction(DbCommitRollback.Commit);
                  state = 1;
                  // Reports the success code 1 to the attached callbacks.
                  ReportCode(state);
                  AddCommandText(Common.CNLS.loadString("executedSuccessfully"));
               }//try
               catch (DB2Exception dbe)
               {
                  // Entries are concatenated with no separator between them. Two errors give "0:
                  // ...: <SQLSTATE>1: ...", where the second index follows the first SQLSTATE
                  // directly.
                  outErr = "";
                  for (int ikd = 0; ikd < dbe.Errors.Count; ikd++)
                  {
                     outErr += ikd + ": " + Common.CNLS.loadString("GeneralError") + ": " + dbe.Errors[ikd].Message + ": " + dbe.Errors[ikd].NativeError + ": "
                        + dbe.Errors[ikd].Source + ": " + dbe.Errors[ikd].SQLState;
                  }//for
                  // With an open connection the transaction is rolled back and only a rollback
                  // failure is shown; with a closed one the error text is also added to the
                  // command text.
                  if (GetSqlastmt().GetConnection().State == System.Data.ConnectionState.Open)
                  {
                     try
                     {
                        EndTransaction(DbCommitRollback.Rollback);
                     }
                     catch (Exception)
                     {
                        string[] args1 = { Common.CNLS.loadString("ConnectionFailed") };
                        AddCommandText(Common.CNLS.loadString("GeneralErrorWindow", args1));
                     }
                  }
                  else
                  {
                     AddCommandText(outErr);
                  }
                  state = 2;
                  ReportCode(2);
               }
               catch (Exception dbe)
               {
                  // Any other failure returns only its message, then a rollback is attempted.
                  outErr = dbe.Message;
                  try
                  {
                     EndTransaction(DbCommitRollback.Rollback);
                  }
                  catch (Exception)
                  {
                     string[] args1 = {Common.CNLS.loadString("ConnectionFailed")};
                     AddCommandText(Common.CNLS.loadString("GeneralErrorWindow", args1));
                  }
                  state = 2;
                  ReportCode(2);
               }
               finally
               {
                  // Disposes connections whatever the outcome, as in Run.
                  if (GetSqlastmt() != null)
                     GetSqlastmt().DisposeConnections();
               }
            }//if
         }
         return rtStmt;
      }
      #endregion
   }//class
   #endregion
}
