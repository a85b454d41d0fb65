/*
 * Runs a SQL script text over a database object session, optionally under a chosen schema, then
 * commits or rolls back and posts localized status. CollectResults, TakeMessages and RunSync share
 * one flow: open the session, switch schema when CurSchema is set, run the script with the stored
 * delimiter, commit and set state to 1. Any exception leads to a rollback and state 2, and the
 * session is closed in every case. CollectResults only posts messages, TakeMessages also returns
 * result sets and an error string, and RunSync sets the schema itself without restoring it.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Db2Vdbax;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Tasks
{

	/// <summary>
	/// Summary description for DbTaskExecuteScript.
	/// </summary>
	public class ScriptExecuteTask : DbAccessTask
	{

		private string mScriptText;
		private string mDelimiter;

		/// <summary>
		/// Holds the script text itself, the same field the constructors fill and the run methods
		/// check for null or empty.
		/// </summary>
		public string ScriptPath
		{
			get { return mScriptText; }
			set { mScriptText = value; }
		}

		/// <summary>
		/// Declared with new, so the delimiter is returned only through a ScriptExecuteTask
		/// reference; the base.GetState calls below still reach the base method.
		/// </summary>
		public new string GetState ()
		{
			return mDelimiter;
		}

		public void SetScriptContent (string value)
		{
			mDelimiter = value;
		}

		public ScriptExecuteTask (string pScriptText, string pDelimiter, SessionFactory _db2Connection, NullListener _dbObjectDesc, EventBroker taskInformation, int _dbAction) :
			base (_db2Connection, _dbObjectDesc, taskInformation, _dbAction)
		{

			mScriptText = pScriptText;
			mDelimiter = pDelimiter;
			OnAttached (_dbObjectDesc);

		}

		/// <summary>
		/// Without a listener the base gets null and OnAttached is not called, so no callbacks are
		/// chained.
		/// </summary>
		public ScriptExecuteTask (string pScriptText, string pDelimiter, SessionFactory _db2Connection, EventBroker taskInformation, int _dbAction) :
			base (_db2Connection, null, taskInformation, _dbAction)
		{

			mScriptText = pScriptText;
			mDelimiter = pDelimiter;
			
		}

		public override void OnAttached (DebugListener _dbObjectDesc)
		{

			if (_dbObjectDesc != null)
			{
				// Compares the listener's direct base type by full name. Only non-TaskRequestor
				// listeners also get the string handler, and Delegate.Combine appends to any
				// existing chain.
				switch ( _dbObjectDesc.GetType().BaseType.ToString() )
				{
					case "IBM.Data.Tools.DebugTasks.TaskRequestor":
						SetIntCallback ((DebugSession.IntHandler) Delegate.Combine (GetIntCallback (), new DebugSession.IntHandler (_dbObjectDesc.OnIntEvent)));
						SetDataSetCallback ((DebugSession.DataSetHandler) Delegate.Combine (GetDataSetCallback (), new DebugSession.DataSetHandler (_dbObjectDesc.OnDataSetEvent)));
						break;
						  
					default:
						SetIntCallback ((DebugSession.IntHandler) Delegate.Combine (GetIntCallback (), new DebugSession.IntHandler (_dbObjectDesc.OnIntEvent)));
						SetDataSetCallback ((DebugSession.DataSetHandler) Delegate.Combine (GetDataSetCallback (), new DebugSession.DataSetHandler (_dbObjectDesc.OnDataSetEvent)));
						SetStringCallback ((DebugSession.StringHandler) Delegate.Combine (GetStringCallback (), new DebugSession.StringHandler (_dbObjectDesc.OnStringEvent)));
						break;

				}
			}

		}

		public override void CollectResults()
		{

			string sqlTxt=null;
			string[] strArray;
			DataSet  ds;

			mDbDiagUtil.ExecTrace ("Run", TraceLog.TraceLevel.BasicInfo, 1, "TaskExecuteScript.cs",40);
			
			// A null or empty script skips all database work; only the closing trace runs.
			if (mScriptText != null && (mScriptText.Length > 0))
			{

				sqlTxt = null;

				try
				{
					
					mDbObjectDesc.Open ();

					base.GetState();

					// The first column of the first row becomes sqlTxt, and the statement
					// ConvSqlText builds from CurSchema is then run. If no row comes back, sqlTxt
					// stays null and no restore is attempted later.
					if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema))
					{
						// The following SELECT is used to reset the to the original CUR_SCHEMA after execution
						// of a script
						//
						ds = mDbObjectDesc.RunSqlStatement( mDbObjectDesc.CurrentSchemaQuery );
				
						if (ds != null && ds.Tables != null)
						{
							if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
							{
								sqlTxt = (string)(ds.Tables[0].Rows[0][0]);
							}
						}

						mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText( mDbObjectDesc.CurSchema ) );
					}

					ExecuteScript (mScriptText, mDelimiter);

					// The saved schema is set back only after the script succeeds; the catch
					// blocks try the same restore on failure.
					if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema))
					{
						if (StringHelper.IsNotEmpty(sqlTxt))
						{
							mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText(sqlTxt) );
						}
					}

					// State 1 is reached only when the script, the schema restore and the commit
					// all succeed.
					EndTransaction (DbCommitRollback.Commit);

					state = 1;

					mDbDiagUtil.ExecTrace (42, "completion notify success");

					AddCommandText(CNLS.loadString ("executedSuccessfully"));

				}
				catch (DB2Exception e)
				{
					// Any failure of this restore is ignored, so the rollback below still runs.
					try
					{

						if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema) &&
							StringHelper.IsNotEmpty(sqlTxt))
						{
							mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText(sqlTxt) );
						}

					}
					catch (Exception ex)
					{
					}

					// With an open connection the work is rolled back and the driver errors are
					// not posted. A closed connection posts one line per error, in the form "0: "
					// then the general-error text, message, native code, source and SQLState.
					if (((DbConnection)mDbObjectDesc.Connection).State == ConnectionState.Open)
					{
						try
						{
							EndTransaction (DbCommitRollback.Rollback);
						}
						catch (Exception ex)
						{
						}
					}
					else
					{
						for (int i=0; i<e.Errors.Count; i++)
						{
							AddCommandText ((i).ToString() + 
								": " + CNLS.loadString ("GeneralError") +
								": " + e.Errors[i].Message +
								": " + e.Errors[i].NativeError.ToString() +
								": " + e.Errors[i].Source +
								": " + e.Errors[i].SQLState);
						}
					}

					state = 2;
					mDbDiagUtil.ExecTrace (44, "completion notify fail");

				}
				catch (Exception e)
				{

					try
					{
						if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema) &&
							StringHelper.IsNotEmpty(sqlTxt))
						{
							mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText(sqlTxt) );
						}

					}
					catch (Exception ex)
					{
					}

					strArray = new string[]{e.Message};
					AddCommandText (CNLS.loadString ("GeneralErrorWindow", strArray));

					try
					{
						EndTransaction (DbCommitRollback.Rollback);
					}
					catch (Exception ex)
					{
						// If the rollback throws, a connection-failed message follows the original
						// error message.
						strArray = new string[]{CNLS.loadString ("ConnectionFailed")};
						AddCommandText (CNLS.loadString ("GeneralErrorWindow", strArray));
					}

					state = 2;
					mDbDiagUtil.ExecTrace (46, "completion notify fail");

				}
				finally
				{
					// Runs on success and failure alike, so the session is closed after every
					// attempt.
					if (mDbObjectDesc != null)
					{
						mDbObjectDesc.Close ();
					}

				}

			}

			mDbDiagUtil.ExecTrace (50, 0);

		}

		/// <summary>
		/// Follows the same flow as CollectResults but returns the result sets and reports the
		/// outcome code. Error stays null on success. It becomes the driver error text for a
		/// DB2Exception and the exception message otherwise. The list stays empty when the script
		/// is empty or ExecuteScript throws.
		/// </summary>
		public override ArrayList TakeMessages (out string Error)
		{

			String sqlTxt=null;
			string[] strArray;
			DataSet  ds;
			ArrayList resultSets = new ArrayList ();
			Error = null;

			if (mScriptText != null && (mScriptText.Length > 0))
			{

				sqlTxt = null;

				try
				{
					
					mDbObjectDesc.Open ();

					base.GetState();

					if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema))
					{
						// The following SELECT is used to reset the to the original CUR_SCHEMA after execution
						// of a script
						//
						ds = mDbObjectDesc.RunSqlStatement( mDbObjectDesc.CurrentSchemaQuery );
				
						if (ds != null && ds.Tables != null)
						{
							if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
							{
								sqlTxt = (string)(ds.Tables[0].Rows[0][0]);
							}
						}

						mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText( mDbObjectDesc.CurSchema ) );
					}

					resultSets = ExecuteScript (mScriptText, mDelimiter);

					if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema))
					{
						if (StringHelper.IsNotEmpty(sqlTxt))
						{
							mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText(sqlTxt) );
						}
					}

					EndTransaction (DbCommitRollback.Commit);

					state = 1;
					ReportCode (state);

					AddCommandText(CNLS.loadString ("executedSuccessfully"));

				}
				catch (DB2Exception e)
				{

					// Error starts as an empty string, so with no driver errors it stays empty,
					// which the batch runner treats as no error.
					Error = "";

					try
					{

						if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema) &&
							StringHelper.IsNotEmpty(sqlTxt))
						{
							mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText(sqlTxt) );
						}

					}
					catch (Exception ex)
					{
					}

					// Entries are appended with no separator. For example, two errors give "0:
					// …SQLState" directly followed by "1: …".
					for (int i=0; i<e.Errors.Count; i++)
					{

						Error +=  (i).ToString() + 
							": " + CNLS.loadString ("GeneralError") +
							": " + e.Errors[i].Message +
							": " + e.Errors[i].NativeError.ToString() +
							": " + e.Errors[i].Source +
							": " + e.Errors[i].SQLState;
					}

					// The error text is posted only when the connection is closed. When it is
					// open, a rollback runs and Error is left for the caller.
					if (((DbConnection)mDbObjectDesc.Connection).State == ConnectionState.Open)
					{

						try
						{
							EndTransaction (DbCommitRollback.Rollback);
						}
						catch (Exception ex)
						{
							strArray = new string[]{CNLS.loadString ("ConnectionFailed")};
							AddCommandText (CNLS.loadString ("GeneralErrorWindow", strArray));
						}

					} else {

						AddCommandText (Error);

					}

					state = 2;
					ReportCode (2);
				}
				catch (Exception e)
				{

					try
					{
						if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema) &&
							StringHelper.IsNotEmpty(sqlTxt))
						{
							mDbObjectDesc.RunSqlStatement( mDbObjectDesc.ConvSqlText(sqlTxt) );
						}

					}
					catch (Exception ex)
					{
					}

					Error = e.Message;

					try
					{
						EndTransaction (DbCommitRollback.Rollback);
					}
					catch (Exception ex)
					{
						strArray = new string[]{CNLS.loadString ("ConnectionFailed")};
						AddCommandText (CNLS.loadString ("GeneralErrorWindow", strArray));
					}

					state = 2;
					ReportCode (2);
				}
				finally
				{
					if (mDbObjectDesc != null)
					{
						mDbObjectDesc.Close ();
					}

				}

			}

			return resultSets;
		}

		/// <summary>
		/// Unlike the other two methods, builds the schema switch itself and never restores the
		/// previous schema; success reports code 1 and failure code 2.
		/// </summary>
		public override ArrayList RunSync ()
		{

			String sqlTxt=null;
			string[] strArray;
			ArrayList resultSets = new ArrayList ();

			mDbTrcUtil.ExecTrace ("RunSync", TraceLog.TraceLevel.BasicInfo, 1, "TaskExecuteScript.cs",10);
			
			if (mScriptText != null && (mScriptText.Length > 0))
			{

				try
				{
					
					mDbObjectDesc.Open ();

					sqlTxt = null;
					if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema))
					{
						// On z/OS the schema becomes the current SQLID as a quoted literal with
						// quotes doubled, so O'NEIL gives set current sqlid ='O''NEIL'. Other
						// platforms get set current schema followed by the raw name.
						if (mDbObjectDesc.Platform == DbPlatformName.ZOS)
						{
							sqlTxt = "set current sqlid ='" + mDbObjectDesc.CurSchema.Replace("'", "''") + "';";
						} else {
							sqlTxt = "set current schema " + mDbObjectDesc.CurSchema + ";";
						}

					}

					base.GetState();

					if (StringHelper.IsNotEmpty(mDbObjectDesc.CurSchema))
					{
						if (StringHelper.IsNotEmpty(sqlTxt))
						{
							mDbObjectDesc.RunSqlStatement( sqlTxt );
						}
					}

					resultSets = ExecuteScript (mScriptText, mDelimiter);

					EndTransaction (DbCommitRollback.Commit);

					state = 1;
					ReportCode (1);

					AddCommandText(CNLS.loadString ("executedSuccessfully"));

				}
				catch (DB2Exception e)
				{

					// A closed connection posts one line per driver error. An open one is rolled
					// back without posting them, and a failed rollback posts a connection-failed
					// message instead.
					if (((DbConnection)mDbObjectDesc.Connection).State != ConnectionState.Open)
					{
						for (int i=0; i<e.Errors.Count; i++)
						{

							AddCommandText ((i).ToString() + 
								": " + CNLS.loadString ("GeneralError") +
								": " + e.Errors[i].Message +
								": " + e.Errors[i].NativeError.ToString() +
								": " + e.Errors[i].Source +
								": " + e.Errors[i].SQLState);
						}

					} else {

						try
						{
							EndTransaction (DbCommitRollback.Rollback);
						}
						catch (Exception ex)
						{
							strArray = new string[]{CNLS.loadString ("ConnectionFailed")};
							AddCommandText (CNLS.loadString ("GeneralErrorWindow", strArray));
						}

					}

					state = 2;
					ReportCode (2);
				}
				catch (Exception e)
				{

					// Non-DB2 exceptions post no message of their own; only a failed rollback is
					// reported.
					try
					{
						EndTransaction (DbCommitRollback.Rollback);
					}
					catch (Exception ex)
					{
						strArray = new string[]{CNLS.loadString ("ConnectionFailed")};
						AddCommandText (CNLS.loadString ("GeneralErrorWindow", strArray));
					}

					state = 2;
					ReportCode (2);
				}
				finally
				{
					if (mDbObjectDesc != null)
					{
						mDbObjectDesc.Close ();
					}

				}

			}

			mDbTrcUtil.ExecTrace (20, 0);

			return resultSets;
		}

		/// <summary>
		/// Both trace logs are static, so every task instance writes to the same two logs. RunSync
		/// uses this one and CollectResults the one below.
		/// </summary>
		private static TraceLog mDbTrcUtil = new TraceLog ();
		private static TraceLog mDbDiagUtil = new TraceLog ();
        
	}
}
