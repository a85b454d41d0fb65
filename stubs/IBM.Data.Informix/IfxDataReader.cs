// Stand-in for the Informix ADO.NET provider's IfxDataReader: the rows the PostgreSQL server that
// stands in for Informix gives back, with Informix's type names. The rows are read at once, so the
// connection can run other commands while the reader is open, as Informix's can.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.Informix
{
	/// <summary>
	/// The real IfxDataReader also has Informix-specific getters such as GetIfxDateTime and
	/// GetIfxDecimal. This stub offers only the DbDataReader members, and each value comes back as
	/// the .NET type that Npgsql gives for the server's column.
	/// </summary>
	public sealed class IfxDataReader : DbDataReader
	{
		/// <summary>One result set: its columns and rows.</summary>
		private sealed class Result
		{
			internal string[] Names;
			internal string[] ServerTypes;
			internal Type[] Types;
			internal DataTable Schema;
			internal readonly List<object[]> Rows = new List<object[]>();
		}

		private readonly List<Result> _results = new List<Result>();
		private readonly int _recordsAffected;
		private readonly IfxConnection _closeWith;
		private int _result;
		private int _row = -1;
		private bool _closed;

		internal IfxDataReader(NpgsqlCommand cmd, NpgsqlDataReader reader, IfxConnection closeWith)
		{
			_closeWith = closeWith;
			try
			{
				do
				{
					Result result = new Result();
					int n = reader.FieldCount;
					result.Names = new string[n];
					result.ServerTypes = new string[n];
					result.Types = new Type[n];
					for (int i = 0; i < n; i++)
					{
						result.Names[i] = reader.GetName(i);
						result.ServerTypes[i] = reader.GetDataTypeName(i);
						result.Types[i] = reader.GetFieldType(i);
					}
					result.Schema = n == 0 ? null : SchemaOf(reader.GetSchemaTable(), result.ServerTypes);
					while (reader.Read())
					{
						object[] row = new object[n];
						reader.GetValues(row);
						result.Rows.Add(row);
					}
					_results.Add(result);
				}
				while (reader.NextResult());
				_recordsAffected = reader.RecordsAffected;
			}
			finally
			{
				reader.Dispose();
				cmd.Dispose();
			}
		}

		/// <summary>Informix's name of a server data type.</summary>
		internal static string IfxTypeName(string serverType)
		{
			string t = serverType.ToLowerInvariant();
			int paren = t.IndexOf('(');
			if (paren >= 0)
				t = t.Substring(0, paren).Trim();
			switch (t)
			{
			case "smallint": case "int2": return "SMALLINT";
			case "integer": case "int4": case "int": case "oid": return "INTEGER";
			case "bigint": case "int8": return "BIGINT";
			case "real": case "float4": return "SMALLFLOAT";
			case "double precision": case "float8": return "FLOAT";
			case "numeric": case "decimal": return "DECIMAL";
			case "money": return "MONEY";
			case "date": return "DATE";
			case "time": case "time without time zone": return "DATETIME HOUR TO SECOND";
			case "timestamp": case "timestamp without time zone": case "timestamp with time zone": case "timestamptz": return "DATETIME YEAR TO FRACTION(5)";
			case "character": case "bpchar": case "char": case "\"char\"": return "CHAR";
			case "character varying": case "varchar": case "name": return "VARCHAR";
			case "text": return "LVARCHAR";
			case "bytea": return "BYTE";
			case "boolean": case "bool": return "BOOLEAN";
			}
			return t.ToUpperInvariant();
		}

		/// <summary>The IfxType of a server data type.</summary>
		internal static IfxType IfxTypeOf(string serverType)
		{
			switch (IfxTypeName(serverType))
			{
			case "SMALLINT": return IfxType.SmallInt;
			case "INTEGER": return IfxType.Integer;
			case "BIGINT": return IfxType.BigInt;
			case "SMALLFLOAT": return IfxType.SmallFloat;
			case "FLOAT": return IfxType.Float;
			case "DECIMAL": return IfxType.Decimal;
			case "MONEY": return IfxType.Money;
			case "DATE": return IfxType.Date;
			case "DATETIME HOUR TO SECOND": return IfxType.Time;
			case "DATETIME YEAR TO FRACTION(5)": return IfxType.Timestamp;
			case "CHAR": return IfxType.Char;
			case "LVARCHAR": return IfxType.LVarChar;
			case "BYTE": return IfxType.Byte;
			case "BOOLEAN": return IfxType.Boolean;
			}
			return IfxType.VarChar;
		}

		/// <summary>The server's schema table with Informix's type names and IfxType as ProviderType.</summary>
		private static DataTable SchemaOf(DataTable table, string[] serverTypes)
		{
			if (table == null)
				return null;
			DataTable result = table.Clone();
			result.Columns["ProviderType"].DataType = typeof(int);
			foreach (DataRow row in table.Rows)
			{
				DataRow copy = result.NewRow();
				int ordinal = Convert.ToInt32(row["ColumnOrdinal"]);
				foreach (DataColumn column in table.Columns)
				{
					object value = row[column];
					if (column.ColumnName == "BaseCatalogName" || column.ColumnName == "BaseServerName")
						value = DBNull.Value;
					else if (column.ColumnName == "DataTypeName")
						value = IfxTypeName(serverTypes[ordinal]);
					else if (column.ColumnName == "ProviderType")
						value = (int)IfxTypeOf(serverTypes[ordinal]);
					copy[column.ColumnName] = value;
				}
				result.Rows.Add(copy);
			}
			return result;
		}

		private Result Current
		{
			get
			{
				if (_closed)
					throw new InvalidOperationException("The reader is closed.");
				return _results[_result];
			}
		}

		private object Field(int ordinal)
		{
			Result r = Current;
			if (_row < 0 || _row >= r.Rows.Count)
				throw new InvalidOperationException("No row is current.");
			return r.Rows[_row][ordinal];
		}

		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return Current.Names.Length; } }
		public override bool HasRows { get { return Current.Rows.Count > 0; } }
		public override bool IsClosed { get { return _closed; } }
		public override int RecordsAffected { get { return _recordsAffected; } }

		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(Field(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(Field(ordinal)); }
		public override char GetChar(int ordinal) { return GetString(ordinal)[0]; }
		public override string GetDataTypeName(int ordinal) { return IfxTypeName(Current.ServerTypes[ordinal]); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(Field(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(Field(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(Field(ordinal)); }
		public override Type GetFieldType(int ordinal) { return Current.Types[ordinal]; }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(Field(ordinal)); }
		public override Guid GetGuid(int ordinal) { return (Guid)Field(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(Field(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(Field(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(Field(ordinal)); }
		public override string GetName(int ordinal) { return Current.Names[ordinal]; }
		public override string GetString(int ordinal) { return Convert.ToString(Field(ordinal)); }
		public override object GetValue(int ordinal) { return Field(ordinal); }
		public override bool IsDBNull(int ordinal) { return Field(ordinal) == DBNull.Value; }
		public override DataTable GetSchemaTable() { return Current.Schema; }

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = Field(i);
			return n;
		}

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			byte[] value = (byte[])Field(ordinal);
			if (buffer == null)
				return value.Length;
			int n = (int)Math.Max(0, Math.Min(length, value.Length - dataOffset));
			Array.Copy(value, dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			string value = GetString(ordinal);
			if (buffer == null)
				return value.Length;
			int n = (int)Math.Max(0, Math.Min(length, value.Length - dataOffset));
			value.CopyTo((int)dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override int GetOrdinal(string name)
		{
			string[] names = Current.Names;
			for (int i = 0; i < names.Length; i++)
				if (string.Equals(names[i], name, StringComparison.Ordinal))
					return i;
			for (int i = 0; i < names.Length; i++)
				if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
					return i;
			throw new IndexOutOfRangeException(name);
		}

		public override bool Read()
		{
			Result r = Current;
			if (_row < r.Rows.Count)
				_row++;
			return _row < r.Rows.Count;
		}

		public override bool NextResult()
		{
			if (_closed || _result + 1 >= _results.Count)
				return false;
			_result++;
			_row = -1;
			return true;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this, false);
		}

		public override void Close()
		{
			if (_closed)
				return;
			_closed = true;
			if (_closeWith != null)
				_closeWith.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}
}
