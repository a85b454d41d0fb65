using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Web;
using System.Text;

namespace IBM.Data.Tools.GUI.Designers.QBuilderHandle
{
    /// <summary>
    /// Represents a window in the Win32 system.
    /// </summary>
    public class Win32Window
    {
        private const int GWL_EXSTYLE = -20;

        //Style flags used for GWL_EXSTYLE.
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_APPWINDOW = 0x00040000;


        //Values used in the GetWindow calls below
        public const int GW_CHILD = 5;
        public const int GW_HWNDNEXT = 2;

        //The window this object represents.
        private IntPtr window;

        //Child-window lists for children of this window.
        private ArrayList windowList;
        private static ArrayList topLevelWindows;

        [DllImport("user32.dll")]
        private static extern bool BringWindowToTop(IntPtr window);

        [DllImport("user32.dll")]
        private static extern int FindWindowEx(int parent, int childAfter, string className, string windowName);

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindowWin32(
            string className,
            string windowName);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr window, int message, int wparam, int lparam);

        [DllImport("user32.dll")]
        private static extern int PostMessage(IntPtr window, int message, int wparam, int lparam);

        [DllImport("user32.dll")]
        private static extern IntPtr GetParent(IntPtr window);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern IntPtr GetLastActivePopup(IntPtr window);

        [DllImport("user32.dll")]
        private static extern int GetWindowText(
            int window, [In, Out] StringBuilder text,
            int copyCount);

        // the function is used to set the text of the specified control. 
        [DllImport("user32.dll")]
        private static extern bool SetWindowText(
            IntPtr window,
            [MarshalAs(UnmanagedType.LPTStr)] string text);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr window);


        /// <summary>
        /// Changes an attribute of the specified window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr window, int index, int value);

        /// <summary>
        /// Retrieves information about the specified window.
        /// The function also retrieves the 32-bit (DWORD) value at 
        /// the specified offset into the extra window memory. 
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr window, int index);

        /// <summary>
        /// The EnumChildWindows function enumerates the child windows that belong
        /// to the specified parent window by passing the handle to each child 
        /// window, in turn, to an application-defined callback functioned.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr window, EnumWindowsProc callback, int i);

        /// <summary>
        /// The EnumThreadWindows function enumerates all nonchild windows 
        /// associated with a thread by passing the handle to each window, 
        /// in turn, to an application-defined callback function
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(int threadId, EnumWindowsProc callback, int i);

        /// <summary>
        /// The EnumWindows function enumerates all top-level windows on 
        /// the screen by passing the handle to each window, in turn, to 
        /// an application-defined callback function.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc callback, int i);
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr window, ref int processId);
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr window, IntPtr ptr);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SetWindowText(int hWnd, string lpString);
        [DllImport("user32.dll")]
        public static extern int FindWindow(
       string strclassName, string strWindowName);

        [DllImport("user32.dll")]
        private static extern bool IsChild(IntPtr parent, IntPtr window);
        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr window);
        [DllImport("user32.dll")]
        private static extern bool IsZoomed(IntPtr window);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);

       

        [DllImport("User32.Dll")]
        public extern static void GetClassName(int h, StringBuilder s, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr dc);

        [DllImport("user32.dll", EntryPoint = "GetWindow", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr GetNextWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.U4)] int wFlag);


        [DllImport("User32.dll")]
        public extern static int GetWindow(int hWnd, uint uCmd);

        [DllImport("gdi32.dll")]
        private static extern ulong BitBlt(IntPtr hDestDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);

        private delegate bool EnumWindowsProc(IntPtr window, int i);


        /// <summary>
        /// Initialize a new instance of this class with the specified window.
        /// </summary>
        /// <param name="window"></param>
        public Win32Window(IntPtr window)
        {
            this.window = window;
        }
        /// <summary>
        /// Retrieves the underlying window managed by this object.
        /// </summary>
        public IntPtr Window
        {
            get { return window; }
        }

        /// <summary>
        /// Returns whether the window is null.
        /// </summary>
        public bool IsNull
        {
            get { return window == System.IntPtr.Zero; }
        }

        /// <summary>
        /// Gets the children of this window.
        /// </summary>
        public ArrayList Children
        {
            get
            {
                //Use an internal variable.
                windowList = new ArrayList();
                // The delegate only has to live for this call, since EnumChildWindows invokes it
                // synchronously before returning; children of children are included as well.
                EnumChildWindows(window, new EnumWindowsProc(EnumerateChildProc), 0);
                ArrayList ret = windowList;
                // The list is handed to the caller and the field cleared, so the next call starts
                // fresh; the field is not guarded, so two enumerations running at once on one
                // instance would mix their results.
                windowList = null;
                return ret;
            }
        }

        /// <summary>
        /// The internal callback method used by the Children property.
        /// </summary>
        private bool EnumerateChildProc(IntPtr window, int i)
        {
            windowList.Add(new Win32Window(window));
            // Returning true keeps the enumeration going; returning false would stop it after this
            // window.
            return true;
        }

        #region Toplevel window


        /// <summary>
        /// The set of top-level (unowned) windows.
        /// </summary>
        public static ArrayList TopLevelWindows
        {
            get
            {
                // topLevelWindows is a static buffer shared with GetThreadWindows, so only one of
                // these enumerations may run at a time across all threads.
                topLevelWindows = new ArrayList();
                EnumWindows(new EnumWindowsProc(EnumerateTopLevelProc), 0);
                ArrayList ret = topLevelWindows;
                topLevelWindows = null;
                return ret;
            }
        }

        /// <summary>
        /// The internal callback method for TopLevelWindows.
        /// </summary>
        private static bool EnumerateTopLevelProc(IntPtr window, int i)
        {
            // Called once per top-level window, in the order EnumWindows reports them, while the
            // static list is set.
            topLevelWindows.Add(new Win32Window(window));
            return true;
        }

        /// <summary>
        /// Gets a list of windows on the specified thread.
        /// </summary>
        public static ArrayList GetThreadWindows(int threadId)
        {
            // Reuses the static topLevelWindows buffer, so this must not overlap with a
            // TopLevelWindows read.
            topLevelWindows = new ArrayList();
            EnumThreadWindows(threadId, new EnumWindowsProc(EnumerateThreadProc), 0);
            ArrayList ret = topLevelWindows;
            topLevelWindows = null;
            return ret;
        }

        /// <summary>
        /// Gets the desktop window.
        /// </summary>
        public static Win32Window DesktopWindow
        {
            get { return new Win32Window(GetDesktopWindow()); }
        }

        /// <summary>
        /// Gets the foreground window.
        /// </summary>
        public static Win32Window ForegroundWindow
        {
            get { return new Win32Window(GetForegroundWindow()); }
        }

        /// <summary>
        /// The internal callback method for GetThreadWindows.
        /// </summary>
        private static bool EnumerateThreadProc(IntPtr window, int i)
        {
            // Called once per nonchild window of the thread, only while GetThreadWindows has the
            // static list set.
            topLevelWindows.Add(new Win32Window(window));
            return true;
        }
        #endregion

        #region Public methods

        /// <summary>
        ///  Brings this window to the top level, and above its siblings.
        /// </summary>
        public void BringWindowToTop()
        {
            BringWindowToTop(window);
        }

        /// <summary>
        /// Determines if the second window is a child of the first window.
        /// </summary>
        public static bool IsChild(Win32Window parent, Win32Window window)
        {
            return IsChild(parent.window, window.window);
        }


        /// <summary>
        /// Sends the specified message to the window.
        /// </summary>
        public int SendMessage(int message, int wparam, int lparam)
        {
            return SendMessage(window, message, wparam, lparam);
        }

        /// <summary>
        /// Post the specified message to the window.
        /// </summary>
        public int PostMessage(int message, int wparam, int lparam)
        {
            return PostMessage(window, message, wparam, lparam);
        }

        /// <summary>
        /// Parent of window.
        /// </summary>
        public Win32Window Parent
        {
            get { return new Win32Window(GetParent(window)); }
        }

        /// <summary>
        /// Get the last active popup window for this window.
        /// </summary>
        public Win32Window LastActivePopup
        {
            get
            {
                IntPtr ptr = GetLastActivePopup(window);
                // GetLastActivePopup returns the window itself when it has no active popup; that
                // case is reported as a null window so callers can test IsNull.
                if (ptr == window)
                    return new Win32Window(System.IntPtr.Zero);

                return new Win32Window(ptr);
            }
        }

        /// <summary>
        /// The text associated with this window.
        /// </summary>
        public String Text
        {
            get
            {
                // The length can change between this call and GetWindowText, in which case the
                // text read back is cut to the buffer size.
                int textLen = GetWindowTextLength(window);
                // One extra slot for the terminating null; GetWindowText copies at most Capacity -
                // 1 characters, so a length of 10 needs a capacity of 11.
                StringBuilder text = new StringBuilder(textLen + 1);
                GetWindowText((int)window, text, text.Capacity);
                return text.ToString();
            }
            set
            {
                SetWindowText(window, value);
            }

        }
        /// <summary>
        /// Gets window attributes.
        /// </summary>
        public int GetWindowLong(int index)
        {
            return GetWindowLong(window, index);
        }


        /// <summary>
        /// Sets window attributes.
        /// </summary>
        public int SetWindowLong(int index, int value)
        {
            return SetWindowLong(window, index, value);
        }

        
        /// <summary>
        /// Returns the thread id of the process that owns the window.
        /// </summary>
        public int ThreadId
        {
            // Passing a null pointer skips the process id and returns only the thread id.
            get { return GetWindowThreadProcessId(window, System.IntPtr.Zero); }
        }


        /// <summary>
        /// Returns the process id of the process that owns the window.
        /// </summary>
        public int ProcessId
        {
            get
            {
                int processId = 0;
                // The process id comes back through the ref parameter; the return value, the
                // thread id, is ignored here.
                GetWindowThreadProcessId(window, ref processId);
                return processId;
            }
        }

        /// <summary>
        /// To get window text
        /// </summary>
        public static string GetWindowsText(int hwnd)
        {
            // The buffer holds up to 6,399,999 characters plus the terminator, so long editor text
            // is not cut short.
            StringBuilder T = new StringBuilder(6400000);

            GetWindowText(hwnd, T, T.Capacity);

            return T.ToString();



        }

        /// <summary>
        /// To get window handle
        /// </summary>
        public static string HwndGet(string partialTitle, int hstart, out int sqledithandle, string sql)
        {
            

            // The original arguments are kept because hstart is overwritten during the descent and
            // the fallback search must restart from the first window.
            string strpartialTitle = partialTitle;
            int strhstart = hstart;
            string strsql = sql;

           
            int hwnd;
            bool mfc = false;
            bool tabb = false;
            sqledithandle = 0;
            StringBuilder T = new StringBuilder(6400000);
            StringBuilder CL = new StringBuilder(6400000);
            string text;
            string classname = "";
            string hwtext = "";



            // 5 is GW_CHILD: the search begins at the first child of hstart.
            hwnd = GetWindow(hstart, GW_CHILD);

            while (hwnd != 0)
            {

                GetWindowText(hwnd, T, T.Capacity);

                GetClassName(hwnd, CL, CL.Capacity);

                text = T.ToString();
                classname = CL.ToString();

                // MDI containers are always entered, whatever their title, to reach the document
                // windows inside them.
                if (classname.Contains("MDIClient") || classname.Contains("EzMdiContainer"))
                {
                    hstart = hwnd;

                    hwnd = GetWindow(hstart, GW_CHILD);

                }
                else
                {
                    // A docking view is only entered when its title contains partialTitle; this
                    // sets mfc, which the GenericPane and MSPaneWindow steps require.
                    if (classname.Contains("EzMdiContainer") || classname.Contains("DockingView")) //clicking on above gives top MDIClient, DockingView
                    {
                        if (text.Contains(partialTitle))
                        {
                            mfc = true;
                            hstart = hwnd;
                            hwnd = GetWindow(hstart, GW_CHILD);
                            continue; //send it back to while with new hstart
                        }
                    }
                    // A matching GenericPane sets tabb, after which any further GenericPane is
                    // entered regardless of its title.
                    if (mfc && classname.Contains("GenericPane") && text.Contains(partialTitle))//clicking on above gives next MSPaneWindow 
                    {
                        tabb = true;

                        hstart = hwnd;
                        hwnd = GetWindow(hstart, GW_CHILD);
                    }
                    else
                    {
                        if (tabb && classname.Contains("GenericPane"))//clicking on above gives next GenericPane
                        {
                            hstart = hwnd;
                            hwnd = GetWindow(hstart, GW_CHILD);
                        }
                        else
                        {
                            // The first RichEdit20W control reached ends the search; the SQL is
                            // written only when it is not blank, but the handle and current text
                            // are returned either way.
                            if (classname.Contains("RichEdit20W"))//this is the classname used for all the Rich editbox control data values
                            {
                                if (sql.Trim().Length > 0)//set the sql to the Rich editbox control
                                {
                                    // The text returned is the control's text read before this
                                    // write, not the SQL just set.
                                    SetWindowText(hwnd, sql);
                                }

                                sqledithandle = hwnd;
                                hwtext = text;
                                break;//you found the hwnd. Go back
                            }
                            else
                            {
                                if (mfc && tabb != false && classname.Contains("MSPaneWindow"))//clicking on above gives children inside MSPaneWindow
                                {
                                    hstart = hwnd;
                                    hwnd = GetWindow(hstart, GW_CHILD);
                                }
                                else
                                {

                                    // 2 is GW_HWNDNEXT: move to the next sibling; at the last
                                    // sibling this returns 0 and the loop ends without a match.
                                    hwnd = GetWindow(hwnd, GW_HWNDNEXT);
                                }
                            }

                        }
                    }
                }




            }

            //returns a 0 for "0 = NULL" in GetWindow
            if (sqledithandle == 0)
            {
                //needed for DBAT, DOE and PE
                hwtext = HwndGet2(strpartialTitle, strhstart, out sqledithandle, strsql);
            }

            return hwtext;
        }



        /// <summary>
        ///  to get the hwnd handle for Data Studio
        /// </summary>
        public static string HwndGet2(string partialTitle, int hstart, out int sqledithandle, string sql)
        {
            int hwnd;
            bool mfc = false;
            bool tabb = false;
            bool next = false;
            sqledithandle = 0;
            StringBuilder T = new StringBuilder(6400000);
            StringBuilder CL = new StringBuilder(6400000);
            string text;
            string classname = "";
            string hwtext = "";

            hwnd = GetWindow(hstart, GW_CHILD);

            while (hwnd != 0)
            {

                GetWindowText(hwnd, T, T.Capacity);

                GetClassName(hwnd, CL, CL.Capacity);

                text = T.ToString();
                classname = CL.ToString();

                if (classname.Contains("MDIClient") || classname.Contains("EzMdiContainer"))
                {
                    hstart = hwnd;

                    hwnd = GetWindow(hstart, GW_CHILD);

                }
                else
                {
                    if (classname.Contains("EzMdiContainer") || classname.Contains("DockingView")) //clicking on above gives top MDIClient, DockingView
                    {
                        if (text.Contains(partialTitle))
                        {
                            mfc = true;
                            hstart = hwnd;
                            hwnd = GetWindow(hstart, GW_CHILD);
                            continue; //send it back to while with new hstart
                        }
                    }
                    if (mfc && classname.Contains("GenericPane") && text.Contains(partialTitle))//clicking on above gives next MSPaneWindow 
                    {
                        tabb = true;

                        hstart = hwnd;
                        hwnd = GetWindow(hstart, GW_CHILD);
                    }
                    else
                    {
                        if (tabb && classname.Contains("GenericPane"))//clicking on above gives next GenericPane
                        {
                            hstart = hwnd;
                            hwnd = GetWindow(hstart, GW_CHILD);
                        }
                        else
                        {
                            if (classname.Contains("RichEdit20W"))//this is the classname used for all the Rich editbox control data values
                            {
                                if (sql.Trim().Length > 0)//set the sql to the Rich editbox control
                                {
                                    SetWindowText(hwnd, sql);
                                }

                                sqledithandle = hwnd;
                                hwtext = text;
                                break;//you found the hwnd. Go back
                            }
                            else
                            {
                                if (mfc && tabb != false && classname.Contains("MSPaneWindow"))//clicking on above gives children inside MSPaneWindow
                                {
                                    hstart = hwnd;
                                    hwnd = GetWindow(hstart, GW_CHILD);
                                }
                                else
                                {
                                    // Unlike HwndGet, any GenericPane is entered here even before
                                    // a matching docking view, and next then lets MSPaneWindow
                                    // children be entered too.
                                    if (classname.Contains("GenericPane"))
                                    {
                                        hstart = hwnd;
                                        hwnd = GetWindow(hstart, GW_CHILD);
                                        next = true;
                                    }
                                    else
                                    {
                                        if (next && classname.Contains("MSPaneWindow"))
                                        {
                                            hstart = hwnd;
                                            hwnd = GetWindow(hstart, GW_CHILD);
                                        }
                                        else
                                        {
                                            // With no rule matching, the walk moves to the next
                                            // sibling; it never climbs back up, so siblings of an
                                            // entered parent are not visited.
                                            hwnd = GetWindow(hwnd, GW_HWNDNEXT);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns an empty string and leaves sqledithandle 0 when no rich edit control is
            // found.
            return hwtext;
        }

        #endregion
        /// <summary>
        /// Gets whether the window is minimized (iconic).
        /// </summary>
        public bool Minimized
        {
            get { return IsIconic(window); }
        }

        /// <summary>
        /// Gets whether the window is maximized (zoomed).
        /// </summary>
        public bool Maximized
        {
            get { return IsZoomed(window); }
        }

        /// <summary>
        /// Makes this window a tool window, which does not appear
        /// in the taskbar or alt-tab window.
        /// </summary>
        public void MakeToolWindow()
        {
            // Get the current extended style flags.
            int flags = this.GetWindowLong(GWL_EXSTYLE);

            // Set the style, using the updated value.
            this.SetWindowLong(GWL_EXSTYLE, (flags & ~WS_EX_APPWINDOW) | WS_EX_TOOLWINDOW);
        }

    }

}
