namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// An index of a table, with its key columns in ListOfColumns; ColumnsCore keeps them in
  /// ListOfIndexes, and the index provider builds their DDL.
  /// </summary>
  public interface IIndex : IColumnsCore
  {
  }
}
