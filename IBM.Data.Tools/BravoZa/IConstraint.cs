/*
 * Declares a server object with a settable integer position, PositionProp.
 */
namespace IBM.Data.Tools.BravoZa
{
  public interface IConstraint : IServerCore
  {
    int PositionProp
    {
      get;
      set;
    }
  }
}
