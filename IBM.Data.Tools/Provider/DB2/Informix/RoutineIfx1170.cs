/*
 * Builds temporary tables on an Informix connection that describe stored routines, and hands back
 * only each table's name for the caller to query. RefreshRoutines copies routine rows from the
 * system catalog into a temp table, then reads that table back and issues parameterized updates to
 * fill its numRetCols and signature columns. RefreshRoutineDetails rebuilds a routine's stored
 * text from catalog body rows and parses its header with shared regular expressions. It then
 * inserts one row per parameter and one per return column into a table it creates itself. Both
 * methods name their tables from the process id and the current thread, and drop any earlier table
 * of that name first.
 */
namespace IBM.Data.Tools.Provider.DB2.Informix
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using IBM.Data.Tools.Utilities.Common;

    /// <summary>
    /// Informix variant that adds two static catalog readers; it declares no fields, so all data
    /// passes through the connection and the temp tables each method creates.
    /// </summary>
    public class RoutineIfx1170 : RoutineIfx
    {
        /// <summary>
        /// Fills a temp table with routine metadata and returns its name through tempTableName.
        /// isProc is placed inside a quoted literal compared with p.isproc, and myFilter is
        /// appended to the where clause, so it must be empty or start with a conjunction such as
        /// and. The connection must already be open, since this method never opens it. The steps
        /// run in a fixed order: drop, create by select into temp, then two read-and-update passes
        /// over the new table.
        /// </summary>
        internal static void RefreshRoutines(System.Data.Common.DbConnection conn, char isProc, out string tempTableName, string myFilter, bool excludeSystemSchemas)
        {
            // Repeated calls on one thread produce the same name, so any table this thread left
            // earlier is dropped below before being recreated; RefreshRoutineDetails builds this
            // same name in its LIKE branch.
            tempTableName = "_vsiRoutines"
                + Process.GetCurrentProcess().Id
                + "_"
                + Thread.CurrentThread.GetHashCode();

            // One command object is reused for the drop, the select into temp and both readers
            // below; each step overwrites its CommandText.
            DbCommand cmd = conn.CreateCommand();
            try
            {
                cmd.CommandText = "drop table " + tempTableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // The trace call runs for every exception here, including the ones that are then
                // ignored; the four catches in this method pass 1 to 4, in order, as the second
                // argument.
                VsaiDB2Trace.FncData(452, 1, e.StackTrace);
                // Table not found exceptions are ok, throw back all others
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                {
                    // Reached only when the message contains neither code; the test is a plain
                    // substring search on the message text, so any other error that mentions
                    // either code is ignored as well.
                    throw e;
                }
            }

            // create temp table with the information we need about routines
            string query;
            try
            {
                #region QUERY

                // The outer joins keep a procedure row even when it has no language, body or
                // authorization rows, leaving those columns null. Because sysprocauth can hold
                // several grants per routine, a routine can appear once per grant, and the
                // procid-keyed updates below then touch every copy. signature starts as the bare
                // name and numRetCols as 0; both are rewritten later.
                query = "select\n"
                    + "    p.procid,\n"
                    + "    trim(trailing ' ' from p.owner)  as owner,\n"
                    + "    p.procname,\n"
                    + "    cast(p.procname as lvarchar) as signature,\n"
                    + "    nvl(p.specificname, p.procname)  as specificname,\n"
                    + "    p.externalname, \n"
                    + "    p.mode, \n"
                    + "    p.procflags , \n"
                    + "    p.numargs,\n"
                    + "    0 as numRetCols, \n"
                    + "    trim(trailing ' ' from rl.langname)            as langname,\n"
                    + "    p.paramstyle             as paramstyle,\n"
                    + "    p.isproc,\n"
                    + "    ifx_param_types(p.procid) as \"param_types\",\n"
                    + "    ifx_param_ids(p.procid)   as \"param_ids\",\n"
                    + "    ifx_ret_types(p.procid)   as \"ret_types\",\n"
                    + "    ifx_ret_ids(p.procid)     as \"ret_ids\" ,\n"
                    + "    trim(trailing ' ' from b1.data) as documentation ,\n"
                    + "    trim(trailing ' ' from b2.data) as creation_time ,\n"
                    + "    trim(trailing ' ' from pa.grantor) as grantor,\n"
                    + "    trim(trailing ' ' from pa.grantee) as grantee,\n"
                    + "    pa.procauth\n"
                    + "from \n"
                    + "    informix.sysprocedures p, \n"
                    + "    outer informix.sysroutinelangs rl, \n"
                    + "    outer informix.sysprocbody b1, \n"
                    + "    outer informix.sysprocbody b2, \n"
                    + "    outer informix.sysprocauth pa \n"
                    + "where \n"
                    + "    rl.langid = p.langid \n";

                query += "    and p.isproc = '" + isProc + "' \n";

                // b1 and b2 are the same catalog table joined twice, each limited to one datakey
                // value: 'D' feeds the documentation column and 'E' feeds creation_time, with a
                // null datakey also accepted.
                query += "    and b1.procid = p.procid\n"
                    + "    and b2.procid = p.procid\n"
                    + "    and (b1.datakey is null or b1.datakey = 'D') \n"
                    + "    and (b2.datakey is null or b2.datakey = 'E') \n"
                    + "    and pa.procid = p.procid\n";

                // When system schemas are kept, myFilter is appended with nothing after it, so it
                // must end with whitespace to stay apart from the into temp clause that follows.
                if(!excludeSystemSchemas)
                {
                    query += myFilter;
                }
                else
                {
                    // p.mode != lower(p.mode) keeps only routines whose mode contains at least one
                    // uppercase letter; an all-lowercase, non-letter or null mode is filtered out.
                    query += "    and p.mode != lower(p.mode) " + myFilter + " \n";
                }
                               
                // select into temp creates the table from the result set, so its columns and types
                // come from the aliases above; the earlier drop is needed because the create fails
                // if the name already exists.
                query += "into temp " + tempTableName;

                #endregion

                cmd.CommandText = query;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(452, 2, e.StackTrace);
                // Failure to build the table is always rethrown; without the table the later
                // passes have nothing to update.
                throw e;
            }

            // update the numRetCols
            DbDataReader rd = null;
            try
            {
                DbCommand cmdUpdate = conn.CreateCommand();
                // Parameters are positional: p1 fills the first ? (numRetCols) and p2 the second
                // (procid), so the Add order must match the placeholder order.
                cmdUpdate.CommandText = "update " + tempTableName + " set numRetCols = ? where procid = ?";

                DbParameter p1 = cmdUpdate.CreateParameter();
                cmdUpdate.Parameters.Add(p1);

                DbParameter p2 = cmdUpdate.CreateParameter();
                cmdUpdate.Parameters.Add(p2);

                cmd.CommandText = "select procid, ret_types from " + tempTableName;

                // cmdUpdate runs while this reader is still open on the same connection, so the
                // provider must allow a second command during an active reader.
                rd = cmd.ExecuteReader();
                int i = 0;

                try
                {
                while (rd.Read())
                {
                    string ret_types = "";
                    i++;
                    p2.Value = rd.GetInt32(0);

                    // + True if the row column value is DBNull; otherwise it returns false.
                    if (!rd[1].GetType().ToString().Equals("System.DBNull"))
                    {
                        ret_types = rd.GetString(1);
                    }

                    // A null or empty ret_types leaves numRetCols at its initial 0, and the update
                    // is skipped for that row.
                    if (ret_types.Length != 0)
                    {
                        // split the string by commas
                        string[] retTypeStrings = Regex.Split(ret_types, ",");
                        // The count of return columns is the number of comma-separated entries;
                        // for example, 'integer,char' splits into two pieces and stores 2.
                        p1.Value = retTypeStrings.Length;
                        cmdUpdate.ExecuteNonQuery();
                    }
                }
                }
                finally
                {
                    // The inner finally closes the reader even when an update throws, before the
                    // outer catch decides whether to rethrow.
                    rd.Close();
                }
            }
            catch (Exception e)
            {
                // Errors mentioning either code are ignored here too, so the table can be left
                // with only some numRetCols values updated while execution moves on to the
                // signature pass.
                VsaiDB2Trace.FncData(452, 3, e.StackTrace);
                // Table not found exceptions are ok, throw back all others
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                {
                    throw e;
                }
            }

            // update the signature with the parameter types
            rd = null;
            try
            {
                DbCommand cmdUpdate = conn.CreateCommand();
                // Same positional layout as the numRetCols update: p1 is the new signature and p2
                // the procid.
                cmdUpdate.CommandText = "update " + tempTableName + " set signature = ? where procid = ?";

                // read procedure names from the temp table
                cmd.CommandText = "select procid, procname, param_types from " + tempTableName;
                rd = cmd.ExecuteReader();

                // get the bind parameters
                DbParameter p1 = cmdUpdate.CreateParameter();
                cmdUpdate.Parameters.Add(p1);

                DbParameter p2 = cmdUpdate.CreateParameter();
                cmdUpdate.Parameters.Add(p2);

                while (rd.Read())
                {
                    string param_types = "";

                    // set the procid update parameter to the value
                    p2.Value = rd.GetInt32(0);

                    string procName = rd.GetString(1);

                    // + True if the row column value is DBNull; otherwise it returns false.
                    if (!rd[2].GetType().ToString().Equals("System.DBNull"))
                    {
                        param_types = rd.GetString(2);
                    }

                    if (param_types.Length != 0)
                    {
                        // Builds name(types); for example, procname add with param_types
                        // 'integer,integer' becomes add(integer,integer). Routines with null or
                        // empty param_types keep the bare name set when the table was created.
                        p1.Value = procName + "(" + param_types + ")";
                        cmdUpdate.ExecuteNonQuery();
                    }
                }

                // Closed here on success; the catch below closes it only if an exception left it
                // open.
                rd.Close();
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(452, 4, e.StackTrace);
                if (rd != null && !rd.IsClosed) rd.Close();
                // Table not found exceptions are ok, throw back all others
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Fills a temp table with one row per parameter and per return column of the routine
        /// selected by filter, and returns its name. filter is placed directly after where, so
        /// unlike myFilter in RefreshRoutines it must be a complete condition without a leading
        /// and. It is also reused verbatim in a second query and, for LIKE-typed parameters, parsed
        /// for its last = comparison.
        /// </summary>
        internal static void RefreshRoutineDetails(System.Data.Common.DbConnection conn, string filter, out string tempTableName)
        {
            tempTableName = "_vsiRoutineDetails"
                + Process.GetCurrentProcess().Id
                + "_"
                + Thread.CurrentThread.GetHashCode();

            DbCommand cmd = conn.CreateCommand();
            try
            {
                // This is the only place either method opens the connection, and it happens before
                // the first command runs.
                if (conn.State != ConnectionState.Open) conn.Open();

                cmd.CommandText = "drop table " + tempTableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(451, 1, e.StackTrace);
                // Table not found exceptions are ok, throw back all others
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                {
                    throw e;
                }
            }

            // The columns are declared explicitly here because the rows come from parsing the
            // routine text one at a time, not from a select.
            try
            {
                // create temp table with the information we need about routine parameters
                cmd.CommandText = "create temp table " + tempTableName + "(\n"
                    + "    owner varchar(128) not null, \n"
                    + "    procname varchar(128) not null, \n"
                    + "    specificname varchar(128) not null, \n"
                    + "    parmname varchar(128) not null, \n"
                    + "    typename varchar(128) not null, \n"
                    + "    xtdtypes_owner varchar(128), \n"
                    + "    xtdtypes_name varchar(128), \n"
                    + "    length int8 not null, \n"
                    + "    scale integer not null, \n"
                    + "    ordinal integer not null, \n"
                    + "    direction varchar(5) not null, \n"
                    + "    as_locator char(1) not null, \n"
                    + "    codepage smallint not null \n"
                    + ")";
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(451, 2, e.StackTrace);
                throw e;
            }

            try
            {
                #region QUERY

                // Rows with datakey 'T' hold the routine text in pieces; ordering by procid and
                // then seqno lets the loop below rebuild the text by simple appending. If filter
                // matches several routines, all their pieces end up in one string.
                cmd.CommandText = "select\n"
                    + "    b.procid,\n"
                    + "    trim(trailing ' ' from p.owner)  as owner,\n"
                    + "    p.procname,\n"
                    + "    nvl(p.specificname, p.procname)  as specificname,\n"
                    + "    b.seqno, \n"
                    + "    data as proctext \n"
                    + "from \n"
                    + "    informix.sysprocedures p \n"
                    + "    , informix.sysprocbody b \n"
                    + "where \n"
                    + filter
                    + "    and b.procid = p.procid\n"
                    + "    and (b.datakey = 'T') \n"
                    + "    and p.mode != lower(p.mode) \n"
                    + "order by \n"
                    + "    b.procid, b.seqno";

                #endregion

                DbDataReader rd = cmd.ExecuteReader();

                // 32768 is only the initial capacity; the builder grows as text is appended.
                StringBuilder sb = new StringBuilder(32768);
                string owner = null;
                string routineName = null;
                string specificName = null;

                while (rd.Read())
                {
                    // Owner, name and specific name come from the first row only, so when several
                    // routines match, the first one's identity is stored on every inserted row.
                    if (owner == null)
                    {
                        owner = rd.GetString(1);
                        routineName = rd.GetString(2);
                        specificName = rd.GetString(3);
                    }

                    sb.Append(rd.GetString(5));
                }

                rd.Close();

                string rSource = sb.ToString();

                // There are ten positional placeholders; xtdtypes_owner and xtdtypes_name are
                // always null and codepage is always 0. The parameters below must be added in the
                // same order as the ? marks.
                DbCommand cmdInsert = conn.CreateCommand();
                cmdInsert.CommandText = "insert into " + tempTableName + " ( \n"
                    + "    owner, \n"
                    + "    procname, \n"
                    + "    specificname, \n"
                    + "    parmname, \n"
                    + "    typename, \n"
                    + "    xtdtypes_owner, \n"
                    + "    xtdtypes_name, \n"
                    + "    length, \n"
                    + "    scale, \n"
                    + "    ordinal, \n"
                    + "    direction, \n"
                    + "    as_locator, \n"
                    + "    codepage\n"
                    + ")values ( \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    null, \n"
                    + "    null, \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    ?, \n"
                    + "    0\n"
                    + ")";

                DbParameter parmOwner = cmdInsert.CreateParameter();
                parmOwner.DbType = DbType.AnsiString;
                parmOwner.Direction = ParameterDirection.Input;
                // The ?? fallbacks give empty strings when the reader returned no rows, since
                // these columns are declared not null.
                parmOwner.Value = owner ?? "";
                cmdInsert.Parameters.Add(parmOwner);

                DbParameter parmRoutineName = cmdInsert.CreateParameter();
                parmRoutineName.DbType = DbType.AnsiString;
                parmRoutineName.Direction = ParameterDirection.Input;
                parmRoutineName.Value = routineName ?? "";
                cmdInsert.Parameters.Add(parmRoutineName);

                DbParameter parmSpecificName = cmdInsert.CreateParameter();
                parmSpecificName.DbType = DbType.AnsiString;
                parmSpecificName.Direction = ParameterDirection.Input;
                parmSpecificName.Value = specificName ?? "";
                cmdInsert.Parameters.Add(parmSpecificName);

                // From here on, values are not set up front; each loop iteration assigns them
                // before its insert, and a value from the previous insert persists until it is
                // overwritten.
                DbParameter parmParamName = cmdInsert.CreateParameter();
                parmParamName.DbType = DbType.AnsiString;
                parmParamName.Direction = ParameterDirection.Input;
                cmdInsert.Parameters.Add(parmParamName);

                DbParameter parmDataType = cmdInsert.CreateParameter();
                parmDataType.DbType = DbType.AnsiString;
                parmDataType.Direction = ParameterDirection.Input;
                cmdInsert.Parameters.Add(parmDataType);

                DbParameter parmLength = cmdInsert.CreateParameter();
                parmLength.DbType = DbType.Int32;
                parmLength.Direction = ParameterDirection.Input;
                cmdInsert.Parameters.Add(parmLength);

                DbParameter parmScale = cmdInsert.CreateParameter();
                parmScale.DbType = DbType.Int32;
                parmScale.Direction = ParameterDirection.Input;
                cmdInsert.Parameters.Add(parmScale);

                DbParameter parmOrdinal = cmdInsert.CreateParameter();
                parmOrdinal.DbType = DbType.Int32;
                parmOrdinal.Direction = ParameterDirection.Input;
                cmdInsert.Parameters.Add(parmOrdinal);

                DbParameter parmDirection = cmdInsert.CreateParameter();
                parmDirection.DbType = DbType.AnsiString;
                parmDirection.Direction = ParameterDirection.Input;
                cmdInsert.Parameters.Add(parmDirection);

                DbParameter parmLocator = cmdInsert.CreateParameter();
                parmLocator.DbType = DbType.AnsiString;
                parmLocator.Direction = ParameterDirection.Input;
                cmdInsert.Parameters.Add(parmLocator);

                // Grab the routine header and parameters
                Regex routineHeader = new Regex(DbRegularExpression.RoutineHeader);
                // Only the first match of the header expression in the rebuilt text is used.
                // Parameter, ParameterName and ParameterType are read with the same index i, which
                // assumes each parameter yields exactly one capture in each group.
                Match header = routineHeader.Match(rSource);
                GroupCollection routineGroups = header.Groups;

                for (int i = 0; i < routineGroups["Parameter"].Captures.Count; i++)
                {
                    parmParamName.Value = routineGroups["ParameterName"].Captures[i].Value;

                    // read in full data types
                    string cpt = routineGroups["ParameterType"].Captures[i].Value;

                    // When the type text matches the large-object expression, only its last four
                    // characters are kept; a capture ending in BYTE stores BYTE, which the locator
                    // test below recognises.
                    Regex slot = new Regex(DbRegularExpression.SimpleLargeObjectType);
                    Match t2 = slot.Match(cpt);
                    if (t2.Captures.Count > 0)
                    {
                        parmDataType.Value = cpt.Substring(cpt.Length - 4);
                    }
                    else
                    {
                        parmDataType.Value = cpt;
                    }

                    string hostType = "";
                    string cpt2 = "";

                    // A type beginning with LIKE refers to another column rather than naming a
                    // type, so the actual type is taken from the server's comma-separated
                    // parameter type list at position i.
                    if (parmDataType.Value.ToString().ToUpperInvariant().StartsWith("LIKE"))
                    {
                        if (filter.IndexOf("ifx_param_types") > -1)
                        {
                            // Takes the literal on the right of the filter's last =, skipping the
                            // = and the two characters after it and dropping the final two. For
                            // filter text ending in = 'int,char' followed by a newline, idx points
                            // at i and idx2 at the closing quote, giving int,char.
                            int idx = filter.LastIndexOf("=") + 3;
                            int idx2 = filter.Length - 2;

                            cpt2 = filter.Substring(idx, idx2 - idx);
                        }
                        else
                        {
                            //Get the param types
                            string tmpTableName2 = "_vsiRoutines"
                                + Process.GetCurrentProcess().Id
                                + "_"
                                + Thread.CurrentThread.GetHashCode();

                            DbCommand cmdTmp = conn.CreateCommand();

                            try
                            {
                                cmdTmp.CommandText = "drop table " + tmpTableName2;
                                cmdTmp.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                // Table not found exceptions are ok, throw back all others
                                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                                {
                                    throw e;
                                }
                            }

                            try
                            {
                                // filter is followed directly by into temp, so here too it must
                                // end with whitespace.
                                cmdTmp.CommandText = "select\n"
                                    + "    ifx_param_types(p.procid) as paramtypes\n"
                                    + "from \n"
                                    + "    informix.sysprocedures p \n"
                                    + "where \n"
                                    + filter
                                    + "into temp " + tmpTableName2;
                                cmdTmp.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                VsaiDB2Trace.FncData(451, 4, e.StackTrace);
                                throw e;
                            }

                            DbDataReader rdt = null;
                            try
                            {
                                cmdTmp.CommandText = "select paramtypes from " + tmpTableName2;

                                rdt = cmdTmp.ExecuteReader();
                                // Each row overwrites cpt2, so if filter matches several routines,
                                // only the last row's type list is used.
                                while (rdt.Read())
                                {
                                    cpt2 = rdt.GetString(0);
                                }

                                rdt.Close();
                            }
                            catch (Exception e)
                            {
                                if (rdt != null && !rdt.IsClosed) rdt.Close();
                                throw e;
                            }
                        }

                        // Entries are trimmed before use; if the list has fewer than i + 1
                        // entries, the indexer throws and the outer catch rethrows.
                        string[] arrTypes = Regex.Split(cpt2, ",");
                        hostType = arrTypes[i].Trim();
                        parmDataType.Value = hostType;
                    }
                    else
                    {
                        // Non-LIKE types are lowercased only for the locator test; parmDataType
                        // keeps the original casing.
                        hostType = parmDataType.Value.ToString().ToLowerInvariant();
                    }

                    // as_locator is Y for the four large-object type names and N for every other
                    // type.
                    if (hostType == "clob" || hostType == "blob" || hostType == "text" || hostType == "byte")
                    {
                        parmLocator.Value = "Y";
                    }
                    else
                    {
                        parmLocator.Value = "N";
                    }

                    Regex regexParameter = new Regex(DbRegularExpression.Parameter);
                    // Each parameter's own text is matched again with the single-parameter
                    // expression to get Precision, Scale and ParamDirection for that parameter
                    // alone.
                    Match paramMatch = regexParameter.Match(routineGroups["Parameter"].Captures[i].Value);
                    GroupCollection paramGroups = paramMatch.Groups;

                    // there are cases in IFX 11 with UDTs that don't have length
                    if (paramGroups["Precision"].Captures.Count > 0)
                    {
                        // int.Parse throws on text that is not a plain integer or that exceeds
                        // Int32; the exception reaches the outer catch and ends the whole loop,
                        // leaving rows already inserted in the table.
                        parmLength.Value = int.Parse(paramGroups["Precision"].Value);
                    }
                    else
                    {
                        parmLength.Value = 0;
                    }

                    // handle scale
                    if (paramGroups["Scale"].Captures.Count > 0)
                    {
                        parmScale.Value = int.Parse(paramGroups["Scale"].Value);
                    }
                    else
                    {
                        // Without a Scale group, the scale is looked up in the full type text cpt,
                        // before any truncation, using the date-time/interval expression, and
                        // defaults to 0.
                        Regex regexRt = new Regex(DbRegularExpression.DateTimeIntervalType);
                        Match rtMatch2 = regexRt.Match(cpt);

                        if (rtMatch2.Groups["Scale"].Value.Length > 0)
                        {
                            parmScale.Value = int.Parse(rtMatch2.Groups["Scale"].Value);
                        }
                        else
                        {
                            parmScale.Value = 0;
                        }
                    }

                    // Ordinals are 1-based positions in the header.
                    parmOrdinal.Value = i + 1;
                    if (paramGroups["ParamDirection"].Captures.Count > 0)
                    {
                        parmDirection.Value = paramGroups["ParamDirection"].Value.Trim();
                    }
                    else
                    {
                        // A parameter with no explicit direction is stored as IN.
                        parmDirection.Value = "IN";
                    }

                    cmdInsert.ExecuteNonQuery();
                }

                // Return columns are numbered separately, so their ordinals also start at 1;
                // direction R tells them apart from parameters. LIKE types are not resolved here,
                // and the type text is stored as written apart from large-object truncation.
                for (int i = 0; i < routineGroups["ReturnColumn"].Captures.Count; i++)
                {
                    string columnType = routineGroups["ColumnType"].Captures[i].Value;
                    parmDataType.Value = columnType;

                    Regex slot = new Regex(DbRegularExpression.SimpleLargeObjectType);
                    Match t2 = slot.Match(columnType);
                    if (t2.Captures.Count > 0)
                    {
                        parmDataType.Value = columnType.Substring(columnType.Length - 4);
                    }

                    string hostType = parmDataType.Value.ToString().ToLowerInvariant();

                    if (hostType == "clob" || hostType == "blob" || hostType == "text" || hostType == "byte")
                    {
                        parmLocator.Value = "Y";
                    }
                    else
                    {
                        parmLocator.Value = "N";
                    }

                    // A column takes the AS alias captured within its own text; otherwise it is
                    // recorded as "<expression>".
                    parmParamName.Value = "<expression>";
                    // A ColumnName capture belongs to this column when its start index lies inside
                    // the column's span. For a column at index 100 with length 20, a name starting
                    // at 112 qualifies and one at 120 does not. If several fall inside, the last
                    // one wins.
                    Capture returnColumn = routineGroups["ReturnColumn"].Captures[i];
                    foreach (Capture nameCapture in routineGroups["ColumnName"].Captures)
                    {
                        if (nameCapture.Index >= returnColumn.Index && nameCapture.Index < returnColumn.Index + returnColumn.Length)
                            parmParamName.Value = nameCapture.Value;
                    }
                    parmDirection.Value = "R";

                    // we separated out precision and scale from this set simply because the optional scale
                    // was being added from the entire string of parameters.
                    Regex regexScale = new Regex(DbRegularExpression.ReturnColumn);
                    Match precScale = regexScale.Match(routineGroups["ReturnColumn"].Captures[i].Value);
                    GroupCollection precGroups = precScale.Groups;

                    if (precGroups["Precision"].Captures.Count > 0)
                    {
                        parmLength.Value = int.Parse(precGroups["Precision"].Value);
                    }
                    else
                    {
                        // Unlike parameters, a return column without an explicit precision also
                        // tries the date-time/interval expression for its length before defaulting
                        // to 0.
                        Regex regexRt = new Regex(DbRegularExpression.DateTimeIntervalType);
                        Match rtmatch = regexRt.Match(columnType);

                        if (rtmatch.Groups["Precision"].Value.Length > 0)
                        {
                            parmLength.Value = int.Parse(rtmatch.Groups["Precision"].Value);
                        }
                        else
                        {
                            parmLength.Value = 0;
                        }
                    }

                    // handle scale
                    if (precGroups["Scale"].Captures.Count > 0)
                    {
                        parmScale.Value = int.Parse(precGroups["Scale"].Value);
                    }
                    else
                    {
                        Regex regexRt = new Regex(DbRegularExpression.DateTimeIntervalType);
                        Match rtmatch = regexRt.Match(columnType);

                        if (rtmatch.Groups["Scale"].Value.Length > 0)
                        {
                            parmScale.Value = int.Parse(rtmatch.Groups["Scale"].Value);
                        }
                        else
                        {
                            parmScale.Value = 0;
                        }
                    }

                    parmOrdinal.Value = i + 1;

                    cmdInsert.ExecuteNonQuery();
                }

            }
            catch (Exception e)
            {
                // Every failure in parsing or inserting is traced and rethrown; rows inserted
                // before the failure remain in the temp table.
                VsaiDB2Trace.FncData(451, 3, e.StackTrace);

                throw e;
            }
        }
    }
}
