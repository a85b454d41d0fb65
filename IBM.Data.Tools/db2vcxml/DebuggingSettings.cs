/*
 * The settings of one debug session, handed from the launcher to the router, the daemon managers
 * and the debug engine as XML. Each setting is a child element of DebuggingSettings holding its
 * value as text (the connection as the DATACONNECTION element itself), so asXML and the string
 * constructor round-trip. A setting that was never set or was removed is absent: its has method
 * gives false and its get method null, zero or false. The static defaults stand wherever the user
 * options hold no value; the launcher may change the daemon host and port ones.
 */
using System;
using System.Xml;

namespace IBM.Data.Tools.db2vcxml
{
	public class DebuggingSettings
	{
		public static string DefaultDaemonHost = "localhost";
		/// <summary>The session manager's port when the user options name none.</summary>
		public static ushort DefaultDaemonPort = 4553;
		/// <summary>0: no session timeout.</summary>
		public static int DefaultSessionTimeout = 0;
		/// <summary>0: variable values are not cut.</summary>
		public static int DefaultMaxVariableLength = 0;
		public static bool DefaultLogXML = false;
		public static ushort DefaultTraceLevel = 0;

		private const string RootName = "DebuggingSettings";
		private const string ConnectionXml = "ConnectionXml";

		private XmlDocument m_doc = new XmlDocument();

		public DebuggingSettings()
		{
			m_doc.AppendChild(m_doc.CreateElement(RootName));
		}

		public DebuggingSettings(string settingsXml)
		{
			m_doc.XmlResolver = null;
			m_doc.LoadXml(settingsXml);
		}

		public string asXML()
		{
			return m_doc.DocumentElement.OuterXml;
		}

		#region Values
		private bool has(string name)
		{
			return m_doc.DocumentElement[name] != null;
		}

		private string get(string name)
		{
			XmlElement element = m_doc.DocumentElement[name];
			return (element == null) ? null : element.InnerText;
		}

		private void set(string name, object value)
		{
			XmlElement element = m_doc.DocumentElement[name];
			if (element == null)
				element = (XmlElement)m_doc.DocumentElement.AppendChild(m_doc.CreateElement(name));
			element.InnerText = Convert.ToString(value);
		}

		private void remove(string name)
		{
			XmlElement element = m_doc.DocumentElement[name];
			if (element != null)
				m_doc.DocumentElement.RemoveChild(element);
		}
		#endregion Values

		#region Connection
		/// <summary>
		/// Takes the DATACONNECTION element of the connection as XML text.
		/// </summary>
		public void setConnectionXml(string connectionXml)
		{
			XmlDocument connection = new XmlDocument();
			connection.XmlResolver = null;
			connection.LoadXml(connectionXml);
			remove(ConnectionXml);
			XmlElement element = (XmlElement)m_doc.DocumentElement.AppendChild(m_doc.CreateElement(ConnectionXml));
			element.AppendChild(m_doc.ImportNode(connection.DocumentElement, true));
		}

		/// <summary>
		/// The DATACONNECTION element, or null when no connection was set.
		/// </summary>
		public XmlNode getConnectionXml()
		{
			XmlElement element = m_doc.DocumentElement[ConnectionXml];
			return (element == null) ? null : element.FirstChild;
		}

		private string getConnectionAttribute(string name)
		{
			XmlNode connection = getConnectionXml();
			if (connection == null || connection.Attributes[name] == null)
				return null;
			return connection.Attributes[name].Value;
		}

		public string getConnectionString()
		{
			return getConnectionAttribute(CacheElem.DBCONNSTRING.ToString());
		}

		/// <summary>
		/// The invariant name of the connection's data provider.
		/// </summary>
		public string getProviderName()
		{
			return getConnectionAttribute(CacheElem.DBTYPE.ToString());
		}

		public void getPlatformNameAndVersion(out DbPlatformName platformName, out DbPlatformVersion platformVersion)
		{
			string name = getConnectionAttribute(CacheElem.DBPLATFORMNAME.ToString());
			string version = getConnectionAttribute(CacheElem.DBPLATFORMVERSION.ToString());
			platformName = (name == null) ? DbPlatformName.NONE : XmlObjectUtil.convertPlatformNameFromString(name);
			platformVersion = (version == null) ? DbPlatformVersion.NONE : XmlObjectUtil.convertPlatformVersionFromString(version);
		}

		public void setSessionManagerConnectionString(string value) { set("SessionManagerConnectionString", value); }
		public string getSessionManagerConnectionString() { return get("SessionManagerConnectionString"); }

		public void setConnectionID(string value) { set("ConnectionID", value); }
		public string getConnectionID() { return get("ConnectionID"); }
		public bool hasConnectionID() { return has("ConnectionID"); }

		public void setConnectionPoolName(string value) { set("ConnectionPoolName", value); }
		public string getConnectionPoolName() { return get("ConnectionPoolName"); }
		public bool hasConnectionPoolName() { return has("ConnectionPoolName"); }

		public void setTransactionName(string value) { set("TransactionName", value); }
		public string getTransactionName() { return get("TransactionName"); }
		public bool hasTransactionName() { return has("TransactionName"); }

		public void setClientID(string value) { set("ClientID", value); }
		public string getClientID() { return get("ClientID"); }
		public bool hasClientID() { return has("ClientID"); }
		#endregion Connection

		#region Daemon
		public void setDebuggerDaemonHost(string value) { set("DebuggerDaemonHost", value); }
		public string getDebuggerDaemonHost() { return get("DebuggerDaemonHost"); }
		public bool hasDebuggerDaemonHost() { return has("DebuggerDaemonHost"); }
		public void removeDebuggerDaemonHost() { remove("DebuggerDaemonHost"); }

		public void setDebuggerDaemonPort(ushort value) { set("DebuggerDaemonPort", value); }
		public ushort getDebuggerDaemonPort() { return has("DebuggerDaemonPort") ? Convert.ToUInt16(get("DebuggerDaemonPort")) : (ushort)0; }
		public bool hasDebuggerDaemonPort() { return has("DebuggerDaemonPort"); }
		public void removeDebuggerDaemonPort() { remove("DebuggerDaemonPort"); }
		public string AlternateHost { get { return get("AlternateHost"); } set { set("AlternateHost", value); } }

		public void setDebugInfoString(string value) { set("DebugInfoString", value); }
		public void setDebuggerName(string value) { set("DebuggerName", value); }
		public void setImplementationName(string value) { set("ImplementationName", value); }
		public void setMode(string value) { set("Mode", value); }
		public void setProcessID(string value) { set("ProcessID", value); }
		public void setThreadID(string value) { set("ThreadID", value); }
		#endregion Daemon

		#region Session
		public void setSessionID(int value) { set("SessionID", value); }
		public int getSessionID() { return has("SessionID") ? Convert.ToInt32(get("SessionID")) : 0; }
		public bool hasSessionID() { return has("SessionID"); }

		public void setStartEventName(string value) { set("StartEventName", value); }
		public string getStartEventName() { return get("StartEventName"); }
		public bool hasStartEventName() { return has("StartEventName"); }

		public void setStopEventName(string value) { set("StopEventName", value); }
		public string getStopEventName() { return get("StopEventName"); }
		public bool hasStopEventName() { return has("StopEventName"); }

		public bool hasThreadEndEventName() { return has("ThreadEndEventName"); }
		public string getThreadEndEventName() { return get("ThreadEndEventName"); }

		public void setSessionTimeout(long value) { set("SessionTimeout", value); }
		public void setMaxVariableLength(long value) { set("MaxVariableLength", value); }
		public void setLogXML(bool value) { set("LogXML", value); }

		public void setTraceLevel(ushort value) { set("TraceLevel", value); }
		public ushort getTraceLevel() { return has("TraceLevel") ? Convert.ToUInt16(get("TraceLevel")) : (ushort)0; }
		#endregion Session

		#region Routine
		public void setRoutineName(string value) { set("RoutineName", value); }
		public void setRoutineSchema(string value) { set("RoutineSchema", value); }

		/// <summary>
		/// SCHEMA.NAME, or the name alone when no schema was set.
		/// </summary>
		public string getRoutineNameAndSchema()
		{
			string schema = get("RoutineSchema");
			string name = get("RoutineName");
			return (schema == null || schema.Length == 0) ? name : schema + "." + name;
		}

		public void setVersion(string value) { set("Version", value); }
		public string getVersion() { return get("Version"); }
		public bool hasVersion() { return has("Version"); }
		#endregion Routine
	}
}
