namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A unique key of a table, with its key columns in ListOfColumns (ITable.UniqueKeyListProp).
  /// </summary>
  public interface IUniqueKey : IColumnsCore
  {
  }
}
