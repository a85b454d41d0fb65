// Stand-in for the DB2 SQL language service's procedure body locator (db2vls91): the service the
// designers ask for (IDB2ProcedureBodyLocator) to find where the body of a CREATE PROCEDURE or
// CREATE FUNCTION statement starts: the first statement after the routine's name, parameters and
// options (a labelled or plain BEGIN, RETURN, or another SQL statement). A statement that is a
// body alone gives the offset of its first statement.
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.LanguageService;

namespace db2vls91
{
	[ComVisible(true)]
	public class ProcedureBodyLocator : IDB2ProcedureBodyLocator
	{
		// Words that start an SQL statement a routine's body may be; none of them starts an option.
		private static readonly string[] Statements = { "BEGIN", "RETURN", "SELECT", "INSERT", "UPDATE", "DELETE", "MERGE",
			"VALUES", "WITH", "SET", "CALL", "DECLARE", "IF", "CASE", "WHILE", "LOOP", "REPEAT" };

		// Options followed by a name, which is not read as a statement.
		private static readonly string[] Named = { "SPECIFIC", "VERSION", "QUALIFIER", "OWNER", "NAME" };

		public long FindStoredProcedureBody(string procedureStatement)
		{
			if (procedureStatement == null)
			{
				return 0;
			}
			int i = Skip(procedureStatement, 0);
			string previous = null;
			// CREATE [OR REPLACE] PROCEDURE|FUNCTION [schema.]name [(parameters)]: the options follow.
			if (Word(procedureStatement, i) == "CREATE")
			{
				while (i < procedureStatement.Length && Word(procedureStatement, i) != "PROCEDURE" && Word(procedureStatement, i) != "FUNCTION")
				{
					i = Skip(procedureStatement, End(procedureStatement, i));
				}
				i = Skip(procedureStatement, End(procedureStatement, i));
				i = Skip(procedureStatement, End(procedureStatement, i));
				while (i < procedureStatement.Length && procedureStatement[i] == '.')
				{
					i = Skip(procedureStatement, End(procedureStatement, Skip(procedureStatement, i + 1)));
				}
				previous = "";
			}
			for (; i < procedureStatement.Length; i = Skip(procedureStatement, End(procedureStatement, i)))
			{
				string word = Word(procedureStatement, i);
				int next = Skip(procedureStatement, End(procedureStatement, i));
				bool label = word != null && next < procedureStatement.Length && procedureStatement[next] == ':';
				// RETURN and CALL end the options COMMIT ON RETURN and NULL CALL.
				if (label || Array.IndexOf(Statements, word) >= 0 && previous != "ON" && previous != "NULL")
				{
					return i;
				}
				if (Array.IndexOf(Named, word) >= 0)
				{
					i = next;
				}
				previous = word;
			}
			return 0;
		}

		/// <summary>The word at i in upper case, or null when another token is there.</summary>
		private static string Word(string s, int i)
		{
			int end = i;
			while (end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_' || s[end] == '$' || s[end] == '#' || s[end] == '@'))
			{
				end++;
			}
			return end > i ? s.Substring(i, end - i).ToUpperInvariant() : null;
		}

		/// <summary>The end of the token at i: a word, a string or delimited name, a parenthesized group, one character.</summary>
		private static int End(string s, int i)
		{
			if (i >= s.Length)
			{
				return i;
			}
			if (Word(s, i) != null)
			{
				return i + Word(s, i).Length;
			}
			if (s[i] == '\'' || s[i] == '"')
			{
				int close = s.IndexOf(s[i], i + 1);
				while (close >= 0 && close + 1 < s.Length && s[close + 1] == s[i])
				{
					close = s.IndexOf(s[i], close + 2);
				}
				return close < 0 ? s.Length : close + 1;
			}
			if (s[i] == '(')
			{
				for (int k = Skip(s, i + 1); k < s.Length; k = Skip(s, End(s, k)))
				{
					if (s[k] == ')')
					{
						return k + 1;
					}
				}
				return s.Length;
			}
			return i + 1;
		}

		/// <summary>The first position from i that is not blank or comment.</summary>
		private static int Skip(string s, int i)
		{
			while (i < s.Length)
			{
				if (char.IsWhiteSpace(s[i]))
				{
					i++;
				}
				else if (s[i] == '-' && i + 1 < s.Length && s[i + 1] == '-')
				{
					int line = s.IndexOf('\n', i);
					i = line < 0 ? s.Length : line + 1;
				}
				else if (s[i] == '/' && i + 1 < s.Length && s[i + 1] == '*')
				{
					int close = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = close < 0 ? s.Length : close + 2;
				}
				else
				{
					break;
				}
			}
			return i;
		}
	}
}
