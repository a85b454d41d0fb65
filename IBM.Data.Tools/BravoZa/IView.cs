/*
 * Declares a view as a columns-holding object with its SQL text and check option.
 */
namespace IBM.Data.Tools.BravoZa
{
  public interface IView : IColumnsCore
  {
    string SQL
    {
      get;
      set;
    }

    string Checkoption
    {
      get;
      set;
    }
  }
}
