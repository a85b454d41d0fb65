/*
 * Declares the settable Core parent, comment and name that the column and server interfaces
 * inherit.
 */
namespace IBM.Data.Tools.BravoZa
{
  public interface ICore
  {
    Core Parent
    {
      get;
      set;
    }

    string Comment
    {
      get;
      set;
    }

    string Name
    {
      get;
      set;
    }
  }
}
