/*
 * Wraps a unified debugger client that exchanges commands and reports with a debugger daemon
 * through a database transaction. The constructor reads the settings once: a transaction looked up
 * by name supplies the connection, the daemon host, port and client ID are copied, and a named
 * connection pool is used to create the UnifiedDebugger. ReceiveReport asks the daemon for pending
 * client responses, reads the record type and "more available" flag from the XML reply, and wraps
 * the returned control text and byte payload in a ClientReport. SendCommand forwards a request
 * name and, when present, a byte payload through the same client, checking each reply.
 * Utf8StringWriter makes XML written to a string declare UTF-8 instead of UTF-16.
 */
using System.Diagnostics;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Xml;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    /// <summary>
    /// StringWriter normally reports UTF-16; overriding Encoding makes an XmlWriter over this
    /// writer emit an encoding="utf-8" declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DebugCommandManager
	{
        #region Private fields
        private const string ml_filename = "CommandManagerUD.cs";

        private DebuggingSettings mDebuggingSettings;
        private DbConnection mConnection;
        private DbTransaction mTransaction;
        private UnifiedDebugger mClient;
        private string mClientID;
        private string mDaemonHost;
        private int mDaemonPort;
        /// <summary>
        /// Maximum number of reports requested per call, sent as the last field of the
        /// GetClientResponses command.
        /// </summary>
        private int mClientReportMaxSize = 100;
        private bool mTargetIsAvailable;
        /// <summary>
        /// Starts true, so Success reports true until a reply carries a MoreAvailable element.
        /// </summary>
        private bool mSaveTargetIsAvailable = true;
        #endregion

        public DebugCommandManager(DebuggingSettings settings)
        {
            Init(settings);
        }

        /// <summary>
        /// Only drops references; the connection and transaction are not closed here, and debug
        /// builds assert that mTargetIsAvailable is false.
        /// </summary>
        ~DebugCommandManager()
        {
            mTransaction = null;
            mConnection = null;
            Debug.Assert(!mTargetIsAvailable);
        }

        private void Init(DebuggingSettings settings)
        {
            // Parse the value set and fill in our current values

            Debug.Assert(settings != null);
            
            mDebuggingSettings = settings;

            if (settings.hasTransactionName())
            {
                // The cast throws if the mapped object is not a DbTransaction, and a null lookup
                // result makes reading Connection throw; without a transaction name both fields
                // stay null.
                mTransaction = (DbTransaction)ObjectMap.GetObject(settings.getTransactionName());
                mConnection = mTransaction.Connection;
            }
            if (settings.hasDebuggerDaemonHost())
                mDaemonHost = settings.getDebuggerDaemonHost();
            if (settings.hasDebuggerDaemonPort())
                mDaemonPort = settings.getDebuggerDaemonPort();
            if (settings.hasClientID())
                mClientID = settings.getClientID();
            // mClient is created only here, so without a pool name ReceiveReport and SendCommand
            // throw NullReferenceException.
            if (settings.hasConnectionPoolName())
            {
                string name = settings.getConnectionPoolName();
                ConnectionPool pool = (ConnectionPool)ObjectMap.GetObject(name);
                mClient = new UnifiedDebugger(mDebuggingSettings, pool);
            }
        }

        public bool Success
        {
            get { return mSaveTargetIsAvailable; }
        }

        public bool Closed
        {
            get 
            {
                bool retVal = false;
                lock (this)
                {
                    retVal = mTargetIsAvailable;
                }

                return retVal; 
            }
        }

        private void CheckConnection()
        {
			if (mTransaction == null || mConnection == null|| mConnection.State != System.Data.ConnectionState.Open)
				throw new NoConnectionAvailableException();
        }

		public ClientReport ReceiveReport()
		{
            ClientReport message = null;
            int record_type = 0;
			// With client ID "C1" and the default limit this gives "GetClientResponses;C1;100".
			string cmd = string.Format("GetClientResponses;{0};{1}", mClientID, mClientReportMaxSize);

            mClient.RecvClientReports(mTransaction, mDaemonHost, mDaemonPort, cmd, out string outCmd, out string control_data, out byte[] xml_data);

            if (outCmd != null && outCmd.Length > 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(outCmd);
                // A missing RecordType leaves 0, and non-numeric text makes int.Parse throw
                // FormatException.
                XmlNode node = doc.SelectSingleNode("/ReplyData/RecordType");
                if (node != null)
                {
                    record_type = int.Parse(node.InnerText);
                }

                node = doc.SelectSingleNode("/ReplyData/MoreAvailable");
                if (node != null)
                {
                    bool more = false;
                    // The flag is true for "True" in any letter case or exactly "MoreLess"; any
                    // other text stores false, and a missing element keeps the earlier value.
                    if (string.Compare(bool.TrueString, node.InnerText, ignoreCase: true) == 0)
                        more = true;
                    if (string.Compare("MoreLess", node.InnerText, ignoreCase: false) == 0)
                        more = true;
                    mSaveTargetIsAvailable = more;
                }
            }

            // An empty reply also leaves record type 0 and yields a report; -121 returns null
            // without checking the reply; any other type goes to CheckReply and returns null if
            // that does not throw.
            if (record_type == 0)
                message = new ClientReport(control_data, xml_data);
            else if (record_type != -121)
                UnifiedDebugger.CheckReply(outCmd);

            return message;
		}

        public void SendCommand(DebugSession cmd)
        {
            // The request is sent only for a non-empty name.
            if (cmd.Name != null && cmd.Name.Length > 0)
            {
                mClient.SendClientRequests(mTransaction, mDaemonHost, mDaemonPort, cmd.Name, out string reply);

                UnifiedDebugger.CheckReply(reply);
            }

            if (cmd.Credentials != null && cmd.Credentials.UncompressedBytes != null && cmd.Credentials.UncompressedBytes.Length > 0)
            {
                // For client C1, label L, location P, timestamp T and a 5-byte payload this builds
                // "SendUDInfoToClient;C1;L;P;T;5;5;"; the same array is then passed as both
                // buffers.
                string command = "SendUDInfoToClient;" + mClientID + ';' + cmd.Label + ';' + cmd.Location + ';' + cmd.Timestamp + ';' + cmd.Credentials.UncompressedBytes.Length + ';' + cmd.Credentials.UncompressedBytes.Length + ';';

                mClient.SendClientCommands(mTransaction, mDaemonHost, mDaemonPort, command, cmd.Credentials.UncompressedBytes, cmd.Credentials.UncompressedBytes, out string reply);

                UnifiedDebugger.CheckReply(reply);
            }
        }

        public void Close()
        {
        }

        public void Disconnect()
        {
        }

        private void ResetFields()
        {
            mConnection = null;
            mTransaction = null;
        }
	}

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ClientReport
    {
        private byte[] mBuffer;
        private string mData;
        public ClientReport()
        {
        }

        /// <summary>
        /// Summary holds the control text and Payload the raw bytes; the parameterless constructor
        /// leaves both null.
        /// </summary>
        public ClientReport(string data, byte[] buffer)
        {
            mBuffer = buffer;
            mData = data;
        }

        public string Summary { get { return mData; } set { mData = value; } }
        public byte[] Payload { get { return mBuffer; } set { mBuffer = value; } }
    }
}
