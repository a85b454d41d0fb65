// Stand-in for the DB2 ADO.NET provider's DB2DataReader: reads the rows the PostgreSQL server that
// stands in for DB2 gives back, with names and type names as DB2 gives them; the rows are read into
// memory when the connection runs another command meanwhile (DB2DataReader.Buffer); an XML column's
// value comes back as DB2Xml (GetDB2Xml).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using IBM.Data.DB2Types;
using IBM.Data.StandIn;
using Npgsql;

namespace IBM.Data.DB2
{
	public sealed class DB2DataReader : DbDataReader
	{
		private NpgsqlCommand _cmd;
		private DbDataReader _reader;
		private DB2Connection _closeWith;
		// Once buffered: each result's server type names and schema table, and the result read.
		private List<string[]> _types;
		private List<DataTable> _schemas;
		private int _result;
		private bool _onRow;
		private readonly bool _cacheData;
		// The XML values handed out on the current row: they leave it with the reader.
		private readonly List<DB2Xml> _xml = new List<DB2Xml>();

		/// <summary>A reader of the server's rows; with no reader, one of no result set.</summary>
		internal DB2DataReader(NpgsqlCommand cmd, NpgsqlDataReader reader, DB2Connection closeWith, bool cacheData)
		{
			_cmd = cmd;
			_reader = reader;
			_closeWith = closeWith;
			_cacheData = cacheData;
			if (reader == null)
			{
				_reader = new DataTableReader(new DataTable());
				_types = new List<string[]> { new string[0] };
				_schemas = new List<DataTable> { null };
			}
		}

		internal void CloseWith(DB2Connection connection)
		{
			_closeWith = connection;
		}

		/// <summary>
		/// Reads the rest of the server's rows into memory (the row read, then the rest of its
		/// result and the other results), so that the connection can run other commands while
		/// this reader is still read, as DB2's connections do.
		/// </summary>
		internal void Buffer()
		{
			if (_types != null || _reader.IsClosed)
				return;
			NpgsqlDataReader server = (NpgsqlDataReader)_reader;
			List<DataTable> results = new List<DataTable>(), schemas = new List<DataTable>();
			List<string[]> typeNames = new List<string[]>();
			bool onRow = _onRow;
			do
			{
				DataTable table = new DataTable();
				string[] types = new string[server.FieldCount];
				for (int i = 0; i < server.FieldCount; i++)
				{
					types[i] = server.GetDataTypeName(i);
					table.Columns.Add(server.GetName(i) + "\u0001" + i, server.GetFieldType(i));
				}
				schemas.Add(server.FieldCount > 0 ? GetSchemaTable() : null);
				object[] values = new object[server.FieldCount];
				while (onRow || server.Read())
				{
					onRow = false;
					server.GetValues(values);
					table.Rows.Add(values);
				}
				results.Add(table);
				typeNames.Add(types);
			}
			while (server.NextResult());
			server.Close();
			_types = typeNames;
			_schemas = schemas;
			_reader = new DataTableReader(results.ToArray());
			_result = 0;
			if (_onRow)
				_reader.Read();
		}

		/// <summary>DB2's name of a server data type.</summary>
		internal static string Db2TypeName(string serverType)
		{
			string t = serverType.ToLowerInvariant();
			int paren = t.IndexOf('(');
			if (paren >= 0)
				t = t.Substring(0, paren).Trim();
			bool array = t.EndsWith("[]");
			if (array)
				return "ARRAY";
			switch (t)
			{
			case "smallint": case "int2": return "SMALLINT";
			case "integer": case "int4": case "int": case "oid": return "INTEGER";
			case "bigint": case "int8": return "BIGINT";
			case "real": case "float4": return "REAL";
			case "double precision": case "float8": return "DOUBLE";
			case "numeric": case "decimal": return "DECIMAL";
			case "date": return "DATE";
			case "time": case "time without time zone": return "TIME";
			case "timestamp": case "timestamp without time zone": return "TIMESTAMP";
			case "timestamp with time zone": case "timestamptz": return "TIMESTAMP WITH TIME ZONE";
			case "character": case "bpchar": case "char": case "\"char\"": return "CHARACTER";
			case "character varying": case "varchar": case "name": return "VARCHAR";
			case "text": return "CLOB";
			case "bytea": return "BLOB";
			case "boolean": case "bool": return "BOOLEAN";
			case "xml": return "XML";
			}
			return t.ToUpperInvariant();
		}

		/// <summary>The DB2Type of a server data type.</summary>
		internal static DB2Type Db2TypeOf(string serverType)
		{
			switch (Db2TypeName(serverType))
			{
			case "SMALLINT": return DB2Type.SmallInt;
			case "INTEGER": return DB2Type.Integer;
			case "BIGINT": return DB2Type.BigInt;
			case "REAL": return DB2Type.Real;
			case "DOUBLE": return DB2Type.Double;
			case "DECIMAL": return DB2Type.Decimal;
			case "DATE": return DB2Type.Date;
			case "TIME": return DB2Type.Time;
			case "TIMESTAMP": return DB2Type.Timestamp;
			case "TIMESTAMP WITH TIME ZONE": return DB2Type.TimeStampWithTimeZone;
			case "CHARACTER": return DB2Type.Char;
			case "VARCHAR": return DB2Type.VarChar;
			case "CLOB": return DB2Type.Clob;
			case "BLOB": return DB2Type.Blob;
			case "BOOLEAN": return DB2Type.Boolean;
			case "XML": return DB2Type.Xml;
			case "ARRAY": return DB2Type.DynArray;
			}
			return DB2Type.VarChar;
		}

		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override int Depth { get { return _reader.Depth; } }
		public override int FieldCount { get { return _reader.FieldCount; } }
		public override bool HasRows { get { return _reader.HasRows; } }
		public override bool IsClosed { get { return _reader.IsClosed; } }
		public override int RecordsAffected { get { return _reader.RecordsAffected; } }

		public override bool GetBoolean(int ordinal) { return _reader.GetBoolean(ordinal); }
		public override byte GetByte(int ordinal) { return _reader.GetByte(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override char GetChar(int ordinal) { return _reader.GetChar(ordinal); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int ordinal) { return Db2TypeName(ServerTypeName(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return _reader.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return _reader.GetDecimal(ordinal); }
		public override double GetDouble(int ordinal) { return _reader.GetDouble(ordinal); }
		public override Type GetFieldType(int ordinal) { return _reader.GetFieldType(ordinal); }
		public override float GetFloat(int ordinal) { return _reader.GetFloat(ordinal); }
		public override Guid GetGuid(int ordinal) { return _reader.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(_reader.GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(_reader.GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(_reader.GetValue(ordinal)); }
		public override string GetName(int ordinal) { return SqlText.ToDb2Name(_types == null ? _reader.GetName(ordinal) : _reader.GetName(ordinal).Substring(0, _reader.GetName(ordinal).LastIndexOf('\u0001'))); }
		public override string GetString(int ordinal) { return Convert.ToString(_reader.GetValue(ordinal)); }
		public override object GetValue(int ordinal) { return _reader.GetValue(ordinal); }
		public override int GetValues(object[] values) { return _reader.GetValues(values); }
		public override bool IsDBNull(int ordinal) { return _reader.IsDBNull(ordinal); }
		public override bool NextResult()
		{
			lock (Serial)
			{
				LeaveRow();
				_onRow = false;
				if (!_reader.NextResult())
					return false;
				_result++;
				return true;
			}
		}

		public override bool Read()
		{
			lock (Serial)
			{
				LeaveRow();
				return _onRow = _reader.Read();
			}
		}

		/// <summary>
		/// What a read holds: the server connection its command ran on, as the connection's commands
		/// do (DB2Command.Serial), so that another thread's command does not read the rest of the rows
		/// into memory meanwhile.
		/// </summary>
		private object Serial
		{
			get { return _cmd == null || _cmd.Connection == null ? (object)this : _cmd.Connection; }
		}

		private string ServerTypeName(int ordinal)
		{
			return _types == null ? _reader.GetDataTypeName(ordinal) : _types[_result][ordinal];
		}

		/// <summary>
		/// An XML column's value (its document as UTF-8), DB2Xml.Null for NULL; unless the
		/// connection caches data (DB2Connection.CacheData) it is read once, before the reader
		/// leaves the row.
		/// </summary>
		public DB2Xml GetDB2Xml(int ordinal)
		{
			if (_reader.IsDBNull(ordinal))
				return DB2Xml.Null;
			DB2Xml value = new DB2Xml(Encoding.UTF8.GetBytes(_reader.GetString(ordinal)), _cacheData);
			_xml.Add(value);
			return value;
		}

		private void LeaveRow()
		{
			foreach (DB2Xml value in _xml)
				value.OutOfScope = true;
			_xml.Clear();
		}

		public override int GetOrdinal(string name)
		{
			for (int i = 0; i < FieldCount; i++)
				if (string.Equals(GetName(i), name, StringComparison.Ordinal))
					return i;
			for (int i = 0; i < FieldCount; i++)
				if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return i;
			throw new IndexOutOfRangeException(name);
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this, false);
		}

		/// <summary>
		/// The server's schema table, with DB2's names, type names and DB2Type as ProviderType; its
		/// DataType column takes any value (a type, or the type's name the tools put in its place).
		/// </summary>
		public override DataTable GetSchemaTable()
		{
			if (_types != null)
				return _schemas[_result];
			DataTable table = _reader.GetSchemaTable();
			if (table == null)
				return null;
			table.Columns["ProviderType"].ReadOnly = false;
			DataTable result = table.Clone();
			result.Columns["ProviderType"].DataType = typeof(int);
			result.Columns["DataType"].DataType = typeof(object);
			foreach (DataRow row in table.Rows)
			{
				DataRow copy = result.NewRow();
				foreach (DataColumn column in table.Columns)
				{
					object value = row[column];
					if (value is string && (column.ColumnName == "ColumnName" || column.ColumnName == "BaseColumnName"
						|| column.ColumnName == "BaseTableName" || column.ColumnName == "BaseSchemaName"))
						value = SqlText.ToDb2Name((string)value);
					else if (column.ColumnName == "BaseCatalogName" || column.ColumnName == "BaseServerName")
						value = DBNull.Value;
					else if (column.ColumnName == "DataTypeName" && value is string)
						value = Db2TypeName((string)value);
					else if (column.ColumnName == "ProviderType")
						value = (int)Db2TypeOf(ServerTypeName(Convert.ToInt32(row["ColumnOrdinal"])));
					else if (column.ColumnName == "IsLong" && Db2TypeOf(ServerTypeName(Convert.ToInt32(row["ColumnOrdinal"]))) == DB2Type.Xml)
						// An XML column is long data: a command builder leaves it out of its WHERE clause,
						// as a DB2 server compares no XML values.
						value = true;
					if (result.Columns.Contains(column.ColumnName))
						copy[column.ColumnName] = value;
				}
				result.Rows.Add(copy);
			}
			return result;
		}

		public override void Close()
		{
			lock (Serial)
			{
				LeaveRow();
				if (!_reader.IsClosed)
					_reader.Close();
				if (_cmd != null)
					_cmd.Dispose();
				if (_closeWith != null)
					_closeWith.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}
}
