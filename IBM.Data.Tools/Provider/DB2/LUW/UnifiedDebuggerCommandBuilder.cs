/*
 * Each override asks the base builder for its command and then replaces only the command text with
 * a routine in the DB2DEBUG schema, so everything else the base set on the command is kept. The
 * lookup and run steps for the session manager return null instead of a command.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    internal class UnifiedDebuggerCommandBuilder : DB2UnifiedDebuggerCommandBuilder
    {
        public UnifiedDebuggerCommandBuilder(VSConnectionDB2 connection) : base(connection)
        {
        }

        public override VSCommand GetEndSessionManagerCommand()
        {
            VSCommand command = base.GetEndSessionManagerCommand();
            // The text is set after the base call, so it replaces whatever name the base assigned
            // rather than being overwritten by it.
            command.DbCommandInst.CommandText = "DB2DEBUG.DBG_EndSessionManager";
            return command;
        }

        public override VSCommand GetInitializeClientCommand()
        {
            VSCommand command = base.GetInitializeClientCommand();
            command.DbCommandInst.CommandText = "DB2DEBUG.DBG_InitializeClient";
            return command;
        }

        /// <summary>
        /// Returns null, so any caller must check for null before executing or reading the result.
        /// </summary>
        public override VSCommand GetLookupSessionManagerCommand() => null;

        public override VSCommand GetPingSessionManagerCommand()
        {
            VSCommand command = base.GetPingSessionManagerCommand();
            command.DbCommandInst.CommandText = "DB2DEBUG.DBG_PingSessionManager";
            return command;
        }

        public override VSCommand GetRecvClientReportsCommand()
        {
            VSCommand command = base.GetRecvClientReportsCommand();
            command.DbCommandInst.CommandText = "DB2DEBUG.DBG_RecvClientReports";
            return command;
        }

        /// <summary>
        /// Also null, so the session manager here can only be pinged or ended through these
        /// commands.
        /// </summary>
        public override VSCommand GetRunSessionManagerCommand() => null;

        public override VSCommand GetSendClientCommandsCommand()
        {
            VSCommand command = base.GetSendClientCommandsCommand();
            command.DbCommandInst.CommandText = "DB2DEBUG.DBG_SendClientCommands";
            return command;
        }

        public override VSCommand GetSendClientRequestsCommand()
        {
            VSCommand command = base.GetSendClientRequestsCommand();
            command.DbCommandInst.CommandText = "DB2DEBUG.DBG_SendClientRequests";
            return command;
        }

        public override VSCommand GetTerminateClientCommand()
        {
            VSCommand command = base.GetTerminateClientCommand();
            command.DbCommandInst.CommandText = "DB2DEBUG.DBG_TerminateClient";
            return command;
        }
    }
}
