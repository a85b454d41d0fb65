namespace IBM.Data.Tools.Task.Common
{
  /// <summary>
  /// Given an enumerated set of tasks
  /// </summary>
  public enum TaskType
  {
    /// <summary>
    /// task to be executed
    /// </summary>
    EXECUTE_ROUTINE,

    /// <summary>
    /// script execution
    /// </summary>
    EXECUTE_SCRIPT,

    /// <summary>
    /// Members take implicit values in declaration order, so new kinds belong at the end to keep
    /// the existing numbers.
    /// </summary>
    EXECUTE_TABLE,

    GET_ROUTINESOURCE,

    CREATE_DB,

    DROP_DB,

    UPDATE_TABLE,

    GET_SERVEROBJECTDETAILS,

    /// <summary>
    /// task to get the server objects
    /// </summary>
    GET_SERVEROBJECTS,

    /// <summary>
    /// This is a separate kind from GET_SERVEROBJECTDETAILS above, with its own number.
    /// </summary>
    GET_SERVEROBJECTSDETAILS,

    DEPLOY_WS,

    REMOVE_WS,

    REPLACE_WS,

    UPDATE_PWD_WS,

    DELETE_OBJECT,

    BATCH_EXEC,

    GET_SOURCE,

    SAVE_TO_FILE,

    DISCOVER_DB,

    DISCOVER_SERVER,

    EXEC_CMD,

    // The names the task server creates its tasks under.
    ExecuteRoutine = EXECUTE_ROUTINE,
    ExecuteScript = EXECUTE_SCRIPT,
    GetProcedureSource = GET_ROUTINESOURCE,
    CreateDb = CREATE_DB,
    DropDb = DROP_DB,
    GetObjectDetails = GET_SERVEROBJECTDETAILS,
    GetObjects = GET_SERVEROBJECTS,
    DeploytWS = DEPLOY_WS,
    RemoveWS = REMOVE_WS,
    ReplaceWS = REPLACE_WS,
    UpdatePasswordWS = UPDATE_PWD_WS,
    BatchExec = BATCH_EXEC,
    SaveToFile = SAVE_TO_FILE,
    DiscoverDataBase = DISCOVER_DB,
    DiscoverServer = DISCOVER_SERVER,
    ExecuteCommand = EXEC_CMD
  }
}
