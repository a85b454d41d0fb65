/*
 * Classifies a statement by its first keyword and rewrites named parameter markers, written as a
 * colon and a name, into positional question marks. BindParameters records each replaced name by
 * its ordinal among all markers. ApplyParameterValues uses such ordinals as indexes into a
 * parameter list. The instance members return fixed defaults of false, null or nothing.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// Base class for statements: classifies statements and binds named parameter markers.
	/// </summary>
	[Guid("2526394B-9471-4450-B0A9-24FAB5667B39")]
	public class SqlBase
	{
		protected string objectName;
		public object tag;

		/// <summary>
		/// Returns the kind of a statement, or null if it is not a query or data change.
		/// </summary>
		/// <param name="sql">the statement text</param>
		/// <returns>SELECT, UPDATE, DELETE, INSERT or null</returns>
		public static string GetStatementKind(string sql)
		{
			if (sql == null || sql.Trim().Length == 0)
				return null;

			// Lower-casing makes the match case-insensitive. select and update need a trailing
			// space, tab or newline, while values, delete and insert match any text that starts
			// with them.
			sql = sql.Trim().ToLower();
			if ((sql.StartsWith("select") && sql.Length > 6 && char.IsWhiteSpace(sql[6])) || sql.StartsWith("values"))
				return "SELECT";
			if (sql.StartsWith("update") && sql.Length > 6 && char.IsWhiteSpace(sql[6]))
				return "UPDATE";
			if (sql.StartsWith("delete"))
				return "DELETE";
			if (sql.StartsWith("insert"))
				return "INSERT";
			return null;
		}

		private static bool IsDelimiter(char current)
		{
			return current == ' ' || current == ',' || current == ')' || current == '(';
		}

		/// <summary>
		/// Returns the word that follows the marker at the given position.
		/// </summary>
		/// <param name="text">the statement text</param>
		/// <param name="position">the position of the marker</param>
		/// <returns>the word, or null if there is none</returns>
		public static string ExtractArgument(string text, int position)
		{
			// The scan starts at the marker and reads until a space, comma, parenthesis or the end
			// of the text. For a = :id) with the colon at 4, start is 5; the loop reads i, d and
			// ), length ends at 2, and id is returned. A delimiter at the position itself, or one
			// right after it, gives null.
			int start = position + 1;
			int length = 0;
			char current = text[position++];
			bool delimited = IsDelimiter(current);
			while (!delimited && position < text.Length)
			{
				current = text[position++];
				length++;
				delimited = IsDelimiter(current);
			}
			if (delimited)
				length--;

			if (length > 0)
				return text.Substring(start, length).Trim();
			return null;
		}

		/// <summary>
		/// Replaces named parameter markers with positional ones.
		/// </summary>
		/// <param name="sql">the statement text</param>
		/// <param name="parameters">the names by marker index, or null if nothing was replaced</param>
		/// <returns>the statement with positional markers</returns>
		public static string BindParameters(string sql, out SortedList parameters)
		{
			string text = sql;
			SortedList markers = new SortedList();

			// Markers are keyed by position in a SortedList, so both kinds are later walked in
			// text order.
			int position = text.IndexOf("?");
			while (position != -1)
			{
				markers.Add(position, "?");
				position = text.IndexOf("?", position + 1);
			}

			position = text.IndexOf(":");
			while (position != -1)
			{
				string argument = ExtractArgument(text, position);
				// A name that starts with a digit is not a marker, so text such as 12:30 is left
				// alone.
				if (argument != null && !char.IsNumber(argument.Trim()[0]))
					markers.Add(position, argument);
				position = text.IndexOf(":", position + 1);
			}

			parameters = null;
			string result = null;
			int replaced = 0;
			int index = 0;
			int last = 0;
			SortedList named = new SortedList();
			// index counts every marker, including existing question marks. For select * from t
			// where a = ? and b = :x, the markers are 26 for ? and 36 for x. x is replaced by " ?
			// ", last moves to 38, and parameters becomes {1: x}.
			foreach (int markerPosition in markers.Keys)
			{
				string name = (string)markers[markerPosition];
				if (!name.Equals("?"))
				{
					string rest = sql.Substring(markerPosition);
					int length = 0;
					while (length < rest.Length && rest[length] != ' ' && rest[length] != ',' && rest[length] != ')')
						length++;

					result = result + sql.Substring(last, markerPosition - last) + " ? ";
					last = markerPosition + length;
					replaced++;
					named.Add(index, name);
				}
				index++;
			}

			// Without named markers the original text is returned unchanged and parameters stays
			// null.
			if (replaced == 0)
				return sql;

			parameters = named;
			if (last < sql.Length)
				result += sql.Substring(last);
			return result;
		}

		/// <summary>
		/// Copies values onto the parameters at the matching indexes.
		/// </summary>
		/// <param name="values">the values by parameter index</param>
		/// <param name="parameters">the parameters</param>
		public static void ApplyParameterValues(SortedList values, ArrayList parameters)
		{
			if (values == null)
				return;

			// Each key is used as an index into parameters. Its value is set on that descriptor,
			// which is then marked IsExtended.
			foreach (int index in values.Keys)
			{
				string value = (string)values[index];
				ParameterDescriptor parameter = parameters[index] as ParameterDescriptor;
				parameter.SetValue(value);
				parameter.IsExtended = true;
			}
		}

		public SqlBase()
		{
		}

		public SqlBase(string connectionString)
		{
		}

		/// <summary>
		/// Gets or sets whether the object is read only.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get { return false; }
			set { }
		}

		public virtual bool ConfirmAction(string text, bool value, IWin32Window owner)
		{
			return false;
		}

		public virtual ArrayList GetRelatedItems(string sql)
		{
			return null;
		}

		public virtual ArrayList GetItems(string sql)
		{
			return null;
		}

		public virtual ArrayList GetItems(string sql, out string message)
		{
			message = null;
			return null;
		}

		public virtual ArrayList GetItems(string sql, out string message, bool value)
		{
			message = null;
			return null;
		}

		public virtual ArrayList GetItemsFiltered(string sql, bool value)
		{
			return null;
		}

		/// <summary>
		/// Gets or sets the object name.
		/// </summary>
		public string ObjectName
		{
			get { return objectName; }
			set { objectName = value; }
		}
	}
}
