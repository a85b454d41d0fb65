using IBM.Data.DB2;
using System;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger
{
  /// <summary>
  /// Logs DB2 and other exceptions through CTrace, so callers do not need to trace the exception
  /// objects themselves.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ExceptionHandlers
  {
    /// <summary>
    /// This function was created to handle DB2Exceptions otherwise the standard tracing needs
    /// to use .ToString(). In some codepaths, this might not be possible as special type of
    /// serializations are needed for cross appdomain boundaries
    /// </summary>
    public static void HandleDB2Exception(CTrace who, DB2Exception what, int where)
    {
      // Each DB2 error is logged on its own line with its index, then the whole exception is
      // logged once more.
      for (int i = 0; i < what.Errors.Count; i++)
      {
        DB2Error error = what.Errors[i];
        string strErrorString = i.ToString() + ": " + error.Message + ": " + error.NativeError.ToString() +
                                                  ": " + error.Source + ": " + error.SQLState;
        who.error(where, strErrorString, 0);
      }
      who.error(where, what.ToString(), 0);
    }

    /// <summary>
    /// This function was created to handle Exceptions otherwise the standard tracing needs
    /// to use .ToString(). In some codepaths, this might not be possible as special type of
    /// serializations are needed for cross appdomain boundaries
    /// </summary>
    public static void HandleException(CTrace who, System.Exception what, int where)
    {
      who.error(where, what.ToString(), 0);
    }
  }
}
