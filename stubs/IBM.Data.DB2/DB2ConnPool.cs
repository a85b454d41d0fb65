// Stand-in for the DB2 ADO.NET provider's DB2ConnPool: the provider-wide settings the tools set
// (debug information, design-time options, identifier quoting), the client's install path, and
// database creation and removal on the PostgreSQL server that stands in for DB2.
using System;
using System.Collections.Concurrent;
using System.IO;
using IBM.Data.StandIn;
using Npgsql;

namespace IBM.Data.DB2
{
	/// <summary>What the provider can do: enumerate databases, discover servers, create/drop databases, connect directly.</summary>
	[Flags]
	public enum ProvFunc
	{
		PROV_IS_DBMAN = 1,
		PROV_IS_DBDISCOVERY = 2,
		PROV_IS_CATALOG = 4,
		PROV_IS_FAST = 8,
	}

	public sealed class DB2ConnPool
	{
		/// <summary>
		/// The setting that names the stand-in server: environment variable DB2_CONNECTION_STRING,
		/// by default the server stubs/db2-server.sh starts on this machine.
		/// </summary>
		internal static string StandInConnectionString
		{
			get
			{
				string cs = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING");
				return string.IsNullOrEmpty(cs) ? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1" : cs;
			}
		}

		private static readonly object s_lock = new object();
		private static string s_debugInfo = "";
		private static bool s_listening;
		private static int s_debugCommandTimeout;
		private static string s_designTimeOptions;
		private static readonly BlockingCollection<string> s_debugConnections = new BlockingCollection<string>();

		/// <summary>Set by SetQuoteIgnore: command builders made meanwhile leave identifiers unquoted.</summary>
		internal static bool QuoteIgnore;

		public DB2ConnPool()
		{
		}

		/// <summary>The debug information given to the connections opened from now on ("" or null: none).</summary>
		public static void SetDebugInfo(string debugInfo)
		{
			lock (s_lock)
			{
				s_debugInfo = debugInfo ?? "";
				if (s_debugInfo.Length == 0)
					s_listening = false;
			}
		}

		/// <summary>Sets the debug information and command timeout of a debug session whose connections InternalOperation15 hands out; 0 = done.</summary>
		public static int InternalOperation11(string debugInfo, int commandTimeout)
		{
			lock (s_lock)
			{
				s_debugInfo = debugInfo ?? "";
				s_debugCommandTimeout = commandTimeout;
				s_listening = s_debugInfo.Length != 0;
			}
			return 0;
		}

		/// <summary>
		/// Waits for the next connection opened under the debug session's information and gives
		/// "debuginfo connectionstring" (without password); 0 = done.
		/// </summary>
		public static int InternalOperation15(ref string connectionString)
		{
			connectionString = s_debugConnections.Take();
			return 0;
		}

		/// <summary>Called as a connection opens: the debug information it is opened with.</summary>
		internal static string OnOpen(DB2Connection connection)
		{
			lock (s_lock)
			{
				if (s_listening)
					s_debugConnections.Add(s_debugInfo + " " + DB2Connection.RemoveConnectionStringPassword(connection.ConnectionString, true));
				return s_debugInfo;
			}
		}

		/// <summary>Command timeout of the debug session (InternalOperation11), 0 when none.</summary>
		internal static int DebugCommandTimeout
		{
			get { return s_listening ? s_debugCommandTimeout : 0; }
		}

		public static void SetDesignTimeOptions(string options)
		{
			s_designTimeOptions = options;
		}

		public static void SetQuoteIgnore(int ignore)
		{
			QuoteIgnore = ignore != 0;
		}

		/// <summary>The stand-in enumerates and creates databases on its server and connects to it directly.</summary>
		public static ProvFunc GetProvFunc()
		{
			return ProvFunc.PROV_IS_DBMAN | ProvFunc.PROV_IS_DBDISCOVERY | ProvFunc.PROV_IS_CATALOG | ProvFunc.PROV_IS_FAST;
		}

		/// <summary>The DB2 client's install folder (DB2PATH), null when no client is installed.</summary>
		public static string InternalOperation7()
		{
			string path = Environment.GetEnvironmentVariable("DB2PATH");
			return string.IsNullOrEmpty(path) ? null : path;
		}

		/// <summary>Whether the client's install holds the named licence file (in its license folder).</summary>
		public bool InternalOperation23(string licenseFile)
		{
			string path = InternalOperation7();
			return path != null && File.Exists(Path.Combine(Path.Combine(path, "license"), licenseFile));
		}

		private static NpgsqlConnection ServerConnection(string host, string port, string user, string password, string database)
		{
			System.Data.Common.DbConnectionStringBuilder setting = ConnectionStringMap.Parse(StandInConnectionString);
			string server = (string)setting["Server"];
			if (!string.IsNullOrEmpty(host))
				server = host + ":" + (string.IsNullOrEmpty(port) ? ConnectionStringMap.DefaultPort.ToString() : port);
			setting["Server"] = server;
			if (!string.IsNullOrEmpty(user))
			{
				setting["UID"] = user;
				setting["PWD"] = password ?? "";
			}
			NpgsqlConnectionStringBuilder pg = new NpgsqlConnectionStringBuilder(ConnectionStringMap.ToServer(setting.ConnectionString, null));
			pg.Database = database ?? pg.Database;
			pg.Pooling = false;
			NpgsqlConnection conn = new NpgsqlConnection(pg.ConnectionString);
			try
			{
				conn.Open();
			}
			catch (Exception e)
			{
				conn.Dispose();
				throw DB2Exception.From(e);
			}
			return conn;
		}

		private static void Run(NpgsqlConnection conn, string sql)
		{
			using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
			{
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					throw DB2Exception.From(e);
				}
			}
		}

		private static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>Creates database dbName on the server (host:port) with the user's default schema; the logging mode does not apply.</summary>
		public static void InternalOperation17(string dbName, string host, string port, string user, string password, string loggingMode)
		{
			string name = dbName.Trim().ToUpperInvariant();
			string role;
			using (NpgsqlConnection conn = ServerConnection(host, port, user, password, "postgres"))
			{
				Run(conn, "CREATE DATABASE " + Quote(name));
				role = conn.UserName;
			}
			using (NpgsqlConnection conn = ServerConnection(host, port, user, password, name))
				Run(conn, "CREATE SCHEMA IF NOT EXISTS " + Quote(role));
		}

		/// <summary>Drops database dbName on the server (host:port).</summary>
		public static void InternalOperation18(string dbName, string host, string port, string user, string password)
		{
			// Idle pooled connections of this process to the database are closed first.
			NpgsqlConnection.ClearAllPools();
			using (NpgsqlConnection conn = ServerConnection(host, port, user, password, "postgres"))
				Run(conn, "DROP DATABASE " + Quote(dbName.Trim().ToUpperInvariant()));
		}

		/// <summary>The names of the databases on a server, as DB2 gives them.</summary>
		internal static System.Collections.Generic.List<string> Databases(string host, string port, string user, string password)
		{
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			using (NpgsqlConnection conn = ServerConnection(host, port, user, password, null))
			using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT datname FROM pg_database WHERE datallowconn AND NOT datistemplate AND datname <> 'postgres' ORDER BY datname", conn))
			using (NpgsqlDataReader r = cmd.ExecuteReader())
			{
				while (r.Read())
					names.Add(SqlText.ToDb2Name(r.GetString(0)));
			}
			return names;
		}
	}
}
