namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A foreign key of a table, with its key columns in ListOfColumns (ITable.ForeignKeyListProp).
  /// </summary>
  public interface IForeignKey : IColumnsCore
  {
  }
}
