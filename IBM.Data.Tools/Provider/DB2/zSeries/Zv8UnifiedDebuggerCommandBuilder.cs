/*
 * Debugger command builder that keeps the DB2 unified debugger commands but provides no run
 * session manager command.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using IBM.Data.Tools.Provider.Common;

  public class Zv8UnifiedDebuggerCommandBuilder : DB2UnifiedDebuggerCommandBuilder
  {
    public Zv8UnifiedDebuggerCommandBuilder(VSConnectionDB2 connection)
      : base(connection)
    {
    }

    public override VSCommand GetRunSessionManagerCommand()
    {
      // Callers get null here and must check for it before using the result.
      return null;
    }

  }
}
