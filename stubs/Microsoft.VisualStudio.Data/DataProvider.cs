// Stand-in for Visual Studio's DDEX 1.0 data providers (Microsoft.VisualStudio.Data: DataProvider,
// DataProviderManager and the provider's object factory), written from the add-in's calls.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>
	/// Makes the provider's objects (connection support, connection properties, connection UI,
	/// prompt dialog) for the type asked for; the data provider it belongs to is set when the
	/// provider is made.
	/// </summary>
	public abstract class DataProviderObjectFactory
	{
		protected DataProviderObjectFactory()
		{
		}

		/// <summary>The provider this factory makes objects for.</summary>
		public DataProvider DataProvider { get; internal set; }

		/// <summary>Makes the provider's object for the given type, or null for a type it lacks.</summary>
		public abstract object CreateObject(Type objType);
	}

	/// <summary>
	/// A data provider registered with Visual Studio: its GUID, its registry values (e.g.
	/// "InvariantName") and the factory of its objects.
	/// </summary>
	public sealed class DataProvider
	{
		private readonly Guid _guid;
		private readonly Dictionary<string, object> _properties;
		private readonly DataProviderObjectFactory _factory;

		/// <summary>Registers a provider under its GUID, with its values and its object factory.</summary>
		public DataProvider(Guid guid, IDictionary<string, object> properties, DataProviderObjectFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}
			_guid = guid;
			_properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			if (properties != null)
			{
				foreach (KeyValuePair<string, object> pair in properties)
				{
					_properties[pair.Key] = pair.Value;
				}
			}
			_factory = factory;
			_factory.DataProvider = this;
		}

		public Guid Guid
		{
			get { return _guid; }
		}

		/// <summary>The provider's registered value of that name, or null.</summary>
		public object GetProperty(string name)
		{
			object value;
			return _properties.TryGetValue(name, out value) ? value : null;
		}

		internal object CreateObject(Type objType)
		{
			return _factory.CreateObject(objType);
		}
	}

	/// <summary>The data providers Visual Studio knows.</summary>
	// A service of the shell, asked for by its class: the GUID the shell knows it by (Mono gives a class without one the empty GUID).
	[System.Runtime.InteropServices.Guid("E920EE40-9B58-496E-9FC5-AB0635411E8B")]
	public sealed class DataProviderManager
	{
		private readonly List<DataProvider> _providers = new List<DataProvider>();

		public DataProviderManager(params DataProvider[] providers)
		{
			if (providers != null)
			{
				_providers.AddRange(providers);
			}
		}

		/// <summary>The provider registered under that GUID, or null.</summary>
		public DataProvider GetDataProvider(Guid provider)
		{
			return _providers.Find(p => p.Guid == provider);
		}

		public DataProvider[] GetDataProviders()
		{
			return _providers.ToArray();
		}
	}
}
