// Stand-in for the Informix ADO.NET provider's IfxConnection: a connection to the PostgreSQL server
// that stands in for Informix (a database of its own beside the DB2 stand-in's, see
// stubs/db2-server.sh), through Npgsql; it answers as an Informix server.
using System;
using System.Data;
using System.Data.Common;
using IBM.Data.StandIn;
using Npgsql;

namespace IBM.Data.Informix
{
	/// <summary>Settings of a connection string the tools read back.</summary>
	public sealed class IfxConnSettings
	{
		public string _kwSchemaList;
		public string _kwDBName;
	}

	public sealed class IfxConnection : DbConnection
	{
		private string _connectionString = "";
		private NpgsqlConnection _conn;
		private string _serverType;
		private string _serverVersion;
		private string _debugInfo = "";

		public IfxConnection()
		{
		}

		public IfxConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		internal NpgsqlConnection ServerConnection
		{
			get { return _conn; }
		}

		public override string ConnectionString
		{
			get { return _connectionString; }
			set
			{
				if (State != ConnectionState.Closed)
					throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
				_connectionString = value ?? "";
			}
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

		/// <summary>The database named in the connection string; Informix folds its names to lower case.</summary>
		public override string Database
		{
			get
			{
				string db = ConnectionStringMap.Database(_connectionString);
				return db == null ? "" : db.ToLowerInvariant();
			}
		}

		/// <summary>
		/// The kind of server the connection is open on, as ServerType gives it: the tools take it
		/// for the platform of their connection description (DataConn), which they map to IDS.
		/// </summary>
		public override string DataSource
		{
			get { return _conn != null ? _serverType : ""; }
		}

		public string UserId
		{
			get { return ConnectionStringMap.UserId(_connectionString); }
		}

		public IfxConnSettings _connSettings
		{
			get
			{
				DbConnectionStringBuilder b = ConnectionStringMap.Parse(_connectionString);
				IfxConnSettings s = new IfxConnSettings();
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

		/// <summary>The server's kind and operating system as Informix names it (e.g. IDS/UNIX64).</summary>
		public string ServerType
		{
			get
			{
				CheckOpen();
				return _serverType;
			}
		}

		/// <summary>The server's version, vv.rr.mmmm (from the catalog's DBINFO('version', ...)).</summary>
		public override string ServerVersion
		{
			get
			{
				CheckOpen();
				return _serverVersion;
			}
		}

		/// <summary>Debug mode of the routines this connection calls.</summary>
		public bool DebugOn { get; set; }

		/// <summary>The debug information this connection was opened with (see IfxConnPool.SetDebugInfo).</summary>
		public string InternalProperty2
		{
			get { return _debugInfo; }
		}

		private void CheckOpen()
		{
			if (State != ConnectionState.Open)
				throw new InvalidOperationException("The connection is not open.");
		}

		public override void Open()
		{
			if (State == ConnectionState.Open)
				throw new InvalidOperationException("The connection is already open.");
			NpgsqlConnection conn = new NpgsqlConnection(ConnectionStringMap.ToServer(_connectionString, null));
			try
			{
				conn.Open();
				using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT informix.dbinfo('version', 'major'), informix.dbinfo('version', 'minor'), version()", conn))
				using (NpgsqlDataReader r = cmd.ExecuteReader())
				{
					r.Read();
					_serverVersion = string.Format("{0:00}.{1:00}.0000", int.Parse(r.GetString(0)), int.Parse(r.GetString(1)));
					_serverType = PlatformOf(r.GetString(2));
				}
			}
			catch (Exception e)
			{
				conn.Dispose();
				throw IfxException.From(e);
			}
			_conn = conn;
			_debugInfo = IfxConnPool.DebugInfo;
		}

		/// <summary>Informix's name for the platform a server's version() text names.</summary>
		private static string PlatformOf(string version)
		{
			string v = version.ToLowerInvariant();
			bool bits64 = v.Contains("64-bit") || v.Contains("x86_64") || v.Contains("aarch64") || v.Contains("ppc64") || v.Contains("s390x");
			if (v.Contains("mingw") || v.Contains("windows") || v.Contains("visual c++"))
				return bits64 ? "IDS/NT64" : "IDS/NT32";
			return bits64 ? "IDS/UNIX64" : "IDS/UNIX32";
		}

		public override void Close()
		{
			if (_conn != null)
			{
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
			_conn.ChangeDatabase(databaseName.ToUpperInvariant());
		}

		/// <summary>"DataSourceInformation": the server's product (ServerType) and version.</summary>
		public override DataTable GetSchema(string collectionName)
		{
			if (!string.Equals(collectionName, DbMetaDataCollectionNames.DataSourceInformation, StringComparison.OrdinalIgnoreCase))
				return base.GetSchema(collectionName);
			CheckOpen();
			DataTable information = new DataTable(collectionName);
			information.Columns.Add("DataSourceProductName", typeof(string));
			information.Columns.Add("DataSourceProductVersion", typeof(string));
			information.Columns.Add("DataSourceProductVersionNormalized", typeof(string));
			information.Rows.Add(_serverType, _serverVersion, _serverVersion);
			return information;
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			CheckOpen();
			try
			{
				return new IfxTransaction(this, _conn.BeginTransaction(isolationLevel));
			}
			catch (Exception e)
			{
				throw IfxException.From(e);
			}
		}

		protected override DbCommand CreateDbCommand()
		{
			IfxCommand cmd = new IfxCommand();
			cmd.Connection = this;
			return cmd;
		}
	}
}
