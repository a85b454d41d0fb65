// Stand-in for the DB2 ADO.NET provider's factory, registered under the invariant name
// "IBM.Data.DB2" (see README: the <system.data> DbProviderFactories entry).
using System;
using System.Data.Common;

namespace IBM.Data.DB2
{
	public sealed class DB2ProviderFactory : DbProviderFactory
	{
		public static readonly DB2ProviderFactory Instance = new DB2ProviderFactory();

		private DB2ProviderFactory()
		{
		}

		public override DbConnection CreateConnection() { return new DB2Connection(); }
		public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new DB2ConnectionStringBuilder(); }
		public override DbParameter CreateParameter() { return new DB2Parameter(); }
		public override DbCommand CreateCommand() { return new DB2Command(); }
		public override DbDataAdapter CreateDataAdapter() { return new DB2DataAdapter(); }
		public override DbCommandBuilder CreateCommandBuilder() { return new DB2CommandBuilder(); }
		public override bool CanCreateDataSourceEnumerator { get { return true; } }
		public override DbDataSourceEnumerator CreateDataSourceEnumerator() { return DB2DataSourceEnumerator.Instance; }
	}
}
