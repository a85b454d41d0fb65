namespace IBM.Data.Tools.Task.Common
{
  /// <summary>
  /// Enumeration
  /// </summary>
  public enum TaskCompletionCode
  {
    /// <summary>
    /// NONE is 0, so a code that is never assigned reads as NONE, not SUCCESS or FAIL.
    /// </summary>
    NONE,

    SUCCESS,

    FAIL,

    // The names the database tasks report with.
    TASKCOMPLETIONCODES_SUCCESS = SUCCESS,
    TASKCOMPLETIONCODES_FAILED = FAIL
  }
}
