/*
 * Runs an external program as a task and reports the outcome to the task's listeners. The
 * constructor stores the command name and arguments and registers the requestor for events. Run
 * and RunSync both call executeCommand and treat a non-empty error message as FAIL and anything
 * else as SUCCESS. In either case they notify completion, and RunSync also returns the error text
 * through its out parameter. executeCommand starts the program with no shell or window, reads its
 * standard output to the end and waits for it to exit. It turns any exception into a localized
 * message instead of throwing.
 */
using System;
using System.Collections;
using System.Diagnostics;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vtask
{
	public class TaskExecuteCommand : Task
	{
        string cmdName;
        public string CmdName
        {
            get
            {
                return cmdName;
            }
        }

        string cmdArgs;
        public string CmdArgs
        {
            get
            {
                return cmdArgs;
            }
        }

		public TaskExecuteCommand(string cmdName, string cmdArgs, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
		{
            this.cmdName = cmdName;
            this.cmdArgs = cmdArgs;
            AddListener(taskRequestorBase);
		}

		// add listeners
		public override void AddListener(TaskListener listener)
		{
			if (listener != null)
			{
				// Only the direct base type's full name is checked, so a listener derived straight
				// from TaskRequestor gets no message events, while any other listener gets all
				// three kinds.
				string baseType = listener.GetType().BaseType.ToString();
				if (string.Compare(baseType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					TaskCompletedEvent += new Task.TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new Task.ResultsetEventHandler(listener.TaskResultSetAdded);
				}
				else
				{
					TaskCompletedEvent += new Task.TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new Task.ResultsetEventHandler(listener.TaskResultSetAdded);
					MessageEvent += new Task.MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}

		public override void Run()
		{
            string errorMessage = "";

			try
			{
                // executeCommand catches its own exceptions and returns them as errorMessage, so
                // this branch, not the catch below, usually reports failures.
                executeCommand(out errorMessage);

                if (StringUtil.bIsStringValid(errorMessage))
                {
                    completionCode = (int)db2vdbtk.TaskCompletionCode.FAIL;
                    NotifyCompleted(completionCode);
                    AddMessage(errorMessage);
                }
                else
                {
                    completionCode = (int)db2vdbtk.TaskCompletionCode.SUCCESS;
                    NotifyCompleted(completionCode);
                }
			}
			catch (Exception e)
			{
				// The exception text is passed as the single token of the localized
				// GeneralErrorWindow string.
				string[] toks = new string[] { e.Message };
				AddMessage(CNLS.loadString("GeneralErrorWindow", toks));
				completionCode = (int)db2vdbtk.TaskCompletionCode.FAIL;
				NotifyCompleted(completionCode);
			}
		}

		public override ArrayList RunSync(out string errorMessage)
		{
			errorMessage = null;

			try
			{
                executeCommand(out errorMessage);

                if (StringUtil.bIsStringValid(errorMessage))
                {
                    completionCode = (int)db2vdbtk.TaskCompletionCode.FAIL;
                    NotifyCompleted(completionCode);
                    AddMessage(errorMessage);
                }
                else
                {
                    completionCode = (int)db2vdbtk.TaskCompletionCode.SUCCESS;
                    NotifyCompleted(completionCode);
                }
			}
			catch (Exception e)
			{
                // The out parameter gets the raw exception text, while the posted message uses the
                // localized wrapper.
                errorMessage = e.Message;
				string[] toks = new string[] { e.Message };
                AddMessage(CNLS.loadString("GeneralErrorWindow", toks));
                completionCode = (int)db2vdbtk.TaskCompletionCode.FAIL;
                NotifyCompleted(completionCode);
			}

			// Always returns null; results reach the caller only through errorMessage and the task
			// events.
			return null;
		}

		public void executeCommand(out string errorMessage)
		{
			errorMessage = null;
			try
			{
				ProcessStartInfo info = new ProcessStartInfo();

                // If either the name or the arguments is not a valid string, nothing is started
                // and errorMessage stays null, so both callers report SUCCESS.
                if (StringUtil.bIsStringValid(cmdName) && StringUtil.bIsStringValid(cmdArgs))
                {
                    info.FileName = cmdName;
                    info.Arguments = cmdArgs;
                    info.UseShellExecute = false;
                    info.ErrorDialog = false;
                    // Standard output is redirected and drained before waiting, so a command that
                    // writes a lot cannot block on a full pipe.
                    info.RedirectStandardOutput = true;
                    info.CreateNoWindow = true;

                    using (Process p = Process.Start(info))
                    {
                        // The output is read only to drain the pipe and is then discarded; the
                        // exit code is not checked, so failure means only that starting or waiting
                        // threw.
                        p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                    }
                }
			}
			catch (Exception e)
			{
				string[] toks = new string[] { e.Message };
				errorMessage = CNLS.loadString("GeneralErrorWindow", toks);
			}
		}
	}
}
