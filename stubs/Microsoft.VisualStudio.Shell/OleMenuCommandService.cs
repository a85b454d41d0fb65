// Stand-in for the package framework's OleMenuCommandService (Microsoft.VisualStudio.Shell): the
// menu command service of a package, which answers the shell's command queries (IOleCommandTarget)
// from the commands added to it and runs them.
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Shell
{
    public class OleMenuCommandService : MenuCommandService, IOleCommandTarget
    {
        public OleMenuCommandService(System.IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            for (int i = 0; i < cCmds; i++)
            {
                MenuCommand command = FindCommand(pguidCmdGroup, (int)prgCmds[i].cmdID);
                if (command == null)
                {
                    return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
                }
                prgCmds[i].cmdf = (uint)command.OleStatus;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Runs the command with the argument the shell passes (a VARIANT, if any). Any command the
        /// service supports runs: the shell sends a command that its routing (the active window's
        /// status first) shows enabled, as a designer's toolbar buttons, which their package keeps
        /// disabled.
        /// </summary>
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            MenuCommand command = FindCommand(pguidCmdGroup, (int)nCmdID);
            if (command == null)
            {
                return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
            }
            if (!command.Supported)
            {
                return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
            }
            object argument = pvaIn == IntPtr.Zero ? null : Marshal.GetObjectForNativeVariant(pvaIn);
            command.Invoke(argument);
            return VSConstants.S_OK;
        }
    }
}
