namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A user-defined function, the sibling of IProcedure; the function provider
  /// builds its DDL.
  /// </summary>
  public interface IFunction : IServerCore
  {
  }
}
