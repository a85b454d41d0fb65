using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.GUI.Designers.Canvas
{
    /// <summary>
    /// The window functions of user32 the designers' windows call.
    /// </summary>
    public static class User32
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        // Done as the package framework's Win32Methods does it (Windows Forms), so that it also works
        // where user32 is not there (Mono).
        public static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent)
        {
            return Microsoft.VisualStudio.Win32Methods.SetParent(hWndChild, hWndNewParent);
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsChild(IntPtr hWndParent, IntPtr hWnd);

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
