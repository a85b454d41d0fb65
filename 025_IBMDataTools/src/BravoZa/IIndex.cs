namespace IBM.Data.Tools.BravoZa
{
  public interface IIndex : IColumnsCore
  {
  }
}
