// Stand-in for the package framework's VsShellUtilities (Microsoft.VisualStudio.Shell): the shell
// dialogs the add-in uses.
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
    public static class VsShellUtilities
    {
        /// <summary>
        /// Asks a yes/no question in the shell's message box; true for yes.
        /// </summary>
        public static bool PromptYesNo(string message, string title, OLEMSGICON icon, IVsUIShell uiShell)
        {
            Guid empty = Guid.Empty;
            int result;
            ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(0, ref empty, title, message, null, 0,
                OLEMSGBUTTON.OLEMSGBUTTON_YESNO, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, icon, 0, out result));
            return result == (int)DialogResult.Yes;
        }
    }
}
