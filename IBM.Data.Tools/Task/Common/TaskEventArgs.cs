using System;
using System.Data;

namespace IBM.Data.Tools.Task.Common
{

	//==================================================================
	// ResultsetEventArgs class 
	//
	// Provides event data for a "resultset added" event.
	//==================================================================
	public class ResultsetEventArgs : EventArgs
	{
		/// <summary>
		/// The result set being announced; it is stored as given and may be null.
		/// </summary>
		public readonly DataSet Result;

		//----------------------------------------------------------------
		// public ResultsetEventArgs (Constructor)
		//
		// Creates an ResultsetEventArgs instance.
		//
		//  Parameters:
		//    DataSet result
		//
		//  Returns:
		//    None
		//----------------------------------------------------------------
		public ResultsetEventArgs (DataSet result)
		{
			Result = result;
		}
	}


	//==================================================================
	// MessageEventArgs class
	//
	// Provides event data for the Task.MessageAdded event.
	//==================================================================
	public class MessageEventArgs : EventArgs
	{
		/// <summary>
		/// Message text sent to listeners of the task's MessageEvent.
		/// </summary>
		public readonly string Message;

		//----------------------------------------------------------------
		// public MessageEventArgs (Constructor)
		//
		// Creates a MessageEventArgs instance.
		//
		//  Parameters:
		//    string message
		//
		//  Returns:
		//    None
		//----------------------------------------------------------------
		public MessageEventArgs (string message)
		{
			Message = message;
		}
	}


	//==================================================================
	// TaskCompletedEventArgs class
	//
	// Provides event data for the Task.TaskCompleted event.
	//==================================================================
	public class TaskCompletedEventArgs : EventArgs
	{
		/// <summary>
		/// Raw code is cast to the enum without range checking, so an undefined integer survives as
		/// an unnamed enum value.
		/// </summary>
		public readonly TaskCompletionCode CompletionCode;

		//----------------------------------------------------------------
		// public TaskCompletedEventArgs (Constructor)
		//
		// Creates a TaskCompletedEventArgs.instance
		//
		//  Parameters:
		//    int completionCode
		//
		//  Returns:
		//    None
		//----------------------------------------------------------------
		public TaskCompletedEventArgs (int completionCode)
		{
			// Any int is accepted here; callers are responsible for passing a defined completion
			// code.
			CompletionCode = (TaskCompletionCode)completionCode;
		}
	}
}
