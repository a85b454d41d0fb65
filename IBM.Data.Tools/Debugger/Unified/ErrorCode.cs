namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// The reason codes (rc) the session manager returns in a failed reply.
    /// </summary>
    public enum ErrorCode
    {
        RTN_NOT_FOUND = 1,
        RTN_NOT_SUPPORTED,
        CON_NOT_FOUND,
        CON_TIMEOUT,
        CLI_NOT_FOUND,
        CLIENT_ALREADY_EXISTS,
        MGR_COMMUNICATION,
        USER_PRIVILEGE,
        GET_DEBUGINFO,
        INIT_DEBUGBUFF_DSNX9I4R,
        HANDLE_INVALID,
        INIT_DEBUGBUFF_REG_EMPTY,
        PROC_DEBUGINFO,
        REG_INVALID_CONTENT,
        REG_UNABLE_QUERY
    }
}
