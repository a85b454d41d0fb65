/*
 * TraceLogger reads the native trace switch when constructed; TraceEntry then obtains a handle
 * from the native entry call, and every other Trace method passes that handle and does nothing
 * while it is zero. Calls made before a successful TraceEntry are therefore silent.
 */
using System;

namespace IBM.Data.Tools.Db2Utility
{
	public class TraceLogger
	{
		/// <summary>
		/// Static, so each new TraceLogger overwrites it for every instance.
		/// </summary>
		private static bool m_bTrace = false;
		public bool TraceActive;
		int m_iCtraceHdl;    

		public TraceLogger() 
		{
			// Without the native trace library tracing stays off.
			try
			{
				if( Db2Interop.traceGetTraceOn() == 0 ) 
					m_bTrace = false;
				else 
					m_bTrace = true;
			}
			catch( DllNotFoundException )
			{
				m_bTrace = false;
			}

			// Initialize our handle to 0.
			m_iCtraceHdl = 0;
			TraceActive = m_bTrace;
		}

		///////////////////////////////////////////////////////////////////////
		// Trace Functions
		public void TraceEntry(String csFunction, TraceKind eTRACE_CLASS, int lineNum, String file, int bufSize ) 
		{
			// The current handle is passed back in, so repeated entries on one instance reuse it.
			if( m_bTrace )
				m_iCtraceHdl = Db2Interop.traceEntryAPI(m_iCtraceHdl, csFunction, (int)eTRACE_CLASS, lineNum, file, bufSize );

			// TraceActive becomes true only when a nonzero handle exists; with tracing off the
			// handle keeps its earlier value, zero on a fresh instance.
			TraceActive = (0 != m_iCtraceHdl);
		}
		public void TraceExit(int hndl, int ret) 
		{
			if( m_iCtraceHdl != 0 )
				Db2Interop.traceExitAPI(m_iCtraceHdl, ret, hndl);
		}
		public void TraceError(int rc, String file, int line) 
		{
			// Make sure we have a file and location.
			if ( null == file || 0 == file.Length )
				return;

			// Now conditionally, trace the error
			if( m_iCtraceHdl != 0 ) 
				Db2Interop.traceErrorAPI(m_iCtraceHdl, rc, file, line, 0 );
		}
		public void TraceAssert(bool b, int line, String file) 
		{
			// Make sure we have a file and location. 
			if ( null == file || file.Length == 0 )
				return;

			// Only a failed assertion is traced.
			if ( true == b )
				return;

			if( m_iCtraceHdl == 0 )
				return;

			Db2Interop.traceAssertAPI(m_iCtraceHdl, line, file, 0 );
		}
		public void TraceSql(int rc, String sql) 
		{
			// Make sure we have a sql for context.
			if ( null == sql || 0 == sql.Length )
				return;		

			// Now conditionally, trace the sql
			if( m_iCtraceHdl == 0 )
				return;	
	
			Db2Interop.traceSQLAPI(m_iCtraceHdl, rc, sql, 0  );
		}	
		public void TraceXml( int rc, String str) 
		{
			// Make sure we have a xml for context.
			if ( null == str || str.Length == 0 )
				return;

			// Now conditionally, trace the xml
			if( m_iCtraceHdl == 0 )
				return;
			Db2Interop.traceXMLAPI(m_iCtraceHdl, rc, str, 0  );
		}
		public void TraceText( int rc, String str) 
		{
			// Make sure we have text for context.
			if (null == str || str.Length == 0)
				return;

			// Now conditionally, trace the text
			if( m_iCtraceHdl == 0 )
				return;
			Db2Interop.traceTextAPI(m_iCtraceHdl, rc, str, 0  );
		}
		public void TraceData( int level, String bufferName, byte[] buffer, int bufLen ) 
		{
			// Make sure we have a buffer for context.
			if ( null == bufferName ) 
				return;
			if ( null == buffer || buffer.Length == 0 ) 
				return;
			if ( bufLen == 0 )
				return;
			// A length beyond the array is rejected so the native side is never told to read past
			// it.
			if ( bufLen > buffer.Length ) 
				return;

			// Now conditionally, trace the data
			if( m_iCtraceHdl == 0 )
				return;

			Db2Interop.traceDataAPI(m_iCtraceHdl, level, bufferName, buffer, bufLen, 0  );
		}

		public void TraceData( int level, String bufferName, byte[] buffer ) 
		{
			// A null buffer passes length 0, which the four-argument overload rejects.
			this.TraceData( level, bufferName, buffer, buffer == null ? 0 : buffer.Length );
		}


		///////////////////////////////////////////////////////////////////////
		// Context Enumerators
		public enum TraceKind 
		{
			/// <summary>
			/// These numbers are cast to int and sent to the native entry call, so renumbering
			/// changes what is recorded.
			/// </summary>
			Default   = 0,
			Open      = 1, 
			Close     = 2,
			Read      = 3,
			Write     = 4,
			Execute   = 5,
			Fetch     = 6,
			Bind      = 7,
			Commit    = 8,
			Rollback  = 9,
			Connect   = 10,
			Verbose   = 11,
			Method    = 12
		}


	}  // End-class  TraceLogger
}
