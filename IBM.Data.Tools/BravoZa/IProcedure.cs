/*
 * Declares a server routine with a read-only integer debug mode and settable specific and module
 * names.
 */
namespace IBM.Data.Tools.BravoZa
{
  public interface IProcedure : IServerCore
  {
    int IntDebugMode
    {
      get;
    }

    string SpecificName
    {
      get;
      set;
    }

    string ModuleName
    {
      get;
      set;
    }
  }
}
