namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// One grant on a server object: IServerCore keeps them in ListOfPrivileges, and the privilege
  /// providers build the GRANT and REVOKE statements from them.
  /// </summary>
  public interface IPrivilege : IServerCore
  {
  }
}
