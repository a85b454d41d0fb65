using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Utilities.Common
{
  /// <remarks>
  /// COM interop interface, which can be used from a managed app.
  /// </remarks>
  [Guid("f2d9a779-254c-44a0-8eb9-c5c5b5dcd3d6")]
  [AutomationProxy(true), ComVisible(true)]
  public interface IDebugEnvironmentEvents
  {
    /// <summary>
    /// Called when the debug mode of the VS application changes from Managed to Unmanaged
    /// and vice versa. The application uses this debug environment events listener object
    /// to receive notification.
    /// </summary>
    /// <returns>S_OK Success</returns>
    int DebugModeChanged(DebugState newMode);
  }
}
