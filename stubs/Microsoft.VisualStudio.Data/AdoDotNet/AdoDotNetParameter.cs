// Stand-in for Visual Studio's DDEX 1.0 ADO.NET parameter
// (Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetParameter), written from the add-in's calls.
using System;
using System.Data.Common;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	/// <summary>A command parameter holding a parameter of the ADO.NET provider.</summary>
	public class AdoDotNetParameter : DataParameter
	{
		private readonly DbParameter _parameter;

		/// <summary>A new parameter made by the factory of the provider with that invariant name.</summary>
		public AdoDotNetParameter(string providerInvariantName)
		{
			_parameter = DbProviderFactories.GetFactory(providerInvariantName).CreateParameter();
		}

		internal AdoDotNetParameter(DbParameter parameter)
		{
			_parameter = parameter;
		}

		/// <summary>The provider's parameter, which a command takes.</summary>
		internal DbParameter Parameter
		{
			get { return _parameter; }
		}
	}
}
