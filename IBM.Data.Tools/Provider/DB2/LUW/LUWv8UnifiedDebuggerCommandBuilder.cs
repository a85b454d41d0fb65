/*
 * Builds the DB2 LUW debugger commands. Each override asks the base builder for its command and
 * then replaces only its CommandText with a procedure in the DB2DEBUG schema, so anything else the
 * base sets on that command is kept. The lookup and run session manager commands return null
 * instead of a command, so callers must check for null on those two.
 */
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
   // Overrides the default command builder with LUW-specific procedure calls.
   internal class LUWv8UnifiedDebuggerCommandBuilder : DB2UnifiedDebuggerCommandBuilder
   {
      public LUWv8UnifiedDebuggerCommandBuilder(VSConnectionDB2 connection)
          : base(connection) { }

      public override VSCommand GetEndSessionManagerCommand()
      {
         // The base call must come first, because it creates the command and fills its other
         // settings. Only the text is replaced afterward, and the same pattern holds in each
         // override below.
         VSCommand vsCommand = base.GetEndSessionManagerCommand();
         vsCommand.DbCommandInst.CommandText = "DB2DEBUG.DBG_EndSessionManager";
         return vsCommand;
      }

      public override VSCommand GetInitializeClientCommand()
      {
         VSCommand vsCommand = base.GetInitializeClientCommand();
         vsCommand.DbCommandInst.CommandText = "DB2DEBUG.DBG_InitializeClient";
         return vsCommand;
      }

      // This command is not applicable in Linux/Unix.
      public override VSCommand GetLookupSessionManagerCommand()
      {
         // Returns null, so a caller that uses the result without checking for null fails here.
         return null;
      }

      public override VSCommand GetPingSessionManagerCommand()
      {
         VSCommand vsCommand = base.GetPingSessionManagerCommand();
         vsCommand.DbCommandInst.CommandText = "DB2DEBUG.DBG_PingSessionManager";
         return vsCommand;
      }

      public override VSCommand GetRecvClientReportsCommand()
      {
         VSCommand vsCommand = base.GetRecvClientReportsCommand();
         vsCommand.DbCommandInst.CommandText = "DB2DEBUG.DBG_RecvClientReports";
         return vsCommand;
      }

      // This command is not applicable in Linux/Unix.
      public override VSCommand GetRunSessionManagerCommand()
      {
         // Like the lookup command, this returns null, so no run command is built for this
         // connection.
         return null;
      }

      public override VSCommand GetSendClientCommandsCommand()
      {
         VSCommand vsCommand = base.GetSendClientCommandsCommand();
         vsCommand.DbCommandInst.CommandText = "DB2DEBUG.DBG_SendClientCommands";
         return vsCommand;
      }

      public override VSCommand GetSendClientRequestsCommand()
      {
         VSCommand vsCommand = base.GetSendClientRequestsCommand();
         vsCommand.DbCommandInst.CommandText = "DB2DEBUG.DBG_SendClientRequests";
         return vsCommand;
      }

      public override VSCommand GetTerminateClientCommand()
      {
         VSCommand vsCommand = base.GetTerminateClientCommand();
         vsCommand.DbCommandInst.CommandText = "DB2DEBUG.DBG_TerminateClient";
         return vsCommand;
      }
   }
}
