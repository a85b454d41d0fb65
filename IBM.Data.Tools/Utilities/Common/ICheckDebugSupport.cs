/*
 * Declares a single void call that checks debug support for a given VSConnection.
 */
namespace IBM.Data.Tools.Utilities.Common
{
  public interface ICheckDebugSupport
  {
    void CheckDebugSupport(Provider.Common.VSConnection connection);
  }
}
