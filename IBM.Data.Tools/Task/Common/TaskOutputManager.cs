using System;
using System.Resources;
using EnvDTE;

using global::IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Task.Common
{
    /// <summary>
    /// An OutputManager writes the incoming task messages to its own pane of the output window.
    /// It is a singleton: GetManager() creates the single instance on the first call and returns
    /// that same instance afterwards. A null 'DTE' object is rejected with an ArgumentException.
    /// </summary>
    /// 
    public class TaskOutputManager: TaskRequestorBase
	{	
	    public TaskOutputManager(){}
	}
	
	/// <summary>
	/// Writes task messages to its own output window pane. Only one instance exists per process;
	/// the DTE given on later calls is ignored.
	/// </summary>
	public class OutputManager: TaskOutputManager
	{	
		OutputWindowPane OWp;
		_DTE appObject;
		static OutputManager outputManager;
			
		public static	OutputManager GetManager(_DTE dte)
		{	
		   if (dte == null)
			{	 
                throw new ArgumentException("dte");
		    }

		    // The check and create are not locked, so two threads making the first call at once
		    // could build two panes.
		    if (outputManager==null)
		    {	
			    outputManager = new OutputManager(dte);
		    }
	   
		    return outputManager;
		}	
		
        private OutputManager(_DTE dte)
        {	
            if (dte == null)
            {    
                throw new ArgumentException("dte");
            }
            appObject = dte;
            // This GUID is the Output tool window.
            Window OW = dte.Windows.Item("{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}");
            OutputWindow ow = (OutputWindow)OW.Object;
            string name = CNLS.loadString("IBMDB2OutputMessagePane");
            OWp = ow.OutputWindowPanes.Add(name);
            // Text in the pane that the IDE can parse as errors also goes to the task list.
            OWp.ForceItemsToTaskList();
        }

		internal OutputWindowPane getPane()
		{	
			return OWp;
		}

		public void Activate()
		{	
   		    // Failures are ignored so that showing output never breaks the calling task.
   		    try
   		    {
				Window win = appObject.Windows.Item("{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}");		
                win.Activate();
                OutputWindowPane outPane = getPane();
                outPane.Activate();
            }
            catch	
   		    {			    
		    }
        }
        public void removePane()
        {
            try
            {
                OutputWindowPane outPane = getPane();
                outPane.Clear();
            }
            catch (Exception)
            { 
            }

        }
        public void AddMessage(string message)
        {
            try
            {
               	OutputWindowPane outPane = getPane();
				outPane.OutputString(message + "\n");   
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Subscribes this manager to every task the manager adds. Returning true lets the
        /// listeners after it hear of the add too.
        /// </summary>
        public override bool TaskAdded(object sender, AddRemoveTaskEventArgs eventData)
		{		
            Task task = eventData.NewTask;
            task.AddListener(this);
            return true;
        }

        public override bool TaskRemoved(object sender, AddRemoveTaskEventArgs eventData)
		{		
            // Removal reads NewTask from the event arguments, as the add does.
            Task task = eventData.NewTask;
            task.RemoveListener(this);
            return true;
        }

		/// Writes the messages of the tasks to the output pane.
        public override bool TaskMessageAdded(object sender, MessageEventArgs eventData)
		{
			AddMessage(eventData.Message);			
			return true;
		}

        /// <summary>
        /// Result sets are accepted and dropped; this pane shows text only.
        /// </summary>
        public override bool TaskResultSetAdded(object sender, ResultsetEventArgs eventArgs)
        {
            return true;
        }
    }
}
