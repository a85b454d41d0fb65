using System;
using Microsoft.VisualStudio.Data;
using System.Reflection;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// Every override passes straight through to the base specializer and returns its result
	/// unchanged.
	/// </summary>
	class IBMVSDataSourceSpecializer : DataSourceSpecializer
	{
		public override object CreateObject(Guid dataSource, Type objType)
		{
			object retVal = base.CreateObject(dataSource, objType);
			return retVal;
		}

		public override Guid DeriveDataSource(string connectionString)
		{
			Guid retVal = base.DeriveDataSource(connectionString);
			return retVal;
		}

		public override Assembly GetAssembly(Guid dataSource, string assemblyString)
		{
			Assembly retVal = base.GetAssembly(dataSource, assemblyString);
			return retVal;
		}
	}
}
