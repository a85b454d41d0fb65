namespace IBM.Data.Tools.WebService.Common
{
  /// <summary>
  /// Types of commands that can be computed.
  /// </summary>
  public enum DACommandTypes
  {
    /// <summary>
    /// Specifies the default type of no command type.
    /// </summary>
    NONE,

    /// <summary>
    /// Specifies the type of commands as an insert type
    /// </summary>
    INSERT,

    /// <summary>
    /// Specifies the type of commands as an update type
    /// </summary>
    UPDATE,

    /// <summary>
    /// Specifies the type of commands as a delete type
    /// </summary>
    DELETE,

    /// <summary>
    /// Specifies the type of commands as a select type
    /// </summary>
    SELECT
  }
}
