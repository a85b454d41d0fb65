/*
 * Tracks whether the Visual Studio debugger is in design mode or running, and passes each change
 * on to registered sinks. The constructor seeds the state from IVsDebugger.GetMode. After that,
 * only OnDebugStateChanged changes it: it toggles the package animation and calls DebugModeChanged
 * on every sink. Sinks join and leave through the Advise and Unadvise methods, and the sink list
 * is also the lock object for all three.
 */
namespace IBM.Data.Tools.Debugger
{
	using System;
	using System.Collections.Generic;
	using IBM.Data.Tools.db2vutlx;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell.Interop;
	using IBM.Data.Tools.Utilities.Common;
	
	/// <summary>
	/// This class controls the state of the debug environment
	/// </summary>
	internal class DebugEnvironment : IDebugEnvironment
	{
		private const string SourceFile = "DebugEnvironment.cs";
		
		private DebugState m_DebugState;  // The current state of the debug environment
		/// <summary>
		/// Initialised with the field so it is never null, not even in the finalizer, which still
		/// runs if the constructor body throws.
		/// </summary>
		private List<IDebugEnvironmentEvents> m_DebugEnvironmentEvents = new List<IDebugEnvironmentEvents>();
		internal DebugEnvironment()
		{
			TraceScope trace = new TraceScope(SourceFile, TraceWriter.TraceCategory.Debugger, 3, global::Module.DecodeString("", 1));
			
			// Set the initial debug state
			IVsDebugger vsDebugger = null; // Used to check if debugging is enabled
			// When the service is unavailable, or GetMode below fails, m_DebugState keeps the
			// default value of the DebugState enum.
			vsDebugger = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();
			if (vsDebugger != null)
			{
				DBGMODE[] rgDBGMODE = new DBGMODE[1];
				if (ErrorHandler.Succeeded(vsDebugger.GetMode(rgDBGMODE)))
				{
					// Strips the Edit-and-Continue flags so that a design-time mode carrying them
					// still compares equal to DBGMODE_Design.
					rgDBGMODE[0] &= ~DBGMODE.DBGMODE_EncMask;
					// Every other mode, such as break or run, is reported as Running.
					if (rgDBGMODE[0] != DBGMODE.DBGMODE_Design)
					{
						m_DebugState = DebugState.Running;
					}
					else
					{
						m_DebugState = DebugState.Design;
					}
				}
			}
			trace.c(0, global::Module.DecodeString("", 1) + m_DebugState.ToString());
			
			trace.a(0, 0);
		}

		/// <summary>
		/// Finalizer
		/// </summary>
		~DebugEnvironment()
		{
			TraceScope trace = new TraceScope(SourceFile, TraceWriter.TraceCategory.Debugger, 3, global::Module.DecodeString("", 18));
			if (m_DebugEnvironmentEvents.Count > 0) trace.c(0, global::Module.DecodeString("", 18) + m_DebugEnvironmentEvents.Count);
			trace.a(0, 0);
		}

		/// <summary>
		/// Returns the debugger state
		/// </summary>
		/// <param name="debugState">Debugger state value</param>
		/// <returns>Return success</returns>
		public int GetDebugState(out DebugState debugState)
		{
			TraceScope trace = new TraceScope(SourceFile, TraceWriter.TraceCategory.Debugger, 2, global::Module.DecodeString("", 19));
			// Returns the cached value without querying the debugger again, and the result is
			// always 0.
			debugState = m_DebugState;
			trace.a(0, 0);
			return 0;

		}

		/// <summary>
		/// Registers a debug environment events sink
		/// </summary>
		/// <param name="_debugEnvironmentEvents">Events sink object</param>
		/// <returns>Return success, or 1 if already registered</returns>
		public int AdviseDebugEnvironmentEvents(IDebugEnvironmentEvents _debugEnvironmentEvents)
		{
			TraceScope trace = new TraceScope(SourceFile, TraceWriter.TraceCategory.Debugger, 2, global::Module.DecodeString("", 0));
			
			int result = 0;
			lock (m_DebugEnvironmentEvents)
			{
				// Contains compares with Equals, so a sink already present is not added twice and
				// the call returns 1; each sink is therefore notified at most once per change.
				if (m_DebugEnvironmentEvents.Contains(_debugEnvironmentEvents))
					result = 1;
				else
				{
					m_DebugEnvironmentEvents.Add(_debugEnvironmentEvents);
					result = 0;
				}
			}
			trace.a(0, result);
			return result;
		}

		/// <summary>
		/// Unregisters a debug environment events sink
		/// </summary>
		/// <param name="_debugEnvironmentEvents">Events sink object</param>
		/// <returns>Return success or failure</returns>
		public int UnadviseDebugEnvironmentEvents(IDebugEnvironmentEvents _debugEnvironmentEvents)
		{
			TraceScope trace = new TraceScope(SourceFile, TraceWriter.TraceCategory.Debugger, 2, global::Module.DecodeString("", 15));
			
			int result = 0;
			lock (m_DebugEnvironmentEvents)
			{
				// Remove returns false when no matching entry exists, which gives 1 for an unknown
				// sink; because Advise refuses duplicates, one removal fully unregisters a sink.
				if (m_DebugEnvironmentEvents.Remove(_debugEnvironmentEvents))
					result = 0;
				else
					result = 1;
			}
			trace.a(0, result);
			return result;
		}

		internal void OnDebugStateChanged(DebugState _debugState)
		{
			TraceScope trace = new TraceScope(SourceFile, TraceWriter.TraceCategory.Debugger, 3, global::Module.DecodeString("", 6));
			trace.c(0, global::Module.DecodeString("", 6) + m_DebugState.ToString());
			trace.c(0, global::Module.DecodeString("", 6) + _debugState.ToString());
			
			// The state is written and every sink is called while this lock is held, so Advise and
			// Unadvise on other threads wait until all sinks have been notified.
			lock (m_DebugEnvironmentEvents)
			{
				m_DebugState = _debugState;
				// Only Running starts the animation; Design and any other state stop it.
				if (_debugState == DebugState.Running)
				{
					DebuggerPackage.StartAnimation();
				}
				else
				{
					DebuggerPackage.StopAnimation();
				}				
				foreach (IDebugEnvironmentEvents debugEnvironmentEvents in m_DebugEnvironmentEvents)
				{
					// Each sink is called in its own try, so an exception from one is traced with
					// its HRESULT and the remaining sinks are still notified.
					try
					{
						debugEnvironmentEvents.DebugModeChanged(_debugState);
					}
					catch (Exception ex)
					{
						trace.a(0, ex.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(ex));
					}
				}
			}
			trace.a(0, 0);
		}
	}
}
