/*
 * A plain Exception subclass, hidden from COM, whose only member passes its message to the base
 * constructor.
 */
#pragma warning disable 1591

namespace IBM.Data.Tools.CommandManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class RouterRuntimeException : Exception
    {
        public RouterRuntimeException(string message) : base(message)
        {
        }
    }
}

#pragma warning restore 1591
