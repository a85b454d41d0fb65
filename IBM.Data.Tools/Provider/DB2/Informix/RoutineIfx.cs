/*
 * Builds temporary Informix tables that cache routine metadata read from the informix system
 * catalog tables. RefreshRoutines fills one table with a row per routine, then makes two reader
 * passes over it: one counts return types and one rewrites the signature column.
 * RefreshRoutineDetails joins a routine's body text, reads its parameter rows from sysproccolumns
 * and inserts one row per parameter or return value into a second table, naming return types
 * through MapDataType. Both methods hand back the table name through an out parameter. The name is
 * built from the process id and the current thread's hash code, so a repeat call from the same
 * thread drops and rebuilds the same table, and drop errors carrying 42S02 or 42000 are tolerated.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using IBM.Data.Tools.DataType.Common;
namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public partial class RoutineIfx
    {
        /// <summary>
        /// Called form controls to refresh routines
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="isProc">Value of the isproc column to select</param>
        internal static void RefreshRoutines(DbConnection conn, char isProc, out string tempTableName,
           string myFilter, bool excludeSystemSchemas)
        {
            // The caller receives this name through tempTableName and must query the table on the
            // same connection, because an Informix temp table belongs to the session that created
            // it. A second call from the same thread builds the identical name.
            tempTableName = "_vsiRoutines" + Process.GetCurrentProcess().Id.ToString() + "_" +
            Thread.CurrentThread.GetHashCode().ToString();
            // This single command object is reused for the drop, the select into temp and both
            // readers below, so each reader must be closed before the command runs again.
            DbCommand cmd = conn.CreateCommand();
            try
            {
                // The drop lets the select into temp below create the table afresh. On the first
                // call the table is absent, and the resulting error, whose message holds 42S02 or
                // 42000, is ignored; any other error propagates.
                cmd.CommandText = "drop table " + tempTableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception dropTempTableException)
            {
                // If for some reason we can't drop the table, continue with next steps
                if (!(dropTempTableException.Message.Contains("42S02") ||
                    dropTempTableException.Message.Contains("42000")))
                {
                    throw dropTempTableException;
                }
            }

            // Refresh the list of stored procedures or functions
            try
            {
                // Informix "outer" tables in the FROM list make the language, both body rows and
                // the authorization rows optional, so a routine missing any of them still appears
                // with nulls. numRetCols starts at 0 and signature starts as the bare name; the
                // passes below rewrite both. The sysprocauth join yields one row per matching
                // grant.
                string stringBuilder = "select\n" +
                    "    p.procid,\n" +
                    "    trim(trailing ' ' from p.owner)  as owner,\n" +
                    "    p.procname,\n" +
                    "    p.procname as signature,\n" +
                    "    nvl(p.specificname, p.procname)  as specificname,\n" +
                    "    p.externalname, \n" +
                    "    p.mode, \n" +
                    "    p.numargs,\n" +
                    "    0 as numRetCols, \n" +
                    "    trim(trailing ' ' from rl.langname)            as langname,\n" +
                    "    p.paramstyle             as paramstyle,\n" +
                    "    p.isproc,\n" +
                    "    ifx_param_types(p.procid) as \"param_types\",\n" +
                    "    ifx_param_ids(p.procid)   as \"param_ids\",\n" +
                    "    ifx_ret_types(p.procid)   as \"ret_types\",\n" +
                    "    ifx_ret_ids(p.procid)     as \"ret_ids\" ,\n" +
                    "    trim(trailing ' ' from b1.data) as documentation ,\n" +
                    "    trim(trailing ' ' from b2.data) as creation_time ,\n" +
                    "    trim(trailing ' ' from pa.grantor) as grantor,\n" +
                    "    trim(trailing ' ' from pa.grantee) as grantee,\n" +
                    "    pa.procauth\n" +
                    "from \n" +
                    "    informix.sysprocedures p, \n" +
                    "    outer informix.sysroutinelangs rl, \n" +
                    "    outer informix.sysprocbody b1, \n" +
                    "    outer informix.sysprocbody b2, \n" +
                    "    outer informix.sysprocauth pa \n" +
                    "where \n" +
                    "    rl.langid = p.langid \n" +
                    "    and p.isproc = ? \n" +
                    "    and b1.procid = p.procid\n" +
                    "    and b2.procid = p.procid\n" +
                    "    and (b1.datakey is null or b1.datakey = 'D') \n" +
                    "    and (b2.datakey is null or b2.datakey = 'E') \n" +
                    "    and pa.procid = p.procid\n";

                // myFilter is appended verbatim after the last join condition with no separator,
                // so it must be empty or begin with a connective such as "and".
                if (excludeSystemSchemas == false)
                {
                    stringBuilder += myFilter;
                }
                else
                {
                    // The added condition keeps only routines whose mode value changes under
                    // lower(), that is, contains at least one character that lower() converts.
                    stringBuilder = stringBuilder + "    and p.mode != lower(p.mode) " + myFilter + " \n";
                }
                // Informix's select ... into temp creates the table from the result columns, so
                // the temp table's column names and types come from the aliases above.
                stringBuilder = stringBuilder + "into temp " + tempTableName;

                cmd.CommandText = stringBuilder;
                // Only the single isproc placeholder is bound. isProc is sent as a one-character
                // ansi string and compared with p.isproc.
                DbParameter isProcParam = cmd.CreateParameter();
                isProcParam.DbType = DbType.AnsiString;
                isProcParam.Value = isProc.ToString();
                cmd.Parameters.Add(isProcParam);
                cmd.ExecuteNonQuery();
                // The list is cleared because the same command runs the parameterless selects that
                // follow.
                cmd.Parameters.Clear();
            }
            catch (Exception e)
            {
                throw e;
            }

            // update rows for routines where there is actually output parameters. 
            // Add the number of return columns to the database
            try
            {
                // Make a new 'update' command
                DbCommand updatecmd = conn.CreateCommand();
                // The placeholders are bound by position: the first receives the return-column
                // count and the second the procid, matching the order in which idParam1 and
                // idParam2 are added.
                updatecmd.CommandText = "update " + tempTableName + " set numRetCols = ? where procid = ?";

                // Bind the 2 parameters 
                DbParameter idParam1 = updatecmd.CreateParameter();
                updatecmd.Parameters.Add(idParam1);
                DbParameter idParam2 = updatecmd.CreateParameter();
                updatecmd.Parameters.Add(idParam2);

                // Every cached row is read back so that the number of return columns can be
                // derived from its ret_types text.
                cmd.CommandText =
                    "select procid, ret_types " +
                    "from " + tempTableName;

                DbDataReader ret = cmd.ExecuteReader();
                int i = 0;

                while (ret.Read())
                {
                    string ret_types = "";
                    i++;
                    // idParam2 is set on every row, but the update runs only when ret_types is
                    // non-empty. Routines with null or empty ret_types therefore keep numRetCols =
                    // 0.
                    idParam2.Value = ret.GetInt32(0);

                    // A null column arrives as DBNull, detected here by its runtime type name, and
                    // leaves ret_types as the empty string.
                    if (ret[1].GetType().ToString().Equals("System.DBNull") == false)
                    {
                        ret_types = ret.GetString(1);
                    }

                    // If there is actually ret_types (out parameters)
                    if (ret_types.Length != 0)
                    {
                        // Split on the comma characters
                        string[] items = Regex.Split(ret_types, ",");
                        // The count is the number of comma-separated pieces. For example,
                        // "integer,char(10)" splits into 2 pieces and stores numRetCols = 2.
                        idParam1.Value = items.Length;
                        updatecmd.ExecuteNonQuery();
                    }
                }
                // The reader is closed before cmd is reused for the signature pass below.
                ret.Close();

            }
            catch (Exception e)
            {
                // If 'is empty' exception continue with next section
                if (!(e.Message.Contains("42S02") || e.Message.Contains("42000")))
                {
                    // Any error other than these two codes is rethrown. With either code, the
                    // signature pass below still runs.
                    throw e;
                }
            }

            try
            {
                DbCommand tempcmd = conn.CreateCommand();
                // The first placeholder takes the new signature and the second the procid, in the
                // order param1 and param2 are added.
                tempcmd.CommandText = "update " + tempTableName + " set signature = ? where procid = ?";

                cmd.CommandText =
                "select procid, procname, param_types " +
                "from " + tempTableName;

                DbDataReader ret = cmd.ExecuteReader();

                // Bind the two parameters
                DbParameter param1 = tempcmd.CreateParameter();
                tempcmd.Parameters.Add(param1);
                DbParameter param2 = tempcmd.CreateParameter();
                tempcmd.Parameters.Add(param2);

                // For each returned column from cmd command
                while (ret.Read())
                {
                    string signature = "";
                    // Here columns are looked up by name rather than by position.
                    param2.Value = ret.GetInt32(ret.GetOrdinal("procid"));

                    string procname = ret.GetString(ret.GetOrdinal("procname"));

                    if (ret["param_types"].GetType().ToString().Equals("System.DBNull") == false)
                    {
                        signature = ret.GetString(ret.GetOrdinal("param_types"));
                    }

                    // If signature is not of length 0
                    if (signature.Length != 0)
                    {
                        // For example, procname "getorder" with param_types "integer,char(8)"
                        // becomes "getorder(integer,char(8))". Routines without parameter types
                        // keep the bare name set by the initial select.
                        param1.Value = procname + "(" + signature + ")";
                        tempcmd.ExecuteNonQuery();
                    }
                }
                // Close the datareader
                ret.Close();
            }
            catch (Exception e)
            {
                // If 'is empty' exception continue with next section
                if (!(e.Message.Contains("42S02") || e.Message.Contains("42000")))
                {
                    // This has the same tolerance as the previous pass: other errors propagate and
                    // end the refresh, after the table has already been filled.
                    throw e;
                }
            }
        }

        /// <summary>
        ///  Cache the stored procedure details.
        /// </summary>
        internal static void RefreshRoutineDetails(DbConnection conn,
            string filter, out string tempTableName)
        {
            // The prefix differs from the routine list table's, so the details table gets a
            // separate name on the same thread.
            tempTableName = "_vsiRoutineDetails" + Process.GetCurrentProcess().Id.ToString() + "_" +
                Thread.CurrentThread.GetHashCode().ToString();

            DbCommand cmd = conn.CreateCommand();

            // Drop the routine details table if it already exists
            try
            {
                // Unlike RefreshRoutines, this method opens a closed connection itself before its
                // first statement.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // Drop errors carrying 42S02 or 42000 are swallowed, so the create below starts
                // from a new, empty table.
                cmd.CommandText = "drop table " + tempTableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                if (!(e.Message.Contains("42S02") || e.Message.Contains("42000")))
                {
                    throw e;
                }
            }

            // create the temp table to store information on 
            try
            {
                // Rows are inserted individually below, so the columns are declared explicitly.
                // Each not null column must receive a value on every insert, which the bound
                // parameters and the constant codepage 0 supply.
                cmd.CommandText =
                    "create temp table " + tempTableName + "(\n" +
                    "    owner varchar(128) not null, \n" +
                    "    procname varchar(128) not null, \n" +
                    "    specificname varchar(128) not null, \n" +
                    "    parmname varchar(128) not null, \n" +
                    "    typename varchar(128) not null, \n" +
                    "    xtdtypes_owner varchar(128), \n" +
                    "    xtdtypes_name varchar(128), \n" +
                    "    length int8 not null, \n" +
                    "    scale integer not null, \n" +
                    "    ordinal integer not null, \n" +
                    "    direction varchar(5) not null, \n" +
                    "    as_locator char(1) not null, \n" +
                    "    codepage smallint not null \n" +
                    ")";
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }

            // grab the text of the routine and store it in a string (text)
            try
            {
                // filter sits directly after where and is followed by "and", so it must be a
                // complete condition with no leading connective. Only body rows keyed 'T' are
                // read, ordered by procid and then seqno so the chunks join in sequence. Routines
                // whose mode is unchanged by lower() are excluded.
                cmd.CommandText =
                    "select\n" +
                    "    b.procid,\n" +
                    "    trim(trailing ' ' from p.owner)  as owner,\n" +
                    "    p.procname,\n" +
                    "    nvl(p.specificname, p.procname)  as specificname,\n" +
                    "    b.seqno, \n" +
                    "    data as proctext \n" +
                    "from \n" +
                    "    informix.sysprocedures p \n" +
                    "    , informix.sysprocbody b \n" +
                    "where \n" +
                    filter +
                    "    and b.procid = p.procid\n" +
                    "    and (b.datakey = 'T') \n" +
                    "    and p.mode != lower(p.mode) \n" +
                    "order by \n" +
                    "    b.procid, b.seqno";

                DbDataReader spTextRead = cmd.ExecuteReader();

                // This is only the initial capacity; the builder grows for longer bodies.
                StringBuilder stringBuilder = new StringBuilder(32768);

                string owner = null;
                string procname = null;
                string specificname = null;

                while (spTextRead.Read())
                {
                    // Owner, procname and specificname come from the first row only, while every
                    // row's text is appended. If the filter matches several routines, their bodies
                    // are concatenated in procid order and the identity describes the first.
                    if (owner == null)
                    {
                        owner = spTextRead.GetString(1);
                        procname = spTextRead.GetString(2);
                        specificname = spTextRead.GetString(3);
                    }
                    stringBuilder.Append(spTextRead.GetString(5));
                }
                spTextRead.Close();

                // The joined body text is searched further down to recover the precision and scale
                // of decimal-like parameters.
                String text = stringBuilder.ToString();

                DbCommand routineDetailsCommand = conn.CreateCommand();
                // The insert has ten placeholders bound by position, so the parameters must be
                // added below in exactly this order. The xtdtypes columns are always null and
                // codepage is always 0.
                routineDetailsCommand.CommandText =
                    "insert into " + tempTableName + " ( \n" +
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
                    ")" +
                    "values ( \n" +
                    "    ?, \n" + //owner
                    "    ?, \n" + //procname
                    "    ?, \n" + //specificname
                    "    ?, \n" + //paramname
                    "    ?, \n" + //typename
                    "    null, \n" +
                    "    null, \n" +
                    "    ?, \n" + //length
                    "    ?, \n" + //scale
                    "    ?, \n" + //ordinal
                    "    ?, \n" + //direction
                    "    ?, \n" + //as_locator
                    "    0\n" +
                    ")";

                // Owner, procname and specificname are set once and shared by every inserted row.
                // Each falls back to an empty string when no body row was read.
                DbParameter ownerType = routineDetailsCommand.CreateParameter();
                ownerType.DbType = DbType.AnsiString;
                ownerType.Direction = ParameterDirection.Input;
                ownerType.Value = owner ?? "";
                routineDetailsCommand.Parameters.Add(ownerType);

                DbParameter procnameType = routineDetailsCommand.CreateParameter();
                procnameType.DbType = DbType.AnsiString;
                procnameType.Direction = ParameterDirection.Input;
                procnameType.Value = procname ?? "";
                routineDetailsCommand.Parameters.Add(procnameType);

                DbParameter specificnameType = routineDetailsCommand.CreateParameter();
                specificnameType.DbType = DbType.AnsiString;
                specificnameType.Direction = ParameterDirection.Input;
                specificnameType.Value = specificname ?? "";
                routineDetailsCommand.Parameters.Add(specificnameType);

                // Parmname, typename, length, scale, ordinal, direction and as_locator are left
                // without values here. The loop below assigns them for each parameter row.
                DbParameter parmnameType = routineDetailsCommand.CreateParameter();
                parmnameType.DbType = DbType.AnsiString;
                parmnameType.Direction = ParameterDirection.Input;
                routineDetailsCommand.Parameters.Add(parmnameType);

                DbParameter typenameType = routineDetailsCommand.CreateParameter();
                typenameType.DbType = DbType.AnsiString;
                typenameType.Direction = ParameterDirection.Input;
                routineDetailsCommand.Parameters.Add(typenameType);

                DbParameter lengthType = routineDetailsCommand.CreateParameter();
                lengthType.DbType = DbType.Int32;
                lengthType.Direction = ParameterDirection.Input;
                routineDetailsCommand.Parameters.Add(lengthType);

                DbParameter scaleType = routineDetailsCommand.CreateParameter();
                scaleType.DbType = DbType.Int32;
                scaleType.Direction = ParameterDirection.Input;
                routineDetailsCommand.Parameters.Add(scaleType);

                DbParameter ordinalType = routineDetailsCommand.CreateParameter();
                ordinalType.DbType = DbType.Int32;
                ordinalType.Direction = ParameterDirection.Input;
                routineDetailsCommand.Parameters.Add(ordinalType);

                DbParameter directionType = routineDetailsCommand.CreateParameter();
                directionType.DbType = DbType.AnsiString;
                directionType.Direction = ParameterDirection.Input;
                routineDetailsCommand.Parameters.Add(directionType);

                DbParameter isClobType = routineDetailsCommand.CreateParameter();
                isClobType.DbType = DbType.AnsiString;
                isClobType.Direction = ParameterDirection.Input;
                routineDetailsCommand.Parameters.Add(isClobType);

                // Get the parameter types of the routine
                string paramtypes = "";

                // This name is built exactly as RefreshRoutines builds its list table name. On the
                // same thread, the drop below therefore removes that table, and the select
                // replaces it with a single paramtypes column.
                string tempTableName2 = "_vsiRoutines" + Process.GetCurrentProcess().Id.ToString() + "_" +
                    Thread.CurrentThread.GetHashCode().ToString();

                DbCommand cmd3 = conn.CreateCommand();

                try
                {
                    // The same tolerance for a missing table applies: only errors with 42S02 or
                    // 42000 are ignored.
                    cmd3.CommandText = "drop table " + tempTableName2;
                    cmd3.ExecuteNonQuery();
                }
                catch (Exception dropTargetTableException)
                {
                    if (!(dropTargetTableException.Message.Contains("42S02") ||
                        dropTargetTableException.Message.Contains("42000")))
                    {
                        throw dropTargetTableException;
                    }
                }

                // Execute query to get 'paramstypes' from routines
                try
                {
                    // filter is followed directly by "into temp" with no separator, so it must end
                    // in whitespace. The query produces one ifx_param_types value per routine
                    // matched by filter.
                    cmd3.CommandText =
                            "select\n" +
                            "    ifx_param_types(p.procid) as paramtypes\n" +
                            "from \n" +
                            "    informix.sysprocedures p \n" +
                            "where \n" +
                            filter +
                            "into temp " + tempTableName2;

                    cmd3.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw e;
                }

                // Set the paramtypes to query results
                try
                {
                    cmd3.CommandText = "select paramtypes from " + tempTableName2;
                    DbDataReader retprocs = cmd3.ExecuteReader();

                    // When several rows exist, the last non-null value wins. If every value is
                    // null or no row matches, paramtypes stays the empty string.
                    while (retprocs.Read())
                    {
                        if (!retprocs.IsDBNull(0))
                        {
                            paramtypes = retprocs.GetString(0);
                        }
                    }
                    retprocs.Close();
                }
                catch (Exception e)
                {
                    throw e;
                }

                // Split the parameter types
                string[] itemTypes = Regex.Split(paramtypes, ",");
                // The name equals tempTableName2, so the drop below removes the table just read;
                // paramtypes already holds its value.
                String tempTableName3 = "_vsiRoutines" + Process.GetCurrentProcess().Id.ToString() + "_" +
                    Thread.CurrentThread.GetHashCode().ToString();

                DbCommand cmd4 = conn.CreateCommand();

                try
                {
                    cmd4.CommandText = "drop table " + tempTableName3;
                    cmd4.ExecuteNonQuery();
                }
                catch (Exception dropTempTableException3)
                {
                    if (!(dropTempTableException3.Message.Contains("42S02") ||
                        dropTempTableException3.Message.Contains("42000")))
                    {
                        throw dropTempTableException3;
                    }
                }

                // Execute query to get paramname, proctype, paramlen, and paramattr from the routines
                try
                {
                    // The subquery identifies the routine by trimmed owner and name, and the
                    // closing parenthesis is appended below in either branch. The parameters are
                    // positional: owner, then procname, then optionally paramtypes.
                    cmd4.CommandText =
                        "select paramname as name, paramtype as type, paramlen as length, paramattr as direction from informix.sysproccolumns \n" +
                        "where  procid = (select procid from informix.sysprocedures p where trim(owner) = ?" +
                        " and trim(procname) = ?";

                    DbParameter ownerFilter = cmd4.CreateParameter();
                    ownerFilter.DbType = DbType.AnsiString;
                    ownerFilter.Value = owner ?? "";
                    cmd4.Parameters.Add(ownerFilter);
                    DbParameter procnameFilter = cmd4.CreateParameter();
                    procnameFilter.DbType = DbType.AnsiString;
                    procnameFilter.Value = procname ?? "";
                    cmd4.Parameters.Add(procnameFilter);

                    // If the string paramtypes is not null and paramtypes trimmed is of length greater than 0
                    if (paramtypes != null && paramtypes.Trim().Length > 0)
                    {
                        // Comparing the parameter-type list restricts the match to routines whose
                        // trimmed list equals paramtypes, which separates routines that share
                        // owner and name.
                        cmd4.CommandText = cmd4.CommandText + " and TRIM(trailing ' ' from ifx_param_types(p.procid)) = ?)";
                        DbParameter paramtypesFilter = cmd4.CreateParameter();
                        paramtypesFilter.DbType = DbType.AnsiString;
                        paramtypesFilter.Value = paramtypes;
                        cmd4.Parameters.Add(paramtypesFilter);
                    }
                    else
                    {
                        // Without a parameter-type list, only owner and name identify the routine.
                        cmd4.CommandText = cmd4.CommandText + ")";
                    }

                    DbDataReader retresults = cmd4.ExecuteReader();

                    // The two counters are independent: paramName numbers non-return parameters
                    // and paramType numbers return values, each from 1. Rows with direction codes
                    // 1, 4 and 3 therefore get ordinals 1, 2 and 1.
                    int paramName = 0, paramType = 0;

                    // For every parameter from the stored procedure definition
                    while (retresults.Read())
                    {
                        // Values are converted with ToString, so a null column becomes an empty
                        // string.
                        parmnameType.Value = retresults["name"].ToString();
                        // length first receives the paramlen text. For decimal-like types, the
                        // code below may replace it with a parsed precision.
                        lengthType.Value = retresults["length"].ToString();
                        int paramAttr = 0, paramLen = 0;
                        // See what direction this is
                        if (retresults["direction"].ToString() != null)
                        {
                            // Codes 1, 2 and 4 map to IN, INOUT and OUT, and codes 3 and 5 map to
                            // the return marker "R". Any other code is treated as IN and counted
                            // with the parameters.
                            switch (retresults["direction"].ToString())
                            {
                                case "1":
                                    directionType.Value = "IN";
                                    paramName = paramName + 1;
                                    ordinalType.Value = paramName;
                                    break;
                                case "2":
                                    directionType.Value = "INOUT";
                                    paramName = paramName + 1;
                                    ordinalType.Value = paramName;
                                    break;
                                case "4":
                                    directionType.Value = "OUT";
                                    paramName = paramName + 1;
                                    ordinalType.Value = paramName;
                                    break;
                                case "3":
                                case "5":
                                    directionType.Value = "R";
                                    paramType = paramType + 1;
                                    ordinalType.Value = paramType;
                                    break;
                                default:
                                    directionType.Value = "IN";
                                    paramName = paramName + 1;
                                    ordinalType.Value = paramName;
                                    break;
                            }
                        }
                        // The raw type code is used only when naming a return value.
                        string tD = retresults["type"].ToString();

                        if ((String)directionType.Value != "R")
                        {
                            // itemTypes holds paramtypes split on commas; for example,
                            // "integer,out char(10)" gives "integer" and "out char(10)". The n-th
                            // non-return parameter takes entry n-1, so the list must have at least
                            // as many entries as there are non-return rows, or the index throws.
                            typenameType.Value = itemTypes[paramName - 1];
                        }
                        else
                        {
                            // Return values are named from their numeric code through MapDataType;
                            // for example, "2" gives INTEGER.
                            typenameType.Value = MapDataType(tD);
                        }
                        // Strip the inout/out prefix from the type name
                        if (typenameType.Value.ToString().ToLowerInvariant().IndexOf("inout") == 0)
                        {
                            // For example, "inout integer" becomes "integer" and "out char(10)"
                            // becomes "char(10)"; both the lowercase and uppercase spellings are
                            // removed and the result trimmed.
                            typenameType.Value = typenameType.Value.ToString().Replace("inout", "").Trim();
                            typenameType.Value = typenameType.Value.ToString().Replace("INOUT", "").Trim();
                        }
                        else if (typenameType.Value.ToString().ToLowerInvariant().IndexOf("out") == 0)
                        {
                            typenameType.Value = typenameType.Value.ToString().Replace("out", "").Trim();
                            typenameType.Value = typenameType.Value.ToString().Replace("OUT", "").Trim();
                        }

                        // If the parameter is of type clob or blob(byte) 
                        if (typenameType.Value.ToString().ToUpperInvariant() == "CLOB" ||
                            typenameType.Value.ToString().ToUpperInvariant() == "BLOB" ||
                            typenameType.Value.ToString().ToUpperInvariant() == VSDataType.SQL_TYPE_TEXT ||
                            typenameType.Value.ToString().ToUpperInvariant() == "BYTE")
                        {
                            // Large-object types are flagged Y by comparing the whole uppercased
                            // type name, so a name carrying any suffix does not match.
                            isClobType.Value = "Y";
                        }
                        else
                        { isClobType.Value = "N"; }

                        // Type the length into the ADO DbParameter type and into the integer paramLen
                        if (typenameType.Value.ToString().ToUpperInvariant() == "DECIMAL" ||
                            typenameType.Value.ToString().ToUpperInvariant() == "NUMERIC" ||
                            typenameType.Value.ToString().ToUpperInvariant() == "MONEY")
                        {
                            // Precision and scale are read from the body text. The code finds the
                            // first case-insensitive occurrence of the parameter name, takes the
                            // first parenthesised group after it and splits that group on commas.
                            // For "p_amt decimal(10,2)" the group is "10,2", giving length 10 and
                            // scale 2.
                            int nameAt = text.IndexOf((string)parmnameType.Value,
                                StringComparison.InvariantCultureIgnoreCase);
                            string quickstring = nameAt < 0 ? "" : text.Substring(nameAt + ((string)parmnameType.Value).Length);
                            int temp = quickstring.IndexOf('(') + 1;
                            // If no '(' follows the name, temp is 0 and close is -1, which yields
                            // an empty group and scale 0.
                            int close = temp > 0 ? quickstring.IndexOf(')', temp) : -1;
                            quickstring = close < 0 ? "" : quickstring.Substring(temp, close - temp);
                            string[] quickstringsplit = quickstring.Split(',');

                            // A group holding a single number, such as "(10)", yields one piece
                            // and takes the else branch, leaving length as paramlen and scale 0.
                            if (quickstringsplit != null && quickstringsplit.Length > 1)
                            {
                                // int.Parse accepts surrounding spaces but throws on other
                                // non-numeric text. The catch below rethrows that error, and rows
                                // inserted up to that point stay in the table.
                                paramLen = int.Parse(quickstringsplit[0].ToString());
                                paramAttr = int.Parse(quickstringsplit[1].ToString());
                                lengthType.Value = paramLen;
                                scaleType.Value = paramAttr;
                            }
                            else
                            {
                                scaleType.Value = 0;
                            }
                        }
                        else
                        {
                            scaleType.Value = 0;
                        }

                        // Execute the query to store the routine details into the temp table
                        routineDetailsCommand.ExecuteNonQuery();

                    }
                    retresults.Close();
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            catch (Exception e)
            {
                // Any failure from the body read, the work tables or the parameter inserts reaches
                // this catch and is rethrown to the caller.
                throw e;
            }
        }

        /// <summary>
        /// Maps an Informix type code to its type name.
        /// </summary>
        internal static string MapDataType(string dtype)
        {
            // Codes arrive as the text of sysproccolumns.paramtype. Only the exact strings listed
            // match; any other value returns VARCHAR. Code 12 returns VSDataType.SQL_TYPE_TEXT,
            // the same constant the large-object check in RefreshRoutineDetails compares against.
            switch (dtype)
            {
                case "0": return "CHAR";
                case "1": return "SMALLINT";
                case "2": return "INTEGER";
                case "3": return "FLOAT";
                case "4": return "SMALLFLOAT";
                case "5": return "DECIMAL";
                case "6": return "SERIAL";
                case "7": return "DATE";
                case "8": return "MONEY";
                case "9": return "NULL";
                case "10": return "DATETIME";
                case "11": return "BYTE";
                case "12": return VSDataType.SQL_TYPE_TEXT;
                case "13": return "VARCHAR";
                case "14": return "INTERVAL";
                case "15": return "NCHAR";
                case "16": return "NVARCHAR";
                case "17": return "INT8";
                case "18": return "SERIAL8";
                case "19": return "SET";
                case "20": return "MULTISET";
                case "21": return "LIST";
                case "22": return "Unnamed ROW";
                case "40": return "LVARCHAR";
                case "41": return "BLOB";
                default: return "VARCHAR";
            }
        }
    }
}
