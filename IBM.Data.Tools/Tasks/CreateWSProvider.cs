/*
 * Two background tasks live here: one deploys a web service through a server routine, and the
 * other launches an external program. The deploy task's constructors build the routine's parameter
 * list in a fixed order: the connection inputs from AddConnectionParameters, optional web
 * credential inputs, then the url, outmsg and outrc outputs. TakeMessages runs optional scripts
 * around the routine call, closes the transaction, and reads those outputs by position. Both
 * classes register listener handlers the same way in OnAttached. Both report the outcome by
 * setting state and calling ReportCode, with 1 for success and 2 for failure. ProcessLaunchTask
 * sends both CollectResults and TakeMessages through StartProcess, which turns any exception into
 * formatted error text.
 */
namespace IBM.Data.Tools.Tasks
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.Common;

	using IBM.Data.DB2;
	using IBM.Data.Tools.db2vcxml;
	using IBM.Data.Tools.Db2Vdbax;
	using IBM.Data.Tools.DebugTasks;
	using IBM.Data.Tools.db2vutlx;
	using IBM.Data.Tools.Utilities.Common;
	
	//-----------------------------------
	// TaskCreateWSProvider
	//-----------------------------------
	public class DeployWebServiceTask:ExecuteRoutineTask
	{	
		//types-----------------------------------
		
		//vars---------------------------------------
		private const int TaskSucceeded = 1;
		/// <summary>
		/// These codes are stored in the inherited state field and passed to ReportCode, so
		/// listeners receive 1 or 2.
		/// </summary>
		private const int TaskFailed = 2;
		private static TraceLog trace = new TraceLog();
		/// <summary>
		/// This routine's parameter list is rebuilt by the constructors, and TakeMessages later
		/// reads its scripts, commit mode and output values.
		/// </summary>
		public readonly RoutineDefinition command;
		/// <summary>
		/// outMessage and returnCode are filled from outmsg and outrc after the routine call, and a
		/// non-zero returnCode makes TakeMessages report failure.
		/// </summary>
		public  String  outMessage;
		public  int  returnCode;
		/// <summary>
		/// This is set from the url output only when returnCode is 0, and stays null until then;
		/// GetServiceUrl returns it.
		/// </summary>
		public  string  ServiceUrl;
		
		//methods----------------------------------
		public DeployWebServiceTask(string  fileName,string  content,ConnectionInfo connection,RoutineDefinition routine,SessionFactory factory,NullListener listener,EventBroker broker,int id):base("db2eas.createdadxwebservice",ObjectType.Trigger,routine,factory,listener,broker,id)
		{
			this.command=routine;
			// Starting from an empty list makes parameter positions begin at zero, which
			// TakeMessages depends on when it reads outputs by index.
			command.SetParameters(new ArrayList());
			AddConnectionParameters(fileName,content,connection);
			//rc and errmsg from USTP
			DB2Parameter parameter= new DB2Parameter("url",DB2Type.VarChar,512);
			// The outputs are appended in the order url, outmsg, outrc. After the seven inputs
			// they sit at indexes 7, 8 and 9, the last three, where TakeMessages looks for them.
			parameter.Direction=ParameterDirection.Output;


			command.Parameters().Add(parameter as IDataParameter);

			parameter= new DB2Parameter("outmsg",DB2Type.VarChar,250);
			parameter.Direction=ParameterDirection.Output;
			command.Parameters().Add(parameter as IDataParameter);
			
			parameter= new DB2Parameter("outrc",DB2Type.Integer);
			parameter.Direction=ParameterDirection.Output;
			
			command.Parameters().Add(parameter as IDataParameter);
			// A null listener registers no handlers.
			this.OnAttached(listener);
			IsEnabled(false);
		}
		
		public DeployWebServiceTask(string  fileName,string  content,string  webUser,string  webPassword,ConnectionInfo connection,RoutineDefinition routine,SessionFactory factory,NullListener listener,EventBroker broker,int id):base("db2eas.createdadxwebservice",ObjectType.Trigger,routine,factory,listener,broker,id)
		{
			this.command=routine;
			command.SetParameters(new ArrayList());

			AddConnectionParameters(fileName,content,connection);
			DB2Parameter parameter=null;
			// Credential inputs are added only when StringHelper.b holds for both webUser and
			// webPassword. They go between the connection inputs and the outputs, so the outputs
			// move two places later.
			if(StringHelper.b(webUser) && StringHelper.b(webPassword))
			{
				parameter= new DB2Parameter("wuid",DB2Type.VarChar,50);
				parameter.Direction=ParameterDirection.Input;

				parameter.Value=webUser;
				command.Parameters().Add(parameter as IDataParameter);

				parameter= new DB2Parameter("wpwd",DB2Type.VarChar,50);
				parameter.Direction=ParameterDirection.Input;

				parameter.Value=webPassword;
				command.Parameters().Add(parameter as IDataParameter);
			}
			//rc and errmsg from USTP
			parameter= new DB2Parameter("url",DB2Type.VarChar,512);
			parameter.Direction=ParameterDirection.Output;


			command.Parameters().Add(parameter as IDataParameter);

			parameter= new DB2Parameter("outmsg",DB2Type.VarChar,250);
			parameter.Direction=ParameterDirection.Output;
			command.Parameters().Add(parameter as IDataParameter);
			
			parameter= new DB2Parameter("outrc",DB2Type.Integer);
			parameter.Direction=ParameterDirection.Output;
			command.Parameters().Add(parameter as IDataParameter);
			this.OnAttached(listener);
			IsEnabled(false);
		}
		
		//---------------------------------------------------------------
		internal void AddConnectionParameters(string  fileName,string  content,ConnectionInfo connection)
		{
			//filename varchar(100)
			DB2Parameter parameter= new DB2Parameter("filename",DB2Type.VarChar,100);
			// Inputs are added in a fixed order: filename, content (a CLOB of size 1048576),
			// dbname, uid, pwd, then server and port when the host value allows. The sizes follow
			// the routine's column widths noted in the comments.
			parameter.Direction=ParameterDirection.Input;
			parameter.Value=fileName;
			
			command.Parameters().Add(parameter as IDataParameter);
			//content clob(1M)
			parameter= new DB2Parameter("content",DB2Type.Clob,1048576);
			
			parameter.Direction=ParameterDirection.Input;
			parameter.Value=content;			
			
			command.Parameters().Add(parameter as IDataParameter);
			//dbname varchar(8)

			parameter= new DB2Parameter("dbname",DB2Type.VarChar,8);
			parameter.Direction=ParameterDirection.Input;
			parameter.Value=connection.d();
			
			command.Parameters().Add(parameter as IDataParameter);

			//f_uid varchar(8)
			parameter= new DB2Parameter("uid",DB2Type.VarChar,8);
			parameter.Direction=ParameterDirection.Input;
			parameter.Value=connection.h();
			
			command.Parameters().Add(parameter as IDataParameter);

			//f_psw varchar(18)
			parameter= new DB2Parameter("pwd",DB2Type.VarChar,18);
			parameter.Direction=ParameterDirection.Input;
			parameter.Value=connection.a();
			
			command.Parameters().Add(parameter as IDataParameter);

			//f_host varchar(50)
			// Server name does not contain a port number in it, or does not split into a server and a port
			string[] arr = connection.f().Split(':');
			if(arr.Length!=2 || !StringHelper.b(arr[0]) || !StringHelper.b(arr[1]))
			{
				// The whole value is the server and the port defaults to 50000, so "dbhost" gives
				// server dbhost and port 50000, and "a:b:c" server a:b:c and port 50000.
				parameter= new DB2Parameter("server",DB2Type.VarChar,50);
				parameter.Direction=ParameterDirection.Input;
				parameter.Value=connection.f();			
				command.Parameters().Add(parameter as IDataParameter);
				parameter= new DB2Parameter("port",DB2Type.Integer);
				parameter.Direction=ParameterDirection.Input;
				parameter.Value=50000;	
				command.Parameters().Add(parameter as IDataParameter);
			}
			// Server name contains port number
			else
			{
				// A value that splits into two parts adds them as server and port. For example,
				// "dbhost:50001" gives dbhost and "50001".
				// Split is unsuccesful
				if(arr == null)
					return;
				//If split is succesful and port number is specified
				else if(arr.Length==2)
				{
						//If server name is blank
						if(!StringHelper.b(arr[0]))
						return;
						//If port number is blank
						if(!StringHelper.b(arr[1]))
						return;
						else
						{
							// This is reached only when StringHelper.b holds for both parts.
							parameter= new DB2Parameter("server",DB2Type.VarChar,50);
							parameter.Direction=ParameterDirection.Input;
							parameter.Value=arr[0];			
							command.Parameters().Add(parameter as IDataParameter);
							parameter= new DB2Parameter("port",DB2Type.Integer);
							parameter.Direction=ParameterDirection.Input;
							parameter.Value=arr[1];	
							command.Parameters().Add(parameter as IDataParameter);
						}
				}
			}
		}//setdb2params
		
		
		/// <summary>
		/// This hides the base IsEnabled with new and forwards the flag unchanged.
		/// </summary>
		public new void  IsEnabled(bool  enabled)
		{
			base.IsEnabled(enabled);
		}
				
		//-------------------------------------------------------------------------
		public override void OnAttached(DebugListener listener)
		{
			// A null listener leaves the task with no callbacks.
			if (listener != null)
			{
				// The listener's base type name decides the handlers: a listener deriving directly
				// from TaskRequestor receives only the int and DataSet handlers, and any other
				// listener also gets the string handler.
				String typeName = listener.GetType().BaseType.ToString();
				if (String.Compare(typeName, "IBM.Data.Tools.DebugTasks.TaskRequestor") != 0)
				{
					this.AddIntCallback(new IntHandler(listener.OnIntEvent));
					this.AddDataSetCallback(new DataSetHandler(listener.OnDataSetEvent));
					this.AddStringCallback(new StringHandler(listener.OnStringEvent));
				}
				else
				{
					this.AddIntCallback(new IntHandler(listener.OnIntEvent));
					this.AddDataSetCallback(new DataSetHandler(listener.OnDataSetEvent));
				}
			}// null
		}
		
		public string  GetServiceUrl()
		{
			return this.ServiceUrl;
		}
		
		public override void CollectResults()
		{
		}//run
		//-------------------------------------------------------------------------
		public override ArrayList TakeMessages(out string messages)
		{
			ArrayList results = new ArrayList();
			messages = null;
			try
			{
				// Steps run in order: the connection call, state capture when a commit mode is
				// set, the pre-exec script, the routine via GetChannel, the post-exec script, then
				// EndTransaction with the same commit mode.
				GetConnection().b();
				if (command.CommitMode() != 0)
				{
					this.GetState();
				}
				// ok, executing script
				if (command.PreExecScript() != null && command.PreExecScript().Length != 0)
				{
					// execute pre-exec script
					this.AddCommandText("Executing Pre Exec Script");
					RunScript(command.PreExecScript());
					this.AddCommandText("Pre Exec Script completed");
				}
				//SP rc
				results = GetChannel();
				// Alias supplies the post-exec script text passed to RunScript.
				if (command.Alias() != null && command.Alias().Length != 0)
				{
					// execute post-exec script
					this.AddCommandText("Executing Post Exec Script");
					RunScript(command.Alias());
					this.AddCommandText("Post Exec Script completed");
				}
				if (command.CommitMode() != 0)
				{
					EndTransaction(command.CommitMode());
				}

				if (!StringHelper.b(messages))
				{
					// The last three positions hold url, outmsg and outrc in the order the
					// constructor appended them. A cast that yields null leaves the previous field
					// value in place.
					int outBase = command.Parameters().Count - 3;
					DB2Parameter parameter = (command.Parameters())[outBase + 2] as DB2Parameter;
					if (parameter != null)
						returnCode = (int)parameter.Value;
					
					parameter = (command.Parameters())[outBase + 1] as DB2Parameter;
					if (parameter!=null)
						outMessage = (string) parameter.Value;
					
					if (returnCode!=0)
					{
						// For example, outrc 5 with outmsg "not found" gives messages "5:not
						// found", which is reported with the DeployError text and state 2.
						messages = returnCode + ":" + outMessage;
						state = TaskFailed;
						this.ReportCode(state);
						this.AddCommandText(CNLS.loadString("DeployError") + ":" + messages);
					}
					else
					{
						parameter = (command.Parameters())[outBase] as DB2Parameter;
						if (parameter != null)
							ServiceUrl = (string)parameter.Value;
						
						state = TaskSucceeded;
						this.ReportCode(state);
						this.AddCommandText(CNLS.loadString("DeploySuccess"));
						// The success path returns here, and the finally block still runs.
						return results;
					}
				}
			
			}//try
			catch (DB2Exception ex)
			{
				for (int j =0; j < ex.Errors.Count; j++)
				{
					// messages starts null, and string concatenation treats it as empty. Two
					// errors therefore give "0: ..." followed directly by "1: ...", each holding
					// the GeneralError text, message, native code, source and SQLSTATE.
					messages += j +": "+CNLS.loadString("GeneralError")+": "+ex.Errors[j].Message+": "+
						ex.Errors[j].NativeError + ": " + ex.Errors[j].Source + ": " + ex.Errors[j].SQLState ;
				}
				EndTransaction(DbCommitRollback.Rollback);//rollback
				state = TaskFailed;
				this.ReportCode(state);
				this.AddCommandText(CNLS.loadString("DeployError") + ":" + messages);
			}
			catch (Exception ex)
			{
				messages = ex.Message;
				EndTransaction(DbCommitRollback.Rollback);//rollback
				state = TaskFailed;
				this.ReportCode(state);
				this.AddCommandText(CNLS.loadString("DeployError") + ":" + messages);
			}
			finally
			{
				// This runs on every path, including the early success return, whenever
				// GetConnection returns a connection.
				if ((GetConnection()) != null)
					(GetConnection()).ij();
			}
			// Reached after a failure or when the output block is skipped. results holds what
			// GetChannel returned, or the empty list if execution threw before that call.
			return results;
		}//function
	}
	
	//-------------------------------------------------------------------------
	
	public class ProcessLaunchTask:DebugSession
	{
		private const int TaskSucceeded = 1;
		private const int TaskFailed = 2;
		private string 	command;    // Command for Starting Web Service deployment
		private string	arguments;	// Arguments for Webservice deployment command
		
		//-------------------------------------------------------------------------					
		public string  GetCommand()
		{
			return command;
		}
		
		//-------------------------------------------------------------------------
		public string  GetChannel()
		{
			// Returns the arguments string passed to the constructor.
			return arguments;
		}
		
		//-------------------------------------------------------------------------
		public ProcessLaunchTask(string  command,string  arguments,SessionFactory factory,NullListener listener,EventBroker broker,int id):base(factory,listener,broker,id)
		{
			this.command=command;
			this.arguments=arguments;
			// Handlers are registered at construction, by the same rules as the deploy task.
			OnAttached(listener);
		}
		
		//-------------------------------------------------------------------------
		public override void OnAttached(DebugListener listener)
		{
			if (listener != null)
			{
				String typeName = listener.GetType().BaseType.ToString();
				// This is the same base-type test as in the deploy task: a listener deriving
				// directly from TaskRequestor is not given the string handler.
				if (String.Compare(typeName, "IBM.Data.Tools.DebugTasks.TaskRequestor") != 0)
				{
					this.AddIntCallback(new IntHandler(listener.OnIntEvent));
					this.AddDataSetCallback(new DataSetHandler(listener.OnDataSetEvent));
					this.AddStringCallback(new StringHandler(listener.OnStringEvent));
				}
				else
				{
					this.AddIntCallback(new IntHandler(listener.OnIntEvent));
					this.AddDataSetCallback(new DataSetHandler(listener.OnDataSetEvent));
				}
			}// null
		}
		
		//-------------------------------------------------------------------------
		public override void CollectResults()
		{
			// StartProcess overwrites this with null or an error text.
			string error = "";
			try
			{
				StartProcess(out error);
				// When StringHelper.b holds for the error text, failure (2) is reported along with
				// the text; otherwise success (1) is reported.
				if (StringHelper.b(error))
				{
					state = TaskFailed;
					this.ReportCode(state);
					this.AddCommandText(error);
				}
				else
				{
					state = TaskSucceeded;
					this.ReportCode(state);
				}
			}
			catch (Exception ex)
			{
				// Exceptions that escape StartProcess's own catch land here and are formatted the
				// same way through GeneralErrorWindow.
				string[] substitutions = {ex.Message};
				this.AddCommandText(CNLS.loadString("GeneralErrorWindow", substitutions));
				state = TaskFailed;
				this.ReportCode(state);
			}
		}//run
		
		//-------------------------------------------------------------------------
		public override ArrayList TakeMessages(out string messages)
		{
			// The flow matches CollectResults, but the error text is handed back through messages,
			// and the return value is always null.
			messages = null;
			try
			{
				StartProcess(out messages);
				if (StringHelper.b(messages))
				{
					state = TaskFailed;
					this.ReportCode(state);
					this.AddCommandText(messages);
				}							
				else
				{
					state = TaskSucceeded;
					this.ReportCode(state);
				}
			}
			catch (Exception ex)
			{
				messages = ex.Message;
				string[] substitutions = {ex.Message};
				this.AddCommandText(CNLS.loadString("GeneralErrorWindow", substitutions));
				
				state = TaskFailed;
				this.ReportCode(state);
			}
			return null;
		}//function
		
		//-------------------------------------------------------------------------
		public void  StartProcess(out string  error)
		{
		// error is changed only when the catch below runs.
		error=null;
			try
			{
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
				// The program starts only when StringHelper.b holds for both command and
				// arguments; otherwise nothing runs and error stays null.
				if(StringHelper.b(command) && StringHelper.b(arguments))
				{
					startInfo.FileName = command;
					startInfo.Arguments = arguments;
					// UseShellExecute must be false for output redirection. With CreateNoWindow
					// set and ErrorDialog off, the program runs without a visible window or error
					// dialog.
					startInfo.UseShellExecute = false;
					startInfo.ErrorDialog = false;
					startInfo.RedirectStandardOutput = true;
					startInfo.CreateNoWindow = true;
					using (System.Diagnostics.Process prog = System.Diagnostics.Process.Start(startInfo))
					{
					// Reading the output to its end before WaitForExit keeps the child from
					// blocking on a full output pipe; the text itself is discarded.
					prog.StandardOutput.ReadToEnd();
					prog.WaitForExit();
					}
				}
			}
			catch (Exception ex)
			{
				string[] substitutions = {ex.Message};
				// Any exception while starting or reading, such as a missing executable, becomes
				// the GeneralErrorWindow text with the exception message substituted.
				error = CNLS.loadString("GeneralErrorWindow", substitutions);
			}
		}//exeProc
		
	}
}
