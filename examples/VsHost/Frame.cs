// VsHost: the frame of a tool window, a form that holds the pane's window (IVsWindowPane).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace VsHost
{
    static class Frame
    {
        public static IVsWindowFrame Of(Shell shell, IVsWindowPane pane, string caption)
        {
            Form form = new Form { Text = caption ?? "", Width = 640, Height = 400 };
            Dictionary<int, object> properties = new Dictionary<int, object>();
            bool created = false;
            return StandIn.Of<IVsWindowFrame>(
                ("Show", a =>
                {
                    if (!created && pane != null)
                    {
                        ErrorHandler.ThrowOnFailure(pane.SetSite(shell));
                        IntPtr hwnd;
                        ErrorHandler.ThrowOnFailure(pane.CreatePaneWindow(form.Handle, 0, 0, form.ClientSize.Width, form.ClientSize.Height, out hwnd));
                        Control window = Control.FromHandle(hwnd);
                        if (window != null)
                        {
                            window.Dock = DockStyle.Fill;
                        }
                        form.FormClosed += (sender, e) => pane.ClosePane();
                    }
                    created = true;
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
        }
    }
}
