// Stand-in for the DB2 server's statements that PostgreSQL has no form of its own for: SQL routines
// as DB2 writes them (CREATE [OR REPLACE] PROCEDURE/FUNCTION with SPECIFIC, RESULT SETS, VERSION and
// an SQL PL body: labels, BEGIN ATOMIC, DECLARE variables, cursors WITH RETURN and handlers, SET,
// RETURN, RETURNS TABLE), statements naming a routine by its specific name (DROP/GRANT/REVOKE/COMMENT
// ON SPECIFIC) or by its signature (COMMENT ON PROCEDURE/FUNCTION name(types)), COMMENT ON TABLE for a
// view, COMMENT ON a table's columns, DROP and COMMENT ON XSROBJECT, XQUERY, IBM i's ALTER PROCEDURE
// (its options, REPLACE of its parameters, options and body), z/OS's procedure versions
// (ALTER PROCEDURE ... ACTIVATE VERSION, DROP VERSION, ALTER [ACTIVE] VERSION ... DEBUG MODE, ADD
// VERSION, REPLACE [ACTIVE] VERSION, an external procedure's options; SYSPROC.DSNTPSMP's
// ALTER_REBUILD), triggers (CREATE, DROP, COMMENT ON TRIGGER) and indexes as the index wizard writes
// them (CREATE INDEX schema.name ... PCTFREE, CLUSTER, GRANT CONTROL ON INDEX). Each is turned into
// PostgreSQL statements of the same effect, over what db2routines.sql (and zoscatalog.sql,
// ibmicatalog.sql) keep.
using System;
using System.Collections.Generic;
using System.Text;
using Token = IBM.Data.StandIn.SqlText.Token;

namespace IBM.Data.StandIn
{
	internal static class SqlRoutine
	{
		/// <summary>The prefix of the parameter that carries a procedure's cursor WITH RETURN (a result set).</summary>
		internal const string ResultSetPrefix = "db2$";

		/// <summary>
		/// The PostgreSQL text of a DB2 statement of these forms (ALTER PROCEDURE as DB2 for IBM i's when
		/// ibmi), or null for any other statement.
		/// </summary>
		internal static string Translate(string sql, bool ibmi = false)
		{
			if (sql == null)
				return null;
			List<Token> t = SqlText.Tokenize(sql);
			int first = SqlText.Next(t, -1);
			if (first < 0 || t[first].Kind != 'w')
				return null;
			switch (t[first].Upper)
			{
			case "XQUERY":
				// XQUERY expression  ->  the expression's items, as the server's XPath gives them
				return "SELECT unnest(xpath(" + Literal(sql.Substring(Next(t, first) < 0 ? sql.Length : Offset(t, Next(t, first))).Trim()) + ", CAST('<db2/>' AS xml))) AS \"1\"";
			case "CREATE":
				if (SqlText.IsWord(t, Next(t, first), "TRIGGER"))
					return Trigger(sql, t, first);
				return Index(t, first) ?? Create(sql, t, first);
			case "GRANT":
				// GRANT CONTROL ON INDEX name TO ...  ->  the index must be there (its owner alone controls it)
				int control = Next(t, first), onIndex = Next(t, control);
				if (SqlText.IsWord(t, control, "CONTROL") && SqlText.IsWord(t, onIndex, "ON") && SqlText.IsWord(t, Next(t, onIndex), "INDEX"))
				{
					int index = Next(t, Next(t, onIndex));
					return "DO $db2$BEGIN PERFORM CAST(" + Literal(Pg(Text(t, index, NameEnd(t, index) + 1))) + " AS regclass); END$db2$";
				}
				break;
			case "ALTER":
				if (SqlText.IsWord(t, Next(t, first), "PROCEDURE"))
					return ibmi ? Alter(t, Next(t, first)) : Version(t, Next(t, first));
				break;
			case "DROP":
				if (SqlText.IsWord(t, Next(t, first), "XSROBJECT"))
				{
					// DROP XSROBJECT [schema.]name  ->  SYSPROC.XSR_REMOVE(schema, name)
					string[] name = Name(t, Next(t, Next(t, first)));
					return "CALL sysproc.xsr_remove(" + Value(name[0]) + ", " + Value(name[1]) + ")";
				}
				if (SqlText.IsWord(t, Next(t, first), "TRIGGER"))
				{
					// DROP TRIGGER [schema.]name  ->  the trigger on its table, and its function
					string[] name = Name(t, Next(t, Next(t, first)));
					return "CALL sysibm.db2droptrigger(" + Value(name[0]) + ", " + Value(name[1]) + ")";
				}
				break;
			case "COMMENT":
				int on = Next(t, first), table = Next(t, on);
				if (SqlText.IsWord(t, on, "ON") && SqlText.IsWord(t, table, "TABLE"))
				{
					// COMMENT ON TABLE name IS ...  ->  COMMENT ON TABLE or VIEW, as the server has the name
					int end = NameEnd(t, Next(t, table));
					return Execute(Literal("COMMENT ON ") + " || sysibm.db2relation(" + Literal(Pg(Text(t, Next(t, table), end + 1))) + ") || "
						+ Literal(Pg(Text(t, end + 1, t.Count))));
				}
				if (SqlText.IsWord(t, on, "ON") && SqlText.IsWord(t, table, "TRIGGER"))
				{
					// COMMENT ON TRIGGER [schema.]name IS ...  ->  COMMENT ON TRIGGER name ON its table
					string[] name = Name(t, Next(t, table));
					return Execute(Literal("COMMENT ON TRIGGER ") + " || sysibm.db2trigger(" + Value(name[0]) + ", " + Value(name[1]) + ") || "
						+ Literal(Pg(Text(t, NameEnd(t, Next(t, table)) + 1, t.Count))));
				}
				if (SqlText.IsWord(t, on, "ON") && (SqlText.IsWord(t, table, "PROCEDURE") || SqlText.IsWord(t, table, "FUNCTION")))
					return CommentOnRoutine(t, table);
				if (SqlText.IsWord(t, on, "ON") && SqlText.IsWord(t, table, "XSROBJECT"))
				{
					// COMMENT ON XSROBJECT [schema.]name IS ...  ->  the repository's REMARKS of the object
					string[] name = Name(t, Next(t, table));
					int text = Next(t, Next(t, NameEnd(t, Next(t, table))));
					return "DO $db2$BEGIN UPDATE sysibm.sysxsrobjects SET remarks = " + Text(t, text, t.Count).Trim()
						+ " WHERE xsrobjectschema = coalesce(" + Value(name[0]) + ", sysibm.db2name(current_schema())) AND xsrobjectname = " + Value(name[1])
						+ "; IF NOT FOUND THEN RAISE EXCEPTION '\"%.%\" is an undefined name', " + Value(name[0]) + ", " + Value(name[1])
						+ " USING ERRCODE = '42704'; END IF; END$db2$";
				}
				if (SqlText.IsWord(t, on, "ON") && table >= 0 && Next(t, NameEnd(t, table)) >= 0 && Is(t[Next(t, NameEnd(t, table))], "("))
				{
					// COMMENT ON table (column IS ..., ...)  ->  COMMENT ON COLUMN table.column IS ... for each
					StringBuilder columns = new StringBuilder();
					string relation = Pg(Text(t, table, NameEnd(t, table) + 1));
					for (int column = Next(t, Next(t, NameEnd(t, table))); column >= 0 && !Is(t[column], ")"); column = Next(t, Next(t, Next(t, Next(t, column)))))
						columns.Append("COMMENT ON COLUMN " + relation + "." + Pg(t[column].Text) + " IS " + t[Next(t, Next(t, column))].Text + ";");
					return columns.ToString();
				}
				break;
			}
			// DROP, GRANT, REVOKE, COMMENT ON SPECIFIC {FUNCTION|PROCEDURE|ROUTINE} name  ->  the routine's signature
			for (int k = first; k >= 0; k = Next(t, k))
			{
				int kind = Next(t, k);
				if (SqlText.IsWord(t, k, "SPECIFIC") && (SqlText.IsWord(t, kind, "FUNCTION") || SqlText.IsWord(t, kind, "PROCEDURE") || SqlText.IsWord(t, kind, "ROUTINE")))
				{
					string[] name = Name(t, Next(t, kind));
					int end = NameEnd(t, Next(t, kind));
					return Execute(Literal(Pg(Text(t, 0, k)) + " " + t[kind].Upper + " ") + " || sysibm.db2specific(" + Value(name[0]) + ", " + Value(name[1]) + ") || "
						+ Literal(" " + Pg(Text(t, end + 1, t.Count))));
				}
			}
			return null;
		}

		/// <summary>
		/// Whether a statement calls z/OS's SQL procedure processor, SYSPROC.DSNTPSMP, whose source (its
		/// third parameter) is a DB2 CREATE PROCEDURE statement.
		/// </summary>
		internal static bool IsBuild(string sql)
		{
			List<Token> t = SqlText.Tokenize(sql ?? "");
			int first = SqlText.Next(t, -1);
			return SqlText.IsWord(t, first, "CALL") && Next(t, first) >= 0 && Name(t, Next(t, first))[1] == "DSNTPSMP";
		}

		/// <summary>
		/// COMMENT ON {PROCEDURE|FUNCTION} [schema.]name [(type, ...)] IS ...  ->  COMMENT ON the routine
		/// of that name (and parameter types, as the server has them, less a procedure's result sets).
		/// </summary>
		private static string CommentOnRoutine(List<Token> t, int kind)
		{
			int start = Next(t, kind), end = NameEnd(t, start), open = Next(t, end), close = end;
			string[] name = Name(t, start);
			string types = "NULL";
			if (open >= 0 && Is(t[open], "("))
				types = Types(t, open, close = Close(t, open));
			return Execute(Literal("COMMENT ON " + t[kind].Upper + " ") + " || sysibm.db2routine(" + Value(name[0]) + ", " + Value(name[1]) + ", "
				+ Literal(t[kind].Upper.Substring(0, 1)) + ", " + types + ") || " + Literal(" " + Pg(Text(t, Next(t, close), t.Count))));
		}

		/// <summary>The server's types (regtype[]) of a routine's parameter types (type, ...) between the ( at open and the ) at close.</summary>
		private static string Types(List<Token> t, int open, int close)
		{
			List<string> list = new List<string>();
			for (int from = Next(t, open), k = from, depth = 0; from >= 0 && from < close; k = Next(t, k))
			{
				if (Is(t[k], "("))
					depth++;
				else if (Is(t[k], ")") && k < close)
					depth--;
				else if (k == close || depth == 0 && Is(t[k], ","))
				{
					list.Add(Literal(Pg(Type(t, from, k)).Trim()));
					from = k == close ? -1 : Next(t, k);
				}
			}
			return "CAST(ARRAY[" + string.Join(", ", list) + "]::text[] AS regtype[])";
		}

		/// <summary>
		/// DB2 for IBM i's ALTER PROCEDURE name [(types)] {[ALTER] options | REPLACE [(parameters)]
		/// options body}  ->  the procedure of that name (and parameter types) given the options'
		/// RESULT SETS, or made again as CREATE PROCEDURE name (parameters) options body makes one
		/// (ibmicatalog.sql's alterprocedure).
		/// </summary>
		private static string Alter(List<Token> t, int procedure)
		{
			int start = Next(t, procedure), i = Next(t, NameEnd(t, start)), count;
			string[] name = Name(t, start);
			string types = "NULL", resultSets = "NULL", statement = null;
			if (i >= 0 && Is(t[i], "("))
			{
				types = Types(t, i, Close(t, i));
				i = Next(t, Close(t, i));
			}
			if (SqlText.IsWord(t, i, "REPLACE"))
			{
				string create = "CREATE PROCEDURE " + Text(t, start, NameEnd(t, start) + 1) + (Next(t, i) >= 0 && Is(t[Next(t, i)], "(") ? " " : " () ") + Text(t, Next(t, i), t.Count);
				List<Token> c = SqlText.Tokenize(create);
				if ((statement = Create(create, c, SqlText.Next(c, -1))) == null)
					return null;
			}
			for (; statement == null && i >= 0; i = Next(t, i))
				if (SqlText.IsWord(t, i, "RESULT") && SqlText.IsWord(t, Next(t, i), "SETS") && Next(t, Next(t, i)) >= 0 && int.TryParse(t[Next(t, Next(t, i))].Text, out count))
					resultSets = count.ToString();
			return "CALL qsys2.alterprocedure(" + Value(name[0]) + ", " + Value(name[1]) + ", " + types + ", " + resultSets + ", " + Value(statement) + ")";
		}

		/// <summary>
		/// ALTER PROCEDURE name ACTIVATE VERSION v | DROP VERSION v | ALTER VERSION v | ALTER ACTIVE
		/// VERSION, then {ALLOW|DISALLOW|DISABLE} DEBUG MODE | {ADD|REPLACE} VERSION v | REPLACE ACTIVE
		/// VERSION, then (parameters) options body | an external procedure's options  ->  the z/OS
		/// catalog's versions change (an added or replaced version keeps the statement and its body in
		/// PL/pgSQL, which the routine runs once the version is active).
		/// </summary>
		private static string Version(List<Token> t, int procedure)
		{
			int start = Next(t, procedure);
			string[] name = Name(t, start);
			int i = Next(t, NameEnd(t, start));
			string version = null, action = null, source = null;
			if (SqlText.IsWord(t, i, "ACTIVATE") && SqlText.IsWord(t, Next(t, i), "VERSION"))
			{
				version = Part(t[Next(t, Next(t, i))]);
				action = "ACTIVATE";
			}
			else if ((SqlText.IsWord(t, i, "ADD") || SqlText.IsWord(t, i, "REPLACE")) && (SqlText.IsWord(t, Next(t, i), "VERSION") || SqlText.IsWord(t, Next(t, i), "ACTIVE")))
			{
				// ADD VERSION v, REPLACE VERSION v or REPLACE ACTIVE VERSION (v null), then (parameters)
				version = SqlText.IsWord(t, Next(t, i), "ACTIVE") ? null : Part(t[Next(t, Next(t, i))]);
				action = t[i].Upper;
				// The version's body, after its parameters and options, in PL/pgSQL as CREATE has it.
				int body = Next(t, Close(t, Next(t, Next(t, Next(t, i)))));
				while (body >= 0 && !BodyStart(t, body))
					body = Next(t, body);
				if (body >= 0)
					source = "#variable_conflict use_column " + Body(t, body, true, false, new List<string>()) + "\n";
			}
			else if (SqlText.IsWord(t, i, "DROP") && SqlText.IsWord(t, Next(t, i), "VERSION"))
			{
				version = Part(t[Next(t, Next(t, i))]);
				action = "DROP";
			}
			else if (SqlText.IsWord(t, i, "ALTER"))
			{
				int v = Next(t, i);
				if (SqlText.IsWord(t, v, "ACTIVE"))
					v = Next(t, v);
				else if (SqlText.IsWord(t, v, "VERSION"))
					version = Part(t[v = Next(t, v)]);
				int mode = Next(t, v);
				if (SqlText.IsWord(t, v, "VERSION") || version != null)
					action = mode >= 0 && SqlText.IsWord(t, Next(t, mode), "DEBUG") ? t[mode].Upper : null;
			}
			else if (i >= 0)
				action = "OPTIONS";
			if (action == null)
				return null;
			return "CALL sysibm.zosalterversion(" + Value(name[0]) + ", " + Value(name[1]) + ", " + Value(version) + ", " + Literal(action) + ", "
				+ Value(source == null ? null : Text(t, 0, t.Count)) + ", " + Value(source) + ")";
		}

		/// <summary>
		/// The source of z/OS's SQL procedure processor's ALTER_REBUILD, CREATE PROCEDURE name () options
		/// body (the procedure keeps its parameters)  ->  the procedure's body replaced, in its statement
		/// too (zoscatalog.sql's zosalterversion, REBUILD).
		/// </summary>
		internal static string Rebuild(string sql)
		{
			List<Token> t = SqlText.Tokenize(sql ?? "");
			int start = Next(t, Next(t, SqlText.Next(t, -1)));
			int body = start < 0 ? -1 : Next(t, NameEnd(t, start));
			while (body >= 0 && !BodyStart(t, body))
				body = Next(t, body);
			if (body < 0)
				return null;
			string[] name = Name(t, start);
			return "CALL sysibm.zosalterversion(" + Value(name[0]) + ", " + Value(name[1]) + ", NULL, 'REBUILD', " + Literal(Text(t, body, t.Count)) + ", "
				+ Literal("#variable_conflict use_column " + Body(t, body, true, false, new List<string>()) + "\n") + ")";
		}

		/// <summary>
		/// CREATE TRIGGER [schema.]name [NO CASCADE] {BEFORE|AFTER|INSTEAD OF} event ON table
		/// [REFERENCING {OLD|NEW} [ROW] [AS] name | {OLD|NEW}[_]TABLE [AS] name ...] FOR EACH {ROW|STATEMENT}
		/// [MODE DB2SQL] [WHEN (condition)] action  ->  a PL/pgSQL function in SYSIBM (where the catalog
		/// lists no routines) that runs the action when the condition holds, the correlation names
		/// aliases of NEW and OLD, and the trigger on the table (in the table's schema) that calls it;
		/// the catalog keeps the statement as written.
		/// </summary>
		private static string Trigger(string sql, List<Token> t, int first)
		{
			int nameStart = Next(t, Next(t, first));
			string[] name = Name(t, nameStart);
			int timing = Next(t, NameEnd(t, nameStart));
			if (SqlText.IsWord(t, timing, "NO") && SqlText.IsWord(t, Next(t, timing), "CASCADE"))
				timing = Next(t, Next(t, timing));
			int on = timing;
			while (on >= 0 && !SqlText.IsWord(t, on, "ON"))
				on = Next(t, on);
			if (on < 0)
				return null;
			int tableEnd = NameEnd(t, Next(t, on));
			StringBuilder aliases = new StringBuilder(), transitions = new StringBuilder();
			int i = Next(t, tableEnd);
			if (SqlText.IsWord(t, i, "REFERENCING"))
				for (i = Next(t, i); SqlText.IsWord(t, i, "OLD") || SqlText.IsWord(t, i, "NEW") || SqlText.IsWord(t, i, "OLD_TABLE") || SqlText.IsWord(t, i, "NEW_TABLE"); i = Next(t, i))
				{
					string row = t[i].Upper.Substring(0, 3);
					bool transition = t[i].Upper.EndsWith("_TABLE");
					i = Next(t, i);
					if (SqlText.IsWord(t, i, "TABLE") || SqlText.IsWord(t, i, "ROW"))
					{
						transition |= t[i].Upper == "TABLE";
						i = Next(t, i);
					}
					if (SqlText.IsWord(t, i, "AS"))
						i = Next(t, i);
					if (transition)
						transitions.Append(' ').Append(row).Append(" TABLE AS ").Append(Pg(t[i].Text));
					else if (Part(t[i]) != row)
						aliases.Append(Pg(t[i].Text)).Append(" ALIAS FOR ").Append(row).Append(";\n");
				}
			// FOR EACH ROW|STATEMENT [MODE DB2SQL|DB2ROW] [[NOT] SECURED] [WHEN (condition)]
			string granularity = Text(t, i, Next(t, Next(t, i)) + 1);
			for (i = Next(t, Next(t, Next(t, i))); SqlText.IsWord(t, i, "MODE") || SqlText.IsWord(t, i, "NOT") || SqlText.IsWord(t, i, "SECURED"); i = Next(t, i))
				if (SqlText.IsWord(t, i, "MODE"))
					i = Next(t, i);
			string condition = null;
			if (SqlText.IsWord(t, i, "WHEN"))
			{
				int close = Close(t, Next(t, i));
				condition = Text(t, Next(t, i), close + 1);
				i = Next(t, close);
			}
			if (i < 0)
				return null;
			string function = "sysibm.\"db2$trigger" + Guid.NewGuid().ToString("N") + "\"";
			StringBuilder pg = new StringBuilder();
			pg.Append("CREATE FUNCTION ").Append(function).Append("() RETURNS trigger\nLANGUAGE plpgsql AS $db2$\n#variable_conflict use_column\n");
			if (aliases.Length > 0)
				pg.Append("DECLARE\n").Append(aliases);
			pg.Append("BEGIN\n").Append(condition == null ? "" : Pg("IF " + condition + " IS TRUE THEN\n"))
				.Append(Body(t, i, false, false, new List<string>())).Append(condition == null ? "" : "\nEND IF;")
				.Append("\nIF TG_OP = 'DELETE' THEN\nRETURN OLD;\nEND IF;\nRETURN NEW;\nEND\n$db2$;\n");
			pg.Append("CREATE TRIGGER \"").Append(SqlText.ToServerName(name[1]).Replace("\"", "\"\"")).Append("\" ")
				.Append(Pg(Text(t, timing, tableEnd + 1))).Append(transitions.Length > 0 ? " REFERENCING" : "").Append(transitions).Append(' ').Append(granularity).Append(" EXECUTE FUNCTION ").Append(function).Append("();\n");
			pg.Append("CALL sysibm.db2routinesource(").Append(Literal(function + "()")).Append(", NULL, ").Append(Literal(sql)).Append(", ").Append(Offset(t, i)).Append(", NULL)");
			return pg.ToString();
		}

		/// <summary>
		/// CREATE [UNIQUE] INDEX [schema.]name ON table (columns) [CLUSTER] [PCTFREE n] [MINPCTUSED n]
		/// [ALLOW|DISALLOW REVERSE SCANS]  ->  the index in its table's schema (the server's indexes
		/// are in their tables' schemas), the table clustered on it for CLUSTER; the server has no
		/// page space or scan options (the catalog gives their defaults). Null for another statement.
		/// </summary>
		private static string Index(List<Token> t, int first)
		{
			int i = Next(t, first);
			if (SqlText.IsWord(t, i, "UNIQUE"))
				i = Next(t, i);
			if (!SqlText.IsWord(t, i, "INDEX"))
				return null;
			int nameEnd = NameEnd(t, Next(t, i)), on = Next(t, nameEnd);
			if (!SqlText.IsWord(t, on, "ON"))
				return null;
			int tableEnd = NameEnd(t, Next(t, on));
			string index = Pg(t[nameEnd].Text), table = Pg(Text(t, Next(t, on), tableEnd + 1));
			bool cluster = false;
			StringBuilder options = new StringBuilder();
			for (int k = Next(t, Close(t, Next(t, tableEnd))); k >= 0; k = Next(t, k))
			{
				if (SqlText.IsWord(t, k, "PCTFREE") || SqlText.IsWord(t, k, "MINPCTUSED"))
					k = Next(t, k);
				else if (SqlText.IsWord(t, k, "ALLOW") || SqlText.IsWord(t, k, "DISALLOW"))
					k = Next(t, Next(t, k));
				else if (SqlText.IsWord(t, k, "CLUSTER"))
					cluster = true;
				else
					options.Append(' ').Append(t[k].Text);
			}
			return Pg(Text(t, first, i + 1)) + " " + index + " ON " + table + Pg(Text(t, tableEnd + 1, Close(t, Next(t, tableEnd)) + 1)) + Pg(options.ToString())
				+ (cluster ? ";\nALTER TABLE " + table + " CLUSTER ON " + index : "");
		}

		/// <summary>
		/// CREATE [OR REPLACE] {PROCEDURE|FUNCTION} name (parameters) options body, the body in SQL
		/// (not a PostgreSQL routine's AS or another language)  ->  a PL/pgSQL routine of the same
		/// parameters, result sets (refcursor parameters) and results; the catalog keeps its
		/// specific name and the statement as written. A routine of LANGUAGE CLR (its EXTERNAL NAME,
		/// no body) is made so, its call failing as sysibm.db2external says (the server runs no .NET
		/// code); the catalog keeps its language and external name.
		/// </summary>
		private static string Create(string sql, List<Token> t, int first)
		{
			int i = Next(t, first);
			bool replace = SqlText.IsWord(t, i, "OR") && SqlText.IsWord(t, Next(t, i), "REPLACE");
			if (replace)
				i = Next(t, Next(t, i));
			bool procedure = SqlText.IsWord(t, i, "PROCEDURE");
			if (!procedure && !SqlText.IsWord(t, i, "FUNCTION"))
				return null;
			int nameStart = Next(t, i), nameEnd = NameEnd(t, nameStart);
			string[] name = Name(t, nameStart);
			int open = Next(t, nameEnd);
			if (open < 0 || !Is(t[open], "("))
				return null;
			int close = Close(t, open);

			// The options, up to the body: RETURNS, SPECIFIC, VERSION (and a CLR routine's EXTERNAL NAME)
			// are kept; the others have no effect here. A PostgreSQL routine (AS ...) or one of another
			// language than SQL or CLR is not this form.
			string returns = null, specific = null, version = null, external = null;
			bool clr = false;
			int resultSets = 0;
			int body = Next(t, close);
			while (body >= 0 && !BodyStart(t, body))
			{
				string u = t[body].Upper;
				int n = Next(t, body);
				if (u == "AS" || u == "LANGUAGE" && !SqlText.IsWord(t, n, "SQL") && !SqlText.IsWord(t, n, "CLR") || u == "SOURCE")
					return null;
				if (u == "RETURNS" && !SqlText.IsWord(t, n, "NULL"))
				{
					int end = n;
					if (SqlText.IsWord(t, n, "TABLE"))
						end = Close(t, Next(t, n));
					else
					{
						// A type named with its schema ("SYSIBM".INTEGER) ends after the schema's dot.
						if (Next(t, n) >= 0 && Is(t[Next(t, n)], "."))
							end = Next(t, Next(t, n));
						while (Next(t, end) >= 0 && t[Next(t, end)].Kind == 'w' && !Option(t[Next(t, end)].Upper) && !BodyStart(t, Next(t, end)))
							end = Next(t, end);
						if (Next(t, end) >= 0 && Is(t[Next(t, end)], "("))
							end = Close(t, Next(t, end));
					}
					returns = Pg(Type(t, n, end + 1));
					n = Next(t, end);
				}
				else if (u == "SPECIFIC")
				{
					specific = Name(t, n)[1];
					n = Next(t, NameEnd(t, n));
				}
				else if (u == "RESULT" && SqlText.IsWord(t, n, "SETS") && Next(t, n) >= 0)
				{
					int.TryParse(t[Next(t, n)].Text, out resultSets);
					n = Next(t, Next(t, n));
				}
				else if (u == "VERSION" && n >= 0)
				{
					version = Part(t[n]);
					n = Next(t, n);
				}
				else if (u == "LANGUAGE")
				{
					clr = SqlText.IsWord(t, n, "CLR");
					n = Next(t, n);
				}
				else if (u == "EXTERNAL" && SqlText.IsWord(t, n, "NAME") && Next(t, n) >= 0)
				{
					string literal = t[Next(t, n)].Text;
					external = literal.Substring(1, literal.Length - 2).Replace("''", "'");
					n = Next(t, Next(t, n));
				}
				body = n;
			}
			if ((clr ? external == null : body < 0 || external != null && !procedure) || !procedure && returns == null)
				return null;

			// The parameters: [IN|OUT|INOUT] name type [DEFAULT value]; a built-in type may be named
			// with its schema SYSIBM.
			StringBuilder parameters = new StringBuilder();
			StringBuilder signature = new StringBuilder();
			int count = 0;
			for (int from = open; from < close; )
			{
				int to = from + 1, depth = 0;
				for (; to < close; to++)
					if (t[to].Kind == 'p' && t[to].Text == "(") depth++;
					else if (t[to].Kind == 'p' && t[to].Text == ")") depth--;
					else if (t[to].Kind == 'p' && t[to].Text == "," && depth == 0) break;
				int p = Next(t, from);
				if (p >= 0 && p < to)
				{
					string mode = "IN";
					if (SqlText.IsWord(t, p, "IN") || SqlText.IsWord(t, p, "OUT") || SqlText.IsWord(t, p, "INOUT"))
					{
						mode = t[p].Upper;
						p = Next(t, p);
					}
					int typeStart = Next(t, p), typeEnd = to;
					for (int d = typeStart; d >= 0 && d < to; d = Next(t, d))
						if (SqlText.IsWord(t, d, "DEFAULT"))
						{
							typeEnd = d;
							break;
						}
					string type = Pg(Type(t, typeStart, typeEnd)).Trim();
					parameters.Append(count++ == 0 ? "" : ", ").Append(mode).Append(' ').Append(Pg(t[p].Text)).Append(' ').Append(type).Append(Pg(Text(t, typeEnd, to)).TrimEnd());
					if (mode != "OUT")
						signature.Append(signature.Length == 0 ? "" : ", ").Append(type);
				}
				from = to;
			}

			List<string> cursors = new List<string>();
			string plpgsql = clr ? null : Body(t, body, procedure, returns != null && returns.StartsWith("TABLE", StringComparison.OrdinalIgnoreCase), cursors);
			// As many result sets as RESULT SETS says, at least one a cursor WITH RETURN.
			for (int k = cursors.Count; k < resultSets; k++)
				cursors.Add((k + 1).ToString());
			foreach (string cursor in cursors)
			{
				parameters.Append(parameters.Length == 0 ? "" : ", ").Append("INOUT \"").Append(ResultSetPrefix).Append(cursor).Append("\" refcursor DEFAULT NULL");
				signature.Append(signature.Length == 0 ? "" : ", ").Append("refcursor");
			}
			string routine = Pg(Text(t, nameStart, nameEnd + 1));
			if (clr)
				plpgsql = "BEGIN\nPERFORM sysibm.db2external(" + Literal(routine + "(" + signature + ")") + ");\nEND";
			StringBuilder pg = new StringBuilder();
			if (replace)
				pg.Append("CALL sysibm.db2replaceroutine(").Append(Value(name[0])).Append(", ").Append(Value(name[1])).Append(", ").Append(Value(specific))
					.Append(", ").Append(count).Append(", ").Append(procedure ? "'P'" : "'F'").Append(");\n");
			pg.Append("CREATE ").Append(procedure ? "PROCEDURE " : "FUNCTION ").Append(routine).Append('(').Append(parameters).Append(")\n");
			if (returns != null)
				pg.Append("RETURNS ").Append(returns).Append('\n');
			pg.Append("LANGUAGE plpgsql AS $db2$#variable_conflict use_column ").Append(plpgsql).Append("\n$db2$;\n");
			pg.Append("CALL sysibm.db2routinesource(").Append(Literal(routine + "(" + signature + ")")).Append(", ").Append(Value(specific))
				.Append(", ").Append(Literal(sql)).Append(", ").Append(Offset(t, body)).Append(", ").Append(Value(version)).Append(')');
			if (clr)
				pg.Append(";\nUPDATE sysibm.sysroutinesource SET language = 'CLR', implementation = ").Append(Literal(external))
					.Append(" WHERE routineid = CAST(").Append(Literal(routine + "(" + signature + ")")).Append(" AS regprocedure)");
			return pg.ToString();
		}

		/// <summary>
		/// The PL/pgSQL block of an SQL body: [label:] BEGIN [ATOMIC] declarations statements END
		/// [label], or a single statement (RETURN ...). The cursors WITH RETURN it declares are added
		/// to cursors (their variables' names, which are also the portals' names). Each declaration
		/// and statement is on the line it has in the statement (the block's line 1 the statement's),
		/// so that the debugger's lines are the source's.
		/// </summary>
		private static string Body(List<Token> t, int i, bool procedure, bool table, List<string> cursors)
		{
			StringBuilder block = new StringBuilder();
			Pad(block, t, i);
			string label = null;
			int colon = Next(t, i);
			if (t[i].Kind == 'w' && colon >= 0 && Is(t[colon], ":"))
			{
				label = t[i].Text;
				block.Append("<<").Append(label).Append(">> ");
				i = Next(t, colon);
			}
			block.Append("DECLARE ");
			string handler = null, notFound = null;
			bool sqlcode = false;
			int end = t.Count;
			if (SqlText.IsWord(t, i, "BEGIN"))
			{
				end = BlockEnd(t, i);
				i = Next(t, i);
				if (SqlText.IsWord(t, i, "ATOMIC"))
					i = Next(t, i);
				else if (SqlText.IsWord(t, i, "NOT") && SqlText.IsWord(t, Next(t, i), "ATOMIC"))
					i = Next(t, Next(t, i));
				while (SqlText.IsWord(t, i, "DECLARE"))
				{
					int e = StatementEnd(t, i, end);
					int d = Next(t, i), second = Next(t, d);
					if (SqlText.IsWord(t, second, "HANDLER") || SqlText.IsWord(t, second, "CONTINUE") || SqlText.IsWord(t, second, "EXIT"))
					{
						// DECLARE {EXIT|CONTINUE} HANDLER FOR conditions statement: an exit handler is the
						// block's exception handler; a continue handler for NOT FOUND runs after each FETCH
						// that finds no row.
						int h = Next(t, Next(t, d)), conditions = Next(t, h), action = conditions;
						while (action >= 0 && action < e && (t[action].Kind == 'w' && (t[action].Upper == "SQLEXCEPTION" || t[action].Upper == "SQLWARNING" || t[action].Upper == "NOT" || t[action].Upper == "FOUND" || t[action].Upper == "SQLSTATE" || t[action].Upper == "VALUE")
							|| t[action].Kind == 's' || Is(t[action], ",")))
							action = Next(t, action);
						string statement = Statements(t, action, e + 1, cursors, null, procedure, table);
						if (t[d].Upper == "CONTINUE" && SqlText.IsWord(t, conditions, "NOT"))
							notFound = statement;
						else if (t[d].Upper == "EXIT")
							handler = (handler ?? "") + "WHEN " + Conditions(t, conditions, action) + " THEN\n" + statement + "\n";
					}
					else if (SqlText.IsWord(t, second, "CURSOR"))
					{
						// DECLARE name CURSOR [WITH HOLD] [WITH RETURN [TO CALLER|CLIENT]] FOR query
						int f = second;
						bool returned = false;
						while (f >= 0 && !SqlText.IsWord(t, f, "FOR"))
						{
							returned |= SqlText.IsWord(t, f, "RETURN");
							f = Next(t, f);
						}
						Pad(block, t, d).Append(t[d].Text).Append(" CURSOR FOR ").Append(Text(t, Next(t, f), e)).Append("; ");
						if (returned)
							cursors.Add(Pg(t[d].Text).Trim('"'));
					}
					else if (!SqlText.IsWord(t, second, "CONDITION"))
					{
						// DECLARE name[, name] type [DEFAULT value]
						int type = d;
						List<string> names = new List<string>();
						for (; type >= 0 && type < e; type = Next(t, type))
						{
							names.Add(t[type].Text);
							sqlcode |= t[type].Upper == "SQLCODE";
							if (Next(t, type) < 0 || !Is(t[Next(t, type)], ","))
								break;
							type = Next(t, type);
						}
						foreach (string n in names)
							Pad(block, t, d).Append(n).Append(' ').Append(Type(t, Next(t, type), e).Trim()).Append("; ");
					}
					i = Next(t, e);
				}
			}
			block.Append("BEGIN ");
			if (i >= 0 && i < end)
				Pad(block, t, i).Append(Statements(t, i, end, cursors, notFound, procedure, table));
			block.Append('\n');
			if (handler != null)
				block.Append("EXCEPTION\n").Append(sqlcode ? handler.Replace(" THEN\n", " THEN\nsqlcode := -1;\n") : handler);
			block.Append("END").Append(label != null ? " " + label : "").Append(';');
			return Pg(block.ToString());
		}

		/// <summary>New lines added to text (its line 1 the statement's) up to the line of token k.</summary>
		private static StringBuilder Pad(StringBuilder text, List<Token> t, int k)
		{
			int line = 0, at = 0;
			for (int j = 0; j < k && j < t.Count; j++)
				line += t[j].Text.Split('\n').Length - 1;
			foreach (char c in text.ToString())
				at += c == '\n' ? 1 : 0;
			return text.Append('\n', Math.Max(line - at, 0));
		}

		/// <summary>
		/// The statements of tokens [from, to) in PL/pgSQL form: SET v = e  ->  v := (e); VALUES ... INTO
		/// ->  SELECT ... INTO; WHILE ... DO ... END WHILE  ->  WHILE ... LOOP ... END LOOP; LEAVE/ITERATE
		/// ->  EXIT/CONTINUE; a label  ->  &lt;&lt;label&gt;&gt;; OPEN of a cursor WITH RETURN hands it to its
		/// parameter; a FETCH finding no row keeps its INTO variables and runs the NOT FOUND handler;
		/// RETURN of a query.
		/// </summary>
		private static string Statements(List<Token> t, int from, int to, List<string> cursors, string notFound, bool procedure, bool table)
		{
			StringBuilder sb = new StringBuilder();
			bool start = true, assign = false, loop = false, valued = false;
			string after = null;
			int depth = 0;
			for (int i = from; i < to && i < t.Count; i++)
			{
				Token tok = t[i];
				if (tok.Kind == 'b' || tok.Kind == 'c')
				{
					sb.Append(tok.Text);
					continue;
				}
				if (Is(tok, "(")) depth++;
				if (Is(tok, ")")) depth--;
				if (start && tok.Kind == 'w')
				{
					start = false;
					int n = Next(t, i);
					string u = tok.Upper;
					if (n >= 0 && Is(t[n], ":") && !(Next(t, n) >= 0 && Is(t[Next(t, n)], "=")))
					{
						sb.Append("<<").Append(tok.Text).Append(">>");
						i = n;
						start = true;
						continue;
					}
					if (u == "SET")
					{
						assign = true;
						continue;
					}
					if (u == "VALUES")
					{
						sb.Append("SELECT");
						continue;
					}
					if (u == "WHILE")
						loop = true;
					if (u == "LEAVE" || u == "ITERATE")
					{
						sb.Append(u == "LEAVE" ? "EXIT" : "CONTINUE");
						continue;
					}
					if (u == "END" && (SqlText.IsWord(t, n, "WHILE") || SqlText.IsWord(t, n, "FOR")))
					{
						sb.Append("END LOOP");
						i = n;
						continue;
					}
					if (u == "OPEN" && n >= 0 && cursors.Contains(Pg(t[n].Text).Trim('"')))
						after = "\"" + ResultSetPrefix + Pg(t[n].Text).Trim('"') + "\" := " + t[n].Text + ";";
					if (u == "FETCH")
					{
						// A block of its own: a FETCH finding no row puts back its INTO variables' values
						// (PL/pgSQL's sets them to NULL); db2$pass changes each time it runs (for the debugger).
						int e = StatementEnd(t, i, to), into = i, target = 0;
						while (into < e && !SqlText.IsWord(t, into, "INTO"))
							into++;
						sb.Append("DECLARE \"db2$pass\" timestamp := clock_timestamp();");
						after = " " + notFound + " END IF; END;";
						for (int v = into + 1, c = v; v <= e; v++)
							if (v == e || Is(t[v], ","))
							{
								string name = Text(t, c, v).Trim();
								sb.Append(" \"db2$was" + ++target + "\" " + name + "%TYPE := " + name + ";");
								after = " " + name + " := \"db2$was" + target + "\";" + after;
								c = v + 1;
							}
						sb.Append(" BEGIN ");
						after = "IF NOT FOUND THEN" + after;
					}
					if (u == "RETURN")
					{
						int e = StatementEnd(t, i, to);
						int q = Next(t, i);
						string value = q >= 0 && q < e ? Text(t, q, e).Trim() : "";
						bool query = SqlText.IsWord(t, q, "SELECT") || SqlText.IsWord(t, q, "WITH") || SqlText.IsWord(t, q, "VALUES");
						if (table)
							sb.Append("RETURN QUERY ").Append(query ? value : "SELECT " + value).Append(';');
						else
							sb.Append("RETURN").Append(value.Length == 0 ? "" : query ? " (" + value + ")" : " " + value).Append(';');
						i = e;
						start = true;
						continue;
					}
				}
				// SET v = e  ->  v := (e): a value, as DB2 takes it (an empty one is refused)
				if (assign && !valued && depth == 0 && Is(tok, "="))
				{
					sb.Append(":= (");
					valued = true;
					continue;
				}
				if (assign && depth == 0 && Is(tok, ","))
				{
					sb.Append(valued ? ");" : ";");
					valued = false;
					continue;
				}
				if (valued && Is(tok, ";"))
					sb.Append(')');
				if (loop && depth == 0 && tok.Kind == 'w' && tok.Upper == "DO")
				{
					sb.Append("LOOP");
					loop = false;
					start = true;
					continue;
				}
				sb.Append(tok.Text);
				if (Is(tok, ";"))
				{
					if (after != null)
						sb.Append(' ').Append(after);
					after = null;
					assign = valued = false;
					start = true;
				}
				else if (tok.Kind == 'w' && (tok.Upper == "THEN" || tok.Upper == "ELSE" || tok.Upper == "BEGIN" || tok.Upper == "LOOP"))
					start = true;
			}
			string text = sb.ToString().TrimEnd();
			if (text.Length > 0 && !text.EndsWith(";"))
				text += ";" + (after != null ? " " + after : "");
			return text;
		}

		/// <summary>A handler's conditions: SQLEXCEPTION, SQLWARNING, NOT FOUND, SQLSTATE 'xxxxx'.</summary>
		private static string Conditions(List<Token> t, int from, int to)
		{
			List<string> list = new List<string>();
			for (int i = from; i >= 0 && i < to; i = Next(t, i))
			{
				if (SqlText.IsWord(t, i, "SQLEXCEPTION") || SqlText.IsWord(t, i, "SQLWARNING"))
					list.Add("OTHERS");
				else if (SqlText.IsWord(t, i, "FOUND"))
					list.Add("NO_DATA_FOUND");
				else if (t[i].Kind == 's')
					list.Add("SQLSTATE " + t[i].Text);
			}
			return list.Contains("OTHERS") ? "OTHERS" : string.Join(" OR ", list);
		}

		/// <summary>Index of the END that closes the BEGIN at i.</summary>
		private static int BlockEnd(List<Token> t, int i)
		{
			int depth = 0;
			for (int k = i; k < t.Count; k++)
			{
				if (t[k].Kind != 'w')
					continue;
				if (t[k].Upper == "BEGIN" || t[k].Upper == "CASE")
					depth++;
				else if (t[k].Upper == "END")
				{
					int n = Next(t, k);
					if (SqlText.IsWord(t, n, "IF") || SqlText.IsWord(t, n, "WHILE") || SqlText.IsWord(t, n, "LOOP") || SqlText.IsWord(t, n, "FOR") || SqlText.IsWord(t, n, "REPEAT"))
						continue;
					if (--depth == 0)
						return k;
				}
			}
			return t.Count;
		}

		/// <summary>Index of the ; that ends the statement at i (a BEGIN ... END in it included), or to.</summary>
		private static int StatementEnd(List<Token> t, int i, int to)
		{
			for (int k = i; k < to && k < t.Count; k++)
			{
				if (SqlText.IsWord(t, k, "BEGIN") || SqlText.IsWord(t, k, "CASE"))
					k = BlockEnd(t, k);
				else if (Is(t[k], ";"))
					return k;
			}
			return to;
		}

		/// <summary>Whether the body starts at token i: [label:] BEGIN, or RETURN.</summary>
		private static bool BodyStart(List<Token> t, int i)
		{
			int n = Next(t, i);
			return SqlText.IsWord(t, i, "BEGIN") || SqlText.IsWord(t, i, "RETURN")
				|| t[i].Kind == 'w' && n >= 0 && Is(t[n], ":") && SqlText.IsWord(t, Next(t, n), "BEGIN");
		}

		/// <summary>Words that start a routine option after RETURNS type.</summary>
		private static bool Option(string word)
		{
			switch (word)
			{
			case "SPECIFIC": case "LANGUAGE": case "DETERMINISTIC": case "NOT": case "NO": case "EXTERNAL": case "READS":
			case "MODIFIES": case "CONTAINS": case "CALLED": case "INHERIT": case "STATIC": case "DYNAMIC": case "RESULT":
			case "PARAMETER": case "FENCED": case "THREADSAFE": case "ALLOW": case "DISALLOW": case "DISABLE": case "VERSION":
			case "RETURNS": case "PREDICATES": case "CARDINALITY": case "SECURED": case "COMMIT": case "OLD": case "NEW":
				return true;
			}
			return false;
		}

		/// <summary>The text of a type in tokens [from, to), without the schema SYSIBM of a built-in type.</summary>
		private static string Type(List<Token> t, int from, int to)
		{
			int dot = Next(t, from);
			if (from < 0 || from >= to)
				return "";
			if (dot >= 0 && dot < to && Is(t[dot], ".") && (SqlText.IsWord(t, from, "SYSIBM") || t[from].Kind == 'q' && Part(t[from]) == "SYSIBM"))
				from = Next(t, dot);
			return Text(t, from, to);
		}

		/// <summary>A name of one or two parts at i: { schema or null, name }, as DB2 has them.</summary>
		private static string[] Name(List<Token> t, int i)
		{
			int end = NameEnd(t, i);
			return end == i ? new[] { null, Part(t[i]) } : new[] { Part(t[i]), Part(t[end]) };
		}

		/// <summary>Index of the last token of the name that starts at i (schema.name or name).</summary>
		private static int NameEnd(List<Token> t, int i)
		{
			int dot = Next(t, i);
			return dot >= 0 && Is(t[dot], ".") && Next(t, dot) >= 0 ? Next(t, dot) : i;
		}

		/// <summary>The DB2 name of an identifier token: a quoted one as written, an ordinary one in upper case.</summary>
		private static string Part(Token tok)
		{
			return tok.Kind == 'q' ? tok.Text.Substring(1, tok.Text.Length - 2).Replace("\"\"", "\"") : tok.Text.ToUpperInvariant();
		}

		/// <summary>Index of the ) that closes the ( at i.</summary>
		private static int Close(List<Token> t, int i)
		{
			int depth = 0;
			for (int k = i; k < t.Count; k++)
			{
				if (Is(t[k], "(")) depth++;
				else if (Is(t[k], ")") && --depth == 0) return k;
			}
			return t.Count - 1;
		}

		private static bool Is(Token tok, string punctuation)
		{
			return tok != null && tok.Kind == 'p' && tok.Text == punctuation;
		}

		private static int Next(List<Token> t, int i)
		{
			return SqlText.Next(t, i);
		}

		/// <summary>Character offset of token i in the statement.</summary>
		private static int Offset(List<Token> t, int i)
		{
			int offset = 0;
			for (int k = 0; k < i; k++)
				offset += t[k].Text.Length;
			return offset;
		}

		private static string Text(List<Token> t, int from, int to)
		{
			StringBuilder sb = new StringBuilder();
			for (int k = Math.Max(from, 0); k < to && k < t.Count; k++)
				sb.Append(t[k].Text);
			return sb.ToString();
		}

		/// <summary>The server's text of a DB2 fragment (names, types, special registers).</summary>
		private static string Pg(string db2)
		{
			int markers;
			return SqlText.Translate(db2, out markers);
		}

		private static string Literal(string value)
		{
			return "'" + value.Replace("'", "''") + "'";
		}

		private static string Value(string value)
		{
			return value == null ? "NULL" : Literal(value);
		}

		/// <summary>A statement the server runs from the text the expression gives.</summary>
		private static string Execute(string expression)
		{
			return "DO $db2$BEGIN EXECUTE " + expression + "; END$db2$";
		}
	}
}
