namespace IBM.Data.Tools.BravoZa
{
  public interface IParameter : IColumn
  {
  }
}
