/*
 * Builds the six DB2 stored-procedure commands the debugger uses to run a session: init, set,
 * send, get report, cleanup and terminate. build() creates every command from the procedure-name
 * fields, and build(DB2Connection) does the same and then binds each command to one connection.
 * Until build runs, the command properties return null. The factory below reads the platform and
 * version from the debugging settings and returns either this builder or the z/OS one.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.db2vdbtk
{
    /// <summary>
    /// Implements methods to build SQL commands for the debugger's SYSPROC.PSMD_* procedures of
    /// DB2 for Linux, Unix and Windows (V8 and V9). Unlike z/OS, every session procedure exists,
    /// and the commands carry no daemon host and port.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class DBCommandBuilder : IDBCommandBuilder
    {
        private static CTrace BuildTrace = new CTrace();
        private const string fileName = "DBCommandBuilder.cs";

        /// <summary>
        /// The procedure names are read only when the build methods run, so changing one of these
        /// fields after build leaves the commands already built unchanged.
        /// </summary>
        protected string mGetReportCall = "SYSPROC.PSMD_GET_REPORT";
        protected string mSendCommandCall = "SYSPROC.PSMD_PUT_COMMAND";
        protected string mInitSessionCall = "SYSPROC.PSMD_INIT_SESSION";
        protected string mSetSessionCall = "SYSPROC.PSMD_SET_SESSION";
        protected string mCleanupSessionCall = "SYSPROC.PSMD_CLEAR_SESSION";
        protected string mKillSessionCall = "SYSPROC.PSMD_TERM_SESSION";

        /// <summary>
        /// These fields stay null until build is called, so every command property returns null
        /// before that.
        /// </summary>
        private DB2Command mGetReportCommand;
        private DB2Command mSendCommand;
        private DB2Command mInitSessionCommand;
        private DB2Command mSetSessionCommand;
        private DB2Command mCleanupCommand;
        private DB2Command mKillSessionCommand;

        /// <summary>
        /// The settings argument is ignored; this builder keeps no platform or version state.
        /// </summary>
        public DBCommandBuilder(DebuggingSettings settings)
        {
        }

        public void build()
        {
            // Each call creates six new command objects, so references taken from an earlier build
            // keep their old parameters and connection.
            BuildTrace.enter("DBCommandBuilder.build()", CTrace.traceComponents.Debugger, 4, fileName, 1);
            mInitSessionCommand = buildInitSession();
            mSetSessionCommand = buildSetSession();
            mSendCommand = buildSendCommand();
            mGetReportCommand = buildGetReport();
            mCleanupCommand = buildCleanupSession();
            mKillSessionCommand = buildKillSession();
            BuildTrace.exit(2, 0);
        }

        public void build(DB2Connection connection)
        {
            // build has to run first so that every command exists before its Connection is set;
            // assigning to a field that is still null would throw.
            build();
            mGetReportCommand.Connection = connection;
            mSendCommand.Connection = connection;
            mInitSessionCommand.Connection = connection;
            mSetSessionCommand.Connection = connection;
            mCleanupCommand.Connection = connection;
            mKillSessionCommand.Connection = connection;
        }

        public DB2Command GetReportCommand { get { return mGetReportCommand; } }
        public DB2Command InitSessionCommand { get { return mInitSessionCommand; } }
        public DB2Command SendCommand { get { return mSendCommand; } }
        public DB2Command SetSessionCommand { get { return mSetSessionCommand; } }
        public DB2Command CleanupCommand { get { return mCleanupCommand; } }
        public DB2Command KillSessionCommand { get { return mKillSessionCommand; } }

        /// <summary>
        /// A stored-procedure command on the given procedure whose first parameter is the
        /// SESSIONID.
        /// </summary>
        private static DB2Command sessionCommand(string procedure)
        {
            DB2Command retCmd = new DB2Command();
            retCmd.CommandText = procedure;
            retCmd.CommandType = CommandType.StoredProcedure;
            // SESSIONID is a nullable Double input of size 8, and the trailing null leaves its
            // value unset for the caller to fill in before execution.
            retCmd.Parameters.Add(new DB2Parameter("SESSIONID", DB2Type.Double, 8, ParameterDirection.Input, true, (byte)0, (byte)0, "SESSIONID", DataRowVersion.Current, null));
            return retCmd;
        }

        /// <summary>
        /// RESULT is appended last as an Integer output, so every built command has SESSIONID first
        /// and RESULT last, with any procedure-specific parameters in between.
        /// </summary>
        private static DB2Command addResult(DB2Command retCmd)
        {
            retCmd.Parameters.Add(new DB2Parameter("RESULT", DB2Type.Integer, 4, ParameterDirection.Output, true, (byte)0, (byte)0, "RESULT", DataRowVersion.Current, null));
            return retCmd;
        }

        public DB2Command buildInitSession()
        {
            return addResult(sessionCommand(mInitSessionCall));
        }

        public DB2Command buildSetSession()
        {
            return addResult(sessionCommand(mSetSessionCall));
        }

        public DB2Command buildSendCommand()
        {
            // The send command's parameter order is SESSIONID, XMLDATA, BINDATA, RESULT; XMLDATA
            // and BINDATA are inputs sized 32767 each.
            DB2Command retCmd = sessionCommand(mSendCommandCall);
            retCmd.Parameters.Add(new DB2Parameter("XMLDATA", DB2Type.LongVarChar, 32767, ParameterDirection.Input, true, (byte)0, (byte)0, "XMLDATA", DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("BINDATA", DB2Type.LongVarBinary, 32767, ParameterDirection.Input, true, (byte)0, (byte)0, "BINDATA", DataRowVersion.Current, null));
            return addResult(retCmd);
        }

        public DB2Command buildGetReport()
        {
            // The report command has six parameters in this order: SESSIONID, XMLDATA and BINDATA
            // as outputs, WAITTIME as the only input after SESSIONID, MOREDATA as an output, and
            // then RESULT.
            DB2Command retCmd = sessionCommand(mGetReportCall);
            retCmd.Parameters.Add(new DB2Parameter("XMLDATA", DB2Type.LongVarChar, 32767, ParameterDirection.Output, true, (byte)0, (byte)0, "XMLDATA", DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("BINDATA", DB2Type.LongVarBinary, 32767, ParameterDirection.Output, true, (byte)0, (byte)0, "BINDATA", DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("WAITTIME", DB2Type.Integer, 4, ParameterDirection.Input, true, (byte)0, (byte)0, "WAITTIME", DataRowVersion.Current, null));
            retCmd.Parameters.Add(new DB2Parameter("MOREDATA", DB2Type.Integer, 4, ParameterDirection.Output, true, (byte)0, (byte)0, "MOREDATA", DataRowVersion.Current, null));
            return addResult(retCmd);
        }

        public DB2Command buildCleanupSession()
        {
            return addResult(sessionCommand(mCleanupSessionCall));
        }

        public DB2Command buildKillSession()
        {
            return addResult(sessionCommand(mKillSessionCall));
        }
    }

    /// <summary>
    /// Chooses the command builder for a debug run from the platform and version of the settings'
    /// connection: PSMD procedures on Linux, Unix and Windows, DB2DEBUG procedures on z/OS, both at
    /// V8 or V9. Any other platform or version raises DebuggingNotSupportedException.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class DBCommandBuilderFactory
    {
        public static IDBCommandBuilder createDBCommandBuilder(DebuggingSettings debuggingSettings)
        {
            // A null settings object raises ArgumentException, with the parameter name as its
            // message.
            if (debuggingSettings == null)
                throw new ArgumentException("debuggingSettings");

            DbPlatformName platformName;
            DbPlatformVersion platformVersion;
            debuggingSettings.getPlatformNameAndVersion(out platformName, out platformVersion);
            // The version is checked before the platform, so a supported platform at any version
            // other than 8 or 9 still throws DebuggingNotSupportedException.
            if (platformVersion != DbPlatformVersion.DB_VERSION_8 && platformVersion != DbPlatformVersion.DB_VERSION_9)
                throw new IBM.Data.Tools.Tasks.DebuggingNotSupportedException();

            switch (platformName)
            {
                case DbPlatformName.UW:
                case DbPlatformName.LUW:
                case DbPlatformName.AIX:
                case DbPlatformName.LINUX:
                case DbPlatformName.SOLARIS:
                    return new DBCommandBuilder(debuggingSettings);
                // OS390 gets the z/OS builder at both V8 and V9. AS400 and every other unlisted
                // platform reach the default case and throw.
                case DbPlatformName.OS390:
                    return new ZOS8CommandBuilder(debuggingSettings);
                default:
                    throw new IBM.Data.Tools.Tasks.DebuggingNotSupportedException();
            }
        }
    }
}
