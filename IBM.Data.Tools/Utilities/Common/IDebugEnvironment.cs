using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Utilities.Common
{
  /// <remarks>
  /// COM interop interface, which can be used from a managed app.
  /// </remarks>
  [Guid("3c48de3b-19d8-4421-8cc3-36309fa91550")]
  [AutomationProxy(true), ComVisible(true)]
  public interface IDebugEnvironment
  {
    /// <summary>
    /// Sets the debug mode from Unmanaged to Managed, and from Managed to
    /// Unmanaged. It uses an IDebugEnvironmentEvents object to signal the
    /// debug mode change event. This method may not be invoked while an
    /// environment change is in progress.
    /// </summary>
    /// <returns>
    /// S_OK Success.
    /// E_FAIL Failed. Check Visual Studio error messages.
    /// </returns>
    /// <remarks>
    /// The modes are:
    /// (0) design: Analyses is not running, Design
    /// (1) running: Analyses is running OUTSIDE of VS
    /// </remarks>
    int GetDebugState(out DebugState debugState);

    /// <summary>
    /// Advises the specified listener of debug environment events. This method
    /// may not be invoked while an environment change is in progress.
    /// </summary>
    /// <param name="listener">The object that will receive notification of debug environment
    /// events.</param>
    /// <returns>S_OK Success</returns>
    /// <remarks>
    /// All the events that are being advised from a previous invocation to
    /// AdviseDebugEnvironmentEvents will be unadvised when this method is
    /// invoked again with a new IDebugEnvironmentEvents object.
    /// </remarks>
    int AdviseDebugEnvironmentEvents(IDebugEnvironmentEvents listener);

    /// <summary>
    /// Unadvises the specified listener of debug environment events.
    /// </summary>
    /// <param name="listener">The object that will no longer receive debug environment events.</param>
    /// <returns>
    /// S_OK Success
    /// E_FAIL Listener is not the actived debug environment events listener object.
    /// </returns>
    int UnadviseDebugEnvironmentEvents(IDebugEnvironmentEvents listener);
  }
}
