namespace IBM.Data.Tools.BravoZa
{
  public interface IFunction : IServerCore
  {
  }
}
