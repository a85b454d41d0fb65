// Stand-in for the package framework's ErrorHandler (Microsoft.VisualStudio): tells success from
// failure of an HRESULT and turns a failing one into the exception it stands for.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio
{
    public static class ErrorHandler
    {
        public static bool Succeeded(int hr)
        {
            return hr >= 0;
        }

        public static bool Failed(int hr)
        {
            return hr < 0;
        }

        /// <summary>
        /// Throws a COMException carrying a failing HRESULT; returns hr otherwise.
        /// </summary>
        public static int ThrowOnFailure(int hr)
        {
            if (Failed(hr))
            {
                Exception known = Marshal.GetExceptionForHR(hr);
                throw new COMException(known != null ? known.Message : null, hr);
            }
            return hr;
        }
    }
}
