namespace IBM.Data.Tools.BravoZa
{
  public interface ITrigger : IServerCore
  {
  }
}
