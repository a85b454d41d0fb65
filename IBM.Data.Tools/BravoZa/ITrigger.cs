namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A trigger of a table or view: ColumnsCore keeps them in ListOfTriggers, and the trigger
  /// provider builds their DDL.
  /// </summary>
  public interface ITrigger : IServerCore
  {
  }
}
