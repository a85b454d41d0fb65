// Stand-in for the DB2 server's SQL dialect: turns the SQL text the add-in sends to DB2 into the
// PostgreSQL text that the stand-in server (stubs/db2-server.sh) runs. Shared mechanics (parameter
// markers, identifier case, special registers) that another provider's stand-in may compile in too.
using System;
using System.Collections.Generic;
using System.Text;

namespace IBM.Data.StandIn
{
	internal static class SqlText
	{
		/// <summary>
		/// Name of the positional parameter n (1-based) in the text Translate gives back.
		/// </summary>
		internal static string MarkerName(int n)
		{
			return "p" + n;
		}

		/// <summary>
		/// DB2 folds ordinary identifiers to upper case and PostgreSQL to lower case: a name the
		/// server holds in lower case is the DB2 name in upper case, and back.
		/// </summary>
		internal static string ToDb2Name(string name)
		{
			if (name == null || name != name.ToLowerInvariant())
				return name;
			return name.ToUpperInvariant();
		}

		internal static string ToServerName(string name)
		{
			if (name == null || name != name.ToUpperInvariant())
				return name;
			return name.ToLowerInvariant();
		}

		internal class Token
		{
			internal string Text;
			internal char Kind;   // w word, q quoted identifier, s string, m marker, c comment, p punctuation, b blank
			internal Token(char kind, string text) { Kind = kind; Text = text; }
			internal string Upper { get { return Kind == 'w' ? Text.ToUpperInvariant() : null; } }
		}

		internal static List<Token> Tokenize(string sql)
		{
			List<Token> list = new List<Token>();
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				int start = i;
				if (c == '\'' || c == '"')
				{
					i++;
					while (i < sql.Length)
					{
						if (sql[i] == c)
						{
							if (i + 1 < sql.Length && sql[i + 1] == c) { i += 2; continue; }
							i++;
							break;
						}
						i++;
					}
					list.Add(new Token(c == '\'' ? 's' : 'q', sql.Substring(start, i - start)));
				}
				else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
				{
					while (i < sql.Length && sql[i] != '\n') i++;
					list.Add(new Token('c', sql.Substring(start, i - start)));
				}
				else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
				{
					int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = end < 0 ? sql.Length : end + 2;
					list.Add(new Token('c', sql.Substring(start, i - start)));
				}
				else if (char.IsWhiteSpace(c))
				{
					while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
					list.Add(new Token('b', sql.Substring(start, i - start)));
				}
				else if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@')
				{
					while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#' || sql[i] == '@')) i++;
					list.Add(new Token('w', sql.Substring(start, i - start)));
				}
				else if (c == '?')
				{
					i++;
					list.Add(new Token('m', "?"));
				}
				else
				{
					i++;
					list.Add(new Token('p', sql.Substring(start, 1)));
				}
			}
			return list;
		}

		/// <summary>Index of the next token that is not blank or comment, or -1.</summary>
		internal static int Next(List<Token> t, int i)
		{
			for (i = i + 1; i < t.Count; i++)
				if (t[i] != null && t[i].Kind != 'b' && t[i].Kind != 'c')
					return i;
			return -1;
		}

		internal static bool IsWord(List<Token> t, int i, string word)
		{
			return i >= 0 && i < t.Count && t[i] != null && t[i].Kind == 'w' && t[i].Upper == word;
		}

		/// <summary>Maps a quoted identifier: "NAME" in DB2 is the unquoted name, lower case on the server.</summary>
		private static string QuotedToServer(string quoted)
		{
			string inner = quoted.Substring(1, quoted.Length - 2).Replace("\"\"", "\"");
			return "\"" + ToServerName(inner).Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// Gives the PostgreSQL text of one DB2 statement; markerCount is the number of ? markers,
		/// which become @p1, @p2, ... in order.
		/// </summary>
		internal static string Translate(string sql, out int markerCount)
		{
			List<string> names;
			return Translate(sql, out markerCount, out names);
		}

		/// <summary>
		/// As Translate, with the names of named parameter markers (@NAME, which take the parameter of
		/// that name): markerNames[n - 1] is marker n's name, null for a ? marker.
		/// </summary>
		internal static string Translate(string sql, out int markerCount, out List<string> markerNames)
		{
			markerCount = 0;
			markerNames = new List<string>();
			if (sql == null)
				return null;
			List<Token> t = Tokenize(sql);
			StringBuilder sb = new StringBuilder(sql.Length + 16);
			int first = Next(t, -1);
			int last = -1;
			for (int k = t.Count - 1; k >= 0; k--)
				if (t[k].Kind != 'b' && t[k].Kind != 'c' && !(t[k].Kind == 'p' && t[k].Text == ";")) { last = k; break; }

			// SET [CURRENT] SCHEMA [=] name  ->  SET search_path TO name
			if (IsWord(t, first, "SET"))
			{
				int j = Next(t, first);
				if (IsWord(t, j, "CURRENT")) j = Next(t, j);
				if (IsWord(t, j, "SCHEMA") || IsWord(t, j, "SQLID"))
				{
					j = Next(t, j);
					if (j >= 0 && t[j].Kind == 'p' && t[j].Text == "=") j = Next(t, j);
					if (j >= 0)
					{
						string value;
						if (t[j].Kind == 's')
							value = "\"" + ToServerName(t[j].Text.Substring(1, t[j].Text.Length - 2).Replace("''", "'")).Replace("\"", "\"\"") + "\"";
						else if (t[j].Kind == 'q')
							value = QuotedToServer(t[j].Text);
						else if (t[j].Kind == 'm')
						{
							markerCount = 1;
							markerNames.Add(null);
							return "SELECT set_config('search_path', sysibm.db2servername(CAST(@" + MarkerName(1) + " AS text)), false)";
						}
						else
							value = t[j].Text;
						return "SET search_path TO " + value;
					}
				}
			}

			// SET CURRENT DEBUG MODE value, SET CURRENT ROUTINE VERSION = value (z/OS registers the server
			// has none of)  ->  the settings db2.debug_mode, db2.routine_version
			if (IsWord(t, first, "SET"))
			{
				int c = Next(t, first), r1 = Next(t, c), r2 = Next(t, r1);
				if (IsWord(t, c, "CURRENT") && (IsWord(t, r1, "DEBUG") && IsWord(t, r2, "MODE") || IsWord(t, r1, "ROUTINE") && IsWord(t, r2, "VERSION")))
				{
					int v = Next(t, r2);
					if (v >= 0 && t[v].Kind == 'p' && t[v].Text == "=")
						v = Next(t, v);
					if (v >= 0)
					{
						string value;
						if (t[v].Kind == 'm')
						{
							markerCount = 1;
							markerNames.Add(null);
							value = "CAST(@" + MarkerName(1) + " AS text)";
						}
						else
							value = t[v].Kind == 's' ? t[v].Text : "'" + t[v].Text.Replace("'", "''") + "'";
						return "SELECT set_config('db2." + t[r1].Upper.ToLowerInvariant() + "_" + t[r2].Upper.ToLowerInvariant() + "', " + value + ", false)";
					}
				}
			}

			// Isolation and cursor clauses at the end of a query: [FOR READ|FETCH ONLY] [WITH UR|CS|RS|RR].
			if (last > 0 && t[last].Kind == 'w')
			{
				string u = t[last].Upper;
				int prev = PrevWord(t, last);
				if ((u == "UR" || u == "CS" || u == "RS" || u == "RR") && IsWord(t, prev, "WITH"))
				{
					Blank(t, prev, last);
					last = PrevWord(t, prev);
					u = last > 0 && t[last].Kind == 'w' ? t[last].Upper : null;
					prev = PrevWord(t, last);
				}
				if (u == "ONLY" && (IsWord(t, prev, "READ") || IsWord(t, prev, "FETCH")) && IsWord(t, PrevWord(t, prev), "FOR"))
					Blank(t, PrevWord(t, prev), last);
			}

			// U2: CALL *ACCOUNT.PROGRAM(args), a cataloged program that gives back rows  ->  SELECT * FROM account.program(args)
			if (IsWord(t, first, "CALL"))
			{
				int j = Next(t, first);
				if (j >= 0 && t[j].Kind == 'p' && t[j].Text == "*")
				{
					t[first].Text = "SELECT * FROM";
					t[j] = null;
				}
			}

			// U2 (UniVerse): CALL VERB.NAME, a verb whose name has dots, without arguments  ->  CALL "verb.name"()
			if (IsWord(t, first, "CALL") && Dotted(t, Next(t, first)) > 1)
			{
				int j = Next(t, first);
				int k = Join(t, j, Dotted(t, j));
				int n = Next(t, k);
				if (!(n >= 0 && t[n].Kind == 'p' && t[n].Text == "("))
					t[k] = new Token('p', QuotedToServer(t[k].Text) + "()");
			}

			// U2: a query of a U2 file (&NAME&, as &MAP&) names the file and its dotted fields (CAT.NAME)
			// as one identifier each: "&map&", "cat.name".
			bool u2File = false;
			for (int k = 0; k + 2 < t.Count; k++)
				if (t[k] != null && t[k].Kind == 'p' && t[k].Text == "&" && t[k + 1] != null && t[k + 1].Kind == 'w' && t[k + 2] != null && t[k + 2].Kind == 'p' && t[k + 2].Text == "&")
				{
					t[k] = new Token('q', "\"&" + t[k + 1].Text + "&\"");
					t[k + 1] = t[k + 2] = null;
					u2File = true;
				}
			if (u2File)
				for (int k = 0; k < t.Count; k++)
				{
					int p = PrevWord(t, k), n = Next(t, k + 2);
					bool part = k > 0 && t[k - 1] != null && t[k - 1].Kind == 'p' && t[k - 1].Text == ".";
					bool call = n >= 0 && t[n].Kind == 'p' && t[n].Text == "(";
					if (Dotted(t, k) == 1 && !part && !call && !IsWord(t, p, "FROM") && !IsWord(t, p, "JOIN"))
						Join(t, k, 1);
				}

			// U2 (UniVerse): a query ending in SAMPLE n  ->  LIMIT n
			if (last > 0 && t[last] != null && t[last].Kind == 'w' && char.IsDigit(t[last].Text[0]) && IsWord(t, PrevWord(t, last), "SAMPLE"))
				t[PrevWord(t, last)].Text = "LIMIT";

			// VALUES expr (a statement of its own, no parenthesis)  ->  SELECT expr
			if (IsWord(t, first, "VALUES"))
			{
				int j = Next(t, first);
				if (!(j >= 0 && t[j].Kind == 'p' && t[j].Text == "("))
					t[first].Text = "SELECT";
			}

			// CREATE TABLE ... IN ts [INDEX IN ts] [LONG IN ts], the table spaces as SYSCAT.TABLESPACES
			// names the server's (USERSPACE1 its default, SYSCATSPACE pg_global)  ->  TABLESPACE ts; the
			// server keeps a table's indexes and long data in the table's.
			if (IsWord(t, first, "CREATE") && IsWord(t, Next(t, first), "TABLE"))
			{
				int depth = 0;
				for (int k = first; k >= 0; k = Next(t, k))
				{
					if (t[k].Kind == 'p' && t[k].Text == "(")
						depth++;
					else if (t[k].Kind == 'p' && t[k].Text == ")")
						depth--;
					else if (depth == 0 && IsWord(t, k, "IN") && Next(t, k) >= 0)
					{
						int space = Next(t, k), p = PrevWord(t, k);
						string name = t[space].Kind == 'q' ? t[space].Text.Substring(1, t[space].Text.Length - 2) : t[space].Text.ToUpperInvariant();
						if (IsWord(t, p, "INDEX") || IsWord(t, p, "LONG"))
							Blank(t, p, space);
						else
						{
							t[k].Text = "TABLESPACE";
							t[space] = new Token('q', "\"" + (name == "USERSPACE1" ? "pg_default" : name == "SYSCATSPACE" ? "pg_global" : name) + "\"");
						}
						k = space;
					}
				}
			}

			bool query = IsWord(t, first, "SELECT") || IsWord(t, first, "WITH");
			Render(t, 0, t.Count, sb, ref markerCount, markerNames, query);
			return sb.ToString();
		}

		/// <summary>Writes the server's text of tokens [from, to).</summary>
		private static void Render(List<Token> t, int from, int to, StringBuilder sb, ref int markerCount, List<string> markerNames, bool query)
		{
			for (int i = from; i < to; i++)
			{
				Token tok = t[i];
				if (tok == null)
					continue;
				switch (tok.Kind)
				{
				case 'm':
					markerCount++;
					markerNames.Add(null);
					sb.Append('@').Append(MarkerName(markerCount));
					break;
				case 'q':
					sb.Append(QuotedToServer(tok.Text));
					break;
				case 'w':
					// @NAME: a named parameter marker
					if (tok.Text.Length > 1 && tok.Text[0] == '@' && char.IsLetter(tok.Text[1]))
					{
						markerCount++;
						markerNames.Add(tok.Text);
						sb.Append('@').Append(MarkerName(markerCount));
						break;
					}
					if (tok.Upper == "DECODE")
					{
						int end = Decode(t, i, to, sb, ref markerCount, markerNames, query);
						if (end > 0)
						{
							i = end;
							break;
						}
					}
					i = Word(t, i, sb, query);
					break;
				default:
					sb.Append(tok.Text);
					break;
				}
			}
		}

		/// <summary>DECODE(e, s1, r1, ..., [d])  ->  CASE e WHEN s1 THEN r1 ... [ELSE d] END; -1 when no call.</summary>
		private static int Decode(List<Token> t, int i, int to, StringBuilder sb, ref int markerCount, List<string> markerNames, bool query)
		{
			int open = Next(t, i);
			if (open < 0 || t[open].Kind != 'p' || t[open].Text != "(")
				return -1;
			List<int> cuts = new List<int>();
			cuts.Add(open);
			int depth = 0;
			int close = -1;
			for (int k = open + 1; k < to && close < 0; k++)
			{
				if (t[k] == null || t[k].Kind != 'p')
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
			Render(t, cuts[0] + 1, cuts[1], sb, ref markerCount, markerNames, query);
			int n = 1;
			for (; n + 2 < cuts.Count; n += 2)
			{
				sb.Append(" WHEN ");
				Render(t, cuts[n] + 1, cuts[n + 1], sb, ref markerCount, markerNames, query);
				sb.Append(" THEN ");
				Render(t, cuts[n + 1] + 1, cuts[n + 2], sb, ref markerCount, markerNames, query);
			}
			if (n + 1 < cuts.Count)
			{
				sb.Append(" ELSE ");
				Render(t, cuts[n] + 1, cuts[n + 1], sb, ref markerCount, markerNames, query);
			}
			sb.Append(" END");
			return close;
		}

		/// <summary>How many dots join the words from token i on (word.word...), with no blanks between; 0 for none.</summary>
		private static int Dotted(List<Token> t, int i)
		{
			int dots = 0;
			if (i < 0 || t[i] == null || t[i].Kind != 'w')
				return 0;
			while (i + 2 < t.Count && t[i + 1] != null && t[i + 1].Kind == 'p' && t[i + 1].Text == "." && t[i + 2] != null && t[i + 2].Kind == 'w')
			{
				dots++;
				i += 2;
			}
			return dots;
		}

		/// <summary>Makes the dotted words from token i on one quoted identifier; gives its index.</summary>
		private static int Join(List<Token> t, int i, int dots)
		{
			StringBuilder name = new StringBuilder(t[i].Text);
			for (int k = 0; k < dots; k++)
			{
				name.Append('.').Append(t[i + 2 * k + 2].Text);
				t[i + 2 * k + 1] = t[i + 2 * k + 2] = null;
			}
			t[i] = new Token('q', "\"" + name + "\"");
			return i;
		}

		internal static int PrevWord(List<Token> t, int i)
		{
			for (i = i - 1; i >= 0; i--)
			{
				if (t[i] == null || t[i].Kind == 'b' || t[i].Kind == 'c')
					continue;
				return i;
			}
			return -1;
		}

		private static void Blank(List<Token> t, int from, int to)
		{
			for (int k = from; k <= to; k++)
				t[k] = null;
		}

		/// <summary>Special registers and DB2 type names; returns the index of the last token used.</summary>
		private static int Word(List<Token> t, int i, StringBuilder sb, bool query)
		{
			string u = t[i].Upper;
			int j = Next(t, i);
			bool qualified = i > 0 && t[i - 1] != null && t[i - 1].Kind == 'p' && t[i - 1].Text == ".";
			bool qualifies = j == i + 1 && t[j] != null && t[j].Kind == 'p' && t[j].Text == ".";
			if (qualified || qualifies)
			{
				sb.Append(t[i].Text);
				return i;
			}
			if (u == "CURRENT" && j >= 0 && t[j].Kind == 'w')
			{
				string reg = t[j].Upper;
				string pg = null;
				if (reg == "SCHEMA" || reg == "SQLID")
					pg = "sysibm.db2name(current_schema())";
				else if (reg == "SERVER")
					pg = "current_database()";
				else if (reg == "USER")
					pg = "sysibm.db2name(CAST(current_user AS text))";
				else if (reg == "DATE")
					pg = "CURRENT_DATE";
				else if (reg == "TIME")
					pg = "LOCALTIME";
				else if (reg == "TIMESTAMP")
					pg = "LOCALTIMESTAMP";
				else if (reg == "PATH" || reg == "FUNCTION")
					pg = "current_setting('search_path')";
				else if (reg == "CLIENT_APPLNAME")
					pg = "current_setting('application_name')";
				else if (reg == "CLIENT_WRKSTNNAME")
					pg = "current_setting('db2.client_wrkstnname', true)";
				if (pg != null)
				{
					sb.Append(pg);
					return j;
				}
			}
			// COLUMN: a name in DB2 (the table designer's first new column), a keyword after ADD, ALTER,
			// DROP, RENAME or ON  ->  "column"
			if (u == "COLUMN")
			{
				int p = PrevWord(t, i);
				if (!IsWord(t, p, "ADD") && !IsWord(t, p, "ALTER") && !IsWord(t, p, "DROP") && !IsWord(t, p, "RENAME") && !IsWord(t, p, "ON"))
				{
					sb.Append("\"column\"");
					return i;
				}
			}
			if (u == "CURRENT_SCHEMA")
			{
				sb.Append("sysibm.db2name(current_schema())");
				return i;
			}
			if ((u == "USER" || u == "SESSION_USER") && !IsWord(t, PrevWord(t, i), "AS"))
			{
				sb.Append("sysibm.db2name(CAST(" + u.ToLowerInvariant() + " AS text))");
				return i;
			}
			// DEFAULT and CHECK as columns of a query (SYSCAT.COLUMNS.DEFAULT, z/OS's SYSVIEWS.CHECK), not the keywords.
			if ((u == "DEFAULT" || u == "CHECK") && query)
			{
				int p = PrevWord(t, i);
				bool before = p >= 0 && (t[p].Kind == 'p' && t[p].Text == "," || IsWord(t, p, "SELECT"));
				bool after = j < 0 || t[j].Kind == 'p' && (t[j].Text == "," || t[j].Text == ")") || IsWord(t, j, "FROM") || IsWord(t, j, "AS");
				if (before && after)
				{
					sb.Append("\"" + u.ToLowerInvariant() + "\"");
					return i;
				}
			}
			// TABLE (fullselect) as a table reference  ->  (fullselect); TABLE (function call)  ->
			// ROWS FROM (function call)
			if (u == "TABLE" && query && j >= 0 && t[j].Kind == 'p' && t[j].Text == "(")
			{
				int p = PrevWord(t, i);
				if (IsWord(t, p, "JOIN") || IsWord(t, p, "FROM") || p >= 0 && t[p].Kind == 'p' && t[p].Text == ",")
				{
					if (!IsWord(t, Next(t, j), "SELECT"))
						sb.Append("ROWS FROM");
					return i;
				}
			}
			// TRIM(L|T|B chars FROM ...)  ->  TRIM(LEADING|TRAILING|BOTH ...)
			if ((u == "L" || u == "T" || u == "B") && i > 1 && t[PrevWord(t, i)].Kind == 'p' && t[PrevWord(t, i)].Text == "(" && IsWord(t, PrevWord(t, PrevWord(t, i)), "TRIM"))
			{
				sb.Append(u == "L" ? "LEADING" : u == "T" ? "TRAILING" : "BOTH");
				return i;
			}
			if (u == "VALUE" && j >= 0 && t[j].Kind == 'p' && t[j].Text == "(")
			{
				sb.Append("COALESCE");
				return i;
			}
			// [NOT] IN 'value' (one value, no parenthesis)  ->  IN ('value')
			if (u == "IN" && j >= 0 && t[j].Kind == 's')
			{
				sb.Append(t[i].Text).Append(" (").Append(t[j].Text).Append(")");
				return j;
			}
			if (u == "OPTIMIZE" && IsWord(t, j, "FOR"))
			{
				int n = Next(t, j);
				int rows = Next(t, n);
				if (n >= 0 && t[n].Kind == 'w' && char.IsDigit(t[n].Text[0]) && (IsWord(t, rows, "ROW") || IsWord(t, rows, "ROWS")))
					return rows;
			}
			if (u == "DOUBLE" && !IsWord(t, j, "PRECISION"))
			{
				sb.Append("DOUBLE PRECISION");
				return i;
			}
			// LONG VARCHAR, LONG VARGRAPHIC  ->  text
			if (u == "LONG" && (IsWord(t, j, "VARCHAR") || IsWord(t, j, "VARGRAPHIC")))
			{
				sb.Append("text");
				return j;
			}
			if (u == "CLOB" || u == "DBCLOB" || u == "BLOB")
			{
				sb.Append(u == "BLOB" ? "bytea" : "text");
				if (j >= 0 && t[j].Kind == 'p' && t[j].Text == "(")
				{
					int k = j;
					while (k < t.Count && !(t[k] != null && t[k].Kind == 'p' && t[k].Text == ")")) k++;
					return k;
				}
				return i;
			}
			sb.Append(t[i].Text);
			return i;
		}
	}
}
