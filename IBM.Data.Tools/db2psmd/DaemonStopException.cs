/*
 * Exception carrying a message, raised when stopping a daemon fails.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2psmd
{
  [ComVisible(false)]
  public class DaemonStopException : Exception
  {
    public DaemonStopException(String message) : base(message)
    { }
  }
}
