using System;

namespace IBM.Data.Tools.Debugger.IDE
{
    unsafe partial class ConnectionListener
    {
        /// <summary>
        /// Releases the listener's hold on the debug processor's program. The program belongs to the
        /// debug processor, so only the pointer is dropped; NewConnection then has no program to tell.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_program = null;
        }
    }
}
