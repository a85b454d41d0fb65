/*
 * Carries debugger traffic between the client and a session manager by calling UnifiedDebugger on
 * a database transaction. The constructor's Initialize call pulls the transaction, daemon host,
 * port, client ID and connection pool from DebuggingSettings. The transaction and the pool are
 * looked up by name in ObjectMap. send pushes request XML and an optional command with XML and
 * binary data. getReport polls for one report, updates the more-reports flag and returns a Payload
 * or null. Most members write enter and exit trace entries through their own static CTrace, and
 * ActiveSession reads its flag under a lock on the instance.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.DB2;
using IBM.Data.Tools.Debugger.Unified;
using IBM.Data.Tools.Debugger;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
	[ComVisible(false)]
	public class CommandManager
	{
		//
		// Constructor/Destructor
		//

		private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
		/// <summary>
		/// Passed to every CTrace.enter call as the source name reported in the trace.
		/// </summary>
		private const string fileName = "CommandManagerUD.cs";
		
		private static CTrace CommandManagerCtorTrace = new CTrace();
		  

		public CommandManager(DebuggingSettings debuggingSettings)
		{
			CommandManagerCtorTrace.enter("CommandManager.CommandManager(DebuggingSettings)", traceDebugger, 4, fileName, 0);

			Initialize(debuggingSettings);

			CommandManagerCtorTrace.exit(0, 0);
		}
		
		private static CTrace CommandManagerDtorTrace = new CTrace();
		  
		/// <summary>
		/// Runs during garbage collection. It drops the transaction and connection references
		/// without closing them, and only traces an assertion if a session is still marked active.
		/// </summary>
		~CommandManager()
		{
			CommandManagerDtorTrace.enter("CommandManager.~CommandManager()", traceDebugger, 4, fileName, 0);
			
			mTransaction = null;
			mConnection = null;

			CommandManagerDtorTrace.assert(!mActiveSession, 0, "session has not been killed");

			CommandManagerDtorTrace.exit(0, 0);
		}

		//
		// Attributes
		//

		private static CTrace InitTrace = new CTrace();
		  
		private DebuggingSettings mDebuggingSettings;
		/// <summary>
		/// Taken from the transaction's Connection, so it is set only when the settings name a
		/// transaction.
		/// </summary>
		private System.Data.Common.DbConnection mConnection;
		private System.Data.Common.DbTransaction mTransaction;
		/// <summary>
		/// Created only when the settings name a connection pool; otherwise it stays null.
		/// </summary>
		private UnifiedDebugger mDebugger;
		private string mClientID;
		private String mHost;
		private int mPort;
		/// <summary>
		/// Sent as the timeout attribute of every RecvClientReports request; no code here changes
		/// it from 100.
		/// </summary>
		private int mWaitTime = 100;

		private bool mActiveSession = false;
		/// <summary>
		/// Starts true and keeps its last value until a reply carries a more attribute.
		/// </summary>
		private Boolean mHasMoreReports = true;
		  
		/// <summary>
		/// Every setting is optional and guarded by its has... check, so fields for absent settings
		/// keep their defaults (null or 0). The ObjectMap lookups are cast directly, so an entry of
		/// another type throws InvalidCastException.
		/// </summary>
		private void Initialize(DebuggingSettings debuggingSettings)
		{
			InitTrace.enter("CommandManager.Initialize(DebuggingSettings)", traceDebugger, 4, fileName, 0);
			
			InitTrace.assert( debuggingSettings != null, 0, "null debuggingSettings in CommandManager.init" );
			InitTrace.xml( 0, debuggingSettings.ToString() );
			
			mDebuggingSettings = debuggingSettings;

			if( debuggingSettings.hasTransactionName() )
			{
				mTransaction = (System.Data.Common.DbTransaction)ObjectMap.GetObject(debuggingSettings.getTransactionName());
				mConnection = mTransaction.Connection;
			}
			if( debuggingSettings.hasDebuggerDaemonHost() )
			{
				mHost = debuggingSettings.getDebuggerDaemonHost();
			}
			if( debuggingSettings.hasDebuggerDaemonPort() )
			{
				mPort = debuggingSettings.getDebuggerDaemonPort();
			}
			if( debuggingSettings.hasClientID() )
			{
				mClientID = debuggingSettings.getClientID();
			}
		
			if ( debuggingSettings.hasConnectionPoolName())
			{
                String connPoolName = debuggingSettings.getConnectionPoolName();
                ConnectionPool connPool = (ConnectionPool)ObjectMap.GetObject(connPoolName);
                mDebugger = new UnifiedDebugger(mDebuggingSettings, connPool);
			}

			InitTrace.exit(0, 0);
		}

		//
		// public methods
		//

		private static CTrace GetHasMoreReportsTrace = new CTrace();
		  
		public bool hasMoreReports
		{
			get
			{
				GetHasMoreReportsTrace.enter("CommandManager.hasMoreReports", traceDebugger, 4, fileName, 0);
				GetHasMoreReportsTrace.exit( 0, (mHasMoreReports)? 1:0 );
				return mHasMoreReports;
			}
		}
		
		private static CTrace GetActiveSessionTrace = new CTrace();
		  
		/// <summary>
		/// The lock is held only for the single read of mActiveSession.
		/// </summary>
		public bool ActiveSession
		{
  			get
		      {
			GetActiveSessionTrace.enter("CommandManager.ActiveSession", traceDebugger, 4, fileName, 0);

			// this is needed because we use the callbackThread to poll for 
			// any reports.  Hence, we could be in the middle of polling when
			// the session is killed.
			bool activeSession = false;
			GetActiveSessionTrace.text(0, "locking this");
			lock(this)
			{
				GetActiveSessionTrace.text(0, "locked this");
				activeSession = mActiveSession;
			}
			GetActiveSessionTrace.text(0, "unlocked this");
			
			GetActiveSessionTrace.exit( 0, (activeSession)? 1:0 );
			return activeSession;
		      }
		}
		private static CTrace ConnectTrace = new CTrace();
		  
		/// <summary>
		/// Throws NoConnectionAvailableException unless the transaction and connection are both set
		/// and State equals exactly Open. A combined state such as Open plus Executing also fails.
		/// </summary>
		private void connect()
		{
			ConnectTrace.enter("CommandManager.connect()", traceDebugger, 4, fileName, 0);

			if( mTransaction == null ||
				mConnection == null ||
				mConnection.State != System.Data.ConnectionState.Open )
			{
				throw new NoConnectionAvailableException();
			}

			ConnectTrace.exit(0, 0);
		}



		private static CTrace GetReportTrace = new CTrace();
		  
		/// <summary>
		/// Sends a RecvClientReports request with the client ID and wait time. It receives three
		/// outputs: the reply XML that carries status, the report XML, and the binary data.
		/// </summary>
		public Payload getReport()
		{
			GetReportTrace.enter("CommandManager.getReport()", traceDebugger, 8, fileName, 0);
			Payload payload = null;

            String xmlRequest = String.Format("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
					"<PSMDRequest version=\"1.0\">" +
					"  <RecvClientReports " +
					"    clientID=\"{0}\" " +
					"   timeout=\"{1}\" /></PSMDRequest>", mClientID, mWaitTime);
			GetReportTrace.xml(0, xmlRequest);

			String xmlReply;
			String xmlString;
			byte[] binData;

        	mDebugger.RecvClientReports(mTransaction, mHost, mPort, 
					    		        xmlRequest, 
								        out xmlReply, 
								        out xmlString,
								        out binData);
			int retcode = 0;
			// rc defaults to 0 when the reply is null, empty or lacks an rc attribute, so such a
			// reply still yields a Payload.
			if (xmlReply != null && xmlReply.Length > 0)
			{
				GetReportTrace.xml(0, xmlReply);

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xmlReply);
				XmlNode node1 = doc.SelectSingleNode("/PSMDReply/Reply/@rc");
				if (node1 != null)
				{
					// Int32.Parse throws FormatException if rc is not numeric.
					retcode = Int32.Parse(node1.Value.ToString());
				}
				// The flag becomes true for "true" in any letter case or for exactly "1". Any
				// other value, such as "0" or "yes", sets it false, and a missing attribute leaves
				// the previous value.
				XmlNode node2 = doc.SelectSingleNode("/PSMDReply/Reply/@more");
				if (node2 != null)
				{
					bool moreBool = false;
					if (String.Compare(Boolean.TrueString, node2.Value.ToString(), true) == 0)
					{
						moreBool = true;
					}
					if (String.Compare("1", node2.Value.ToString(), false) == 0)
					{
						moreBool = true;
					}
					mHasMoreReports = moreBool;
				}
			}

			if( xmlString != null )
			{
				GetReportTrace.xml(0, xmlString);
			}

			if (retcode == 0)
			{
				// Built even when xmlString or binData came back null.
				payload = new Payload( xmlString, binData );
			}
			else if (retcode == -121)
			{
				// -121 is expected when no reports are available.
				// When no report is available, we return a null value
				// to advertise to the caller that no report is available 
			}
			else
			{
				// something unexpected has happened
				GetReportTrace.xml(0, xmlReply);
				// If CheckReply returns without throwing, payload stays null and the caller sees
				// the same result as no report.
				UnifiedDebugger.CheckReply(xmlReply); // this will throw the right exception
			}

			GetReportTrace.exit( 0, (payload==null)? 0:1 );

			return payload;
		}

		/// <summary>
		/// Returns null for connections of other providers and when no transaction was found in
		/// Initialize.
		/// </summary>
		public DB2Connection getDB2Connection()
		{
			if( mConnection is DB2Connection )
			{
				return ((DB2Connection)mConnection);
			}
			return null;
		}

		private static CTrace SendTrace = new CTrace();
		  
		/// <summary>
		/// Runs two independent steps in order: the request XML through SendClientRequests, then
		/// the attached command through SendClientCommands. Each reply goes through CheckReply
		/// first, so an error reply to the first step skips the command.
		/// </summary>
		public void send(Request request)
		{
			SendTrace.enter("CommandManager.send(Request)", traceDebugger, 4, fileName, 0);
			
			try
			{

				if( request.requestXml != null &&
					request.requestXml.Length > 0 )
				{
					SendTrace.xml(0, request.requestXml);
					SendTrace.text(0, String.Format("Host: {0}, Port: {1}",mHost,mPort));
				
					String xmlReply;
					mDebugger.SendClientRequests(mTransaction, mHost, mPort,
										   request.requestXml, out xmlReply);
					SendTrace.xml(0, xmlReply);
				
					// check xmlReply and throw appropriate exception (based on error codes)
					UnifiedDebugger.CheckReply(xmlReply);
				}

				// if a command is attached, send it right away with
				// no regard to the state of synchronization

				if( request.command != null &&
					request.command.xmlString != null &&
					request.command.xmlString.Length > 0 )
				{
					SendTrace.xml(0, request.command.xmlString);
					SendTrace.text(0, String.Format("Host: {0}, Port: {1}",mHost,mPort));
				
					String xmlReply;
					// xmlSize is the character count of the command string and binSize the array
					// length. For example, 20 characters with an empty array gives xmlSize="20"
					// binSize="0". binData must not be null because its Length is read here.
					String xmlRequestString = 
						String.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + 
							    "<PSMDRequest version=\"1.0\">" + 
							    "<SendClientCommands " + 
							    "clientID=\"{0}\" " +
							    "connectionID=\"{1}\" " +
							    "rid=\"{2}\" " +
							    "stackFrame=\"{3}\" " +
							    "xmlSize=\"{4}\" " +
							    "binSize=\"{5}\" />" +
							    "</PSMDRequest>", 
							    mClientID,
							    request.connectionID,
							    request.RID,
							    request.stackFrameID,
							    request.command.xmlString.Length,
							    request.command.binData.Length );
					SendTrace.text(0, xmlRequestString);
					mDebugger.SendClientCommands(mTransaction, mHost, mPort,
										   xmlRequestString, 
										   request.command.xmlString /* xmlData */, 
										   request.command.binData /* binData */, 
										   out xmlReply);
					SendTrace.xml(0, xmlReply);
				
					// check xmlReply and throw appropriate exception (based on error codes)
					UnifiedDebugger.CheckReply(xmlReply);

				}
			}
			catch (Exception ex)
			{
				// Logs the exception with its HRESULT from Marshal.GetHRForException and rethrows
				// it. The finally block writes the exit trace on both paths.
				SendTrace.error(0, ex.ToString(),Marshal.GetHRForException(ex));
				throw ex;
			}
			finally
			{
				SendTrace.exit(0, 0);
			}
		}
		

		private static CTrace InitSessionTrace = new CTrace();
		  
		/// <summary>
		/// Writes only the enter and exit trace entries; no field is changed.
		/// </summary>
		public void initSession()
		{
			InitSessionTrace.enter("CommandManager.initSession()", traceDebugger, 4, fileName, 0);

			InitSessionTrace.exit(0, 0);
		}
		
		private static CTrace KillSessionTrace = new CTrace();

		/// <summary>
		/// Writes only the enter and exit trace entries; mActiveSession is not changed.
		/// </summary>
		public void killSession()
		{
			KillSessionTrace.enter("CommandManager.killSession()", traceDebugger, 4, fileName, 0);

			KillSessionTrace.exit(0, 0);
		}
		
		private static CTrace CloseTrace = new CTrace();
		  
		/// <summary>
		/// Drops the references only; the connection is neither closed nor disposed and the
		/// transaction is not ended.
		/// </summary>
		private void close()
		{
			CloseTrace.enter("CommandManager.close()", traceDebugger, 4, fileName, 0);

			mConnection = null;
			mTransaction = null;

			CloseTrace.exit(0, 0);
		}
	}
}
