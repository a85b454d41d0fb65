namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Builds the commands used by a debugger session
    /// </summary>
    public abstract class DebuggerCommandBuilder
    {
        /// <summary>
        /// Each method returns the command for one step of a debugger session; a subclass supplies
        /// the command text for its own server. The session-manager commands are separate from the
        /// per-client ones.
        /// </summary>
        public abstract VSCommand GetInitializeClientCommand();

        public abstract VSCommand GetRecvClientReportsCommand();

        public abstract VSCommand GetSendClientCommandsCommand();

        public abstract VSCommand GetSendClientRequestsCommand();
                
        public abstract VSCommand GetTerminateClientCommand();

        public abstract VSCommand GetEndSessionManagerCommand();

        public abstract VSCommand GetLookupSessionManagerCommand();

        public abstract VSCommand GetPingSessionManagerCommand();

        public abstract VSCommand GetRunSessionManagerCommand();

    }// End of class
}// End of namespace
