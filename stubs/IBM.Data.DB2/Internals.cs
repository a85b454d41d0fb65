// Stand-in for internals of the DB2 ADO.NET provider that its own files in IBM.Data.DB2/
// (DB2ConnectionStringBuilder, DB2Xml, DB2XsrComponent, DB2FetchScrollParameters) and the tools call:
// errors (ADP, ODC), connection string keywords, XML value streams, fetch constants, resource attributes.
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Xml;

namespace IBM.Data.DB2
{
	internal static class ADP
	{
		/// <summary>Writes the exception to the trace and gives it back to be thrown.</summary>
		internal static Exception TraceException(Exception e)
		{
			if (DB2Trace.IsTraceOn())
				DB2Trace.PDData1(0u, 0u, 6u, 0, e.GetType().Name + ": " + e.Message);
			return e;
		}

		internal static Exception Argument(string message) { return TraceException(new ArgumentException(message)); }
		internal static Exception ArgumentNull(string parameter) { return TraceException(new ArgumentNullException(parameter)); }
		internal static Exception ArgumentOutOfRange(string parameter) { return TraceException(new ArgumentOutOfRangeException(parameter)); }
		internal static Exception InvalidConnectionOption(string keyword) { return Argument("Invalid value for connection string keyword '" + keyword + "'."); }
		internal static Exception DB2_NoMoreData() { return TraceException(new InvalidOperationException("No more data: the value has already been read.")); }
		internal static Exception DB2_ObjectNotAccessibleFromCurrentRow() { return TraceException(new InvalidOperationException("The value cannot be read: the reader has left its row.")); }

		internal static Exception InvalidSourceBufferIndex(int maxLen, long srcOffset)
		{
			return TraceException(new ArgumentOutOfRangeException("dataIndex", "Invalid source index " + srcOffset + " (length " + maxLen + ")."));
		}

		internal static Exception NonSeqByteAccess(long badIndex, long currIndex, string method)
		{
			return TraceException(new InvalidOperationException(method + ": index " + badIndex + " must be past " + currIndex + " (sequential access)."));
		}

		internal static void CheckArgumentNull(object value, string parameter)
		{
			if (value == null)
				throw ArgumentNull(parameter);
		}
	}

	internal static class ODC
	{
		internal static Exception InvalidArgument()
		{
			return ADP.TraceException(new ArgumentException("Invalid argument."));
		}
	}

	/// <summary>How values of high precision types (DECFLOAT, DECIMAL(31)) are fitted into .NET types.</summary>
	internal enum CS_FitHighPrecisionType
	{
		UnInitialized,
		Decimal,
		Double,
		String,
	}

	internal static class nmpUtils
	{
		internal static string FitHighPrecisionType_GetStringKeyValue(CS_FitHighPrecisionType value)
		{
			return value == CS_FitHighPrecisionType.UnInitialized ? "" : value.ToString();
		}

		internal static CS_FitHighPrecisionType FitHighPrecisionType_SetStringKeyValue(string value)
		{
			if (string.IsNullOrEmpty(value))
				return CS_FitHighPrecisionType.UnInitialized;
			try
			{
				return (CS_FitHighPrecisionType)Enum.Parse(typeof(CS_FitHighPrecisionType), value.Trim(), true);
			}
			catch (ArgumentException)
			{
				throw ADP.InvalidConnectionOption("FitHighPrecisionType");
			}
		}
	}

	internal static class DB2ConnectionString
	{
		internal static class LowerCaseKEYWORDS
		{
			internal const string Authentication = "authentication";
			internal const string ClientEncAlg = "clientencalg";
		}
	}

	/// <summary>Which way an XML value was first read.</summary>
	internal enum GetFunctions
	{
		None,
		GetBytes,
		GetString,
		GetXmlReader,
		Streaming,
	}

	/// <summary>Stream over an XML value's bytes.</summary>
	internal sealed class DB2Stream : MemoryStream
	{
		internal DB2Stream(byte[] value) : base(value ?? new byte[0], false)
		{
		}
	}

	internal sealed class DB2XmlTextReader : XmlTextReader
	{
		internal DB2XmlTextReader(DB2Stream stream) : base(stream)
		{
		}
	}

	/// <summary>A value read in pieces from a stream, forward only.</summary>
	internal sealed class DB2BinaryStream
	{
		private readonly Stream _stream;
		private readonly int _length;
		private long _position;

		internal DB2BinaryStream(Stream stream, int length)
		{
			_stream = stream;
			_length = length;
		}

		internal int Length { get { return _length; } }

		internal long ReadBytes(int dataIndex, byte[] buffer, int bufferIndex, int length)
		{
			if (dataIndex < _position)
				throw ADP.NonSeqByteAccess(dataIndex, _position - 1, "GetBytes");
			while (_position < dataIndex && _stream.ReadByte() >= 0)
				_position++;
			int total = 0;
			int n;
			while (total < length && (n = _stream.Read(buffer, bufferIndex + total, length - total)) > 0)
				total += n;
			_position += total;
			return total;
		}

		internal byte[] GetBytes()
		{
			MemoryStream rest = new MemoryStream();
			_stream.CopyTo(rest);
			return rest.ToArray();
		}

		internal void Close()
		{
			_stream.Close();
		}
	}

	/// <summary>Scroll fetch orientations.</summary>
	internal enum FetchType : short
	{
		Next = 1,
		First = 2,
		Last = 3,
		Prior = 4,
		Absolute = 5,
		Relative = 6,
	}

	internal static class DB2Constants
	{
		internal const int SQL_FALSE = 0;
		internal const int SQL_TRUE = 1;
	}

	/// <summary>Catalog filter settings the tools hand to the provider.</summary>
	public struct InternalStruct6
	{
		public bool Initialized;
		public string Version;
		public string SchemaFilter;
		public string DbNameFilter;
		public bool ExcludeSystemSchemas;
		public string TableTypesFilter;
		public string TablesFilter;
		public string ViewsFilter;
		public string ProceduresFilter;
		public string FunctionsFilter;

		public static InternalStruct6 GetNew()
		{
			return new InternalStruct6();
		}
	}

	/// <summary>Description of a property, read from the provider's resources (DB2Resources.resx).</summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class ResDescriptionAttribute : DescriptionAttribute
	{
		private bool _replaced;

		public ResDescriptionAttribute(string key) : base(key)
		{
		}

		public override string Description
		{
			get
			{
				if (!_replaced)
				{
					_replaced = true;
					DescriptionValue = DB2Resources.Get(base.Description);
				}
				return base.Description;
			}
		}
	}

	/// <summary>Category of a property, read from the provider's resources (DB2Resources.resx).</summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class ResCategoryAttribute : CategoryAttribute
	{
		public ResCategoryAttribute(string key) : base(key)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return DB2Resources.Get(value);
		}
	}

	internal static class DB2Resources
	{
		private static readonly ResourceManager s_resources = new ResourceManager("IBM.Data.DB2.DB2Resources", typeof(DB2Resources).Assembly);

		internal static string Get(string key)
		{
			return s_resources.GetString(key) ?? key;
		}
	}
}
