/*
 * Runs a list of tasks as one batch, in list order, and reports the first failure. Each element is
 * run through TakeMessages, whose out parameter carries its error text; the first non-empty error
 * is posted with a localized prefix and ends the loop, so later tasks never run.
 */
using System;
using System.Collections;
using System.Data.Common;

using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.DB2;

namespace IBM.Data.Tools.Tasks
{

	/// <summary>
	/// Summary description for DbTaskMultiStatement.
	/// </summary>
	public class BatchScriptTask : DbAccessTask
	{
		private ArrayList mArrayList;

		public BatchScriptTask (ArrayList vecCommands, SessionFactory _db2Connection, NullListener _dbObjectDesc, EventBroker taskInformation, int _dbAction) :
			base (_db2Connection, _dbObjectDesc, taskInformation, _dbAction)
		{

			mArrayList = vecCommands;

			OnAttached(_dbObjectDesc);
		}

		public override void OnAttached (DebugListener _dbObjectDesc)
		{

			if (_dbObjectDesc != null)
			{
				// Only the full name of the listener's direct base type is compared: a
				// TaskRequestor subclass gets the int and DataSet handlers, and any other listener
				// also gets the string handler. Delegate.Combine appends, so each further call
				// adds the handlers again.
				switch ( _dbObjectDesc.GetType().BaseType.ToString() )
				{
					case "IBM.Data.Tools.DebugTasks.TaskRequestor":
						SetIntCallback ((DebugSession.IntHandler) Delegate.Combine (GetIntCallback (), new DebugSession.IntHandler (_dbObjectDesc.OnIntEvent)));
						SetDataSetCallback ((DebugSession.DataSetHandler) Delegate.Combine (GetDataSetCallback (), new DebugSession.DataSetHandler (_dbObjectDesc.OnDataSetEvent)));
						break;
						  
					default:
						SetIntCallback ((DebugSession.IntHandler) Delegate.Combine (GetIntCallback (), new DebugSession.IntHandler (_dbObjectDesc.OnIntEvent)));
						SetDataSetCallback ((DebugSession.DataSetHandler) Delegate.Combine (GetDataSetCallback (), new DebugSession.DataSetHandler (_dbObjectDesc.OnDataSetEvent)));
						SetStringCallback ((DebugSession.StringHandler) Delegate.Combine (GetStringCallback (), new DebugSession.StringHandler (_dbObjectDesc.OnStringEvent)));
						break;

				}
			}


		}

		public override void CollectResults()
		{

			String	workError = null;

			// The foreach casts each element to DebugSession, so any other element type throws
			// here.
			foreach (DebugSession tmpDbTask in mArrayList)
			{
				tmpDbTask.TakeMessages (out workError);

				if (workError != null) 
				{
					// A null or empty error counts as success and the loop moves on.
					if (workError.Length > 0)
					{
	    				AddCommandText(CNLS.loadString("ErrorwhileexecutingBatchscript") + ":" + workError);

						break;
					}
				}

			}

		}

	}
}
