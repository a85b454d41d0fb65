// VsHost: the frame of a tool window, a form that holds the pane's window (IVsWindowPane); the
// document window shown last is the active one, into which a job types and whose toolbar buttons it
// presses. A tool window shown is the automation model's active window (DTE.ActiveWindow) while it
// is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VsHost
{
    static class Frame
    {
        private static IVsWindowPane activePane;
        private static Form activeForm;
        private static EnvDTE.Window activeWindow;

        /// <summary>The tool window shown last, while it is shown (else null).</summary>
        public static EnvDTE.Window ActiveWindow
        {
            get { return activeWindow; }
        }

        /// <summary>
        /// The automation model's window (EnvDTE.Window) on a form: its place and size, and Close, which
        /// hides it as Visual Studio does a tool window's (its pane stays, to be shown again).
        /// </summary>
        public static EnvDTE.Window Window(Form form)
        {
            return StandIn.Of<EnvDTE.Window>(
                ("get_Left", a => form.Left), ("set_Left", a => { form.Left = (int)a[0]; return null; }),
                ("get_Top", a => form.Top), ("set_Top", a => { form.Top = (int)a[0]; return null; }),
                ("get_Width", a => form.Width), ("set_Width", a => { form.Width = (int)a[0]; return null; }),
                ("get_Height", a => form.Height), ("set_Height", a => { form.Height = (int)a[0]; return null; }),
                // A frame's form is a window of its own: it floats.
                ("set_IsFloating", a => null),
                // As closing VsHost's last window does, closing one that leaves none shown ends VsHost's run.
                ("Close", a =>
                {
                    form.Hide();
                    if (!Application.OpenForms.Cast<Form>().Any(f => f.Visible)) Application.ExitThread();
                    return null;
                }));
        }

        /// <summary>
        /// Types the text into the active document's window (its first text box that takes text),
        /// as a user does.
        /// </summary>
        public static void Type(string text)
        {
            TextBoxBase box = activeForm == null ? null : Controls(activeForm).OfType<TextBoxBase>().FirstOrDefault(b => b.Visible && !b.ReadOnly);
            if (box != null)
            {
                box.Focus();
                box.Text = text;
            }
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        /// <summary>
        /// Presses a toolbar button (a command of the set), as the shell routes it: its state is the
        /// first target's that supports it (the active document's window, then the package), and
        /// when it is shown and enabled it goes down the same targets until one takes it.
        /// </summary>
        public static string Press(Guid set, uint id, IOleCommandTarget package)
        {
            Application.DoEvents();
            IOleCommandTarget[] targets = new[] { activePane as IOleCommandTarget, package }.Where(t => t != null).ToArray();
            uint state = 0;
            foreach (IOleCommandTarget target in targets)
            {
                Guid group = set;
                OLECMD[] command = { new OLECMD { cmdID = id } };
                if (ErrorHandler.Succeeded(target.QueryStatus(ref group, 1, command, IntPtr.Zero)) && (command[0].cmdf & (uint)OLECMDF.OLECMDF_SUPPORTED) != 0)
                {
                    state = command[0].cmdf;
                    break;
                }
            }
            if ((state & (uint)OLECMDF.OLECMDF_ENABLED) == 0 || (state & (uint)OLECMDF.OLECMDF_INVISIBLE) != 0)
            {
                return "hidden or disabled";
            }
            foreach (IOleCommandTarget target in targets)
            {
                Guid group = set;
                // A target that does not take the command passes it on.
                int hr = target.Exec(ref group, id, 0, IntPtr.Zero, IntPtr.Zero);
                if (hr != (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED && hr != (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP)
                {
                    return string.Format("pressed (0x{0:X8})", hr);
                }
            }
            return "no window or package supports it";
        }
        public static IVsWindowFrame Of(Shell shell, IVsWindowPane pane, string caption, Guid? logicalView = null, IVsPersistDocData document = null)
        {
            Form form = new Form { Text = caption ?? "", Width = 640, Height = 400, KeyPreview = document != null };
            // A tool window is the active window while it is shown.
            if (logicalView == null)
            {
                EnvDTE.Window window = Window(form);
                form.VisibleChanged += (sender, e) =>
                {
                    if (form.Visible) activeWindow = window;
                    else if (activeWindow == window) activeWindow = null;
                };
            }
            // Ctrl+S saves the window's document, as File > Save does.
            form.KeyDown += (sender, e) =>
            {
                string name;
                int cancelled;
                if (document != null && e.KeyData == (Keys.Control | Keys.S)) ErrorHandler.ThrowOnFailure(document.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out name, out cancelled));
            };
            Dictionary<int, object> properties = new Dictionary<int, object>();
            bool created = false;
            IVsWindowFrame frame = null;
            // The pane's site is the shell's, and answers the pane's frame (this one) too. Both are sited when the
            // frame is made.
            Action site = () => ErrorHandler.ThrowOnFailure(
                pane.SetSite(StandIn.Of<IOleServiceProvider>(("QueryService", b =>
                {
                    Guid sid = (Guid)b[0], iid = (Guid)b[1];
                    IntPtr p;
                    if (sid != typeof(IVsWindowFrame).GUID && sid != typeof(SVsWindowFrame).GUID) { int hr = shell.QueryService(ref sid, ref iid, out p); b[2] = p; return hr; }
                    b[2] = Marshal.GetIUnknownForObject(frame);
                    return VSConstants.S_OK;
                }))));
            // The pane's window is made in the frame's form: a tool window's when its frame is made (its
            // control may be used before it is first shown), a document's when it is first shown.
            Action create = () =>
            {
                if (!created && pane != null)
                {
                    if (logicalView == null)
                    {
                        site();
                    }
                    IntPtr hwnd;
                    ErrorHandler.ThrowOnFailure(pane.CreatePaneWindow(form.Handle, 0, 0, form.ClientSize.Width, form.ClientSize.Height, out hwnd));
                    Control window = Control.FromHandle(hwnd);
                    if (window != null)
                    {
                        window.Dock = DockStyle.Fill;
                    }
                    form.FormClosed += (sender, e) => pane.ClosePane();
                    // A document of several views shows the one it was opened in.
                    IVsMultiViewDocumentView views = pane as IVsMultiViewDocumentView;
                    if (logicalView != null && views != null)
                    {
                        Guid view = logicalView.Value;
                        ErrorHandler.ThrowOnFailure(views.ActivateLogicalView(ref view));
                    }
                }
                created = true;
            };
            frame = StandIn.Of<IVsWindowFrame>(
                ("Show", a =>
                {
                    create();
                    form.Show();
                    // A document's window shown is the active one, whose commands the shell routes first.
                    if (document != null)
                    {
                        activePane = pane;
                        activeForm = form;
                        // The running document table polls a document for its state once the shell is idle: the
                        // designers compare their later changes (a routine's body) with what they have then.
                        EventHandler poll = null;
                        poll = (sender, e) => { Application.Idle -= poll; int dirty; document.IsDocDataDirty(out dirty); };
                        Application.Idle += poll;
                    }
                    return VSConstants.S_OK;
                }),
                ("Hide", a => { form.Hide(); return VSConstants.S_OK; }),
                ("CloseFrame", a => { form.Close(); return VSConstants.S_OK; }),
                ("IsVisible", a => form.Visible ? VSConstants.S_OK : VSConstants.S_FALSE),
                ("SetProperty", a =>
                {
                    properties[(int)a[0]] = a[1];
                    if ((int)a[0] == (int)__VSFPROPID.VSFPROPID_Caption)
                    {
                        form.Text = (string)a[1];
                    }
                    return VSConstants.S_OK;
                }),
                ("GetProperty", a =>
                {
                    object value;
                    bool known = properties.TryGetValue((int)a[0], out value);
                    a[1] = value;
                    return known ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
                }),
                ("SetGuidProperty", a => { properties[(int)a[0]] = a[1]; return VSConstants.S_OK; }));
            if (logicalView != null && pane != null)
            {
                site();
            }
            else
            {
                create();
            }
            return frame;
        }
    }
}
