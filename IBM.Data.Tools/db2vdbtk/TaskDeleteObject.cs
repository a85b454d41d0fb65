using System;
using System.Collections;
using System.Data;
using IBM.Data.DB2;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbax;

namespace  IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// Allows the to delete an object e.g table
	/// </summary>
	public class TaskDeleteObject: TaskExecuteScript
	{
		/// <summary>
		/// The trace objects are static, so every instance of this task shares them.
		/// </summary>
		static CTrace traceMethodX = new CTrace();
		static CTrace traceMethodRun = new CTrace();
		String owner; // Owner name should be unquotted and unescaped value
		String uniqueName; // // Unique name should be unquotted and unescaped value
		ObjectType objectType; // object type e.g DB2ObjectType.Table
		String connName; // name of the database connection
		IntPtr handle;
		DbPlatformName platformName;
		String script;
		String config;

		#region Properties

		/// <summary>
		/// Unquoted and unescaped Name of the owner
		/// </summary>
		public string Owner
		{
			get { return owner;}
			set {owner = value;}
		}
		
		/// <summary>
		/// Unquoted  and unescaped unique qualified name
		/// </summary>
		public string UniqueName
		{
			get { return uniqueName;}
			set {uniqueName = value;}
		}

		/// <summary>
		/// name of the database connection
		/// </summary>
		public string ConnName
		{
			get { return connName;}
			set {connName = value;}
		}

		/// <summary>
		/// handle of the running task
		/// </summary>
		public IntPtr Handle
		{
			get { return handle;}
			set { handle = value;}
		}

		/// <summary>
		/// object type e.g DB2ObjectType.Table
		/// </summary>
		public ObjectType ObjType
		{
			get {return objectType;}
			set {objectType = value;}
		}

		#endregion

		/// <summary>
		/// task wants an object deleted. For example: delete the table db2admin.t1
		/// If using inconstructor without taskreqestorbase alrdy call by derivced class taskresult
		/// </summary>
		/// <param name="owner">
		/// Owner name of the object,unquoted and but maybe escape by derived class
		/// </param>
		/// <param name="uniqueName">
		/// Unique name of the object,unquoted and but maybe escape by derived class
		/// </param>
		/// <param name="objectType">
		/// DB2ObjectType of the object. For example a view, table, stored procedure, function, etc.
		/// Write the table name objecttype.table
		/// </param>
		/// <param name="connName">
		/// name of the datatbase connection.
		/// </param>
		/// <param name="handle">
		/// task as a running object for compelte
		/// </param>
		/// <param name="config"></param>
		/// <param name="taskServer"></param>
		/// <param name="taskRequestorBase"></param>
		/// <param name="taskManager"></param>
		/// <param name="taskType"></param>
		public TaskDeleteObject(string owner,String uniqueName, ObjectType objectType, String connName, 
			DbPlatformName platformName, IntPtr handle, string config, 
			TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType)
			: base(null, config, taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.owner = owner;
			this.uniqueName = uniqueName;
			this.objectType = objectType;
			this.connName = connName;
			this.platformName = platformName;
			this.handle = handle;
			AddListener(taskRequestorBase);
		}

		/// <summary>
		/// task wants an object deleted. For example: delete the table db2admin.t1
		/// Used by base class taskresult, timming issue with to call addlistener fron subclass
		/// </summary>
		/// <param name="owner">
		/// Owner name of the object,unquoted and but maybe escape by derived class
		/// </param>
		/// <param name="uniqueName">
		/// Unique name of the object,unquoted and but maybe escape by derived class
		/// </param>
		/// <param name="objectType">
		/// DB2ObjectType of the object. For example a view, table, stored procedure, function, etc.
		/// Write the table name objecttype.table
		/// </param>
		/// <param name="connName">
		/// name of the datatbase connection.
		/// </param>
		/// <param name="handle">
		/// task as a running object for compelte
		/// </param>
		/// <param name="config"></param>
		/// <param name="taskServer"></param>
		/// <param name="taskManager"></param>
		/// <param name="taskType"></param>
		public TaskDeleteObject(string owner,String uniqueName, ObjectType objectType, String connName, 
			DbPlatformName platformName, IntPtr handle, string config,  TaskServer taskServer, 
			TaskManager taskManager, int taskType)
			: base(null, config, taskServer, null, taskManager, taskType)
		{
			this.owner = owner;
			this.uniqueName = uniqueName;
			this.objectType = objectType;
			this.connName = connName;
			this.platformName = platformName;
			this.handle = handle;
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
				// Listeners whose direct base type is exactly TaskRequestor get completion and
				// result set events but no message events; every other listener also gets
				// messages. The check compares the full type name, so a deeper subclass of
				// TaskRequestor falls into the second branch.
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
		/// Is called by taskmanger when a thread is ready this task
		/// </summary>
		public override void Run()
		{
			// Run reports the outcome only through completionCode and messages; unlike RunSync it
			// never calls NotifyCompleted itself.
			traceMethodRun.enter("Run", CTrace.traceComponents.DataAccess, 1, "TaskDeleteObject.cs", 40);
			//This script will be executed
			switch (objectType)
			{
				case ObjectType.TABLE: script ="drop table "; break;
				case ObjectType.VIEW: script ="drop view "; break;
				case ObjectType.SP:
					// On DB2 the routine is dropped by its name; on other platforms the unique
					// name is passed to DROP SPECIFIC, so it has to be the specific name there.
					if (platformName == DbPlatformName.OS390) 
					{
						script ="drop procedure "; 
					} 
					else 
					{
						script ="drop specific procedure ";
					}
					break;
				case ObjectType.UDF:
					if (platformName == DbPlatformName.OS390) 
					{
						script ="drop function "; 
					} 
					else 
					{
						script ="drop specific function ";
					}
					break;
			}//End select objecttype
            
			// --Make the execute script
			if (script != null && script.Length>0)
			{
				// Copies are quoted so the Owner and UniqueName properties keep their unquoted
				// values if the task runs again.
				String tempOwner = owner;
				String tempUniqueName = uniqueName;
				DbUtil.getQuotedNameForObject(ref tempOwner);
				DbUtil.getQuotedNameForObject(ref tempUniqueName);
				// Only the DB2 branch trims, so padded names keep their blanks inside the quotes
				// on other platforms.
				if (platformName == DbPlatformName.OS390) 
				{
					script += tempOwner.Trim() + "." + tempUniqueName.Trim();
				} 
				else 
				{
					// Example: owner db2admin and unique name t1 give "drop table " followed by
					// the quoted owner, a dot and the quoted name.
					script += tempOwner +"."+tempUniqueName ;
				}
			}
            
			if (script != null&& script.Length>0)
			{
				try
				{
					// -Open Connection
					DbConnection.open();
                    
					// --if there is Schema Name, set schema name
					string setSchema = null;
					// The schema statement is built before the transaction starts but run inside
					// it, so it goes on the same connection as the drop and affects how
					// unqualified names are resolved.
					if (StringUtil.bIsStringValid(DbConnection.defaultSchema))
					{
						if (DbConnection.PlatformName==DbPlatformName.OS390)
						{
							// On DB2 the schema is set through CURRENT SQLID as a single-quoted
							// literal; elsewhere the schema text is put into CURRENT SCHEMA
							// unchanged.
							string sqlId = DbConnection.defaultSchema;
							DbUtil.getSingleQuotedNameForObject(ref sqlId);
							setSchema = "set current sqlid ='"+sqlId+"';";
						}
						else
						{
							setSchema = "set current schema "+DbConnection.defaultSchema+";";
						}        
					}          

					// --Begin Transaction
					beginTransaction();

					if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(setSchema))
					{
						// Need Set Schema
						DbConnection.executeSQL(setSchema);
					}
					
					// -Execute Script
					executeScript(script,config);
                        
					// --Commit/Rollback Transaction
					commitRollback(DbCommitRollback.Commit);
                    
					completionCode = (int)TaskCompletionCode.SUCCESS;
					traceMethodRun.text(42, "completion notify success");

					AddMessage(CNLS.loadString("executedSuccessfully"));
				}
				catch(DB2Exception db2exc)
				{
					// --Rollback Transaction
					if (DbConnection.AdoConn.State != ConnectionState.Open) 
					{
						for(int i = 0; i < db2exc.Errors.Count; i++)
						{
							AddMessage(i+": "+CNLS.loadString("GeneralError")+": "+db2exc.Errors[i].Message+": "+db2exc.Errors[i].NativeError+": "+db2exc.Errors[i].Source+": "+db2exc.Errors[i].SQLState);
						}
					} 
					else 
					{
						try
						{
							commitRollback(DbCommitRollback.Rollback);
						} 
						catch (Exception) 
						{}// ignore rollback failure
					}
					
					// A failure is only recorded in completionCode; the listeners hear nothing
					// unless the caller acts on it.
					completionCode = (int)TaskCompletionCode.FAIL;
					traceMethodRun.text(44, "completion notify fail");
				}
				catch(Exception exc)
				{
					// --Rollback Transaction
					AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] {exc.Message}));
					try
					{
						commitRollback(DbCommitRollback.Rollback);
					} 
					catch (Exception) 
					{	// ADO.NET - the connection may be already closed - so do not re-throw the exception
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] {IBM.Data.Tools.Utilities.Common.CNLS.loadString("ConnectionFailed")}));
					}
					
					completionCode = (int)TaskCompletionCode.FAIL;
					traceMethodRun.text(46, "completion notify fail");
				}
				finally
				{
					if (DbConnection != null)
					{
						DbConnection.close();
					}
				}
			}
			traceMethodRun.exit(50, 0);
		}// End run

		/// <summary>
		/// Is called by taskmanger to run a task synchronously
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
		public override ArrayList RunSync(out String errorMessage)
		{
			// If the object type builds no script, the empty list comes back with errorMessage
			// still null, just as on success.
			ArrayList resultAl = new ArrayList();
			errorMessage = null;
			
			//This script will be executed
			switch (objectType)
			{
				case ObjectType.TABLE: script ="drop table "; break;
				case ObjectType.VIEW: script ="drop view "; break;
				case ObjectType.SP:
					if (platformName == DbPlatformName.OS390) 
					{
						script ="drop procedure "; 
					} 
					else 
					{
						script ="drop specific procedure ";
					}
					break;
				case ObjectType.UDF:
					if (platformName == DbPlatformName.OS390) 
					{
						script ="drop function "; 
					} 
					else 
					{
						script ="drop specific function ";
					}
					break;
			}//End select objecttype
            
			// --Make the execute script
			if (script != null && script.Length>0)
			{
				String tempOwner = owner;
				String tempUniqueName = uniqueName;
				DbUtil.getQuotedNameForObject(ref tempOwner);
				DbUtil.getQuotedNameForObject(ref tempUniqueName);
				if (platformName == DbPlatformName.OS390) 
				{
					script += tempOwner.Trim()+"."+tempUniqueName.Trim();
				}
				else 
				{
					script += tempOwner+"."+tempUniqueName;
				}
			}
            
			if (script != null&& script.Length>0)
			{
				try
				{
					// -Open Connection
					DbConnection.open();
                    
					// --if there is Schema Name, set schema name
					string setSchema = null;
					if (StringUtil.bIsStringValid(DbConnection.defaultSchema))
					{
						if (DbConnection.PlatformName==DbPlatformName.OS390)
						{
							string sqlId = DbConnection.defaultSchema;
							DbUtil.getSingleQuotedNameForObject(ref sqlId);
							setSchema = "set current sqlid ='"+sqlId+"';";
						}
						else
						{
							setSchema = "set current schema "+DbConnection.defaultSchema+";";
						}
               
					}          

					// --Begin Transaction
					beginTransaction();

					if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(setSchema))
					{
						// Need Set Schema
						DbConnection.executeSQL(setSchema);
					}
					
					// -Execute Script
					resultAl = executeScript(script, config);
                        
					// --Commit/Rollback Transaction
					commitRollback(DbCommitRollback.Commit);
					// Listeners are notified before the success message is added, so they see
					// completion first.
					completionCode = (int)TaskCompletionCode.SUCCESS;
					NotifyCompleted(completionCode);
					AddMessage(CNLS.loadString("executedSuccessfully"));
				}
				catch(DB2Exception db2exc)
				{
					// Every DB2 error is joined into one string with its index and no separator
					// between entries.
					errorMessage ="";
					for(int i = 0; i < db2exc.Errors.Count; i++)
					{
						errorMessage += i+": "+CNLS.loadString("GeneralError")+": "+db2exc.Errors[i].Message+": "+db2exc.Errors[i].NativeError+": "+db2exc.Errors[i].Source+": "+db2exc.Errors[i].SQLState;
					}
					
					// errorMessage goes out to listeners as a message only when the connection is
					// closed; otherwise it reaches the caller only through the out parameter.
					if (DbConnection.AdoConn.State != ConnectionState.Open) 
					{
						AddMessage(errorMessage);
					}
					else 
					{
						// --Rollback Transaction
						try
						{
							commitRollback(DbCommitRollback.Rollback);
						} 
						catch (Exception) 
						{	// ADO.NET - the connection may be already closed - so do not re-throw the exception
							AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] {IBM.Data.Tools.Utilities.Common.CNLS.loadString("ConnectionFailed")}));
						}
					}
					completionCode = (int)TaskCompletionCode.FAIL;
					NotifyCompleted(completionCode);
				}
				catch(Exception exc)
				{
					// --Rollback Transaction
					errorMessage = exc.Message;
					try
					{
						commitRollback(DbCommitRollback.Rollback);
					} 
					catch (Exception) 
					{ // ADO.NET - the connection may be already closed - so do not re-throw the exception
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] {IBM.Data.Tools.Utilities.Common.CNLS.loadString("ConnectionFailed")}));
					}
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
			}
			return resultAl;
		}// End run
	} //class
}//namespace
