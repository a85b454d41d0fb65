/*
 * Subclasses override OnMessage, whose default body ignores every message, and DdlOutput is a
 * compile-time constant.
 */
namespace IBM.Data.Tools.CacheExport
{
  public class ClientBase
  {
    public virtual void OnMessage(object Client, DbObjectInfo msg) {
    }
  }

  public class OutputConstants {
	public const string DdlOutput = "DDLOUTPUT";
  }
}
