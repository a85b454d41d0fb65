/*
 * Runs a debugger session protocol in which each request is an XML document sent as UTF-8 bytes
 * through one of five lazily built database commands (InitializeClient, RecvClientReports,
 * SendClientCommands, SendClientRequests, TerminateClient). The commands execute on a connection
 * taken from the shared ConnectionPool, inside a ReadUncommitted transaction. Initialize opens
 * that connection and transaction. StartClientSession and EndClientSession build the
 * InitializeClient and TerminateClient requests and check the reply code with CheckReply, and
 * Uninitialize, which Dispose and a final Release also reach, rolls back and returns the
 * connection. The public send and receive methods take the transaction explicitly, normally
 * ClientTransaction, and CrackDebugInfo parses a comma-separated, letter-prefixed debug string
 * into endpoint and id values.
 */
using System;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.DB2;
using IBM.Data.Informix;

using IBM.Data.Tools.Debugger;

using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;


using DbConnection = System.Data.Common.DbConnection;
using DbTransaction = System.Data.Common.DbTransaction;

namespace IBM.Data.Tools.Debugger.Unified
{
   /// <summary>
   /// Routines to assist with sending debug request.
   /// </summary>
   [ComVisible(false)]
   [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
   public class UnifiedDebugger : IDisposable
   {
      private const string fileName = "Debugger.cs";
      private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

      /// <summary>
      /// Reference count driven by AddRef and Release; when Release brings it to zero the object
      /// disposes itself and returns its connection.
      /// </summary>
      private uint m_RefCount = 0;

      /// <summary>
      /// Each command field starts null and is filled on first use by its build method, then
      /// reused. Every call rewrites the parameters, so no value carries over between requests
      /// except through the reply parameters, which are cleared before each execute.
      /// </summary>
      private VSCommand initializeClientCommand;
      private VSCommand recvClientReportsCommand;
      private VSCommand sendClientCommandsCommand;
      private VSCommand sendClientRequestsCommand;
      private VSCommand terminateClientCommand;
      /// <summary>
      /// Source of the debugger connection and of the command builder; connections taken from it
      /// are handed back in RollbackAndClose.
      /// </summary>
      private ConnectionPool m_connectionPool;
      /// <summary>
      /// Connection and transaction are set together by Initialize and cleared together by
      /// Uninitialize; EndClientSession and StartClientSession use m_transaction, so Initialize
      /// must run first.
      /// </summary>
      private DbConnection m_connection;
      private DbTransaction m_transaction;
      private DebuggingSettings m_settings;
      /// <summary>
      /// Obtained lazily from the pool by whichever build method runs first and shared by all five
      /// builders after that.
      /// </summary>
      private DebuggerCommandBuilder m_commandBuilder;

      /// <summary>
      /// Only stores the settings and pool; no connection is opened until Initialize is called.
      /// </summary>
      public UnifiedDebugger(DebuggingSettings settings, ConnectionPool connectionPool)
      {
         Trace trace = new Trace("UnifiedDebugger.UnifiedDebugger(DebuggingSettings, ConnectionPool)",
            CTrace.traceComponents.Debugger, 3, "Debugger.cs");

         this.m_settings = settings;
         this.m_connectionPool = connectionPool;

         trace.exit(0, 0);
      }

      /// <summary>
      /// The finalizer only drops the pool reference; the connection and transaction are released
      /// only through Uninitialize, Dispose or a Release that reaches zero.
      /// </summary>
      ~UnifiedDebugger()
      {
         if (m_connectionPool != null)
            m_connectionPool = null;
      }

      /// <summary>
      /// Locks on this so AddRef and Release cannot interleave their increments and decrements.
      /// </summary>
      public uint AddRef()
      {
         lock (this)
         {
            return ++this.m_RefCount;
         }
      }

      /// <summary>
      /// Release the object, and get rid of it if it's reference count is 0
      /// </summary>
      public uint Release()
      {
         // Dispose runs inside the lock, so the Uninitialize it calls finishes before another
         // thread can change the count.
         lock (this)
         {
            uint temp = --this.m_RefCount;
            if (temp == 0)
               Dispose();
            return temp;
         }
      }

      public void Initialize()
      {
         Trace trace = new Trace("UnifiedDebuger.Initialize()",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");

         // Fills m_connection and m_transaction; if the pool has no connection the exception
         // propagates and both stay as they were.
         OpenConnectionAndBeginTransaction(out m_connection, out m_transaction);

         trace.exit(0, 0);
      }

      public void Uninitialize()
      {
         Trace trace = new Trace("UnifiedDebugger.Uninitialize()",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");

         trace.text(0, "Returning debugger connection");

         // Passed by ref so both fields are set to null, which makes a second Uninitialize (for
         // example Dispose after Release) do nothing.
         RollbackAndClose(ref m_connection, ref m_transaction);

         trace.exit(0, 0);
      }

      /// <summary>
      /// Exposes the session transaction so callers can pass it to RecvClientReports,
      /// SendClientCommands and SendClientRequests; it is null before Initialize and after
      /// Uninitialize.
      /// </summary>
      public DbTransaction ClientTransaction
      {
         get
         {
            return m_transaction;
         }
      }

      /// <summary>
      /// Sends a TerminateClient request for clientID and checks the reply; without a transaction
      /// it only traces an error and returns normally.
      /// </summary>
      public void EndClientSession(string clientID, string host, int port)
      {
         Trace trace = new Trace("UnifiedDebugger.EndClientSession(string, string, int)",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");

         string reply;
         // The client id goes through SecurityElement.Escape so quotes, ampersands and angle
         // brackets cannot break the attribute or the XML document.
         string request = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>"
            + "<PSMDRequest version=\"1.0\">"
            + "  <TerminateClient clientID=\"" + SecurityElement.Escape(clientID) + "\"/>"
            + "</PSMDRequest>";

         trace.xml(0, request);
         
         if (m_transaction != null)
         {
            // TerminateClient catches its own exceptions, so a failed execute leaves reply empty
            // and CheckReply then returns without throwing.
            TerminateClient(m_transaction, host, port, request, out reply);

            trace.xml(0, reply);

            UnifiedDebugger.CheckReply(reply);
         }
         else
         {
            trace.error(0, "m_transaction == null", 0);
         }

         trace.exit(0, 0);
      }

      /// <summary>
      /// Registers the client with the debugger, listing the routine kinds it supports, and throws
      /// DebuggerProtocolException when the reply carries an error code.
      /// </summary>
      public void StartClientSession(string clientID, string host, int port)
      {
         Trace trace = new Trace("UnifiedDebugger.StartClientSession(string, string, int)",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");

         string reply = null;
         // The escaped clientID keeps the attribute well formed; the newlines after each Routine
         // element stay in the sent text, because Trim removes whitespace only at the two ends.
         string request = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>"
            + "<PSMDRequest version=\"1.0\">"
            + "  <InitializeClient clientID=\"" + SecurityElement.Escape(clientID) + "\" >"
            + "    <SupportedRoutines>"
            + "      <Routine type=\"0\" language=\"0\" />\n" // SQL, SQL
            + "      <Routine type=\"0\" language=\"3\" />\n" // SQL, CLR
            + "      <Routine type=\"0\" language=\"4\" />\n" // SQL, C
            + "    </SupportedRoutines>"
            + "  </InitializeClient>"
            + "</PSMDRequest>";
         trace.xml(0, request.Trim());

         // Unlike EndClientSession there is no null check on m_transaction here; with no
         // transaction the call fails inside InitializeClient and surfaces as a plain Exception.
         InitializeClient(m_transaction, host, port, request.Trim(), out reply);

         trace.xml(0, reply);

         UnifiedDebugger.CheckReply(reply);

         trace.exit(0, 0);
      }

      /// <summary>
      /// Parses the reply XML and throws DebuggerProtocolException for any rc other than 0 and
      /// -121. A null or empty reply, or a reply without an rc attribute, is treated as success.
      /// </summary>
      internal static void CheckReply(string reply)
      {
         Trace trace = new Trace("UnifiedDebugger.CheckReply(string)",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");
         try
         {
            // <PSMDReply version="1.0">
            //    <Reply rc="0" />
            // </PSMDReply>
            int rc = 0;
            string message = null;
            string messageToken = null;
            // Example: a reply whose Reply element has rc="0" passes; one with rc="5" and a
            // MessageToken child throws the three-argument exception carrying rc, message and
            // token.
            if (reply != null && reply.Length > 0)
            {
               XmlDocument doc = new XmlDocument();
               // With no resolver, LoadXml fetches no external DTDs or entities named in the
               // reply.
               doc.XmlResolver = null;
               doc.LoadXml(reply);
               XmlNode rcNode = doc.SelectSingleNode("/PSMDReply/Reply/@rc");
               if (rcNode != null)
               {
                  string text = rcNode.Value;
                  // A non-integer rc makes int.Parse throw FormatException, which the catch below
                  // traces and rethrows, and malformed XML fails the same way.
                  rc = int.Parse(text);
                  // Both 0 and -121 count as non-error codes here and return normally.
                  if (rc != 0 && rc != -121)
                  {
                     XmlNode messageNode = doc.SelectSingleNode("/PSMDReply/Reply/@message");
                     if (messageNode != null)
                        message = messageNode.Value;
                     XmlNode node = doc.SelectSingleNode("/PSMDReply/Reply/MessageToken");
                     if (node != null)
                        messageToken = node.InnerText;
                     // The message attribute may be absent, leaving message null; the token form
                     // is used only when the MessageToken element exists and is non-empty.
                     if (messageToken != null && messageToken.Length > 0)
                        throw new DebuggerProtocolException(rc, message, messageToken);
                     else
                        throw new DebuggerProtocolException(rc, message);
                  }
               }
            }
         }
         catch (Exception e)
         {
            // Every exception, including the DebuggerProtocolException thrown above, is traced
            // with its HRESULT before being rethrown to the caller.
            trace.error(0, e.ToString(), Marshal.GetHRForException(e));
            throw e;
         }
         finally
         {
            trace.exit(0, 0);
         }
      }

      /// <summary>
      /// Takes a fresh connection from the pool and starts a ReadUncommitted transaction on it; a
      /// null connection from the pool becomes NoConnectionAvailableException.
      /// </summary>
      private void OpenConnectionAndBeginTransaction(out DbConnection connection, out DbTransaction transaction)
      {
         Trace trace = new Trace("Debugger.OpenConnectionAndBeginTransaction(out DbConnection, out DbTransaction)",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");

         trace.text(0, "Getting debugger connection.");

         connection = m_connectionPool.NewConnection();
         if (connection == null)
            throw new NoConnectionAvailableException();
         transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);

         trace.exit(0, 0);
      }

      /// <summary>
      /// Rolls back and releases the given connection and transaction, logging errors instead of
      /// throwing, and nulls both references so repeated calls are harmless.
      /// </summary>
      private void RollbackAndClose(ref DbConnection connection, ref DbTransaction transaction)
      {
         Trace trace = new Trace("UnifiedDebugger.RollbackAndClose(ref DbConnection, ref DbTransaction)",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");
         try
         {
            if (transaction != null)
            {
               try
               {
                  // Rollback is attempted only on an open connection; otherwise just the state is
                  // traced.
                  if (transaction.Connection.State == System.Data.ConnectionState.Open)
                  {
                     trace.text(0, "Rolling back transaction");
                     transaction.Rollback();
                  }
                  else
                  {
                     trace.text(0, "Connection state is " + transaction.Connection.State.ToString() + ".  Transaction cannot be rolled back.");
                  }
               }
               catch (Exception e)
               {
                  // A failed rollback is logged and ignored so the connection is still returned to
                  // the pool below.
                  trace.error(0, e.ToString(), Marshal.GetHRForException(e));
               }
               // Cleared whether or not the rollback succeeded.
               transaction = null;
            }

            if (connection != null)
            {
               // InvalidOperationException and DbException from returning the connection are
               // caught and traced; if that happens, connection is not set to null.
               m_connectionPool.ReturnConnection(connection);
               connection = null;
            }
         }
         catch (InvalidOperationException e)
         {
            trace.error(0, e.ToString(), 0);
         }
         catch (System.Data.Common.DbException e)
         {
            trace.error(0, e.ToString(), 0);
         }
         
         trace.exit(0, 0);
      }

      /// <summary>
      /// Builds the InitializeClient Debugger Command
      /// </summary>
      private void buildInitializeClientCommand()
      {
         Trace trace = new Trace("UnifiedDebugger.buildInitializeClientCommand()",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");

         // Each build method fetches the shared builder only if no earlier build has done so; if
         // the pool returns null the command field stays null.
         if(this.m_commandBuilder == null)
             this.m_commandBuilder = m_connectionPool.GetCommandBuilder();

         // If the builder is still null the command stays null, and InitializeClient then fails
         // when it reads the command's parameters.
         if (this.m_commandBuilder != null)
             this.initializeClientCommand = this.m_commandBuilder.GetInitializeClientCommand();

         trace.exit(0, 0);
      }

      /// <summary>
      /// Builds the RecvClientReports Debugger Command
      /// </summary>
      private void buildRecvClientReportsCommand()
      {
         Trace trace = new Trace("UnifiedDebugger.buildRecvClientReportsCommand()",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");
          
         if(this.m_commandBuilder == null)
             this.m_commandBuilder = m_connectionPool.GetCommandBuilder();

         // A null builder leaves recvClientReportsCommand null, so RecvClientReports fails on its
         // first parameter access.
         if (this.m_commandBuilder != null)
             this.recvClientReportsCommand = this.m_commandBuilder.GetRecvClientReportsCommand();
         

         trace.exit(0, 0);
      }

      /// <summary>
      /// Marks a parameter as binary: DB2 provider parameters get the provider-specific Blob type,
      /// any other provider gets the generic DbType.Binary.
      /// </summary>
      private static void SetTypeToBlob(VSParameter parameter)
      {
         if (parameter.DbParameterInst is DB2Parameter)
         {
            ((DB2Parameter)parameter.DbParameterInst).DB2Type = DB2Type.Blob;
         }
         else
         {
            parameter.DbParameterInst.DbType = System.Data.DbType.Binary;
         }
      }

      /// <summary>
      /// Builds the SendClientCommands Debugger Command
      /// </summary>
      private void buildSendClientCommandsCommand()
      {
         Trace trace = new Trace("UnifiedDebugger.buildSendClientCommandsCommand()",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");

        if(this.m_commandBuilder == null)
           this.m_commandBuilder = m_connectionPool.GetCommandBuilder();

        // As with the other builders, a null command builder leaves sendClientCommandsCommand
        // null.
        if(this.m_commandBuilder != null)
           this.sendClientCommandsCommand = m_commandBuilder.GetSendClientCommandsCommand();
        
         trace.exit(0, 0);
      }

      /// <summary>
      /// Builds the SendClientRequests Debugger Command
      /// </summary>
      private void buildSendClientRequestsCommand()
      {
         Trace trace = new Trace("UnifiedDebugger.buildSendClientRequestsCommand()",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");
         
         if(this.m_commandBuilder == null)
            this.m_commandBuilder = m_connectionPool.GetCommandBuilder();

         // A null command builder leaves sendClientRequestsCommand null.
         if(this.m_commandBuilder != null)
            this.sendClientRequestsCommand = m_commandBuilder.GetSendClientRequestsCommand();

         trace.exit(0, 0);
      }

      /// <summary>
      /// Builds the TerminateClient Debugger Command
      /// </summary>
      private void buildTerminateClientCommand()
      {
         Trace trace = new Trace("UnifiedDebugger.buildTerminateClientCommand()",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");

         if(this.m_commandBuilder == null)
            this.m_commandBuilder = m_connectionPool.GetCommandBuilder();
         
         // TerminateClient checks this field for null after building, so unlike the other commands
         // a missing builder yields an empty reply instead of an exception.
         if(this.m_commandBuilder != null)
            this.terminateClientCommand = m_commandBuilder.GetTerminateClientCommand();
      
         trace.exit(0, 0);
      }

      /// <summary>
      /// Executes the InitializeClient command with the UTF-8 request bytes and decodes the
      /// XMLREPLY output parameter into reply.
      /// </summary>
      private void InitializeClient(DbTransaction transaction, string host, int port, string request, out string reply)
      {
         Trace trace = new Trace("UnifiedDebugger.InitializeClient(DbTransaction, string, int, string, out string)",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");

         VsaiDB2Trace.FncEntry((int)VsaiDB2Trace.TraceFuncNames.DebuggerInitializeClient);

         // Set before the try so reply has a value even when an exception is thrown.
         reply = "";

         try
         {
            if (this.initializeClientCommand == null) 
               buildInitializeClientCommand();

            // HOST and PORT select the debugger endpoint; XMLREQUEST carries the request bytes.
            this.initializeClientCommand.DbCommandInst.Parameters["HOST"].Value = host;
            this.initializeClientCommand.DbCommandInst.Parameters["PORT"].Value = port;
            this.initializeClientCommand.DbCommandInst.Parameters["XMLREQUEST"].Value = StringToByteArray(request);
            // Cleared before execution so a reply left from an earlier call is never read back.
            this.initializeClientCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;

            // The command is rebound to the given transaction on every call, because the cached
            // command may still point at the connection of an earlier session.
            this.initializeClientCommand.DbCommandInst.Connection = transaction.Connection;
            this.initializeClientCommand.DbCommandInst.Transaction = transaction;
            // CommandTimeout is in seconds, so each protocol call may run for up to ten seconds
            // before the provider times it out.
            this.initializeClientCommand.DbCommandInst.CommandTimeout = 10;
            this.initializeClientCommand.DbCommandInst.ExecuteNonQuery();

            // The output parameter is read as a byte array and decoded as UTF-8; a null reply
            // value fails in ByteArrayToString and reaches the catch below.
            reply = UnifiedDebugger.ByteArrayToString((byte[])this.initializeClientCommand.DbCommandInst.Parameters["XMLREPLY"].Value);

            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerInitializeClient, 
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.RequestXML, 
                                    reply);

            VsaiDB2Trace.FncRetcode((int)VsaiDB2Trace.TraceFuncNames.DebuggerInitializeClient, 
                                                (int)VsaiDB2Trace.ReturnCode.SQLOK);
            trace.exit(0, 0);
         }
         catch(Exception e)
         {
            string traceMsg = e.Message;
            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerInitializeClient,
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.Error,
                                    traceMsg);
            // Any failure is rethrown as a new plain Exception with only the original message, so
            // callers cannot catch it by its original type.
            throw new Exception(traceMsg);
         } 

      }

      /// <summary>
      /// Sends a request and receives three outputs: the XML reply, an XML data payload and a
      /// binary payload, each cleared before the command runs.
      /// </summary>
      public void RecvClientReports(DbTransaction transaction, string host, int port, string request, out string reply, out string xmlData, out byte[] binData)
      {
         Trace trace = new Trace("UnifiedDebugger.RecvClientReports(DbTransaction, string, int, string, out string, out string, out byte[])",
            CTrace.traceComponents.Debugger, 8, "Debugger.cs");

         VsaiDB2Trace.FncEntry((int)VsaiDB2Trace.TraceFuncNames.DebuggerRecvClientReports);

         reply = "";
         // binData is assigned only after a successful execute; on an exception the method throws,
         // so the out value is never observed.
         xmlData = "";

         try
         {
            if(this.recvClientReportsCommand == null)
               buildRecvClientReportsCommand();
            
            this.recvClientReportsCommand.DbCommandInst.Parameters["HOST"].Value = host;
            this.recvClientReportsCommand.DbCommandInst.Parameters["PORT"].Value = port;
            this.recvClientReportsCommand.DbCommandInst.Parameters["XMLREQUEST"].Value = StringToByteArray(request);
            this.recvClientReportsCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;
            this.recvClientReportsCommand.DbCommandInst.Parameters["XMLDATA"].Value = null;
            this.recvClientReportsCommand.DbCommandInst.Parameters["BINDATA"].Value = null;

            this.recvClientReportsCommand.DbCommandInst.Connection = transaction.Connection;
            this.recvClientReportsCommand.DbCommandInst.Transaction = transaction;
            this.recvClientReportsCommand.DbCommandInst.CommandTimeout = 10;
            this.recvClientReportsCommand.DbCommandInst.ExecuteNonQuery();

            // Both XML outputs are decoded as UTF-8 and both must be non-null, while BINDATA is
            // passed through as is and may be null.
            reply = UnifiedDebugger.ByteArrayToString((byte[])this.recvClientReportsCommand.DbCommandInst.Parameters["XMLREPLY"].Value);
            xmlData = UnifiedDebugger.ByteArrayToString((byte[])this.recvClientReportsCommand.DbCommandInst.Parameters["XMLDATA"].Value);
            binData = (byte[])this.recvClientReportsCommand.DbCommandInst.Parameters["BINDATA"].Value;
            
            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerRecvClientReports, 
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.RequestXML,
                                    xmlData);
            VsaiDB2Trace.FncRetcode((int)VsaiDB2Trace.TraceFuncNames.DebuggerRecvClientReports,
                                                 (int)VsaiDB2Trace.ReturnCode.SQLOK);
            trace.exit(0, 0);
         }
         catch (Exception e)
         {
            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerRecvClientReports, 
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.Error, 
                                    e.Message);
            // Rethrown with throw; so callers see the original exception type and stack.
            throw;
         }
      }

      /// <summary>
      /// Sends a request with an XML payload and a binary payload and returns the decoded XMLREPLY.
      /// </summary>
      public void SendClientCommands(DbTransaction transaction, string host, int port, string request, string xmlData, byte[] binData, out string reply)
      {
         Trace trace = new Trace("UnifiedDebugger.SendClientCommands(DbTransaction, string, int, string, string, byte[], out string)",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");

         reply = "";

         VsaiDB2Trace.FncEntry((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientCommands);

         try
         {
            if (this.sendClientCommandsCommand == null) 
               buildSendClientCommandsCommand();

            this.sendClientCommandsCommand.DbCommandInst.Parameters["HOST"].Value = host;
            this.sendClientCommandsCommand.DbCommandInst.Parameters["PORT"].Value = port;
            this.sendClientCommandsCommand.DbCommandInst.Parameters["XMLREQUEST"].Value = StringToByteArray(request);
            // A null xmlData is sent as an empty byte array, because StringToByteArray maps null
            // to no bytes.
            this.sendClientCommandsCommand.DbCommandInst.Parameters["XMLDATA"].Value = StringToByteArray(xmlData);
            // The binary payload is assigned unchanged; no conversion is applied.
            this.sendClientCommandsCommand.DbCommandInst.Parameters["BINDATA"].Value = binData;
            this.sendClientCommandsCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;

            this.sendClientCommandsCommand.DbCommandInst.Connection = transaction.Connection;
            this.sendClientCommandsCommand.DbCommandInst.Transaction = transaction;
            this.sendClientCommandsCommand.DbCommandInst.CommandTimeout = 10;
            this.sendClientCommandsCommand.DbCommandInst.ExecuteNonQuery();

            reply = UnifiedDebugger.ByteArrayToString((byte[])this.sendClientCommandsCommand.DbCommandInst.Parameters["XMLREPLY"].Value);

            trace.exit(0, 0);

            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientCommands,
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.RequestXML,
                                    reply);
            VsaiDB2Trace.FncRetcode((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientCommands, 
                                                (int)VsaiDB2Trace.ReturnCode.SQLOK);
         }
         catch (Exception e)
         {
            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientCommands, 
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.Error, 
                                    e.Message);
            throw;
         }
      }

      /// <summary>
      /// Collapses formatting whitespace in the request, then sends it and returns the decoded
      /// reply.
      /// </summary>
      public void SendClientRequests(DbTransaction transaction, string host, int port, string request, out string reply)
      {
         Trace trace = new Trace("UnifiedDebugger.SendClientRequests(DbTransaction, string, int, string, out string)",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");

         reply = "";

         // CRLF pairs are removed, and runs of one to four spaces between a closing and an opening
         // bracket are collapsed. Example: "<A>  <B>\r\n" becomes "<A><B>". Five or more spaces,
         // tabs, and lone LF characters are left unchanged.
         request = request.Replace("\r\n", "");
         request = request.Replace("> <", "><");
         request = request.Replace(">  <", "><");
         request = request.Replace(">   <", "><");
         request = request.Replace(">    <", "><");
         // Trim removes any remaining leading and trailing whitespace, such as a single newline.
         request = request.Trim();
         VsaiDB2Trace.FncEntry((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientRequests);

         try
         {
            if (this.sendClientRequestsCommand == null) 
                buildSendClientRequestsCommand();

            this.sendClientRequestsCommand.DbCommandInst.Parameters["HOST"].Value = host;
            this.sendClientRequestsCommand.DbCommandInst.Parameters["PORT"].Value = port;
            this.sendClientRequestsCommand.DbCommandInst.Parameters["XMLREQUEST"].Value = StringToByteArray(request);
            this.sendClientRequestsCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;

            // As in the other calls, the cached command is rebound to the caller's transaction and
            // connection before it runs.
            this.sendClientRequestsCommand.DbCommandInst.Connection = transaction.Connection;
            this.sendClientRequestsCommand.DbCommandInst.Transaction = transaction;
            this.sendClientRequestsCommand.DbCommandInst.CommandTimeout = 10;

            this.sendClientRequestsCommand.DbCommandInst.ExecuteNonQuery();

            reply = UnifiedDebugger.ByteArrayToString((byte[])this.sendClientRequestsCommand.DbCommandInst.Parameters["XMLREPLY"].Value);

            trace.exit(0, 0);

            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientRequests, 
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.RequestXML,
                                    reply);
            VsaiDB2Trace.FncRetcode((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientRequests, 
                                    (int)VsaiDB2Trace.ReturnCode.SQLOK);
         }
         catch (Exception e)
         {
            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerSendClientRequests,
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.Error,
                                    e.Message);
            throw;
         }
      }

      /// <summary>
      /// Sends the TerminateClient request; any exception is traced and swallowed, leaving reply
      /// empty, so ending a session does not throw from here.
      /// </summary>
      private void TerminateClient(DbTransaction transaction, string host, int port, string request, out string reply)
      {
         Trace trace = new Trace("UnifiedDebugger.TerminateClient(DbTransaction, string, int, string, out string)",
            CTrace.traceComponents.Debugger, 5, "Debugger.cs");
         reply = "";

         VsaiDB2Trace.FncEntry((int)VsaiDB2Trace.TraceFuncNames.DebuggerTerminateClient);
         
         try
         {
            if (this.terminateClientCommand == null) 
                buildTerminateClientCommand();
            
            // When no command could be built the request is skipped and an empty reply is
            // returned, which CheckReply accepts.
            if(this.terminateClientCommand != null)
            {
              this.terminateClientCommand.DbCommandInst.Parameters["HOST"].Value = host;
              this.terminateClientCommand.DbCommandInst.Parameters["PORT"].Value = port;
              this.terminateClientCommand.DbCommandInst.Parameters["XMLREQUEST"].Value = StringToByteArray(request);
              this.terminateClientCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;

              this.terminateClientCommand.DbCommandInst.Connection = transaction.Connection;
              this.terminateClientCommand.DbCommandInst.Transaction = transaction;
              this.terminateClientCommand.DbCommandInst.CommandTimeout = 10;
              this.terminateClientCommand.DbCommandInst.ExecuteNonQuery();

              reply = UnifiedDebugger.ByteArrayToString((byte[])this.terminateClientCommand.DbCommandInst.Parameters["XMLREPLY"].Value);
            }
            else
            {
              reply = "";
            }

               trace.exit(0, 0);
            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerTerminateClient,
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.RequestXML, reply);
            VsaiDB2Trace.FncRetcode((int)VsaiDB2Trace.TraceFuncNames.DebuggerTerminateClient,
                                                 (int)VsaiDB2Trace.ReturnCode.SQLOK);
         }
         catch (Exception e)
         {
            // No rethrow follows, so the caller continues with whatever reply held when the
            // failure happened, which is empty unless decoding had already succeeded.
            VsaiDB2Trace.FncData((int)VsaiDB2Trace.TraceFuncNames.DebuggerTerminateClient,
                                    (int)VsaiDB2Trace.TraceFuncDataLabels.Error,
                                    e.Message);
         }



      }

      /// <summary>
      /// Decodes UTF-8 bytes into a string; byteArray must not be null, because its Length is read
      /// directly.
      /// </summary>
      public static string ByteArrayToString(byte[] byteArray)
      {
         Trace trace = new Trace("UnifiedDebugger.ByteArrayToString(byte[])",
            CTrace.traceComponents.Debugger, 8, "Debugger.cs");

         trace.data(0, "Input array", byteArray);
   
         UTF8Encoding encoding = new UTF8Encoding();
         // Decodes the whole array; invalid UTF-8 sequences are replaced rather than raising an
         // error, since this encoder is not created with error detection.
         string result = encoding.GetString(byteArray, 0, byteArray.Length);
         trace.text(0, result);
         trace.exit(0, 0);
         return result;
      }

      /// <summary>
      /// Encodes the request as UTF-8 for the XMLREQUEST and XMLDATA parameters; a null string
      /// becomes an empty array instead of failing.
      /// </summary>
      public static byte[] StringToByteArray(string request)
      {
         Trace trace = new Trace("UnifedDebugger.StringToByteArray(string)",
            CTrace.traceComponents.Debugger, 8, "Debugger.cs");

         trace.text(0, request);
         UTF8Encoding encoding = new UTF8Encoding();
         byte[] result = (request != null) ? encoding.GetBytes(request) : new byte[] { };

         trace.data(0, "Result: ", result);

         trace.exit(0, 0);
         return result;
      }

      public static void CrackDebugInfo(string debugInfo,
                                       ref string host, ref ushort port, ref string clientID, 
                                       ref uint processID, ref uint threadID, ref uint connectionID,
                                       ref ushort diagnosticLevel)
      {
         Trace trace = new Trace("Debugger.CrackDebugInfo(string, ref string, ref int, ref string, ref uint, ref uint, ref uint, ref uint, ref int)",
            CTrace.traceComponents.Debugger, 4, "Debugger.cs");
         trace.text(0, debugInfo);
         // All outputs are reset first, so any component missing from debugInfo comes back as
         // empty or zero regardless of the caller's earlier values.
         host = "";
         port = 0;
         clientID = "";
         processID = 0;
         threadID = 0;
         connectionID = 0;
         diagnosticLevel = 0;
         // debugInfo must not be null. Empty tokens, such as those produced by ",," or a trailing
         // comma, are skipped below.
         string[] tokens = debugInfo.Split(',');
         foreach (string token in tokens)
         {
            if (token != null && token.Length > 0)
            {
               char c = token[0];
               switch (c)
               {
                  case 'M':
                     {
                        // Example: "Mdbhost:50000" gives host "dbhost" and port 50000. The token
                        // needs a colon, because endpoint[1] is read unconditionally, and since
                        // the split stops at two pieces any later colon stays in the port text.
                        string[] endpoint = token.Substring(1).Split(new char[] { ':' }, 2);
                        host = endpoint[0];
                        // On a parse failure TryParse leaves port as zero, and the bad text is
                        // only traced; values above 65535 fail the same way.
                        if (!ushort.TryParse(endpoint[1], out port))
                        {
                           trace.text(0, "Unrecognized M: " + endpoint[1]);
                        }
                        break;
                     }
                  case 'L':
                     {
                        // Example: "L3" gives diagnosticLevel 3; a non-numeric level is traced and
                        // left at zero.
                        if (!ushort.TryParse(token.Substring(1), out diagnosticLevel))
                        {
                           trace.text(0, "Unrecognized L: " + token.Substring(1));
                        }
                        break;
                     }
                  case 'I':
                     {
                        // Everything after the letter is taken as the client id, so a client id
                        // cannot contain a comma.
                        clientID = token.Substring(1);
                        break;
                     }
                  case 'P':
                     {
                        // Example: "P1234" gives processID 1234; negative or non-numeric text
                        // fails TryParse and leaves the value zero.
                        if (!uint.TryParse(token.Substring(1), out processID))
                        {
                           trace.text(0, "Unrecognized P: " + token.Substring(1));
                        }
                        break;
                     }
                  case 'T':
                     {
                        if (!uint.TryParse(token.Substring(1), out threadID))
                        {
                           trace.text(0, "Unrecognized T: " + token.Substring(1));
                        }
                        break;
                     }
                  case 'C':
                     {
                        if (!uint.TryParse(token.Substring(1), out connectionID))
                        {
                           trace.text(0, "Unrecognized C: " + token.Substring(1));
                        }
                        break;
                     }
                  // A token with an unknown first letter is traced and ignored, and parsing
                  // continues with the next token.
                  default:
                     {
                        trace.text(0, "Unrecognized debug info component: " + c);
                        break;
                     }
               }
            }
         }
         trace.exit(0, 0);
      }

      #region IDisposable Members

      /// <summary>
      /// Dispose only calls Uninitialize, so it rolls back and returns the connection but keeps the
      /// cached commands, and a later Initialize can reuse them.
      /// </summary>
      public void Dispose()
      {
         Uninitialize();
      }

      #endregion


   }
}
