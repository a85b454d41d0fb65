/*
 * Supplies the exception thrown when no command builder exists for a server's platform and
 * version.
 */
using System;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Tasks
{
    // Thrown when debugging is not supported for the server platform or version.
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DebuggingNotSupportedException : Exception
    {
        /// <summary>
        /// The message comes from CNLS.loadString with a fixed key.
        /// </summary>
        public DebuggingNotSupportedException()
            : base(CNLS.loadString("DB2VDBTK_DEBUGGING_NOT_SUPPORTED_FOR_PLATFORM"))
        {
        }
    }
}
