// Stand-in for the package framework's WindowPane (Microsoft.VisualStudio.Shell): a pane whose
// Windows Forms control the shell puts into one of its frames (IVsWindowPane).
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
    public abstract class WindowPane : IVsWindowPane, System.IServiceProvider, IDisposable
    {
        private System.IServiceProvider provider;
        private ServiceProvider site;

        protected WindowPane(System.IServiceProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// The control the pane shows.
        /// </summary>
        public virtual IWin32Window Window
        {
            get { return null; }
        }

        /// <summary>
        /// Answers from the shell's site of the pane once it has one, else from the provider the
        /// pane was made with.
        /// </summary>
        protected virtual object GetService(Type serviceType)
        {
            if (this.site != null)
            {
                return this.site.GetService(serviceType);
            }
            return this.provider == null ? null : this.provider.GetService(serviceType);
        }

        object System.IServiceProvider.GetService(Type serviceType)
        {
            return GetService(serviceType);
        }

        /// <summary>
        /// A key message the shell offers the pane before its own handling; true when the pane
        /// used it.
        /// </summary>
        protected virtual bool PreProcessMessage(ref Message m)
        {
            Control control = Window as Control;
            return control != null && control.PreProcessMessage(ref m);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Control control = Window as Control;
                if (control != null)
                {
                    control.Dispose();
                }
                if (this.site != null)
                {
                    this.site.Dispose();
                    this.site = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #region IVsWindowPane

        int IVsWindowPane.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            this.site = psp == null ? null : new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
        {
            hwnd = IntPtr.Zero;
            Control control = Window as Control;
            if (control == null)
            {
                return VSConstants.E_FAIL;
            }
            Win32Methods.SetParent(control.Handle, hwndParent);
            control.SetBounds(x, y, cx, cy);
            control.Visible = true;
            hwnd = control.Handle;
            return VSConstants.S_OK;
        }

        int IVsWindowPane.GetDefaultSize(SIZE[] pSize)
        {
            Control control = Window as Control;
            if (control == null || pSize == null || pSize.Length == 0)
            {
                return VSConstants.E_FAIL;
            }
            pSize[0].cx = control.Width;
            pSize[0].cy = control.Height;
            return VSConstants.S_OK;
        }

        int IVsWindowPane.ClosePane()
        {
            Dispose(true);
            return VSConstants.S_OK;
        }

        // The pane keeps no view state.
        int IVsWindowPane.LoadViewState(IStream pStream)
        {
            return VSConstants.S_OK;
        }

        int IVsWindowPane.SaveViewState(IStream pStream)
        {
            return VSConstants.S_OK;
        }

        int IVsWindowPane.TranslateAccelerator(MSG[] lpmsg)
        {
            Message m = Message.Create(lpmsg[0].hwnd, (int)lpmsg[0].message, lpmsg[0].wParam, lpmsg[0].lParam);
            return PreProcessMessage(ref m) ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        #endregion
    }
}
