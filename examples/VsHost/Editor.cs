// VsHost: Visual Studio's text editor, as the designers' code views use it: a text buffer
// (VsTextBuffer) is the text of a text box, and a code window (VsCodeWindow) shows its buffer's text box;
// a file opened (ItemOperations.OpenFile) is shown in a text box of its own window.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VsHost
{
    /// <summary>
    /// A code window finds its buffer's text box in boxes when SetBuffer is called, so the buffer
    /// must be made first. SetBuffer must also come before any view call or CreatePaneWindow, since
    /// those read shown.
    /// </summary>
    static class Editor
    {
        // Each buffer's text box (by reference: a stand-in answers no Equals).
        private static readonly List<Tuple<object, TextBox>> boxes = new List<Tuple<object, TextBox>>();

        public static object Make(Guid classId)
        {
            // Text buffers and code windows are told apart by the class id's GUID; any other id
            // gives null.
            if (classId == typeof(VsTextBufferClass).GUID)
            {
                TextBox box = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, AcceptsTab = true, WordWrap = false };
                // Holds the buffer's state flags as last set; only the user read-only bit has an
                // effect, on the text box.
                uint state = 0;
                // Lines and columns are 0-based and count only '\n' as a line break, so with
                // "\r\n" the '\r' is the last column of its line. GetLastLineIndex places the end
                // of the text, giving the last line and its length.
                IVsTextLines buffer = StandIn.Of<IVsTextLines>(
                    ("InitializeContent", a => { box.Text = (string)a[0]; return VSConstants.S_OK; }),
                    ("GetLastLineIndex", a => { Place(box.Text, box.Text.Length, out a[0], out a[1]); return VSConstants.S_OK; }),
                    ("GetLineText", a => { int start = Offset(box.Text, (int)a[0], (int)a[1]); a[4] = box.Text.Substring(start, Offset(box.Text, (int)a[2], (int)a[3]) - start); return VSConstants.S_OK; }),
                    ("GetLineIndexOfPosition", a => { Place(box.Text, (int)a[0], out a[1], out a[2]); return VSConstants.S_OK; }),
                    ("ReplaceLines", a =>
                    {
                        // Both line/column pairs become offsets. In "ab\ncd", the pair
                        // (0,1)..(1,1) spans offsets 1 to 4, so replacing it with "X" leaves
                        // "aXd".
                        int start = Offset(box.Text, (int)a[0], (int)a[1]), end = Offset(box.Text, (int)a[2], (int)a[3]);
                        // a[4] points at UTF-16 text and a[5] is its character count.
                        box.Text = box.Text.Substring(0, start) + Marshal.PtrToStringUni((IntPtr)a[4], (int)a[5]) + box.Text.Substring(end);
                        return VSConstants.S_OK;
                    }),
                    ("GetStateFlags", a => { a[0] = state; return VSConstants.S_OK; }),
                    ("SetStateFlags", a => { state = (uint)a[0]; box.ReadOnly = (state & (uint)BUFFERSTATEFLAGS.BSF_USER_READONLY) != 0; return VSConstants.S_OK; }),
                    ("SetLanguageServiceID", a => VSConstants.S_OK));
                // Each pair holds the buffer object itself, and Find compares by reference.
                boxes.Add(Tuple.Create((object)buffer, box));
                return buffer;
            }
            if (classId == typeof(VsCodeWindowClass).GUID)
            {
                TextBox shown = null;
                IVsTextView view = StandIn.Of<IVsTextView>(
                    ("SendExplicitFocus", a => { shown.Focus(); return VSConstants.S_OK; }),
                    ("GetSelectedText", a => { a[0] = shown.SelectedText; return VSConstants.S_OK; }),
                    ("GetSelection", a =>
                    {
                        // The selection's start and end offsets are each turned into a line and
                        // column for the four out arguments.
                        Place(shown.Text, shown.SelectionStart, out a[0], out a[1]);
                        Place(shown.Text, shown.SelectionStart + shown.SelectionLength, out a[2], out a[3]);
                        return VSConstants.S_OK;
                    }));
                return StandIn.Of<IVsCodeWindow>(
                    ("SetBuffer", a => { shown = boxes.Find(b => ReferenceEquals(b.Item1, a[0])).Item2; return VSConstants.S_OK; }),
                    ("GetPrimaryView", a => { a[0] = view; return VSConstants.S_OK; }),
                    // The window pane (IVsWindowPane) and its commands (IOleCommandTarget).
                    ("SetSite", a => VSConstants.S_OK),
                    ("CreatePaneWindow", a =>
                    {
                        // The parent is the control for the handle given. Dock Fill then sizes the
                        // box to that parent, so the bounds given last only until the box is
                        // added.
                        Control parent = Control.FromHandle((IntPtr)a[0]);
                        shown.Bounds = new System.Drawing.Rectangle((int)a[1], (int)a[2], (int)a[3], (int)a[4]);
                        shown.Dock = DockStyle.Fill;
                        parent.Controls.Add(shown);
                        a[5] = shown.Handle;
                        return VSConstants.S_OK;
                    }),
                    ("GetDefaultSize", a => VSConstants.E_NOTIMPL),
                    ("ClosePane", a => VSConstants.S_OK),
                    ("LoadViewState", a => VSConstants.S_OK),
                    ("SaveViewState", a => VSConstants.S_OK),
                    ("TranslateAccelerator", a => VSConstants.S_FALSE),
                    ("QueryStatus", a => (int)Constants.OLECMDERR_E_NOTSUPPORTED),
                    ("Exec", a => (int)Constants.OLECMDERR_E_NOTSUPPORTED));
            }
            return null;
        }

        /// <summary>A file opened in the editor (ItemOperations.OpenFile): its text in a window of its own.</summary>
        public static EnvDTE.Window Open(string fileName)
        {
            // Backslashes become '/' so a Windows-style path still yields its file name where only
            // '/' separates directories.
            Form form = new Form { Text = System.IO.Path.GetFileName(fileName.Replace('\\', '/')), Width = 640, Height = 400 };
            form.Controls.Add(new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = System.IO.File.ReadAllText(fileName) });
            form.Show();
            Console.WriteLine("editor: {0} opened", fileName);
            // No automation window is built for the opened file; the caller receives null.
            return null;
        }

        // The character offset of a line and column of the text, and back.
        private static int Offset(string text, int line, int column)
        {
            int offset = 0;
            for (; line > 0; line--)
            {
                offset = text.IndexOf('\n', offset) + 1;
            }
            return offset + column;
        }

        private static void Place(string text, int offset, out object line, out object column)
        {
            int lineStart = offset == 0 ? 0 : text.LastIndexOf('\n', offset - 1) + 1;
            line = text.Substring(0, lineStart).Split('\n').Length - 1;
            column = offset - lineStart;
        }
    }
}
