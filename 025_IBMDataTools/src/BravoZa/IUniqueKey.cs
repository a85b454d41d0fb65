namespace IBM.Data.Tools.BravoZa
{
  public interface IUniqueKey : IColumnsCore
  {
  }
}
