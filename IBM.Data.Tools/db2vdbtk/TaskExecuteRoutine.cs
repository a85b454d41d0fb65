using System;
using System.Collections;
using System.Data;
using IBM.Data.DB2;
using System.Data.Common;
using Microsoft.Win32;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbax;

namespace  IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// This task executes routines  functions, procedures, methods
	/// </summary>
	public class TaskExecuteRoutine: TaskDbAccess
	{
		static CTrace traceMethodX = new CTrace();
		/// <summary>
		/// The routine name goes into the generated SQL unchanged, so it must already be quoted.
		/// </summary>
		public readonly string RoutineName; // Quothed name
		public readonly ObjectType RoutineType;
		// Settingss
		public readonly RuntimeSettingsRoutine RuntimeSettings;	// Settings specific to the execute routine functionality

		/// <summary>
		/// Defaults to true, so result sets go to listeners unless a caller turns this off.
		/// </summary>
		private bool bDisplayGrid = true;

		/// <summary>
		/// This task executes routines  functions, procedures, methods
		/// </summary>
		/// <param name="routineName">name of the routine</param>
		/// <param name="routineType">routine type  ObjectType.SCALARUDF, ObjectType.SP, ObjectType.TABLEUDF</param>
		/// <param name="settings">ExecutePLSetting specific to the execute routine functionality</param>
		public TaskExecuteRoutine(String routineName, ObjectType routineType, RuntimeSettingsRoutine settings, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType) : base(taskServer,taskRequestorBase, taskManager, taskType)
		{
			RoutineName = routineName;
			RoutineType = routineType;
			RuntimeSettings = settings;
			AddListener(taskRequestorBase);
		}

		public bool DisplayGrid
		{
			get {return bDisplayGrid;}
			set {bDisplayGrid = value;}
		}

		/// <summary>
		/// Add a listener so when Task Completes the listeners know
		/// </summary>
		/// <param name="listener"></param>
		public override void AddListener(TaskListener listener)
		{
			if (listener != null)
			{
				string str = listener.GetType().BaseType.ToString();
				if (string.Compare(str, "IBM.Data.Tools.db2vtask.TaskRequestor", false)==0)
				{
					this.TaskCompletedEvent +=new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
					this.ResultSetEvent +=new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
				}
				else
				{
					this.TaskCompletedEvent +=new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
					this.ResultSetEvent +=new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
					this.MessageEvent +=new db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}

		/// <summary>
		/// Executes the task in a seperate thread
		/// </summary>
		public override void Run()
		{
			try
			{
				// --open Connection
				DbConnection.open();

				// A CommitRollback value of 0 means no explicit transaction; the scripts and the
				// call then run without beginTransaction or a final commit or rollback.
				if (RuntimeSettings.CommitRollback != 0)
				{
				   	// --begin transation
					beginTransaction();
				}

				// --Run the preexec script
				if (RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length>0)
				{
					AddMessage("Executing Pre Exec Script");
					executeScript(RuntimeSettings.PreExecScript);
					AddMessage("Pre Exec Script completed");
				}

				// --Execute
				executeRoutine();

				// --Run the postexec script
				if (RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length>0)
				{
					AddMessage("Executing Post Exec Script");
					executeScript(RuntimeSettings.PostExecScript);
					AddMessage("Post Exec Script completed");
				}

				if (RuntimeSettings.CommitRollback != 0)
				{
					// --Commit/Rollback
					commitRollback(RuntimeSettings.CommitRollback); 
				}

				completionCode = (int)TaskCompletionCode.SUCCESS;
				NotifyCompleted(completionCode);
			}
			catch(DB2Exception db2exc)
			{
				// Run never rolls back on failure; it only reports the errors and closes the
				// connection.
				for(int i = 0; i < db2exc.Errors.Count; i++)
				{
					AddMessage(i+": "+CNLS.loadString("GeneralError")+": "+db2exc.Errors[i].Message+": "+db2exc.Errors[i].NativeError+": "+db2exc.Errors[i].Source+": "+db2exc.Errors[i].SQLState);
				}
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted(completionCode);
			}
			catch(Exception exc)
			{
				AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] {exc.Message}));
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted(completionCode);
			}
			finally
			{
				if (DbConnection != null)
				{
					DbConnection.close();
				}
			}
		}// end run

		#region RunSync
		public override ArrayList RunSync()
		{	
			traceMethodX.enter("RunSync", CTrace.traceComponents.DataAccess, 1, "TaskExecuteRoutine.cs", 10);
			ArrayList resultAl = new ArrayList();
			
			try
			{
				// -open Connection
				DbConnection.open();

				if (RuntimeSettings.CommitRollback != 0)
				{
					// -begin Transaction
					beginTransaction();
				}
				
				// -Run the preexec script
				if (RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length>0)
				{
					AddMessage("Executing Pre Exec Script");
					executeScript(RuntimeSettings.PreExecScript);
					AddMessage("Pre Exec Script completed");
				}

				// -execute script
				resultAl = executeRoutine();

				// --Run the postexec script
				if (RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length>0)
				{
					AddMessage("Executing Post Exec Script");
					executeScript(RuntimeSettings.PostExecScript);
					AddMessage("Post Exec Script completed");
				}

				if (RuntimeSettings.CommitRollback != 0)
				{
					// --Commit/Rollback
					commitRollback(RuntimeSettings.CommitRollback);
				}

				//End Commit
				completionCode = (int)TaskCompletionCode.SUCCESS;
				// Notify of Complete
				NotifyCompleted(completionCode);

			}
			catch(DB2Exception )
			{
				// --Rollback Transaction
				commitRollback(DbCommitRollback.Rollback);

				completionCode = (int)TaskCompletionCode.FAIL;
				// Notify of failure				
				NotifyCompleted(completionCode);
			}
			catch(Exception )
			{
				// --Rollback Transaction
				commitRollback(DbCommitRollback.Rollback);
				
				completionCode = (int)TaskCompletionCode.FAIL;
				// --Notify of failure				
				NotifyCompleted(completionCode);
			}
			finally
			{
				if (DbConnection != null)
				{
					DbConnection.close();
				}
			}
			traceMethodX.exit(20, 0);
			return resultAl;
		}
		public override ArrayList RunSync(out String errorMessage)
		{	
			ArrayList resultAl = new ArrayList();
			errorMessage = null;
			
			try
			{
				// -open Connection
				DbConnection.open();

				if (RuntimeSettings.CommitRollback != 0)
				{
					// -begin Transaction
					beginTransaction();
				}
				
				// -Run the preexec script
				if (RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length>0)
				{
					AddMessage("Executing Pre Exec Script");
					executeScript(RuntimeSettings.PreExecScript);
					AddMessage("Pre Exec Script completed");
				}

				// -execute script
				resultAl = executeRoutine();

				// --Run the postexec script
				if (RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length>0)
				{
					AddMessage("Executing Post Exec Script");
					executeScript(RuntimeSettings.PostExecScript);
					AddMessage("Post Exec Script completed");
				}

				if (RuntimeSettings.CommitRollback != 0)
				{
					// --Commit/Rollback
					commitRollback(RuntimeSettings.CommitRollback);
				}

				//End Commit
				completionCode = (int)TaskCompletionCode.SUCCESS;
				// Notify of Complete
				NotifyCompleted(completionCode);

			}
			catch(DB2Exception db2exc)
			{
				// --Rollback Transaction
				commitRollback(DbCommitRollback.Rollback);
				errorMessage="";
				for(int i = 0; i < db2exc.Errors.Count; i++)
				{
					errorMessage += i+": "+CNLS.loadString("GeneralError")+": "+db2exc.Errors[i].Message+": "+db2exc.Errors[i].NativeError+": "+db2exc.Errors[i].Source+": "+db2exc.Errors[i].SQLState;
				}
				completionCode = (int)TaskCompletionCode.FAIL;
				// Notify of failure				
				NotifyCompleted(completionCode);
			}
			catch(Exception exc)
			{
				errorMessage = exc.Message;
				// --Rollback Transaction
				commitRollback(DbCommitRollback.Rollback);
				
				completionCode = (int)TaskCompletionCode.FAIL;
				// --Notify of failure				
				NotifyCompleted(completionCode);
			}
			finally
			{
				if (DbConnection != null)
				{
					DbConnection.close();
				}
			}
			return resultAl;
		}
		#endregion

		#region Functions that valud only for this class
		/// <summary>
		/// Executes the scripts 
		/// </summary>
		/// <exception cref="DB2Exception">
		/// Database Exception.
		/// </exception>
		/// <exception cref="Exception">
		/// General Exception.
		/// </exception>
		/// <returns>
		/// ArrayList - returns ArrayList of Type DataSet of type DB2SessionPars reference()
		/// </returns>
		public ArrayList executeRoutine()
		{
			// -Execute the routine call
			ArrayList identifiers = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(RoutineName);
			// The "executing routine" message appears only when the name splits into exactly two
			// identifiers, schema and routine.
			if((identifiers!=null)&&(identifiers.Count == 2))
			{
				String[] tokens = {IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier((string) identifiers[0])+"."+IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier((string) identifiers[1])};
				AddMessage(CNLS.loadString("TaskExecutingRoutine", tokens));
			}
			
			// --setup return value resuntset
			ArrayList rsAl = new ArrayList();    //Will hold return  list
			String callSQL = null; //used for VALUES or Select from
		
			// --Exec the routine
			DataSet routineRs = null;
			switch (RoutineType)
			{
				// Exec the Procedure
				case ObjectType.SP:
				{
					// Execute the Procedure
					// --Setup the return values
					routineRs = DbConnection.executeSP(RoutineName, RuntimeSettings.Parms);
					if (routineRs!=null)
					{
						rsAl.Add(routineRs);
						if (DisplayGrid)
						{
							AddResultSet(routineRs);
						}
					}
					break;
				}// End Procedure
				
				// Exec the udf
				case ObjectType.SCALARUDF:
				{
					// DB2 and iSeries call a scalar function through a SELECT on the one-row
					// SYSIBM.SYSDUMMY1 table; other platforms use VALUES.
					if (DbConnection.PlatformName==DbPlatformName.OS390 || 
						DbConnection.PlatformName==DbPlatformName.AS400)
					{
						callSQL = "Select "+RoutineName+"(";	
						addParamsUdf(ref callSQL);
						callSQL =callSQL + " ) from SYSIBM.SYSDUMMY1";
					}
					else
					{
						// use VALUES ... INTO :output_var
						callSQL = "VALUES "+ RoutineName+"(";
						addParamsUdf(ref callSQL);
						callSQL = callSQL +")" ;
					}
					// -Run the statement
					// --Setup the return values
					routineRs = DbConnection.executeSQL(callSQL, RuntimeSettings.Parms);
					if (routineRs!=null)
					{
						rsAl.Add(routineRs);
						if (DisplayGrid)
						{
							AddResultSet(routineRs);
						}
					}
					break;
				}

				// exec the table function
				case ObjectType.TABLEUDF:
				{
					// Example: routine S.F with an integer input of 5 gives "select * from table
					// (S.F(INTEGER(5)) ) as z". The z correlation name is needed because a table
					// function in FROM has to be named.
					callSQL = "select * from table ("+RoutineName+"(";
					addParamsUdf(ref callSQL);
					callSQL =callSQL +") ) as z";
					// -Run the statement
					// --Setup the return values
					routineRs = DbConnection.executeSQL(callSQL, RuntimeSettings.Parms);
					if (routineRs!=null)
					{
						rsAl.Add(routineRs);
						if (DisplayGrid)
						{
							AddResultSet(routineRs);
						}
					}
					break;
				}
			}  // End routineType switch

			AddMessage(CNLS.loadString("executedSuccessfully"));
			return rsAl;
		}

		/// <summary>
		/// This function appends the parms to the right hand syntax
		/// </summary>
		/// <param name="sql">The string that is used to build the function respecting the parameters ie: col( 'blah', 50).
		/// </param>
		private void addParamsUdf(ref String sql)
		{ 
			Boolean firstTime = true;
			// With no parameters nothing is added, so the call ends up as "name( )".
			if (RuntimeSettings.Parms == null)
			{
				return;
			}

			String tempSql;
			foreach (DB2Parameter p in RuntimeSettings.Parms)
			{
				// Might not be using all the parms don't
				if (p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput)
				{
					if (!firstTime)
					{
						sql = sql + ",";
					}
					else
					{
						firstTime = false;
					}

					string sqlType =IBMDB2DataType.GetDB2TypeFromIBMDataDB2DtypeEnum(p.DB2Type);
					// A type name of CHARACTER is replaced with CHAR before it is used as a cast.
					if (String.Compare(sqlType, IBMDB2DataType.SQL_TYPE_CHARACTER)==0)
					{
						sqlType = IBMDB2DataType.SQL_TYPE_CHAR;
					}
					switch (p.DB2Type)
					{
						// Numbers no quotes
						case DB2Type.SmallInt :
						case DB2Type.Integer :
						case DB2Type.BigInt :
						case DB2Type.Double :
						case DB2Type.Decimal :
						case DB2Type.Numeric :
							// Numeric values are wrapped in a cast without quotes, for example
							// INTEGER(5). A null Value throws here.
							sql = sql     + sqlType + "(" + p.Value.ToString() + ")" ;
							break;
						default:
							tempSql = p.Value.ToString();
							// Any other value is escaped with DbUtil.getSingleQuotedNameForObject
							// and wrapped in quotes inside the cast, for example CHAR('abc').
							DbUtil.getSingleQuotedNameForObject(ref tempSql);
							sql = sql     + sqlType + "('" + tempSql + "')" ;
							break;
					}//End Switch
				}
			}
		}// End udf

		/// <summary>
		/// This function appends the parms to the right side syntax
		/// </summary>
		/// <param name="sql">The string that is used to build the upc.Respects whether the data is a string, has quotes around the data.
		/// </param>
		private void addParams(ref String sql)
		{ 
			// Same filter as addParamsUdf, but values are written without type casts: numbers as
			// plain text and all others as quoted literals.
			Boolean firstTime = true;
			if (RuntimeSettings.Parms == null)
			{
				return;
			}
			String tempSql;
			foreach (DB2Parameter p in RuntimeSettings.Parms)
			{
				// Might not be using all the parms don't
				if (p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput)
				{
					if (!firstTime)
					{
						sql = sql + ",";
					}
					else
					{
						firstTime = false;
					}

					switch (p.DB2Type)
					{
						// Numbers no quotes
						case DB2Type.SmallInt :
						case DB2Type.Integer :
						case DB2Type.BigInt :
						case DB2Type.Double :
						case DB2Type.Decimal :
						case DB2Type.Numeric :
							sql = sql + p.Value.ToString();
							break;
						default:
							tempSql = p.Value.ToString();
							DbUtil.getSingleQuotedNameForObject(ref tempSql);
							sql = sql     + "'" + tempSql + "'" ;
							break;
					}//End Switch
				}// End if parm is IN/INOUT
			}//End for each Parm
		}// End addParams
		#endregion
	}//End class
}//End NameSpace
