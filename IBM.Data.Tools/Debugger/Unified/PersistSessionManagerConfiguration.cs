/*
 * Reads and writes the unified debugger's session manager connection name and port, and the debug
 * daemon host and port, straight through UserSettingsUtil. Nothing is cached, so each get reads
 * the stored setting again.
 */
using System;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Debugger.Unified
{
  [System.Runtime.InteropServices.ComVisible(false)]
  class PersistSessionManagerConfiguration : IPersistSessionManagerConfiguration
  {
    #region IPersistSessionManagerConfiguration Members

    public string ConnectionName
    {
      get
      {
        String s = null;
        UserSettingsUtil.getUnifiedDebuggerSessionManagerConnection(out s);
        return s;
      }
      set
      {
        UserSettingsUtil.setUnifiedDebuggerSessionManagerConnection(value);
      }
    }

    public ushort Port
    {
      get
      {
        // Starts at 0 so the property still returns a defined value before the out call fills it.
        ushort i = 0;
        UserSettingsUtil.getUnifiedDebuggerSessionManagerPort(out i);
        return i;
      }
      set
      {
        UserSettingsUtil.setUnifiedDebuggerSessionManagerPort(value);
      }
    }

    public string DebugDaemonHost
    {
      get
      {
        // Starts as null; the returned value is whatever the out call leaves in it.
        String s = null;
        UserSettingsUtil.getDebugDaemonHost(out s);
        return s;
      }
      set
      {
        UserSettingsUtil.setDebugDaemonHost(value);
      }
    }

    public ushort DebugDaemonPort
    {
      get
      {
        ushort i = 0;
        UserSettingsUtil.getDebugDaemonPort(out i);
        return i;
      }
      // Assigned values are ignored, so this port can only be read from settings.
      set
      {
        // noop, daemon local only
      }
    }

    #endregion
  }
}
