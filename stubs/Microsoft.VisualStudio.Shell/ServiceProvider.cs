// Stand-in for the package framework's ServiceProvider (Microsoft.VisualStudio.Shell): answers
// GetService through the shell's COM service provider (QueryService).
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Shell
{
    public class ServiceProvider : System.IServiceProvider, IDisposable
    {
        private Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider;

        public ServiceProvider(Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp)
        {
            if (sp == null)
            {
                throw new ArgumentNullException("sp");
            }
            this.serviceProvider = sp;
        }

        /// <summary>
        /// The shell's own provider: the site of the first package that was sited.
        /// </summary>
        public static ServiceProvider GlobalProvider { get; internal set; }

        public object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (serviceType == typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider))
            {
                return this.serviceProvider;
            }
            return GetService(serviceType.GUID);
        }

        /// <summary>
        /// Asks the shell for the service with this GUID; null when it has none.
        /// </summary>
        private object GetService(Guid guid)
        {
            if (this.serviceProvider == null)
            {
                return null;
            }
            Guid iid = VSConstants.IID_IUnknown;
            IntPtr unknown;
            int hr = this.serviceProvider.QueryService(ref guid, ref iid, out unknown);
            if (ErrorHandler.Failed(hr) || unknown == IntPtr.Zero)
            {
                return null;
            }
            try
            {
                return Marshal.GetObjectForIUnknown(unknown);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public void Dispose()
        {
            this.serviceProvider = null;
        }
    }
}
