using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vutlx
{
	/// <summary>
	/// CTrace provides methods for calling into DB2 Development Center trace facility.
	/// </summary>
	public class CTrace
	{

		/// <summary>
		/// Defines the distinct components of the DB2VS product. These will be the logical
		/// segregation of the trace output from distinct preceived DB2VS components.
		/// </summary>
		public enum traceComponents
		{
			/// <summary>
			/// The numeric values are passed to the native trace API as integers, so existing
			/// members must keep their order. ComponentsCount must stay last.
			/// </summary>
			ServerExplorer=0,
			SolutionExplorer,
			Editor,
			EditorParser,
			DataModel,
			DataAccess,
			QueryBuilder,
			Wizards,
			Misc,
			Debugger,
			MONIKER,
			BETA_ALTERNATE,
			VStudioMonikerDDex,
			ComponentsCount
		}

		/// <summary>
		/// Trace levels, passed to enter as its level.
		/// </summary>
		public enum vrb
		{
			REQUIRED = 1
		}

		// Input parameters are Routine name, Component, Trace level, Filename, return code
		/// 
		/// <summary>
		/// This method enters a trace routine context for a unit of work of interest.
		/// </summary>
		/// <param name="routineName"></param>
		/// <param name="component"></param>
		/// <param name="level"></param>
		/// <param name="fileName"></param>
		/// <param name="fileMark"></param>
		/// 
		public void enter(string routineName, traceComponents component, int level, string fileName, int fileMark)
		{
			// traceOn is static, so the value read by the most recently created CTrace applies to
			// every instance.
			if (traceOn)
				traceRoutineId = CUtilAPIs.traceEntryAPI(traceRoutineId, routineName, (int) component, level, fileName, fileMark);

			// traceCondition ends up false if tracing is off, or if the native entry call returned
			// 0.
			traceCondition = (traceRoutineId==0)?false:true;
		}

		// Input parameters are filemark and return code.
		/// 
		/// <summary>
		/// This method exits the trace context.
		/// </summary>
		/// <param name="fileMark"></param>
		/// <param name="rc"></param>
		/// 
		public void exit(int fileMark, int rc)
		{
			// Every trace call after enter is skipped unless enter obtained a nonzero routine id.
			if (traceRoutineId!=0)
				CUtilAPIs.traceExitAPI(traceRoutineId, rc, fileMark);
		}

		// Input parameters are fileMark, text and code.
		/// 
		/// <summary>
		/// This method can be used to write an error text to the trace file. Note
		/// that this error text should ideally not be something that is hidden from
		/// the user. The purpose is for the text to assist in the identification
		/// of the issue and this method allows for it to be written in the trace file
		/// along with the expected contributing rc.
		/// </summary>
		/// <param name="fileMark"></param>
		/// <param name="text"></param>
		/// <param name="rc"></param>
		/// 
		public void error(int fileMark, string text, int rc)
		{
			if ((text == null) || (text.Length==0))
				return;

			if (traceRoutineId!=0)
				CUtilAPIs.traceErrorAPI(traceRoutineId, fileMark, text, rc, 0);
		}

		// Input parameters are fileMark, assertion, code and text
		// Returns nothings.
		/// 
		/// <summary>
		/// This method can be used to trace assertion failures. Note that normally you
		/// would not see an assertion unless it is written. In this version this method
		/// is exposed here for code drops that want to indulge in this level of detail
		/// and emphasis. The bool is expected to be evaluated prior to making this call.
		/// In other words assertions are generally expressed logically.
		/// </summary>
		/// <param name="assertion"></param>
		/// <param name="fileMark"></param>
		/// <param name="text"></param>
		/// 
		public void assert(bool assertion, int fileMark, string text)
		{
			if ((text == null) || (text.Length==0))
				return;

			if ((traceRoutineId != 0 ) && (!assertion))
				CUtilAPIs.traceAssertAPI(traceRoutineId, fileMark, text, 0);
		}

		// Input parameters are fileMark, sql
		// Returns nothings.
		/// 
		/// <summary>
		/// This method can be used to trace any valid SQL of interest, or even otherwise.
		/// It is to the ease and discretion of the caller to manage SQL diagnostics in such
		/// a way that they are either exposed or hidden from the user.
		/// </summary>
		/// <param name="fileMark"></param>
		/// <param name="sql"></param>
		/// 
		public void sql(int fileMark, string sql)
		{
			if ((sql == null) || (sql.Length==0))
				return;

			if (traceRoutineId!=0)
				CUtilAPIs.traceSQLAPI(traceRoutineId, fileMark, sql, 0);
		}

		// Input parameters are fileMark, xml
		// Returns nothings.
		/// 
		/// <summary>
		/// This method can be used to trace any XML of interest. It is suggested 
		/// that the XML be well formed and processed, while readily available, else
		/// the method will trace is as it is.
		/// It is to the ease and discretion of the caller to manage XML diagnostics in 
		/// such
		/// a way that they are either exposed or hidden from the user.
		/// </summary>
		/// <param name="fileMark"></param>
		/// <param name="xml"></param>
		/// 
		public void xml(int fileMark, string xml)
		{
			if ((xml == null) || (xml.Length==0))
				return;

			if (traceRoutineId!=0)
				CUtilAPIs.traceXMLAPI(traceRoutineId, fileMark, xml, 0);
		}

		// Input parameters are fileMark, text
		// Returns nothings.
		/// <summary>
		/// This method can be used to trace any diagnostic text that is of interest. 
		/// This is to only be used for diagnostics where another, more specialized method, 
		/// does not exist.
		/// It is to the ease and discretion of the caller to manage TEXT diagnostics in 
		/// such
		/// a way that they are either exposed or hidden from the user.
		/// </summary>
		/// <param name="fileMark"></param>
		/// <param name="text"></param>
		/// 
		public void text(int fileMark, string text)
		{
			if ((text == null) || (text.Length==0))
				return;

			if (traceRoutineId!=0)
				CUtilAPIs.traceTextAPI(traceRoutineId, fileMark, text, 0);
		}

		// Input parameters are fileMark, text, data
		// Returns nothings.
		/// 
		/// <summary>
		/// This method can be used to trace any data of interest. It is to be called
		/// along with simple introductory diagnostic text.
		/// It is to the ease and discretion of the caller to manage DATA diagnostics in 
		/// such
		/// a way that they are either exposed or hidden from the user.
		/// </summary>
		/// <param name="fileMark"></param>
		/// <param name="text"></param>
		/// <param name="data"></param>
		/// <param name="dataSize"></param>
		/// 
		public void data(int fileMark, string text, Byte[] data, int dataSize)
		{
			// A dataSize larger than the array would make the native side read past the end, so
			// such calls are dropped.
			if ((text == null) || (data == null) || 
				(data.Length==0) ||(dataSize==0)||(dataSize > data.Length))
				return;

			if (traceRoutineId!=0)
				CUtilAPIs.traceDataAPI(traceRoutineId, fileMark, text,
					data, dataSize, 0);
		}

		// Input parameters are fileMark, text, data
		// Returns nothings.
		/// 
		/// <summary>
		/// This method can be used to trace any DATA of interest. It is to the user's 
		/// discretion
		/// to manage not to trace sensitive information. It is to be called
		/// along with simple introductory diagnostic text.
		/// Caller should ensure that diagnostics are only hit where due process has 
		/// been resolved
		/// in terms of secure access and other parameters.
		/// </summary>
		/// <param name="fileMark"></param>
		/// <param name="text"></param>
		/// <param name="data"></param>
		/// 
		public void data(int fileMark, string text, Byte[] data)
		{
			// A null data array is passed through so the other overload's null check ignores it.
			this.data(fileMark, text, data, (data == null) ? 0 : data.Length);
		}

		private static bool traceOn;

		public bool traceCondition; // variable to hold the condition for tracing.

		private int traceRoutineId; // routine id to identify the tracer context, once entered

	
		/// 
		/// <summary>
		/// This is the implicit constructor for the class. It tries to determine
		/// whether trace is on and sets the internal state to reflect the same.
		/// </summary>
		/// 
		public CTrace()	
		{
					// Every new instance asks the native library again whether tracing is on.
					// Without the native trace library tracing stays off.
					try { traceOn = CUtilAPIs.traceGetTraceOn() == 0 ? false : true; }
					catch (DllNotFoundException) { traceOn = false; }
					traceRoutineId = 0; // default state
					traceCondition = traceOn;
		}


	}
}
