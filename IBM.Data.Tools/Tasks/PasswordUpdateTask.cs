/*
 * Builds the parameter list for the db2eas.updatepassword routine, runs it between optional pre
 * and post scripts, and turns its output code into a success or failure state. Each constructor
 * empties the routine's parameter list and adds the parameters in a fixed order. Group and
 * password come first, then optional wuid and wpwd, then outmsg and outrc. TakeMessages later
 * opens the connection, runs the call and scripts, and ends the transaction. It then reads the
 * outputs by position and reports state 1 or 2 through ReportCode and AddCommandText.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.DB2;
namespace IBM.Data.Tools.Tasks
{
	public class PasswordUpdateTask : ExecuteRoutineTask  {
		public PasswordUpdateTask(
			string group
			,string password
			,IBM.Data.Tools.db2vcxml.ConnectionInfo connectionInfo
			,IBM.Data.Tools.Db2Vdbax.RoutineDefinition routine
			,IBM.Data.Tools.DebugTasks.SessionFactory factory
			, IBM.Data.Tools.DebugTasks.NullListener eventhook  
			, IBM.Data.Tools.DebugTasks.EventBroker tracehook
			, int tracelevel
			)
			: base(
				"db2eas.updatepassword"
				 , IBM.Data.Tools.db2vcxml.ObjectType.Task 
				,routine
				,factory 
				, eventhook,tracehook,tracelevel
				)
		{
			// taskContext is readonly, so only a constructor can set it. Giving it a new empty
			// ArrayList means only the parameters added below reach the call.
			this.taskContext = routine;
			this.taskContext.SetParameters(new ArrayList());

			// Inputs go in before outputs because TakeMessages reads outmsg and outrc at indexes 2
			// and 3. This constructor builds group, password, outmsg, outrc.
			ExecuteScript (group,password);
            DB2Parameter parameter = null;
            parameter = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parameter.Direction = ParameterDirection.Output;
            taskContext.Parameters().Add(parameter);
            parameter = new DB2Parameter("outrc", DB2Type.Integer);
            parameter.Direction = ParameterDirection.Output;
            taskContext.Parameters().Add(parameter);
            
			OnAttached (eventhook);
            this.IsEnabled(false);
		}

        // password change
        public PasswordUpdateTask(
			string group
			, string password
			, string userId
			, string userPassword
			, IBM.Data.Tools.db2vcxml.ConnectionInfo connectionInfo
			, IBM.Data.Tools.Db2Vdbax.RoutineDefinition routine
			, IBM.Data.Tools.DebugTasks.SessionFactory factory
			, IBM.Data.Tools.DebugTasks.NullListener eventhook
            , IBM.Data.Tools.DebugTasks.EventBroker tracehook
            , int tracelevel
			)
			: base(
				"db2eas.updatepassword"
				, IBM.Data.Tools.db2vcxml.ObjectType.Task
				, routine
				, factory 
				, eventhook ,tracehook,tracelevel
				)
		{
			this.taskContext = routine;
			this.taskContext.SetParameters(new ArrayList());

			ExecuteScript (group,password);
            

            DB2Parameter parameter = null;
            // wuid and wpwd are added only when both userId and userPassword are non-empty, and
            // then sit between password and the outputs.
            if (IBM.Data.Tools.db2vcxml.StringHelper.IsNotEmpty(userId) && IBM.Data.Tools.db2vcxml.StringHelper.IsNotEmpty(userPassword))
            {
                parameter = new DB2Parameter("wuid", DB2Type.VarChar, 50);
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = userId;
                this.taskContext.Parameters().Add(parameter);

                parameter = new DB2Parameter("wpwd", DB2Type.VarChar, 50);
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = userPassword;
                this.taskContext.Parameters().Add(parameter);
            }


            parameter = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parameter.Direction = ParameterDirection.Output;
            taskContext.Parameters().Add(parameter);
            parameter = new DB2Parameter("outrc", DB2Type.Integer);
            parameter.Direction = ParameterDirection.Output;
            taskContext.Parameters().Add(parameter);
            
			OnAttached (eventhook);

            this.IsEnabled(false);
		}
		
		
		/// <summary>
		/// Adds the group (VarChar 50) and password (VarChar 18) inputs to taskContext's list. It
		/// must run before the outputs are added so the positions hold.
		/// </summary>
		internal void ExecuteScript(
			string group
			,string password
			)
		{
			DB2Parameter parameter = null;
			parameter = new DB2Parameter ("group", DB2Type.VarChar, 50);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = group;
			taskContext.Parameters().Add (parameter);
            parameter = new DB2Parameter("password", DB2Type.VarChar,18);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = password;
			taskContext.Parameters().Add (parameter);
		}

        /// <summary>
        /// Hides rather than overrides the base method and only passes the flag through.
        /// </summary>
        public new void IsEnabled(bool enabled)
        {
            base.IsEnabled(enabled);
        }

        /// <summary>
        /// Only the listener's immediate base type is compared, case-sensitively, with the full
        /// TaskRequestor name. Such listeners get int and DataSet callbacks; all others also get
        /// the string callback. A null listener adds nothing.
        /// </summary>
        public override void OnAttached (IBM.Data.Tools.DebugTasks.DebugListener listener)
		{
			if (listener != null)
			{
				string baseTypeName = listener.GetType().BaseType.ToString();
				if (String.Compare(baseTypeName,"IBM.Data.Tools.DebugTasks.TaskRequestor",false) == 0)
				{
					AddIntCallback(new IBM.Data.Tools.DebugTasks.DebugSession.IntHandler(listener.OnIntEvent));
					AddDataSetCallback(new IBM.Data.Tools.DebugTasks.DebugSession.DataSetHandler(listener.OnDataSetEvent));
				}
				else
				{
					AddIntCallback(new IBM.Data.Tools.DebugTasks.DebugSession.IntHandler(listener.OnIntEvent));
					AddDataSetCallback(new IBM.Data.Tools.DebugTasks.DebugSession.DataSetHandler(listener.OnDataSetEvent));
					AddStringCallback(new IBM.Data.Tools.DebugTasks.DebugSession.StringHandler(listener.OnStringEvent));
				}
			}
		}

		public readonly IBM.Data.Tools.Db2Vdbax.RoutineDefinition taskContext;
		public string taskName;

		public string TaskName
		{
			get
			{
				return this.taskName;
			}
		}

		/// <summary>
		/// Does nothing; the outputs are read inside TakeMessages.
		/// </summary>
		public override void CollectResults()
		{
		}

		/// <summary>
		/// Returns the list from GetChannel, or an empty list if an earlier step throws. message
		/// stays null on success and holds the error text on failure.
		/// </summary>
		public override ArrayList TakeMessages (
			out string message
			)
		{
			ArrayList results = new ArrayList();
			message = null;

			try
			{
				GetConnection().Open();
				// GetState, and later EndTransaction, run only when CommitMode differs from the
				// enum's default value.
				if (taskContext.CommitMode() != default(IBM.Data.Tools.Db2Vdbax.DbCommitRollback))
				{
					GetState();
				}
				// Each script runs only when non-null and non-empty. The post script's text comes
				// from Alias().
				if (taskContext.PreExecScript() != null)
				{
					if (taskContext.PreExecScript().Length > 0)
					{
						AddCommandText ("Executing Pre Exec Script");					
						RunScript (taskContext.PreExecScript());					
						AddCommandText ("Pre Exec Script completed");										
					}
				}
			
				results = GetChannel();
                
				if (taskContext.Alias() != null)
				{
					if (taskContext.Alias().Length > 0)
					{
						AddCommandText ("Executing Post Exec Script");					
						RunScript (taskContext.Alias());					
						AddCommandText ("Post Exec Script completed");										
					}
				}
				if (taskContext.CommitMode() != default(IBM.Data.Tools.Db2Vdbax.DbCommitRollback))
				{
					EndTransaction(taskContext.CommitMode());
				}
                if (!IBM.Data.Tools.db2vcxml.StringHelper.IsNotEmpty(message))
                {
                    // The last two entries hold outmsg and outrc in either constructor's order. The
                    // int cast throws unless the value is a boxed int, which sends control to the
                    // general catch and its rollback.
                    DB2Parameter outParam = (DB2Parameter)taskContext.Parameters()[taskContext.Parameters().Count - 1];
                    if (null != outParam)
                    {
                        outputReturnCode = (int)outParam.Value;
                    }
                    outParam = (DB2Parameter)taskContext.Parameters()[taskContext.Parameters().Count - 2];
                    if (null != outParam)
                    {
                        outputMessage = (string)outParam.Value;
                    }

                    // Example: outrc 0 gives state 1 and the success text. outrc -1 with outmsg
                    // "bad" gives message "-1:bad" and state 2.
                    if (outputReturnCode == 0)
                    {

                        this.state = 1;
                        ReportCode(1);
                        AddCommandText(IBM.Data.Tools.Utilities.Common.CNLS.loadString("UpdatePasswordSuccess"));

                    }
                    else
                    {
                        message = outputReturnCode + ":" + outputMessage;

                        this.state = 2;
                        ReportCode(2);
                        AddCommandText(IBM.Data.Tools.Utilities.Common.CNLS.loadString("UpdatePasswordError") + ":" + message);

                    }
                }		
			}
			
			catch (DB2Exception ex)
			{
				// Concatenating onto a null message starts from an empty string. Two errors give
				// "0: ...1: ...", each entry holding message, native error, source and SQL state,
				// with no separator between entries.
				for (int i=0;i<ex.Errors.Count;i++)
				{
					message = message + i + ": " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("GeneralError") + ": " + ex.Errors[i].Message + ": " + ex.Errors[i].NativeError + ": " + ex.Errors[i].Source + ": " + ex.Errors[i].SQLState;
				}

				EndTransaction (IBM.Data.Tools.Db2Vdbax.DbCommitRollback.Rollback);
				this.state = 2;
				ReportCode(2);			
                AddCommandText(IBM.Data.Tools.Utilities.Common.CNLS.loadString("UpdatePasswordError") + ":" + message);
				
			}

			catch (Exception ex)
			{
				message = ex.Message;
				EndTransaction (IBM.Data.Tools.Db2Vdbax.DbCommitRollback.Rollback);
				this.state = 2;
				ReportCode(2);			
                AddCommandText(IBM.Data.Tools.Utilities.Common.CNLS.loadString("UpdatePasswordError") + ":" + message);
				
			}
			finally
			{
                if (GetConnection() != null)
				    GetConnection().Close();
			}
			return results;
		}		

		private static  IBM.Data.Tools.db2vutlx.TraceLog traceLog = new IBM.Data.Tools.db2vutlx.TraceLog();
        /// <summary>
        /// Set from the outmsg and outrc outputs in TakeMessages; outputReturnCode stays 0 until
        /// then.
        /// </summary>
        public string outputMessage;
        public int outputReturnCode;
	}
}
