/*
 * Deploys a DADX document as a web service by calling the DB2 stored procedure
 * db2eas.createdadxwebservice, then reports whether the deployment worked. Each constructor fills
 * RuntimeSettings.Parms with the input parameters and then appends the three outputs url, outmsg
 * and outrc, in that order. RunSync opens the connection and may start a transaction. It runs any
 * pre script, the routine and any post script, then commits or rolls back. After that it reads the
 * outputs back by their position from the end of the list. It sets outRc, outMsg and url, notifies
 * completion and posts a localized message; any exception rolls back and reports FAIL.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.DB2;

using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
	public class TaskDeployWebService : TaskExecuteRoutine
	{
        private static CTrace traceMethodX = new CTrace();

		public readonly RuntimeSettingsRoutine RuntimeSettings;
		public string outMsg;
		public int outRc;
		public string url;

		public TaskDeployWebService(string dadxFileName, string dadxContent,
                                    ModelConn modelConn, RuntimeSettingsRoutine settings, 
                                    TaskServer taskServer, TaskRequestorBase taskRequestorBase, 
                                    TaskManager taskManager, int taskType)
			: base("db2eas.createdadxwebservice", ObjectType.SP, settings, taskServer, taskRequestorBase, taskManager, taskType)
		{
			RuntimeSettings = settings;
			// The settings object passed in is the same one stored in RuntimeSettings, so this
			// replaces the caller's parameter list as well as this task's.
			RuntimeSettings.Parms = new System.Collections.ArrayList();

			setParams(dadxFileName, dadxContent, modelConn);

			// RunSync finds the outputs by position: outrc is last, outmsg second-to-last and url
			// third-to-last, so these three must stay the final parameters, in this order.
			DB2Parameter parm = new DB2Parameter("url", DB2Type.VarChar, 512);
			parm.Direction = System.Data.ParameterDirection.Output;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
			parm.Direction = System.Data.ParameterDirection.Output;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("outrc", DB2Type.Integer);
			parm.Direction = ParameterDirection.Output;
			RuntimeSettings.Parms.Add(parm);

			AddListener(taskRequestorBase);

			// Turns off the grid display in the base class for this task.
			base.DisplayGrid = false;
		}

		public TaskDeployWebService(string dadxFileName, string dadxContent, string wuid, string wpwd, ModelConn modelConn, RuntimeSettingsRoutine settings, 
									TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType) 
			: base("db2eas.createdadxwebservice", ObjectType.SP, settings, taskServer, taskRequestorBase, taskManager, taskType)
		{
			RuntimeSettings = settings;
			RuntimeSettings.Parms = new System.Collections.ArrayList();

            setParams(dadxFileName, dadxContent, modelConn);

            DB2Parameter parm = null;
            
            // The web credentials are added only when both are valid strings; otherwise the
            // parameter list matches the one built by the other constructor.
            if (StringUtil.bIsStringValid(wuid) && StringUtil.bIsStringValid(wpwd))
            {
                parm = new DB2Parameter("wuid", DB2Type.VarChar, 50);
                parm.Direction = System.Data.ParameterDirection.Input;
                parm.Value = wuid;
                RuntimeSettings.Parms.Add(parm);

                parm = new DB2Parameter("wpwd", DB2Type.VarChar, 50);
                parm.Direction = System.Data.ParameterDirection.Input;
                parm.Value = wpwd;
                RuntimeSettings.Parms.Add(parm);
            }

			parm = new DB2Parameter("url", DB2Type.VarChar, 512);
			parm.Direction = System.Data.ParameterDirection.Output;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
			parm.Direction = System.Data.ParameterDirection.Output;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("outrc", DB2Type.Integer);
			parm.Direction = ParameterDirection.Output;
			RuntimeSettings.Parms.Add(parm);

			AddListener(taskRequestorBase);

			base.DisplayGrid = false;
		}


		/// <summary>
		/// Appends the inputs in this fixed order: filename, content (a CLOB of up to 1048576),
		/// dbname, uid, pwd, server, port, all taken from the arguments and the connection model;
		/// callers add the outputs afterwards.
		/// </summary>
		internal void setParams(string dadxFileName, string dadxContent, ModelConn modelConn)
		{
			DB2Parameter parm = new DB2Parameter("filename", DB2Type.VarChar, 100);
			parm.Direction = System.Data.ParameterDirection.Input;
			parm.Value = dadxFileName;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("content", DB2Type.Clob, 1048576);
			parm.Direction = System.Data.ParameterDirection.Input;
			parm.Value = dadxContent;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("dbname", DB2Type.VarChar, 8);
			parm.Direction = System.Data.ParameterDirection.Input;
			parm.Value = modelConn.DatabaseAliasName;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("uid", DB2Type.VarChar, 8);
			parm.Direction = System.Data.ParameterDirection.Input;
			parm.Value = modelConn.UserName;
			RuntimeSettings.Parms.Add(parm);

			parm = new DB2Parameter("pwd", DB2Type.VarChar, 18);
			parm.Direction = System.Data.ParameterDirection.Input;
			parm.Value = modelConn.Password;
			RuntimeSettings.Parms.Add(parm);

			// A server name of the form "host:port" is split, so "dbhost:50001" sends server
			// "dbhost" and port "50001"; a name without a colon is sent whole with port 50000.
			if (modelConn.ServerName.IndexOf(":") >= 0)
			{
				string[] values = modelConn.ServerName.Split(':');	
				// If the split gives more than two parts or an empty side, as in "a:b:c" or
				// "host:", the whole server name and port 50000 are passed instead.
				if ((values != null) && (values.Length == 2)
					&& StringUtil.bIsStringValid(values[0]) && StringUtil.bIsStringValid(values[1]))
				{
					parm = new DB2Parameter("server", DB2Type.VarChar, 50);
					parm.Direction = System.Data.ParameterDirection.Input;
					parm.Value = values[0];
					RuntimeSettings.Parms.Add(parm);

					parm = new DB2Parameter("port", DB2Type.Integer);
					parm.Direction = System.Data.ParameterDirection.Input;
					parm.Value = values[1];
					RuntimeSettings.Parms.Add(parm);
				}
				else
				{
					parm = new DB2Parameter("server", DB2Type.VarChar, 50);
					parm.Direction = System.Data.ParameterDirection.Input;
					parm.Value = modelConn.ServerName;
					RuntimeSettings.Parms.Add(parm);

					parm = new DB2Parameter("port", DB2Type.Integer);
					parm.Direction = System.Data.ParameterDirection.Input;
					parm.Value = 50000;
					RuntimeSettings.Parms.Add(parm);
				}
			}
			else
			{
				parm = new DB2Parameter("server", DB2Type.VarChar, 50);
				parm.Direction = System.Data.ParameterDirection.Input;
				parm.Value = modelConn.ServerName;
				RuntimeSettings.Parms.Add(parm);

				parm = new DB2Parameter("port", DB2Type.Integer);
				parm.Direction = System.Data.ParameterDirection.Input;
				parm.Value = 50000;
				RuntimeSettings.Parms.Add(parm);
			}
		}

		/// <summary>
		/// Forwards both reads and writes to the base class property.
		/// </summary>
		public bool DisplayGrid
		{
			get
			{
				return base.DisplayGrid;
			}
			set
			{
				base.DisplayGrid = value;
			}
		}

		// add listeners
		public override void AddListener(TaskListener listener)
		{
			if (listener != null)
			{
				// Only the direct base type's full name is compared, so a listener whose immediate
				// parent is TaskRequestor gets completion and result-set events but no message
				// events; any other listener also gets messages.
				string baseType = listener.GetType().BaseType.ToString();
				if (string.Compare(baseType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					TaskCompletedEvent += new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
				}
				else
				{
					TaskCompletedEvent += new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
					MessageEvent += new db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}

		/// <summary>
		/// Web Service URL
		/// </summary>
		public string URL
		{
			// Holds the URL returned by the procedure; it is set only after a successful
			// deployment and stays null before that or after a failure.
			get 
			{
				return url;
			}
		}

		public override void Run()
		{
		}

		public override ArrayList RunSync(out string errorMessage)
		{
			ArrayList result = new ArrayList();
			errorMessage = null;
			
			try
			{
				DbConnection.open();
				
				// A transaction is opened only when a commit or rollback mode is set, and the same
				// setting decides the commitRollback call after the post script.
				if (RuntimeSettings.CommitRollback != DbCommitRollback.NONE)
				{
					beginTransaction();
				}
				
				if (RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length > 0)
				{
					AddMessage("Executing Pre Exec Script");

					executeScript(RuntimeSettings.PreExecScript);

					AddMessage("Pre Exec Script completed");
				}

				result = executeRoutine();

				if (RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length > 0)
				{
					AddMessage("Executing Post Exec Script");

					executeScript(RuntimeSettings.PostExecScript);

					AddMessage("Post Exec Script completed");
				}

				if (RuntimeSettings.CommitRollback != DbCommitRollback.NONE)
				{
					commitRollback(RuntimeSettings.CommitRollback);
				}

				if (!StringUtil.bIsStringValid(errorMessage))
				{
					// All three outputs are read by index from the end of the parameter list,
					// which depends on the order the constructors add them.
					int lastIndex = RuntimeSettings.Parms.Count - 1;

					DB2Parameter outRcParam = (DB2Parameter)RuntimeSettings.Parms[lastIndex];
					if (outRcParam != null)
					{
						outRc = (int)outRcParam.Value;
					}

					DB2Parameter outMsgParam = (DB2Parameter)RuntimeSettings.Parms[lastIndex - 1];
					if (outMsgParam != null)
					{
						outMsg = (string)outMsgParam.Value;
					}
					// A nonzero return code is a failure even though no exception was thrown; for
					// example outRc 5 with outMsg "bad file" gives errorMessage "5:bad file".
					if (outRc != 0)  // stored proc failed
					{
						errorMessage = outRc + ":" + outMsg;

						completionCode = (int)TaskCompletionCode.FAIL;
						NotifyCompleted(completionCode);
						AddMessage(CNLS.loadString("DeployError") + ":" + errorMessage);
					}
					else  // success, get the URL
					{
						DB2Parameter urlParam = (DB2Parameter)RuntimeSettings.Parms[lastIndex - 2];
						if (urlParam != null)
						{
							url = (string)urlParam.Value;
						}

						completionCode = (int)TaskCompletionCode.SUCCESS;
						NotifyCompleted(completionCode);
						AddMessage(CNLS.loadString("DeploySuccess"));
					}
				}
			}
			catch (DB2Exception e)
			{
				// --Rollback Transaction
				commitRollback(DbCommitRollback.Rollback);
				// Each entry in the exception's error collection is appended in turn, prefixed
				// with its index and followed by the localized general error text, message, native
				// error, source and SQLSTATE, all separated by colons.
				for (int i = 0; i < e.Errors.Count; i++)
				{
					errorMessage =
						errorMessage + i + ": " +
						CNLS.loadString("GeneralError") + ": " +
						e.Errors[i].Message + ": " +
						e.Errors[i].NativeError + ": " +
						e.Errors[i].Source + ": " +
						e.Errors[i].SQLState;
				}
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted(completionCode);
				AddMessage(CNLS.loadString("DeployError") + ":" + errorMessage);
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
				commitRollback(DbCommitRollback.Rollback);
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted(completionCode);
				AddMessage(CNLS.loadString("DeployError") + ":" + errorMessage);
			}
			finally
			{
				// Runs on success and on every failure path, so the connection is closed however
				// the call ends.
				if (DbConnection != null)
				{
					DbConnection.close();
				}
			}
			
			// Returns the list from executeRoutine, or the empty list created at the start if an
			// exception came before the routine ran.
			return result;
		}
	}
}
