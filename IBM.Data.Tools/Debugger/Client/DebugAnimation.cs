using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;

namespace IBM.Data.Tools.Debugger.Client
{
	/// <summary>
	/// Animates the status bar while the shell debugger runs and stops it at a break; reaching
	/// design mode ends the animation and drops the event subscription.
	/// </summary>
	public class DebugAnimation : IVsDebuggerEvents
	{
		private uint m_debuggerEventsCookie = 0;
		private Microsoft.VisualStudio.Shell.Interop.IVsStatusbar m_statusbar = null;

		public DebugAnimation()
		{
		}

		public void start()
		{
			m_statusbar = DebuggerPackage.s_Instance.TryGetService<IVsStatusbar>();

			// A non-zero cookie means events are already advised, so a repeated start subscribes
			// no second time.
			if (m_debuggerEventsCookie == 0)
			{
				AdviseDebuggerEvents();
			}
		}

		public void stop()
		{
			StopAnimation();
			m_statusbar = null;
		}

		/// <summary>
		/// Hook into the debugger event interface so that we will get callbacks when the debugger mode changes.
		/// </summary>
		private void AdviseDebuggerEvents()
		{
			if (m_debuggerEventsCookie == 0)
			{
				Microsoft.VisualStudio.Shell.Interop.IVsDebugger debugger = DebuggerPackage.s_Instance.TryGetService<Microsoft.VisualStudio.Shell.Interop.IVsDebugger>();

				if (debugger != null)
				{
					// We've got a debugger service, so query the current mode and start the animation if we are in Run Mode
					Microsoft.VisualStudio.Shell.Interop.DBGMODE[] mode = new Microsoft.VisualStudio.Shell.Interop.DBGMODE[1];
					// The Edit-and-Continue bits are masked off before comparing, so Run with ENC
					// still counts as Run and the animation starts if debugging is already
					// running.
					if (ErrorHandler.Succeeded(debugger.GetMode(mode)) && (mode[0] & ~DBGMODE.DBGMODE_EncMask) == DBGMODE.DBGMODE_Run)
					{
						StartAnimation();
					}
					// Request notifications
					debugger.AdviseDebuggerEvents(this, out m_debuggerEventsCookie);
				}
			}
		}

		/// <summary>
		/// Unhook from the debugger event interface.
		/// </summary>
		private void UnadviseDebuggerEvents()
		{
			if (m_debuggerEventsCookie != 0)
			{
				Microsoft.VisualStudio.Shell.Interop.IVsDebugger debugger = DebuggerPackage.s_Instance.TryGetService<Microsoft.VisualStudio.Shell.Interop.IVsDebugger>();
				if (debugger != null)
				{
					debugger.UnadviseDebuggerEvents(m_debuggerEventsCookie);
				}
				// Cleared even when the debugger service is gone, so a later start can advise
				// again.
				m_debuggerEventsCookie = 0;
			}
		}

		public int OnModeChange(DBGMODE dbgmodeNew)
		{
			try
			{
				// Any mode other than Run or Break, after masking the ENC bit, is treated as the
				// end of debugging.
				switch ((DBGMODE)(((int)dbgmodeNew) & ~(int)DBGMODE.DBGMODE_Enc))
				{
					case DBGMODE.DBGMODE_Run:
						{
							StartAnimation();
						}
						break;
					case DBGMODE.DBGMODE_Break:
						{
							StopAnimation();
						}
						break;
					case DBGMODE.DBGMODE_Design:
					default:
						{
							stop();
							UnadviseDebuggerEvents();
						}
						break;
				}
			}
			catch
			{
			}
			return VSConstants.S_OK;
		}
		private void StartOrStopAnimation(int isStarting)
		{
			if (m_statusbar != null)
			{
				short dummy = 0;
				// we need this to be an Object reference (object doesn't work, nor does short)
				// so we declare the variable and mark it as 'ref'.
				object sIcon = dummy;
				// The first argument is 1 to start the animation and 0 to stop it; the boxed short
				// is passed as the icon argument by ref.
				m_statusbar.Animation(isStarting, ref sIcon);
			}
		}
		private void StartAnimation()
		{
			StartOrStopAnimation(1);
		}
		private void StopAnimation()
		{
			StartOrStopAnimation(0);
		}
	}
}
