/*
 * Writes the details of .NET exceptions to a TraceWriter at the level the caller gives.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Debugger
{
  [ComVisible(false)]
  public class Db2ErrorLogger
  {
    public static void WriteDb2Errors(TraceWriter p_tracedisp, DB2Exception dx, int p_level)
    {
      // Each DB2 error becomes one pipe-separated line: index, message, native error, source and
      // SQLSTATE, followed at the end by the whole exception text.
      for (int i = 0; i < dx.Errors.Count; i++)
      {
        DB2Error error = dx.Errors[i];
        string message = i + "|" + error.Message + "|" + error.NativeError + "|" + error.Source + "|" + error.SQLState;
        p_tracedisp.Write(p_level, message, 0);
      }
      p_tracedisp.Write(p_level, dx.ToString(), 0);
    }

    public static void WriteException(TraceWriter p_tracedisp, System.Exception x, int p_level)
    {
      p_tracedisp.Write(p_level, x.ToString(), 0);
    }
  }
}
