// Stand-in for the package framework's Win32Methods (Microsoft.VisualStudio): SetParent, done with
// Windows Forms so that it also works where user32 is not there (Mono).
using System;
using System.Windows.Forms;

namespace Microsoft.VisualStudio
{
    public static class Win32Methods
    {
        /// <summary>
        /// Puts the window hWnd into hWndParent; returns the handle of its former parent, or
        /// IntPtr.Zero when either window is not one of this process's controls.
        /// </summary>
        public static IntPtr SetParent(IntPtr hWnd, IntPtr hWndParent)
        {
            Control child = Control.FromHandle(hWnd);
            Control parent = Control.FromHandle(hWndParent);
            if (child == null || parent == null)
            {
                return IntPtr.Zero;
            }
            Control former = child.Parent;
            Form form = child as Form;
            if (form != null)
            {
                form.TopLevel = false;
            }
            child.Parent = parent;
            return former != null ? former.Handle : IntPtr.Zero;
        }
    }
}
