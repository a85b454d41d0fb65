/*
 * Prepares the DB2Command objects that a debugging client uses to call the DB2DEBUG stored
 * procedures on a z/OS V8 server. The constructor copies the debugger daemon host and port from
 * the settings. build() then creates each command through its own buildX method and stores it in a
 * private field, and build(DB2Connection) does the same and then attaches the connection. The
 * read-only properties only hand back those fields, so they return null until a build method has
 * run. Every method and getter wraps its work in enter and exit calls on its own static CTrace
 * object, tagged with a FileMarks number.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.db2vdbtk
{
    /// <summary>
    /// Implements methods to build SQL commands for z/OS V8 DB2.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class ZOS8CommandBuilder : IDBCommandBuilder
    {
        /// <summary>
        /// Marker numbers passed to the trace calls. Each traced member has an odd Enter value and
        /// the next even Exit value, so every value names one entry or exit point and must stay
        /// unique within this set.
        /// </summary>
        private struct FileMarks
        {
            public const int BuildEnter = 1;	// ZOS8CommandBuilder::Build());
            public const int BuildExit = 2;
            public const int Build0Enter = 3;  // ZOS8CommandBuilder::build(DB2Connection)
            public const int Build0Exit = 4;
            public const int GetGetReportCommandEnter = 5; //ZOS8CommandBuilder::GetGetReportCommand
            public const int GetGetReportCommandExit = 6;
            public const int GetBuilderIdEnter = 7; //ZOS8CommandBuilder::GetBuilderId());
            public const int GetBuilderIdExit = 8;
            public const int GetInitSessionCommandEnter = 9; //ZOS8CommandBuilder::GetInitSessionCommand
            public const int GetInitSessionCommandExit = 10;
            public const int GetSendCommandEnter = 11; //ZOS8CommandBuilder::GetSendCommand
            public const int GetSendCommandExit = 12;
            public const int GetSetSessionCommandEnter = 13; //ZOS8CommandBuilder::GetSetSessionCommand
            public const int GetSetSessionCommandExit = 14;
            public const int GetCleanupCommandEnter = 15; //ZOS8CommandBuilder::GetCleanupCommand
            public const int GetCleanupCommandExit = 16;
            public const int GetKillSessionCommandEnter = 17; //ZOS8CommandBuilder::GetKillSessionCommand
            public const int GetKillSessionCommandExit = 18;
            public const int BuildInitSessionEnter = 19; //ZOS8CommandBuilder::buildInitSession()
            public const int BuildInitSessionExit = 20;
            public const int BuildSetSessionEnter = 21; //ZOS8CommandBuilder::buildSetSession()
            public const int BuildSetSessionExit = 22;
            public const int BuildSendCommandEnter = 23; //ZOS8CommandBuilder::buildSendCommand()
            public const int BuildSendCommandExit = 24;
            public const int BuildGetReportEnter = 25; //ZOS8CommandBuilder::buildGetReport()
            public const int BuildGetReportExit = 26;
            public const int BuildCleanupSessionEnter = 27; //ZOS8CommandBuilder::buildCleanupSession()
            public const int BuildCleanupSessionExit = 28;
            public const int BuildKillSessionEnter = 29; //ZOS8CommandBuilder::buildKillSession()
            public const int BuildKillSessionExit = 30;
        };

        /// <summary>
        /// There is one trace object per traced member. They are static, so every instance of the
        /// builder shares them.
        /// </summary>
        private static CTrace BuildTrace = new CTrace();
        private static CTrace Build0Trace = new CTrace();

        private static CTrace GetGetReportCommandTrace = new CTrace();
        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

        private static CTrace GetBuilderIdTrace = new CTrace();

        private static CTrace GetInitSessionCommandTrace = new CTrace();

        private static CTrace GetSendCommandTrace = new CTrace();

        private static CTrace GetSetSessionCommandTrace = new CTrace();

        private static CTrace GetCleanupCommandTrace = new CTrace();

        private static CTrace GetKillSessionCommandTrace = new CTrace();

        /// <summary>
        /// File name passed to every trace call in this class.
        /// </summary>
        private const string fileName = "DBCommandBuilder.cs";

        private static CTrace BuildInitSessionTrace = new CTrace();
        private static CTrace BuildSetSessionTrace = new CTrace();
        private static CTrace BuildSendCommandTrace = new CTrace();
        private static CTrace BuildGetReportTrace = new CTrace();
        private static CTrace BuildCleanupSessionTrace = new CTrace();
        private static CTrace BuildKillSessionTrace = new CTrace();

        /// <summary>
        /// Stored procedure names used as CommandText. They are protected and read only when a
        /// build method runs, so a derived class can change them in its constructor before build is
        /// called. mSetSessionCall and mCleanupSessionCall are never assigned here and stay null.
        /// </summary>
        protected string mGetReportCall = "DB2DEBUG.GET_REPORT";
        protected string mSendCommandCall = "DB2DEBUG.PUT_COMMAND";
        protected string mInitSessionCall = "DB2DEBUG.CREATE_SESSION";
        protected string mSetSessionCall;
        protected string mCleanupSessionCall;
        protected string mKillSessionCall = "DB2DEBUG.DESTROY_SESSION";

        /// <summary>
        /// Commands created by build(). Each stays null until then. The set session and cleanup
        /// fields stay null even afterwards, because their builders return null.
        /// </summary>
        private DB2Command mGetReportCommand;
        private DB2Command mSendCommand;
        private DB2Command mInitSessionCommand;
        private DB2Command mSetSessionCommand;
        private DB2Command mCleanupCommand;
        private DB2Command mKillSessionCommand;

        /// <summary>
        /// Debugger daemon address, copied once from the settings. Each build puts the current
        /// values into the HOST and PORT parameters, so later changes to the settings are not seen.
        /// </summary>
        private String mDaemonHost;
        private ushort mDaemonPort;

        /// <summary>
        /// Builds SQL debugger commands and parameters for the given settings.
        /// </summary>
        /// <param name="settings">debugger settings</param>
        public ZOS8CommandBuilder(DebuggingSettings settings)
        {
            mDaemonHost = settings.getDebuggerDaemonHost();
            mDaemonPort = settings.getDebuggerDaemonPort();
        }

        /// <summary>
        /// Builds SQL debugger commands for V8.
        /// </summary>
        public void build()
        {
            // Builds all six commands in a fixed order and overwrites the fields from any earlier
            // call. Command objects handed out before this call are separate objects and are not
            // updated.
            BuildTrace.enter("DBCommandBuilder.build()", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.BuildEnter);
            mInitSessionCommand = buildInitSession();
            mSetSessionCommand = buildSetSession();
            mSendCommand = buildSendCommand();
            mGetReportCommand = buildGetReport();
            mCleanupCommand = buildCleanupSession();
            mKillSessionCommand = buildKillSession();
            BuildTrace.exit(FileMarks.BuildExit, 0);
        }

        /// <summary>
        /// Builds SQL debugger commands for V8 for the given database connection.
        /// </summary>
        /// <param name="connection">database connection</param>
        public void build(DB2Connection connection)
        {
            Build0Trace.enter("DBCommandBuilder.build(String, DB2Connection)", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.Build0Enter);
            // The connection is attached only after build(), because build() replaces every
            // command object.
            build();
            // Only the four non-null commands get the connection. mSetSessionCommand and
            // mCleanupCommand are null after build(), and setting Connection on them would throw a
            // NullReferenceException.
            mGetReportCommand.Connection = connection;
            mSendCommand.Connection = connection;
            mInitSessionCommand.Connection = connection;
            mKillSessionCommand.Connection = connection;
            Build0Trace.exit(FileMarks.Build0Exit, 0);
        }

        /// <summary>
        /// Returns the get report debugger command for V8.
        /// </summary>
        public DB2Command GetReportCommand
        {
            get
            {
                // The enter and exit calls have nothing between them, so they only record that the
                // getter was called and whether the command exists.
                GetGetReportCommandTrace.enter("DBCommandBuilder.GetReportCommand", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.GetGetReportCommandEnter);
                // The exit value is 1 when a command exists and 0 while it is still null; for
                // example, it is 0 before build has run.
                GetGetReportCommandTrace.exit(FileMarks.GetGetReportCommandExit, (mGetReportCommand == null ? 0 : 1));
                return mGetReportCommand;
            }
        }

        /// <summary>
        /// Returns the initialize session debugger command for V8.
        /// </summary>
        public DB2Command InitSessionCommand
        {
            get
            {
                GetInitSessionCommandTrace.enter("DBCommandBuilder.InitSessionCommand", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.GetInitSessionCommandEnter);
                GetInitSessionCommandTrace.exit(FileMarks.GetInitSessionCommandExit, (mInitSessionCommand == null ? 0 : 1));
                return mInitSessionCommand;
            }
        }

        /// <summary>
        /// Returns the send command debugger command for V8.
        /// </summary>
        public DB2Command SendCommand
        {
            get
            {
                GetSendCommandTrace.enter("DBCommandBuilder.SendCommand", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.GetSendCommandEnter);
                GetSendCommandTrace.exit(FileMarks.GetSendCommandExit, (mSendCommand == null ? 0 : 1));
                return mSendCommand;
            }
        }

        /// <summary>
        /// Returns the set session debugger command for V8.
        /// </summary>
        public DB2Command SetSessionCommand
        {
            get
            {
                GetSetSessionCommandTrace.enter("DBCommandBuilder.SetSessionCommand", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.GetSetSessionCommandEnter);
                GetSetSessionCommandTrace.exit(FileMarks.GetSetSessionCommandExit, (mSetSessionCommand == null ? 0 : 1));
                return mSetSessionCommand;
            }
        }

        /// <summary>
        /// Returns the cleanup session debugger command for V8.
        /// </summary>
        public DB2Command CleanupCommand
        {
            get
            {
                GetCleanupCommandTrace.enter("DBCommandBuilder.CleanupCommand", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.GetCleanupCommandEnter);
                GetCleanupCommandTrace.exit(FileMarks.GetCleanupCommandExit, (mCleanupCommand == null ? 0 : 1));
                return mCleanupCommand;
            }
        }

        /// <summary>
        /// Returns the kill session debugger command for V8.
        /// </summary>
        public DB2Command KillSessionCommand
        {
            get
            {
                GetKillSessionCommandTrace.enter("DBCommandBuilder.KillSessionCommand", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.GetKillSessionCommandEnter);
                GetKillSessionCommandTrace.exit(FileMarks.GetKillSessionCommandExit, (mKillSessionCommand == null ? 0 : 1));
                return mKillSessionCommand;
            }
        }

        /// <summary>
        /// Builds the initialize session debugger command for V8.
        /// </summary>
        public DB2Command buildInitSession()
        {
            BuildInitSessionTrace.enter("DBCommandBuilder.buildInitSession()", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.BuildInitSessionEnter);
            // Builds a call to mInitSessionCall with four parameters. SESSIONID is a nullable
            // Integer input left null, HOST and PORT come from the daemon fields, and RESULT is an
            // Integer output read after execution.
            DB2Command retCmd = new DB2Command();
            retCmd = new DB2Command();
            // With CommandType.StoredProcedure, CommandText is the bare procedure name and the
            // provider forms the call from it and the parameter collection.
            retCmd.CommandText = mInitSessionCall;
            retCmd.CommandType = System.Data.CommandType.StoredProcedure;
            // The DB2Parameter arguments are, in order: name, type, size, direction, nullability,
            // precision, scale, source column, row version and value. Precision and scale are 0
            // for these integer and string types.
            retCmd.Parameters.Add(new DB2Parameter("SESSIONID", DB2Type.Integer, 4, System.Data.ParameterDirection.Input, true, (byte)0, (byte)0, "SESSIONID", System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("HOST", DB2Type.VarChar, 128, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "HOST", System.Data.DataRowVersion.Current, mDaemonHost));
            // mDaemonPort is a ushort, so every value from 0 to 65535 fits the Integer parameter.
            retCmd.Parameters.Add(new DB2Parameter("PORT", DB2Type.Integer, 4, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "PORT", System.Data.DataRowVersion.Current, mDaemonPort));
            retCmd.Parameters.Add(new DB2Parameter("RESULT", DB2Type.Integer, 4, System.Data.ParameterDirection.Output, true, (byte)0, (byte)0, "RESULT", System.Data.DataRowVersion.Current, null));
            // retCmd cannot be null here, so this exit value is always 1.
            BuildInitSessionTrace.exit(FileMarks.BuildInitSessionExit, (retCmd == null ? 0 : 1));
            return retCmd;
        }

        /// <summary>
        /// Builds the set session debugger command for V8.
        /// </summary>
        public DB2Command buildSetSession()
        {
            BuildSetSessionTrace.enter("DBCommandBuilder.buildSetSession()", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.BuildSetSessionEnter);
            // Returns null, so build() stores null in mSetSessionCommand and SetSessionCommand
            // returns null. The exit value 0 records that.
            BuildSetSessionTrace.exit(FileMarks.BuildSetSessionExit, 0);
            return null;
        }

        /// <summary>
        /// Builds the send command debugger command for V8.
        /// </summary>
        public DB2Command buildSendCommand()
        {
            BuildSendCommandTrace.enter("DBCommandBuilder.buildSendCommand()", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.BuildSendCommandEnter);
            // Uses the same HOST, PORT and RESULT layout as the init session call, but SESSIONID
            // is an 8-byte Double. Two nullable inputs carry the payload: XMLDATA as LongVarChar
            // and BINDATA as LongVarBinary, each declared with size 32767.
            DB2Command retCmd = new DB2Command();
            retCmd.CommandText = mSendCommandCall;
            retCmd.CommandType = System.Data.CommandType.StoredProcedure;
            retCmd.Parameters.Add(new DB2Parameter("SESSIONID", DB2Type.Double, 8, System.Data.ParameterDirection.Input, true, (byte)0, (byte)0, "SESSIONID", System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("HOST", DB2Type.VarChar, 128, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "HOST", System.Data.DataRowVersion.Current, mDaemonHost));
            retCmd.Parameters.Add(new DB2Parameter("PORT", DB2Type.Integer, 4, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "PORT", System.Data.DataRowVersion.Current, mDaemonPort));
            retCmd.Parameters.Add(new DB2Parameter("XMLDATA", DB2Type.LongVarChar, 32767, System.Data.ParameterDirection.Input, true, (byte)0, (byte)0, "XMLDATA", System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("BINDATA", DB2Type.LongVarBinary, 32767, System.Data.ParameterDirection.Input, true, (byte)0, (byte)0, "BINDATA", System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("RESULT", DB2Type.Integer, 4, System.Data.ParameterDirection.Output, true, (byte)0, (byte)0, "RESULT", System.Data.DataRowVersion.Current, null));
            BuildSendCommandTrace.exit(FileMarks.BuildSendCommandExit, (retCmd == null ? 0 : 1));
            return retCmd;
        }

        /// <summary>
        /// Builds the get report debugger command for V8.
        /// </summary>
        public DB2Command buildGetReport()
        {
            BuildGetReportTrace.enter("DBCommandBuilder.buildGetReport()", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.BuildGetReportEnter);
            // Moves data in the opposite direction from the send command. XMLDATA and BINDATA are
            // outputs, WAITTIME is a nullable Integer input, and MOREDATA and RESULT are Integer
            // outputs. Apart from HOST and PORT, these parameters have no source column set.
            DB2Command retCmd = new DB2Command();
            retCmd.CommandText = mGetReportCall;
            retCmd.CommandType = System.Data.CommandType.StoredProcedure;
            retCmd.Parameters.Add(new DB2Parameter("SESSIONID", DB2Type.Double, 8, System.Data.ParameterDirection.Input, true, (byte)0, (byte)0, null, System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("HOST", DB2Type.VarChar, 128, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "HOST", System.Data.DataRowVersion.Current, mDaemonHost));
            retCmd.Parameters.Add(new DB2Parameter("PORT", DB2Type.Integer, 4, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "PORT", System.Data.DataRowVersion.Current, mDaemonPort));
            retCmd.Parameters.Add(new DB2Parameter("XMLDATA", DB2Type.LongVarChar, 32767, System.Data.ParameterDirection.Output, true, (byte)0, (byte)0, null, System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("BINDATA", DB2Type.LongVarBinary, 32767, System.Data.ParameterDirection.Output, true, (byte)0, (byte)0, null, System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("WAITTIME", DB2Type.Integer, 4, System.Data.ParameterDirection.Input, true, (byte)0, (byte)0, null, System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("MOREDATA", DB2Type.Integer, 4, System.Data.ParameterDirection.Output, true, (byte)0, (byte)0, null, System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("RESULT", DB2Type.Integer, 4, System.Data.ParameterDirection.Output, true, (byte)0, (byte)0, null, System.Data.DataRowVersion.Current, null));
            BuildGetReportTrace.exit(FileMarks.BuildGetReportExit, (retCmd == null ? 0 : 1));
            return retCmd;
        }

        /// <summary>
        /// Builds the cleanup session debugger command for V8.
        /// </summary>
        public DB2Command buildCleanupSession()
        {
            BuildCleanupSessionTrace.enter("DBCommandBuilder.buildCleanupSession()", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.BuildCleanupSessionEnter);
            // Like buildSetSession, this returns null, so mCleanupCommand and CleanupCommand stay
            // null and build(DB2Connection) gives it no connection.
            BuildCleanupSessionTrace.exit(FileMarks.BuildCleanupSessionExit, 0);
            return null;
        }

        /// <summary>
        /// Builds the kill session debugger command for V8.
        /// </summary>
        public DB2Command buildKillSession()
        {
            BuildKillSessionTrace.enter("DBCommandBuilder.buildKillSession()", CTrace.traceComponents.Debugger, 4, fileName, FileMarks.BuildKillSessionEnter);
            // Uses the same four-parameter layout as the init session command, except that
            // SESSIONID is an 8-byte Double, as in the send and get report commands.
            DB2Command retCmd = new DB2Command();
            retCmd.CommandText = mKillSessionCall;
            retCmd.CommandType = System.Data.CommandType.StoredProcedure;
            retCmd.Parameters.Add(new DB2Parameter("SESSIONID", DB2Type.Double, 8, System.Data.ParameterDirection.Input, true, (byte)0, (byte)0, "SESSIONID", System.Data.DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("HOST", DB2Type.VarChar, 128, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "HOST", System.Data.DataRowVersion.Current, mDaemonHost));
            retCmd.Parameters.Add(new DB2Parameter("PORT", DB2Type.Integer, 4, System.Data.ParameterDirection.Input, false, (byte)0, (byte)0, "PORT", System.Data.DataRowVersion.Current, mDaemonPort));
            retCmd.Parameters.Add(new DB2Parameter("RESULT", DB2Type.Integer, 4, System.Data.ParameterDirection.Output, true, (byte)0, (byte)0, "RESULT", System.Data.DataRowVersion.Current, null));
            BuildKillSessionTrace.exit(FileMarks.BuildKillSessionExit, (retCmd == null ? 0 : 1));
            return retCmd;
        }
    }
}
