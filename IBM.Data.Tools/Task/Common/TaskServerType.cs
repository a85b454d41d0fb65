namespace IBM.Data.Tools.Task.Common
{
  /// <summary>
  /// task server type
  /// </summary>
  public enum TaskServerType
  {
    /// <summary>
    /// data access server
    /// </summary>
    SERVER_DATAACCESS
  }
}
