// Stand-in for the DB2 ADO.NET provider's IBM.Data.DB2Types: DB2TimeStamp, DB2TimeStampOffset and
// DB2NullValueException; a timestamp parameter hands its value to the server as a DateTime(Offset).
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text.RegularExpressions;

namespace IBM.Data.DB2Types
{
	public struct DB2TimeStamp : INullable
	{
		private readonly DateTime _value;
		private readonly bool _notNull;

		public DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, int millisecond)
		{
			// This stub stores the value in a DateTime and its constructor takes only
			// milliseconds, so it cannot hold the finer fractions a DB2 TIMESTAMP column can have:
			// DB2 allows up to twelve fractional-second digits, while a DateTime stops at
			// 100-nanosecond ticks.
			_value = new DateTime(year, month, day, hour, minute, second, millisecond);
			_notNull = true;
		}

		public bool IsNull { get { return !_notNull; } }

		public DateTime Value
		{
			get
			{
				if (!_notNull)
					throw new DB2NullValueException();
				return _value;
			}
		}

		public override string ToString()
		{
			return _notNull ? _value.ToString("yyyy-MM-dd-HH.mm.ss.ffffff", CultureInfo.InvariantCulture) : "Null";
		}
	}

	public struct DB2TimeStampOffset : INullable
	{
		private readonly DateTimeOffset _value;
		private readonly bool _notNull;

		public DB2TimeStampOffset(int year, int month, int day, int hour, int minute, int second, int millisecond, TimeSpan offset)
		{
			_value = new DateTimeOffset(year, month, day, hour, minute, second, millisecond, offset);
			_notNull = true;
		}

		public bool IsNull { get { return !_notNull; } }

		public DateTimeOffset Value
		{
			get
			{
				if (!_notNull)
					throw new DB2NullValueException();
				return _value;
			}
		}

		/// <summary>Whether a time zone offset ("+hh:mm" or "-hh:mm", -12:59 to +14:00) is valid.</summary>
		public static bool IsValidOffset(string offset)
		{
			Match m = Regex.Match(offset ?? "", @"^\s*([+-])(\d{1,2}):(\d{2})\s*$");
			if (!m.Success)
				return false;
			int hours = int.Parse(m.Groups[2].Value);
			int minutes = int.Parse(m.Groups[3].Value);
			if (minutes > 59)
				return false;
			return m.Groups[1].Value == "+" ? hours < 14 || hours == 14 && minutes == 0 : hours <= 12;
		}

		public override string ToString()
		{
			return _notNull ? _value.ToString("yyyy-MM-dd-HH.mm.ss.ffffffzzz", CultureInfo.InvariantCulture) : "Null";
		}
	}

	[Serializable]
	public sealed class DB2NullValueException : Exception
	{
		public DB2NullValueException() : base("The value is null.")
		{
		}
	}
}
