/*
 * Writes an XML document to a file as a task. Run and RunSync both call XmlDocument.Save with the
 * stored file name, which creates or overwrites the file. Each completes with SUCCESS, or with
 * FAIL on any exception, and RunSync also hands back the exception text.
 */
using System;
using System.Collections;
using System.Xml;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskSaveToFile: Task
    {	
		private XmlDocument domToSave;
		private string fileName;
		
		public XmlDocument DomToSave
		{
			get
			{
				return domToSave;
			}	
			set
			{
				domToSave = value;
			}	
		}
		
		public string FileName
		{
			get
			{
				return fileName;
			}	
			set
			{
				fileName = value;
			}
		}
		public TaskSaveToFile(XmlDocument dom, string fileName, 
			TaskServer taskServer, TaskRequestorBase taskRequestorBase, 
			TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType) 
		{
			DomToSave = dom;
			FileName = fileName;
			AddListener(taskRequestorBase);
		}				

		/// <summary>
		/// Passes no requestor to the base and subscribes no listener.
		/// </summary>
		public TaskSaveToFile(XmlDocument dom, string fileName, 
			TaskServer taskServer, 
			TaskManager taskManager, int taskType)
            : base(taskServer, null, taskManager, taskType)
		{
			DomToSave = dom;
			FileName = fileName;
		}
		
		/// <summary>
		/// Uses the same rule as the other tasks: a direct TaskRequestor subclass is not sent
		/// message events.
		/// </summary>
		public override void AddListener(TaskListener listener)
		{
            if (listener != null)
            {
				string sType = listener.GetType().BaseType.ToString();
				if (string.Compare(sType, "IBM.Data.Tools.db2vtask.TaskRequestor", false)==0)
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent +=new ResultsetEventHandler(listener.TaskResultSetAdded);
					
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
			try
            {
				domToSave.Save(FileName);
                completionCode = (int)TaskCompletionCode.SUCCESS;
				NotifyCompleted((int)TaskCompletionCode.SUCCESS);
            }
			catch (Exception e)
            {
				// Run passes no error text on, so a null document or a bad path shows only as
				// FAIL.
				string str = e.Message; 
                completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
			}
        }

		public override ArrayList RunSync(out string errorMessage)
        {
			// errorMessage is empty on success and holds the exception text on failure; the return
			// value is always null.
			errorMessage = "";
			try
            {
				domToSave.Save(FileName);
                completionCode = (int)TaskCompletionCode.SUCCESS;
				NotifyCompleted((int)TaskCompletionCode.SUCCESS);
            }
			catch (Exception e)
            {
				errorMessage = e.Message; 
                completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
			}
			return null;
		}
    }
}
