/*
 * Runs an external program as a task. executeCommand starts the process hidden with its standard
 * output redirected, reads that output to the end, waits for exit, and turns any failure into a
 * localized error text. Run and RunSync map that text to FAIL, or its absence to SUCCESS, then set
 * completionCode and notify listeners.
 */
using System;
using System.Collections;
using System.Diagnostics;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskExecuteCommand : Task
    {
        string cmdName;
        string cmdArgs;
		
		public string CmdName {get{return cmdName;}}
		public string CmdArgs {get{return cmdArgs;}}
        public TaskExecuteCommand(string cmdName, 
			string cmdArgs, TaskServer taskServer, 
			TaskRequestorBase taskRequestorBase, 
			TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.cmdName = cmdName;
			this.cmdArgs = cmdArgs;
			AddListener(taskRequestorBase);
		}

		/// <summary>
		/// Uses the same subscription rule as the other tasks: a listener whose direct base type is
		/// IBM.Data.Tools.db2vtask.TaskRequestor gets no message events.
		/// </summary>
		public override void AddListener(TaskListener listener)
		{
			if(listener != null)
			{
				string sType = listener.GetType().BaseType.ToString();
				if (string.Compare(sType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
				}else
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
					MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}
        public override void Run()
        {
			string errorMessage = "";
            try
            {
				executeCommand(out errorMessage);
				if(StringUtil.bIsStringValid(errorMessage))
				{
					completionCode = (int)TaskCompletionCode.FAIL;
					// Listeners are notified of the failure before the error text is raised as a
					// message.
					NotifyCompleted((int)TaskCompletionCode.FAIL);
					AddMessage(errorMessage);
				}else
				{
					completionCode = (int)TaskCompletionCode.SUCCESS;
					NotifyCompleted((int)TaskCompletionCode.SUCCESS);
				}
            }
            catch (Exception exc)
            {
				string[] args = {exc.Message};
				AddMessage(CNLS.loadString("GeneralErrorWindow", args));
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
        }

        /// <summary>
        /// Does the same work as Run but also reports the error text through errorMessage; it
        /// returns null in every path.
        /// </summary>
        public override ArrayList RunSync(out string errorMessage)
        {
			errorMessage = null;
			try
            {
				executeCommand(out errorMessage);
				if(StringUtil.bIsStringValid(errorMessage))
				{
					completionCode = (int)TaskCompletionCode.FAIL;
					NotifyCompleted((int)TaskCompletionCode.FAIL);
					AddMessage(errorMessage);
				}else
				{
					completionCode = (int)TaskCompletionCode.SUCCESS;
					NotifyCompleted((int)TaskCompletionCode.SUCCESS);
				}
            }
            catch (Exception exc)
            {
				errorMessage = exc.Message;
				string[] args = {exc.Message};
				AddMessage(CNLS.loadString("GeneralErrorWindow", args));
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
			return null;
		}


		public void executeCommand(out string errorMessage)	
		{
	   		errorMessage = null;
	   		try
	   		{		
				ProcessStartInfo pInfo = new ProcessStartInfo();
				// Both the program name and its arguments must be valid strings. If either is not,
				// nothing is started and errorMessage stays null, which both callers treat as
				// success.
				if(StringUtil.bIsStringValid(cmdName)&& StringUtil.bIsStringValid(cmdArgs))
				{
					pInfo.FileName = cmdName;
					pInfo.Arguments = cmdArgs;
					// UseShellExecute must be false for RedirectStandardOutput to be allowed, and
					// CreateNoWindow keeps a console window from opening.
					pInfo.UseShellExecute = false;
					pInfo.ErrorDialog = false;
					pInfo.RedirectStandardOutput = true;
	   				pInfo.CreateNoWindow = true;
	   				using (Process pAttached = System.Diagnostics.Process.Start(pInfo))
	   				{
	   					// Output is drained before WaitForExit so the child cannot block on a full
	   					// pipe. The text is discarded and the exit code is never read, so only a
	   					// failure to start or read the process counts as an error.
	   					pAttached.StandardOutput.ReadToEnd();
	   					pAttached.WaitForExit();
	   				}
				}
	   		}catch(Exception e)
	   		{
	   			string[] args = {e.Message};
	   			errorMessage = CNLS.loadString("GeneralErrorWindow", args);
	   		}
		}

    }
}
