/*
 * Builds the ADO.NET stored-procedure commands that the debugger uses to reach its session manager
 * on a DB2 connection, and caches each one after it is first built. Each public getter checks its
 * own field and calls the matching protected build method only while that field is null, then
 * returns the same command on every later call. Every build method asks the stored connection for
 * a command and then adds named parameters one at a time. Parameters that carry XML or binary
 * payloads go through one static helper that picks the blob type. The caller fills in the input
 * values, executes the command and reads the outputs back from the same parameter objects.
 */
namespace IBM.Data.Tools.Provider.DB2
{
    using System;
    using System.Data;
    using System.Data.Common;

    using IBM.Data.Tools.Provider.Common;

    /// <summary>
    /// Provides the DebuggerCommandBuilder getters for DB2. The build methods are virtual, so a
    /// subclass can change one command's parameter list and still get the caching done by the
    /// getters here.
    /// </summary>
    public class DB2UnifiedDebuggerCommandBuilder : DebuggerCommandBuilder
    {
        /// <summary>
        /// Connection that every command is created from. The constructor sets it and nothing here
        /// replaces it, so all cached commands come from this one connection.
        /// </summary>
        VSConnection m_connection;
        /// <summary>
        /// This field and the eight below each cache one stored-procedure command. Each stays null
        /// until its getter first runs and is never reset, so a getter only calls its build method
        /// while the field is still null.
        /// </summary>
        VSCommand m_initializeClientCommand;
        VSCommand m_recvClientReportsCommand;
        VSCommand m_sendClientCommandsCommand;
        VSCommand m_sendClientRequestsCommand;
        VSCommand m_terminateClientCommand;
        VSCommand m_endSessionManagerCommand;
        VSCommand m_lookupSessionManagerCommand;
        VSCommand m_pingSessionManagerCommand;
        VSCommand m_runSessionManagerCommand;

        /// <summary>
        /// Stores the connection without checking it. A null connection only shows up later, as a
        /// NullReferenceException when a getter's first call reaches m_connection.CreateCommand.
        /// </summary>
        public DB2UnifiedDebuggerCommandBuilder(VSConnection connection) 
        {
            m_connection = connection;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_InitializeClient with inputs HOST, PORT and XMLREQUEST
        /// and a single output, XMLREPLY. Every Value starts null, so the caller assigns the inputs
        /// before executing.
        /// </summary>
        protected virtual VSCommand buildInitializeClientCommand()
        {
            VSCommand initializeClientCommand = m_connection.CreateCommand("SYSPROC.DBG_InitializeClient", CommandType.StoredProcedure);

            // HOST is an ANSI string of up to 128 characters. Its Direction is not assigned here,
            // so it keeps the ADO.NET default of Input, the same direction the other client
            // commands set explicitly.
            VSParameter optionHost = initializeClientCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            // SourceColumn and SourceVersion only take effect when a DataAdapter fills parameters
            // from a DataRow. In that case the value comes from the Current version of the
            // same-named column. SourceColumnNullMapping false means the column is not treated as
            // a null-indicator column.
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            // A null Value leaves the argument empty until the caller assigns one.
            optionHost.DbParameterInst.Value = null;
            // The order of the Add calls sets the order of the collection: HOST, PORT, XMLREQUEST,
            // XMLREPLY. Keep that sequence when inserting or removing parameters.
            initializeClientCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = initializeClientCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            // PORT is a 32-bit integer input in every command that takes it as input.
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            initializeClientCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            VSParameter optionXMLRequest = initializeClientCommand.CreateParameter();
            optionXMLRequest.DbParameterInst.ParameterName = "XMLREQUEST";
            // The payload type comes from setBlobForDB2Parameter rather than a DbType assignment
            // here. The same code therefore gives a BLOB on the DB2 provider's parameter class and
            // DbType.Binary on any other.
            setBlobForDB2Parameter(optionXMLRequest);
            // The declared size is 32768 bytes for each request and reply payload, 256 times the
            // 128 given to HOST.
            optionXMLRequest.DbParameterInst.Size = 32768;
            optionXMLRequest.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionXMLRequest.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLRequest.DbParameterInst.SourceColumn = "XMLREQUEST";
            optionXMLRequest.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLRequest.DbParameterInst.Value = null;
            initializeClientCommand.DbCommandInst.Parameters.Add(optionXMLRequest.DbParameterInst);

            VSParameter optionXMLReply = initializeClientCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            optionXMLReply.DbParameterInst.Size = 32768;
            // XMLREPLY is an output. After execution the reply is read from this parameter's
            // Value, not from a result set.
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            initializeClientCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);
            
            return initializeClientCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_RecvClientReports. It has the same HOST, PORT and
        /// XMLREQUEST inputs and XMLREPLY output as the initialize command, plus two more outputs,
        /// XMLDATA and BINDATA. One execution can therefore return up to three payloads of 32768
        /// bytes each.
        /// </summary>
        protected virtual VSCommand buildRecvClientReportsCommand()
        {
            VSCommand recvClientReportsCommand = m_connection.CreateCommand("SYSPROC.DBG_RecvClientReports", CommandType.StoredProcedure);

            VSParameter optionHost = recvClientReportsCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            // This HOST sets Input explicitly. The initialize command's HOST leaves Direction
            // unset, which gives the same result.
            optionHost.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionHost.DbParameterInst.Value = null;
            recvClientReportsCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = recvClientReportsCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            recvClientReportsCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            VSParameter optionXMLRequest = recvClientReportsCommand.CreateParameter();
            optionXMLRequest.DbParameterInst.ParameterName = "XMLREQUEST";
            setBlobForDB2Parameter(optionXMLRequest);
            optionXMLRequest.DbParameterInst.Size = 32768;
            optionXMLRequest.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionXMLRequest.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLRequest.DbParameterInst.SourceColumn = "XMLREQUEST";
            optionXMLRequest.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLRequest.DbParameterInst.Value = null;
            recvClientReportsCommand.DbCommandInst.Parameters.Add(optionXMLRequest.DbParameterInst);

            // XMLREPLY comes before the two data outputs here. The collection order is HOST, PORT,
            // XMLREQUEST, XMLREPLY, XMLDATA, BINDATA.
            VSParameter optionXMLReply = recvClientReportsCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            optionXMLReply.DbParameterInst.Size = 32768;
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            recvClientReportsCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);

            // XMLDATA is an output in this command, so the caller reads the XML payload back after
            // execution.
            VSParameter optionXMLData = recvClientReportsCommand.CreateParameter();
            optionXMLData.DbParameterInst.ParameterName = "XMLDATA";
            setBlobForDB2Parameter(optionXMLData);
            optionXMLData.DbParameterInst.Size = 32768;
            optionXMLData.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLData.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLData.DbParameterInst.SourceColumn = "XMLDATA";
            optionXMLData.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLData.DbParameterInst.Value = null;
            recvClientReportsCommand.DbCommandInst.Parameters.Add(optionXMLData.DbParameterInst);

            // BINDATA is the binary payload output. It gets the same blob typing and 32768-byte
            // size as the XML payloads.
            VSParameter optionBinData = recvClientReportsCommand.CreateParameter();
            optionBinData.DbParameterInst.ParameterName = "BINDATA";
            setBlobForDB2Parameter(optionBinData);
            optionBinData.DbParameterInst.Size = 32768;
            optionBinData.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionBinData.DbParameterInst.SourceColumnNullMapping = false;
            optionBinData.DbParameterInst.SourceColumn = "BINDATA";
            optionBinData.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionBinData.DbParameterInst.Value = null;
            recvClientReportsCommand.DbCommandInst.Parameters.Add(optionBinData.DbParameterInst);

            // The built command is returned uncached; GetRecvClientReportsCommand stores it in
            // m_recvClientReportsCommand.
            return recvClientReportsCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_SendClientCommands. This is the only command in which
        /// XMLDATA and BINDATA are inputs, so the caller supplies both payloads along with
        /// XMLREQUEST. The single output is XMLREPLY.
        /// </summary>
        protected virtual VSCommand buildSendClientCommandsCommand()
        {
            VSCommand sendClientCommandsCommand = m_connection.CreateCommand("SYSPROC.DBG_SendClientCommands", CommandType.StoredProcedure);

            VSParameter optionHost = sendClientCommandsCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            optionHost.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionHost.DbParameterInst.Value = null;
            sendClientCommandsCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = sendClientCommandsCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            sendClientCommandsCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            VSParameter optionXMLRequest = sendClientCommandsCommand.CreateParameter();
            optionXMLRequest.DbParameterInst.ParameterName = "XMLREQUEST";
            setBlobForDB2Parameter(optionXMLRequest);
            optionXMLRequest.DbParameterInst.Size = 32768;
            optionXMLRequest.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionXMLRequest.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLRequest.DbParameterInst.SourceColumn = "XMLREQUEST";
            optionXMLRequest.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLRequest.DbParameterInst.Value = null;
            sendClientCommandsCommand.DbCommandInst.Parameters.Add(optionXMLRequest.DbParameterInst);

            // XMLDATA has the same name, type and size as in the receive command, but here its
            // Direction is Input.
            VSParameter optionXMLData = sendClientCommandsCommand.CreateParameter();
            optionXMLData.DbParameterInst.ParameterName = "XMLDATA";
            setBlobForDB2Parameter(optionXMLData);
            optionXMLData.DbParameterInst.Size = 32768;
            optionXMLData.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionXMLData.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLData.DbParameterInst.SourceColumn = "XMLDATA";
            optionXMLData.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLData.DbParameterInst.Value = null;
            sendClientCommandsCommand.DbCommandInst.Parameters.Add(optionXMLData.DbParameterInst);

            VSParameter optionBinData = sendClientCommandsCommand.CreateParameter();
            optionBinData.DbParameterInst.ParameterName = "BINDATA";
            setBlobForDB2Parameter(optionBinData);
            optionBinData.DbParameterInst.Size = 32768;
            // Input direction mirrors the BINDATA output of the receive command, so binary data
            // flows toward the session manager in this call.
            optionBinData.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionBinData.DbParameterInst.SourceColumnNullMapping = false;
            optionBinData.DbParameterInst.SourceColumn = "BINDATA";
            optionBinData.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionBinData.DbParameterInst.Value = null;
            sendClientCommandsCommand.DbCommandInst.Parameters.Add(optionBinData.DbParameterInst);

            // XMLREPLY is added last, after all five inputs. The order is HOST, PORT, XMLREQUEST,
            // XMLDATA, BINDATA, XMLREPLY.
            VSParameter optionXMLReply = sendClientCommandsCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            optionXMLReply.DbParameterInst.Size = 32768;
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            sendClientCommandsCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);

            return sendClientCommandsCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_SendClientRequests. It has the same four-parameter shape
        /// as the initialize command: HOST, PORT and XMLREQUEST in, XMLREPLY out. Only the
        /// procedure name differs.
        /// </summary>
        protected virtual VSCommand buildSendClientRequestsCommand()
        {
            VSCommand sendClientRequestsCommand = m_connection.CreateCommand("SYSPROC.DBG_SendClientRequests", CommandType.StoredProcedure);

            VSParameter optionHost = sendClientRequestsCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            optionHost.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionHost.DbParameterInst.Value = null;
            sendClientRequestsCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = sendClientRequestsCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            sendClientRequestsCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            VSParameter optionXMLRequest = sendClientRequestsCommand.CreateParameter();
            optionXMLRequest.DbParameterInst.ParameterName = "XMLREQUEST";
            setBlobForDB2Parameter(optionXMLRequest);
            optionXMLRequest.DbParameterInst.Size = 32768;
            optionXMLRequest.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionXMLRequest.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLRequest.DbParameterInst.SourceColumn = "XMLREQUEST";
            optionXMLRequest.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLRequest.DbParameterInst.Value = null;
            sendClientRequestsCommand.DbCommandInst.Parameters.Add(optionXMLRequest.DbParameterInst);

            // Only XMLREPLY comes back. Unlike the receive command, this call returns no XMLDATA
            // or BINDATA.
            VSParameter optionXMLReply = sendClientRequestsCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            optionXMLReply.DbParameterInst.Size = 32768;
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            sendClientRequestsCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);

            return sendClientRequestsCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_TerminateClient. It has the same HOST, PORT, XMLREQUEST
        /// inputs and XMLREPLY output as the initialize and send-requests commands.
        /// </summary>
        protected virtual VSCommand buildTerminateClientCommand()
        {
            VSCommand terminateClientCommand = m_connection.CreateCommand("SYSPROC.DBG_TerminateClient", CommandType.StoredProcedure);

            VSParameter optionHost = terminateClientCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            optionHost.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionHost.DbParameterInst.Value = null;
            terminateClientCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = terminateClientCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            terminateClientCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            VSParameter optionXMLRequest = terminateClientCommand.CreateParameter();
            optionXMLRequest.DbParameterInst.ParameterName = "XMLREQUEST";
            setBlobForDB2Parameter(optionXMLRequest);
            optionXMLRequest.DbParameterInst.Size = 32768;
            optionXMLRequest.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionXMLRequest.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLRequest.DbParameterInst.SourceColumn = "XMLREQUEST";
            optionXMLRequest.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLRequest.DbParameterInst.Value = null;
            terminateClientCommand.DbCommandInst.Parameters.Add(optionXMLRequest.DbParameterInst);

            VSParameter optionXMLReply = terminateClientCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            optionXMLReply.DbParameterInst.Size = 32768;
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            terminateClientCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);

            return terminateClientCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_EndSessionManager. It takes no XMLREQUEST, only the HOST
        /// and PORT inputs, and returns XMLREPLY. The whole request is therefore identified by host
        /// and port alone.
        /// </summary>
        protected virtual VSCommand buildEndSessionManagerCommand()
        {
            VSCommand endSessionManagerCommand = m_connection.CreateCommand("SYSPROC.DBG_EndSessionManager", CommandType.StoredProcedure);

            VSParameter optionHost = endSessionManagerCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            optionHost.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionHost.DbParameterInst.Value = null;
            endSessionManagerCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = endSessionManagerCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            endSessionManagerCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            VSParameter optionXMLReply = endSessionManagerCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            // No Size is assigned to this XMLREPLY, so its size is whatever the helper and the
            // provider leave in place. This also holds for the ping and run commands below.
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            endSessionManagerCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);

            return endSessionManagerCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_LookupSessionManager. Here HOST and PORT are both
        /// outputs, so the call reports a host and port rather than taking them. It carries no XML
        /// parameters at all.
        /// </summary>
        protected virtual VSCommand buildLookupSessionManagerCommand()
        {
            VSCommand lookupSessionManagerCommand = m_connection.CreateCommand("SYSPROC.DBG_LookupSessionManager", CommandType.StoredProcedure);

            VSParameter optionHost = lookupSessionManagerCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            // Output direction with a 128-character size, the same bound the other commands use
            // when HOST is an input. A host read back here therefore fits the HOST input of the
            // client and session manager commands.
            optionHost.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionHost.DbParameterInst.Value = null;
            lookupSessionManagerCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = lookupSessionManagerCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            // PORT comes back as a 32-bit integer, the same type the other commands take as input.
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            lookupSessionManagerCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            // The returned command has only these two output parameters, so the caller reads both
            // Values after execution.
            return lookupSessionManagerCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_PingSessionManager, with inputs HOST and PORT and output
        /// XMLREPLY. Its parameter list matches the end-session-manager command exactly.
        /// </summary>
        protected virtual VSCommand buildPingSessionManagerCommand()
        {
            VSCommand pingSessionManagerCommand = m_connection.CreateCommand("SYSPROC.DBG_PingSessionManager", CommandType.StoredProcedure);

            VSParameter optionHost = pingSessionManagerCommand.CreateParameter();
            optionHost.DbParameterInst.ParameterName = "HOST";
            optionHost.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            optionHost.DbParameterInst.Size = 128;
            optionHost.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionHost.DbParameterInst.SourceColumnNullMapping = false;
            optionHost.DbParameterInst.SourceColumn = "HOST";
            optionHost.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionHost.DbParameterInst.Value = null;
            pingSessionManagerCommand.DbCommandInst.Parameters.Add(optionHost.DbParameterInst);

            VSParameter optionPort = pingSessionManagerCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            pingSessionManagerCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            VSParameter optionXMLReply = pingSessionManagerCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            pingSessionManagerCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);

            return pingSessionManagerCommand;
        }

        /// <summary>
        /// Builds the call to SYSPROC.DBG_RunSessionManager. This is the only command with no HOST
        /// parameter. It takes PORT and IDLETIMEOUT as inputs and returns XMLREPLY, so the order is
        /// PORT, IDLETIMEOUT, XMLREPLY.
        /// </summary>
        protected virtual VSCommand buildRunSessionManagerCommand()
        {
            VSCommand runSessionManagerCommand = m_connection.CreateCommand("SYSPROC.DBG_RunSessionManager", CommandType.StoredProcedure);

            VSParameter optionPort = runSessionManagerCommand.CreateParameter();
            optionPort.DbParameterInst.ParameterName = "PORT";
            optionPort.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionPort.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionPort.DbParameterInst.SourceColumnNullMapping = false;
            optionPort.DbParameterInst.SourceColumn = "PORT";
            optionPort.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionPort.DbParameterInst.Value = null;
            runSessionManagerCommand.DbCommandInst.Parameters.Add(optionPort.DbParameterInst);

            // IDLETIMEOUT is a 32-bit integer input and appears in no other command.
            // SourceColumnNullMapping and SourceColumn are set, but SourceVersion is not assigned
            // here.
            VSParameter optionIdleTimeout = runSessionManagerCommand.CreateParameter();
            optionIdleTimeout.DbParameterInst.ParameterName = "IDLETIMEOUT";
            optionIdleTimeout.DbParameterInst.DbType = System.Data.DbType.Int32;
            optionIdleTimeout.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            optionIdleTimeout.DbParameterInst.SourceColumnNullMapping = false;
            optionIdleTimeout.DbParameterInst.SourceColumn = "IDLETIMEOUT";
            optionIdleTimeout.DbParameterInst.Value = null;
            runSessionManagerCommand.DbCommandInst.Parameters.Add(optionIdleTimeout.DbParameterInst);

            // The reply is added after both integer inputs, with the same blob typing as every
            // other XMLREPLY.
            VSParameter optionXMLReply = runSessionManagerCommand.CreateParameter();
            optionXMLReply.DbParameterInst.ParameterName = "XMLREPLY";
            setBlobForDB2Parameter(optionXMLReply);
            optionXMLReply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            optionXMLReply.DbParameterInst.SourceColumnNullMapping = false;
            optionXMLReply.DbParameterInst.SourceColumn = "XMLREPLY";
            optionXMLReply.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            optionXMLReply.DbParameterInst.Value = null;
            runSessionManagerCommand.DbCommandInst.Parameters.Add(optionXMLReply.DbParameterInst);

            return runSessionManagerCommand;
        }

        /// <summary>
        /// The first call builds the command and later calls return that same instance. Because the
        /// instance is shared, parameter values stay in place until overwritten. For example, if
        /// one caller sets HOST and PORT and a later caller sets only XMLREQUEST, the second
        /// execution still sends the first caller's HOST and PORT.
        /// </summary>
        public override VSCommand GetInitializeClientCommand()
        {
            if ( m_initializeClientCommand == null ) m_initializeClientCommand = buildInitializeClientCommand();

            return m_initializeClientCommand;
        }

        /// <summary>
        /// Same lazy pattern for the receive-reports command. Its outputs XMLREPLY, XMLDATA and
        /// BINDATA are read from the cached instance after each execution, and the next execution
        /// overwrites them.
        /// </summary>
        public override VSCommand GetRecvClientReportsCommand()
        {
            if ( m_recvClientReportsCommand == null ) m_recvClientReportsCommand = buildRecvClientReportsCommand();

            return m_recvClientReportsCommand;
        }

        /// <summary>
        /// Returns the cached send-commands command, building it once. A subclass override of
        /// buildSendClientCommandsCommand is reached through this call.
        /// </summary>
        public override VSCommand GetSendClientCommandsCommand()
        {
            if ( m_sendClientCommandsCommand == null ) m_sendClientCommandsCommand = buildSendClientCommandsCommand();

            return m_sendClientCommandsCommand;
        }

        /// <summary>
        /// Returns the cached send-requests command. It is built by buildSendClientRequestsCommand
        /// only while m_sendClientRequestsCommand is null.
        /// </summary>
        public override VSCommand GetSendClientRequestsCommand()
        {
            if ( m_sendClientRequestsCommand == null ) m_sendClientRequestsCommand = buildSendClientRequestsCommand();

            return m_sendClientRequestsCommand;
        }

        /// <summary>
        /// Returns the cached terminate-client command. The field is not cleared here after
        /// terminating, so later calls keep returning the same command.
        /// </summary>
        public override VSCommand GetTerminateClientCommand()
        {
            if ( m_terminateClientCommand == null ) m_terminateClientCommand = buildTerminateClientCommand();

            return m_terminateClientCommand;
        }

        /// <summary>
        /// Returns the cached end-session-manager command, building it on first use from the same
        /// connection as every other command.
        /// </summary>
        public override VSCommand GetEndSessionManagerCommand()
        {
            if ( m_endSessionManagerCommand == null ) m_endSessionManagerCommand = buildEndSessionManagerCommand();

            return m_endSessionManagerCommand;
        }

        /// <summary>
        /// Returns the cached lookup command. Its HOST and PORT outputs keep the last looked-up
        /// values until it runs again.
        /// </summary>
        public override VSCommand GetLookupSessionManagerCommand()
        {
            if ( m_lookupSessionManagerCommand == null ) m_lookupSessionManagerCommand = buildLookupSessionManagerCommand();

            return m_lookupSessionManagerCommand;
        }

        /// <summary>
        /// Returns the cached ping command. It can be executed repeatedly with new HOST and PORT
        /// values, since nothing is rebuilt between calls.
        /// </summary>
        public override VSCommand GetPingSessionManagerCommand()
        {
            if ( m_pingSessionManagerCommand == null ) m_pingSessionManagerCommand = buildPingSessionManagerCommand();

            return m_pingSessionManagerCommand;
        }

        /// <summary>
        /// Returns the cached run-session-manager command, built by buildRunSessionManagerCommand
        /// on the first call only.
        /// </summary>
        public override VSCommand GetRunSessionManagerCommand()
        {
            if ( m_runSessionManagerCommand == null ) m_runSessionManagerCommand = buildRunSessionManagerCommand();

            return m_runSessionManagerCommand;
        }

        /// <summary>
        /// Marks a payload parameter as binary. It is static and touches only the parameter passed
        /// in, so the build methods can call it in any order relative to each other. Every build
        /// method calls it after setting the name and before Size and Direction.
        /// </summary>
        static void setBlobForDB2Parameter(VSParameter parameter)
        {
            // The test is on the parameter object's runtime type. The DB2 provider's own parameter
            // gets its DB2Type set to Blob. Any other DbParameter falls back to the generic
            // DbType.Binary.
            if (parameter.DbParameterInst is IBM.Data.DB2.DB2Parameter)
                ((IBM.Data.DB2.DB2Parameter)parameter.DbParameterInst).DB2Type = IBM.Data.DB2.DB2Type.Blob;
            else
                parameter.DbParameterInst.DbType = System.Data.DbType.Binary;
        }
    }
}
