/*
 * Specializes data sources by deriving from DataSourceSpecializer. Each of its three overrides
 * passes its arguments straight to the base implementation and returns that result unchanged.
 */
using System;
using Microsoft.VisualStudio.Data;
using System.Reflection;

namespace IBM.Data.Tools.Provider.Common
{
	class IBMVSDataSourceSpecializer : DataSourceSpecializer
	{
		public override object CreateObject(Guid dataSource, Type objType)
		{
			return base.CreateObject(dataSource, objType);
		}

		public override Guid DeriveDataSource(string connectionString)
		{
			return base.DeriveDataSource(connectionString);
		}

		public override Assembly GetAssembly(Guid dataSource, string assemblyString)
		{
			return base.GetAssembly(dataSource, assemblyString);
		}
	}
}
