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
	/// Data source information read from the ADO.NET connection: its DataSourceInformation
	/// schema collection, its data source version and its database.
	/// </summary>
	public class AdoDotNetDataSourceInformation : DataSourceInformation
	{
		private DataTable _dataSourceInformation;

		public AdoDotNetDataSourceInformation(DataConnection connection)
			: base(connection)
		{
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
		/// "DataSourceVersion" and "DefaultCatalog" come from the connection (ServerVersion,
		/// Database); any other property from the like-named column of the DataSourceInformation
		/// collection.
		/// </summary>
		protected override object RetrieveValue(string propertyName)
		{
			if (Connection == null)
			{
				return null;
			}
			if (string.Equals(propertyName, "DataSourceVersion", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(propertyName, "DefaultCatalog", StringComparison.OrdinalIgnoreCase))
			{
				DbConnection connection = Connection.GetLockedProviderObject(-1) as DbConnection;
				try
				{
					if (connection == null || connection.State != ConnectionState.Open)
					{
						return null;
					}
					return propertyName.Equals("DefaultCatalog", StringComparison.OrdinalIgnoreCase)
						? connection.Database : connection.ServerVersion;
				}
				finally
				{
					Connection.UnlockProviderObject();
				}
			}
			DataTable table = DataSourceInformation;
			if (table != null && table.Rows.Count > 0 && table.Columns.Contains(propertyName))
			{
				object value = table.Rows[0][propertyName];
				return value == DBNull.Value ? null : value;
			}
			return null;
		}
	}
}
