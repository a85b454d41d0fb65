using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

using System;
using System.Collections.Generic;

namespace IBM.Data.Tools.Debugger
{
    internal class DebugEnvironment : Tools.Utilities.Common.IDebugEnvironment
    {
        /// <summary>
        /// Source name passed to every trace call in this file.
        /// </summary>
        const string fileName = "DebugEnvironment.cs";
        private List<Tools.Utilities.Common.IDebugEnvironmentEvents> m_listeners = new List<Tools.Utilities.Common.IDebugEnvironmentEvents>();
        private Tools.Utilities.Common.DebugState m_debugState;

        /// <summary>
        /// Only our package should create instances of this class
        /// </summary>
        internal DebugEnvironment()
        {
            Tools.db2vutlx.Trace trc = new Tools.db2vutlx.Trace("DebugEnvironment.DebugEnvironment",
                Tools.db2vutlx.CTrace.traceComponents.Debugger, 3, fileName);
            IVsDebugger debugger = null;
            debugger = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();
            if (debugger != null)
            {
                DBGMODE[] dbgmodes = new DBGMODE[1];
                if (ErrorHandler.Succeeded(debugger.GetMode(dbgmodes)))
                {

                    // Clear the Edit-and-Continue bits so the mode compares cleanly with Design; a
                    // design-time mode with an ENC flag set would otherwise count as Debugging.
                    dbgmodes[0] &= ~DBGMODE.DBGMODE_EncMask;
                    
                    // Any mode other than Design (break or run) is treated as debugging. If the
                    // debugger service or GetMode is unavailable, the field keeps its default
                    // value.
                    if (dbgmodes[0] == DBGMODE.DBGMODE_Design)
                        m_debugState = Tools.Utilities.Common.DebugState.Design;
                    else 
                        m_debugState = Tools.Utilities.Common.DebugState.Debugging;
                    
                }
            }
            trc.text(0, "Initial state is " + m_debugState.ToString());
            trc.exit(0, 0);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~DebugEnvironment()
        {
            Tools.db2vutlx.Trace trc = new Tools.db2vutlx.Trace("DebugEnvironment.~DebugEnvironment()",
                Tools.db2vutlx.CTrace.traceComponents.Debugger, 3, fileName);
            // A finalizer runs with no guarantee about the state of other managed objects, so this
            // only traces that listeners were never unadvised.
            if (m_listeners.Count > 0)
            {
                trc.text(0, "Listeners are still attached.  m_listeners.Count == " + m_listeners.Count);

            }
            trc.exit(0, 0);
        }

        /// <summary>
        /// Gets the current debug state
        /// </summary>
        public int GetDebugState(out Tools.Utilities.Common.DebugState debugState)
        {
            Tools.db2vutlx.Trace trc = new Tools.db2vutlx.Trace("DebugEnvironment.GetDebugState",
                Tools.db2vutlx.CTrace.traceComponents.Debugger, 2, fileName);
            debugState = m_debugState;
            trc.exit(0, 0);
            // Always 0, since the cached state is always available, even if it was never set from
            // the debugger.
            return 0;
        }

        /// <summary>
        /// Tell us a client that wants to be listening to debug state changes
        /// </summary>
        public int AdviseDebugEnvironmentEvents(Tools.Utilities.Common.IDebugEnvironmentEvents listener)
        {
            Tools.db2vutlx.Trace trc = new Tools.db2vutlx.Trace("DebugEnvironment.AdviseDebugEnvironmentEvents(IDebugEnvironmentEvents)",
                Tools.db2vutlx.CTrace.traceComponents.Debugger, 2, fileName);
            int rc = 0;
            lock(m_listeners)
            {
                // A duplicate listener is rejected with 1 so it is never called twice for one
                // change.
                if (m_listeners.Contains(listener))
                { // should never happen
                    rc = 1;
                }
                else
                {
                    m_listeners.Add(listener);
                    rc = 0;
                }
            }
            trc.exit(0, rc);
            return rc;
        }

        /// <summary>
        /// Tell us a client who has been listening for debug state changes wants to stop listening
        /// </summary>
        public int UnadviseDebugEnvironmentEvents(Tools.Utilities.Common.IDebugEnvironmentEvents listener)
        {
            Tools.db2vutlx.Trace trc = new Tools.db2vutlx.Trace("DebugEnvironment.UnadviseDebugEnvironmentEvents(IDebugEnvironmentEvents)",
                Tools.db2vutlx.CTrace.traceComponents.Debugger, 2, fileName);
            int rc = 0;
            lock (m_listeners)
            {
                // Returns 1 when the listener was not registered; removal matches by Equals, and
                // only the first occurrence is removed.
                if (m_listeners.Remove(listener))
                { // should almost always happen
                    rc = 0;
                }
                else
                { // if returns false => did not find item
                    rc = 1;
                }

            }
            trc.exit(0, rc);
            return rc;
        }

        /// <summary>
        /// Change the current debug state to <paramref name="newState"/>.  Will call client callbacks.
        /// </summary>
        /// <param name="newState"></param>
        internal void ChangeDebugState(Tools.Utilities.Common.DebugState newState)
        {
          Tools.db2vutlx.Trace trc = new Tools.db2vutlx.Trace("DebugEnvironment.ChangeDebugState(DebugState)",
              Tools.db2vutlx.CTrace.traceComponents.Debugger, 3, fileName);
          trc.text(0, "Current state is " + m_debugState.ToString());
          trc.text(0, "Changing to state " + newState.ToString());
          lock (m_listeners)
          {
              m_debugState = newState;
              if (newState == Tools.Utilities.Common.DebugState.Debugging)
              {
                  DebuggerPackage.StartAnimation();
              }
              else
              {
                  DebuggerPackage.StopAnimation();
              }
              // The state is set, the animation updated and every listener called while the lock
              // is held, so Advise and Unadvise from other threads wait until notification ends. A
              // listener that advises or unadvises from inside DebugModeChanged changes the list,
              // not the copy that the foreach enumerates.
              foreach (Tools.Utilities.Common.IDebugEnvironmentEvents evt in m_listeners.ToArray())
              {
                  // Each callback is isolated so that one failing listener does not stop the rest
                  // from being told or abort the state change; the failure is only traced with its
                  // HRESULT.
                  try
                  {
                      // Call the event, which may or may not be implemented by any given client
                      evt.DebugModeChanged(newState);
                  }
                  catch (Exception e)
                  {
                      // Make sure we don't die because a client lacks the ability to deal
                      trc.error(0, e.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(e));

                  }
              }
          }
          trc.exit(0, 0);
        }
    }
}
