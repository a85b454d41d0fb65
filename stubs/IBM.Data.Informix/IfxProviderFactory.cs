// Stand-in for the Informix ADO.NET provider's factory, registered under the invariant name
// "IBM.Data.Informix" (see README: the <system.data> DbProviderFactories entry).
using System;
using System.Data.Common;

namespace IBM.Data.Informix
{
	public sealed class IfxProviderFactory : DbProviderFactory
	{
		public static readonly IfxProviderFactory Instance = new IfxProviderFactory();

		private IfxProviderFactory()
		{
		}

		public override DbConnection CreateConnection() { return new IfxConnection(); }
		public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new IfxConnectionStringBuilder(); }
		public override DbParameter CreateParameter() { return new IfxParameter(); }
		public override DbCommand CreateCommand() { return new IfxCommand(); }
		public override DbDataAdapter CreateDataAdapter() { return new IfxDataAdapter(); }
		public override DbCommandBuilder CreateCommandBuilder() { return new IfxCommandBuilder(); }
	}
}
