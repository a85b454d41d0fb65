using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vutlx
{
	/// <summary>
	/// Summary description for CUtilAPIs.
	/// </summary>
	public class CUtilAPIs
	{
		public CUtilAPIs()
		{
		}



		/// <summary>
		/// The string parameters of these imports are marshalled as ANSI, including those of
		/// imports without an explicit CharSet, where ANSI is the platform default.
		/// </summary>
		[DllImport("db2vutil91.dll", CharSet=CharSet.Ansi)]
			// Initialize the trace API's by getting 
			// the file name and storing it.
			// Do not call this, if db2Util is being used
			// from the db2Util class or from the db2CCp dll
		public static extern void traceSetFileAPI(string fileName);

		[DllImport("db2vutil91.dll", CharSet = CharSet.Ansi)]
			// Gets the condition for tracing. Returns 0 if 
			// tracing is to be stopped.
		public static extern int traceGetTraceOn();

		// Input parameters are Routine name, CTrace.traceComponents, 
		// Trace level, Filename, return code
		[DllImport("db2vutil91.dll", CharSet=CharSet.Ansi)]
		public static extern int traceEntryAPI(int traceRoutineId, 
			string routineName, int component, int level, string fileName, int fileLine);

		// Input parameters are filemark and return code.
		[DllImport("db2vutil91.dll", CharSet=CharSet.Ansi)]
		public static extern void traceExitAPI(int traceRoutineId, int rc, int fileLine);

		// Input parameters are fileMark, text and code.
		[DllImport("db2vutil91.dll")]
		public static extern void traceErrorAPI(int traceRoutineId, int entryId,
			string text, int rc, int fileLine);

		// Input parameters are fileMark, assertion, code and text
		[DllImport("db2vutil91.dll",CharSet=CharSet.Ansi)]
		public static extern void traceAssertAPI(int traceRoutineId, int entryId,
			string text, int fileLine);

		// Input parameters are fileMark, sql
		// Returns nothings.
		[DllImport("db2vutil91.dll")]
		public static extern void traceSQLAPI(int traceRoutineId, int entryId, 
			string sql, int fileLine);

		// Input parameters are fileMark, xml
		// Returns nothings.
		[DllImport("db2vutil91.dll",CharSet=CharSet.Ansi)]
		public static extern void traceXMLAPI(int traceRoutineId, int entryId, 
			string xml, int fileLine);

		// Input parameters are fileMark, text
		// Returns nothings.
		[DllImport("db2vutil91.dll",CharSet=CharSet.Ansi)]
		public static extern void traceTextAPI(int traceRoutineId, int entryId, 
			string text, int fileLine);

		// Input parameters are fileMark, text, data
		// Returns nothings.
		[DllImport("db2vutil91.dll",CharSet=CharSet.Ansi)]
		public static extern void traceDataAPI(int traceRoutineId, int entryId, 
			string text, Byte[] data, int dataSize, int fileLine);

		/// <summary>
		/// This method is very UNSAFE - CALL IT ONLY AS A LAST RESORT and definitely only IF ABSOLUTELY
		/// NECESSARY!! We are exposing code that directly interacts with the DB2 build engine.
		/// Does not guarantee target success. Throws appropriate exceptions.
		/// </summary>
		/// <param name="sXML"></param>
		/// <param name="sScriptContents"></param>
		/// <param name="code"></param>
		/// <param name="sOutXML"></param>
		public static void processDB2ProjectXML( string sXML, string sScriptContents, out int code, out string sOutXML )
		{
			try
			{
				db2vstrt.VSIPHelperAccessor vSIPHelperObj = new db2vstrt.VSIPHelperAccessorClass();
				db2vstrt.VSIPHelper vSIPHelper = vSIPHelperObj.GetGlobalVSIPHelper();
				vSIPHelper.ProcessDB2ProjectXML( sXML, sScriptContents, out code, out sOutXML );
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				long lErrorCode = e.ErrorCode;
				// COMException.ErrorCode is a signed HRESULT. Masking it to 32 bits makes it
				// comparable with the unsigned constants, so 0x8004... is read as 2147...
				lErrorCode = lErrorCode < 0 ? lErrorCode & 0xFFFFFFFFL : lErrorCode;
				// These three HRESULTs end the call with code 0 and empty output. Any other COM
				// failure ends with code 1. Exceptions that are not COM exceptions propagate to
				// the caller.
				if (lErrorCode == unchecked(check_it)  ||
					lErrorCode == unchecked(check_it_too) ||
					lErrorCode == unchecked(check_it_again) )
                {
                    sOutXML = "";
                    code = 0;
                }
                else
                {
                    sOutXML = "";
					code = 1;
                }
			}
		}

		public static void getAllDB2ProjectNames( out string sOutXML )
		{
			try
			{
				db2vstrt.VSIPHelperAccessor vSIPHelperObj = new db2vstrt.VSIPHelperAccessorClass();
				db2vstrt.VSIPHelper vSIPHelper = vSIPHelperObj.GetGlobalVSIPHelper();
				sOutXML = vSIPHelper.GetAllDB2ProjectNames();
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				// If a COM failure occurs, the output is an empty string and no error is reported.
				sOutXML = "";
			}
		}

		public static void getDB2ProjectCatalog( string projectName, out string sOutXML )
		{
			try
			{
				db2vstrt.VSIPHelperAccessor vSIPHelperObj = new db2vstrt.VSIPHelperAccessorClass();
				db2vstrt.VSIPHelper vSIPHelper = vSIPHelperObj.GetGlobalVSIPHelper();
				sOutXML = vSIPHelper.GetDB2ProjectCatalog( projectName );
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				sOutXML = "";
			}
		}

		private const long check_it = 2147745804;
		private const long check_it_too = 2147500036;
		private const long check_it_again = 2147753952;

	}
}
