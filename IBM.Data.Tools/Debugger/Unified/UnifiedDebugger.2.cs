/*
 * Drives a debugging session with a database server by calling stored procedures over one pooled
 * connection, all inside a single read-uncommitted transaction. Initialize takes a connection from
 * the ConnectionPool and begins that transaction. StartClientSession, the report and command
 * exchanges, and EndClientSession then run cached VSCommand objects against it, sending request
 * text as UTF-8 bytes and decoding UTF-8 replies. Each command is built on first use from a
 * DebuggerCommandBuilder, which is itself fetched from the pool and kept. Session start and end
 * replies pass through CheckReply, which turns a failing status in the reply XML into a
 * DebuggerProtocolException. Uninitialize rolls back and returns the connection; it runs when
 * called directly, through Dispose, or when Release brings the reference count to zero.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using IBM.Data.Tools.db2vutlx;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Debugger.Unified
{
	[ComVisible(false)]
	public class UnifiedDebugger : IDisposable
	{
		private const string fileName = "Debugger.cs";       
    private const TraceWriter.TraceCategory traceDebugger = TraceWriter.TraceCategory.Debugger;

		/// <summary>
		/// Count of holders, changed only under the lock in AddRef and Release; it starts at zero,
		/// so the first AddRef returns 1.
		/// </summary>
		private uint m_RefCount;

		/// <summary>
		/// Cached stored-procedure commands, each null until its build method runs on first use,
		/// then reused with its parameters overwritten on every later call.
		/// </summary>
		private VSCommand initializeClientCommand;
		private VSCommand recvClientReportsCommand;
		private VSCommand sendClientCommandsCommand;
		private VSCommand sendClientRequestsCommand;
		private VSCommand terminateClientCommand;
		
		/// <summary>
		/// Supplies both the connection and the command builder; the connection taken in Initialize
		/// is handed back to it in RollbackAndClose.
		/// </summary>
		private ConnectionPool m_connectionPool;
		/// <summary>
		/// Owned by this object between Initialize and Uninitialize; RollbackAndClose sets both
		/// back to null.
		/// </summary>
		private DbConnection m_connection;
		private DbTransaction m_transaction;
		private DebuggingSettings m_settings;

		/// <summary>
		/// Fetched from the pool by the first build call and kept; if the pool returns null, the
		/// next build call asks again.
		/// </summary>
		private DebuggerCommandBuilder m_commandBuilder;


		// Constructors

		public UnifiedDebugger(DebuggingSettings settings, ConnectionPool connectionPool)
		{
			// Only stores its arguments; no connection is opened until Initialize.
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg889, traceDebugger, 4, strings.UnifiedDebuggerMsg890);

			m_settings = settings;
			m_connectionPool = connectionPool;
			trace.End(0, 0);
		}

		/// <summary>
		/// The finalizer only drops the pool reference; it does not roll back the transaction or
		/// return the connection, which only Uninitialize does.
		/// </summary>
		~UnifiedDebugger()
		{
			// Explicit destructor call to release the connection pool
			if (m_connectionPool != null)
				m_connectionPool = null;
		}

		// Internal Methods

		#region Reference counting

		public uint AddRef()
		{
			lock (this)
			{
				// Pre-increment so the caller sees the new count, e.g. 0 becomes 1 for the first
				// holder.
				return ++m_RefCount;
			}
		}

		public uint Release()
		{
			lock (this)
			{
				// Decrement ref count...set return code to local and member var
				uint refCount = --m_RefCount;

				// At zero the last holder is gone, so Dispose runs Uninitialize while the lock is
				// still held, and 0 is returned.
				if (refCount == 0)
					// We are done...no more reference holders
					Dispose();

				return refCount;
			}
		}

		#endregion
		
		public void Initialize()
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg891, traceDebugger, 2, strings.UnifiedDebuggerMsg892); 
			// The out parameters alias the fields, so the connection and transaction are stored
			// straight into m_connection and m_transaction.
			OpenConnectionAndBeginTransaction(out m_connection, out m_transaction);
			// Trace exit
			trace.End(0, 0);
		}

		public void Uninitialize()
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg893, traceDebugger, 2, strings.UnifiedDebuggerMsg894); 
			// Trace inputs

			trace.Data(0, strings.UnifiedDebuggerMsg895);
			// Passing the fields by ref lets RollbackAndClose null them, so a second Uninitialize,
			// e.g. from Dispose after an explicit call, finds nothing to release.
			RollbackAndClose(ref m_connection, ref m_transaction);
			// Trace exit
			trace.End(0, 0);
		}

		// Properties
		public DbTransaction ClientTransaction
		{
			// Null before Initialize and after Uninitialize; this is the transaction the client
			// session procedures run under.
			get { return m_transaction; }
		}

		public void EndClientSession(string clientID, string host, int port)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg896, traceDebugger, 2, strings.UnifiedDebuggerMsg897); 
			// Trace inputs

			string request = strings.UnifiedDebuggerMsg898+clientID+strings.UnifiedDebuggerMsg899;
			trace.Message(0, request);

			// Without a transaction the terminate call is skipped and only an error is traced, so
			// ending a session after Uninitialize does not throw.
			if (m_transaction!=null)
			{
				String reply;
				// TerminateClient gives an empty reply when no command could be built, and
				// CheckReply accepts an empty reply as success.
				TerminateClient(m_transaction, host, port, request, out reply);
				trace.Message(0, reply);
				CheckReply(reply);
			}
			else
				trace.Error(0, strings.UnifiedDebuggerMsg900, 0);
			// Trace exit
			trace.End(0, 0);
		}


		public void StartClientSession(string clientID, string host, int port)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg901, traceDebugger, 2, strings.UnifiedDebuggerMsg902); 
			// Trace inputs
			String reply = null;
			// The request wraps clientID between two resource strings and is later sent as UTF-8
			// bytes.
			string request = strings.UnifiedDebuggerMsg903+clientID+strings.UnifiedDebuggerMsg904;
			trace.Message(0, request);
			// Unlike EndClientSession there is no null check here: Initialize must have run, since
			// InitializeClient reads transaction.Connection.
			InitializeClient(m_transaction, host, port, request, out reply);
			trace.Message(0, reply);
			// A failing status in the reply throws DebuggerProtocolException, so a failed start
			// reaches the caller.
			CheckReply(reply);
			// Trace exit
			trace.End(0, 0);
		}

		// Internal Methods

		// Checks the results of a command and throws a DebuggerProtocolException if the command failed
		internal static void CheckReply(string reply)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg905, traceDebugger, 2, strings.UnifiedDebuggerMsg906); 
			try
			{
				int vscode = 0;
				string vsmsg = null;
				string vsinfo = null;
				// A null or empty reply leaves vscode at 0 and returns normally; only a non-empty
				// reply is parsed as XML.
				if (reply!=null && reply.Length>0)
				{
					XmlDocument xmlDoc = new XmlDocument();
					// With no resolver, LoadXml does not fetch external DTDs or entities that the
					// reply refers to.
					xmlDoc.XmlResolver = null;
					xmlDoc.LoadXml(reply);

					// The status code comes from the node the first resource XPath selects; if
					// that node is absent the reply counts as success.
					XmlNode node = xmlDoc.SelectSingleNode(strings.UnifiedDebuggerMsg907);
					if (node != null)
					{
						string value = node.Value;
						// int.Parse throws FormatException on a non-numeric code; the catch below
						// traces and rethrows it like any other failure.
						vscode = int.Parse(value);
						// Status 0 and -121 both pass; any other value, e.g. -1, collects the
						// optional info and message nodes and throws.
						if (vscode != 0 && vscode != -121)
						{
							XmlNode descNode = xmlDoc.SelectSingleNode(strings.UnifiedDebuggerMsg908);
							if (descNode != null)
							{
								vsinfo = descNode.Value;
							}
							// The message uses InnerText, so all text under the selected node is
							// taken.
							XmlNode valNode = xmlDoc.SelectSingleNode(strings.UnifiedDebuggerMsg909);
							if (valNode != null)
							{
								vsmsg = valNode.InnerText;
							}
							// The overload with a message is used only when a non-empty message
							// was found.
							if (vsmsg!=null && vsmsg.Length>0)
							throw new DebuggerProtocolException(vscode, vsinfo, vsmsg);
							throw new DebuggerProtocolException(vscode, vsinfo);
						}
					}
				}
			}
			catch (System.Exception  e)
			{
				// Trace error
				trace.Error(0, e.ToString(), Marshal.GetHRForException(e));
				// The catch also receives the DebuggerProtocolException thrown above, so protocol
				// failures are traced before they reach the caller.
				throw e;
			}
			finally
			{
				// Trace exit
				trace.End(0, 0);
			}
		}

		// Private Methods

		private void OpenConnectionAndBeginTransaction(out DbConnection connection, out DbTransaction transaction)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg910, traceDebugger, 3, strings.UnifiedDebuggerMsg911); 
			// Trace inputs
			trace.Data(0, "");

			// A null connection from the pool becomes NoConnectionAvailableException, so a
			// transaction is only begun on a real connection.
			connection = m_connectionPool.NewConnection();
			if (connection == null) throw new NoConnectionAvailableException();

			// All session procedures later run inside this read-uncommitted transaction, which
			// RollbackAndClose rolls back rather than commits.
			transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
			// Trace exit
			trace.End(0, 0);
		}

		private void RollbackAndClose(ref DbConnection connection, ref DbTransaction transaction)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg912, traceDebugger, 3, strings.UnifiedDebuggerMsg913); 
			try 
			{
				// Each while loop runs at most once because its variable is set to null inside it,
				// so the loops act as null checks.
				while (transaction != null)
				{
					try 
					{
						// Rollback is tried only on an open connection; for any other state only
						// the state name is traced.
						if (transaction.Connection.State == System.Data.ConnectionState.Open)
						{
							trace.Data(0,strings.UnifiedDebuggerMsg914); //Rollback transaction
							transaction.Rollback();
						}
						else
						{
							trace.Data(0,strings.UnifiedDebuggerMsg915+transaction.Connection.State.ToString()+strings.UnifiedDebuggerMsg916);
						}
					} 
					catch (Exception e)
					{
						// Rollback failures are traced and swallowed so the connection is still
						// returned to the pool below.
						trace.Error(0, e.ToString(), Marshal.GetHRForException(e));
					}

					// Cleared whether or not the rollback succeeded.
					transaction = null;
				}
     
				while (connection != null)
				{
					// The connection goes back to the pool rather than being closed here; an
					// InvalidOperationException or DbException is caught below and only traced.
					m_connectionPool.ReturnConnection(connection);
					connection = null;
				} 
			}
			catch (InvalidOperationException e)
			{
				// Trace error
				trace.Error(0, e.ToString(), 0);
			}
			catch (DbException e)
			{
				// Trace error
				trace.Error(0, e.ToString(), 0);
			}

			// Trace exit
			trace.End(0, 0);
		}

		// Methods for building VSCommands

		private void buildInitializeClientCommand()
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg917, traceDebugger, 3, strings.UnifiedDebuggerMsg918); 
			// Reuses the cached builder when there is one; otherwise asks the pool, and if the
			// pool yields null the command stays null.
			if (m_commandBuilder != null)
				initializeClientCommand = m_commandBuilder.GetInitializeClientCommand();
			else
			{
				if (m_commandBuilder == null)
					m_commandBuilder = m_connectionPool.GetCommandBuilder();

				if (m_commandBuilder != null)
					initializeClientCommand = m_commandBuilder.GetInitializeClientCommand();
			}
			// Trace exit
			trace.End(0, 0);
		}
	
		/// <summary>
		/// Same lazy pattern as buildInitializeClientCommand, for the receive-reports command.
		/// </summary>
		private void buildRecvClientReportsCommand()
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg919, traceDebugger, 3, strings.UnifiedDebuggerMsg920); 
			if (m_commandBuilder != null)
				recvClientReportsCommand = m_commandBuilder.GetRecvClientReportsCommand();
			else
			{
				if (m_commandBuilder == null)
					m_commandBuilder = m_connectionPool.GetCommandBuilder();

				if (m_commandBuilder != null)
					recvClientReportsCommand = m_commandBuilder.GetRecvClientReportsCommand();
			}
			// Trace exit
			trace.End(0, 0);
		}

		/// <summary>
		/// Marks a parameter as binary: a DB2 parameter gets the provider's Blob type, and any
		/// other provider's parameter gets the generic DbType.Binary.
		/// </summary>
		private static void SetTypeToBlob(VSParameter parameter)
		{ 
			if (parameter.DbParameterInst is DB2.DB2Parameter)
			{ 
				((DB2.DB2Parameter)parameter.DbParameterInst).DB2Type = DB2.DB2Type.Blob; 
			}
			else
			{
				parameter.DbParameterInst.DbType = DbType.Binary; 
			}
		} 


		/// <summary>
		/// Same lazy pattern, for the send-commands command.
		/// </summary>
		private void buildSendClientCommandsCommand()
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg921, traceDebugger, 3, strings.UnifiedDebuggerMsg921); 
			if (m_commandBuilder != null)
				sendClientCommandsCommand = m_commandBuilder.GetSendClientCommandsCommand();
			else
			{
				if (m_commandBuilder == null)
					m_commandBuilder = m_connectionPool.GetCommandBuilder();
				if (m_commandBuilder != null)
					sendClientCommandsCommand = m_commandBuilder.GetSendClientCommandsCommand();
			}
			// Trace exit
			trace.End(0, 0);
		}

		/// <summary>
		/// Same lazy pattern, for the send-requests command.
		/// </summary>
		private void buildSendClientRequestsCommand()
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg922, traceDebugger, 3, strings.UnifiedDebuggerMsg922); 
			if (m_commandBuilder != null)
				sendClientRequestsCommand = m_commandBuilder.GetSendClientRequestsCommand();
			else
			{
				if (m_commandBuilder == null)
					m_commandBuilder = m_connectionPool.GetCommandBuilder();

				if (m_commandBuilder != null)
					sendClientRequestsCommand = m_commandBuilder.GetSendClientRequestsCommand();
			}
			// Trace exit
			trace.End(0, 0);
		}

		/// <summary>
		/// Same lazy pattern, for the terminate command; TerminateClient checks for a null result.
		/// </summary>
		private void buildTerminateClientCommand()
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg923, traceDebugger, 3, strings.UnifiedDebuggerMsg923); 
			if (m_commandBuilder != null)
				terminateClientCommand = m_commandBuilder.GetTerminateClientCommand();
			else
			{
				if (m_commandBuilder == null)
					m_commandBuilder = m_connectionPool.GetCommandBuilder();

				if (m_commandBuilder != null)
					terminateClientCommand = m_commandBuilder.GetTerminateClientCommand();
			}
			// Trace exit
			trace.End(0, 0);
		}

		// Stored Procedure Methods

		// InitializeClient
		private void InitializeClient(DbTransaction transaction, string host, int port, string request, out string reply)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg924, traceDebugger, 2, strings.UnifiedDebuggerMsg925); 
			// reply stays empty unless the procedure runs and its output is read.
			reply = "";
			// Execute Command
			try
			{
				// Built on the first session start and reused for every later one.
				if (initializeClientCommand == null)
					buildInitializeClientCommand();

				// Host and port go in as plain values and the request as UTF-8 bytes; the
				// parameter set to null clears any value left from an earlier call.
				initializeClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg926].Value = host;
				initializeClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg927].Value = port;
				initializeClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg928].Value = StringToByteArray(request);
				initializeClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg929].Value = null;
				// Binding to the transaction's connection runs the procedure inside the session
				// transaction, with a 10-second timeout.
				initializeClientCommand.DbCommandInst.Connection = transaction.Connection;
				initializeClientCommand.DbCommandInst.Transaction = transaction;
				initializeClientCommand.DbCommandInst.CommandTimeout = 10;
				initializeClientCommand.DbCommandInst.ExecuteNonQuery();
				// The output parameter is read as a byte array and decoded as UTF-8;
				// ByteArrayToString needs a non-null array.
				reply = ByteArrayToString((byte[])initializeClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg930].Value);
			}
			catch
			{
				// Exceptions pass to the caller unchanged, skipping trace.End.
				throw;
			}

			// Trace exit
			trace.End(0, 0);
		}    
		
		// RecvClientReports
		public void RecvClientReports(DbTransaction transaction, string host, int port, string request, out string reply, out string xmlData, out byte[] binData)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg931, traceDebugger, 8, strings.UnifiedDebuggerMsg932); 
			// Public, and CheckReply is not called here: the caller receives the raw reply along
			// with the XML and binary data.
			if (recvClientReportsCommand == null)
				buildRecvClientReportsCommand();

			recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg933].Value = host;
			recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg934].Value = port;
			recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg935].Value = StringToByteArray(request);
			// The three output parameters are nulled so nothing from the previous exchange is sent
			// back in.
			recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg936].Value = null;
			recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg937].Value = null;
			recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg938].Value = null;
			recvClientReportsCommand.DbCommandInst.Connection = transaction.Connection;
			recvClientReportsCommand.DbCommandInst.Transaction = transaction;
			recvClientReportsCommand.DbCommandInst.CommandTimeout = 10;
			recvClientReportsCommand.DbCommandInst.ExecuteNonQuery();
			// reply and xmlData are decoded from UTF-8, while binData is the byte array exactly as
			// the provider returned it.
			reply = ByteArrayToString((byte[])recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg939].Value); 
			xmlData = ByteArrayToString((byte[])recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg940].Value); 
			binData = (byte[])recvClientReportsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg941].Value;

			// Trace exit
			trace.End(0, 0);
		} 
		
		// SendClientCommands
		public void SendClientCommands(DbTransaction transaction, string host, int port, string request, string xmlData, byte[] binData, out string reply)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg942, traceDebugger, 2, strings.UnifiedDebuggerMsg943); 
			// Built lazily like the others; request and xmlData are UTF-8 encoded, while binData
			// is passed through as given.
			if (sendClientCommandsCommand == null)
				buildSendClientCommandsCommand();

			sendClientCommandsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg944].Value = host;
			sendClientCommandsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg945].Value = port;
			sendClientCommandsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg946].Value = StringToByteArray(request);
			// A null xmlData becomes an empty byte array through StringToByteArray, not a database
			// null.
			sendClientCommandsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg947].Value = StringToByteArray(xmlData);
			sendClientCommandsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg948].Value = binData;
			sendClientCommandsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg949].Value = null;
			sendClientCommandsCommand.DbCommandInst.Connection = transaction.Connection;
			sendClientCommandsCommand.DbCommandInst.Transaction = transaction;
			sendClientCommandsCommand.DbCommandInst.CommandTimeout = 10;
			sendClientCommandsCommand.DbCommandInst.ExecuteNonQuery();
			// Returns the raw reply; checking it is left to the caller.
			reply = ByteArrayToString((byte[])sendClientCommandsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg950].Value); 

			// Trace exit
			trace.End(0, 0);
		} 

		// SendClientRequests
		public void SendClientRequests(DbTransaction transaction, string host, int port, string request, out string reply)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg951, traceDebugger, 2, strings.UnifiedDebuggerMsg952); 
			// Built lazily like the others; same single request and reply shape as
			// TerminateClient, returned unchecked.
			if (sendClientRequestsCommand == null)
				buildSendClientRequestsCommand();

			sendClientRequestsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg953].Value = host;
			sendClientRequestsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg954].Value = port;
			sendClientRequestsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg955].Value = StringToByteArray(request);
			sendClientRequestsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg956].Value = null;
			sendClientRequestsCommand.DbCommandInst.Connection = transaction.Connection;
			sendClientRequestsCommand.DbCommandInst.Transaction = transaction;
			sendClientRequestsCommand.DbCommandInst.CommandTimeout = 10;
			sendClientRequestsCommand.DbCommandInst.ExecuteNonQuery();
			reply = ByteArrayToString((byte[])sendClientRequestsCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg957].Value); 

			// Trace exit
			trace.End(0, 0);
		} 


		// TerminateClient
		private void TerminateClient(DbTransaction transaction, string host, int port, string request, out string reply)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg958, traceDebugger, 2, strings.UnifiedDebuggerMsg959); 
			if (terminateClientCommand == null)
				buildTerminateClientCommand();

			// If no builder was available the command is still null, so the procedure is skipped
			// and an empty reply is returned, which CheckReply treats as success.
			if (terminateClientCommand != null)
			{	
				terminateClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg960].Value = host;
				terminateClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg961].Value = port;
				terminateClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg962].Value = StringToByteArray(request);
				terminateClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg963].Value = null;
				terminateClientCommand.DbCommandInst.Connection = transaction.Connection;
				terminateClientCommand.DbCommandInst.Transaction = transaction;
				terminateClientCommand.DbCommandInst.CommandTimeout = 10;
				terminateClientCommand.DbCommandInst.ExecuteNonQuery();
				reply = ByteArrayToString((byte[])terminateClientCommand.DbCommandInst.Parameters[strings.UnifiedDebuggerMsg964].Value); 
				
			}
			else
				reply = "";

			// Trace exit
			trace.End(0, 0);
		}

		// Static Methods

		public static string ByteArrayToString(byte[] byteArray)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg965, traceDebugger, 8, strings.UnifiedDebuggerMsg966); 
			
			trace.Data(0, strings.UnifiedDebuggerMsg967, byteArray); 
			// Decodes as UTF-8, e.g. the bytes 0xC3 0xA9 give "é"; a null array throws because its
			// Length is read.
			System.Text.Encoding encoding = new System.Text.UTF8Encoding();
			string result = encoding.GetString(byteArray, 0, byteArray.Length);
			trace.Data(0, result);

			// Trace exit
			trace.End(0, 0);
			return result;
		}

		public static byte[] StringToByteArray(string request)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg968, traceDebugger, 8, strings.UnifiedDebuggerMsg969); 
			trace.Data(0, request); 
			System.Text.Encoding encoding = new System.Text.UTF8Encoding();
			
			// Null maps to an empty array, not null; e.g. "é" encodes to the two bytes 0xC3 0xA9.
			byte[] result = request==null ? new byte[0] : encoding.GetBytes(request);
			trace.Data(0, strings.UnifiedDebuggerMsg971,result); 

			// Trace exit
			trace.End(0, 0);
			return result;
		}


		// CrackDebugInfo
		public static void CrackDebugInfo(string debugInfo, ref string host, ref ushort port, ref string clientID, ref uint processID, ref uint threadID, 
										  ref uint connectionID, ref ushort diagnosticLevel)
		{
			// Trace enter
			TraceScope trace = new TraceScope(strings.UnifiedDebuggerMsg972, traceDebugger, 3, strings.UnifiedDebuggerMsg973); 
			// debugInfo must be non-null, since Split is called on it below.
			trace.Data(0, debugInfo); 

			// Set values
			host = "";
			// All outputs are reset first, so a value with no token, or one whose number fails to
			// parse, ends up as 0 or empty.
			port = 0;
			clientID = "";
			processID = 0;
			threadID = 0;
			connectionID = 0;
			diagnosticLevel = 0;

			// Lets assume the first string signifies a local client debuggee
			string[] types = debugInfo.Split(',');
			// Each comma-separated token is a one-letter tag followed by its value, e.g.
			// "P12,T3,C7,L2,Mdbhost:6000,Iabc" gives processID 12, threadID 3, connectionID 7,
			// diagnosticLevel 2, host "dbhost", port 6000 and clientID "abc".
			foreach(string debugPair in types)
			{
				// Empty tokens from doubled or trailing commas are skipped; a repeated tag
				// overwrites the earlier value.
				if (debugPair==null || debugPair.Length<=0) continue;
				char debugType = debugPair[0];
				switch(debugType)
				{
					case 'P':
  
						// On failure TryParse leaves the output 0 and the bad text is only traced,
						// e.g. "P-5" or a value beyond the uint range.
						if (!uint.TryParse(debugPair.Substring(1), out processID))
							trace.Data(0, strings.UnifiedDebuggerMsg976 + debugPair.Substring(1));
						break;
					case 'T':
						if (!uint.TryParse(debugPair.Substring(1), out threadID))
							trace.Data(0, strings.UnifiedDebuggerMsg978 + debugPair.Substring(1));
						break;
					case 'C':
						if (!uint.TryParse(debugPair.Substring(1), out connectionID))
							trace.Data(0, strings.UnifiedDebuggerMsg980 + debugPair.Substring(1));
						break;
					case 'L':
						// ushort range applies: "L70000" fails and leaves the level at 0.
						if (!ushort.TryParse(debugPair.Substring(1), out diagnosticLevel))
							trace.Data(0, strings.UnifiedDebuggerMsg982 + debugPair.Substring(1));
						break;
					case 'M':
						// Splits at the first colon into at most two parts, so host is the text
						// before it and the rest is parsed as a ushort port.
						string[] ipAddress = debugPair.Substring(1).Split(new char[] { ':' }, 2);
						host = ipAddress[0];
						if (!ushort.TryParse(ipAddress[1], out port))
							trace.Data(0, strings.UnifiedDebuggerMsg985 + ipAddress[1]);
						break;
					case 'I':
						// should be last
						clientID = debugPair.Substring(1);
						break;
					default:
						// Unknown tags are traced and ignored rather than causing a failure.
						trace.Data(0, strings.UnifiedDebuggerMsg987+debugType);
						break;
				}
			}

			// Trace exit
			trace.End(0, 0);
		}

		public void Dispose()
		{
			// Dispose only uninitializes; a repeated call does nothing more, because the fields
			// are already null after the first.
			Uninitialize();
		}
	}
}
