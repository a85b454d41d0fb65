namespace IBM.Data.Tools.BravoZa
{
  public interface IPrivilege : IServerCore
  {
  }
}
