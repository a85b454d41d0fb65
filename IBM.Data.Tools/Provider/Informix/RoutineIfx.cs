using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Informix
{
	/// <summary>
	/// RoutineIfx manages the creation and cursor to entries into a list of stored procedures and functions.  A temp table is created
	/// that is actually referenced.  This table is populated directly from the sysroutines table.  Most calls to access elements of this
	/// list should move through the temp table directly generally using a join with that table.
	/// </summary>
	public class RoutineIfx
	{
		/// <summary>
		/// Doubles single quotes so the value can be placed inside a SQL string literal.
		/// </summary>
		internal static string EscapeLiteral(string value)
		{
			// Example: O'Neil becomes O''Neil; null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// RefreshRoutines creates a temp table contianing the list of routines and then populates it.
		/// </summary>
		/// <param name="conn">DbConnection instance to be used.</param>
		/// <param name="isProc">Designates type of routines to gather, 'p' for stored procedures, 'f' for functions.</param>
		/// <param name="tempTableName">Output parameter to name the table created.</param>
        internal static void RefreshRoutines(DbConnection conn, char isProc, out string tempTableName)
        {
            // The name is built from the process id and the current thread's hash code, so
            // different threads and processes get their own temp table.
            tempTableName = "_vsiRoutines" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" + System.Threading.Thread.CurrentThread.GetHashCode().ToString();

            DbCommand cmd = conn.CreateCommand();

            // Step 1 drop temp table
            try
            {
                cmd.CommandText = "drop table " + tempTableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A missing table on the first call is expected, so only SQLSTATE 42S02 is ignored
                // and any other error is rethrown.
                if (!ex.Message.Contains("42S02")) // 42S02: {0} is an undefined name.SQLSTATE=42S02
                {
                    // Exception not caused by temp table not existing so it needs to be kicked forward
                    throw ex;
                }
            }

            try
            {
                // The outer joins keep routines that have no language row, no documentation,
                // creation time or authorization; the lowercase-mode test excludes built-in
                // routines.
                cmd.CommandText = "select" + "\n" +
							"    p.procid," + "\n" +
							"    trim(trailing ' ' from p.owner)  as owner," + "\n" +
							"    p.procname," + "\n" +
							"    nvl(p.specificname, p.procname)  as specificname," + "\n" +
							"    p.externalname, " + "\n" +
							"    p.mode, " + "\n" +
							"    p.numargs," + "\n" +
							"    0 as numRetCols, " + "\n" +													// This one is calculated below.
							"    trim(trailing ' ' from rl.langname)            as langname," + "\n" +
							"    p.paramstyle             as paramstyle," + "\n" +	//  (won't be null since query excludes built-in functions)
							"    p.isproc," + "\n" +
							"    ifx_param_types(p.procid) as \"param_types\"," + "\n" +
							"    ifx_param_ids(p.procid)   as \"param_ids\"," + "\n" +
							"    ifx_ret_types(p.procid)   as \"ret_types\"," + "\n" +
							"    ifx_ret_ids(p.procid)     as \"ret_ids\" ," + "\n" +
							"    trim(trailing ' ' from b1.data) as documentation ," + "\n" +
							"    trim(trailing ' ' from b2.data) as creation_time ," + "\n" +
							"    trim(trailing ' ' from pa.grantor) as grantor," + "\n" +
							"    trim(trailing ' ' from pa.grantee) as grantee," + "\n" +
							"    pa.procauth" + "\n" +
							"from " + "\n" +
							"    informix.sysprocedures p, " + "\n" +
							"    outer informix.sysroutinelangs rl, " + "\n" +
                            "    outer informix.sysprocbody b1, " + "\n" +
                            "    outer informix.sysprocbody b2, " + "\n" +
                            "    outer informix.sysprocauth pa " + "\n" +
							"where " + "\n" +
							"    rl.langid = p.langid " + "\n" +
							"    and p.isproc = '" + isProc + "' " + "\n" +
							"    and b1.procid = p.procid" + "\n" +
							"    and b2.procid = p.procid" + "\n" +
							"    and (b1.datakey is null or b1.datakey = 'D') " + "\n" + // Doc string key for SYSPROCBODY is D
                            "    and (b2.datakey is null or b2.datakey = 'E') " + "\n" + // DateCreated string key for SYSPROCBODY is E
                            "    and pa.procid = p.procid" + "\n" +
							"    and p.mode != lower(p.mode) " + "\n" +							// Exclude built-in functions
							"into temp " + tempTableName;

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Step 2 - recount the return columns, since the stored counts are not kept up to date.
            try
            {
                DbCommand updateCmd = conn.CreateCommand();
                // The stored return-column count is replaced by the number of comma-separated
                // entries in ret_types, for example "integer,char(10)" gives 2.
                updateCmd.CommandText = "update " + tempTableName + " set numRetCols = ? where procid = ?";

                DbParameter intParam = updateCmd.CreateParameter();
                updateCmd.Parameters.Add(intParam);
                DbParameter idParam = updateCmd.CreateParameter();
                updateCmd.Parameters.Add(idParam);

                cmd.CommandText = "select procid, ret_types from " + tempTableName;
                // The reader stays open while the update runs on the same connection, so the
                // provider must allow a command to run while a reader is open.
                DbDataReader reader = cmd.ExecuteReader();

                int rnt = 0;
                try
                {
                while (reader.Read())
                {
                    rnt++;

                    idParam.Value = reader.GetInt32(0);
                    string retTypeList = reader.GetString(1);

                    // An empty return-type list skips the update and leaves the count at the 0 set
                    // in the select.
                    if (retTypeList.Length > 0)
                    {
                        string[] elements = Regex.Split(retTypeList, ",");
                        intParam.Value = elements.Length;
                        updateCmd.ExecuteNonQuery();
                    }
                }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

		/// <summary>
		/// RefreshRoutinesDetails creates a list of parameters similar to the DB2 syscat.routinparms table.
		/// This includes both parameters (each to have a ->direction of 'IN' or 'OUT') and return columns
		/// (each to have a direction of 'R'.)
		/// </summary>
		/// <param name="conn">DbConnection to use.</param>
		/// <param name="filter">Filter string to appended to the end of the query to access source information.</param>
		/// <param name="tempTableName">Output parameter providing name of the table created.</param>
        internal static void RefreshRoutineDetails(DbConnection conn, string filter, out string tempTableName)
        {
            // Uses the same process/thread naming as the routine list, so each thread keeps one
            // details table.
            tempTableName = "_vsiRoutineDetails" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" + System.Threading.Thread.CurrentThread.GetHashCode().ToString();

            DbCommand cmd = conn.CreateCommand();

            // Step 1 drop temp table
            try
            {
                cmd.CommandText = "drop table " + tempTableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("42S02")) // 42S02: {0} is an undefined name.SQLSTATE=42S02
                {
                    // Exception not caused by temp table not existing so it needs to be kicked forward
                    throw ex;
                }
            }

            // Step 2 -- create temp table
            // Names of the output fields correlate fairly closely with DB2
			try
			{
				// Columns and names follow the shared routine-parameter layout; the direction is
				// IN, OUT, INOUT or R for return columns.
				cmd.CommandText = "create temp table " + tempTableName +"(" + "\n" +
					"    owner varchar(128) not null, " + "\n" +
					"    procname varchar(128) not null, " + "\n" +
					"    specificname varchar(128) not null, " + "\n" +
					"    parmname varchar(128) not null, " + "\n" +
					"    typename varchar(128) not null, " + "\n" +

					"    xtdtypes_owner varchar(128), " + "\n" +	// User-defined types not yet available.
					"    xtdtypes_name varchar(128), " + "\n" +		// User-defined types not yet available.

					"    length int8 not null, " + "\n" +
					"    scale integer not null, " + "\n" +
					"    ordinal integer not null, " + "\n" +
					"    direction varchar(5) not null, " + "\n" +
					"    as_locator char(1) not null, " + "\n" +
					"    codepage smallint not null " + "\n" +
					")";

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Step 3 -- populate temp table.

            // Step 3.1 -- Get procedure text.
            try
            {
                // Source text is stored in pieces; ordering by procid and seqno puts the pieces
                // back in order.
                cmd.CommandText = "select\n" +
							"    b.procid," + "\n" +
							"    trim(trailing ' ' from p.owner)  as owner," + "\n" +
							"    p.procname," + "\n" +
							"    nvl(p.specificname, p.procname)  as specificname," + "\n" +
							"    b.seqno, " + "\n" +
							"    data as proctext " + "\n" +
							"from " + "\n" +
							"    sysprocedures p " + "\n" +
							"    , sysprocbody b " + "\n" +
							"where " + "\n" +
							(filter.Length > 0 ? filter + "    and " : "    ") +
							"b.procid = p.procid" + "\n" +
							"    and (b.datakey = 'T') " + "\n" +		// Source text key for SYSPROCBODY is T.
							"    and p.mode != lower(p.mode) " + "\n" +							// Exclude built-in functions
							"order by " + "\n" +
							"    b.procid, b.seqno";

                IDataReader rdr = cmd.ExecuteReader();

                StringBuilder sbText = new StringBuilder(32768);

                string owner = null;
                string procName = null;
                string specificName = null;


                // Step 3.1.2 -- fetch and store unheadered text.
                while (rdr.Read())
                {
                    // Owner and names come from the first row only, and every piece is appended to
                    // one text, so the filter must select a single routine or the texts run
                    // together.
                    if (owner == null)
                    {
                        owner = rdr.GetString(1);
                        procName = rdr.GetString(2);
                        specificName = rdr.GetString(3);
                    }

                    sbText.Append(rdr.GetString(5));
                }

                rdr.Close();

                // With no rows, procText is empty, nothing matches, and the insert loops run zero
                // times.
                string procText = sbText.ToString();

                // Step 3.2 -- Populate details table

                DbCommand detailsCmd = conn.CreateCommand();
                // The fixed owner and names are put in as literals; the seven ? markers are filled
                // by position in the order the parameters are added below.
                detailsCmd.CommandText = "insert into " + tempTableName + " ( \n" +
													"    owner, \n" +
													"    procname, \n" +
													"    specificname, \n" +
													"    parmname, \n" +
													"    typename, \n" +
													"    xtdtypes_owner, \n" +
													"    xtdtypes_name, \n" +
													"    length, \n" +
													"    scale, \n" +
													"    ordinal, \n" +
													"    direction, \n" +
													"    as_locator, \n" +
													"    codepage\n" +
												")values ( \n" +
													"    '" + EscapeLiteral(owner) + "', \n" +
													"    '" + EscapeLiteral(procName) + "', \n" +
													"    '" + EscapeLiteral(specificName) + "', \n" +
													"    ?, \n" +	// parmname
													"    ?, \n" +	// typename
													"    null, \n" +	// temporarily null.
													"    null, \n" +  // temporarily null.
													"    ?, \n" +	// length
													"    ?, \n" +	// scale
													"    ?, \n" +	// ordinal
													"    ?, \n" +	// direction
													"    ?, \n" +	// As_locator
													"    0\n" +		// codepage
													")";

                // This just prepares 5 parameters for the call-params then the 2 more for as_locator

                DbParameter strParam = detailsCmd.CreateParameter();
                strParam.DbType = DbType.AnsiString;
                strParam.Direction = ParameterDirection.Input;
                detailsCmd.Parameters.Add(strParam);

                DbParameter strParam2 = detailsCmd.CreateParameter();
                strParam2.DbType = DbType.AnsiString;
                strParam2.Direction = ParameterDirection.Input;
                detailsCmd.Parameters.Add(strParam2);

                DbParameter intParam = detailsCmd.CreateParameter();
                intParam.DbType = DbType.Int32;
                intParam.Direction = ParameterDirection.Input;
                detailsCmd.Parameters.Add(intParam);

                DbParameter intParam2 = detailsCmd.CreateParameter();
                intParam2.DbType = DbType.Int32;
                intParam2.Direction = ParameterDirection.Input;
                detailsCmd.Parameters.Add(intParam2);

                DbParameter intParam3 = detailsCmd.CreateParameter();
                intParam3.DbType = DbType.Int32;
                intParam3.Direction = ParameterDirection.Input;
                detailsCmd.Parameters.Add(intParam3);

                DbParameter strParam3 = detailsCmd.CreateParameter();
                strParam3.DbType = DbType.AnsiString;
                strParam3.Direction = ParameterDirection.Input;
                detailsCmd.Parameters.Add(strParam3);

                DbParameter strParam4 = detailsCmd.CreateParameter();
                strParam4.DbType = DbType.AnsiString;
                strParam4.Direction = ParameterDirection.Input;
                detailsCmd.Parameters.Add(strParam4);


                // Only the first routine header in the text is parsed.
                Regex spHeader = new Regex(DbRegularExpression.RoutineHeader);

                Match runMatch = spHeader.Match(procText);
                GroupCollection groups = runMatch.Groups;

                // Common Properties							
                string routineName = groups["DBOName"].Value;

                // Step 3.3 -- Process Parameters
                for (int index = 0; index < groups["Parameter"].Captures.Count; index++)
                {
                    // Fetch the parameter name
                    strParam.Value = groups["ParameterName"].Captures[index].Value;

                    // Fetch the parameter type
                    strParam2.Value = groups["ParameterType"].Captures[index].Value;

                    // For REFERENCES BYTE or REFERENCES TEXT only the last four characters, BYTE
                    // or TEXT, are stored as the type.
                    Regex barf = new Regex(DbRegularExpression.SimpleLargeObjectType);
                    Match woof = barf.Match(groups["ParameterType"].Captures[index].Value);
                    if (woof.Captures.Count > 0)
                    {
                        strParam2.Value = groups["ParameterType"].Captures[index].Value.Substring(groups["ParameterType"].Captures[index].Value.Length - 4);    // length 4 to get TEXT or BYTE
                    }


                    string dType;

                    dType = strParam2.Value.ToString().ToLowerInvariant();

                    // Large object types are flagged as locators with Y; every other type gets N.
                    if (dType == "clob" || dType == "blob" || dType == "text" || dType == "byte")
                    {
                        strParam4.Value = "Y";
                    }
                    else
                    {
                        strParam4.Value = "N";
                    }


                    // The single parameter text is matched again on its own, so precision and
                    // scale come from this parameter and not from the whole header.
                    Regex paramReg = new Regex(DbRegularExpression.Parameter);
                    Match paramMatch = paramReg.Match(groups["Parameter"].Captures[index].Value);
                    GroupCollection paramGrp = paramMatch.Groups;

                    if (paramGrp["Precision"].Captures.Count > 0)
                    {
                        intParam.Value = Int32.Parse(paramGrp["Precision"].Value);
                    }
                    else
                    {
                        intParam.Value = 0;
                    }

                    if (paramGrp["Scale"].Captures.Count > 0)
                    {
                        intParam2.Value = Int32.Parse(paramGrp["Scale"].Value);
                    }
                    else
                    {
                        // We make an educated guess about datetime/interval Scale
                        // Need to make user-defined type check before changing to use SCALE column of sysprocedures
                        Regex re = new Regex(DbRegularExpression.DateTimeIntervalType);
                        Match mat = re.Match(groups["ParameterType"].Captures[index].Value);
                        if (mat.Groups["Scale"].Value.Length > 0)
                        {
                            intParam2.Value = Int32.Parse(mat.Groups["Scale"].Value);
                        }
                        else
                        {
                            intParam2.Value = 0;
                        }
                    }

                    // Ordinals are 1-based; the first parameter gets 1.
                    intParam3.Value = (index + 1);

                    if (paramGrp["ParamDirection"].Captures.Count > 0)
                    {
                        strParam3.Value = paramGrp["ParamDirection"].Value;
                    }
                    else
                    {
                        strParam3.Value = "IN";
                    }

                    // strParam4 has very optionally been set above                    

                    detailsCmd.ExecuteNonQuery();
                }


                // Step 3.4 -- Process Result Columns
                for (int index = 0; index < groups["ReturnColumn"].Captures.Count; index++)
                {
                    strParam2.Value = groups["ColumnType"].Captures[index].Value;


                    Regex barf = new Regex(DbRegularExpression.SimpleLargeObjectType);
                    Match woof = barf.Match(groups["ColumnType"].Captures[index].Value);
                    if (woof.Captures.Count > 0)
                    {
                        strParam2.Value = groups["ColumnType"].Captures[index].Value.Substring(groups["ColumnType"].Captures[index].Value.Length - 4);    // length 4 to get TEXT or BYTE
                    }


                    string dType;

                    dType = strParam2.Value.ToString().ToLowerInvariant();

                    if (dType == "clob" || dType == "blob" || dType == "text" || dType == "byte")
                    {
                        strParam4.Value = "Y";
                    }
                    else
                    {
                        strParam4.Value = "N";
                    }


                    // ColumnName belonging to this return column, if it has one
                    Capture returnColumn = groups["ReturnColumn"].Captures[index];
                    // Defaults to the placeholder name; a ColumnName capture is only taken when
                    // its position falls inside this return column's span.
                    strParam.Value = "<expression>";
                    foreach (Capture nameCapture in groups["ColumnName"].Captures)
                    {
                        if (nameCapture.Index >= returnColumn.Index && nameCapture.Index < returnColumn.Index + returnColumn.Length)
                            strParam.Value = nameCapture.Value;
                    }

                    // Return columns number their ordinals separately from parameters, also
                    // starting at 1.
                    strParam3.Value = "R";   // R comes since these are the Return values.


                    // The single return column text is matched again on its own, as a parameter's
                    // is, so precision and scale come from this column and not from a bare match.
                    Regex colReg = new Regex(DbRegularExpression.ReturnColumn);
                    Match colMatch = colReg.Match(groups["ReturnColumn"].Captures[index].Value);
                    GroupCollection colGrp = colMatch.Groups;


                    if (colGrp["Precision"].Captures.Count > 0)
                    {
                        intParam.Value = Int32.Parse(colGrp["Precision"].Value);
                    }
                    else
                    {
                        // For an interval, the leading precision is taken from the type text when
                        // no other precision is found.
                        Regex re = new Regex(DbRegularExpression.DateTimeIntervalType);
                        Match mat = re.Match(groups["ColumnType"].Captures[index].Value);
                        if (mat.Groups["Precision"].Value.Length > 0)
                        {
                            intParam.Value = Int32.Parse(mat.Groups["Precision"].Value);
                        }
                        else
                        {
                            intParam.Value = 0;
                        }
                    }

                    if (colGrp["Scale"].Captures.Count > 0)
                    {
                        intParam2.Value = Int32.Parse(colGrp["Scale"].Value);
                    }
                    else
                    {
                        // We make an educated guess about datetime/interval Scale
                        // Need to make user-defined type check before changing to use SCALE column of sysprocedures
                        Regex re = new Regex(DbRegularExpression.DateTimeIntervalType);
                        Match mat = re.Match(groups["ColumnType"].Captures[index].Value);
                        if (mat.Groups["Scale"].Value.Length > 0)
                        {
                            intParam2.Value = Int32.Parse(mat.Groups["Scale"].Value);
                        }
                        else
                        {
                            intParam2.Value = 0;
                        }
                    }

                    intParam3.Value = (index + 1);

                    // strParam4 has very optionally been set above                    

                    detailsCmd.ExecuteNonQuery();
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
