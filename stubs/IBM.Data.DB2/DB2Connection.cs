// Stand-in for the DB2 ADO.NET provider's DB2Connection: a connection to the PostgreSQL server that
// stands in for DB2 (stubs/db2-server.sh), through Npgsql; it answers as DB2 for Linux/Unix/Windows,
// or as the server its connection string's ServerType setting names (StandIn/Platform.cs), at the
// server's level or at the version the setting DB2_SERVER_VERSION (environment) gives.
using System;
using System.Data;
using System.Data.Common;
using IBM.Data.StandIn;
using Npgsql;

namespace IBM.Data.DB2
{
	/// <summary>Kind of DB2 server a connection is open on.</summary>
	public enum DB2ServerType
	{
		DB2_UW,
		DB2_390,
		DB2_400,
	}

	/// <summary>Server features a caller may ask a connection about.</summary>
	[Flags]
	public enum DB2ServerFeatures
	{
		None = 0,
		TimestampWithTimeZone = 1,
		DecFloat = 2,
		BigSerialAndBigInt = 4,
		Binary = 8,
		XML = 16,
		DebuggerSessionMgr = 32,
		ProcDebugModeDisable = 64,
	}

	/// <summary>Settings of a connection string the tools read back.</summary>
	public sealed class DB2ConnSettings
	{
		public string _kwSchemaList;
		public string _kwDBName;
	}

	public sealed class DB2Connection : DbConnection, ICloneable
	{
		private string _connectionString = "";
		private bool _hidePassword;
		private NpgsqlConnection _conn;
		private string _serverType;
		private string _serverVersion;
		private string _clientApplicationInformation;
		private string _clientWorkStation;
		private string _debugInfo = "";
		private DB2DataReader _reading;

		public DB2Connection()
		{
		}

		public DB2Connection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		internal NpgsqlConnection ServerConnection
		{
			get { return _conn; }
		}

		/// <summary>Whether the server's debugger has debugged this connection's routines (it joined a DB2 v8 session, PSMD_SET_SESSION).</summary>
		internal bool Debugged { get; set; }

		/// <summary>The transaction begun on this connection last (done once committed or rolled back).</summary>
		internal NpgsqlTransaction Transaction { get; private set; }

		/// <summary>The reader of the command this connection ran last.</summary>
		internal void Reading(DB2DataReader reader)
		{
			_reading = reader;
		}

		/// <summary>
		/// Frees the server connection for another command: a reader still open on it has the rest
		/// of its rows read into memory (a DB2 connection runs commands while a reader is open).
		/// </summary>
		internal void Release()
		{
			if (_reading != null && !_reading.IsClosed)
				_reading.Buffer();
			_reading = null;
		}

		/// <summary>The connection string; without its password once HidePassword was called.</summary>
		public override string ConnectionString
		{
			get { return _hidePassword ? ConnectionStringMap.WithoutPassword(_connectionString) : _connectionString; }
			set
			{
				if (State != ConnectionState.Closed)
					throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
				_connectionString = value ?? "";
				_hidePassword = false;
			}
		}

		public void HidePassword()
		{
			_hidePassword = true;
		}

		public static string RemoveConnectionStringPassword(string connectionString, bool remove)
		{
			if (connectionString == null || !remove)
				return connectionString;
			try
			{
				return ConnectionStringMap.WithoutPassword(connectionString);
			}
			catch (ArgumentException)
			{
				return "";
			}
		}

		public override string Database
		{
			get { return ConnectionStringMap.Database(_connectionString) ?? ""; }
		}

		public override string DataSource
		{
			get { return _conn != null ? _conn.Host + ":" + _conn.Port : ""; }
		}

		public string UserId
		{
			get { return ConnectionStringMap.UserId(_connectionString); }
		}

		public DB2ConnSettings _connSettings
		{
			get
			{
				DbConnectionStringBuilder b = ConnectionStringMap.Parse(_connectionString);
				DB2ConnSettings s = new DB2ConnSettings();
				object value;
				if (b.TryGetValue("SchemaList", out value))
					s._kwSchemaList = (string)value;
				if (b.TryGetValue("DBName", out value))
					s._kwDBName = (string)value;
				return s;
			}
		}

		public override ConnectionState State
		{
			get { return _conn == null ? ConnectionState.Closed : _conn.State; }
		}

		public bool IsOpen
		{
			get { return State == ConnectionState.Open; }
		}

		/// <summary>
		/// Operating system of the server, as DB2 for Linux/Unix/Windows names it (e.g. DB2/LINUXX8664),
		/// or the ServerType setting of the connection string (DB2, AS, DB2AS400, UNIVERSE, UNIDATA).
		/// </summary>
		public string ServerType
		{
			get
			{
				CheckOpen();
				return _serverType;
			}
		}

		public DB2ServerType eServerType
		{
			get
			{
				CheckOpen();
				return Platform.Kind(_serverType);
			}
		}

		/// <summary>The server's version as DB2 gives it, vv.rr.mmmm (from SYSIBM.SYSVERSIONS, or DB2_SERVER_VERSION).</summary>
		public override string ServerVersion
		{
			get
			{
				CheckOpen();
				return _serverVersion;
			}
		}

		public int ServerMajorVersion
		{
			get { return int.Parse(ServerVersion.Split('.')[0]); }
		}

		public int ServerMinorVersion
		{
			get { return int.Parse(ServerVersion.Split('.')[1]); }
		}

		public int ServerRevisionVersion
		{
			get { return int.Parse(ServerVersion.Split('.')[2]); }
		}

		/// <summary>
		/// Whether the server has a feature: a data type feature when SYSCAT.DATATYPES lists the type (on
		/// the other platforms, when the server has the type).
		/// </summary>
		public bool ServerSupports(DB2ServerFeatures feature)
		{
			string type = null;
			switch (feature)
			{
			case DB2ServerFeatures.None: return true;
			case DB2ServerFeatures.TimestampWithTimeZone: type = "TIMESTAMP WITH TIME ZONE"; break;
			case DB2ServerFeatures.DecFloat: type = "DECFLOAT"; break;
			case DB2ServerFeatures.BigSerialAndBigInt: type = "BIGINT"; break;
			case DB2ServerFeatures.Binary: type = "BINARY"; break;
			case DB2ServerFeatures.XML: type = "XML"; break;
			default: return false;
			}
			// The other platforms' catalogs have no SYSCAT: their servers' built-in types are asked for.
			bool platform = Platform.ServerType(_connectionString) != null;
			Release();
			using (NpgsqlCommand cmd = new NpgsqlCommand(platform
				? "SELECT COUNT(*) FROM pg_type WHERE typnamespace = 'pg_catalog'::regnamespace AND typname = @t"
				: "SELECT COUNT(*) FROM syscat.datatypes WHERE typename = @t", _conn))
			{
				cmd.Parameters.AddWithValue("t", platform ? Platform.ServerTypeName(type) : type);
				return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
			}
		}

		/// <summary>The client application name special register (CURRENT CLIENT_APPLNAME).</summary>
		public string ClientApplicationInformation
		{
			get { return IsOpen ? Setting("application_name") : _clientApplicationInformation; }
			set
			{
				_clientApplicationInformation = value;
				if (IsOpen)
					SetSetting("application_name", value);
			}
		}

		/// <summary>The client workstation special register (CURRENT CLIENT_WRKSTNNAME).</summary>
		public string ClientWorkStation
		{
			get { return IsOpen ? Setting("db2.client_wrkstnname") : _clientWorkStation; }
			set
			{
				_clientWorkStation = value;
				if (IsOpen)
					SetSetting("db2.client_wrkstnname", value);
			}
		}

		public bool CacheData { get; set; }

		/// <summary>Debug mode of the routines this connection calls.</summary>
		public bool DebugOn { get; set; }

		/// <summary>The debug information this connection was opened with (see DB2ConnPool.SetDebugInfo), as the server gives it back.</summary>
		public string InternalProperty2
		{
			get { return _debugInfo; }
		}

		private string Setting(string name)
		{
			Release();
			using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT current_setting(@n, true)", _conn))
			{
				cmd.Parameters.AddWithValue("n", name);
				object v = cmd.ExecuteScalar();
				return v == DBNull.Value ? "" : (string)v;
			}
		}

		private void SetSetting(string name, string value)
		{
			Release();
			using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT set_config(@n, @v, false)", _conn))
			{
				cmd.Parameters.AddWithValue("n", name);
				cmd.Parameters.AddWithValue("v", value ?? "");
				cmd.ExecuteNonQuery();
			}
		}

		private void CheckOpen()
		{
			if (!IsOpen)
				throw new InvalidOperationException("The connection is not open.");
		}

		public override void Open()
		{
			if (IsOpen)
				throw new InvalidOperationException("The connection is already open.");
			NpgsqlConnection conn = new NpgsqlConnection(ConnectionStringMap.ToServer(_connectionString, _clientApplicationInformation));
			try
			{
				conn.Open();
				using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT versionnumber, version() FROM sysibm.sysversions ORDER BY versionnumber DESC LIMIT 1", conn))
				using (NpgsqlDataReader r = cmd.ExecuteReader())
				{
					r.Read();
					string version = Environment.GetEnvironmentVariable("DB2_SERVER_VERSION");
					int v = string.IsNullOrEmpty(version) ? Convert.ToInt32(r.GetValue(0)) : Level(version);
					_serverVersion = string.Format("{0:00}.{1:00}.{2:0000}", v / 1000000, v / 10000 % 100, v % 10000);
					_serverType = Platform.ServerType(_connectionString) ?? PlatformOf(r.GetString(1));
				}
			}
			catch (Exception e)
			{
				conn.Dispose();
				throw DB2Exception.From(e);
			}
			_conn = conn;
			if (_clientWorkStation != null)
				SetSetting("db2.client_wrkstnname", _clientWorkStation);
			_debugInfo = DB2ConnPool.OnOpen(this);
			// As the server gives it back, the debug information names the connection (I: its server
			// process), which the session manager debugs the routines of (stubs/db2dbgm).
			if (_debugInfo.Length > 0)
				_debugInfo += ",I" + conn.ProcessID;
			// As ADO.NET providers do, the open connection's string leaves the password out unless
			// Persist Security Info is true (the add-in puts it back from its own cache).
			object persist;
			if (!ConnectionStringMap.Parse(_connectionString).TryGetValue("Persist Security Info", out persist) || !"true".Equals(persist as string, StringComparison.OrdinalIgnoreCase))
				_hidePassword = true;
		}

		/// <summary>The level (vvrrmmmm) of a version v[.r[.m]], e.g. 9.1 -> 09010000.</summary>
		private static int Level(string version)
		{
			string[] parts = version.Trim().Split('.');
			int level = 0;
			for (int i = 0; i < 3; i++)
				level = level * (i == 2 ? 10000 : 100) + (i < parts.Length ? int.Parse(parts[i]) : 0);
			return level;
		}

		/// <summary>DB2's name for the platform a server's version() text names.</summary>
		private static string PlatformOf(string version)
		{
			string v = version.ToLowerInvariant();
			if (v.Contains("mingw") || v.Contains("windows") || v.Contains("visual c++"))
				return "DB2/NT64";
			if (v.Contains("linux"))
			{
				if (v.Contains("x86_64"))
					return "DB2/LINUXX8664";
				if (v.Contains("aarch64"))
					return "DB2/LINUXAARCH64";
				if (v.Contains("ppc64"))
					return "DB2/LINUXPPC64";
				if (v.Contains("s390x"))
					return "DB2/LINUXZ64";
				return "DB2/LINUX";
			}
			return "DB2/" + version.Split(' ')[0].ToUpperInvariant();
		}

		public override void Close()
		{
			if (_conn != null)
			{
				// The PL/pgSQL debugger keeps a backend it debugged attached to that debugger, which
				// has gone with the session, so that it can't be debugged again: it isn't pooled.
				if (Debugged)
					NpgsqlConnection.ClearPool(_conn);
				_conn.Dispose();
				_conn = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public override void ChangeDatabase(string databaseName)
		{
			CheckOpen();
			_conn.ChangeDatabase(Platform.Database(databaseName.ToUpperInvariant(), Platform.ServerType(_connectionString)));
		}

		public new DB2Transaction BeginTransaction()
		{
			return (DB2Transaction)BeginDbTransaction(IsolationLevel.Unspecified);
		}

		public new DB2Transaction BeginTransaction(IsolationLevel isolationLevel)
		{
			return (DB2Transaction)BeginDbTransaction(isolationLevel);
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			CheckOpen();
			Release();
			try
			{
				return new DB2Transaction(this, Transaction = _conn.BeginTransaction(isolationLevel));
			}
			catch (Exception e)
			{
				throw DB2Exception.From(e);
			}
		}

		/// <summary>
		/// The "Tables" and "Procedures" collections, read from the catalog: catalog, schema and name
		/// columns first (Tables adds TABLE_TYPE: SYSTEM TABLE for the SYS schemas, VIEW or TABLE);
		/// the schema and name restrictions are LIKE patterns. "DataSourceInformation": the server's
		/// product (ServerType) and version, and its positional parameter markers (?) for a command
		/// builder that names parameters after the columns.
		/// </summary>
		public override DataTable GetSchema(string collectionName)
		{
			return GetSchema(collectionName, null);
		}

		public override DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			if (string.Equals(collectionName, DbMetaDataCollectionNames.DataSourceInformation, StringComparison.OrdinalIgnoreCase))
			{
				CheckOpen();
				DataTable information = new DataTable(collectionName);
				information.Columns.Add("DataSourceProductName", typeof(string));
				information.Columns.Add("DataSourceProductVersion", typeof(string));
				information.Columns.Add("DataSourceProductVersionNormalized", typeof(string));
				information.Columns.Add("ParameterMarkerFormat", typeof(string));
				information.Columns.Add("ParameterNameMaxLength", typeof(int));
				information.Columns.Add("ParameterNamePattern", typeof(string));
				information.Rows.Add(_serverType, _serverVersion, _serverVersion, "?", 128, @"^[\p{L}_#$][\p{L}\p{Nd}_@#$]*$");
				return information;
			}
			string sql;
			if (string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase))
				sql = "SELECT CAST(NULL AS VARCHAR(128)) AS TABLE_CATALOG, TABSCHEMA AS TABLE_SCHEMA, TABNAME AS TABLE_NAME,"
					+ " CASE WHEN TABSCHEMA LIKE 'SYS%' THEN 'SYSTEM TABLE' WHEN TYPE = 'V' THEN 'VIEW' ELSE 'TABLE' END AS TABLE_TYPE"
					+ " FROM SYSCAT.TABLES WHERE TABSCHEMA LIKE ? AND TABNAME LIKE ? ORDER BY TABSCHEMA, TABNAME";
			else if (string.Equals(collectionName, "Procedures", StringComparison.OrdinalIgnoreCase))
				sql = "SELECT CAST(NULL AS VARCHAR(128)) AS PROCEDURE_CATALOG, PROCSCHEMA AS PROCEDURE_SCHEMA, PROCNAME AS PROCEDURE_NAME"
					+ " FROM SYSCAT.PROCEDURES WHERE PROCSCHEMA LIKE ? AND PROCNAME LIKE ? ORDER BY PROCSCHEMA, PROCNAME";
			else
				return base.GetSchema(collectionName, restrictionValues);

			DB2Command command = new DB2Command(sql, this);
			for (int i = 1; i <= 2; i++)
			{
				string pattern = (restrictionValues != null && restrictionValues.Length > i) ? restrictionValues[i] : null;
				command.Parameters.Add("P" + i, DB2Type.VarChar).Value = pattern ?? "%";
			}
			DataTable table = new DataTable(collectionName);
			new DB2DataAdapter(command).Fill(table);
			return table;
		}

		public new DB2Command CreateCommand()
		{
			return new DB2Command(null, this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		public object Clone()
		{
			DB2Connection copy = new DB2Connection(_connectionString);
			copy._hidePassword = _hidePassword;
			copy._clientApplicationInformation = _clientApplicationInformation;
			copy._clientWorkStation = _clientWorkStation;
			copy.CacheData = CacheData;
			copy.DebugOn = DebugOn;
			return copy;
		}
	}
}
