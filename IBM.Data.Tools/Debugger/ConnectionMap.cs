/*
 * Tracks which debugger connection IDs belong to which named connections and connection strings,
 * and saves those mappings to XML. AddConnection resolves an ID in three steps: the per-session
 * connectionMap, then connectionInformationMap keyed by the connection string with its password
 * removed, then a lookup through DebuggerPackage or a selection dialog. Connection objects for
 * different IDs can share one ConnectionInformation, so a name or state changed through one
 * Connection changes it for all of them. StartSession clears only the per-session IDs and keeps
 * the learned mappings, which LoadFromXML and SaveToXML read and write, while the dirty flag
 * records unsaved changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Provider.Common;
using Trace = IBM.Data.Tools.db2vutlx.Trace;

namespace IBM.Data.Tools.Debugger
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public sealed class DebuggerConnectionState
    {
        /// <summary>
        /// Returned by ToString, matched by FromString and written as the State attribute by
        /// SaveToXML.
        /// </summary>
        private string description;

        /// <summary>
        /// Static initializers run in declaration order, so these three instances are built before
        /// s_states is reached, and each one registers itself through the constructor.
        /// </summary>
        public static DebuggerConnectionState Mapped = new DebuggerConnectionState("Mapped");
        public static DebuggerConnectionState Unmapped = new DebuggerConnectionState("Unmapped");
        public static DebuggerConnectionState Unknown = new DebuggerConnectionState("Unknown");
        /// <summary>
        /// Has no initializer, so the list the constructor filled is not replaced when this
        /// declaration is reached; the constructor creates it on first use instead.
        /// </summary>
        private static List<DebuggerConnectionState> s_states;

        /// <summary>
        /// Private, so only the three static instances exist, and states can be compared by
        /// reference with ==.
        /// </summary>
        private DebuggerConnectionState(string description)
        {
            this.description = description;
            if (s_states == null)
            {
                s_states = new List<DebuggerConnectionState>();
            }
            s_states.Add(this);
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Compares descriptions with ordinal, case-sensitive string equality, so "Mapped" yields
        /// Mapped while "mapped", null or any other text yields Unknown.
        /// </summary>
        internal static DebuggerConnectionState FromString(string stateString)
        {
            DebuggerConnectionState result = Unknown;
            foreach (DebuggerConnectionState state in s_states)
            {
                if (state.description == stateString)
                {
                    result = state;
                    break;
                }
            }
            return result;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class ConnectionInformation
    {
        /// <summary>
        /// One instance can be referenced by several Connection objects with different IDs, so
        /// edits through any of them are seen by all.
        /// </summary>
        public DebuggerConnectionState State;
        public string ConnectionName;
        public string ConnectionString;
        public string ProviderName;
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class Connection
    {
        /// <summary>
        /// The four properties below read and write this object, so it must be set before any of
        /// them is used or they throw NullReferenceException.
        /// </summary>
        public ConnectionInformation Identifier;
        public string ConnectionID;
        public uint ThreadID;

        public string ConnectionName
        {
            get { return Identifier.ConnectionName; }
            set { Identifier.ConnectionName = value; }
        }
        public string ConnectionString
        {
            get { return Identifier.ConnectionString; }
            set { Identifier.ConnectionString = value; }
        }
        public string ProviderName
        {
            get { return Identifier.ProviderName; }
            set { Identifier.ProviderName = value; }
        }
        public DebuggerConnectionState State
        {
            get { return Identifier.State; }
            set { Identifier.State = value; }
        }

        /// <summary>
        /// Builds a new provider connection on every read, and only when State is Mapped; Unmapped
        /// and Unknown return null, so callers must check for null.
        /// </summary>
        public VSConnection VSConnection
        {
            get
            {
                if (State == DebuggerConnectionState.Mapped)
                {
                    VSProviderFactory factory = new VSProviderFactory();
                    return factory.CreateConnection(ConnectionString, ProviderName);
                }

                return null;
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class ConnectionMap
    {
        static string fileName = "ConnectionMap.cs";

        /// <summary>
        /// Per-session map from connection ID to Connection; StartSession empties it.
        /// </summary>
        private Dictionary<string, Connection> connectionMap = new Dictionary<string, Connection>();
        /// <summary>
        /// Keyed by the connection string without its password; the values are shared with
        /// Connection objects and are what SaveToXML writes.
        /// </summary>
        private Dictionary<string, ConnectionInformation> connectionInformationMap = new Dictionary<string, ConnectionInformation>();
        /// <summary>
        /// Set when AddConnection or Clear changes the maps, and reset by LoadFromXML and
        /// SaveToXML.
        /// </summary>
        private bool dirty;

        /// <summary>
        /// Only traces when the ID is already known. Otherwise it reuses the stored
        /// ConnectionInformation for the password-free string, or builds a new one: Mapped when a
        /// known connection name matches and a password can be restored, Unmapped when the name
        /// matches without a password, and otherwise decided by the user's choice in a dialog. The
        /// result is added under connectionID.
        /// </summary>
        public void AddConnection(
            string connectionID,
            string connectionString,
            string providerName,
            uint threadID)
        {
            Trace trace = new Trace(@"ConnectionMap.AddConnection(string, string, string)",
                CTrace.traceComponents.Debugger, 2, fileName);

            trace.text(0, @"Adding connection ID " + connectionID +
                @", thread ID " + threadID);

            Connection newConnection = null;
            trace.text(0, @"Trying to find existing connection");
            if (connectionMap.TryGetValue(connectionID, out newConnection))
            {
                trace.text(0, @"Found existing connection.");
            }
            else
            {
                // Many connections are only different in their password,
                // so we should check for a similar string before creating a new one
                trace.text(0, @"Looking for existing connection");
                // RemovePassword edits this copy through ref and leaves connectionString as it
                // was.
                string connectionStringWithoutPassword = connectionString;
                DebuggerPackage.RemovePassword(ref connectionStringWithoutPassword);
                if (connectionInformationMap.ContainsKey(connectionStringWithoutPassword))
                {
                    // Shares the stored ConnectionInformation rather than copying it; the
                    // providerName argument is not applied in this branch.
                    newConnection = new Connection();
                    newConnection.ConnectionID = connectionID;
                    newConnection.Identifier = connectionInformationMap[connectionStringWithoutPassword];
                    newConnection.ThreadID = threadID;
                }

                // If we didn't find a similar connection, we'll need to startup the process of
                // mapping this connectionID to a connection string and connection name
                if (newConnection == null)
                {
                    trace.text(0, @"Creating new connection");
                    newConnection = new Connection();
                    newConnection.Identifier = new ConnectionInformation();
                    newConnection.ConnectionID = connectionID;
                    // Starts without a password; the calls below may overwrite it through ref and
                    // out arguments that point straight at Identifier's fields.
                    newConnection.ConnectionString = connectionStringWithoutPassword;
                    newConnection.ProviderName = providerName;
                    newConnection.ThreadID = threadID;
                    newConnection.State = DebuggerConnectionState.Unknown;

                    trace.text(0, @"Trying to find matching connection name");
                    // On a match the name is written through out directly into the shared
                    // Identifier field.
                    if (DebuggerPackage.ConnectionNameFromConnectionString(
                        connectionStringWithoutPassword,
                        newConnection.ProviderName,
                        out newConnection.Identifier.ConnectionName))
                    {
                        trace.text(0, @"Got connection name");
                        // On success the ref argument is rewritten to the full string with its
                        // password, so Identifier.ConnectionString then differs from the
                        // password-free key.
                        if (DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(newConnection.ProviderName, ref newConnection.Identifier.ConnectionString))
                        {
                            trace.text(0, @"Connection string with password found.");
                            newConnection.State = DebuggerConnectionState.Mapped;
                        }
                        else
                        {
                            trace.text(0, @"No password found");
                            newConnection.State = DebuggerConnectionState.Unmapped;
                        }
                    }
                    else
                    {
                        // Have the user pick a connection name
                        trace.text(0, @"Could not find matching connection name; prompting user");
                        IWin32Window owner = DebuggerPackage.s_Instance.GetDialogOwnerHwnd();
                        DebuggerConnectionSelectionForm form = new DebuggerConnectionSelectionForm();
                        form.MissingConnection = connectionStringWithoutPassword;
                        if (form.ShowDialog(owner) == DialogResult.OK)
                        {
                            trace.text(0, @"User picked connection name");
                            newConnection.ConnectionName = form.ConnectionName;
                            // Set as soon as the user picks a name, then overwritten below
                            // depending on whether that name's connection string and password can
                            // be found.
                            newConnection.State = DebuggerConnectionState.Mapped;

                            trace.text(0, @"Trying to get password");
                            try
                            {
                                // Replaces provider and connection string with the ones registered
                                // under the chosen name; both calls must succeed for Mapped, and
                                // && skips the password lookup when the first fails.
                                if (DebuggerPackage.ConnectionStringFromConnectionName(newConnection.ConnectionName, out newConnection.Identifier.ProviderName, out newConnection.Identifier.ConnectionString) &&
                                    DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(newConnection.ProviderName, ref newConnection.Identifier.ConnectionString))
                                {
                                    trace.text(0, @"Connection string with password found.");
                                    newConnection.State = DebuggerConnectionState.Mapped;
                                }
                                else
                                {
                                    trace.text(0, @"No password found");
                                    newConnection.State = DebuggerConnectionState.Unmapped;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception from the lookups is shown to the user and leaves
                                // the connection Unmapped instead of propagating.
                                trace.text(0, ex.ToString());
                                DebuggerPackage.s_Instance.ReportException(ex, ResourceIDs.DebugProjectCaption);
                                newConnection.State = DebuggerConnectionState.Unmapped;
                            }
                        }
                        else
                        {
                            trace.text(0, @"User cancelled");
                            newConnection.State = DebuggerConnectionState.Unmapped;
                        }
                        // Only this dialog branch stores the new ConnectionInformation for reuse;
                        // a name matched automatically above is not added to
                        // connectionInformationMap, so SaveToXML does not write it.
                        connectionInformationMap.Add(connectionStringWithoutPassword, newConnection.Identifier);
                    }
                }

                trace.text(0, string.Format("Adding connection {0} to collection", connectionID));
                // Cannot meet a duplicate key, since this branch is reached only after TryGetValue
                // found no entry for connectionID.
                connectionMap.Add(connectionID, newConnection);
                dirty = true;
            }

            trace.exit(0, 0);
        }

        /// <summary>
        /// Does not wait; TryGetValue leaves connection null when the ID is unknown, and the result
        /// overwrites the initial true.
        /// </summary>
        public bool FindConnection(string connectionID, out Connection connection)
        {
            Trace trace = new Trace("ConnectionMap.FindConnection(string, out Connection",
                CTrace.traceComponents.Debugger, 2, fileName);

            bool success = true;

            success = connectionMap.TryGetValue(connectionID, out connection);

            trace.exit(0, (success ? 1 : 0));
            return success;
        }

        /// <summary>
        /// Polls every 100 ms until AddConnection has registered the ID, pumping Windows messages
        /// between polls so the UI, including any dialog AddConnection shows, keeps running. There
        /// is no timeout, so it returns only after the ID appears and the result is always true.
        /// </summary>
        public bool WaitForConnection(string connectionID, out Connection connection)
        {
            Trace trace = new Trace("ConnectionMap.FindConnection(string, out Connection",
                CTrace.traceComponents.Debugger, 2, fileName);

            bool success = false;
            connection = null;
            while (!success)
            {
                success = connectionMap.TryGetValue(connectionID, out connection);
                if (!success)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }

            trace.exit(0, (success ? 1 : 0));
            return success;
        }

        /// <summary>
        /// Keeps connectionInformationMap and dirty, so mappings learned earlier carry into the new
        /// session.
        /// </summary>
        public void StartSession()
        {
            Trace trace = new Trace(
                "ConnectionMap.StartSession()",
                CTrace.traceComponents.Debugger,
                2, fileName);

            connectionMap.Clear();

            trace.exit(0, 0);
        }

        public bool IsDirty()
        {
            return dirty;
        }

        /// <summary>
        /// Replaces the stored mappings with the ./Connections/Connection entries under node and
        /// leaves connectionMap alone. An entry is loaded only when it has ConnectionName and
        /// ConnectionString attributes, a State other than Unknown, and DebuggerPackage still knows
        /// the name; provider and connection string come from that lookup, and the saved
        /// ConnectionString becomes the key. Two entries with the same ConnectionString make
        /// Dictionary.Add throw ArgumentException. Returns 0 whenever it completes.
        /// </summary>
        public int LoadFromXML(XmlNode node)
        {
            connectionInformationMap.Clear();

            XmlNodeList connectionNodes = node.SelectNodes("./Connections/Connection");
            foreach (XmlNode child in connectionNodes)
            {
                XmlNode connectionNameNode = child.SelectSingleNode(@"@ConnectionName");
                string connectionName = (connectionNameNode != null ? connectionNameNode.Value : null);
                XmlNode stateNode = child.SelectSingleNode("@State");
                DebuggerConnectionState state = DebuggerConnectionState.Unknown;
                if (stateNode != null)
                {
                    string stateString = stateNode.Value;
                    // A State text that matches no instance becomes Unknown, which makes the check
                    // below skip the entry.
                    state = DebuggerConnectionState.FromString(stateString);
                }
                XmlNode connectionStringNode = child.SelectSingleNode("@ConnectionString");
                string connectionString = (connectionStringNode != null ? connectionStringNode.Value : null);
                string providerName;
                string mappedConnectionString;

                if (connectionName != null
                    && state != DebuggerConnectionState.Unknown
                    && connectionString != null
                    && DebuggerPackage.ConnectionStringFromConnectionName(connectionName, out providerName, out mappedConnectionString))
                {
                    ConnectionInformation info = new ConnectionInformation();
                    info.ConnectionName = connectionName;
                    info.ConnectionString = mappedConnectionString;
                    info.ProviderName = providerName;
                    info.State = state;
                    connectionInformationMap.Add(connectionString, info);
                }
            }
            // Memory now matches what was loaded, so nothing is unsaved.
            dirty = false;

            return 0;
        }

        /// <summary>
        /// Appends one Connections element with a Connection element for each stored mapping,
        /// carrying its name, state text and key. The key, not info.ConnectionString, is written as
        /// ConnectionString, because info.ConnectionString may hold a restored password. Returns 0
        /// whenever it completes.
        /// </summary>
        public int SaveToXML(XmlNode node)
        {
            XmlDocument document = node.OwnerDocument;
            XmlElement xmlConnections = document.CreateElement("Connections");
            foreach (KeyValuePair<string, ConnectionInformation> pair in connectionInformationMap)
            {
                string connectionStringKey = pair.Key;
                ConnectionInformation info = pair.Value;

                string connectionStringWithoutPassword = info.ConnectionString;
                // The stripped copy is used only for this test; mappings for which RemovePassword
                // returns false are left out of the XML.
                if (DebuggerPackage.RemovePassword(ref connectionStringWithoutPassword))
                {
                    XmlElement xmlConnection = document.CreateElement("Connection");
                    xmlConnections.AppendChild(xmlConnection);
                    XmlAttribute xmlConnectionName = document.CreateAttribute("ConnectionName");
                    xmlConnection.Attributes.Append(xmlConnectionName);
                    xmlConnectionName.Value = info.ConnectionName;
                    XmlAttribute xmlState = document.CreateAttribute("State");
                    xmlConnection.Attributes.Append(xmlState);
                    xmlState.Value = info.State.ToString();
                    XmlAttribute xmlConnectionString = document.CreateAttribute("ConnectionString");
                    xmlConnection.Attributes.Append(xmlConnectionString);
                    xmlConnectionString.Value = connectionStringKey;
                }
            }
            // Appended even when no mapping was written, giving an empty Connections element.
            node.AppendChild(xmlConnections);
            dirty = false;
            return 0;
        } //SaveToXML

        /// <summary>
        /// Sets dirty only when something was actually removed, so clearing empty maps keeps a
        /// clean state clean.
        /// </summary>
        internal void Clear()
        {
            if (connectionInformationMap.Count > 0 || connectionMap.Count > 0)
            {
                connectionInformationMap.Clear();
                connectionMap.Clear();
                dirty = true;
            }
        }

        /// <summary>
        /// Looks only at the stored mappings; per-session entries in connectionMap are not counted.
        /// </summary>
        internal bool IsEmpty()
        {
            return connectionInformationMap.Count == 0;
        }
    }
}
