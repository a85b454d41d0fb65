namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A table's primary key, with its key columns in ListOfColumns (ITable.PrimaryKeyProp).
  /// </summary>
  public interface IPrimaryKey : IColumnsCore
  {
  }
}
