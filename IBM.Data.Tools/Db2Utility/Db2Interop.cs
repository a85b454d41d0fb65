/*
 * Declares P/Invoke entry points into the native trace library and adds three helpers that fetch a
 * global helper object through a new accessor and forward project queries to it. The int returned
 * by traceEntryAPI is the handle every other trace function takes first. The helpers turn a
 * COMException into empty output; any other exception reaches the caller.
 */
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Db2Utility
{
	public class Db2Interop
	{
		// unmanaged trace functions
		[DllImport("db2vutil91.dll", EntryPoint="traceGetTraceOn", CharSet=CharSet.Ansi)]
		public static extern int traceGetTraceOn();
		[DllImport("db2vutil91.dll", EntryPoint="traceSetFileAPI", CharSet=CharSet.Ansi)]
		public static extern void traceSetFileAPI(string outputFile);
		[DllImport("db2vutil91.dll", EntryPoint="traceEntryAPI", CharSet=CharSet.Ansi)]		
		public static extern int traceEntryAPI(int Header, string command_name, int classType, int line, string file, int cSize);
		[DllImport("db2vutil91.dll", EntryPoint="traceExitAPI", CharSet=CharSet.Ansi)]		
		public static extern void traceExitAPI(int hndl, int rc, int traceHeader );
		/// <summary>
		/// Without a CharSet, DllImport marshals strings as ANSI anyway, the same as the
		/// declarations that name it.
		/// </summary>
		[DllImport("db2vutil91.dll", EntryPoint="traceErrorAPI")]
		public static extern void traceErrorAPI(int hndl, int rc, string file, int line, int safe );
		[DllImport("db2vutil91.dll", EntryPoint="traceAssertAPI", CharSet=CharSet.Ansi)]		
		public static extern void traceAssertAPI(int hndl, int line, string file, int safe );
		[DllImport("db2vutil91.dll", EntryPoint="traceSQLAPI")]
		public static extern void traceSQLAPI(int hndl, int rc, string sql, int safe );
		[DllImport("db2vutil91.dll", EntryPoint="traceXMLAPI", CharSet=CharSet.Ansi)]		
		public static extern void traceXMLAPI(int hndl, int rc, string str, int safe );
		[DllImport("db2vutil91.dll", EntryPoint="traceTextAPI", CharSet=CharSet.Ansi)]		
		public static extern void traceTextAPI(int hndl, int rc, string str, int safe );
		[DllImport("db2vutil91.dll", EntryPoint="traceDataAPI", CharSet=CharSet.Ansi)]		
		public static extern void traceDataAPI(int hndl, int level, string bufferName, byte[] buffer, int bufLen, int safe );
		
		/// <summary>
		/// On success both outputs come from the helper; on a COMException the XML is empty and the
		/// code is 0 for the three listed results and 1 for any other.
		/// </summary>
		public static void ProcessProjectXml(string m_strDB2ProjectName, string outputFile, out int iErrorCode, out string m_strDB2ProjectXML)
		{ 
			try
			{
				// call managed method to get DB2 Project XML
				IBM.Data.Tools.db2vstrt.VSIPHelperAccessor vsipAccessor = new IBM.Data.Tools.db2vstrt.VSIPHelperAccessor();
				IBM.Data.Tools.db2vstrt.VSIPHelper helper = vsipAccessor.GetGlobalVSIPHelper();
				helper.ProcessDB2ProjectXML(m_strDB2ProjectName, outputFile, out iErrorCode, out m_strDB2ProjectXML );
			}
			catch (System.Runtime.InteropServices.COMException crex)
			{
				// unsigned HRESULT value
				long iHRESULT = crex.ErrorCode & 0xFFFFFFFFL;
				// The mask above keeps the low 32 bits in a long, turning the signed ErrorCode
				// into its unsigned value, e.g. -1 becomes 4294967295, so it can be compared with
				// these constants.
				if (iHRESULT == 2147745804L || iHRESULT == 2147500036L || iHRESULT == 2147753952L)
				{
					// known errors are not reported
					m_strDB2ProjectXML = "";
					iErrorCode = 0;
				}
				else
				{
					m_strDB2ProjectXML = "";
					iErrorCode = 1;
				}
			}
		}
		/// <summary>
		/// Returns the helper's string unchanged, or an empty string when the call fails with a
		/// COMException.
		/// </summary>
		public static void GetAllProjectNames(out string csProjectName)
		{ 
			try
			{
				// call managed method to get DB2 Project names
				IBM.Data.Tools.db2vstrt.VSIPHelperAccessor vsipAccessor = new IBM.Data.Tools.db2vstrt.VSIPHelperAccessor();
				IBM.Data.Tools.db2vstrt.VSIPHelper helper = vsipAccessor.GetGlobalVSIPHelper();
				csProjectName = helper.GetAllDB2ProjectNames();
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				csProjectName = "";
			}
		}

		/// <summary>
		/// connection is passed through unchanged; a COMException yields an empty catalog.
		/// </summary>
		public static void GetProjectCatalog(string connection, out string csCatalog)
		{ 
			try
			{
				// call managed method to get DB2 Project catalog
				IBM.Data.Tools.db2vstrt.VSIPHelperAccessor vsipAccessor = new IBM.Data.Tools.db2vstrt.VSIPHelperAccessor();
				IBM.Data.Tools.db2vstrt.VSIPHelper helper = vsipAccessor.GetGlobalVSIPHelper();
				csCatalog = helper.GetDB2ProjectCatalog(connection);
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				csCatalog = "";
			}
		}

	}
}
