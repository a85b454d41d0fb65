/*
 * Builds temporary tables that describe a server's routines for the design-time tools.
 * LoadRoutines copies catalog rows for one routine kind into a table named for the current process
 * and thread, then fills in each routine's count of return columns. LoadRoutineDetails reads the
 * stored source text of the routines that match a caller-supplied condition, parses it with
 * RegexPatterns.CreateRoutinePattern, and inserts one row per parameter and per return column.
 * Both methods hand back the table name through an out parameter, and callers then query that
 * table.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Threading;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix
{
	public class RoutineIfx
	{
		#region Routines in informix
		/// <summary>
		/// routineType is compared with sysprocedures.isproc (FunctionIfx passes 'f'). The
		/// resulting table has one row per routine and authorization row, with numRetCols already
		/// filled in.
		/// </summary>
		internal static void LoadRoutines(
			DbConnection iConn,
			char routineType,
			out String routineTableName)
		{
			// The name depends only on the process id and the thread's hash code, so repeated
			// calls on the same thread reuse it; this is why a leftover table is dropped before it
			// is created again.
			routineTableName = 
				"_vsiRoutines" 
				+ Process.GetCurrentProcess().Id.ToString()
				+ "_" 
				+ Thread.CurrentThread.GetHashCode().ToString();


			DbCommand catcmd = iConn.CreateCommand();
			// Each while (true) block here runs its body once and leaves at break.
			while (true)
			{
				try
				{
					catcmd.CommandText = "drop table " + routineTableName;
					catcmd.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					// Drop errors whose message contains 42S02 are ignored so the load can go on;
					// any other error is rethrown.
					if (!e.Message.Contains("42S02"))
						throw e;
				}
				break;
			}

			while (true)
			{

				try
				{
					// The outer joins keep routines that lack language, body or authorization
					// rows, leaving those columns null. b1 supplies the 'D' row as documentation
					// and b2 the 'E' row as creation_time. numRetCols starts at 0 and is filled in
					// by the next block. Only rows whose mode contains an upper-case letter are
					// kept.
					catcmd.CommandText =
						"select"
						+ "\n    p.procid,"
						+ "\n    trim(trailing ' ' from p.owner)  as owner,"
						+ "\n    p.procname,"
						+ "\n    nvl(p.specificname, p.procname)  as specificname,"
						+ "\n    p.externalname, "
						+ "\n    p.mode, "
						+ "\n    p.numargs,"
						+ "\n    0 as numRetCols, "
						+ "\n    trim(trailing ' ' from rl.langname)            as langname,"
						+ "\n    p.paramstyle             as paramstyle,"
						+ "\n    p.isproc,"
						+ "\n    ifx_param_types(p.procid) as \"param_types\","
						+ "\n    ifx_param_ids(p.procid)   as \"param_ids\","
						+ "\n    ifx_ret_types(p.procid)   as \"ret_types\","
						+ "\n    ifx_ret_ids(p.procid)     as \"ret_ids\" ,"
						+	"\n    trim(trailing ' ' from b1.data) as documentation ,"
						+	"\n    trim(trailing ' ' from b2.data) as creation_time ,"
						+	"\n    trim(trailing ' ' from pa.grantor) as grantor,"
						+	"\n    trim(trailing ' ' from pa.grantee) as grantee,"
						+	"\n    pa.procauth"
						+"\nfrom "
						+"\n    informix.sysprocedures p, "
						+"\n    outer informix.sysroutinelangs rl, "
						+"\n    outer informix.sysprocbody b1, "
						+"\n    outer informix.sysprocbody b2, "
						+"\n    outer informix.sysprocauth pa "
						+"\nwhere "
						+"\n    rl.langid = p.langid "
						+"\n    and p.isproc = '"+routineType+"' "
						+"\n    and b1.procid = p.procid"
						+"\n    and b2.procid = p.procid"
						+"\n    and (b1.datakey is null or b1.datakey = 'D') "
						+"\n    and (b2.datakey is null or b2.datakey = 'E') "
						+"\n    and pa.procid = p.procid"
						+"\n    and p.mode != lower(p.mode) "
						+"\ninto temp " + routineTableName;
					catcmd.ExecuteNonQuery();

				}
				catch (Exception e)
				{
					throw e;
				}

				break;
			}

			while (true)
			{
				try
				{
					// Parameters are positional: the first added fills numRetCols and the second
					// fills procid, so the Add order must match the ? order.
					DbCommand updateCmd = iConn.CreateCommand();
					updateCmd.CommandText =
						"update " + routineTableName + " set numRetCols = ? where procid = ?";
					DbParameter retColP = updateCmd.CreateParameter();
					updateCmd.Parameters.Add(retColP);
					DbParameter procIdP = updateCmd.CreateParameter();
					updateCmd.Parameters.Add(procIdP);
					catcmd.CommandText =
						"select procid, ret_types from " + routineTableName;
					DbDataReader colsreader = catcmd.ExecuteReader();
					int count = 0;
					try
					{
					while (colsreader.Read())
					{
						count++;
						procIdP.Value = colsreader.GetInt32(0);
						String returnTypes = colsreader.GetString(1);
						// An empty ret_types value leaves numRetCols at 0.
						if (returnTypes.Length == 0)
						{
							continue;
						}
						// The column count is the number of comma-separated pieces, e.g.
						// "integer,lvarchar" gives 2.
						String[] types = Regex.Split(returnTypes, ",");
						retColP.Value = types.Length;
						updateCmd.ExecuteNonQuery();
					}
					}
					finally
					{
						colsreader.Close();
					}
				}
				catch (Exception e)
				{
					throw e;
				}
				break;
			}
		}

		/// <summary>
		/// sTermPattern is written straight after WHERE and is followed by "and ...", so it must be
		/// a complete condition, and its column names must resolve against sysprocedures and
		/// sysprocbody.
		/// </summary>
		internal static void LoadRoutineDetails(
			DbConnection iConn,
			String sTermPattern,
			out String detailsTableName)
		{
			detailsTableName =
				"_vsiRoutineDetails"
				+ Process.GetCurrentProcess().Id.ToString()
				+ "_"
				+ Thread.CurrentThread.GetHashCode().ToString();

			DbCommand detailsCmd = iConn.CreateCommand();
			while (true)
			{
				try
				{
					detailsCmd.CommandText = "drop table " + detailsTableName;
					detailsCmd.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					if (!e.Message.Contains("42S02"))
						throw e;
				}
				break;
			}

			while (true)
			{

				try
				{
					// The table is defined explicitly rather than through select into, because its
					// rows come from parsing routine text, not from a catalog query.
					detailsCmd.CommandText =
						"create temp table " + detailsTableName + "("
					+	"\n    owner varchar(128) not null, "
					+	"\n    procname varchar(128) not null, "
					+	"\n    specificname varchar(128) not null, "
					+	"\n    parmname varchar(128) not null, "
					+	"\n    typename varchar(128) not null, "
					+	"\n    xtdtypes_owner varchar(128), "
					+	"\n    xtdtypes_name varchar(128), "
					+	"\n    length int8 not null, "
					+	"\n    scale integer not null, "
					+	"\n    ordinal integer not null, "
					+	"\n    direction varchar(5) not null, "
					+	"\n    as_locator char(1) not null, "
					+	"\n    codepage smallint not null "
					+ "\n)";
					detailsCmd.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					throw e;
				}
				break;
			}


			while (true)
			{

				try
				{
					// A routine's source is stored in 'T' rows split by seqno; ordering by procid
					// and then seqno makes the appended chunks form the text in order.
					detailsCmd.CommandText =
						"select"
						+ "\n    b.procid,"
						+ "\n    trim(trailing ' ' from p.owner)  as owner,"
						+ "\n    p.procname,"
						+ "\n    nvl(p.specificname, p.procname)  as specificname,"
						+ "\n    b.seqno, \n    data as proctext " 
						+ "\nfrom "
						+ "\n    sysprocedures p "
						+ "\n    , sysprocbody b "
						+ "\nwhere \n" 
						+ (sTermPattern.Length > 0 ? sTermPattern + "    and " : "    ")
						+ "b.procid = p.procid"
						+ "\n    and (b.datakey = 'T') "
						+ "\n    and p.mode != lower(p.mode) "
						+ "\norder by "
						+ "\n    b.procid, b.seqno";
					DbDataReader reader = detailsCmd.ExecuteReader();
					StringBuilder buffer = new StringBuilder(32768);
					String dbo = null;
					String specificname = null;
					String procname = null;

					while (reader.Read())
					{
						// Owner and names are taken from the first row only; every later row
						// contributes only its text.
						if (dbo == null)
						{
							dbo = reader.GetString(1);
							specificname = reader.GetString(2);
							procname = reader.GetString(3);
						}
						buffer.Append(reader.GetString(5));
					}
					reader.Close();

					String procedureText = buffer.ToString();
					DbCommand insertcmd = iConn.CreateCommand();
					// The three names are spliced in as escaped literals shared by every inserted
					// row, while the per-row values go through the ? placeholders; xtdtypes_owner
					// and xtdtypes_name are always null and codepage is always 0.
					insertcmd.CommandText = "insert into " + detailsTableName + " ( "
						+ "\n    owner, "
						+ "\n    procname, "
						+ "\n    specificname, "
						+ "\n    parmname, "
						+ "\n    typename, "
						+ "\n    xtdtypes_owner, "
						+ "\n    xtdtypes_name, "
						+ "\n    length, "
						+ "\n    scale, "
						+ "\n    ordinal, "
						+ "\n    direction, "
						+ "\n    as_locator, "
						+ "\n    codepage"
						+ "\n)values ( "
						+ "\n    '" + EscapeLiteral(dbo) + "', "
						+ "\n    '" + EscapeLiteral(specificname) + "', "
						+ "\n    '" + EscapeLiteral(procname) + "', "
						+ "\n    ?, "
						+ "\n    ?, "
						+ "\n    null, "
						+ "\n    null, "
						+ "\n    ?, "
						+ "\n    ?, "
						+ "\n    ?, "
						+ "\n    ?, "
						+ "\n    ?, "
						+ "\n    0"
						+ "\n)";


					// Placeholders bind in Add order: name, type, length, scale, ordinal,
					// direction, locator flag. Reordering these blocks would shift every value
					// into the wrong column.
					DbParameter parmName_P = insertcmd.CreateParameter();
					parmName_P.DbType = DbType.AnsiString;
					parmName_P.Direction = ParameterDirection.Input;
					insertcmd.Parameters.Add(parmName_P);

					DbParameter typeName_P = insertcmd.CreateParameter();
					typeName_P.DbType = DbType.AnsiString;
					typeName_P.Direction = ParameterDirection.Input;
					insertcmd.Parameters.Add(typeName_P);

					DbParameter length_P = insertcmd.CreateParameter();
					length_P.DbType = DbType.Int32;
					length_P.Direction = ParameterDirection.Input;
					insertcmd.Parameters.Add(length_P);

					DbParameter scale_P = insertcmd.CreateParameter();
					scale_P.DbType = DbType.Int32;
					scale_P.Direction = ParameterDirection.Input;
					insertcmd.Parameters.Add(scale_P);

					DbParameter orig_ordinal_P = insertcmd.CreateParameter();
					orig_ordinal_P.DbType = DbType.Int32;
					orig_ordinal_P.Direction = ParameterDirection.Input;
					insertcmd.Parameters.Add(orig_ordinal_P);

					DbParameter direction_P = insertcmd.CreateParameter();
					direction_P.DbType = DbType.AnsiString;
					direction_P.Direction = ParameterDirection.Input;
					insertcmd.Parameters.Add(direction_P);

					DbParameter as_locator_P = insertcmd.CreateParameter();
					as_locator_P.DbType = DbType.AnsiString;
					as_locator_P.Direction = ParameterDirection.Input;
					insertcmd.Parameters.Add(as_locator_P);

					// If the text does not match, every group has zero captures and neither loop
					// below inserts anything.
					Regex r = new Regex(RegexPatterns.CreateRoutinePattern);
					Match m = r.Match(procedureText);
					GroupCollection groups = m.Groups;
					String funcname = groups["DBOName"].Value;

					// .NET keeps every capture of a repeated group, so the i-th ParameterName and
					// ParameterType captures belong to the i-th Parameter capture.
					for (int i = 0; i < groups["Parameter"].Captures.Count; i++)
					{
						parmName_P.Value =
							groups["ParameterName"].Captures[i].Value;

						String type = groups["ParameterType"].Captures[i].Value;
						typeName_P.Value = type;

						Regex r1 = new Regex(RegexPatterns.ByteTextTypePattern);
						Match m1 = r1.Match(type);
						if (m1.Captures.Count > 0)
						{
							// "REFERENCES BYTE" keeps only its last four characters, giving
							// "BYTE".
							typeName_P.Value = type.Substring(
								type.Length - 4);
						}

						String lobType = typeName_P.Value.ToString().ToLower();
						// BLOB, CLOB, TEXT and BYTE types, in any case, are flagged "Y" as
						// locators; all other types get "N".
						if (lobType == "clob" || lobType == "blob" || lobType == "text" || lobType == "byte")
						{
							as_locator_P.Value = "Y";
						}
						else
						{
							as_locator_P.Value = "N";
						}

						Regex r2 = new Regex(RegexPatterns.ParameterPattern);
						// Groups from the full match gather captures from every parameter, so this
						// parameter's text is matched again to read its own Precision and Scale.
						GroupCollection paramGroups = r2.Match(groups["Parameter"].Captures[i].Value).Groups;

						length_P.Value = 0;
						Group precGroup = paramGroups["Precision"];
						Group scaleGroup = paramGroups["Scale"];
						// For "amount DECIMAL(10,2)" length becomes 10 and scale 2; with no length
						// spec both stay 0.
						if (precGroup.Captures.Count > 0)
						{
							length_P.Value = int.Parse(precGroup.Value);
						}
						scale_P.Value = 0;
						if (scaleGroup.Captures.Count > 0)
						{
							scale_P.Value = int.Parse(scaleGroup.Value);
						}
						else
						{
							// When no Scale was found, the type text is matched as a datetime or
							// interval; "DATETIME YEAR TO FRACTION(3)" gives scale 3.
							Match timeMatch = new Regex(RegexPatterns.DateTimeOrIntervalPattern).Match(type);
							if (timeMatch.Groups["Scale"].Value.Length > 0)
							{
								scale_P.Value = int.Parse(timeMatch.Groups["Scale"].Value);
							}
						}
						// Ordinals are 1-based and follow the order of parameters in the source.
						orig_ordinal_P.Value = i + 1;
						if (paramGroups["ParamDirection"].Captures.Count > 0)
						{
							// The direction is the source text as written, case included; a
							// parameter with no direction keyword is stored as IN.
							direction_P.Value = paramGroups["ParamDirection"].Value;
						}
						else
						{
							direction_P.Value = "IN";
						}
						insertcmd.ExecuteNonQuery();
					}

					// Return columns go into the same table with direction "R", so they share the
					// insert and its placeholders with the parameters.
					for (int i = 0; i < groups["ReturnColumn"].Captures.Count; i++)
					{
						String type = groups["ColumnType"].Captures[i].Value;
						typeName_P.Value = type;

						Regex r1 = new Regex(RegexPatterns.ByteTextTypePattern);
						Match m1 = r1.Match(type);
						if (m1.Captures.Count > 0)
						{
							typeName_P.Value = type.Substring(
								type.Length - 4);
						}

						String lobType = typeName_P.Value.ToString().ToLower();
						if (lobType == "clob" || lobType == "blob" || lobType == "text" || lobType == "byte")
						{
							as_locator_P.Value = "Y";
						}
						else
						{
							as_locator_P.Value = "N";
						}

						// A column takes the AS alias captured within its own text; otherwise it
						// is "<expression>".
						parmName_P.Value = "<expression>";
						Capture colCapture = groups["ReturnColumn"].Captures[i];
						foreach (Capture nameCapture in groups["ColumnName"].Captures)
						{
							if (nameCapture.Index >= colCapture.Index
								&& nameCapture.Index + nameCapture.Length <= colCapture.Index + colCapture.Length)
							{
								parmName_P.Value = nameCapture.Value;
								break;
							}
						}

						direction_P.Value = "R";

						Regex r2 = new Regex(RegexPatterns.ReturnColumnPattern);
						GroupCollection columnGroups = r2.Match(groups["ReturnColumn"].Captures[i].Value).Groups;

						length_P.Value = 0;
						Group precGroup = columnGroups["Precision"];
						Group scaleGroup = columnGroups["Scale"];
						if (precGroup.Captures.Count > 0)
						{
							length_P.Value = int.Parse(precGroup.Value);
						}
						else
						{
							// With no length spec, an interval's leading precision is used
							// instead; "INTERVAL DAY(3) TO HOUR" gives length 3.
							Match timeMatch = new Regex(RegexPatterns.DateTimeOrIntervalPattern).Match(type);
							if (timeMatch.Groups["Precision"].Value.Length > 0)
							{
								length_P.Value = int.Parse(timeMatch.Groups["Precision"].Value);
							}
						}
						scale_P.Value = 0;
						if (scaleGroup.Captures.Count > 0)
						{
							scale_P.Value = int.Parse(scaleGroup.Value);
						}
						else
						{
							Match timeMatch = new Regex(RegexPatterns.DateTimeOrIntervalPattern).Match(type);
							if (timeMatch.Groups["Scale"].Value.Length > 0)
							{
								scale_P.Value = int.Parse(timeMatch.Groups["Scale"].Value);
							}
						}
						// Ordinals restart at 1 for return columns; the "R" direction keeps them
						// apart from parameter rows.
						orig_ordinal_P.Value = i + 1;
						insertcmd.ExecuteNonQuery();
					} // close return cols
					// Leaves the loop after one pass; an exception from any step is rethrown.
					break;
				}
				catch (Exception e)
				{
					throw e;
				}

			}

			return;
		}
		#endregion

		/// <summary>
		/// Doubles the single quotes of a value that is placed inside a SQL string literal.
		/// </summary>
		internal static String EscapeLiteral(String value)
		{
			// A null value is returned as null, which string concatenation then treats as empty
			// text, giving ''.
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		public RoutineIfx() { }
	}
}
