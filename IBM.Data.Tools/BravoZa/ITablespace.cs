namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A tablespace of the database: the tablespace provider (VSTablespace) lists them.
  /// </summary>
  public interface ITablespace : IServerCore
  {
  }
}
