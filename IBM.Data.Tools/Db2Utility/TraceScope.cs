/*
 * TraceScope checks the native trace switch on construction and, if on, gets a handle from the
 * native entry call; the Record methods act only while that handle is nonzero. Handles are cached
 * per function name in a static dictionary under a lock, so later scopes for the same name pass
 * the first handle back to the native call.
 */
using System;
using System.Collections.Generic;
namespace IBM.Data.Tools.Db2Utility {
	// This tracer is just a wrapper to handle variable argument calling conventions.
	public struct TraceScope{
		private static bool m_bTrace;
		/// <summary>
		/// Zero in default(TraceScope), so a scope made without a constructor records nothing.
		/// </summary>
		private int m_iCtraceHdl;
		private static Dictionary<string, int> handles = new Dictionary<string,int>();

		public TraceScope( String csFunction, TraceLogger.TraceKind eTRACE_CLASS, int lineNum, String file )
		{
			// A struct constructor must assign every field before calling an instance method,
			// hence the explicit zero.
			m_iCtraceHdl = 0;
			TraceEntry(csFunction, eTRACE_CLASS, lineNum, file, 0);
		}
		public TraceScope( String csFunction, TraceLogger.TraceKind eTRACE_CLASS, int lineNum, String file, int bufSize ) 
		{
			m_iCtraceHdl = 0;
			TraceEntry(csFunction, eTRACE_CLASS, lineNum, file, bufSize);
		}
		private void TraceEntry( String csFunction, TraceLogger.TraceKind eTRACE_CLASS, int lineNum, String file, int bufSize ) 
		{
			// Static and rewritten by every construction; nothing after this method reads it.
			// Without the native trace library tracing stays off.
			try { m_bTrace = (Db2Interop.traceGetTraceOn()==0)?false:true; }
			catch (DllNotFoundException) { m_bTrace = false; }

			if (m_bTrace)
			{
				lock (handles)
				{
					// TryGetValue sets the handle to 0 for an unseen name, so the first entry
					// passes 0; if that returns 7, 7 is stored and the next scope for the name
					// passes 7. Only new names are stored, so the cache keeps the first handle
					// returned.
					bool bNew = !handles.TryGetValue(csFunction, out m_iCtraceHdl);
					m_iCtraceHdl = Db2Interop.traceEntryAPI(m_iCtraceHdl, csFunction, (int)eTRACE_CLASS, lineNum, file, bufSize);
					if (bNew)
						handles[csFunction] = m_iCtraceHdl;
				}
			}
		}
		public void RecordExit(int hndl, int ret) 
		{
			if (m_iCtraceHdl != 0)
			{
				Db2Interop.traceExitAPI(m_iCtraceHdl, ret, hndl);
			}
		}
		public void RecordError(int rc, String file, int line) 
		{
			// Make sure we have a file and location.
			if ( null==file || 0==file.Length )
				return;

			// Now conditionally, trace the error
			if (m_iCtraceHdl != 0) 
			{
				Db2Interop.traceErrorAPI(m_iCtraceHdl, rc, file, line, 0);
			}
		}
		public void RecordAssert(bool b, int line, String file) 
		{
			// Make sure we have a file and location. 
			if ( null==file || 0==file.Length )
				return;
			if (m_iCtraceHdl != 0) 
			{
				if (b)
					return;
				Db2Interop.traceAssertAPI(m_iCtraceHdl, line, file, 0);
			}
		}
		public void RecordSql(int rc, String sql) 
		{
			// Make sure we have a sql for context.
			if ( null==sql || 0==sql.Length )
				return;		

			// Now conditionally, trace the sql
			if (m_iCtraceHdl != 0) 
			{
				Db2Interop.traceSQLAPI(m_iCtraceHdl, rc, sql, 0 );
			}
		}
		public void RecordXml( int rc, String str) 
		{
			// Make sure we have a xml for context.
			if ( null==str || 0==str.Length )
				return;

			// Now conditionally, trace the xml
			if (m_iCtraceHdl != 0) {
				Db2Interop.traceXMLAPI(m_iCtraceHdl, rc, str, 0 );
			}		
		}
		public void RecordText( int rc, String str) 
		{
			// Make sure we have text for context.
			if ( null==str || 0==str.Length )
				return;

			// Now conditionally, trace the text
			if (m_iCtraceHdl != 0) {
				Db2Interop.traceTextAPI(m_iCtraceHdl, rc, str, 0 );
			}		
		}
		public void RecordData( int level, String bufferName, byte[] buffer, int bufLen ) 
		{
			// Make sure we have a buffer for context.
			if ( null==bufferName) 
				return;
			if ( buffer == null || 0==buffer.Length) 
				return;
			if ( 0==bufLen )
				return;
			if ( bufLen > buffer.Length ) 
				return;

			// Now conditionally, trace the data
			if (m_iCtraceHdl != 0) 
			{
				Db2Interop.traceDataAPI(m_iCtraceHdl, level, bufferName, buffer, bufLen, 0 );
			}
		}

		public void RecordData( int level, String bufferName, byte[] buffer ) 
		{
			if ( buffer == null || 0==buffer.Length )
				return;
			if ( null==bufferName )
				return;
			// The checks above are repeated here; the full array length then goes to the
			// four-argument overload.
			this.RecordData( level, bufferName, buffer, buffer.Length );
		}
	}  // End-class TraceScope
}
