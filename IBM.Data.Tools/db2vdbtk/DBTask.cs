/*
 * Enums that name the server kind a task runs against, the operation a task performs, and how the
 * task finished.
 */
using IBM.Data.Tools.db2vdbtk;

namespace IBM.Data.Tools.db2vdbtk
{
    public enum TaskServerType
    {
        SERVER_DATAACCESS
    }

    public enum TaskType
    {
        EXECUTE_ROUTINE,
        EXECUTE_SCRIPT,
        EXECUTE_TABLE,
        GET_ROUTINESOURCE,
        GET_DDL,
        GET_INSTANCES,
        GET_SERVEROBJECTDETAILS,
        GET_SERVEROBJECTS,
        REFRESH_SERVEROBJECT,
        BATCH_EXEC,
        GET_SERVEROBJECTSDETAILS,
        INSTALL_ASSEMBLY,
        CREATE_DB,
        DROP_DB,
        UPDATE_TABLE,
        DEPLOY_WS,
        REMOVE_WS,
        REPLACE_WS,
        UPDATE_PWD_WS,
        EXEC_CMD,
        DELETE_OBJECT
    }


    /// <summary>
    /// NONE is the zero value, so a completion code that was never set reads as NONE, not as
    /// SUCCESS or FAIL.
    /// </summary>
    public enum TaskCompletionCode
    {
        NONE,
        SUCCESS,
        FAIL
    }
}
