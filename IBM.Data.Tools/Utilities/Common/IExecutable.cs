/*
 * Declares an object that reports whether execution is visible and enabled, and can execute.
 */
namespace IBM.Data.Tools.Utilities.Common
{
  public interface IExecutable
  {
    void QueryStatusExecute(out bool visible, out bool enabled);

    void Execute();
  }
}
