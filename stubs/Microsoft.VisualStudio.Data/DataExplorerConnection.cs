// Stand-in for Visual Studio's DDEX 1.0 data explorer connections (Microsoft.VisualStudio.Data:
// DataExplorerConnection, DataExplorerConnectionManager), written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Data.ConnectionUI;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>A connection shown in the data explorer: its name, provider, connection string and node tree.</summary>
	public sealed class DataExplorerConnection
	{
		private readonly DataExplorerConnectionManager _manager;
		private readonly string _displayName;
		private readonly Guid _provider;
		private readonly string _encryptedConnectionString;
		private readonly DataExplorerHierarchy _hierarchy;

		internal DataExplorerConnection(DataExplorerConnectionManager manager, string displayName, Guid provider, string encryptedConnectionString)
		{
			_manager = manager;
			_displayName = displayName;
			_provider = provider;
			_encryptedConnectionString = encryptedConnectionString;
			_hierarchy = new DataExplorerHierarchy(this);
		}

		public string DisplayName
		{
			get { return _displayName; }
		}

		/// <summary>The provider's GUID.</summary>
		public Guid Provider
		{
			get { return _provider; }
		}

		public string EncryptedConnectionString
		{
			get { return _encryptedConnectionString; }
		}

		/// <summary>The connection's node tree in the explorer.</summary>
		public IVsUIHierarchy Hierarchy
		{
			get { return _hierarchy; }
		}

		internal string ConnectionString
		{
			get { return ConnectionStrings.Decrypt(_encryptedConnectionString); }
		}

		/// <summary>The data connection the explorer shares for this connection, opened for its nodes.</summary>
		internal DataConnection Connection
		{
			get
			{
				DataConnection connection = _manager.DataConnections.GetDataConnection(_provider, _encryptedConnectionString, true);
				if (connection.State != DataConnectionState.Open)
				{
					connection.Open();
				}
				return connection;
			}
		}
	}

	/// <summary>The connections of the data explorer.</summary>
	// A service of the shell, asked for by its class: the GUID the shell knows it by (Mono gives a class without one the empty GUID).
	[System.Runtime.InteropServices.Guid("893C4A00-E67B-44CF-A58E-E662AB6A5569")]
	public sealed class DataExplorerConnectionManager
	{
		private readonly DataProviderManager _providers;
		private readonly DataConnectionManager _dataConnections;
		private readonly List<DataExplorerConnection> _connections = new List<DataExplorerConnection>();

		public DataExplorerConnectionManager(DataProviderManager providers, DataConnectionManager dataConnections)
		{
			if (providers == null)
			{
				throw new ArgumentNullException("providers");
			}
			if (dataConnections == null)
			{
				throw new ArgumentNullException("dataConnections");
			}
			_providers = providers;
			_dataConnections = dataConnections;
		}

		internal DataConnectionManager DataConnections
		{
			get { return _dataConnections; }
		}

		public int Count
		{
			get { return _connections.Count; }
		}

		public DataExplorerConnection[] GetConnections()
		{
			return _connections.ToArray();
		}

		/// <summary>Adds a connection to the explorer under that name.</summary>
		public DataExplorerConnection AddConnection(string displayName, Guid provider, string connectionString, bool encryptedString)
		{
			if (displayName == null)
			{
				throw new ArgumentNullException("displayName");
			}
			if (_providers.GetDataProvider(provider) == null)
			{
				throw new ArgumentException("No data provider is registered as " + provider.ToString("B") + ".", "provider");
			}
			DataExplorerConnection connection = new DataExplorerConnection(this, displayName, provider,
				encryptedString ? connectionString : ConnectionStrings.Encrypt(connectionString));
			_connections.Add(connection);
			return connection;
		}

		/// <summary>The connection of that name, or null.</summary>
		public DataExplorerConnection FindConnection(string displayName)
		{
			return _connections.Find(c => string.Equals(c.DisplayName, displayName, StringComparison.Ordinal));
		}

		/// <summary>
		/// The first connection of the provider whose connection string has the same properties
		/// (in any order and case of keywords), or null.
		/// </summary>
		public DataExplorerConnection FindConnection(Guid provider, string connectionString, bool encryptedString)
		{
			DbConnectionStringBuilder wanted = new DbConnectionStringBuilder();
			wanted.ConnectionString = encryptedString ? ConnectionStrings.Decrypt(connectionString) : connectionString;
			foreach (DataExplorerConnection connection in _connections)
			{
				if (connection.Provider != provider)
				{
					continue;
				}
				DbConnectionStringBuilder candidate = new DbConnectionStringBuilder();
				candidate.ConnectionString = connection.ConnectionString;
				// A string without the password (as a provider keeps it) finds its connection too.
				foreach (string password in new[] { "Password", "PWD" })
				{
					if (!wanted.ContainsKey(password))
					{
						candidate.Remove(password);
					}
				}
				if (candidate.EquivalentTo(wanted))
				{
					return connection;
				}
			}
			return null;
		}

		public void RemoveConnection(DataExplorerConnection connection)
		{
			_connections.Remove(connection);
		}

		/// <summary>
		/// Shows the connection dialog (a provider, and the provider's control editing its
		/// connection properties) and adds the connection made there; null when cancelled.
		/// </summary>
		public DataExplorerConnection PromptAndAddConnection()
		{
			using (AddConnectionDialog dialog = new AddConnectionDialog(_providers.GetDataProviders()))
			{
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return null;
				}
				string name = dialog.Properties.ToDisplayString();
				return AddConnection(name, dialog.Provider.Guid, dialog.Properties.ToFullString(), false);
			}
		}

		/// <summary>The connection dialog: a provider's list above the chosen provider's control.</summary>
		private sealed class AddConnectionDialog : Form
		{
			private readonly ComboBox _providerList = new ComboBox();
			private readonly Panel _controlPanel = new Panel();
			private readonly DataProvider[] _providers;

			internal AddConnectionDialog(DataProvider[] providers)
			{
				_providers = providers;
				Text = "Add Connection";
				ClientSize = new Size(460, 420);
				FormBorderStyle = FormBorderStyle.FixedDialog;
				StartPosition = FormStartPosition.CenterParent;
				MinimizeBox = MaximizeBox = false;

				_providerList.DropDownStyle = ComboBoxStyle.DropDownList;
				_providerList.SetBounds(12, 12, 436, 21);
				foreach (DataProvider provider in providers)
				{
					object name = provider.GetProperty("DisplayName") ?? provider.GetProperty("InvariantName");
					_providerList.Items.Add(name != null ? name.ToString() : provider.Guid.ToString("B"));
				}
				_providerList.SelectedIndexChanged += delegate { ShowProvider(); };
				_controlPanel.SetBounds(12, 42, 436, 330);

				Button ok = new Button();
				ok.Text = "OK";
				ok.SetBounds(292, 384, 75, 23);
				ok.Click += delegate { Accept(); };
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(373, 384, 75, 23);
				Controls.AddRange(new Control[] { _providerList, _controlPanel, ok, cancel });
				AcceptButton = ok;
				CancelButton = cancel;
				if (providers.Length > 0)
				{
					_providerList.SelectedIndex = 0;
				}
			}

			internal DataProvider Provider { get; private set; }

			internal DataConnectionProperties Properties { get; private set; }

			private void ShowProvider()
			{
				_controlPanel.Controls.Clear();
				Provider = _providers[_providerList.SelectedIndex];
				Properties = Provider.CreateObject(typeof(DataConnectionProperties)) as DataConnectionProperties;
				DataConnectionUIControl control = Provider.CreateObject(typeof(DataConnectionUIControl)) as DataConnectionUIControl;
				if (control != null && Properties != null)
				{
					((IDataConnectionUIControl)control).Initialize(Properties);
					control.Dock = DockStyle.Fill;
					_controlPanel.Controls.Add(control);
				}
			}

			private void Accept()
			{
				if (Properties == null || !Properties.IsComplete)
				{
					MessageBox.Show(this, "The connection properties are not complete.", Text);
					return;
				}
				DialogResult = DialogResult.OK;
			}
		}
	}
}
