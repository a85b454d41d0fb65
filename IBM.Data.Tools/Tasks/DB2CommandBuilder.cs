/*
 * Creates the six DB2 stored-procedure commands a debugging session uses: start a session, switch
 * to one, put an instruction with XML and binary payloads, fetch a report, clear a session and
 * terminate it. Build creates each command with its own builder method and caches it in a field.
 * Open calls Build and then binds all six to one connection, so the cached commands can only
 * execute after Open. The public properties and six of the explicit ICommandProvider methods
 * return those cached instances. The other six explicit methods call the builders again and return
 * fresh commands with no connection set.
 */
using System;
using System.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Tasks
{
    /// <summary>
    /// Will generate commands for interacting with the tools
    /// stored procedures.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DB2CommandBuilder : ICommandProvider
    {
        // constant trace parameters
        private const TraceLog.TraceLevel TINFO = TraceLog.TraceLevel.TRACE_ENTRY;
        /// <summary>
        /// Passed as the file label in every opening trace call, together with TINFO, the value 4
        /// and the member's own entry id.
        /// </summary>
        private const string FILENAME = "DBCommandBuilder.cs";

        // commands built
        private DB2Command mInitSessionCommand;
        /// <summary>
        /// These fields are null until Build runs. Each later Build or Open replaces every field
        /// with a new command object.
        /// </summary>
        private DB2Command mSendCommandCommand;
        private DB2Command mSetSessionCommand;
        private DB2Command mGetReportCommand;
        private DB2Command mCleanupCommand;
        private DB2Command mKillSessionCommand;

        // internal variables for stored procedure calls
        protected string GetReportProcedure = "SYSPROC.PSMD_GET_REPORT";
        /// <summary>
        /// The builders read these names at build time. A derived class that reassigns one before
        /// Build or Open changes the procedure the next commands call, while commands already built
        /// keep the old name.
        /// </summary>
        protected string SendCommandProcedure = "SYSPROC.PSMD_PUT_COMMAND";
        protected string InitSessionProcedure = "SYSPROC.PSMD_INIT_SESSION";
        protected string SetSessionProcedure = "SYSPROC.PSMD_SET_SESSION";
        protected string CleanupSessionProcedure = "SYSPROC.PSMD_CLEAR_SESSION";
        protected string KillSessionProcedure = "SYSPROC.PSMD_TERM_SESSION";

        // --------------------
        // Trace variables
        // --------------------

        private static TraceLog tr_SET = new TraceLog();
        /// <summary>
        /// These are static, so each object is shared by every builder instance in the process.
        /// Each member uses only its own object, with an entry id and an exit id one higher, such
        /// as 19 and 20 for the session-start builder.
        /// </summary>
        private static TraceLog tr_buildConnection = new TraceLog();
        private static TraceLog tr_G = new TraceLog();
        private static TraceLog tr_GGR = new TraceLog();
        private static TraceLog tr_GIS = new TraceLog();
        private static TraceLog tr_GSC = new TraceLog();
        private static TraceLog tr_GCS = new TraceLog();
        private static TraceLog tr_GTS = new TraceLog();
        private static TraceLog tr_GKS = new TraceLog();
        private static TraceLog tr_buildInitSession = new TraceLog();
        private static TraceLog tr_buildSetSession = new TraceLog();
        private static TraceLog tr_buildSendCommand = new TraceLog();
        private static TraceLog tr_buildGetReport = new TraceLog();
        private static TraceLog tr_buildCleanupSession = new TraceLog();
        private static TraceLog tr_buildKillSession = new TraceLog();

        /**
         * Constructor takes debugSettings
         */
        public DB2CommandBuilder(DebuggingSettings debugSettings)
        {
        }

        /// Build commands without any information
        public void Build()
        {
            tr_SET.a("DBCommandBuilder.build()", TINFO, 4, FILENAME, 1);

            /*
             * Actually build the commands
             */
            mInitSessionCommand = DeleteCommand();
            // Each field gets the builder that targets its procedure. DeleteCommand yields the
            // PSMD_INIT_SESSION call, TransactionCommand the set-session call, CreateCommand the
            // get-report call, DropCommand the clear call and ProcedureCommand the terminate call.
            mSetSessionCommand = TransactionCommand();
            mSendCommandCommand = buildSendCommand();
            mGetReportCommand = CreateCommand();
            mCleanupCommand = DropCommand();
            mKillSessionCommand = ProcedureCommand();

            tr_SET.a(2, 0);
        }

        /// Build commands and set the connection
        public void Open(DB2Connection pDBConnection)
        {
            tr_buildConnection.a("DBCommandBuilder.build(String, DB2Connection)", TINFO, 4, FILENAME, 3);

            // Every Open rebuilds all six commands. A command object fetched before a later Open
            // still points at the earlier connection, while the accessors now return the new
            // objects.
            Build();

            // set the connection for the commands that have been created
            mGetReportCommand.Connection = pDBConnection;
            // All six commands share this one connection object. A command stored before this
            // point has no connection and cannot execute yet.
            mSendCommandCommand.Connection = pDBConnection;
            mInitSessionCommand.Connection = pDBConnection;
            mSetSessionCommand.Connection = pDBConnection;
            mCleanupCommand.Connection = pDBConnection;
            mKillSessionCommand.Connection = pDBConnection;

            tr_buildConnection.a(4, 0);
        }

        /// <summary>
        /// Returns the cached PSMD_GET_REPORT command, which is null before Build or Open. The
        /// second trace call passes 1 when the command exists and 0 otherwise.
        /// </summary>
        public DB2Command InsertCommand
        {
            get
            {
                tr_G.a("DBCommandBuilder.GetReportCommand", TINFO, 4, FILENAME, 5);
                tr_G.a(6, mGetReportCommand != null ? 1 : 0);
                return mGetReportCommand;
            }
        }

        /// <summary>
        /// Serves the same cached get-report object on every call. Parameter values set on it for
        /// one execution stay there for the next.
        /// </summary>
        DB2Command ICommandProvider.ReportCommand()
        {
            return InsertCommand;
        }

        /// <summary>
        /// Returns the cached PSMD_INIT_SESSION command, or null if Build has not run.
        /// </summary>
        public DB2Command ScriptCommand
        {
            get
            {
                tr_GIS.a("DBCommandBuilder.InitSessionCommand", TINFO, 4, FILENAME, 9);
                tr_GIS.a(10, mInitSessionCommand != null ? 1 : 0);
                return mInitSessionCommand;
            }
        }

        /// <summary>
        /// Hands back the cached session-start command through ScriptCommand, not a new one.
        /// </summary>
        DB2Command ICommandProvider.InsertCommand()
        {
            return ScriptCommand;
        }

        /// <summary>
        /// Returns the cached PSMD_PUT_COMMAND command, or null if Build has not run.
        /// </summary>
        public DB2Command ConnectionCommand
        {
            get
            {
                tr_GSC.a("DBCommandBuilder.SendCommand", TINFO, 4, FILENAME, 11);
                tr_GSC.a(12, mSendCommandCommand != null ? 1 : 0);
                return mSendCommandCommand;
            }
        }

        /// <summary>
        /// Hands back the cached put-command object through ConnectionCommand.
        /// </summary>
        DB2Command ICommandProvider.UpdateCommand()
        {
            return ConnectionCommand;
        }

        /// <summary>
        /// Returns the cached PSMD_SET_SESSION command, or null if Build has not run.
        /// </summary>
        public DB2Command SetSessionCommand
        {
            get
            {
                tr_GCS.a("DBCommandBuilder.SetSessionCommand", TINFO, 4, FILENAME, 13);
                tr_GCS.a(14, mSetSessionCommand != null ? 1 : 0);
                return mSetSessionCommand;
            }
        }

        /// <summary>
        /// Hands back the cached set-session object through SetSessionCommand.
        /// </summary>
        DB2Command ICommandProvider.DeleteCommand()
        {
            return SetSessionCommand;
        }

        /// <summary>
        /// Returns the cached PSMD_CLEAR_SESSION command, or null if Build has not run.
        /// </summary>
        public DB2Command ExecuteCommand
        {
            get
            {
                tr_GTS.a("DBCommandBuilder.CleanupCommand", TINFO, 4, FILENAME, 15);
                tr_GTS.a(16, mCleanupCommand != null ? 1 : 0);
                return mCleanupCommand;
            }
        }

        /// <summary>
        /// Hands back the cached clear-session object through ExecuteCommand.
        /// </summary>
        DB2Command ICommandProvider.SelectCommand()
        {
            return ExecuteCommand;
        }

        /// <summary>
        /// Returns the cached PSMD_TERM_SESSION command, or null if Build has not run.
        /// </summary>
        public DB2Command SelectCommand
        {
            get
            {
                tr_GKS.a("DBCommandBuilder.KillSessionCommand", TINFO, 4, FILENAME, 17);
                tr_GKS.a(18, mKillSessionCommand != null ? 1 : 0);
                return mKillSessionCommand;
            }
        }

        /// <summary>
        /// Hands back the cached terminate object through SelectCommand.
        /// </summary>
        DB2Command ICommandProvider.CreateCommand()
        {
            return SelectCommand;
        }

        /// <returns>a command to initiate a session with TOOLS</returns>
        public DB2Command DeleteCommand()
        {
            // Creates a new PSMD_INIT_SESSION command on every call. Only Build stores the result
            // in a field, and only Open gives it a connection.
            tr_buildInitSession.a("DBCommandBuilder.buildInitSession()", TINFO, 4, FILENAME, 19);

            DB2Command initSessionCommand = new DB2Command();

            // initialize the statement
            initSessionCommand.CommandText = InitSessionProcedure;
            // With StoredProcedure, CommandText is taken as a procedure name rather than SQL text.
            // Each DB2Parameter below gives, in order: name, type, size, direction, nullable true,
            // precision and scale 0, source column, row version Current and a null value.
            // SESSIONID goes in as an 8-byte Double and is set by the caller before executing.
            // RESULT comes back as a 4-byte Integer.
            initSessionCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // add Parameters

            // IN parameters
            // SESSIONID
            initSessionCommand.Parameters.Add(
                new DB2Parameter("SESSIONID", DB2Type.Double, (int)8, System.Data.ParameterDirection.Input, true, 0, 0, "SESSIONID", DataRowVersion.Current, null));

            // RESULT
            initSessionCommand.Parameters.Add(
                new DB2Parameter("RESULT", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Output, true, 0, 0, "RESULT", DataRowVersion.Current, null));

            // The flag here is always 1, because the command was just created with new.
            tr_buildInitSession.a(20, initSessionCommand != null ? 1 : 0);
            return initSessionCommand;
        }

        DB2Command ICommandProvider.DropCommand()
        {
            // Unlike the cached accessors, this returns a fresh session-start command with no
            // connection. The caller must set Connection before executing it.
            return DeleteCommand();
        }

        public DB2Command TransactionCommand()
        {

            // Has the same two parameters as the session-start call, but with null source columns.
            // The source column only matters when a data adapter maps the parameters to table
            // columns.
            tr_buildSetSession.a("DBCommandBuilder.buildSetSession()", TINFO, 4, FILENAME, 21);

            DB2Command setSessionCommand = new DB2Command();

            // initialize the statement
            setSessionCommand.CommandText = SetSessionProcedure;
            setSessionCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // add Parameters

            // IN parameters

            // SESSIONID
            setSessionCommand.Parameters.Add(
                new DB2Parameter("SESSIONID", DB2Type.Double, (int)8, System.Data.ParameterDirection.Input, true, 0, 0, null, DataRowVersion.Current, null));

            // RESULT
            setSessionCommand.Parameters.Add(
                new DB2Parameter("RESULT", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Output, true, 0, 0, null, DataRowVersion.Current, null));
            tr_buildSetSession.a(22, setSessionCommand != null ? 1 : 0);
            return setSessionCommand;
        }

        DB2Command ICommandProvider.ExecuteCommand()
        {
            // Returns a fresh, unbound set-session command on each call, separate from the one
            // cached by Build.
            return TransactionCommand();
        }

        public DB2Command buildSendCommand()
        {

            // The payload travels in two inputs: XMLDATA as LongVarChar and BINDATA as
            // LongVarBinary, each declared with size 32767. By position, SESSIONID is 0, XMLDATA
            // 1, BINDATA 2 and RESULT 3.
            tr_buildSendCommand.a("DBCommandBuilder.buildSendCommand()", TINFO, 4, FILENAME, 23);

            DB2Command sendCommandCommand = new DB2Command();

            // initialize the statement
            sendCommandCommand.CommandText = SendCommandProcedure;
            sendCommandCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // add Parameters

            // IN parameters
            // SESSIONID
            sendCommandCommand.Parameters.Add(
                new DB2Parameter("SESSIONID", DB2Type.Double, (int)8, System.Data.ParameterDirection.Input, true, 0, 0, "SESSIONID", DataRowVersion.Current, null));

            // XMLDATA
            sendCommandCommand.Parameters.Add(
                new DB2Parameter("XMLDATA", DB2Type.LongVarChar, 32767, System.Data.ParameterDirection.Input, true, 0, 0, "XMLDATA", DataRowVersion.Current, null));

            // BINDATA
            sendCommandCommand.Parameters.Add(
                new DB2Parameter("BINDATA", DB2Type.LongVarBinary, 32767, System.Data.ParameterDirection.Input, true, 0, 0, "BINDATA", DataRowVersion.Current, null));

            // RESULT
            sendCommandCommand.Parameters.Add(
                new DB2Parameter("RESULT", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Output, true, 0, 0, "RESULT", DataRowVersion.Current, null));
            tr_buildSendCommand.a(24, sendCommandCommand != null ? 1 : 0);
            return sendCommandCommand;
        }

        DB2Command ICommandProvider.ProcedureCommand()
        {
            // Returns a fresh, unbound put-command object, separate from the one cached by Build.
            return buildSendCommand();
        }

        public DB2Command CreateCommand()
        {

            // Inputs and outputs are interleaved. SESSIONID goes in at index 0, XMLDATA and
            // BINDATA come out at 1 and 2, WAITTIME goes in at 3, and MOREDATA and RESULT come out
            // at 4 and 5. Code that reads parameters by index depends on this order. For the two
            // payload outputs, the size of 32767 sets how much data each can return.
            tr_buildGetReport.a("DBCommandBuilder.buildGetReport()", TINFO, 4, FILENAME, 25);

            DB2Command getReportCommand = new DB2Command();

            // initialize the statement
            getReportCommand.CommandText = GetReportProcedure;
            getReportCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // add Parameters

            // IN parameters
            // SESSIONID
            getReportCommand.Parameters.Add(
                new DB2Parameter("SESSIONID", DB2Type.Double, (int)8, System.Data.ParameterDirection.Input, true, 0, 0, null, DataRowVersion.Current, null));

            // OUT parameters
            // XMLDATA
            getReportCommand.Parameters.Add(
                new DB2Parameter("XMLDATA", DB2Type.LongVarChar, 32767, System.Data.ParameterDirection.Output, true, 0, 0, null, DataRowVersion.Current, null));

            // BINDATA
            getReportCommand.Parameters.Add(
                new DB2Parameter("BINDATA", DB2Type.LongVarBinary, 32767, System.Data.ParameterDirection.Output, true, 0, 0, null, DataRowVersion.Current, null));

            // IN parameters
            // WAITTIME
            getReportCommand.Parameters.Add(
                new DB2Parameter("WAITTIME", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Input, true, 0, 0, null, DataRowVersion.Current, null));

            // OUT parameters
            // MOREDATA
            getReportCommand.Parameters.Add(
                new DB2Parameter("MOREDATA", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Output, true, 0, 0, null, DataRowVersion.Current, null));

            // RESULT
            getReportCommand.Parameters.Add(
                new DB2Parameter("RESULT", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Output, true, 0, 0, null, DataRowVersion.Current, null));

            tr_buildGetReport.a(26, getReportCommand != null ? 1 : 0);

            return getReportCommand;
        }

        DB2Command ICommandProvider.ScriptCommand()
        {
            // Returns a fresh, unbound get-report command, separate from the one InsertCommand
            // returns.
            return CreateCommand();
        }

        public DB2Command DropCommand()
        {

            // Builds a PSMD_CLEAR_SESSION call with the same SESSIONID input and RESULT output as
            // the session-start call.
            tr_buildCleanupSession.a("DBCommandBuilder.buildCleanupSession()", TINFO, 4, FILENAME, 27);

            DB2Command cleanupCommand = new DB2Command();

            // initialize the statement
            cleanupCommand.CommandText = CleanupSessionProcedure;
            cleanupCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // add Parameters

            // IN parameters
            // SESSIONID
            cleanupCommand.Parameters.Add(
                new DB2Parameter("SESSIONID", DB2Type.Double, (int)8, System.Data.ParameterDirection.Input, true, 0, 0, "SESSIONID", DataRowVersion.Current, null));

            // RESULT
            cleanupCommand.Parameters.Add(
                new DB2Parameter("RESULT", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Output, true, 0, 0, "RESULT", DataRowVersion.Current, null));

            tr_buildCleanupSession.a(28, cleanupCommand != null ? 1 : 0);

            return cleanupCommand;
        }

        DB2Command ICommandProvider.ConnectionCommand()
        {
            // Returns a fresh, unbound clear-session command, separate from the one ExecuteCommand
            // returns.
            return DropCommand();
        }

        public DB2Command ProcedureCommand()
        {

            // Builds a PSMD_TERM_SESSION call with the same SESSIONID input and RESULT output as
            // the other session calls.
            tr_buildKillSession.a("DBCommandBuilder.buildKillSession()", TINFO, 4, FILENAME, 29);

            DB2Command killSessionCommand = new DB2Command();
            // initialize the statement
            killSessionCommand.CommandText = KillSessionProcedure;
            killSessionCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // add Parameters

            // IN parameters
            // SESSIONID
            killSessionCommand.Parameters.Add(
                new DB2Parameter("SESSIONID", DB2Type.Double, (int)8, System.Data.ParameterDirection.Input, true, 0, 0, "SESSIONID", DataRowVersion.Current, null));

            // RESULT
            killSessionCommand.Parameters.Add(
                new DB2Parameter("RESULT", DB2Type.Integer, (int)4, System.Data.ParameterDirection.Output, true, 0, 0, "RESULT", DataRowVersion.Current, null));

            tr_buildKillSession.a(30, killSessionCommand != null ? 1 : 0);

            return killSessionCommand;
        }

        DB2Command ICommandProvider.TransactionCommand()
        {
            // Returns a fresh, unbound terminate command, separate from the one SelectCommand
            // returns.
            return ProcedureCommand();
        }
    }
}
