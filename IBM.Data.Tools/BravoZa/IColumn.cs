/*
 * Declares a column as an ICore object with a settable ActionFlag string.
 */
namespace IBM.Data.Tools.BravoZa
{
  public interface IColumn : ICore
  {
    string ActionFlag
    {
      get;
      set;
    }
  }
}
