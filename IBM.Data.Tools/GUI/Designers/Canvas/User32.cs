using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.GUI.Designers.Canvas
{
    /// <summary>
    /// The window functions of user32 the designers' windows call.
    /// </summary>
    public static class User32
    {
        // Done with Windows Forms, as SetParent is: the window of the active form's focused control.
        public static IntPtr GetFocus()
        {
            System.Windows.Forms.Control window = System.Windows.Forms.Form.ActiveForm;
            while (window is System.Windows.Forms.ContainerControl && ((System.Windows.Forms.ContainerControl)window).ActiveControl != null)
                window = ((System.Windows.Forms.ContainerControl)window).ActiveControl;
            return window == null || !window.Focused ? IntPtr.Zero : window.Handle;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        // Done as the package framework's Win32Methods does it (Windows Forms), so that it also works
        // where user32 is not there (Mono).
        public static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent)
        {
            return Microsoft.VisualStudio.Win32Methods.SetParent(hWndChild, hWndNewParent);
        }

        // Done with Windows Forms, as SetParent is.
        public static bool IsChild(IntPtr hWndParent, IntPtr hWnd)
        {
            System.Windows.Forms.Control window = hWnd == IntPtr.Zero ? null : System.Windows.Forms.Control.FromHandle(hWnd);
            for (window = window == null ? null : window.Parent; window != null; window = window.Parent)
                if (window.Handle == hWndParent)
                    return true;
            return false;
        }

        // Done with Windows Forms, as SetParent is.
        public static bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint)
        {
            System.Windows.Forms.Control window = hWnd == IntPtr.Zero ? null : System.Windows.Forms.Control.FromHandle(hWnd);
            if (window == null)
                return false;
            window.SetBounds(x, y, width, height);
            return true;
        }
    }

    /// <summary>
    /// The window messages the designers' windows send or translate.
    /// </summary>
    public enum Msgs
    {
        WM_KEYDOWN = 0x0100,
        WM_CHAR = 0x0102,
        WM_SYSKEYDOWN = 0x0104,
        WM_SYSCHAR = 0x0106,
        WM_CUT = 0x0300,
        WM_COPY = 0x0301,
        WM_PASTE = 0x0302
    }
}
