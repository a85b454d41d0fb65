/*
 * Runs a script of SQL statements over the task's VSConnection inside a database transaction and
 * collects the results as DataSets. The three public ExecuteScript overloads each open the
 * connection if it is closed and close only a connection they opened. They differ only in how the
 * transaction is begun and ended, and they report the outcome through completionCode,
 * NotifyCompleted, AddMessage and an errorMessage out value. Each hands the script and a command
 * bound to the transaction to executeScript. executeScript reads "-- <ScriptOptions .../>" option
 * lines through ProcessScriptLine, splits the script on a statement separator, reorders pieces
 * with processScript, then runs each piece on the same command. Option values such as error
 * handling, grid display and the WLM environment name stay in effect for the pieces that follow.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Xml;
using System.Data.Odbc;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.Task.Common
{
	/// <summary>
	/// A Task whose work is running SQL scripts over the connection held in VsConnInst, reporting
	/// results through AddResultSet and progress and errors through AddMessage.
	/// </summary>
	public class TaskDbAccess : Task
	{
		/// <summary>
		/// Connection wrapper used for every open, close, command creation and execution in this
		/// class; the constructor sets it and the property can replace it.
		/// </summary>
		private			VSConnection	vsConnInst;		// @3A
		public VSConnection VsConnInst
		{
			get
			{
				return vsConnInst;
			}
			set
			{
				vsConnInst = value;
			}
		}


		/////////////////////////////////////////////////////////////////////////
		public TaskDbAccess(TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, VSConnection vsConn, int taskType) :
			base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			// Not checked for null; each ExecuteScript overload first reads it inside its try
			// block.
			VsConnInst = vsConn;
		}


		/////////////////////////////////////////////////////////////////////////
		public virtual ArrayList ExecuteScript(String script, string config, out string errorMessage)
		{
			// Begins its own transaction and commits it only when executeScript returns; any
			// exception executeScript lets out ends in a rollback. errorMessage stays null on
			// success, and on failure the returned list is the empty one created below, not the
			// DataSets of the pieces that already ran.
			errorMessage = null;
			// An empty script throws before any connection work, so the caller gets an
			// ArgumentException rather than a failed completion code.
			if (script == null || script.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, "ArgumentException: script");
				VsaiDB2Trace.FncData(855, 9, "ArgumentException: script");
				throw new ArgumentException("ExecuteScript");
			}

			ArrayList result = new ArrayList();
			// Set only when this call opened the connection, so the finally block closes that
			// connection and leaves one that was already open as it was.
			bool closeConnection = false;
			System.Data.Common.DbTransaction dbTrans = null;
			try
			{
				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
				{
					VsConnInst.DbConnectionInst.Open();
					closeConnection = true;
				}

				VSCommand vsCmd = VsConnInst.CreateCommand(script);
				// The transaction is begun on the command's own connection and attached to the
				// command, so every statement executeScript runs through vsCmd joins it.
				dbTrans = vsCmd.DbCommandInst.Connection.BeginTransaction();
				vsCmd.DbCommandInst.Transaction = dbTrans;

				// executeScript rethrows the first failing statement's exception unless errors
				// were switched off, so reaching Commit means every piece either ran or had its
				// error ignored.
				result = executeScript(script, config, vsCmd);
				dbTrans.Commit();
				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_SUCCESS;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_SUCCESS);
				AddMessage(CNLS.loadString("executedSuccessfully"));
			}
			catch (System.Data.Common.DbException dbEx)
			{
				errorMessage = "";
				// Parts are ordered message, error code, source here, while the VSCommandException
				// handler below puts source before error code.
				errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.ErrorCode.ToString() + ": " + dbEx.Source;
				// If the connection is no longer open, the error is posted as a task message and
				// no rollback is tried. If it is open, the rollback is attempted and the error
				// reaches the caller only through errorMessage.
				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
				{
					AddMessage(errorMessage);
				}
				else
				{
					try
					{
						if (dbTrans != null)
						{
							dbTrans.Rollback();
						}
					}
					catch (Exception ex)
					{
						// A failing rollback is posted as a connection failure message; the failed
						// completion code is still set below.
						string[] args = new string[] { CNLS.loadString("ConnectionFailed") + ":" + ex.Message };		// @44179
						AddMessage(CNLS.loadString("GeneralErrorWindow", args));
					}
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			catch (VSCommandException vsCmdEx)
			{
				bool fromDbEx = false;
				
				// A VSCommandException wrapping a DbException is reported with the database
				// message, source and code; with any other inner exception or none, the wrapper's
				// own message is formatted instead.
				if (vsCmdEx.InnerException != null)
				{
					DbException dbEx = vsCmdEx.InnerException as DbException;					
					if (dbEx != null)
					{						
						errorMessage = CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString();
						fromDbEx = true;
					}
				}

				if (!fromDbEx)
				{
					string[] args = new string[1] {vsCmdEx.Message};
					errorMessage = CNLS.loadString("GeneralErrorWindow", args);
				}

				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)				
				{
					AddMessage(errorMessage);
				}
				else
				{
					try
					{
						if (dbTrans != null)
						{
							dbTrans.Rollback();
						}
					}
					catch (Exception ex)
					{
						string[] args = new string[] { CNLS.loadString("ConnectionFailed") + ":" + ex.Message };		// @44179
						AddMessage(CNLS.loadString("GeneralErrorWindow", args));
					}
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			catch (Exception ex)
			{
				// Unlike the two handlers above, this one attempts the rollback whatever the
				// connection state and does not post errorMessage as a task message.
				errorMessage = ex.Message;
				try
				{
					if (dbTrans != null)
					{
						dbTrans.Rollback();
					}
				}
				catch (Exception eex)
				{
					string[] args = new string[] { CNLS.loadString("ConnectionFailed") + ":" + eex.Message };		// @44179
					AddMessage(CNLS.loadString("GeneralErrorWindow", args));
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			finally
			{
				// Runs after success and after each handled failure. It does not run for the
				// ArgumentException, which is thrown before the try.
				if (closeConnection)
				{
					VsConnInst.DbConnectionInst.Close();
				}
			}

			return result;
		}
		

		/////////////////////////////////////////////////////////////////////////
		public virtual 	ArrayList ExecuteScript(String script, string config, System.Data.Common.DbTransaction trans, VSTransactionOption transOption, out string errorMessage)
		{
			// Uses the caller's transaction when one is given, or begins one when trans is null.
			// Each failure handler rolls the transaction back, even when the caller supplied it.
			errorMessage = null;
			if (script == null || script.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, "ArgumentException: script");
				VsaiDB2Trace.FncData(855, 8, "ArgumentException: script");
				throw new ArgumentException("ExecuteScript");
			}

			ArrayList result = new ArrayList();
			bool closeConnection = false;
			try
			{
				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
				{
					VsConnInst.DbConnectionInst.Open();
					closeConnection = true;
				}
			
				VSCommand vsCmd = VsConnInst.CreateCommand(script);

				if (trans == null)
				{
					trans = vsCmd.DbCommandInst.Connection.BeginTransaction();
				}

				// Assign the transaction to the command
				// This addresses scenario where user
				// intermixed calls to execute, executeInTrans
				// Some of these callers share the command object
				// So we need to assign the transaction to command each time
				vsCmd.DbCommandInst.Transaction = trans;

				result = executeScript(script, config, vsCmd);

				if (trans != null)
				{
					// After a successful run, Commit commits and Rollback rolls back; any other
					// transOption value leaves the transaction uncommitted.
					if (transOption == VSTransactionOption.Commit && trans != null)
					{
						trans.Commit();
					}
					else if (transOption == VSTransactionOption.Rollback && trans != null)
					{
						trans.Rollback();
					}
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_SUCCESS;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_SUCCESS);
				AddMessage(CNLS.loadString("executedSuccessfully"));
			}
			catch (System.Data.Common.DbException dbEx)
			{
				errorMessage = "";
				errorMessage = errorMessage + CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.ErrorCode.ToString() + ": " + dbEx.Source;
				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
				{
					AddMessage(errorMessage);
				}
				else
				{
					try
					{
						if (trans != null)
						{
							trans.Rollback();
						}
					}
					catch (Exception ex)
					{
						string[] args = new string[] { CNLS.loadString("ConnectionFailed") + ":" + ex.Message };		// @44179
						AddMessage(CNLS.loadString("GeneralErrorWindow", args));
					}
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			catch (VSCommandException vsCmdEx)
			{
				bool fromDbEx = false;
				
				if (vsCmdEx.InnerException != null)
				{
					DbException dbEx = vsCmdEx.InnerException as DbException;					
					if (dbEx != null)
					{						
						errorMessage = CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString();
						fromDbEx = true;
					}
				}

				if (!fromDbEx)
				{
					string[] args = new string[1] {vsCmdEx.Message};
					errorMessage = CNLS.loadString("GeneralErrorWindow", args);
				}

				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
				{
					AddMessage(errorMessage);
				}
				else
				{
					try
					{
						if (trans != null)
						{
							trans.Rollback();
						}
					}
					catch (Exception ex)
					{
						string[] args = new string[] { CNLS.loadString("ConnectionFailed") + ":" + ex.Message };		// @44179
						AddMessage(CNLS.loadString("GeneralErrorWindow", args));
					}
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				try
				{
					if (trans != null)
					{
						trans.Rollback();
					}
				}
				catch (Exception eex)
				{
					string[] args = new string[] { CNLS.loadString("ConnectionFailed") + ":" + eex.Message };		// @44179
					AddMessage(CNLS.loadString("GeneralErrorWindow", args));
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			finally
			{
				if (closeConnection)
				{
					VsConnInst.DbConnectionInst.Close();
				}
			}

			return result;
		}


		/////////////////////////////////////////////////////////////////////////
		public virtual	ArrayList ExecuteScript(String script, string config, System.Data.Common.DbTransaction trans, out string errorMessage)
		{
			// Runs inside the caller's transaction, or a new one when trans is null, and never
			// commits or rolls it back, on success or on failure.
			errorMessage = null;
			if (script == null || script.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, "ArgumentException: script");
				VsaiDB2Trace.FncData(855, 7, "ArgumentException: script");
				throw new ArgumentException("ExecuteScript");
			}

			ArrayList result = new ArrayList();
			bool closeConnection = false;
			try
			{
				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
				{
					VsConnInst.DbConnectionInst.Open();
					closeConnection = true;
				}
			
				VSCommand vsCmd = VsConnInst.CreateCommand(script);
				if (trans == null)
				{
					trans = vsCmd.DbCommandInst.Connection.BeginTransaction();
				}

				// Assign the transaction to the command
				// This addresses scenario where user
				// intermixed calls to execute, executeInTrans
				// Some of these callers share the command object
				// So we need to assign the transaction to command each time
				vsCmd.DbCommandInst.Transaction = trans;

				result = executeScript(script, config, vsCmd);

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_SUCCESS;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_SUCCESS);
				AddMessage(CNLS.loadString("executedSuccessfully"));
			}
			catch (System.Data.Common.DbException dbEx)
			{
				errorMessage = "";
				errorMessage = errorMessage  + CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.ErrorCode.ToString() + ": " + dbEx.Source;
				// Unlike the other overloads, an open connection means neither a rollback nor a
				// posted message. The error reaches the caller only through errorMessage.
				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)
				{
					AddMessage(errorMessage);
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			catch (VSCommandException vsCmdEx)
			{
				bool fromDbEx = false;
				
				if (vsCmdEx.InnerException != null)
				{
					DbException dbEx = vsCmdEx.InnerException as DbException;					
					if (dbEx != null)
					{						
						errorMessage = CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString();
						fromDbEx = true;
					}
				}

				if (!fromDbEx)
				{
					string[] args = new string[1] {vsCmdEx.Message};
					errorMessage = CNLS.loadString("GeneralErrorWindow", args);
				}

				if (VsConnInst.DbConnectionInst.State != ConnectionState.Open)				
				{
					AddMessage(errorMessage);
				}

				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			catch (Exception ex)
			{
				// No rollback and no message here; errorMessage carries the exception text.
				errorMessage = ex.Message;
				completionCode = (int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED;
				NotifyCompleted((int) TaskCompletionCode.TASKCOMPLETIONCODES_FAILED);
			}
			finally
			{
				if (closeConnection)
				{
					VsConnInst.DbConnectionInst.Close();
				}
			}

			return result;
		}

		/////////////////////////////////////////////////////////////////////////
		private ArrayList executeScript(String scriptContent, string config, VSCommand vsCmd)
		{
			// vsCmd must already carry the transaction. Every piece reuses this one command and
			// changes only its CommandText, plus its parameters for calls.
			if (vsCmd == null)
				throw new ArgumentException("executeScript");

			ArrayList result = new ArrayList();
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceInfo);
			VsaiDB2Trace.FncEntry(855);
			// These values start at their defaults and change as option lines are met, so an
			// option applies to every later piece until another option line changes it.
			// bCallWLMRefresh is set when a statement runs with an OS390OPTIONS config or when an
			// error is ignored, and it is cleared when an error is rethrown.
			bool bIgnoreErrors = false;
			bool bDisplayGrid = true;
			bool bPlatform390 = true;
			bool bPlatformLUW = true;
			string statementSeperator = null;
			string wlmEnvName = "";
			bool bCallWLMRefresh = false;

			scriptContent = scriptContent.Trim();
			while(scriptContent.StartsWith("\n"))
			{
				scriptContent = scriptContent.Substring(2);
				scriptContent = scriptContent.Trim();
			}

			// Check to see if this is the options script command
			if (scriptContent.StartsWith("--"))
			{
				string strTest = scriptContent.Substring(2);
				strTest = strTest.Trim();
				string strStatementSep = "<ScriptOptions statementSeparator";
				if (strTest.StartsWith(strStatementSep))
				{
					// The header is parsed here only when "/>" is found. Otherwise the line stays
					// in the script and is handled later like any other comment line.
					int index = strTest.IndexOf("/>");
					if (index > 0)
					{
						strTest = strTest.Substring(0, (index+2));
						ProcessScriptLine(strTest, true, ref statementSeperator, ref bIgnoreErrors, ref bDisplayGrid, ref bPlatform390, ref bPlatformLUW, ref wlmEnvName);
					}
				}
			}

			// When the header named a separator, the header line is dropped: text from the first
			// "\n" on is kept, or nothing if the script is only that line, so the header is
			// neither run nor read again.
			if (statementSeperator != null)
			{
				int nFirstLF = scriptContent.IndexOf("\n");
				if (nFirstLF > 0)
					scriptContent = scriptContent.Substring(nFirstLF);
				else
					scriptContent = "";
			}

			// An empty attribute value falls back the same way as a missing one: first the user
			// setting, then "@".
			if (statementSeperator == null || statementSeperator.Length == 0)
			{
				UserSettingsUtil.getStatementSeparator(out statementSeperator);
				if (statementSeperator == null || statementSeperator.Length == 0)
				{
					statementSeperator = "@";
				}
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, "statementSeperator:" + statementSeperator);

			AddMessage(CNLS.loadString("ExecutingScript"));
			int nExecStmtCount = 0;

			// Only the separator's first character splits the text, and it splits inside literals
			// and comments too. With statementSeparator=";;", "A;;B" gives "A", "" and "B", and
			// the empty middle piece runs nothing.
			string[] scriptSplit = scriptContent.Split(statementSeperator[0]);

			// Reorder the script in this special case - because we do
			// not stop grabbing error codes until the next -- option statement.
			scriptSplit = processScript(scriptSplit);

			// Each piece has its own try. With errors off, a failing piece is reported and the
			// loop goes on to the next one. Otherwise the exception leaves this method and the
			// calling overload handles the transaction.
			foreach (string	sql	in scriptSplit)
			{
				string execSql = sql;

				try
				{
					execSql = execSql.Trim();
					while(execSql.StartsWith("\n"))
					{

						execSql = execSql.Substring(2);
						execSql = execSql.Trim();
					}
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, execSql);
					VsaiDB2Trace.FncData(855, 6, execSql);
					// Process any leading options commands
					while (execSql.StartsWith("--"))
					{
						execSql = execSql.Substring(2);
						int firstIndex = execSql.IndexOf("\n");
						// A comment holding nothing but blanks before its newline, as "--\r\n"
						// or "--\n", is empty, so the text is only trimmed before the loop looks
						// for the next "--".
						if ((firstIndex >= 0) && (execSql.Substring(0, firstIndex).Trim().Length == 0))
						{
							execSql = execSql.Trim();
						}
						else
						{
							if (execSql != null && execSql.Length > 0)
							{
								execSql = execSql.Trim();
								if (execSql.StartsWith("<ScriptOptions"))
								{
									int index = execSql.IndexOf("/>");
									if (index > 0)
									{
										string strScriptOption = execSql.Substring(0, (index+2));
										if (strScriptOption != null && strScriptOption.Length != 0)
										{
											string strDummy = "";
											ProcessScriptLine(strScriptOption, false, ref strDummy, ref bIgnoreErrors, ref bDisplayGrid, ref bPlatform390, ref bPlatformLUW, ref wlmEnvName);
											/**
											 * If an environment name is provided and this is a 
											 * 390 server then add parameter call wlm_refresh
											 **/ 
											if ((wlmEnvName != null) && (wlmEnvName.Length != 0))
											{
												if (bCallWLMRefresh == true)
												{
													try
													{
														Int32 iReturned = 0;
														string sResultWLMString = "";
														VsConnInst.handleWLMRefresh(vsCmd, wlmEnvName, out sResultWLMString);
														AddMessage("SYSPROC.WLM_REFRESH : " + iReturned.ToString() + " " + sResultWLMString);
													}
													catch(Exception exReturnedEx)
													{
														string[] args = new string[1] {exReturnedEx.Message};
														AddMessage(CNLS.loadString("GeneralErrorWindow", args));
													}
												}
											}
										}
									}
								}
							}
						
							// If any remaining chars remove line and try again
							int indexLine = execSql.IndexOf("\n");
							// Substring from the newline keeps the "\n", which the Trim below
							// removes. A comment or option with no newline after it leaves nothing
							// to run in this piece.
							if (indexLine > 0)
							{
								execSql = execSql.Substring(indexLine);
							}
							else
							{
								execSql = null;
								break;
							}

							execSql = execSql.Trim();
							while(execSql.StartsWith("\n"))
							{
								execSql = execSql.Substring(2);
								execSql = execSql.Trim();
							}

						}
					}

					// The first word, compared case-insensitively, picks the path. call, select
					// and xquery return rows; insert, update, delete and register return a row
					// count; anything else, such as DDL, runs and keeps no result.
					if (execSql != null && execSql.Length > 0)
					{
						AddMessage(CNLS.loadString("ExecutingSQL") + " \r\n" + execSql);
						vsCmd.DbCommandInst.CommandText = execSql;

						bool bRetrieveRows = false;
						if (vsCmd.DbCommandInst.CommandText.StartsWith("call", true, CultureInfo.InvariantCulture))
						{
							// Fills the command's parameter list for the procedure, which is what
							// lets output and return values be read back after the query below.
							VsConnInst.VsProviderInst.DeriveParameters(ref vsCmd);
							bRetrieveRows = true;
						}

						if (vsCmd.DbCommandInst.CommandText.StartsWith("select", true, CultureInfo.InvariantCulture))
						{
							bRetrieveRows =true;
						}

						if(vsCmd.DbCommandInst.CommandText.StartsWith("xquery", true, CultureInfo.InvariantCulture))
						{
							bRetrieveRows =true;
						}

						if (bRetrieveRows == true)
						{
							DataSet	ds = VsConnInst.ExecuteQuery(vsCmd);

							// Add output parameters if they exist - this must be
							// same dataset since a derive parameter command
							// was executed from above
							foreach (System.Data.Common.DbParameter param in vsCmd.DbCommandInst.Parameters)
							{
								if (param.Direction == ParameterDirection.InputOutput || 
									param.Direction == ParameterDirection.ReturnValue ||
									param.Direction == ParameterDirection.Output)			// @57346
								{
									if (param.Value != System.DBNull.Value)
									{
										DataTable	paramDataTable = new DataTable();
										string	strParamName = param.ParameterName;
										if (strParamName.Trim().Length == 0)
										{
											strParamName = CNLS.loadString("DATA_VIEW_RET_VAL");
										}
										paramDataTable.TableName = strParamName;
										DataColumn retColumn = paramDataTable.Columns.Add(strParamName);
										retColumn.ExtendedProperties.Add("OutParam", param.Value);
										object[] objs = new object[1] {param.Value};
										paramDataTable.Rows.Add(objs);
										ds.Tables.Add(paramDataTable);
									}
								}
							}

							// With displayGrid="off", the rows are still fetched but neither shown
							// nor returned.
							if (bDisplayGrid)
							{
								AddResultSet(ds);
								result.Add(ds);
							}
						}
						else if (vsCmd.DbCommandInst.CommandText.StartsWith("insert", true, CultureInfo.InvariantCulture) || vsCmd.DbCommandInst.CommandText.StartsWith("update", true, CultureInfo.InvariantCulture) || vsCmd.DbCommandInst.CommandText.StartsWith("delete", true, CultureInfo.InvariantCulture) || vsCmd.DbCommandInst.CommandText.StartsWith("register", true, CultureInfo.InvariantCulture))
						{
							Int32 iReturned = 0;
							// With a config, ExecuteCommand with config runs first, and a result
							// of -1 makes the statement run again without it. iReturned keeps only
							// a count from a call without config, so it stays 0 when the config
							// call returns anything other than -1.
							if (config == null || config.Length == 0)
							{
								iReturned = VsConnInst.ExecuteCommand(vsCmd);
							}
							else
							{
								if (VsConnInst.ExecuteCommand(vsCmd, config) == -1)
								{
									iReturned = VsConnInst.ExecuteCommand(vsCmd);
								}
							}

							// The count is wrapped as DataSet "SQL" holding one table and one
							// column, both named "SQLROWSAFFECTED", with a single row. An update
							// touching 3 rows gives a row holding 3.
							DataSet dsRowsAffected = new DataSet("SQL");
							DataTable table = new DataTable("SQLROWSAFFECTED");
							table.Columns.Add("SQLROWSAFFECTED");
							DataRow row = table.NewRow();
							row["SQLROWSAFFECTED"] = iReturned;
							table.Rows.Add(row);
							dsRowsAffected.Tables.Add(table);
							if (bDisplayGrid)
							{
								AddResultSet(dsRowsAffected);
								result.Add(dsRowsAffected);
							}
						}
						else
						{
							if ((config != null) && (config.Length > 0))
							{
								// Running a statement with an OS390OPTIONS config sets
								// bCallWLMRefresh, which enables the refresh for later option
								// lines that have a WLM environment name. processScript moves
								// WLMRefresh option pieces later so that this flag can be set
								// first.
								if (config.Contains("OS390OPTIONS"))
								{
									if (VsConnInst.ExecuteCommand(vsCmd, config) == -1)
									{
										VsConnInst.ExecuteCommand(vsCmd);
									}

									bCallWLMRefresh = true;
								}
								else
								{
									VsConnInst.ExecuteCommand(vsCmd, config);
								}
							}
							else
							{
								VsConnInst.ExecuteCommand(vsCmd);
							}
						}
					}

					nExecStmtCount++;
				}
				catch (System.Data.Common.DbException dbEx)
				{					
					// Posted as a message and written to both traces. With errors on, the flag is
					// cleared and the exception goes to the ExecuteScript overload. With errors
					// off, the flag is set so a later WLMRefresh option still runs, and the loop
					// moves on.
					AddMessage(CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString());
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString());
					VsaiDB2Trace.FncData(855, 5, CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString());
					if (bIgnoreErrors == false)
					{
						bCallWLMRefresh = false;	// @57272
						throw dbEx;
					}
					else
					{
						bCallWLMRefresh = true;
					}
				}
				catch (VSCommandException vsCmdEx)
				{
					bool fromDbEx = false;
				
					if (vsCmdEx.InnerException != null)
					{
						DbException dbEx = vsCmdEx.InnerException as DbException;					
						if (dbEx != null)
						{						
							AddMessage(CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString());
							VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString());
							fromDbEx = true;
							VsaiDB2Trace.FncData(855, 4, CNLS.loadString("GeneralError") + ": " + dbEx.Message + ": " + dbEx.Source + ": " + dbEx.ErrorCode.ToString());
						}
						// Extract any additional connection information
						string	returnMsg;
						// The provider may recognise the inner exception and return extra
						// connection details, which are posted as one more message. Either source
						// counts as a database error for the fallback test below.
						if (VsConnInst.VsProviderInst.IsDbException(vsCmdEx.InnerException, out returnMsg))
						{
							AddMessage(returnMsg);
							VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, returnMsg);
							fromDbEx = true;
							VsaiDB2Trace.FncData(855, 3, returnMsg);
						}
					}

					if (!fromDbEx)
					{
						string[] args = new string[1] {vsCmdEx.Message};
						AddMessage(CNLS.loadString("GeneralErrorWindow", args));
						VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, CNLS.loadString("GeneralErrorWindow", args));
						VsaiDB2Trace.FncData(855, 2, vsCmdEx.StackTrace);
					}

					if (bIgnoreErrors == false)
					{
						bCallWLMRefresh = false;	// @57272
						throw vsCmdEx;
					}
					else
					{
						bCallWLMRefresh = true;
					}
				}
				catch (Exception ex)
				{
					// Other exceptions follow the errors option the same way but leave
					// bCallWLMRefresh unchanged.
					string[] args = new string[1] {ex.Message};
					AddMessage(CNLS.loadString("GeneralErrorWindow", args));
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, CNLS.loadString("GeneralErrorWindow", args));
					VsaiDB2Trace.FncData(855, 1, ex.StackTrace);
					if (bIgnoreErrors == false)
					{
						throw ex;
					}
				}
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceInfo);
			return result;
		}


		/////////////////////////////////////////////////////////////////////////
		private string[] processScript(string[] scriptSplit)
		{
			// Each piece holding both "ScriptOptions" and "WLMRefresh" is swapped with the next
			// one, in place. The loop then meets the same piece again at i+1, so a single such
			// piece ends last: [opt, A, B] becomes [A, opt, B], then [A, B, opt]. This places the
			// refresh option after the statements that can set bCallWLMRefresh.
			string temp1 = null;
			string temp2 = null;
			for (int i=0; i<scriptSplit.Length; i++)
			{
				if (scriptSplit[i].IndexOf("ScriptOptions") > -1 && scriptSplit[i].IndexOf("WLMRefresh") > -1 && i < scriptSplit.Length-1)
				{
					temp1 = scriptSplit[i];
					temp2 = scriptSplit[i+1];
					scriptSplit[i] = temp2;
					scriptSplit[i+1] = temp1;
				}
			}
			return scriptSplit;
		}


		/////////////////////////////////////////////////////////////////////////
		private void ProcessScriptLine(string scriptOption, bool bTestStatementSep, ref string statementSeperator, ref bool bIgnoreErrors, ref bool bDisplayGrid, ref bool bPlatform390, ref bool bPlatformLUW, ref string wlmEnvName)
		{
			// The option text is parsed as one XML element behind an ISO-8859-1 declaration, and
			// only attributes of that root element are read. Malformed text makes LoadXml throw
			// before any assignment, and the empty catch leaves every ref value as it was.
			try
			{
				XmlDocument xmlOptions = new XmlDocument();
				string sPrefixPart = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?>";
				sPrefixPart += scriptOption;
				xmlOptions.LoadXml(sPrefixPart);
				if (xmlOptions != null)
				{
					XmlAttribute xmlAttrib = null;
					// The separator is read only for the header, so option lines met while the
					// pieces run cannot change the split already made.
					if (bTestStatementSep)
					{
						xmlAttrib = xmlOptions.DocumentElement.Attributes["statementSeparator"];
						if (xmlAttrib != null)
						{
							statementSeperator = xmlAttrib.Value;
						}
					}
					xmlAttrib = xmlOptions.DocumentElement.Attributes["errors"];
					if (xmlAttrib != null)
					{
						string sValue = xmlAttrib.Value;
						// errors="off" makes executeScript report failures and go on; "on"
						// restores stopping at the first failure. Values are compared
						// case-insensitively, and any other value leaves the flag unchanged, as
						// for the on/off attributes below.
						if (String.Compare("off", sValue, true) == 0)
						{
							bIgnoreErrors = true;
						}
						if (String.Compare("on", sValue, true) == 0)
						{
							bIgnoreErrors = false;
						}
					}
					xmlAttrib = xmlOptions.DocumentElement.Attributes["displayGrid"];
					if (xmlAttrib != null)
					{
						string sValue = xmlAttrib.Value;
						if (String.Compare("off", sValue, true) == 0)
						{
							bDisplayGrid = false;
						}
						if (String.Compare("on", sValue, true) == 0)
						{
							bDisplayGrid = true;
						}
					}
					xmlAttrib = xmlOptions.DocumentElement.Attributes["platform390"];
					if (xmlAttrib != null)
					{
						string sValue = xmlAttrib.Value;
						if (String.Compare("off", sValue, true) == 0)
						{
							bPlatform390 = false;
						}
						if (String.Compare("on", sValue, true) == 0)
						{
							bPlatform390 = true;
						}
					}
					xmlAttrib = xmlOptions.DocumentElement.Attributes["WLMRefresh"];
					if (xmlAttrib != null)
					{
						// Copied as written; an empty value clears the name, and with it the
						// refresh.
						wlmEnvName = xmlAttrib.Value;
					}
					xmlAttrib = xmlOptions.DocumentElement.Attributes["platformLUW"];
					if (xmlAttrib != null)
					{
						string sValue = xmlAttrib.Value;
						if (String.Compare("off", sValue, true) == 0)
						{
							bPlatformLUW = false;
						}
						if (String.Compare("on", sValue, true) == 0)
						{
							bPlatformLUW = true;
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
