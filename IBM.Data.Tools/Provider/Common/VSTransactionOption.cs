namespace IBM.Data.Tools.Provider.Common
{
  public enum VSTransactionOption
  {
    /// <summary>
    /// None is 0 and is therefore the value of an unset option.
    /// </summary>
    None,
    Commit,
    Rollback,

    // The names the commands and tasks give running with no transaction of their own.
    NoCommit = None,
    NoTransaction = None,
    eVSTNone = None
  }
}
