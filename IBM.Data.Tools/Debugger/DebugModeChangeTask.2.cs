/*
 * A task that completes when the Visual Studio debugger enters one expected mode. The constructor
 * subscribes to debugger events through the package's IVsDebugger service and keeps the returned
 * cookie. OnModeChange ignores every other mode; on the expected one it unsubscribes with that
 * cookie and calls Execute, which marks the task completed and raises progress. If the service is
 * missing, nothing is subscribed, and the task finishes only through a direct Execute call.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Data;
using System.Threading;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Designers.DataView;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Db2v9;
using IBM.Data.Tools.Db2Visual.ldr;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Debugger.Unified.Client;

namespace IBM.Data.Tools.Debugger
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DebugModeChangeTask : TaskBase, IVsDebuggerEvents, IExecutable, ITask
    {
        /// <summary>
        /// The only mode that completes the task; every other mode change leaves it pending.
        /// </summary>
        private Microsoft.VisualStudio.Shell.Interop.DBGMODE m_expectedMode;
        /// <summary>
        /// Written by AdviseDebuggerEvents and needed later by UnadviseDebuggerEvents. It stays
        /// zero when no debugger service was found.
        /// </summary>
        private uint m_cookie;

        public DebugModeChangeTask(ResourceID description, Microsoft.VisualStudio.Shell.Interop.DBGMODE expectedMode) : base(description)
        {
            m_expectedMode = expectedMode;
            IVsDebugger dbg = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();
            if (dbg != null)
                dbg.AdviseDebuggerEvents(this, out m_cookie);            
        }

        public override bool IsSkipped()
        {
            return false;
        }

        bool ITask.IsSkipped()
        {
            return IsSkipped();
        }
        

        public override bool TryStart()
        {
            // Reports that the task cannot start on request, because it finishes only through the
            // debugger event.
            return false;
        }

        bool ITask.TryStart()
        {
            return TryStart();
        }

        protected override void run()
        {
        }
        #region IVsDebuggerEvents Members

        int IVsDebuggerEvents.OnModeChange(Microsoft.VisualStudio.Shell.Interop.DBGMODE dbgmodeNew)
        {
            // The service is fetched again instead of stored, so unadvising goes to whatever
            // debugger the package returns now.
            if (dbgmodeNew == m_expectedMode)
            {
                //Remove the listener
                try
                {
                    IVsDebugger dbg = DebuggerPackage.s_Instance.TryGetService<IVsDebugger>();
                    if (dbg != null)
                        dbg.UnadviseDebuggerEvents(m_cookie);
                }
                catch (Exception)
                {
                }
                // Runs even if unadvising threw, because the catch above swallows the error.
                Execute();
            }
            // Zero is S_OK, and it is returned for ignored modes too.
            return 0;
        }

        #endregion
                
		public void Execute()
		{
            // The state is set before OnProgress fires, so handlers already see the task as
            // completed.
            state = TaskStatus.Completed;
			this.OnProgress(this, new System.EventArgs());
		}
    }
}
