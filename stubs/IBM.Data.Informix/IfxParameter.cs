// Stand-in for the Informix ADO.NET provider's IfxType, IfxParameter and IfxParameterCollection: a
// parameter is handed to the PostgreSQL server that stands in for Informix as the value of its ?
// marker. The numbers of IfxType are the ones the tools compare with (Time 210, Timestamp 211,
// VarBinary 216, LongVarBinary 217: 200 above the DB2 stand-in's DB2Type of the same name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using NpgsqlTypes;
using Npgsql;

namespace IBM.Data.Informix
{
	/// <summary>
	/// The real provider's IfxParameter has constructors that take a name with a value or an
	/// IfxType, and it keeps Precision and Scale. This stub's IfxParameter has only a parameterless
	/// constructor and leaves Precision and Scale to DbParameter's defaults, which read 0 and drop
	/// any value set. Its collection's Add takes only a parameter object, not a name with a value
	/// or a type.
	/// </summary>
	public enum IfxType
	{
		SmallInt = 201,
		Integer = 202,
		BigInt = 203,
		Real = 204,
		Double = 205,
		Float = 206,
		Decimal = 207,
		Numeric = 208,
		Date = 209,
		Time = 210,
		Timestamp = 211,
		Char = 212,
		VarChar = 213,
		LongVarChar = 214,
		Binary = 215,
		VarBinary = 216,
		LongVarBinary = 217,
		Graphic = 218,
		VarGraphic = 219,
		LongVarGraphic = 220,
		Clob = 221,
		Blob = 222,
		DbClob = 223,
		DecimalFloat = 228,
		Text = 233,
		Boolean = 235,
		Byte = 236,
		Int8 = 238,
		Money = 239,
		SmallFloat = 244,
		LVarChar = 245,
		DecFloat = 246,
	}

	public sealed class IfxParameter : DbParameter, ICloneable
	{
		private IfxType _ifxType = IfxType.VarChar;
		private bool _typeSet;
		private string _name = "";
		private string _sourceColumn = "";
		private object _value;
		private ParameterDirection _direction = ParameterDirection.Input;
		private DataRowVersion _sourceVersion = DataRowVersion.Current;

		public IfxParameter()
		{
		}

		public IfxType IfxType
		{
			get { return _ifxType; }
			set
			{
				_ifxType = value;
				_typeSet = true;
			}
		}

		public override DbType DbType
		{
			get
			{
				switch (_ifxType)
				{
				case IfxType.SmallInt: return DbType.Int16;
				case IfxType.Integer: return DbType.Int32;
				case IfxType.BigInt: case IfxType.Int8: return DbType.Int64;
				case IfxType.Real: case IfxType.SmallFloat: return DbType.Single;
				case IfxType.Double: case IfxType.Float: return DbType.Double;
				case IfxType.Decimal: case IfxType.Numeric: case IfxType.DecimalFloat: case IfxType.DecFloat: return DbType.Decimal;
				case IfxType.Money: return DbType.Currency;
				case IfxType.Date: return DbType.Date;
				case IfxType.Time: return DbType.Time;
				case IfxType.Timestamp: return DbType.DateTime;
				case IfxType.Binary: case IfxType.VarBinary: case IfxType.LongVarBinary: case IfxType.Blob: case IfxType.Byte: return DbType.Binary;
				case IfxType.Boolean: return DbType.Boolean;
				case IfxType.Char: case IfxType.Graphic: return DbType.StringFixedLength;
				default: return DbType.String;
				}
			}
			set
			{
				switch (value)
				{
				case DbType.Int16: case DbType.Byte: case DbType.SByte: IfxType = IfxType.SmallInt; break;
				case DbType.Int32: IfxType = IfxType.Integer; break;
				case DbType.Int64: IfxType = IfxType.BigInt; break;
				case DbType.Single: IfxType = IfxType.SmallFloat; break;
				case DbType.Double: IfxType = IfxType.Float; break;
				case DbType.Decimal: case DbType.VarNumeric: IfxType = IfxType.Decimal; break;
				case DbType.Currency: IfxType = IfxType.Money; break;
				case DbType.Date: IfxType = IfxType.Date; break;
				case DbType.Time: IfxType = IfxType.Time; break;
				case DbType.DateTime: case DbType.DateTime2: case DbType.DateTimeOffset: IfxType = IfxType.Timestamp; break;
				case DbType.Binary: IfxType = IfxType.Byte; break;
				case DbType.Boolean: IfxType = IfxType.Boolean; break;
				case DbType.AnsiStringFixedLength: case DbType.StringFixedLength: IfxType = IfxType.Char; break;
				default: IfxType = IfxType.VarChar; break;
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
					_ifxType = TypeOf(value);
			}
		}

		private static IfxType TypeOf(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
			case TypeCode.Int16: case TypeCode.Byte: case TypeCode.SByte: return IfxType.SmallInt;
			case TypeCode.Int32: case TypeCode.UInt16: return IfxType.Integer;
			case TypeCode.Int64: case TypeCode.UInt32: case TypeCode.UInt64: return IfxType.BigInt;
			case TypeCode.Single: return IfxType.SmallFloat;
			case TypeCode.Double: return IfxType.Float;
			case TypeCode.Decimal: return IfxType.Decimal;
			case TypeCode.DateTime: return IfxType.Timestamp;
			case TypeCode.Boolean: return IfxType.Boolean;
			}
			if (value is byte[])
				return IfxType.Byte;
			if (value is TimeSpan)
				return IfxType.Time;
			return IfxType.VarChar;
		}

		public override void ResetDbType()
		{
			_ifxType = IfxType.VarChar;
			_typeSet = false;
		}

		/// <summary>The server's type for an Informix type.</summary>
		internal static NpgsqlDbType ServerType(IfxType type)
		{
			switch (type)
			{
			case IfxType.SmallInt: return NpgsqlDbType.Smallint;
			case IfxType.Integer: return NpgsqlDbType.Integer;
			case IfxType.BigInt: case IfxType.Int8: return NpgsqlDbType.Bigint;
			case IfxType.Real: case IfxType.SmallFloat: return NpgsqlDbType.Real;
			case IfxType.Double: case IfxType.Float: return NpgsqlDbType.Double;
			case IfxType.Decimal: case IfxType.Numeric: case IfxType.DecimalFloat: case IfxType.DecFloat: case IfxType.Money: return NpgsqlDbType.Numeric;
			case IfxType.Date: return NpgsqlDbType.Date;
			case IfxType.Time: return NpgsqlDbType.Time;
			case IfxType.Timestamp: return NpgsqlDbType.Timestamp;
			case IfxType.Binary: case IfxType.VarBinary: case IfxType.LongVarBinary: case IfxType.Blob: case IfxType.Byte: return NpgsqlDbType.Bytea;
			case IfxType.Boolean: return NpgsqlDbType.Boolean;
			case IfxType.Char: case IfxType.Graphic: return NpgsqlDbType.Char;
			case IfxType.Clob: case IfxType.DbClob: case IfxType.Text: case IfxType.LVarChar: case IfxType.LongVarChar: case IfxType.LongVarGraphic: return NpgsqlDbType.Text;
			default: return NpgsqlDbType.Varchar;
			}
		}

		/// <summary>The value as the .NET type the server's type takes (Informix converts between them).</summary>
		private static object ServerValue(NpgsqlDbType type, object value)
		{
			if (value == null || value == DBNull.Value)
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
			case NpgsqlDbType.Boolean:
				string b = value as string;
				if (b != null)
					return b.Trim() == "1" || b.Trim().Equals("t", StringComparison.OrdinalIgnoreCase) || b.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
				return Convert.ToBoolean(value, inv);
			case NpgsqlDbType.Date: case NpgsqlDbType.Timestamp: return value is string ? DateTime.Parse((string)value, inv) : value;
			case NpgsqlDbType.Time: return value is string ? TimeSpan.Parse((string)value, inv) : value is DateTime ? ((DateTime)value).TimeOfDay : value;
			case NpgsqlDbType.Bytea:
				string s = value as string;
				return s != null ? System.Text.Encoding.UTF8.GetBytes(s) : value;
			case NpgsqlDbType.Char: case NpgsqlDbType.Varchar: case NpgsqlDbType.Text:
				byte[] bytes = value as byte[];
				if (bytes != null)
					return System.Text.Encoding.UTF8.GetString(bytes);
				return value is string ? value : Convert.ToString(value, inv);
			}
			return value;
		}

		internal NpgsqlParameter ToServer(string name)
		{
			NpgsqlParameter p = new NpgsqlParameter();
			p.ParameterName = name;
			p.Direction = ParameterDirection.Input;
			object value = _direction == ParameterDirection.Output ? DBNull.Value : (_value ?? DBNull.Value);
			if (_typeSet || value == DBNull.Value)
			{
				NpgsqlDbType type = ServerType(_ifxType);
				p.NpgsqlDbType = type;
				value = ServerValue(type, value);
			}
			p.Value = value;
			return p;
		}

		public IfxParameter Clone()
		{
			return (IfxParameter)MemberwiseClone();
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

	public sealed class IfxParameterCollection : DbParameterCollection
	{
		private readonly List<IfxParameter> _items = new List<IfxParameter>();
		private readonly object _sync = new object();

		internal IfxParameterCollection()
		{
		}

		public IfxParameter Add(IfxParameter parameter)
		{
			_items.Add(parameter);
			return parameter;
		}

		public override int Add(object value)
		{
			_items.Add((IfxParameter)value);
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
			return value is IfxParameter && _items.Contains((IfxParameter)value);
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
			return value is IfxParameter ? _items.IndexOf((IfxParameter)value) : -1;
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
			_items.Insert(index, (IfxParameter)value);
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
			_items.Remove((IfxParameter)value);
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
			_items[index] = (IfxParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			_items[IndexOf(parameterName)] = (IfxParameter)value;
		}

		public override object SyncRoot
		{
			get { return _sync; }
		}

		public new IfxParameter this[int index]
		{
			get { return _items[index]; }
			set { _items[index] = value; }
		}

		public new IfxParameter this[string parameterName]
		{
			get { return (IfxParameter)GetParameter(parameterName); }
			set { SetParameter(parameterName, value); }
		}
	}
}
