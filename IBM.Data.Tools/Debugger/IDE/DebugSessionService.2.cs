/*
 * A process-wide singleton that passes DB2 SQL debug connection requests to whichever
 * IConnectionListener is registered. Setting ConnectionListener disposes the previous listener
 * and, if no listener thread is running, starts a background thread. That thread loops: it fetches
 * a "cookie connectionString" pair through DB2ConnPool, splits and cleans it, and calls
 * NewConnection on the current listener. It exits once the listener is set to null, clearing its
 * own thread field so a later listener starts a fresh thread. DebugInfoString pushes debug
 * information to DB2ConnPool separately. m_lock guards both the listener and the thread field.
 */
using System;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;

using Microsoft.Win32;
using System.Runtime.InteropServices;

using IBM.Data.DB2;

namespace IBM.Data.Tools.Debugger.IDE
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DebugSessionService
    {
        /// <summary>
        /// Guards m_listener and m_connectionListenerThread, which are shared between the property
        /// setters and the listener thread.
        /// </summary>
        private object m_lock = new object();

        // singleton constructor code
        private DebugSessionService()
        {
            IBM.Data.Tools.db2vutlx.TraceScope t = new IBM.Data.Tools.db2vutlx.TraceScope("DebugSessionService-constructor",
                    IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.Service,
                    3, fileName);

            t.Exit(0, 0);
        }

        #region Singleton
        static DebugSessionService s_instance = null;
        static readonly object s_instanceLock = new object();
        static String fileName = Properties.Resources.DLL_MyName;

        /// <summary>
        /// Lazily creates the single instance under s_instanceLock, so concurrent first callers
        /// still get one shared object.
        /// </summary>
        public static DebugSessionService getService()
        {
            IBM.Data.Tools.db2vutlx.TraceScope t =
                new IBM.Data.Tools.db2vutlx.TraceScope("DebugSessionService-getService",
                                                IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.Service,
                                                2, fileName);
            DebugSessionService service = null;
            bool bIsFirstTime = false;
            // This operation is cheap
            lock (s_instanceLock)
            {
                if (s_instance == null)
                {
                    s_instance = new DebugSessionService();
                    bIsFirstTime = true;
                }

                service = s_instance;
            }

            // The trace exit code is 0 for the call that created the instance and 1 for every
            // later call.
            t.Exit(0, bIsFirstTime ? 0 : 1);
            return service;
        }
        #endregion

        /// <summary>
        /// Starts at most one listener thread: if m_connectionListenerThread is already set, it
        /// only traces a warning. The thread is a background thread, so it does not keep the
        /// process alive.
        /// </summary>
        private void start()
        {
            IBM.Data.Tools.db2vutlx.TraceScope t =
                new IBM.Data.Tools.db2vutlx.TraceScope("start_Sufu",
                                                IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.Service,
                                                3, fileName);
            try
            {
                bool bDidIt = false;
                // Called from the ConnectionListener setter while m_lock is already held; the lock
                // is re-entrant for the same thread, so this nested lock does not deadlock.
                lock (m_lock)
                {
                    if (m_connectionListenerThread == null)
                    {
                        m_connectionListenerThread = new System.Threading.Thread(new System.Threading.ThreadStart(RunConnectionThread));
                        m_connectionListenerThread.IsBackground = true;
                        m_connectionListenerThread.Start();
                        bDidIt = true;
                    }
                }

                if (!bDidIt)
                    t.WriteLine(0, Properties.Resources.DBG_Trace_Message_A_Already_Warning);
            }
            catch (Exception e)
            {
                t.WriteError(0, e.ToString(), Marshal.GetHRForException(e));
                throw e;
            }
            finally
            {
                t.Exit(0, 0);
            }
        }

        #region Properties
        public String DebugInfoString
        {
            set
            {
                IBM.Data.Tools.db2vutlx.TraceScope t = new IBM.Data.Tools.db2vutlx.TraceScope("setDbg_InfoS",
                            IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.Service,
                            2, fileName);

                t.WriteLine(0, value);

                // Call the static funciton
                new DB2ConnPool();
                // The command timeout passed is int.MaxValue. A nonzero return code is traced and
                // turned into ExternalDebuggingEnablingException, so the trace exit is skipped on
                // failure.
                int nRetVal = DebugSessionService.SetDebugInfoAndCommandTimeout(value, int.MaxValue);

                if (0 != nRetVal)
                {
                    t.WriteLine(0, Properties.Resources.DBG_DLL_Error_Message1 + nRetVal);
                    throw new ExternalDebuggingEnablingException();
                }

                t.Exit(0, 0);
            }
        }
        static int SetDebugInfoAndCommandTimeout(String debugInfo, int commandTimeout)
        {
            return DB2ConnPool.InternalOperation11(debugInfo, commandTimeout);
        }

        public IConnectionListener ConnectionListener
        {
            set
            {
                IBM.Data.Tools.db2vutlx.TraceScope t = new IBM.Data.Tools.db2vutlx.TraceScope("setCnn_Lsnr",
                        IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.Service,
                        2, fileName);

                // The listener swap and the start call happen under one lock, so the listener
                // thread never sees a half-updated state.
                lock (m_lock)
                {
                    // Dispose the previous one first
                    if (m_listener != null && m_listener is IDisposable)
                        ((IDisposable)m_listener).Dispose();

                    // Setting null does not stop the thread directly. The thread notices the null
                    // on its next pass and ends itself.
                    m_listener = value;
                    if (m_listener != null)
                        this.start();
                    else
                        t.WriteLine(0, Properties.Resources.ID_NullValue_Param_idb);
                }

                t.Exit(0, 0);
            }
        }

        private System.Threading.Thread m_connectionListenerThread;
        private IConnectionListener m_listener;

        #endregion

        /// <summary>
        /// Body of the listener thread. Any exception escaping the loop is traced, and the thread
        /// field is cleared so a later start() can create a new thread.
        /// </summary>
        private void RunConnectionThread()
        {
            IBM.Data.Tools.db2vutlx.TraceScope t =
                new IBM.Data.Tools.db2vutlx.TraceScope("RunConnectionThread",
                                                IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.Service,
                                                3, fileName);
            try
            {
                bool bMainIsDone = false;
                while (!bMainIsDone)
                {
                    String strCreateString = "";
                    String strDbgCookie = "";
                    IConnectionListener listener = null;
                    int nRetVal = 0;

                    try
                    {
                        // A thrown exception is turned into its HRESULT, so failures are traced
                        // and the loop goes on instead of killing the thread.
                        nRetVal = GetDebugInfoAndConnectionString(ref strCreateString);
                    }
                    catch (Exception e)
                    {
                        nRetVal = Marshal.GetHRForException(e);
                    }

                    if (nRetVal != 0)
                    {
                        t.WriteError(0, Properties.Resources.DBG_nRetVal_Message, nRetVal);
                    }
                    else
                    {
                        // Splits only at the first space, so the connection string may itself
                        // contain spaces. For example, "C1 Database=SAMPLE;User ID=u" gives cookie
                        // "C1" and "Database=SAMPLE;User ID=u".
                        String[] strValues = strCreateString.Split(new Char[] { ' ' }, 2);

                        strDbgCookie = strValues[0];
                        strCreateString = strValues[1];

                        // Cuts the connection string at its first control character. For example,
                        // "Database=SAMPLE\0junk" becomes "Database=SAMPLE", and the cut is
                        // traced.
                        for (int i = 0; i < strCreateString.Length; ++i)
                        {
                            if (Char.IsControl(strCreateString[i]))
                            {
                                strCreateString = strCreateString.Substring(0, i);
                                t.WriteLine(0, Properties.Resources.DBG_Ifc_ctrldchar);
                                break;
                            }
                        }

                        t.WriteLine(0, Properties.Resources.DBG_CS + strDbgCookie + Properties.Resources.DBG_COOKIE + strCreateString);
                        // The listener is copied under the lock, and NewConnection is called
                        // outside it, so a slow listener cannot block the setters.
                        lock (m_lock)
                        {
                            listener = m_listener;
                        }

                        // Now, tell our caller......
                        if (listener != null)
                            listener.NewConnection(strDbgCookie, strCreateString);
                    }

                    // The null check and the clearing of the thread field happen together under
                    // the lock. A listener set right after this point then sees no thread, and
                    // start() launches a new one.
                    lock (m_lock)
                    {
                        listener = m_listener;
                        if (listener == null)
                        {
                            bMainIsDone = true;
                            m_connectionListenerThread = null;
                        }
                    }

                    if (listener == null)
                        t.WriteLine(0, "Connection listener removed, listener thread ends");
                }
            }
            catch (Exception e)
            {
                t.WriteError(0, e.ToString(), Marshal.GetHRForException(e));
                lock (m_lock)
                {
                    m_connectionListenerThread = null;
                }
            }
            t.Exit(0, 0);
        }

        /// <summary>
        /// Returns 0 on success, with connectionString replaced by the "cookie connectionString"
        /// text. Any other value is an error code that the listener thread traces.
        /// </summary>
        static int GetDebugInfoAndConnectionString(ref string connectionString)
        {
            IBM.Data.Tools.db2vutlx.TraceScope t = new IBM.Data.Tools.db2vutlx.TraceScope("getDbg_InfironS",
                        IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.Service,
                        3, fileName);

            // Call the static funciton
            int nRetVal = DB2ConnPool.InternalOperation15(ref connectionString);
            t.Exit(0, nRetVal);
            return nRetVal;
        }
    }

}
