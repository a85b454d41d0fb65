namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A routine parameter or return column; it carries its own ActionFlag, like every IColumn.
  /// </summary>
  public interface IParameter : IColumn
  {
  }
}
