// VsHost: the frame of a tool window, a form that holds the pane's window (IVsWindowPane).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VsHost
{
    static class Frame
    {
        public static IVsWindowFrame Of(Shell shell, IVsWindowPane pane, string caption, Guid? logicalView = null, IVsPersistDocData document = null)
        {
            Form form = new Form { Text = caption ?? "", Width = 640, Height = 400, KeyPreview = document != null };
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
