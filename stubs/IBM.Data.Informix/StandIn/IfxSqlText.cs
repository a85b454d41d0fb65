// Stand-in for the Informix server's SQL dialect: turns the SQL text the tools send to Informix into
// the PostgreSQL text that the stand-in server (stubs/db2-server.sh, database of its own) runs. It
// uses the DB2 stand-in's tokens (StandIn.SqlText) and maps the Informix forms the tools send:
// ? markers, OUTER tables in the FROM list, SELECT ... INTO TEMP, DECODE, NVL and Informix type
// names. Quoted identifiers keep their case, as with Informix's delimited identifiers.
using System;
using System.Collections.Generic;
using System.Text;
using Token = IBM.Data.StandIn.SqlText.Token;

namespace IBM.Data.StandIn
{
	internal static class IfxSqlText
	{
		/// <summary>Words that end a FROM or WHERE clause at its own depth.</summary>
		private static readonly string[] ClauseEnds = { "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "INTO", "INTERSECT", "EXCEPT", "LIMIT" };

		/// <summary>
		/// Gives the PostgreSQL text of Informix SQL; markerCount is the number of ? markers, which
		/// become @p1, @p2, ... in the order they are written.
		/// </summary>
		internal static string Translate(string sql, out int markerCount)
		{
			markerCount = 0;
			if (sql == null)
				return null;
			List<Token> t = SqlText.Tokenize(sql);
			foreach (Token tok in t)
			{
				if (tok.Kind == 'm')
					tok.Text = "@" + SqlText.MarkerName(++markerCount);
			}
			while (RewriteOuter(ref t))
			{
			}
			t = RewriteIntoTemp(t);
			t = RewriteExternal(t);
			NameDerivedTables(t);
			StringBuilder sb = new StringBuilder(sql.Length + 32);
			Render(t, 0, t.Count, sb);
			return sb.ToString();
		}

		private static bool IsPunct(Token tok, string text)
		{
			return tok != null && tok.Kind == 'p' && tok.Text == text;
		}

		private static bool Significant(Token tok)
		{
			return tok != null && tok.Kind != 'b' && tok.Kind != 'c';
		}

		/// <summary>Depth (open parentheses) before each token.</summary>
		private static int[] Depths(List<Token> t)
		{
			int[] depth = new int[t.Count + 1];
			int d = 0;
			for (int i = 0; i < t.Count; i++)
			{
				if (IsPunct(t[i], ")"))
					d--;
				depth[i] = d;
				if (IsPunct(t[i], "("))
					d++;
			}
			depth[t.Count] = d;
			return depth;
		}

		/// <summary>End (exclusive) of the clause that starts after index start at depth d.</summary>
		private static int ClauseEnd(List<Token> t, int[] depth, int start, int d, params string[] ends)
		{
			for (int j = start; j < t.Count; j++)
			{
				if (depth[j] < d)
					return j;
				if (depth[j] != d)
					continue;
				if (IsPunct(t[j], ";"))
					return j;
				if (t[j].Kind == 'w' && Array.IndexOf(ends, t[j].Upper) >= 0)
					return j;
			}
			return t.Count;
		}

		/// <summary>Splits [from, to) at depth d on a separator ("," or the word AND outside BETWEEN).</summary>
		private static List<int[]> Split(List<Token> t, int[] depth, int from, int to, int d, bool and)
		{
			List<int[]> parts = new List<int[]>();
			int start = from;
			bool between = false;
			for (int j = from; j < to; j++)
			{
				if (depth[j] != d)
					continue;
				if (and && t[j].Kind == 'w' && t[j].Upper == "BETWEEN")
					between = true;
				bool cut = and ? t[j].Kind == 'w' && t[j].Upper == "AND" : IsPunct(t[j], ",");
				if (cut && and && between)
				{
					between = false;
					continue;
				}
				if (cut)
				{
					parts.Add(new int[] { start, j });
					start = j + 1;
				}
			}
			parts.Add(new int[] { start, to });
			return parts;
		}

		private static List<Token> Range(List<Token> t, int from, int to)
		{
			return t.GetRange(from, to - from);
		}

		private static int FirstSignificant(List<Token> t, int from, int to)
		{
			for (int j = from; j < to; j++)
				if (Significant(t[j]))
					return j;
			return -1;
		}

		/// <summary>The name an OUTER table is referred to by: its alias, else its table name.</summary>
		private static string AliasOf(List<Token> t, int from, int to)
		{
			List<Token> words = new List<Token>();
			for (int j = from; j < to; j++)
				if (Significant(t[j]))
					words.Add(t[j]);
			Token last = words[words.Count - 1];
			return last.Kind == 'q' ? last.Text.Substring(1, last.Text.Length - 2) : last.Text;
		}

		/// <summary>Whether tokens [from, to) name a column of the table referred to as alias (alias.column).</summary>
		private static bool References(List<Token> t, int from, int to, string alias)
		{
			for (int j = from; j + 1 < to; j++)
			{
				if ((t[j].Kind == 'w' || t[j].Kind == 'q') && IsPunct(t[j + 1], "."))
				{
					string name = t[j].Kind == 'q' ? t[j].Text.Substring(1, t[j].Text.Length - 2) : t[j].Text;
					if (string.Equals(name, alias, t[j].Kind == 'q' ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// FROM a, OUTER b WHERE c  ->  FROM a LEFT JOIN b ON (the conditions of c on b) WHERE (the
		/// others); false when the text has no OUTER table left.
		/// </summary>
		private static bool RewriteOuter(ref List<Token> t)
		{
			int[] depth = Depths(t);
			for (int f = 0; f < t.Count; f++)
			{
				if (t[f].Kind != 'w' || t[f].Upper != "FROM")
					continue;
				int d = depth[f];
				int fromEnd = ClauseEnd(t, depth, f + 1, d, ClauseEnds);
				List<int[]> items = Split(t, depth, f + 1, fromEnd, d, false);
				List<int> outer = new List<int>();
				for (int k = 0; k < items.Count; k++)
				{
					int first = FirstSignificant(t, items[k][0], items[k][1]);
					if (first >= 0 && t[first].Kind == 'w' && t[first].Upper == "OUTER")
						outer.Add(k);
				}
				if (outer.Count == 0)
					continue;

				// The conditions of the WHERE clause, each given to the last OUTER table it names.
				int whereEnd = fromEnd;
				List<int[]> conditions = new List<int[]>();
				bool where = fromEnd < t.Count && t[fromEnd].Kind == 'w' && t[fromEnd].Upper == "WHERE";
				if (where)
				{
					whereEnd = ClauseEnd(t, depth, fromEnd + 1, d, "GROUP", "ORDER", "HAVING", "UNION", "INTO", "INTERSECT", "EXCEPT", "LIMIT");
					conditions = Split(t, depth, fromEnd + 1, whereEnd, d, true);
				}
				string[] aliases = new string[items.Count];
				foreach (int k in outer)
				{
					int first = FirstSignificant(t, items[k][0], items[k][1]);
					aliases[k] = AliasOf(t, first + 1, items[k][1]);
				}
				List<int[]>[] on = new List<int[]>[items.Count];
				List<int[]> rest = new List<int[]>();
				foreach (int[] c in conditions)
				{
					int owner = -1;
					foreach (int k in outer)
						if (References(t, c[0], c[1], aliases[k]))
							owner = k;
					if (owner < 0)
						rest.Add(c);
					else
						(on[owner] ?? (on[owner] = new List<int[]>())).Add(c);
				}

				List<Token> result = Range(t, 0, f + 1);
				bool firstInner = true;
				for (int k = 0; k < items.Count; k++)
				{
					if (outer.Contains(k))
						continue;
					if (!firstInner)
						result.Add(new Token('w', " CROSS JOIN "));
					result.AddRange(Range(t, items[k][0], items[k][1]));
					firstInner = false;
				}
				foreach (int k in outer)
				{
					int first = FirstSignificant(t, items[k][0], items[k][1]);
					result.Add(new Token('w', " LEFT JOIN "));
					result.AddRange(Range(t, first + 1, items[k][1]));
					result.Add(new Token('w', " ON ("));
					if (on[k] == null)
						result.Add(new Token('w', "TRUE"));
					else
						for (int n = 0; n < on[k].Count; n++)
						{
							if (n > 0)
								result.Add(new Token('w', ") AND ("));
							result.AddRange(Range(t, on[k][n][0], on[k][n][1]));
						}
					result.Add(new Token('w', ") "));
				}
				if (rest.Count > 0)
				{
					result.Add(new Token('w', "WHERE ("));
					for (int n = 0; n < rest.Count; n++)
					{
						if (n > 0)
							result.Add(new Token('w', ") AND ("));
						result.AddRange(Range(t, rest[n][0], rest[n][1]));
					}
					result.Add(new Token('w', ") "));
				}
				result.AddRange(Range(t, whereEnd, t.Count));
				t = result;
				return true;
			}
			return false;
		}

		/// <summary>SELECT ... INTO TEMP name [WITH NO LOG]  ->  CREATE TEMP TABLE name AS SELECT ...</summary>
		private static List<Token> RewriteIntoTemp(List<Token> t)
		{
			int[] depth = Depths(t);
			List<Token> result = new List<Token>();
			int start = 0;
			while (start < t.Count)
			{
				int end = start;
				while (end < t.Count && !(depth[end] == 0 && IsPunct(t[end], ";")))
					end++;
				int first = FirstSignificant(t, start, end);
				int into = -1;
				if (first >= 0 && t[first].Kind == 'w' && t[first].Upper == "SELECT")
				{
					for (int j = first; j < end; j++)
					{
						if (depth[j] == 0 && t[j].Kind == 'w' && t[j].Upper == "INTO")
						{
							int temp = SqlText.Next(t, j);
							if (SqlText.IsWord(t, temp, "TEMP"))
								into = j;
							break;
						}
					}
				}
				if (into < 0)
				{
					result.AddRange(Range(t, start, Math.Min(end + 1, t.Count)));
				}
				else
				{
					int name = SqlText.Next(t, SqlText.Next(t, into));
					int last = name;
					while (last + 2 < end && IsPunct(t[last + 1], "."))
						last += 2;
					int with = SqlText.Next(t, last);
					int skipTo = last;
					if (with >= 0 && with < end && SqlText.IsWord(t, with, "WITH") && SqlText.IsWord(t, SqlText.Next(t, with), "NO")
						&& SqlText.IsWord(t, SqlText.Next(t, SqlText.Next(t, with)), "LOG"))
						skipTo = SqlText.Next(t, SqlText.Next(t, with));
					result.AddRange(Range(t, start, first));
					result.Add(new Token('w', "CREATE TEMP TABLE "));
					result.AddRange(Range(t, name, last + 1));
					result.Add(new Token('w', " AS "));
					result.AddRange(Range(t, first, into));
					result.AddRange(Range(t, skipTo + 1, Math.Min(end + 1, t.Count)));
				}
				start = end + 1;
			}
			return result;
		}

		/// <summary>
		/// CREATE FUNCTION name(params) RETURNS|RETURNING type [WITH (...)] EXTERNAL NAME '(routine)'
		/// LANGUAGE C: a function over one of the server's built-in routines, which the stand-in's
		/// catalog holds as informix.routine  ->  a SQL function that calls it.
		/// </summary>
		private static List<Token> RewriteExternal(List<Token> t)
		{
			int first = FirstSignificant(t, 0, t.Count);
			if (!SqlText.IsWord(t, first, "CREATE"))
				return t;
			int kind = SqlText.Next(t, first);
			if (SqlText.IsWord(t, kind, "DBA"))
				kind = SqlText.Next(t, kind);
			if (!SqlText.IsWord(t, kind, "FUNCTION"))
				return t;
			int open = kind;
			while (open >= 0 && !IsPunct(t[open], "("))
				open = SqlText.Next(t, open);
			if (open < 0)
				return t;
			int close = open;
			int depth = 0;
			int arguments = 0;
			bool any = false;
			for (close = open + 1; close < t.Count; close++)
			{
				if (IsPunct(t[close], "("))
					depth++;
				else if (IsPunct(t[close], ")") && depth-- == 0)
					break;
				else if (IsPunct(t[close], ",") && depth == 0)
					arguments++;
				else if (Significant(t[close]))
					any = true;
			}
			if (any)
				arguments++;
			int returns = SqlText.Next(t, close);
			if (!SqlText.IsWord(t, returns, "RETURNS") && !SqlText.IsWord(t, returns, "RETURNING"))
				return t;
			int typeEnd = returns;
			string routine = null;
			for (int j = returns + 1; j < t.Count; j++)
			{
				if (typeEnd == returns && (SqlText.IsWord(t, j, "WITH") || SqlText.IsWord(t, j, "EXTERNAL")))
					typeEnd = j;
				if (SqlText.IsWord(t, j, "NAME") && SqlText.IsWord(t, PrevSignificant(t, j), "EXTERNAL"))
				{
					int literal = SqlText.Next(t, j);
					if (literal >= 0 && t[literal].Kind == 's')
					{
						string name = t[literal].Text.Substring(1, t[literal].Text.Length - 2);
						int paren = name.LastIndexOf('(');
						routine = paren >= 0 ? name.Substring(paren + 1).TrimEnd(')') : name;
					}
				}
			}
			if (routine == null || typeEnd == returns)
				return t;
			List<Token> result = Range(t, 0, kind);
			result.Add(new Token('w', "FUNCTION"));
			result.AddRange(Range(t, kind + 1, close + 1));
			result.Add(new Token('w', " RETURNS"));
			result.AddRange(Range(t, returns + 1, typeEnd));
			StringBuilder call = new StringBuilder(" LANGUAGE sql AS 'SELECT informix." + routine.Replace("'", "''") + "(");
			for (int n = 1; n <= arguments; n++)
				call.Append(n == 1 ? "$" : ", $").Append(n);
			result.Add(new Token('w', call.Append(")'").ToString()));
			return result;
		}

		private static int PrevSignificant(List<Token> t, int i)
		{
			for (i = i - 1; i >= 0; i--)
				if (Significant(t[i]))
					return i;
			return -1;
		}

		/// <summary>Words that may follow a derived table that has no name of its own.</summary>
		private static readonly string[] AfterTable = { "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "INTO", "INTERSECT", "EXCEPT", "LIMIT",
			"JOIN", "LEFT", "RIGHT", "INNER", "FULL", "CROSS", "ON" };

		/// <summary>
		/// FROM (SELECT ...) with no name after it, which Informix allows: the derived table gets one
		/// (derived_n).
		/// </summary>
		private static void NameDerivedTables(List<Token> t)
		{
			int named = 0;
			for (int i = 0; i < t.Count; i++)
			{
				if (!IsPunct(t[i], "(") || !SqlText.IsWord(t, SqlText.Next(t, i), "SELECT"))
					continue;
				int before = PrevSignificant(t, i);
				if (!(SqlText.IsWord(t, before, "FROM") || SqlText.IsWord(t, before, "JOIN") || before >= 0 && IsPunct(t[before], ",") && InFromList(t, before)))
					continue;
				int depth = 0;
				int close = -1;
				for (int k = i + 1; k < t.Count && close < 0; k++)
				{
					if (IsPunct(t[k], "("))
						depth++;
					else if (IsPunct(t[k], ")") && depth-- == 0)
						close = k;
				}
				if (close < 0)
					continue;
				int after = SqlText.Next(t, close);
				bool hasName = after >= 0 && (t[after].Kind == 'q' || t[after].Kind == 'w' && Array.IndexOf(AfterTable, t[after].Upper) < 0);
				if (!hasName)
					t.Insert(close + 1, new Token('w', " AS derived_" + (++named)));
			}
		}

		/// <summary>Whether the comma at index i separates the tables of a FROM list.</summary>
		private static bool InFromList(List<Token> t, int i)
		{
			int depth = 0;
			for (int k = i - 1; k >= 0; k--)
			{
				if (IsPunct(t[k], ")"))
					depth++;
				else if (IsPunct(t[k], "("))
				{
					if (depth-- == 0)
						return false;
				}
				else if (depth == 0 && t[k].Kind == 'w')
				{
					if (t[k].Upper == "FROM")
						return true;
					if (t[k].Upper == "SELECT" || t[k].Upper == "WHERE")
						return false;
				}
			}
			return false;
		}

		/// <summary>Writes the server's text of tokens [from, to).</summary>
		private static void Render(List<Token> t, int from, int to, StringBuilder sb)
		{
			for (int i = from; i < to; i++)
			{
				Token tok = t[i];
				if (tok.Kind != 'w')
				{
					sb.Append(tok.Text);
					continue;
				}
				if (tok.Upper == "DECODE")
				{
					int end = Decode(t, i, to, sb);
					if (end > 0)
					{
						i = end;
						continue;
					}
				}
				i = Word(t, i, sb);
			}
		}

		/// <summary>DECODE(e, s1, r1, ..., [d])  ->  CASE e WHEN s1 THEN r1 ... [ELSE d] END; -1 when no call.</summary>
		private static int Decode(List<Token> t, int i, int to, StringBuilder sb)
		{
			int open = SqlText.Next(t, i);
			if (open < 0 || !IsPunct(t[open], "("))
				return -1;
			List<int> cuts = new List<int>();
			cuts.Add(open);
			int depth = 0;
			int close = -1;
			for (int k = open + 1; k < to && close < 0; k++)
			{
				if (t[k].Kind != 'p')
					continue;
				if (t[k].Text == "(")
					depth++;
				else if (t[k].Text == ")" && depth-- == 0)
					close = k;
				else if (t[k].Text == "," && depth == 0)
					cuts.Add(k);
			}
			if (close < 0 || cuts.Count < 3)
				return -1;
			cuts.Add(close);
			sb.Append("CASE ");
			Render(t, cuts[0] + 1, cuts[1], sb);
			int n = 1;
			for (; n + 2 < cuts.Count; n += 2)
			{
				sb.Append(" WHEN ");
				Render(t, cuts[n] + 1, cuts[n + 1], sb);
				sb.Append(" THEN ");
				Render(t, cuts[n + 1] + 1, cuts[n + 2], sb);
			}
			if (n + 1 < cuts.Count)
			{
				sb.Append(" ELSE ");
				Render(t, cuts[n] + 1, cuts[n + 1], sb);
			}
			sb.Append(" END");
			return close;
		}

		/// <summary>Informix functions and type names; returns the index of the last token used.</summary>
		private static int Word(List<Token> t, int i, StringBuilder sb)
		{
			string u = t[i].Upper;
			int j = SqlText.Next(t, i);
			bool qualified = i > 0 && IsPunct(t[i - 1], ".");
			bool qualifies = j == i + 1 && IsPunct(t[j], ".");
			if (qualified || qualifies)
			{
				sb.Append(t[i].Text);
				return i;
			}
			// sysmaster:[owner.]table, the server's own database: the stand-in's catalog holds its tables.
			if (u == "SYSMASTER" && j == i + 1 && IsPunct(t[j], ":"))
			{
				sb.Append("informix.");
				int table = j + 1;
				if (table + 1 < t.Count && IsPunct(t[table + 1], "."))
					return table + 1;
				return j;
			}
			switch (u)
			{
			case "NVL":
				sb.Append(j >= 0 && IsPunct(t[j], "(") ? "COALESCE" : t[i].Text);
				return i;
			case "TODAY":
				sb.Append("CURRENT_DATE");
				return i;
			case "LVARCHAR":
			case "NVARCHAR":
				sb.Append("varchar");
				return i;
			case "SMALLFLOAT":
				sb.Append("real");
				return i;
			case "BYTE":
			case "BLOB":
				sb.Append("bytea");
				return i;
			case "CLOB":
				sb.Append("text");
				return i;
			case "MONEY":
				sb.Append("numeric");
				return i;
			case "DATETIME":
				// DATETIME first TO last[(n)]: a timestamp from a date part, else a time of day.
				int to = SqlText.Next(t, j);
				int last = SqlText.Next(t, to);
				if (j >= 0 && t[j].Kind == 'w' && SqlText.IsWord(t, to, "TO") && last >= 0 && t[last].Kind == 'w')
				{
					string firstPart = t[j].Upper;
					sb.Append(firstPart == "YEAR" || firstPart == "MONTH" || firstPart == "DAY" ? "timestamp" : "time");
					int paren = SqlText.Next(t, last);
					if (paren >= 0 && IsPunct(t[paren], "("))
					{
						while (paren < t.Count && !IsPunct(t[paren], ")"))
							paren++;
						return paren;
					}
					return last;
				}
				break;
			}
			sb.Append(t[i].Text);
			return i;
		}
	}
}
