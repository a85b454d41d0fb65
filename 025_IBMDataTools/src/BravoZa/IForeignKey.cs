namespace IBM.Data.Tools.BravoZa
{
  public interface IForeignKey : IColumnsCore
  {
  }
}
