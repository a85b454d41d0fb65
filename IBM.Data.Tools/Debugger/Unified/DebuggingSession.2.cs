using System.Runtime.InteropServices;
using System.Diagnostics;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// Holds the settings and the connection map of a debugging session.
    /// </summary>
    [ComVisible(false)]
    public class DebuggingSession
    {

        #region Session management calls
        private DebuggingSettings m_settings;
        private ConnectionMap m_connectionMap;


        #region Constructors

        /// <summary>
        /// Default constructor class for Debuggging Session
        /// </summary>
        public DebuggingSession()
        {
        }
        #endregion


        /// <summary>
        /// Allows the user to access the DebuggingSettings object for this particular session.
        /// </summary>
        public DebuggingSettings Settings
        {
            get { return m_settings; }
        }

        /// <summary>
        /// Allows an internal component to set the client user name to be used in the session.
        /// </summary>
        public string ClientID
        {
            get { return m_settings.getClientID(); }
            set { m_settings.setClientID(value); }
        }

        /// <summary>
        /// Allows the user to access the connection Map for this this particular session
        /// </summary>
        public ConnectionMap ConnectionMap
        {
            get { return m_connectionMap; }
        }

        internal void StartSession(DebuggingSettings settings)
        {
            m_settings = settings;
            m_connectionMap = new ConnectionMap();
        }
        internal void StartSession(DebuggingSettings settings, ConnectionMap connectionMap)
        {
            m_settings = settings;
            m_connectionMap = connectionMap;
            if (m_connectionMap != null)
                m_connectionMap.StartSession();
        }

        internal void EndSession()
        {
            m_settings = null;
            m_connectionMap = null;
        }
        #endregion
    }
}
