namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A schema of the database: the schema provider (VSSchema) lists them.
  /// </summary>
  public interface ISchema : IServerCore
  {
  }
}
