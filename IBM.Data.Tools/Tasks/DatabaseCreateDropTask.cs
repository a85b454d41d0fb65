/*
 * Posts the outcome of a database create or drop as localized messages naming the database. The
 * channel value picks the wording: 12 gives the create messages and 13 the drop messages. Any
 * other value posts nothing and leaves state unchanged on success. The constructor stores the name
 * and chains the listener's handlers, so both are in place before CollectResults runs.
 */
using System;

using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.DB2;

namespace IBM.Data.Tools.Tasks
{

	/// <summary>
	/// Summary description for DbTaskCreateDatabase.
	/// </summary>
	public class DatabaseCreateDropTask : DebugSession
	{
		private string mName;

		public string DatabaseName
		{
			get { return mName; }
			set { mName = value; }
		}

		public DatabaseCreateDropTask(string pName, SessionFactory _db2Connection, NullListener _dbObjectDesc, EventBroker taskInformation, int _dbAction) :
			base (_db2Connection, _dbObjectDesc, taskInformation, _dbAction)
		{

			mName = pName;
			
			OnAttached (_dbObjectDesc);
		}

		public override void OnAttached (DebugListener _dbObjectDesc)
		{

			if (_dbObjectDesc != null)
			{
				// Only the listener's direct base type name is compared. TaskRequestor subclasses
				// get the int and DataSet handlers, all others the string handler too, and each
				// call appends to the existing chains.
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

			string[] strArray;
			string[] strArray2;

			try
			{
				
				// On success state becomes 1, and the database name is passed as the only argument
				// of the localized string.
				if (GetChannel () == 12)
				{

					state = 1;
					strArray = new string[]{mName};
					AddCommandText (CNLS.loadString ("DatabaseCreatedSuccessfully", strArray));
	            
				}
				else
				{
					if (GetChannel () == 13)
					{

						state = 1;
						strArray = new string[]{mName};
						AddCommandText (CNLS.loadString ("DatabaseDroppedSuccessfully", strArray));

					}
            
				}
            
			}
			catch (DB2Exception de)
			{

				strArray = new string[]{mName};
               
				if (GetChannel () == 12)
				{
					AddCommandText (CNLS.loadString ("DatabaseCreateFailed", strArray));
				}
				else
				{
					if (GetChannel () == 13)
					{
						AddCommandText (CNLS.loadString ("DatabaseDropFailed", strArray));
					}
				}
               
				// Posts one line per driver error. For example, the first line reads "0: "
				// followed by the general-error text, message, native code, source and SQLState,
				// each joined by ": ".
				for ( int x=0; x<de.Errors.Count; x++)
				{
					AddCommandText (x.ToString() + 
						": " + CNLS.loadString ("GeneralError") +
						": " + de.Errors[x].Message +
						": " + de.Errors[x].NativeError.ToString() +
						": " + de.Errors[x].Source +
						": " + de.Errors[x].SQLState);
				}

				// Both catch paths set state 2 only after their messages are posted.
				state = 2;

			}
			catch (Exception ex)
			{

				strArray = new string[]{mName};
               
				if (GetChannel () == 12)
				{
					AddCommandText (CNLS.loadString ("DatabaseCreateFailed", strArray));
				} 
				else
				{
					if (GetChannel () == 13)
					{
						AddCommandText (CNLS.loadString ("DatabaseDropFailed", strArray));
					}
				}

				strArray2 = new string[]{ex.Message};
				// Non-DB2 exceptions carry no error list, so only the exception message is posted
				// through the general error text.
				AddCommandText (CNLS.loadString ("GeneralErrorWindow", strArray2));
				
				state = 2;

			}

		}
	}
}
