namespace IBM.Data.Tools.BravoZa
{
  public interface IPrimaryKey : IColumnsCore
  {
  }
}
