/*
 * A user control that hosts a Visual Studio code window over a text buffer; the window is created
 * only when the control's handle is created. Until then, text passed to SetText is kept in
 * m_pendingText and copied into the buffer once the window exists. Every text edit goes through
 * replace, which calls the buffer's ReplaceLines. Selection and focus go through the primary text
 * view. Shell commands and IVsWindowPane calls are passed on to the inner code window when it
 * exists; otherwise they return a neutral result. ClosePane drops the window but keeps the buffer,
 * so a handle created later builds a new window over the same text.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IBM.Data.Tools.GUI.Designers.Canvas;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// A Visual Studio code window in a designer's view: the multi-view editor puts one in place of
    /// each IBMVSIDECodeEditor of a view, over the editor's text buffer. The text, the selection
    /// and the buffer's state are read and set through the buffer and the code window's view;
    /// commands go to the code window.
    /// </summary>
    public class CodeView : UserControl, IOleCommandTarget, IVsWindowPane
    {
        /// <summary>
        /// Its service provider, when present, sites the buffer and the code window; otherwise the
        /// package's provider is used.
        /// </summary>
        internal MultiViewEditor m_mvEditor;
        /// <summary>
        /// The multi-view editor may set this before the handle is created so the window shows the
        /// designer's buffer; if it stays null, createTheCodeWindow makes a private buffer.
        /// </summary>
        internal IVsTextLines m_vsTextLines;
        internal IVsCodeWindow m_vsCodeWindow;
        /// <summary>
        /// Null until the window exists and after ClosePane; QueryStatus and Exec then report the
        /// command as not supported.
        /// </summary>
        internal IOleCommandTarget m_codeWindowCmdTarg;
        private IVsTextView m_textView;
        /// <summary>
        /// Zero until the window exists and again after ClosePane; OnResize and HasFocus check it
        /// before using the window.
        /// </summary>
        private IntPtr m_hwndCodeWindow = IntPtr.Zero;
        private string m_f1HelpKeyword;
        private string m_intelliSenseConnectionName;
        // The text set before there is a buffer; it goes into the buffer when the window is made.
        private string m_pendingText;
        public string TitleCaption;

        public CodeView()
        {
        }

        #region The code window

        /// <summary>
        /// The code window is made over the buffer when the control gets its window.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            createTheCodeWindow();
        }

        private void createTheCodeWindow()
        {
            // Returning early when a window already exists stops a recreated handle from making a
            // second one; without the package instance no window is made and text stays pending.
            if (m_vsCodeWindow != null || IBMDesFMPkg.Instance == null)
                return;
            ILocalRegistry registry = (ILocalRegistry)IBMDesFMPkg.Instance.GetService(typeof(ILocalRegistry));
            if (registry == null)
                return;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider site = (m_mvEditor != null && m_mvEditor.m_vsServiceProvider != null) ? m_mvEditor.m_vsServiceProvider : IBMDesFMPkg.ServiceProvider;
            Guid riid;
            IntPtr ptr;
            if (m_vsTextLines == null)
            {
                // A code view of its own (not a designer window's) gets a buffer of its own.
                riid = typeof(IVsTextLines).GUID;
                // GetObjectForIUnknown gives a runtime wrapper that holds its own reference, so
                // the reference returned by CreateInstance is released in finally.
                ErrorHandler.ThrowOnFailure(registry.CreateInstance(typeof(VsTextBufferClass).GUID, null, ref riid, (uint)CLSCTX.CLSCTX_INPROC_SERVER, out ptr));
                try
                {
                    m_vsTextLines = (IVsTextLines)Marshal.GetObjectForIUnknown(ptr);
                }
                finally
                {
                    Marshal.Release(ptr);
                }
                // The buffer is sited with the same provider as the window before its content is
                // set to empty.
                IObjectWithSite withSite = m_vsTextLines as IObjectWithSite;
                if (withSite != null && site != null)
                    withSite.SetSite(site);
                ErrorHandler.ThrowOnFailure(m_vsTextLines.InitializeContent("", 0));
            }
            riid = typeof(IVsCodeWindow).GUID;
            ErrorHandler.ThrowOnFailure(registry.CreateInstance(typeof(VsCodeWindowClass).GUID, null, ref riid, (uint)CLSCTX.CLSCTX_INPROC_SERVER, out ptr));
            try
            {
                m_vsCodeWindow = (IVsCodeWindow)Marshal.GetObjectForIUnknown(ptr);
            }
            finally
            {
                Marshal.Release(ptr);
            }
            // The buffer is attached before the pane window is created, so the window opens
            // showing this buffer.
            ErrorHandler.ThrowOnFailure(m_vsCodeWindow.SetBuffer(m_vsTextLines));
            IVsWindowPane pane = (IVsWindowPane)m_vsCodeWindow;
            if (site != null)
                ErrorHandler.ThrowOnFailure(pane.SetSite(site));
            // The code window becomes a child of this control at its full size; OnResize keeps the
            // two sizes matched.
            ErrorHandler.ThrowOnFailure(pane.CreatePaneWindow(this.Handle, 0, 0, this.Width, this.Height, out m_hwndCodeWindow));
            m_codeWindowCmdTarg = m_vsCodeWindow as IOleCommandTarget;
            m_vsCodeWindow.GetPrimaryView(out m_textView);
            // Text set before the window existed is written in only now, when a buffer certainly
            // exists.
            if (m_pendingText != null)
            {
                SetText(m_pendingText);
                m_pendingText = null;
            }
        }

        /// <summary>
        /// The primary text view of the code window; null before the window is made.
        /// </summary>
        internal IVsTextView TextView
        {
            get { return m_textView; }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (m_hwndCodeWindow != IntPtr.Zero)
                User32.MoveWindow(m_hwndCodeWindow, 0, 0, this.Width, this.Height, true);
        }

        /// <summary>
        /// True while the code window (or this control) has the keyboard focus.
        /// </summary>
        public bool HasFocus
        {
            get
            {
                // ContainsFocus covers Windows Forms children; the native code window is checked
                // through its handle.
                if (this.ContainsFocus)
                    return true;
                IntPtr focus = User32.GetFocus();
                return m_hwndCodeWindow != IntPtr.Zero && focus != IntPtr.Zero &&
                    (focus == m_hwndCodeWindow || User32.IsChild(m_hwndCodeWindow, focus));
            }
        }

        /// <summary>
        /// This hides Control.Focus instead of overriding it, so only calls made through a CodeView
        /// reference reach this method.
        /// </summary>
        public new void Focus()
        {
            if (m_textView != null)
                m_textView.SendExplicitFocus();
            else
                base.Focus();
        }

        /// <summary>
        /// Gives the code window the focus, so that the shell's commands (formatting) act on it.
        /// </summary>
        public void PrepareToShowServerExplorer()
        {
            if (m_textView != null)
                m_textView.SendExplicitFocus();
        }

        #endregion The code window

        #region Text

        public string GetText()
        {
            // Before a buffer exists, the pending text is returned, or an empty string if there is
            // none.
            if (m_vsTextLines == null)
                return m_pendingText == null ? "" : m_pendingText;
            int lastLine, lastIndex;
            ErrorHandler.ThrowOnFailure(m_vsTextLines.GetLastLineIndex(out lastLine, out lastIndex));
            string text;
            ErrorHandler.ThrowOnFailure(m_vsTextLines.GetLineText(0, 0, lastLine, lastIndex, out text));
            return text;
        }

        public void SetText(string text)
        {
            if (m_vsTextLines == null)
            {
                // The text is kept and written in when createTheCodeWindow runs.
                m_pendingText = text;
                return;
            }
            int lastLine, lastIndex;
            ErrorHandler.ThrowOnFailure(m_vsTextLines.GetLastLineIndex(out lastLine, out lastIndex));
            replace(0, 0, lastLine, lastIndex, text);
        }

        /// <summary>
        /// Inserts the text at the line and column.
        /// </summary>
        public void InsertText(string text, int line, int column)
        {
            // A span that starts and ends at the same point removes nothing, so the call only
            // inserts.
            replace(line, column, line, column, text);
        }

        /// <summary>
        /// Removes the text between the two character positions.
        /// </summary>
        public void RemoveText(int startPosition, int endPosition)
        {
            // Unlike SetText, nothing is stored for later when there is no buffer.
            if (m_vsTextLines == null)
                return;
            int startLine, startColumn, endLine, endColumn;
            // The character offsets are converted to line and column positions, because
            // ReplaceLines works in those.
            ErrorHandler.ThrowOnFailure(m_vsTextLines.GetLineIndexOfPosition(startPosition, out startLine, out startColumn));
            ErrorHandler.ThrowOnFailure(m_vsTextLines.GetLineIndexOfPosition(endPosition, out endLine, out endColumn));
            replace(startLine, startColumn, endLine, endColumn, "");
        }

        /// <summary>
        /// Shows the whole source of an Informix routine in place of its body.
        /// </summary>
        public void SetIDSText(string source)
        {
            SetText(source);
        }

        /// <summary>
        /// Puts the routine's body back in place of its whole source.
        /// </summary>
        public void RemoveIDSText(string body)
        {
            SetText(body);
        }

        public string GetSelectedText()
        {
            // Returns null before the code window exists.
            if (m_textView == null)
                return null;
            string text;
            ErrorHandler.ThrowOnFailure(m_textView.GetSelectedText(out text));
            return text;
        }

        public void ReplaceSelectedText(string text)
        {
            if (m_textView == null)
                return;
            int anchorLine, anchorColumn, endLine, endColumn;
            ErrorHandler.ThrowOnFailure(m_textView.GetSelection(out anchorLine, out anchorColumn, out endLine, out endColumn));
            // When the user selects backwards, the anchor comes after the end point; the two are
            // swapped so the span starts first, for example anchor (3,5) and end (1,0) replace
            // (1,0)–(3,5).
            if (anchorLine > endLine || (anchorLine == endLine && anchorColumn > endColumn))
                replace(endLine, endColumn, anchorLine, anchorColumn, text);
            else
                replace(anchorLine, anchorColumn, endLine, endColumn, text);
        }

        private void replace(int startLine, int startColumn, int endLine, int endColumn, string text)
        {
            if (m_vsTextLines == null)
                return;
            // Null is treated as empty, so the call then only deletes the span.
            if (text == null)
                text = "";
            // ReplaceLines takes an unmanaged UTF-16 pointer and a character count that matches
            // text.Length; the copy is freed in finally even when the call throws.
            IntPtr pText = Marshal.StringToCoTaskMemUni(text);
            try
            {
                // The changed-span result is required by the call but is not used.
                TextSpan[] changed = new TextSpan[1];
                ErrorHandler.ThrowOnFailure(m_vsTextLines.ReplaceLines(startLine, startColumn, endLine, endColumn, pText, text.Length, changed));
            }
            finally
            {
                Marshal.FreeCoTaskMem(pText);
            }
        }

        #endregion Text

        #region Buffer state

        public void SetReadOnly(bool readOnly)
        {
            if (m_vsTextLines == null)
                return;
            uint flags;
            ErrorHandler.ThrowOnFailure(m_vsTextLines.GetStateFlags(out flags));
            // Only the user read-only bit is changed; the other state flags are written back as
            // they were read.
            if (readOnly)
                flags |= (uint)BUFFERSTATEFLAGS.BSF_USER_READONLY;
            else
                flags &= ~(uint)BUFFERSTATEFLAGS.BSF_USER_READONLY;
            ErrorHandler.ThrowOnFailure(m_vsTextLines.SetStateFlags(flags));
        }

        public void SetLanguageService(Guid languageServiceGuid)
        {
            if (m_vsTextLines != null)
                ErrorHandler.ThrowOnFailure(m_vsTextLines.SetLanguageServiceID(ref languageServiceGuid));
        }

        /// <summary>
        /// The buffer is known by the designer's moniker.
        /// </summary>
        public void SetMoniker(string moniker)
        {
            // With no buffer, the cast gives null and the moniker is not set.
            IVsUserData userData = m_vsTextLines as IVsUserData;
            if (userData == null)
                return;
            // The buffer's moniker key of the text manager's user data.
            Guid key = new Guid("978A8E17-4DF8-432A-9623-D530A26452BC");
            ErrorHandler.ThrowOnFailure(userData.SetData(ref key, moniker));
        }

        public void SetF1HelpKeyword(string keyword)
        {
            m_f1HelpKeyword = keyword;
        }

        public string F1HelpKeyword
        {
            get { return m_f1HelpKeyword; }
        }

        /// <summary>
        /// The connection whose objects the editor's IntelliSense offers.
        /// </summary>
        public void SetIntelliSenseConnectionName(string connectionName)
        {
            m_intelliSenseConnectionName = connectionName;
        }

        public string IntelliSenseConnectionName
        {
            get { return m_intelliSenseConnectionName; }
        }

        #endregion Buffer state

        #region IOleCommandTarget and IVsWindowPane

        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (m_codeWindowCmdTarg == null)
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            return m_codeWindowCmdTarg.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (m_codeWindowCmdTarg == null)
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            return m_codeWindowCmdTarg.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }

        int IVsWindowPane.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            // The IVsWindowPane members forward to the inner code window when it exists; otherwise
            // they report success without doing anything.
            IVsWindowPane pane = m_vsCodeWindow as IVsWindowPane;
            return pane == null ? VSConstants.S_OK : pane.SetSite(psp);
        }

        int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
        {
            // Reading Handle creates the control's window if it does not exist yet, which raises
            // OnHandleCreated and so builds the code window inside it.
            User32.SetParent(this.Handle, hwndParent);
            this.Bounds = new System.Drawing.Rectangle(x, y, cx, cy);
            hwnd = this.Handle;
            return VSConstants.S_OK;
        }

        int IVsWindowPane.GetDefaultSize(SIZE[] pSize)
        {
            if (pSize != null && pSize.Length >= 1)
            {
                pSize[0].cx = this.Width;
                pSize[0].cy = this.Height;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Closes the code window.
        /// </summary>
        public int ClosePane()
        {
            // The fields are cleared whatever the inner pane returns; m_vsTextLines is kept, so
            // the buffer's text survives.
            IVsWindowPane pane = m_vsCodeWindow as IVsWindowPane;
            int hr = VSConstants.S_OK;
            if (pane != null)
                hr = pane.ClosePane();
            m_vsCodeWindow = null;
            m_codeWindowCmdTarg = null;
            m_textView = null;
            m_hwndCodeWindow = IntPtr.Zero;
            return hr;
        }

        int IVsWindowPane.LoadViewState(IStream pStream)
        {
            IVsWindowPane pane = m_vsCodeWindow as IVsWindowPane;
            return pane == null ? VSConstants.S_OK : pane.LoadViewState(pStream);
        }

        int IVsWindowPane.SaveViewState(IStream pStream)
        {
            IVsWindowPane pane = m_vsCodeWindow as IVsWindowPane;
            return pane == null ? VSConstants.S_OK : pane.SaveViewState(pStream);
        }

        int IVsWindowPane.TranslateAccelerator(MSG[] lpmsg)
        {
            IVsWindowPane pane = m_vsCodeWindow as IVsWindowPane;
            // S_FALSE tells the caller the key was not handled when there is no window.
            return pane == null ? VSConstants.S_FALSE : pane.TranslateAccelerator(lpmsg);
        }

        #endregion IOleCommandTarget and IVsWindowPane
    }
}
