// Stand-in for the DB2 ADO.NET provider's DB2Type, DB2Parameter and DB2ParameterCollection: a
// parameter is handed to the PostgreSQL server that stands in for DB2 as the value of its ? marker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using NpgsqlTypes;
using Npgsql;

namespace IBM.Data.DB2
{
	public enum DB2Type
	{
		Invalid = 0,
		SmallInt = 1,
		Integer = 2,
		BigInt = 3,
		Real = 4,
		Double = 5,
		Float = 6,
		Decimal = 7,
		Numeric = 8,
		Date = 9,
		Time = 10,
		Timestamp = 11,
		Char = 12,
		VarChar = 13,
		LongVarChar = 14,
		Binary = 15,
		VarBinary = 16,
		LongVarBinary = 17,
		Graphic = 18,
		VarGraphic = 19,
		LongVarGraphic = 20,
		Clob = 21,
		Blob = 22,
		DbClob = 23,
		Datalink = 24,
		RowId = 25,
		Xml = 26,
		Real370 = 27,
		DecimalFloat = 28,
		DynArray = 29,
		BigSerial = 30,
		BinaryXml = 31,
		TimeStampWithTimeZone = 32,
		Text = 33,
		Cursor = 34,
		Boolean = 35,
		Byte = 36,
		DateTime = 37,
		Int8 = 38,
		Money = 39,
		NChar = 40,
		NVarChar = 41,
		Serial = 42,
		Serial8 = 43,
		SmallFloat = 44,
	}

	public sealed class DB2Parameter : DbParameter, ICloneable
	{
		private DB2Type _db2Type = DB2Type.VarChar;
		private bool _typeSet;
		private string _name = "";
		private string _sourceColumn = "";
		private object _value;
		private ParameterDirection _direction = ParameterDirection.Input;
		private DataRowVersion _sourceVersion = DataRowVersion.Current;

		public DB2Parameter()
		{
		}

		public DB2Parameter(string parameterName, DB2Type db2Type)
		{
			_name = parameterName ?? "";
			DB2Type = db2Type;
		}

		public DB2Parameter(string parameterName, DB2Type db2Type, int size)
			: this(parameterName, db2Type)
		{
			Size = size;
		}

		public DB2Parameter(string parameterName, DB2Type db2Type, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
			: this(parameterName, db2Type, size)
		{
			_direction = direction;
			IsNullable = isNullable;
			// Precision and Scale are not overridden in this stub, so these two assignments go to
			// DbParameter's own properties, which ignore the value and always read back 0. The
			// library's DB2Parameter keeps both values.
			Precision = precision;
			Scale = scale;
			SourceColumn = sourceColumn;
			_sourceVersion = sourceVersion;
			_value = value;
		}

		public DB2Parameter(string parameterName, DbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
			: this(parameterName, DB2Type.VarChar, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value)
		{
			DbType = dbType;
		}

		public DB2Type DB2Type
		{
			get { return _db2Type; }
			set
			{
				_db2Type = value;
				_typeSet = true;
			}
		}

		/// <summary>Number of elements when the value is an array.</summary>
		public int ArrayLength { get; set; }

		public override DbType DbType
		{
			get
			{
				switch (_db2Type)
				{
				case DB2Type.SmallInt: return DbType.Int16;
				case DB2Type.Integer: case DB2Type.Serial: return DbType.Int32;
				case DB2Type.BigInt: case DB2Type.BigSerial: case DB2Type.Int8: case DB2Type.Serial8: return DbType.Int64;
				case DB2Type.Real: case DB2Type.Real370: case DB2Type.SmallFloat: return DbType.Single;
				case DB2Type.Double: case DB2Type.Float: return DbType.Double;
				case DB2Type.Decimal: case DB2Type.Numeric: case DB2Type.DecimalFloat: case DB2Type.Money: return DbType.Decimal;
				case DB2Type.Date: return DbType.Date;
				case DB2Type.Time: return DbType.Time;
				case DB2Type.Timestamp: case DB2Type.DateTime: return DbType.DateTime;
				case DB2Type.TimeStampWithTimeZone: return DbType.DateTimeOffset;
				case DB2Type.Binary: case DB2Type.VarBinary: case DB2Type.LongVarBinary: case DB2Type.Blob: case DB2Type.RowId: return DbType.Binary;
				case DB2Type.Boolean: return DbType.Boolean;
				case DB2Type.Byte: return DbType.Byte;
				case DB2Type.Xml: case DB2Type.BinaryXml: return DbType.Xml;
				case DB2Type.Char: case DB2Type.NChar: case DB2Type.Graphic: return DbType.StringFixedLength;
				default: return DbType.String;
				}
			}
			set
			{
				switch (value)
				{
				case DbType.Int16: DB2Type = DB2Type.SmallInt; break;
				case DbType.Int32: DB2Type = DB2Type.Integer; break;
				case DbType.Int64: DB2Type = DB2Type.BigInt; break;
				case DbType.Single: DB2Type = DB2Type.Real; break;
				case DbType.Double: DB2Type = DB2Type.Double; break;
				case DbType.Decimal: case DbType.Currency: case DbType.VarNumeric: DB2Type = DB2Type.Decimal; break;
				case DbType.Date: DB2Type = DB2Type.Date; break;
				case DbType.Time: DB2Type = DB2Type.Time; break;
				case DbType.DateTime: case DbType.DateTime2: DB2Type = DB2Type.Timestamp; break;
				case DbType.DateTimeOffset: DB2Type = DB2Type.TimeStampWithTimeZone; break;
				case DbType.Binary: DB2Type = DB2Type.VarBinary; break;
				case DbType.Boolean: DB2Type = DB2Type.Boolean; break;
				case DbType.Byte: case DbType.SByte: DB2Type = DB2Type.SmallInt; break;
				case DbType.Xml: DB2Type = DB2Type.Xml; break;
				case DbType.AnsiStringFixedLength: case DbType.StringFixedLength: DB2Type = DB2Type.Char; break;
				default: DB2Type = DB2Type.VarChar; break;
				}
			}
		}

		public override ParameterDirection Direction
		{
			get { return _direction; }
			set { _direction = value; }
		}

		public override bool IsNullable { get; set; }

		public override string ParameterName
		{
			get { return _name; }
			set { _name = value ?? ""; }
		}

		public override int Size { get; set; }

		public override string SourceColumn
		{
			get { return _sourceColumn; }
			set { _sourceColumn = value ?? ""; }
		}

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion
		{
			get { return _sourceVersion; }
			set { _sourceVersion = value; }
		}

		public override object Value
		{
			get { return _value; }
			set
			{
				_value = value;
				if (!_typeSet && value != null && value != DBNull.Value)
					_db2Type = TypeOf(value);
			}
		}

		private static DB2Type TypeOf(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
			case TypeCode.Int16: case TypeCode.Byte: case TypeCode.SByte: return DB2Type.SmallInt;
			case TypeCode.Int32: case TypeCode.UInt16: return DB2Type.Integer;
			case TypeCode.Int64: case TypeCode.UInt32: case TypeCode.UInt64: return DB2Type.BigInt;
			case TypeCode.Single: return DB2Type.Real;
			case TypeCode.Double: return DB2Type.Double;
			case TypeCode.Decimal: return DB2Type.Decimal;
			case TypeCode.DateTime: return DB2Type.Timestamp;
			case TypeCode.Boolean: return DB2Type.Boolean;
			}
			if (value is byte[])
				return DB2Type.VarBinary;
			if (value is DB2Types.DB2TimeStamp)
				return DB2Type.Timestamp;
			if (value is DB2Types.DB2TimeStampOffset || value is DateTimeOffset)
				return DB2Type.TimeStampWithTimeZone;
			if (value is TimeSpan)
				return DB2Type.Time;
			return DB2Type.VarChar;
		}

		public override void ResetDbType()
		{
			_db2Type = DB2Type.VarChar;
			_typeSet = false;
		}

		/// <summary>The server's type for a DB2 type.</summary>
		internal static NpgsqlDbType ServerType(DB2Type type)
		{
			switch (type)
			{
			case DB2Type.SmallInt: case DB2Type.Byte: return NpgsqlDbType.Smallint;
			case DB2Type.Integer: case DB2Type.Serial: return NpgsqlDbType.Integer;
			case DB2Type.BigInt: case DB2Type.BigSerial: case DB2Type.Int8: case DB2Type.Serial8: return NpgsqlDbType.Bigint;
			case DB2Type.Real: case DB2Type.Real370: case DB2Type.SmallFloat: return NpgsqlDbType.Real;
			case DB2Type.Double: case DB2Type.Float: return NpgsqlDbType.Double;
			case DB2Type.Decimal: case DB2Type.Numeric: case DB2Type.DecimalFloat: case DB2Type.Money: return NpgsqlDbType.Numeric;
			case DB2Type.Date: return NpgsqlDbType.Date;
			case DB2Type.Time: return NpgsqlDbType.Time;
			case DB2Type.Timestamp: case DB2Type.DateTime: return NpgsqlDbType.Timestamp;
			case DB2Type.TimeStampWithTimeZone: return NpgsqlDbType.TimestampTz;
			case DB2Type.Binary: case DB2Type.VarBinary: case DB2Type.LongVarBinary: case DB2Type.Blob: case DB2Type.RowId: case DB2Type.BinaryXml: return NpgsqlDbType.Bytea;
			case DB2Type.Boolean: return NpgsqlDbType.Boolean;
			case DB2Type.Xml: return NpgsqlDbType.Xml;
			case DB2Type.Char: case DB2Type.NChar: case DB2Type.Graphic: return NpgsqlDbType.Char;
			case DB2Type.Clob: case DB2Type.DbClob: case DB2Type.Text: return NpgsqlDbType.Text;
			default: return NpgsqlDbType.Varchar;
			}
		}

		/// <summary>The value as the .NET type the server's type takes (DB2 converts between them).</summary>
		private static object ServerValue(NpgsqlDbType type, object value)
		{
			if (value is DB2Types.DB2TimeStamp)
				value = ((DB2Types.DB2TimeStamp)value).Value;
			else if (value is DB2Types.DB2TimeStampOffset)
				value = ((DB2Types.DB2TimeStampOffset)value).Value;
			if (value == null || value == DBNull.Value || value is Array && !(value is byte[]))
				return value;
			IFormatProvider inv = CultureInfo.InvariantCulture;
			switch (type)
			{
			case NpgsqlDbType.Smallint: return Convert.ToInt16(value, inv);
			case NpgsqlDbType.Integer: return Convert.ToInt32(value, inv);
			case NpgsqlDbType.Bigint: return Convert.ToInt64(value, inv);
			case NpgsqlDbType.Real: return Convert.ToSingle(value, inv);
			case NpgsqlDbType.Double: return Convert.ToDouble(value, inv);
			case NpgsqlDbType.Numeric: return Convert.ToDecimal(value, inv);
			case NpgsqlDbType.Boolean: return value is string ? (object)(((string)value).Trim() == "1" || bool.Parse((string)value)) : Convert.ToBoolean(value, inv);
			case NpgsqlDbType.Date: case NpgsqlDbType.Timestamp: return value is string ? DateTime.Parse((string)value, inv) : value;
			case NpgsqlDbType.Time: return value is string ? TimeSpan.Parse((string)value, inv) : value is DateTime ? ((DateTime)value).TimeOfDay : value;
			case NpgsqlDbType.Char: case NpgsqlDbType.Varchar: case NpgsqlDbType.Text: case NpgsqlDbType.Xml:
				return value is string ? value : Convert.ToString(value, inv);
			}
			return value;
		}

		internal NpgsqlParameter ToServer(string name)
		{
			NpgsqlParameter p = new NpgsqlParameter();
			p.ParameterName = name;
			p.Direction = _direction == ParameterDirection.Output ? ParameterDirection.Input : _direction;
			object value = _direction == ParameterDirection.Output ? DBNull.Value : (_value ?? DBNull.Value);
			bool array = value is Array && !(value is byte[]);
			if (_typeSet || value == DBNull.Value)
			{
				NpgsqlDbType type = ServerType(_db2Type);
				p.NpgsqlDbType = array ? NpgsqlDbType.Array | type : type;
				if (array)
				{
					Array source = (Array)value;
					object[] items = new object[source.Length];
					for (int i = 0; i < items.Length; i++)
						items[i] = ServerValue(type, source.GetValue(i));
					value = items;
				}
				else
				{
					value = ServerValue(type, value);
				}
			}
			p.Value = value;
			return p;
		}

		public DB2Parameter Clone()
		{
			DB2Parameter copy = (DB2Parameter)MemberwiseClone();
			return copy;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public override string ToString()
		{
			return _name;
		}
	}

	public sealed class DB2ParameterCollection : DbParameterCollection
	{
		private readonly List<DB2Parameter> _items = new List<DB2Parameter>();
		private readonly object _sync = new object();

		internal DB2ParameterCollection()
		{
		}

		public DB2Parameter Add(DB2Parameter parameter)
		{
			_items.Add(parameter);
			return parameter;
		}

		public DB2Parameter Add(string parameterName, DB2Type db2Type)
		{
			return Add(new DB2Parameter(parameterName, db2Type));
		}

		public DB2Parameter Add(string parameterName, DB2Type db2Type, int size)
		{
			return Add(new DB2Parameter(parameterName, db2Type, size));
		}

		public DB2Parameter Add(string parameterName, object value)
		{
			DB2Parameter parameter = new DB2Parameter();
			parameter.ParameterName = parameterName;
			parameter.Value = value;
			return Add(parameter);
		}

		public override int Add(object value)
		{
			_items.Add((DB2Parameter)value);
			return _items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Clear()
		{
			_items.Clear();
		}

		public override bool Contains(object value)
		{
			return value is DB2Parameter && _items.Contains((DB2Parameter)value);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)_items).CopyTo(array, index);
		}

		public override int Count
		{
			get { return _items.Count; }
		}

		public override IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		protected override DbParameter GetParameter(int index)
		{
			return _items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			int i = IndexOf(parameterName);
			if (i < 0)
				throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
			return _items[i];
		}

		public override int IndexOf(object value)
		{
			return value is DB2Parameter ? _items.IndexOf((DB2Parameter)value) : -1;
		}

		public override int IndexOf(string parameterName)
		{
			for (int i = 0; i < _items.Count; i++)
				if (string.Equals(_items[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		public override void Insert(int index, object value)
		{
			_items.Insert(index, (DB2Parameter)value);
		}

		public override bool IsFixedSize
		{
			get { return false; }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override bool IsSynchronized
		{
			get { return false; }
		}

		public override void Remove(object value)
		{
			_items.Remove((DB2Parameter)value);
		}

		public override void RemoveAt(int index)
		{
			_items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			RemoveAt(IndexOf(parameterName));
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			_items[index] = (DB2Parameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			_items[IndexOf(parameterName)] = (DB2Parameter)value;
		}

		public override object SyncRoot
		{
			get { return _sync; }
		}

		public new DB2Parameter this[int index]
		{
			get { return _items[index]; }
			set { _items[index] = value; }
		}

		public new DB2Parameter this[string parameterName]
		{
			get { return (DB2Parameter)GetParameter(parameterName); }
			set { SetParameter(parameterName, value); }
		}
	}
}
