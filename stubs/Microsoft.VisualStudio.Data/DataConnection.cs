// Stand-in for Visual Studio's DDEX 1.0 data connections (Microsoft.VisualStudio.Data:
// DataConnection, DataConnectionState, DataConnectionFactory, DataConnectionManager), written
// from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Data
{
	public enum DataConnectionState
	{
		Closed = 0,
		Open = 1
	}

	/// <summary>
	/// A connection to a data source through a provider: the provider's connection support does
	/// the work; the provider object (the ADO.NET connection) is shared under a lock.
	/// </summary>
	public sealed class DataConnection : IDisposable
	{
		private readonly DataProvider _provider;
		private readonly DataConnectionSupport _support;
		private readonly IServiceProvider _services;
		private readonly object _lock = new object();
		private readonly Dictionary<Type, object> _providerServices = new Dictionary<Type, object>();

		internal DataConnection(DataProvider provider, DataConnectionSupport support, IServiceProvider services)
		{
			_provider = provider;
			_support = support;
			_services = services;
		}

		/// <summary>The provider's GUID.</summary>
		public Guid Provider
		{
			get { return _provider.Guid; }
		}

		public DataConnectionSupport ConnectionSupport
		{
			get { return _support; }
		}

		public DataConnectionState State
		{
			get { return _support.State; }
		}

		/// <summary>The connection string, encrypted for the current user.</summary>
		public string EncryptedConnectionString
		{
			get { return ConnectionStrings.Encrypt(_support.ConnectionString); }
		}

		/// <summary>
		/// Opens the connection. When the provider reports that more information is needed, its
		/// prompt dialog is shown and the open is tried again; cancelling the dialog throws.
		/// </summary>
		public void Open()
		{
			if (State == DataConnectionState.Open)
			{
				return;
			}
			while (!_support.Open(true))
			{
				DataConnectionPromptDialog dialog = _provider.CreateObject(typeof(DataConnectionPromptDialog)) as DataConnectionPromptDialog;
				if (dialog == null)
				{
					throw new InvalidOperationException("The connection could not be opened and the provider has no prompt dialog.");
				}
				using (dialog)
				{
					dialog.ConnectionSupport = _support;
					if (dialog.ShowDialog() != DialogResult.OK)
					{
						throw new OperationCanceledException("The connection was not opened.");
					}
				}
			}
		}

		/// <summary>
		/// Locks the provider object for the caller and returns it; timeout in milliseconds, -1
		/// waits as long as it takes. Each call is paired with UnlockProviderObject.
		/// </summary>
		public object GetLockedProviderObject(int timeout)
		{
			if (!Monitor.TryEnter(_lock, timeout))
			{
				throw new TimeoutException("The provider object is locked by another caller.");
			}
			return _support.ProviderObject;
		}

		public void UnlockProviderObject()
		{
			Monitor.Exit(_lock);
		}

		/// <summary>
		/// A service of the connection: the provider's own (made once per connection), else the
		/// host's.
		/// </summary>
		internal object GetService(Type serviceType)
		{
			object service;
			lock (_providerServices)
			{
				if (!_providerServices.TryGetValue(serviceType, out service))
				{
					service = _support.GetServiceImpl(serviceType);
					if (service != null)
					{
						_providerServices.Add(serviceType, service);
					}
				}
			}
			if (service == null && _services != null)
			{
				service = _services.GetService(serviceType);
			}
			return service;
		}

		internal IServiceProvider HostServices
		{
			get { return _services; }
		}

		public void Dispose()
		{
			_support.Dispose();
		}
	}

	/// <summary>Makes data connections through the registered providers.</summary>
	// A service of the shell, asked for by its class: the GUID the shell knows it by (Mono gives a class without one the empty GUID).
	[System.Runtime.InteropServices.Guid("CE1EB461-6642-4A00-A8B1-97CFDB51C946")]
	public sealed class DataConnectionFactory
	{
		private readonly DataProviderManager _providers;
		private readonly IServiceProvider _services;

		/// <param name="providers">The registered providers.</param>
		/// <param name="services">The host's services, handed to each connection's support.</param>
		public DataConnectionFactory(DataProviderManager providers, IServiceProvider services)
		{
			if (providers == null)
			{
				throw new ArgumentNullException("providers");
			}
			_providers = providers;
			_services = services;
		}

		/// <summary>
		/// Makes a closed connection of the provider: its connection support comes from the
		/// provider's factory, is sited on the connection and gets the connection string.
		/// </summary>
		public DataConnection CreateDataConnection(Guid provider, string connectionString, bool encryptedString)
		{
			DataProvider dataProvider = _providers.GetDataProvider(provider);
			if (dataProvider == null)
			{
				throw new ArgumentException("No data provider is registered as " + provider.ToString("B") + ".", "provider");
			}
			DataConnectionSupport support = dataProvider.CreateObject(typeof(DataConnectionSupport)) as DataConnectionSupport;
			if (support == null)
			{
				throw new InvalidOperationException("The data provider " + provider.ToString("B") + " made no connection support.");
			}
			DataConnection connection = new DataConnection(dataProvider, support, _services);
			support.Site = connection;
			support.Initialize(null);
			support.ConnectionString = encryptedString ? ConnectionStrings.Decrypt(connectionString) : connectionString;
			return connection;
		}
	}

	/// <summary>
	/// Keeps one data connection for each provider and connection string, shared by all who ask
	/// for it.
	/// </summary>
	// A service of the shell, asked for by its class: the GUID the shell knows it by (Mono gives a class without one the empty GUID).
	[System.Runtime.InteropServices.Guid("4099E890-77B6-4F45-9E60-79E7BD389A25")]
	public sealed class DataConnectionManager
	{
		private readonly DataConnectionFactory _factory;
		private readonly Dictionary<string, DataConnection> _connections = new Dictionary<string, DataConnection>();

		public DataConnectionManager(DataConnectionFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}
			_factory = factory;
		}

		public DataConnection GetDataConnection(Guid provider, string connectionString, bool encryptedString)
		{
			string plain = encryptedString ? ConnectionStrings.Decrypt(connectionString) : connectionString;
			string key = provider.ToString("N") + ";" + plain;
			lock (_connections)
			{
				DataConnection connection;
				if (!_connections.TryGetValue(key, out connection))
				{
					connection = _factory.CreateDataConnection(provider, plain, false);
					_connections.Add(key, connection);
				}
				return connection;
			}
		}
	}

	/// <summary>Encrypts connection strings for the current user (Windows' data protection).</summary>
	internal static class ConnectionStrings
	{
		internal static string Encrypt(string connectionString)
		{
			if (connectionString == null)
			{
				return null;
			}
			byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(connectionString), null, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(data);
		}

		internal static string Decrypt(string encryptedConnectionString)
		{
			if (encryptedConnectionString == null)
			{
				return null;
			}
			byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedConnectionString), null, DataProtectionScope.CurrentUser);
			return Encoding.UTF8.GetString(data);
		}
	}
}
