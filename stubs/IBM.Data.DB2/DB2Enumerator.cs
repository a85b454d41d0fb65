// Stand-in for the DB2 ADO.NET provider's server and database discovery (DB2Enumerator,
// DB2DataSourceEnumerator): the stand-in knows the server its setting names (DB2_CONNECTION_STRING,
// see DB2ConnPool) and lists the databases that server holds. As DB2's discovery does, a server row
// gives the host in ServerName and the port in ServiceName, and a database row adds DatabaseName and
// DatabaseAlias.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using IBM.Data.StandIn;

namespace IBM.Data.DB2
{
	public sealed class DB2Enumerator
	{
		public sealed class DB2EnumInstance
		{
			private readonly string _server;
			private readonly string _port;

			public DB2EnumInstance(string server, string port)
			{
				_server = server;
				_port = port;
			}

			public string Server { get { return _server; } }
			public string Port { get { return _port; } }
		}

		public sealed class DB2EnumDatabase
		{
			private readonly string _database;
			private readonly DB2EnumInstance _instance;

			internal DB2EnumDatabase(DB2EnumInstance instance, string database)
			{
				_instance = instance;
				_database = database;
			}

			public string Database { get { return _database; } }
			public string Server { get { return _instance.Server; } }
		}

		/// <summary>The servers known to the client that answer.</summary>
		public static List<DB2EnumInstance> InternalOperation3(int timeout)
		{
			List<DB2EnumInstance> list = new List<DB2EnumInstance>();
			string server = (string)ConnectionStringMap.Parse(DB2ConnPool.StandInConnectionString)["Server"];
			string host = server;
			string port = ConnectionStringMap.DefaultPort.ToString();
			int colon = server.LastIndexOf(':');
			if (colon > 0)
			{
				host = server.Substring(0, colon);
				port = server.Substring(colon + 1);
			}
			try
			{
				DB2ConnPool.Databases(host, port, null, null);
				list.Add(new DB2EnumInstance(host, port));
			}
			catch (DB2Exception)
			{
			}
			return list;
		}

		/// <summary>The databases of a server, as the given user sees them (the setting's user when none).</summary>
		public static List<DB2EnumDatabase> InternalOperation2(DB2EnumInstance instance, string user, string password)
		{
			List<DB2EnumDatabase> list = new List<DB2EnumDatabase>();
			foreach (string name in DB2ConnPool.Databases(instance.Server, instance.Port, user, password))
				list.Add(new DB2EnumDatabase(instance, name));
			return list;
		}
	}

	public sealed class DB2DataSourceEnumerator : DbDataSourceEnumerator
	{
		private static readonly DB2DataSourceEnumerator s_instance = new DB2DataSourceEnumerator();

		private DB2DataSourceEnumerator()
		{
		}

		public static DB2DataSourceEnumerator Instance
		{
			get { return s_instance; }
		}

		private static DataTable Table()
		{
			DataTable table = new DataTable("DataSources");
			table.Columns.Add("ServerName", typeof(string));
			table.Columns.Add("InstanceName", typeof(string));
			table.Columns.Add("IsClustered", typeof(bool));
			table.Columns.Add("Version", typeof(string));
			table.Columns.Add("ServiceName", typeof(string));
			return table;
		}

		/// <summary>The servers that answer, one row each (ServerName the host, ServiceName the port).</summary>
		public override DataTable GetDataSources()
		{
			DataTable table = Table();
			foreach (DB2Enumerator.DB2EnumInstance inst in DB2Enumerator.InternalOperation3(0))
				table.Rows.Add(inst.Server, null, false, null, inst.Port);
			return table;
		}

		/// <summary>The databases of a server (host and port), one row each (DatabaseName and DatabaseAlias the name).</summary>
		public DataTable GetDataSources(string server, string port, string user, string password)
		{
			DataTable table = Table();
			table.Columns.Add("DatabaseName", typeof(string));
			table.Columns.Add("DatabaseAlias", typeof(string));
			DB2Enumerator.DB2EnumInstance instance = new DB2Enumerator.DB2EnumInstance(server, string.IsNullOrEmpty(port) ? ConnectionStringMap.DefaultPort.ToString() : port);
			foreach (DB2Enumerator.DB2EnumDatabase db in DB2Enumerator.InternalOperation2(instance, user, password))
				table.Rows.Add(instance.Server, null, false, null, instance.Port, db.Database, db.Database);
			return table;
		}
	}
}
