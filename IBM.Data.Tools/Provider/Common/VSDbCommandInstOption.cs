/*
 * Chooses between executing and preparing a command; Execute is the zero default.
 */
namespace IBM.Data.Tools.Provider.Common
{
  public enum VSDbCommandInstOption
  {
    Execute,
    Prepare
  }
}
