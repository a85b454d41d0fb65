/*
 * Tracks Visual Studio debugger mode changes so the status bar animation runs while the debuggee
 * runs and stops when it breaks or ends. OnDebugSessionStarted subscribes this object to
 * IVsDebuggerEvents and fetches the status bar. OnModeChange then switches the animation. On a
 * return to design mode it ends the session and unsubscribes. The cookie field holds the shared
 * subscription state, and advise and unadvise both check it, so repeated calls do nothing extra.
 */
namespace IBM.Data.Tools.Debugger.Client
{
    using Microsoft.VisualStudio.Shell.Interop;

    public class DebugModeListener : IVsDebuggerEvents
    {
        /// <summary>
        /// Subscription cookie returned by AdviseDebuggerEvents; zero means no active subscription,
        /// and unadvise sets it back to zero.
        /// </summary>
        private uint cookie;
        /// <summary>
        /// Status bar service, held only between session start and session end; while it is null,
        /// animation calls do nothing.
        /// </summary>
        IVsStatusbar statusbar = null;

        public DebugModeListener()
        {
        }

        public void OnDebugSessionStarted()
        {
            if (this.cookie == 0u)
            {
                this.advise();
            }
            statusbar = DebuggerPackage.s_Instance.TryGetService<IVsStatusbar>();
        }

        public void OnDebugSessionEnded()
        {
            // The animation is turned off before the status bar reference is dropped, because once
            // the reference is null no later call can reach the status bar.
            this.onEnterBreakMode();
            statusbar = null;
        }

        private void advise()
        {
            if (this.cookie == 0u)
            {
                IVsDebugger vsDebugger = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();
                if (vsDebugger == null)
                {
                    return;
                }
                DBGMODE[] outMode = new DBGMODE[1];
                if (Microsoft.VisualStudio.ErrorHandler.Succeeded(vsDebugger.GetMode(outMode)))
                {
                    // The edit-and-continue mask bits are removed first, so run mode is still
                    // recognized when those flags are set.
                    if ((outMode[0] & ~DBGMODE.DBGMODE_EncMask) == DBGMODE.DBGMODE_Run)
                    {
                        this.onEnterRunMode();
                    }
                }
                vsDebugger.AdviseDebuggerEvents(this, out this.cookie);
            }
        }

        private void unadvise()
        {
            if (this.cookie != 0u)
            {
                IVsDebugger vsDebugger = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();
                if (vsDebugger == null)
                {
                    // The cookie is cleared even when the debugger service is unavailable, so a
                    // later advise can subscribe again.
                    this.cookie = 0u;
                }
                else
                {
                    vsDebugger.UnadviseDebuggerEvents(this.cookie);
                    this.cookie = 0u;
                }
            }
        }

        public int OnModeChange(DBGMODE dbgmodeNew)
        {
            try
            {
                // Only the DBGMODE_Enc bit is removed here, so a break or run mode that carries
                // that flag still matches its case.
                switch (dbgmodeNew & ~DBGMODE.DBGMODE_Enc)
                {
                    case DBGMODE.DBGMODE_Break:
                        this.onEnterBreakMode();
                        break;
                    case DBGMODE.DBGMODE_Run:
                        {
                            this.onEnterRunMode();
                            break;
                        }
                    case DBGMODE.DBGMODE_Design:
                    default:
                        // Design mode or any unrecognized value ends the session and unsubscribes;
                        // OnDebugSessionStarted must be called again to listen.
                        this.OnDebugSessionEnded();
                        this.unadvise();
                        break;
                }
            }
            catch {}
            // Exceptions from the handlers are swallowed, and S_OK (0) is always returned to the
            // debugger.
            return 0;
        }

        private void setStatusbarAnimation(int animation)
        {
            if (this.statusbar != null)
            {
                // The icon argument is a boxed short zero; the first argument is 1 to turn the
                // animation on and 0 to turn it off.
                object pvt = (short)0;
                this.statusbar.Animation(animation, ref pvt);
            }
        }

        private void onEnterRunMode()
        {
            this.setStatusbarAnimation(1);
        }

        private void onEnterBreakMode()
        {
            this.setStatusbarAnimation(0);
        }

    }
}
