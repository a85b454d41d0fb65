// Stand-in for Visual Studio's DDEX 1.0 ADO.NET identifier converter and item comparer
// (Microsoft.VisualStudio.Data.AdoDotNet: AdoDotNetObjectIdentifierConverter,
// AdoDotNetObjectItemComparer), written from the add-in's calls and overrides.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	/// <summary>
	/// Identifier strings as the data source writes them: parts joined by its separator (".")
	/// and quoted with its quote characters (read from the connection's data source
	/// information, '"' when it names none).
	/// </summary>
	public class AdoDotNetObjectIdentifierConverter : DataObjectIdentifierConverter
	{
		private readonly DataConnection _connection;

		public AdoDotNetObjectIdentifierConverter(DataConnection connection)
		{
			_connection = connection;
		}

		private string Information(string propertyName, string fallback)
		{
			DataSourceInformation information = _connection == null ? null
				: _connection.GetService(typeof(DataSourceInformation)) as DataSourceInformation;
			string value = information == null ? null : information[propertyName] as string;
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		private string OpenQuote
		{
			get { return Information("IdentifierOpenQuote", "\""); }
		}

		private string CloseQuote
		{
			get { return Information("IdentifierCloseQuote", OpenQuote); }
		}

		private const string Separator = ".";

		/// <summary>The non-empty parts joined by ".".</summary>
		protected override string BuildString(string typeName, string[] identifierParts, bool forDisplay)
		{
			if (identifierParts == null)
			{
				return null;
			}
			List<string> parts = new List<string>();
			foreach (string part in identifierParts)
			{
				if (!string.IsNullOrEmpty(part))
				{
					parts.Add(part);
				}
			}
			return string.Join(Separator, parts.ToArray());
		}

		/// <summary>The part's text; with quotes it is put in quote characters (a close quote inside doubled).</summary>
		protected override string FormatPart(string typeName, object identifierPart, bool withQuotes)
		{
			if (identifierPart == null || identifierPart is DBNull)
			{
				return null;
			}
			string text = identifierPart.ToString();
			if (!withQuotes)
			{
				return text;
			}
			string open = OpenQuote, close = CloseQuote;
			return open + text.Replace(close, close + close) + close;
		}

		/// <summary>Splits at each "." that is outside quotes.</summary>
		protected override string[] SplitIntoParts(string typeName, string identifier)
		{
			if (identifier == null)
			{
				return new string[0];
			}
			string open = OpenQuote, close = CloseQuote;
			List<string> parts = new List<string>();
			StringBuilder part = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < identifier.Length; i++)
			{
				if (!quoted && string.CompareOrdinal(identifier, i, open, 0, open.Length) == 0)
				{
					quoted = true;
					part.Append(open);
					i += open.Length - 1;
				}
				else if (quoted && string.CompareOrdinal(identifier, i, close, 0, close.Length) == 0)
				{
					if (string.CompareOrdinal(identifier, i + close.Length, close, 0, close.Length) == 0)
					{
						part.Append(close).Append(close);
						i += 2 * close.Length - 1;
					}
					else
					{
						quoted = false;
						part.Append(close);
						i += close.Length - 1;
					}
				}
				else if (!quoted && string.CompareOrdinal(identifier, i, Separator, 0, Separator.Length) == 0)
				{
					parts.Add(part.ToString());
					part.Length = 0;
				}
				else
				{
					part.Append(identifier[i]);
				}
			}
			parts.Add(part.ToString());
			return parts.ToArray();
		}

		/// <summary>The part with surrounding blanks and quotes taken off (doubled close quotes made single).</summary>
		protected override object UnformatPart(string typeName, string identifierPart)
		{
			if (identifierPart == null)
			{
				return null;
			}
			string text = identifierPart.Trim();
			string open = OpenQuote, close = CloseQuote;
			if (text.Length >= open.Length + close.Length && text.StartsWith(open, StringComparison.Ordinal)
				&& text.EndsWith(close, StringComparison.Ordinal))
			{
				return text.Substring(open.Length, text.Length - open.Length - close.Length).Replace(close + close, close);
			}
			return text;
		}
	}

	/// <summary>
	/// Compares identifier parts by the data source's case rule ("IdentifierPartsCaseSensitive"
	/// of its data source information; case-insensitive when it gives none) and property values
	/// by their own order.
	/// </summary>
	public class AdoDotNetObjectItemComparer : DataObjectItemComparer
	{
		private readonly DataConnection _connection;

		public AdoDotNetObjectItemComparer(DataConnection connection)
		{
			_connection = connection;
		}

		public override int Compare(string typeName, object[] identifier, int identifierPart, object value)
		{
			if (identifier == null || identifierPart < 0 || identifierPart >= identifier.Length)
			{
				throw new ArgumentOutOfRangeException("identifierPart");
			}
			object part = identifier[identifierPart];
			if (part is string && value is string)
			{
				DataSourceInformation information = _connection == null ? null
					: _connection.GetService(typeof(DataSourceInformation)) as DataSourceInformation;
				object caseSensitive = information == null ? null : information["IdentifierPartsCaseSensitive"];
				bool ignoreCase = !(caseSensitive is bool && (bool)caseSensitive);
				return string.Compare((string)part, (string)value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
			}
			return CompareValues(part, value);
		}

		public override int Compare(string typeName, string propertyName, object value1, object value2)
		{
			return CompareValues(value1, value2);
		}

		private static int CompareValues(object value1, object value2)
		{
			bool null1 = value1 == null || value1 is DBNull, null2 = value2 == null || value2 is DBNull;
			if (null1 || null2)
			{
				return null1 == null2 ? 0 : (null1 ? -1 : 1);
			}
			if (value1.GetType() == value2.GetType() && value1 is IComparable)
			{
				return ((IComparable)value1).CompareTo(value2);
			}
			return string.CompareOrdinal(value1.ToString(), value2.ToString());
		}
	}
}
