// Stand-in for the DB2 client's connection handling: maps a DB2 connection string
// (Server=host:port;Database;UID;PWD;CurrentSchema;...) onto the one of the PostgreSQL server that
// stands in for DB2 (stubs/db2-server.sh). Shared mechanics another provider's stand-in may compile in.
using System;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.StandIn
{
	internal static class ConnectionStringMap
	{
		internal const int DefaultPort = 50000;

		private static string Get(DbConnectionStringBuilder b, params string[] keys)
		{
			foreach (string key in keys)
			{
				object value;
				if (b.TryGetValue(key, out value) && value != null && value.ToString().Length > 0)
					return value.ToString();
			}
			return null;
		}

		/// <summary>The user id of a connection string (UID, User ID, UserID), or null.</summary>
		internal static string UserId(string connectionString)
		{
			return Get(Parse(connectionString), "UID", "User ID", "UserID");
		}

		internal static string Database(string connectionString)
		{
			string db = Get(Parse(connectionString), "Database", "DBName");
			return db == null ? null : db.ToUpperInvariant();
		}

		internal static DbConnectionStringBuilder Parse(string connectionString)
		{
			DbConnectionStringBuilder b = new DbConnectionStringBuilder();
			b.ConnectionString = connectionString ?? "";
			return b;
		}

		/// <summary>The connection string without its password (PWD, Password), the rest as given.</summary>
		internal static string WithoutPassword(string connectionString)
		{
			Parse(connectionString);
			return System.Text.RegularExpressions.Regex.Replace(connectionString ?? "", @"(?i)\s*(pwd|password)\s*=[^;]*;?", "").TrimEnd(';');
		}

		/// <summary>The PostgreSQL connection string for a DB2 one.</summary>
		internal static string ToServer(string connectionString, string applicationName)
		{
			DbConnectionStringBuilder b = Parse(connectionString);
			NpgsqlConnectionStringBuilder pg = new NpgsqlConnectionStringBuilder();
			string server = Get(b, "Server", "Host") ?? "127.0.0.1";
			// Several servers may be listed; the first one is used.
			server = server.Split(',')[0].Trim();
			int port = DefaultPort;
			int colon = server.LastIndexOf(':');
			if (colon > 0)
			{
				port = int.Parse(server.Substring(colon + 1).Trim());
				server = server.Substring(0, colon);
			}
			pg.Host = server;
			pg.Port = port;
			string db = Get(b, "Database", "DBName");
			if (db != null)
				pg.Database = Platform.Database(db.ToUpperInvariant(), Platform.ServerType(connectionString));
			string uid = Get(b, "UID", "User ID", "UserID");
			if (uid != null)
				pg.Username = SqlText.ToServerName(uid);
			string pwd = Get(b, "PWD", "Password");
			if (pwd != null)
				pg.Password = pwd;
			string schema = Get(b, "CurrentSchema", "Current Schema");
			if (schema != null)
				pg.SearchPath = SqlText.ToServerName(schema.Trim('"'));
			string timeout = Get(b, "Connect Timeout", "ConnectTimeout", "Connection Timeout");
			if (timeout != null)
				pg.Timeout = Math.Min(int.Parse(timeout), 1024);
			string query = Get(b, "QueryTimeout", "Query Timeout");
			if (query != null && int.Parse(query) >= 0)
				pg.CommandTimeout = int.Parse(query);
			string pooling = Get(b, "Pooling");
			if (pooling != null)
				pg.Pooling = pooling.Equals("true", StringComparison.OrdinalIgnoreCase) || pooling == "1" || pooling.Equals("yes", StringComparison.OrdinalIgnoreCase);
			string max = Get(b, "Max Pool Size");
			if (max != null)
				pg.MaxPoolSize = int.Parse(max);
			string min = Get(b, "Min Pool Size");
			if (min != null)
				pg.MinPoolSize = int.Parse(min);
			if (!string.IsNullOrEmpty(applicationName))
				pg.ApplicationName = applicationName;
			return pg.ConnectionString;
		}
	}
}
