/*
 * Exception carrying a message, raised when starting a daemon fails.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2psmd
{
  [ComVisible(false)]
  public class DaemonStartException : Exception
  {
    public DaemonStartException(String message) : base(message)
    { }
  }
}
