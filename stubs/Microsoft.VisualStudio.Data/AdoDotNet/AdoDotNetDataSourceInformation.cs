// Stand-in for Visual Studio's DDEX 1.0 ADO.NET data source information
// (Microsoft.VisualStudio.Data.AdoDotNet.AdoDotNetDataSourceInformation), written from the
// add-in's calls and overrides.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	/// <summary>
	/// Data source information read from the ADO.NET connection: DDEX's standard properties (its
	/// data source, product name, version and database).
	/// </summary>
	public class AdoDotNetDataSourceInformation : DataSourceInformation
	{
		private DataTable _dataSourceInformation;

		/// <summary>With DDEX's standard properties, whose values come from the open connection.</summary>
		public AdoDotNetDataSourceInformation(DataConnection connection)
			: base(connection)
		{
			AddProperty("DataSourceName");
			AddProperty("DataSourceProductName");
			AddProperty("DataSourceVersion");
			AddProperty("DefaultCatalog");
		}

		public AdoDotNetDataSourceInformation(DataConnection connection, ICollection propertyNames)
			: base(connection, propertyNames)
		{
		}

		public AdoDotNetDataSourceInformation(DataConnection connection, IDictionary properties)
			: base(connection, properties)
		{
		}

		/// <summary>The connection's DataSourceInformation schema collection (one row), read once.</summary>
		protected DataTable DataSourceInformation
		{
			get
			{
				if (_dataSourceInformation == null && Connection != null)
				{
					DbConnection connection = Connection.GetLockedProviderObject(-1) as DbConnection;
					try
					{
						if (connection != null && connection.State == ConnectionState.Open)
						{
							_dataSourceInformation = connection.GetSchema(DbMetaDataCollectionNames.DataSourceInformation);
						}
					}
					finally
					{
						Connection.UnlockProviderObject();
					}
				}
				return _dataSourceInformation;
			}
		}

		/// <summary>
		/// The standard properties: "DataSourceName", "DataSourceVersion" and "DefaultCatalog" come
		/// from the open connection (DataSource, ServerVersion, Database), "DataSourceProductName"
		/// from its DataSourceInformation collection; any other property is the base's.
		/// </summary>
		protected override object RetrieveValue(string propertyName)
		{
			if (string.Equals(propertyName, "DataSourceProductName", StringComparison.OrdinalIgnoreCase))
			{
				DataTable table = DataSourceInformation;
				return table != null && table.Rows.Count > 0 && table.Columns.Contains(propertyName) && table.Rows[0][propertyName] != DBNull.Value
					? table.Rows[0][propertyName] : null;
			}
			if (Connection == null || !(string.Equals(propertyName, "DataSourceName", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(propertyName, "DataSourceVersion", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(propertyName, "DefaultCatalog", StringComparison.OrdinalIgnoreCase)))
			{
				return base.RetrieveValue(propertyName);
			}
			DbConnection connection = Connection.GetLockedProviderObject(-1) as DbConnection;
			try
			{
				if (connection == null || connection.State != ConnectionState.Open)
				{
					return null;
				}
				return propertyName.Equals("DefaultCatalog", StringComparison.OrdinalIgnoreCase) ? connection.Database
					: propertyName.Equals("DataSourceName", StringComparison.OrdinalIgnoreCase) ? connection.DataSource : connection.ServerVersion;
			}
			finally
			{
				Connection.UnlockProviderObject();
			}
		}
	}
}
