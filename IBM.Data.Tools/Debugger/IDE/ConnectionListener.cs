/*
 * Hands each new debug connection's two strings to native debugger state held through an unmanaged
 * pointer, and gives callers a public Dispose that runs the Dispose(true) cleanup path and then
 * suppresses finalization.
 */
using System;
using common;
using System.Diagnostics;
using DEBUGPROCESSORLib;

namespace IBM.Data.Tools.Debugger.IDE
{
    unsafe partial class ConnectionListener : IConnectionListener, IDisposable
    {
        /// <summary>
        /// Unmanaged pointer that every NewConnection call passes on unchanged.
        /// </summary>
        private CProgramUnified* m_program;
        /// <summary>
        /// <see cref="IBM.Data.Tools.Debugger.IDE.IConnectionListener.NewConnection"/>
        /// </summary>
        /// <param name="debugInfo"><see cref="IBM.Data.Tools.Debugger.IDE.IConnectionListener.NewConnection"/></param>
        /// <param name="connectionString"><see cref="IBM.Data.Tools.Debugger.IDE.IConnectionListener.NewConnection"/></param>
        public virtual void NewConnection(String debugInfo, String connectionString)
        {
            // The method returns nothing and checks no result.
            ComHelper.SetOprGlobalConnectionString(m_program, debugInfo, connectionString);
        }


        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Disable finalize
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
