/*
 * Tracks the connections a debug session reports and maps each one to a stored connection whose
 * password can be restored. DebuggerConnectionState is a closed set of named states, and
 * Connection ties a session connection ID and thread to a ConnectionInformation record that
 * several Connections can share. ConnectionMap keeps two dictionaries: connectionMap, keyed by
 * connection ID and emptied by StartSession, and connectionInformationMap, the cache that
 * SaveToXML writes and LoadFromXML rebuilds. AddConnection fills both, resolving names through
 * DebuggerPackage or a user dialog, and FindConnection and WaitForConnection read connectionMap.
 */
using System;
using System.Xml;
using EnvDTE;

using IBM.Data.DB2;
using IBM.Data.Tools.Debugger;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Debugger
{
	/// <summary>
	/// Works like an enum with string names: only the three static instances exist, so states can
	/// be compared by reference.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class DebuggerConnectionState 
	{ 
		private string description;
		public static DebuggerConnectionState Mapped = new DebuggerConnectionState("Mapped");
		public static DebuggerConnectionState Unmapped = new DebuggerConnectionState("Unmapped");
		public static DebuggerConnectionState Unknown = new DebuggerConnectionState("Unknown");
		private static System.Collections.Generic.List<DebuggerConnectionState> s_states;

		private DebuggerConnectionState(string description)
		{
			this.description = description;
			// s_states has no initializer, so the first constructor call creates the list; an
			// initializer would run after the three instances above, because static initializers
			// run in textual order, and would discard them.
			if(s_states == null) s_states = new System.Collections.Generic.List<DebuggerConnectionState>();
			s_states.Add(this);
		}

		public override string ToString()
		{
			return description;
		}

		/// <summary>
		/// Exact, case-sensitive match on the description, with Unknown as the fallback, e.g.
		/// "Mapped" gives Mapped while "mapped" or null gives Unknown.
		/// </summary>
		internal static DebuggerConnectionState FromString(string stateString)
		{
			DebuggerConnectionState result = Unknown;
			foreach(DebuggerConnectionState state in s_states)
			{
				if(state.description == stateString)
				{
					result = state;
					break;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Shared record, so a change made through one Connection is seen by every Connection that
	/// holds the same instance.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ConnectionInformation
	{
		public string ConnectionName;
		public string ConnectionString;
		public string ProviderName;
		public DebuggerConnectionState State;
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class Connection
	{
		public ConnectionInformation Identifier;
		public string ConnectionID;

		public uint ThreadID;

		/// <summary>
		/// Creates a new VSConnection on each read, and only while the state is Mapped; otherwise
		/// it returns null.
		/// </summary>
		public VSConnection VSConnection
		{
			get
			{
				if(State == DebuggerConnectionState.Mapped)
				{
					VSProviderFactory factory = new VSProviderFactory();
					return factory.CreateConnection(ConnectionString, ProviderName);
				}
				return null;
			}
		}

		
		// Helper properties to improve readability
		public string ConnectionName
		{
			// These helpers dereference Identifier, so it must be assigned first or they throw
			// NullReferenceException.
			get
			{
				return this.Identifier.ConnectionName;
			}
			set
			{
				this.Identifier.ConnectionName = value;
			}
		}

		public string ConnectionString
		{
			get
			{
				return this.Identifier.ConnectionString;
			}
			set
			{
				this.Identifier.ConnectionString = value;
			}
		}

		public string ProviderName
		{
			get
			{
				return this.Identifier.ProviderName;
			}
			set
			{
				this.Identifier.ProviderName = value;
			}
		}

		public DebuggerConnectionState State
		{
			get
			{
				return this.Identifier.State;
			}
			set
			{
				this.Identifier.State = value;
			}
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class ConnectionMap
	{
		/// <summary>
		/// Per-session map from connection ID to Connection; StartSession empties it.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, 
			Connection>connectionMap = new System.Collections.Generic.Dictionary<string,Connection>();
		/// <summary>
		/// Cache of ConnectionInformation that outlives StartSession; AddConnection keys it by the
		/// password-stripped connection string, while LoadFromXML keys it by the saved connectionID
		/// attribute.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, 
			ConnectionInformation>connectionInformationMap = new System.Collections.Generic.Dictionary<string,ConnectionInformation>();

		/// <summary>
		/// Set when AddConnection adds or Clear removes entries; LoadFromXML and SaveToXML reset
		/// it.
		/// </summary>
		private bool dirty = false;
        private static string fileName = "Connection Map";

		/// <summary>
		/// Resolves a connection ID once: a known ID returns at once, otherwise the method reuses
		/// cached information for the same password-stripped string, or works out a name and state
		/// and prompts the user when no name matches.
		/// </summary>
		public void AddConnection(string connectionID, string connectionString, string providerName, uint threadID)
		{
			TraceScope trace = new TraceScope("AddConnection", TraceWriter.TraceCategory.Debugger, 2, ConnectionMap.fileName);

			// Only a copy is stripped for the trace, so the password never reaches the log.
			string tracedConnectionString = connectionString;
			DebuggerPackage.RemovePassword(ref tracedConnectionString);
			trace.Trace(0, "Calling AddConnection: connectionID:" + connectionID + " connectionString:" + tracedConnectionString +" threadID:"+threadID);

			// local variables
			Connection connection;
			string correctConnectionString;

			connection = null;

			trace.Trace(0,"Checking if connection id exists.");
			if(connectionMap.TryGetValue(connectionID, out connection))
			{
				trace.Trace(0,"Connection ID exists.");
				trace.Exit(0,0);
				return;
			}

			trace.Trace(0,"Connection ID does not exists.");
			// first remove the password from the connectionString
			correctConnectionString = connectionString;
			// Stripping yields one cache key per target whatever the password, e.g. two IDs whose
			// strings differ only in password share one ConnectionInformation.
			DebuggerPackage.RemovePassword(ref correctConnectionString);

			// Connection id does not exist in connectionMap
			if(connectionInformationMap.ContainsKey(correctConnectionString))
			{
				// The cached record is shared, not copied, so its state decides what VSConnection
				// returns for this connection.
				connection = new Connection();
				connection.ConnectionID = connectionID;
				connection.Identifier = connectionInformationMap[correctConnectionString];
				connection.ThreadID = threadID;
			}
			else
			{
				// Create a new connection object
				trace.Trace(0, "Create a new connection to store data");
				connection = new Connection();
				connection.Identifier = new ConnectionInformation();
                connection.ConnectionID = connectionID;
                connection.ConnectionString = correctConnectionString;
                connection.ProviderName = providerName;
                connection.ThreadID = threadID;
                connection.State = DebuggerConnectionState.Unknown;

				// Figure out the connection name
				trace.Trace(0, "Try to discover connection name from connection string.");
				// On success the name is written straight into Identifier through out, and the
				// stored password is then put back into the connection string through ref.
				if(DebuggerPackage.ConnectionNameFromConnectionString(
					correctConnectionString, connection.ProviderName, out connection.Identifier.ConnectionName))
				{
					trace.Trace(0, "Yay, connection name found.");
					if (DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(connection.ProviderName, ref connection.Identifier.ConnectionString))
					{
						trace.Trace(0, "Set the state to found.");
						connection.State = DebuggerConnectionState.Mapped;
					}
					else
					{
						trace.Trace(0, "Cant figure password from connection string, set state to unmapped.");
						connection.State = DebuggerConnectionState.Unmapped;
					}
				}
				else
				{
					// Need to launch the dialog to ask user what connection is this from
					trace.Trace(0, "Get the dialog owner hwnd to pop off along side!");
					// No name matched, so the user picks one in a modal dialog owned by the
					// package window.
					System.Windows.Forms.IWin32Window dialogOwner = DebuggerPackage.s_Instance.GetDialogOwnerHwnd();

					// create the dialog form to ask user for connection name
					DebuggerConnectionSelectionForm theForm= new DebuggerConnectionSelectionForm();

					// Set the connection Object
					theForm.MissingConnection=correctConnectionString;

					// Launch the Dialog Form to ask the Name
					if(theForm.ShowDialog(dialogOwner) != System.Windows.Forms.DialogResult.OK)
					{
						// Any result other than OK leaves the connection Unmapped, yet it is still
						// cached below.
						trace.Trace(0, "Unable to get valid connection name for given connection string.");
						connection.State = DebuggerConnectionState.Unmapped;
					}
					else
					{
						trace.Trace(0, "Recieved a correct connection string from user");
						// Dialog Result is OK
						connection.ConnectionName = theForm.ConnectionName;
						// Mapped is provisional: the lookup below sets Unmapped on failure or on
						// an exception.
						connection.State = DebuggerConnectionState.Mapped;

						trace.Trace(0, "Get actual cached connection string to actual connect.");
						try
						{
							// Both steps must succeed: the first fills the provider and stored
							// string for the chosen name, the second restores the password, and &&
							// skips it when the first fails.
							if(DebuggerPackage.ConnectionStringFromConnectionName(connection.ConnectionName,
								out connection.Identifier.ProviderName, out connection.Identifier.ConnectionString)
								&& DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(
								connection.ProviderName, ref connection.Identifier.ConnectionString))
							{
								trace.Trace(0, "Mmmmm, password correctly appended from our connection.");
								connection.State = DebuggerConnectionState.Mapped;
							}
							else
							{
								trace.Trace(0, "Set the state to unmapped.");
								connection.State = DebuggerConnectionState.Unmapped;
							}
						}
						catch(Exception ex)
						{
							trace.Trace(0, ex.ToString());
							// The exception is reported, and the connection stays cached as
							// Unmapped instead of failing the call.
							DebuggerPackage.s_Instance.ReportException(ex, ResourceIDs.DebugProjectCaption);
							connection.State = DebuggerConnectionState.Unmapped;
						}
					}

					// Add to our ConnectionInformationMap for future use
					connectionInformationMap.Add(correctConnectionString, connection.Identifier);
				}
			}

			trace.Trace(0, string.Format("Connection information added with key:{0}.", connectionID));
			// The early return above ensures the ID is absent, so this Add does not throw for a
			// duplicate key.
			connectionMap.Add(connectionID, connection);
			dirty=true;

			trace.Exit(0,0);
		}
		/// <summary>
		/// Returns without waiting; when the ID is absent, connection comes back null.
		/// </summary>
		public bool FindConnection(string connectionID, out Connection connection)
		{
			TraceScope trace = new TraceScope("FindConnection", TraceWriter.TraceCategory.Debugger, 2, ConnectionMap.fileName);
			bool flag=true;

			flag = connectionMap.TryGetValue(connectionID, out connection);

			trace.Exit (0, flag ? 1 : 0) ;
			return flag;
		}
		
		/// <summary>
		/// Polls every 100 ms and pumps Windows messages between tries so the calling thread's UI
		/// and dialogs keep working. There is no timeout, so it returns only after the ID appears,
		/// and then always with true.
		/// </summary>
		public bool WaitForConnection(string connectionID, out Connection connection)
		{
			TraceScope trace = new TraceScope("WaitForConnection", TraceWriter.TraceCategory.Debugger, 2, ConnectionMap.fileName);
			bool flag=false;

			connection=null;
			while(flag==false)
			{
				flag = connectionMap.TryGetValue(connectionID, out connection);
				if(flag == false)
				{
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(100);
				}
			}

			trace.Exit (0, flag ? 1 : 0) ;
			return flag;
		}
		
		/// <summary>
		/// Forgets session IDs only; cached information and the dirty flag stay as they were.
		/// </summary>
		public void StartSession()
		{
                        TraceScope trace = new TraceScope("StartSession", TraceWriter.TraceCategory.Debugger, 2, ConnectionMap.fileName);

			connectionMap.Clear();

                        trace.Exit(0, 0);
		}
		
		public bool IsDirty()
		{
			return dirty;
		}
		/// <summary>
		/// Rebuilds the cache from connectionMap/connection elements under node and leaves
		/// connectionMap alone. A duplicate connectionID makes Dictionary.Add throw
		/// ArgumentException. The method returns 0.
		/// </summary>
		public int LoadFromXML(XmlNode node)
		{
			XmlNodeList list;
			
			connectionInformationMap.Clear();

			list = node.SelectNodes("connectionMap/connection");

			foreach(XmlNode connectionNode in list)
			{
				XmlNode idNode;
				XmlNode connectionNameNode;
				XmlNode stateNode;

				ConnectionInformation connectionInformation;

				connectionNameNode = connectionNode.SelectSingleNode("@connectionName");

				string connection_name = null;
				if(connectionNameNode!=null)
				{
					connection_name = connectionNameNode.Value;
				}

				stateNode = connectionNode.SelectSingleNode("@state");
				DebuggerConnectionState state = DebuggerConnectionState.Unknown;
				if(stateNode != null)
				{
					string stateString = stateNode.Value; 
					state = DebuggerConnectionState.FromString(stateString);
				}

				idNode =  connectionNode.SelectSingleNode("@connectionID");

				string connection_id = null;
				if(idNode !=null)
				{
					connection_id = idNode.Value;
				}

				if(connection_name == null) continue;
				// Unknown covers both a missing and an unrecognized state attribute, since
				// FromString falls back to Unknown.
				if(state == DebuggerConnectionState.Unknown) continue;
				if(connection_id == null) continue;

				string provider_name;
				string connection_string;
				// Provider and connection string come from the stored definition for the name, not
				// from the XML, and names that no longer resolve are dropped.
				if(!DebuggerPackage.ConnectionStringFromConnectionName(connection_name, out provider_name, out connection_string)) continue;
				
				connectionInformation = new ConnectionInformation();
				connectionInformation.ConnectionName = connection_name;
				connectionInformation.ConnectionString = connection_string;
				connectionInformation.ProviderName = provider_name;
				connectionInformation.State = state;

				connectionInformationMap.Add(connection_id, connectionInformation);

			}
			dirty = false;
			return 0;
		}

		/// <summary>
		/// Writes, under one new connectionMap element, a connection element per cache entry with
		/// connectionName, state and the dictionary key as connectionID. No connection string is
		/// written, and the method returns 0.
		/// </summary>
		public int SaveToXML(XmlNode node)
		{
			XmlDocument document = node.OwnerDocument;
			XmlElement connectionMapNode = document.CreateElement("connectionMap");

			foreach(System.Collections.Generic.KeyValuePair<string, 
				ConnectionInformation> i in connectionInformationMap)
			{
				// Extrat the data from the variable
				string id = i.Key;
				ConnectionInformation information = i.Value;

				// skip connections whose password cannot be removed
				string connectionString = information.ConnectionString;
				// The stripped string is only tested; entries whose password cannot be removed are
				// left out of the output.
				if(!DebuggerPackage.RemovePassword(ref connectionString)) continue;

				// Create a connectionNode and append it to connectionList
				XmlElement connectionNode = document.CreateElement("connection");
				connectionMapNode.AppendChild(connectionNode);

				// Create the attribute for connection name
				XmlAttribute attribute = document.CreateAttribute("connectionName");
				connectionNode.Attributes.Append(attribute);
				attribute.Value = information.ConnectionName;

				// Create the attribute for state
				attribute = document.CreateAttribute("state");
				connectionNode.Attributes.Append(attribute);
				attribute.Value = information.State.ToString();

				// Create the attribute for ID
				attribute = document.CreateAttribute("connectionID");
				connectionNode.Attributes.Append(attribute);
				attribute.Value=id;
			}

			// Append the NODE to the XML node
			node.AppendChild(connectionMapNode);
			
			dirty = false;
			return 0;
		}
		/// <summary>
		/// Empties both maps, but sets dirty only when either map held something, so clearing an
		/// empty map leaves dirty unchanged.
		/// </summary>
		internal void Clear()
		{
			if(connectionInformationMap.Count >0)
			{
				connectionInformationMap.Clear();
				connectionMap.Clear();
				dirty =true;
				return;
			}

			if(connectionMap.Count > 0)
			{
				connectionInformationMap.Clear();
				connectionMap.Clear();
				dirty=true;
				return;
			}
		
			return;
		}
		/// <summary>
		/// Looks only at the cache, so a map that holds only session connections still counts as
		/// empty.
		/// </summary>
		internal bool IsEmpty()
		{
			return connectionInformationMap.Count == 0;
		}
	}
}
