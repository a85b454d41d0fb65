/*
 * Builds the stored-procedure commands that drive the DB2 unified debugger's SYSPROC.DBG routines
 * and hands them out through the overridden Get methods of DebuggerCommandBuilder. Each protected
 * virtual build method asks the shared VSConnectionDB2 for a stored-procedure command, then
 * appends parameters one at a time, so the order of the Add calls is the positional order of the
 * routine's arguments. A Get method calls its build method only while its cached field is null and
 * returns that same object afterwards. Every blob parameter is typed through setTypeToBlob, and
 * every parameter starts with a null Value that is filled in before the command runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2
{
    // DB2 Unified Debugger command builder.
    // Creates new instances of the commands.
    public class DB2UnifiedDebuggerCommandBuilder : DebuggerCommandBuilder
    {
        /// <summary>
        /// All commands are created on this connection, so every cached command stays bound to it
        /// for the life of the builder.
        /// </summary>
        private VSConnectionDB2 m_connection;

        //
        // Debugger Commands.
        //
        private VSCommand m_initializeClientCommand;
        /// <summary>
        /// Like the field above, each of these eight caches starts null and is filled only by its
        /// matching Get method. Nothing in this class clears them, so once a command is built it
        /// lives as long as the builder.
        /// </summary>
        private VSCommand m_recvClientReportsCommand;
        private VSCommand m_sendClientCommandsCommand;
        private VSCommand m_sendClientRequestsCommand;
        private VSCommand m_terminateClientCommand;
        private VSCommand m_endSessionManagerCommand;
        private VSCommand m_lookupSessionManagerCommand;
        private VSCommand m_pingSessionManagerCommand;
        private VSCommand m_runSessionManagerCommand;

        /// <summary>
        /// The constructor only stores the connection. No command is created until one of the Get
        /// methods is first called, so constructing a builder makes no call on the connection.
        /// </summary>
        public DB2UnifiedDebuggerCommandBuilder(VSConnectionDB2 connection)
        {
            // A null connection is accepted here. It would only surface later, when a build method
            // calls CreateCommand on it.
            m_connection = connection;
        }

        /// <summary>
        /// Builds the call that registers a debug client. HOST and PORT identify the client,
        /// XMLREQUEST carries the request in, and XMLREPLY brings the answer back. The order of the
        /// Add calls fixes each parameter's position in the procedure call.
        /// </summary>
        protected virtual VSCommand buildInitializeClientCommand()
        {
            // With CommandType.StoredProcedure, the command text is the routine's schema-qualified
            // name, not an SQL statement. Each later Add supplies the next positional argument of
            // that routine.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_InitializeClient", System.Data.CommandType.StoredProcedure);
            // One variable is reused for every parameter. Each CreateParameter call replaces it
            // with a fresh object before that object is configured and added, so no settings carry
            // over from the previous parameter.
            VSParameter param;

            // SYSPROC.DBG_InitializeClient Parameter Setup
            param = cmd.CreateParameter();
            // HOST is the first argument of the call because it is the first parameter added.
            param.DbParameterInst.ParameterName = "HOST";
            // AnsiString sends the host as a non-Unicode character string.
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            // A Size of 128 bounds the host string at 128 characters.
            param.DbParameterInst.Size = 128;
            param.DbParameterInst.SourceColumnNullMapping = false;
            // SourceColumn names the DataRow column that a data adapter would bind to this
            // parameter. Here it simply repeats the parameter name.
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            // Value starts as null, so the command carries no host until a value is assigned to
            // this parameter object.
            param.DbParameterInst.Value = null;
            // The inner DbParameterInst, not the VSParameter wrapper, goes into the command's
            // Parameters collection. That inner object is what a caller finds when reading or
            // writing values through the command afterward.
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            // PORT is an Int32, so the value assigned to it must convert to a 32-bit integer when
            // the command runs.
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREQUEST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREQUEST";
            // This goes through setTypeToBlob rather than setting DbType directly, so DB2
            // parameters get the provider's Blob type.
            setTypeToBlob(param);
            // Each blob parameter is capped at 32768 bytes, so a larger request or reply does not
            // fit this parameter.
            param.DbParameterInst.Size = 32768;
            // As an input, the request blob travels only to the server. The provider does not
            // write anything back into it.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREQUEST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            // As with HOST and PORT, the request body is left null here and supplied per call on
            // this cached command.
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREPLY";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            // As an output, XMLREPLY has its Value filled by the provider after execution. It is
            // read back from this same parameter object, which stays reachable through the cached
            // command.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // The command is returned unexecuted. GetInitializeClientCommand stores it so that
            // later calls reuse this one object.
            return cmd;
        }
        
        /// <summary>
        /// Receiving reports has three output blobs: XMLREPLY, XMLDATA and BINDATA. Each is sized
        /// to 32768 bytes, so one call returns at most that much in each.
        /// </summary>
        protected virtual VSCommand buildRecvClientReportsCommand()
        {
            // The call opens with the same HOST, PORT and XMLREQUEST inputs as client
            // initialization, then adds three outputs.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_RecvClientReports", System.Data.CommandType.StoredProcedure);
            VSParameter param;
						  
            // SYSPROC.DBG_RecvClientReports Parameter Setup
            // HOST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "HOST";
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            param.DbParameterInst.Size = 128;
            // This HOST sets Direction explicitly, while the HOST in buildInitializeClientCommand
            // relies on the ADO.NET default. That default is Input, so both behave the same.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREQUEST
            param = cmd.CreateParameter();
            // A request body goes in with this call as well, so a client asks for reports with the
            // same three inputs it uses elsewhere.
            param.DbParameterInst.ParameterName = "XMLREQUEST";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREQUEST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREPLY";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            // XMLREPLY is the first of the three outputs. The positions run reply, then XMLDATA,
            // then BINDATA, matching the order of the Add calls.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLDATA
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLDATA";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            // XMLDATA is an output here, so data flows from the server into it. In the
            // send-commands call the same name is an input.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLDATA";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // BINDATA
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "BINDATA";
            // BINDATA is also typed through setTypeToBlob, so it is treated as binary data like
            // the XML blobs rather than as a string.
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "BINDATA";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // Seven parameters are attached in all: three inputs and three outputs after HOST and
            // PORT, with HOST and PORT counted among the inputs. GetRecvClientReportsCommand
            // caches the result.
            return cmd;
        }

        /// <summary>
        /// Sending commands passes XMLDATA and BINDATA as inputs beside XMLREQUEST. XMLREPLY is
        /// added last, so it is the final parameter in the call.
        /// </summary>
        protected virtual VSCommand buildSendClientCommandsCommand()
        {
            // This call sends a payload larger than any other builder here, since it has three
            // blob inputs.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_SendClientCommands", System.Data.CommandType.StoredProcedure);
            VSParameter param;

            // SYSPROC.DBG_SendClientCommands Parameter Setup
            // HOST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "HOST";
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            param.DbParameterInst.Size = 128;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREQUEST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREQUEST";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREQUEST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLDATA
            param = cmd.CreateParameter();
            // XMLDATA is an input here, the reverse of its direction in the receive-reports call.
            // On this call its content goes to the server.
            param.DbParameterInst.ParameterName = "XMLDATA";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLDATA";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // BINDATA
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "BINDATA";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            // With BINDATA also an input, one call can carry three blobs of up to 32768 bytes
            // each: 3 × 32768 = 98304 bytes in total.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "BINDATA";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREPLY";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            // Added last, XMLREPLY is the only output of this call and sits after all five inputs.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // GetSendClientCommandsCommand caches this command, so its input blobs keep whatever
            // values were last assigned until they are overwritten.
            return cmd;
        }

        /// <summary>
        /// This has the same parameter shape as InitializeClient: HOST, PORT and XMLREQUEST go in,
        /// and XMLREPLY comes out.
        /// </summary>
        protected virtual VSCommand buildSendClientRequestsCommand()
        {
            // The shape matches client initialization but targets a different routine, so the two
            // commands are still built and cached separately.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_SendClientRequests", System.Data.CommandType.StoredProcedure);
            VSParameter param;

            // SYSPROC.DBG_SendClientRequests Parameter Setup
            // HOST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "HOST";
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            param.DbParameterInst.Size = 128;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREQUEST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREQUEST";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREQUEST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREPLY";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // The finished command holds four parameters: three inputs, then one output.
            return cmd;
        }

        /// <summary>
        /// Ending a client uses the same four parameters as InitializeClient, in the same order.
        /// </summary>
        protected virtual VSCommand buildTerminateClientCommand()
        {
            // Client termination is built separately from initialization even though the parameter
            // lists match, because the routine name differs.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_TerminateClient", System.Data.CommandType.StoredProcedure);
            VSParameter param;

            // SYSPROC.DBG_TerminateClient Parameter Setup
            // HOST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "HOST";
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            param.DbParameterInst.Size = 128;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREQUEST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREQUEST";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREQUEST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREPLY";
            setTypeToBlob(param);
            param.DbParameterInst.Size = 32768;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // The result goes into its own cache field, so terminating reuses one command object
            // no matter how often it is requested.
            return cmd;
        }

        /// <summary>
        /// There is no XMLREQUEST here. The session manager is addressed only by HOST and PORT, and
        /// only XMLREPLY comes back.
        /// </summary>
        protected virtual VSCommand buildEndSessionManagerCommand()
        {
            // HOST and PORT are inputs here. In the lookup command they are outputs instead.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_EndSessionManager", System.Data.CommandType.StoredProcedure);
            VSParameter param;

            // SYSPROC.DBG_EndSessionManager Parameter Setup
            // HOST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "HOST";
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            param.DbParameterInst.Size = 128;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            // Unlike the request-bearing commands, this XMLREPLY is given no explicit Size.
            param.DbParameterInst.ParameterName = "XMLREPLY";
            setTypeToBlob(param);
            // Only the reply comes back from ending the session manager. Both addressing values go
            // in.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            return cmd;
        }

        /// <summary>
        /// Here HOST and PORT are outputs, not inputs. The lookup reports where the session manager
        /// runs, and callers read both values after execution.
        /// </summary>
        protected virtual VSCommand buildLookupSessionManagerCommand()
        {
            // This command has only two parameters and no blob at all, so setTypeToBlob is never
            // called while building it.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_LookupSessionManager", System.Data.CommandType.StoredProcedure);
            VSParameter param;

            // SYSPROC.DBG_LookupSessionManager Parameter Setup
            // HOST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "HOST";
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            // Even as an output, HOST declares a Size of 128, which bounds the string the provider
            // can place in it.
            param.DbParameterInst.Size = 128;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            // As an output, PORT receives the 32-bit port number reported by the routine.
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // GetLookupSessionManagerCommand caches the command, so the HOST and PORT outputs of
            // the last execution stay readable on it until the next run.
            return cmd;
        }

        /// <summary>
        /// A ping takes the manager's HOST and PORT and returns only XMLREPLY. No request body is
        /// sent.
        /// </summary>
        protected virtual VSCommand buildPingSessionManagerCommand()
        {
            // Pinging addresses an already running session manager by HOST and PORT, both inputs.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_PingSessionManager", System.Data.CommandType.StoredProcedure);
            VSParameter param;

            // SYSPROC.DBG_PingSessionManager Parameter Setup
            // HOST
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "HOST";
            param.DbParameterInst.DbType = System.Data.DbType.AnsiString;
            param.DbParameterInst.Size = 128;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "HOST";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // PORT
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREPLY";
            // This reply, like the end-session one, goes through setTypeToBlob with no explicit
            // Size.
            setTypeToBlob(param);
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // Three parameters in all: HOST, PORT, then XMLREPLY.
            return cmd;
        }

        /// <summary>
        /// Starting the session manager takes no HOST, only the PORT to listen on and an
        /// IDLETIMEOUT.
        /// </summary>
        protected virtual VSCommand buildRunSessionManagerCommand()
        {
            // The argument order is PORT, then IDLETIMEOUT, then XMLREPLY, which is the order of
            // the Add calls below.
            VSCommand cmd = m_connection.CreateCommand("SYSPROC.DBG_RunSessionManager", System.Data.CommandType.StoredProcedure);
            VSParameter param;

            // SYSPROC.DBG_RunSessionManager Parameter Setup
            // PORT
            param = cmd.CreateParameter();
            // PORT comes first here because no HOST precedes it.
            param.DbParameterInst.ParameterName = "PORT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "PORT";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // IDLETIMEOUT
            param = cmd.CreateParameter();
            // IDLETIMEOUT is a second Int32 input.
            param.DbParameterInst.ParameterName = "IDLETIMEOUT";
            param.DbParameterInst.DbType = System.Data.DbType.Int32;
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            param.DbParameterInst.SourceColumnNullMapping = false;
            // No SourceVersion is set on this parameter, so it keeps the ADO.NET default of
            // DataRowVersion.Current, the same value the other parameters set explicitly.
            param.DbParameterInst.SourceColumn = "IDLETIMEOUT";
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // XMLREPLY
            param = cmd.CreateParameter();
            param.DbParameterInst.ParameterName = "XMLREPLY";
            setTypeToBlob(param);
            param.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            param.DbParameterInst.SourceColumnNullMapping = false;
            param.DbParameterInst.SourceColumn = "XMLREPLY";
            param.DbParameterInst.SourceVersion = System.Data.DataRowVersion.Current;
            param.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(param.DbParameterInst);

            // GetRunSessionManagerCommand caches this command, like the others.
            return cmd;
        }

        /// <summary>
        /// Each Get method builds its command on first use and caches it. Later calls return the
        /// same instance, so parameter values left by one caller are still set for the next.
        /// </summary>
        public override VSCommand GetInitializeClientCommand()
        {
            // If the build method throws, the field stays null, and the next call tries to build
            // again rather than returning a half-made command.
            if (null == m_initializeClientCommand)
            {
                m_initializeClientCommand = buildInitializeClientCommand();
            }

            // Every caller gets this same object. A reference taken earlier and one taken now
            // share one parameter collection.
            return m_initializeClientCommand;
        }

        public override VSCommand GetRecvClientReportsCommand()
        {
            if (null == m_recvClientReportsCommand)
            {
                // The three-output receive command is built only here, on the first request.
                m_recvClientReportsCommand = buildRecvClientReportsCommand();
            }

            return m_recvClientReportsCommand;
        }

        public override VSCommand GetSendClientCommandsCommand()
        {
            if (null == m_sendClientCommandsCommand)
            {
                // The first request builds the command with three blob inputs. Later requests
                // reuse it.
                m_sendClientCommandsCommand = buildSendClientCommandsCommand();
            }

            return m_sendClientCommandsCommand;
        }

        public override VSCommand GetSendClientRequestsCommand()
        {
            if (null == m_sendClientRequestsCommand)
            {
                // The command is built once and then served from the field on every later call.
                m_sendClientRequestsCommand = buildSendClientRequestsCommand();
            }

            return m_sendClientRequestsCommand;
        }

        public override VSCommand GetTerminateClientCommand()
        {
            if (null == m_terminateClientCommand)
            {
                // Termination gets the same lazy build as the other commands. A failed build
                // leaves the field null so that it can be retried.
                m_terminateClientCommand = buildTerminateClientCommand();
            }

            return m_terminateClientCommand;
        }

        public override VSCommand GetEndSessionManagerCommand()
        {
            if (null == m_endSessionManagerCommand)
            {
                // End-session is built on first use. Its reply blob has no explicit Size.
                m_endSessionManagerCommand = buildEndSessionManagerCommand();
            }

            return m_endSessionManagerCommand;
        }

        public override VSCommand GetLookupSessionManagerCommand()
        {
            if (null == m_lookupSessionManagerCommand)
            {
                // Lookup is built on first use and then reused, together with its two output
                // parameters.
                m_lookupSessionManagerCommand = buildLookupSessionManagerCommand();
            }

            return m_lookupSessionManagerCommand;
        }

        public override VSCommand GetPingSessionManagerCommand()
        {
            if (null == m_pingSessionManagerCommand)
            {
                // Ping is built once and then reused for each later ping.
                m_pingSessionManagerCommand = buildPingSessionManagerCommand();
            }

            return m_pingSessionManagerCommand;
        }

        public override VSCommand GetRunSessionManagerCommand()
        {
            if (null == m_runSessionManagerCommand)
            {
                // The run command is built on first use and cached like the other eight.
                m_runSessionManagerCommand = buildRunSessionManagerCommand();
            }

            return m_runSessionManagerCommand;
        }


		/// <summary>
		/// DB2 parameters get the provider-specific Blob type. Any other parameter falls back to
		/// the generic Binary DbType.
		/// </summary>
		private static void setTypeToBlob(VSParameter parameter)
		{
			// The is check keeps the as cast below from yielding null.
			if (parameter.DbParameterInst is DB2Parameter)
			{
				(parameter.DbParameterInst as DB2Parameter).DB2Type = DB2Type.Blob;
			}
			else
			{
				// Binary is the generic ADO.NET type for variable-length byte data. In every build
				// method, Size and Direction are set after this call returns.
				parameter.DbParameterInst.DbType = System.Data.DbType.Binary;
			}
		}
	}
}
