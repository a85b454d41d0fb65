// Stand-in for Visual Studio's DDEX 1.0 connection support (Microsoft.VisualStudio.Data:
// DataConnectionSupport, DataReader, DataParameter, DataSourceVersionComparer), written from the
// add-in's calls and overrides.
using System;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>
	/// The provider's side of a data connection: it holds the provider object, opens and closes
	/// it, and answers for the services of the connection it is sited on.
	/// </summary>
	public abstract class DataConnectionSupport : IDisposable
	{
		protected DataConnectionSupport()
		{
		}

		/// <summary>The data connection this support is sited on.</summary>
		public DataConnection Site { get; internal set; }

		public abstract string ConnectionString { get; set; }

		public abstract DataConnectionState State { get; }

		public abstract object ProviderObject { get; }

		/// <summary>Takes the provider object to work with, or makes one when given null.</summary>
		public abstract void Initialize(object providerObject);

		/// <summary>
		/// Opens the provider object. With doPromptCheck, a failure that the user can mend by
		/// entering more information gives false instead of an exception.
		/// </summary>
		public abstract bool Open(bool doPromptCheck);

		public abstract void Close();

		/// <summary>A service of the host that the site's connection was made with, or null.</summary>
		protected object GetService(Type serviceType)
		{
			if (Site == null || Site.HostServices == null)
			{
				return null;
			}
			return Site.HostServices.GetService(serviceType);
		}

		/// <summary>The provider's implementation of a service of the connection, or null.</summary>
		protected internal virtual object GetServiceImpl(Type serviceType)
		{
			return null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>The rows a command or an enumeration gives, read forward.</summary>
	public abstract class DataReader
	{
		protected DataReader()
		{
		}

		public abstract bool Read();

		public abstract bool NextResult();

		public abstract void Close();
	}

	/// <summary>A parameter of a command run through the connection support.</summary>
	public abstract class DataParameter
	{
		protected DataParameter()
		{
		}
	}

	/// <summary>Compares the data source's version strings (the connection support's CompareVersions).</summary>
	public sealed class DataSourceVersionComparer : System.Collections.Generic.IComparer<string>
	{
		private readonly AdoDotNet.AdoDotNetConnectionSupport _support;

		internal DataSourceVersionComparer(AdoDotNet.AdoDotNetConnectionSupport support)
		{
			_support = support;
		}

		public int Compare(string versionA, string versionB)
		{
			return _support.CompareVersions(versionA, versionB);
		}
	}
}
