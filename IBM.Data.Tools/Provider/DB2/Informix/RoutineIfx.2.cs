/*
 * Builds temporary tables on an Informix connection that describe stored routines. GetRoutines
 * copies one row per procedure or function from the system catalog into a temp table. It then
 * makes two more passes over that table: one fills in how many return columns each routine has,
 * and one builds a name-plus-parameter-types signature. GetRoutineDetails joins a routine's source
 * text chunks in order and runs the GlobalRegularExpressions patterns over the whole text. It
 * inserts one row per parameter and one row per return column. Both methods hand back the temp
 * table's name through an out parameter, so the rows are only reachable through the same
 * connection that created them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Stateless holder for static helpers. Every piece of working data lives in database temp
    /// tables named per process and thread, not in fields.
    /// </summary>
    public partial class RoutineIfx
    {
        #region Internal Helper Method
        /// <summary>
        /// Fills a temp table with routines whose isproc flag equals procOrFunction, then corrects
        /// numRetCols and signature row by row. The steps must run in order: drop any leftover
        /// table, create it with select-into-temp, then run the two update passes. The update
        /// passes read columns that only exist once the select has run.
        /// </summary>
        internal static void GetRoutines(DbConnection connection, char procOrFunction, out string tableName)
        {
            // The process id plus the current thread's hash code keep callers in different
            // processes or threads from sharing one temp table. GetRoutineDetails rebuilds this
            // exact name for its LIKE lookup on the same thread.
            tableName = "_vsiRoutines" + Process.GetCurrentProcess().Id.ToString() + "_" +  Thread.CurrentThread.GetHashCode().ToString();

            DbCommand cmd = connection.CreateCommand();

            // Each while(true) block runs exactly once, because it always reaches break or throws.
            // It only serves as a scope for its try/catch.
            while(true)
            {
                try
                {
                    cmd.CommandText = "drop table " + tableName;
                    cmd.ExecuteNonQuery();
                }
                catch(System.Exception e)
                {
                    // Dropping only clears a table left from an earlier call. Failures whose
                    // message contains either of these SQLSTATE codes are ignored, so the first
                    // call on a thread proceeds. Any other error is rethrown.
                    if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                        throw(e);
                }
                break;
            }

            while(true)
            {
                try
                {
                    // The outer tables keep a routine even when it has no language, comment,
                    // creation text or privilege row. There is one result row per matching
                    // privilege row, so a routine can appear more than once. numRetCols starts at
                    // 0 and signature starts as the bare name; the next two passes overwrite both.
                    // procOrFunction is pasted into a quoted literal, so it must be a single
                    // character that needs no escaping. The mode filter keeps only rows whose mode
                    // differs from its lowercase form.
                    cmd.CommandText =
                        "select" + "\n" +
                        "    p.procid," + "\n" +
                        "    trim(trailing ' ' from p.owner)  as owner," + "\n" +
                        "    p.procname," + "\n" +
                        "    p.procname as signature," + "\n" +
                        "    nvl(p.specificname, p.procname)  as specificname," + "\n" +
                        "    p.externalname, " + "\n" +
                        "    p.mode, " + "\n" +
                        "    p.numargs," + "\n" +
                        "    0 as numRetCols, " + "\n" +
                        "    trim(trailing ' ' from rl.langname)            as langname," + "\n" +
                        "    p.paramstyle             as paramstyle," + "\n" +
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
                        "    and p.isproc = '"+procOrFunction+"' " + "\n" +
                        "    and b1.procid = p.procid" + "\n" +
                        "    and b2.procid = p.procid" + "\n" +
                        "    and (b1.datakey is null or b1.datakey = 'D') " + "\n" +
                        "    and (b2.datakey is null or b2.datakey = 'E') " + "\n" +
                        "    and pa.procid = p.procid" + "\n" +
                        "    and p.mode != lower(p.mode) " + "\n" +
                        "into temp " + tableName;
                   
                    cmd.ExecuteNonQuery();
                }
                catch(Exception e)
                {
                    throw(e);
                }
                break;
            }

            while(true)
            {
                
                try
                {
                    // A second command is needed because cmd stays busy with the open reader while
                    // the updates run. The ? markers are positional, so numRetCols must be added
                    // before procid.
                    DbCommand c = connection.CreateCommand();
                    c.CommandText = "update " + tableName + " set numRetCols = ? where procid = ?";
                    DbParameter pCol = c.CreateParameter(); c.Parameters.Add(pCol);
                    DbParameter pProcID = c.CreateParameter(); c.Parameters.Add(pProcID);

                    cmd.CommandText = "select procid, ret_types from " + tableName;
                    DbDataReader dr = cmd.ExecuteReader();
                   
                    while(dr.Read())
                    {
                        string strRetTypes;
                        pProcID.Value = dr.GetInt32(0);
                        // A NULL ret_types is treated as an empty list, leaving numRetCols at 0.
                        if(dr[1].GetType().ToString().Equals("System.DBNull"))
                        {
                            strRetTypes = "";
                        }
                        else
                        {
                            
                            strRetTypes = dr.GetString(1);
                        } 
                        if(strRetTypes.Length != 0)
                        {
                            // The column count is the number of comma-separated pieces in
                            // ret_types. For example, "integer,varchar(20)" splits into 2 pieces,
                            // so numRetCols becomes 2. Routines with no return types are skipped
                            // and keep their 0.
                            string[] retCols = Regex.Split(strRetTypes, ",");
                            pCol.Value = retCols.Length;
                            c.ExecuteNonQuery();
                        }
                    }
                    dr.Close();
                }
                catch(System.Exception e)
                {
                    if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                        throw(e);
                }
                
                break;
            }
            while(true)
            {
                try
                {
                    DbCommand c = connection.CreateCommand();
                    // Positional order again matters: the signature value first, then procid,
                    // matching the two ? markers.
                    c.CommandText = "update " + tableName + " set signature = ? where procid = ?";

                    cmd.CommandText = "select procid, procname, param_types from " + tableName;

                    DbDataReader dr = cmd.ExecuteReader();

                    DbParameter pSig = c.CreateParameter(); c.Parameters.Add(pSig);
                    DbParameter pPID = c.CreateParameter(); c.Parameters.Add(pPID);

                    while(dr.Read())
                    {
                        string strProcName, strTemp;
                        pPID.Value = dr.GetInt32(0);
                        strProcName = dr.GetString(1);
                        
                        if(dr[2].GetType().ToString().Equals("System.DBNull"))
                        {
                            strTemp = "";
                        }
                        else
                        {
                            strTemp = dr.GetString(2);
                        }
                        // Routines with an empty or NULL param_types keep the bare procname as
                        // signature.
                        if(strTemp.Length != 0)
                        {
                            
                            // Builds the signature from the name plus its types. For example, name
                            // "getrow" with types "integer,char" becomes "getrow(integer,char)".
                            pSig.Value = strProcName + "(" + strTemp +  ")";
                            c.ExecuteNonQuery();
                        }
                        
                    }                                           
                    dr.Close();
                }
                catch(System.Exception e)
                {
                    if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                        throw(e);
                }
                break;
            }
        }

        /// <summary>
        /// whereClause is spliced verbatim into two queries, right before "    and b.procid" and
        /// before "into temp". It must therefore be a complete condition ending in whitespace, such
        /// as a newline. It should select a single routine, because text from all matched rows is
        /// merged. The method drops and recreates the details table, then inserts parameter rows
        /// followed by return-column rows.
        /// </summary>
        internal static void GetRoutineDetails(DbConnection connection, string whereClause, out string tableName)
        {
            tableName = "_vsiRoutineDetails" + Process.GetCurrentProcess().Id.ToString() + "_" + Thread.CurrentThread.GetHashCode().ToString();

            DbCommand cmd = connection.CreateCommand();

            while(true)
            {
                try
                {
                    cmd.CommandText = "drop table " + tableName;
                    cmd.ExecuteNonQuery();
                }
                catch(System.Exception e)
                {
                    if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                        throw(e);
                }
                break;
            }

            while(true)
            {
                try
                {
                    // xtdtypes_owner and xtdtypes_name are always inserted as null and codepage as
                    // 0. The other columns are filled from the parsed routine text.
                    cmd.CommandText =
                        "create temp table " + tableName + "(" + "\n" +
                        "    owner varchar(128) not null, " + "\n" +
                        "    procname varchar(128) not null, " + "\n" +
                        "    specificname varchar(128) not null, " + "\n" +
                        "    parmname varchar(128) not null, " + "\n" +
                        "    typename varchar(128) not null, " + "\n" +
                        "    xtdtypes_owner varchar(128), " + "\n" +
                        "    xtdtypes_name varchar(128), " + "\n" +
                        "    length int8 not null, " + "\n" +
                        "    scale integer not null, " + "\n" +
                        "    ordinal integer not null, " + "\n" +
                        "    direction varchar(5) not null, " + "\n" +
                        "    as_locator char(1) not null, " + "\n" +
                        "    codepage smallint not null " + "\n" +
                        ")";
                    cmd.ExecuteNonQuery();
                }
                catch(Exception e)
                {
                    throw(e);
                }
                break;
            }

            while(true)
            {
                try
                {
                    // Rows with datakey 'T' hold the routine body in chunks. Ordering by procid
                    // and seqno puts the chunks back in their stored order before they are
                    // appended.
                    cmd.CommandText =
                        "select"  + "\n" +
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
                        whereClause +
                        "    and b.procid = p.procid" + "\n" +
                        "    and (b.datakey = 'T') " + "\n" +
                        "    and p.mode != lower(p.mode) " + "\n" +
                        "order by " + "\n" +
                        "    b.procid, b.seqno";

                    DbDataReader dr = cmd.ExecuteReader();
                    StringBuilder sb = new StringBuilder(32768);
                    string strOwner = null, strProcname = null, strSpecificName = null;
                    while(dr.Read())
                    {
                        
                        // Owner and names come from the first row only, while every row's text is
                        // appended. If nothing matches, the three stay null and are written as
                        // empty strings.
                        if(strOwner == null)
                        {
                            strOwner = dr.GetString(1);
                            strProcname = dr.GetString(2);
                            strSpecificName = dr.GetString(3);
                        }
                        sb.Append(dr.GetString(5));
                    }
                    dr.Close();
                    
                    string strText = sb.ToString();
                    
                    DbCommand c = connection.CreateCommand();

                    // Owner and names are built into the statement as escaped literals. The
                    // remaining values are bound through the ? parameters, which are added below
                    // in exactly the order the markers appear.
                    c.CommandText = 
                        "insert into " + tableName + " ( " + "\n" +
                        "    owner, " + "\n" +
                        "    procname, " + "\n" +
                        "    specificname, " + "\n" +
                        "    parmname, " + "\n" +
                        "    typename, " + "\n" +
                        "    xtdtypes_owner, " + "\n" +
                        "    xtdtypes_name, " + "\n" +
                        "    length, " + "\n" +
                        "    scale, " + "\n" +
                        "    ordinal, " + "\n" +
                        "    direction, " + "\n" +
                        "    as_locator, " + "\n" +
                        "    codepage" + "\n" +
                        ")values ( " + "\n" +
                        "    '" + EscapeLiteral(strOwner) + "', " + "\n" +
                        "    '" + EscapeLiteral(strProcname) + "', " + "\n" +
                        "    '" + EscapeLiteral(strSpecificName) + "', " + "\n" +
                        "    ?, " + "\n" +
                        "    ?, " + "\n" +
                        "    null, " + "\n" +
                        "    null, " + "\n" +
                        "    ?, " + "\n" +
                        "    ?, " + "\n" +
                        "    ?, " + "\n" +
                        "    ?, " + "\n" +
                        "    ?, " + "\n" +
                        "    0" + "\n" +
                        ")";


                    DbParameter pName = c.CreateParameter();
                    pName.DbType = DbType.AnsiString;
                    pName.Direction = ParameterDirection.Input;
                    c.Parameters.Add(pName);
                    
                    DbParameter pType = c.CreateParameter();
                    pType.DbType = DbType.AnsiString;
                    pType.Direction = ParameterDirection.Input;
                    c.Parameters.Add(pType);

                    DbParameter pLength = c.CreateParameter();
                    pLength.DbType = DbType.Int32;
                    pLength.Direction = ParameterDirection.Input;
                    c.Parameters.Add(pLength);

                    DbParameter pScale = c.CreateParameter();
                    pScale.DbType = DbType.Int32;
                    pScale.Direction = ParameterDirection.Input;
                    c.Parameters.Add(pScale);
                    
                    DbParameter pOrdinal = c.CreateParameter();
                    pOrdinal.DbType = DbType.Int32;
                    pOrdinal.Direction = ParameterDirection.Input;
                    c.Parameters.Add(pOrdinal);
                    
                    DbParameter pDirection = c.CreateParameter();
                    pDirection.DbType = DbType.AnsiString;
                    pDirection.Direction = ParameterDirection.Input;
                    c.Parameters.Add(pDirection);
                    
                    DbParameter pAsLocator = c.CreateParameter();
                    pAsLocator.DbType = DbType.AnsiString;
                    pAsLocator.Direction = ParameterDirection.Input;
                    c.Parameters.Add(pAsLocator);
                    // One match over the whole text yields parallel capture lists. Capture n of
                    // Parameter, ParameterName and ParameterType describes the same parameter, and
                    // likewise for ReturnColumn and ColumnType.
                    Regex r = new Regex(GlobalRegularExpressions.IMSRoutineParametersRegex);

                    Match m = r.Match(strText);
                    GroupCollection g = m.Groups;

                    int nIndex;
                    // Each capture of the Parameter group becomes one inserted row. nIndex indexes
                    // the sibling groups on the assumption that their capture counts line up.
                    for(nIndex = 0; nIndex < g["Parameter"].Captures.Count; nIndex++)
                    {
                        pName.Value = g["ParameterName"].Captures[nIndex].Value;
                        string strParamType = g["ParameterType"].Captures[nIndex].Value;
                        pType.Value = strParamType;
                        Regex testRegex = new Regex(GlobalRegularExpressions.TypeLengthRegex);
                        Match testMatch = testRegex.Match(strParamType);
                        if (testMatch.Captures.Count > 0) 
                        {
                            // When TypeLengthRegex matches, only the last four characters are kept
                            // as the type name. All four locator names in the switch below are
                            // four letters long.
                            pType.Value = strParamType.Substring(strParamType.Length - 4);
                        }

                        string fullname;
                        // A LIKE type has no usable name in the text, so the real type is taken
                        // from the routine's catalog parameter-type list, at this parameter's
                        // position.
                        if (pType.Value.ToString().ToUpper().StartsWith("LIKE"))
                        {
                            string strSigs = "";
                            if (whereClause.IndexOf("ifx_param_types") > -1)
                            {
                                // Retrieve the types
                                int startIndex = whereClause.LastIndexOf("=") + 3;
                                int endIndex = whereClause.Length - 2;
                                strSigs = whereClause.Substring(startIndex, endIndex - startIndex);
                            }
                            else
                            {
                                // This is the same name GetRoutines uses on this thread. The drop
                                // and select-into-temp below therefore replace any routine list
                                // built earlier on this thread.
                                string nameForType = "_vsiRoutines" + Process.GetCurrentProcess().Id.ToString() + "_" + Thread.CurrentThread.GetHashCode().ToString();
                                DbCommand cmd2 = connection.CreateCommand();
                                while(true)
                                {
                                    try
                                    {
                                        cmd2.CommandText = "drop table " + nameForType;
                                        cmd2.ExecuteNonQuery();
                                    }
                                    catch(Exception ex0)
                                    {
                                        if (!ex0.Message.Contains("42S02") && !ex0.Message.Contains("42000"))
                                            throw(ex0);
                                    }
                                    break;
                                }
                                while(true)
                                {
                                    try
                                    {
                                        cmd2.CommandText = 
                                            "select\n" +
                                            "    ifx_param_types(p.procid) as paramtypes\n" +
                                            "from " + "\n" +
                                            "    informix.sysprocedures p " + "\n" +
                                            "where " + "\n" +
                                            whereClause +
                                            "into temp " + nameForType;
                                        cmd2.ExecuteNonQuery();
                                       
                                        break;
                                    }
                                    catch(Exception ex1)
                                    {
                                        throw(ex1);
                                    }
                                }
                                while(true)
                                {
                                    try
                                    {
                                        cmd2.CommandText = "select paramtypes from " + nameForType;
                                        DbDataReader dr2 = cmd2.ExecuteReader();
                                        // If several rows are returned, the last one's value is
                                        // the one kept.
                                        while(dr2.Read())
                                            strSigs = dr2.GetString(0);
                                        dr2.Close();
                                        break;
                                    }
                                    catch(Exception ex2)
                                    {
                                        throw(ex2);
                                    }
                                }
                            }
                            // The list is split on commas and indexed by position. For example,
                            // "integer,char" at nIndex 1 gives "char", which is stored as the
                            // type.
                            string[] signatures = Regex.Split(strSigs, ",");
                            fullname = signatures[nIndex].Trim();
                            pType.Value = fullname;
                        }
                        else
                        {
                            // The name is lowercased only for the switch comparison; the stored
                            // type keeps its original case.
                            fullname = pType.Value.ToString().ToLower();
                        }
                        // Large-object types are flagged Y in as_locator; every other type gets N.
                        switch(fullname)
                        {
                            case "clob":
                            case "blob":
                            case "text":
                            case "byte":
                            pAsLocator.Value = "Y";
                            break;
                            default:
                            pAsLocator.Value = "N";
                            break;
                        }

                        // The whole parameter declaration is parsed again to get Precision, Scale
                        // and an optional direction keyword.
                        Regex rp = new Regex(GlobalRegularExpressions.ParameterDefinitionRegex);
                        Match mp = rp.Match(g["Parameter"].Captures[nIndex].Value);
                        GroupCollection gp = mp.Groups;
                        if (gp["Precision"].Captures.Count > 0)
                        {
                            // Length is the declared precision, or 0 when there is none. Unlike
                            // return columns, no second pattern is tried here.
                            pLength.Value = Int32.Parse(gp["Precision"].Value);
                        }
                        else 
                        {
                            pLength.Value = 0;
                        }
                        if (gp["Scale"].Captures.Count > 0)
                        {
                            pScale.Value = Int32.Parse(gp["Scale"].Value);
                        }
                        else 
                        {
                            // If the declaration has no scale, the type text alone is searched. If
                            // that also fails, the scale is 0.
                            Regex m2m = new Regex(GlobalRegularExpressions.LengthPrecisionScaleRegex);
                            Match gg = m2m.Match(strParamType);
                            if (gg.Groups["Scale"].Value.Length > 0) 
                            {
                              pScale.Value = Int32.Parse(gg.Groups["Scale"].Value);
                            }
                            else 
                            {
                              pScale.Value = 0;
                            }
                        }
                        // Ordinals are 1-based and count parameters only.
                        pOrdinal.Value = (nIndex + 1);
                        // Without an explicit direction, the parameter is recorded as IN.
                        pDirection.Value = gp["ParamDirection"].Captures.Count > 0 ? gp["ParamDirection"].Value.Trim() : "IN";
                        c.ExecuteNonQuery();
                    }

                    // Return columns go into the same table after the parameters, told apart by
                    // direction R. Their ordinals restart at 1.
                    for(nIndex = 0; nIndex < g["ReturnColumn"].Captures.Count; nIndex++)
                    {
                        string strColumnType = g["ColumnType"].Captures[nIndex].Value;
                        pType.Value = strColumnType;
                        Regex testRegex = new Regex(GlobalRegularExpressions.TypeLengthRegex);
                        Match testMatch = testRegex.Match(strColumnType);
                        if (testMatch.Captures.Count > 0)
                        {
                            pType.Value = strColumnType.Substring(strColumnType.Length - 4);
                        }

                        var fullname = pType.Value.ToString().ToLower();
                        switch(fullname)
                        {
                            case "clob":
                            case "blob":
                            case "text":
                            case "byte":
                            pAsLocator.Value = "Y";
                            break;
                            default:
                            pAsLocator.Value = "N";
                            break;
                        }

                        // Once any return column has a name, every index reads from the ColumnName
                        // captures. "<expression>" is used only when no name was captured at all.
                        if (g["ColumnName"].Captures.Count > 0)
                        {
                            pName.Value = g["ColumnName"].Captures[nIndex].Value;
                        }
                        else
                        {
                            pName.Value = "<expression>";
                        }

                        pDirection.Value = "R";
                        // The return column's own text is parsed for precision and scale. For each
                        // value, the column's type text is searched as a fallback, and 0 is used
                        // if both fail.
                        Regex rem = new Regex(GlobalRegularExpressions.IMSRoutineTypesRegex);
                        Match m2 = rem.Match(g["ReturnColumn"].Captures[nIndex].Value);
                        GroupCollection g2 = m2.Groups;
                        if (g2["Precision"].Captures.Count > 0)
                        {
                            pLength.Value = Int32.Parse(g2["Precision"].Value);
                        }
                        else 
                        {
                            Regex mm = new Regex(GlobalRegularExpressions.LengthPrecisionScaleRegex);
                            Match gg = mm.Match(strColumnType);
                            if (gg.Groups["Precision"].Value.Length > 0) 
                            {
                              pLength.Value = Int32.Parse(gg.Groups["Precision"].Value);
                            }
                            else 
                            {
                              pLength.Value = 0;
                            }
                        }
                        if (g2["Scale"].Captures.Count > 0)
                        {
                            pScale.Value = Int32.Parse(g2["Scale"].Value);
                        }
                        else 
                        {
                            Regex m2m = new Regex(GlobalRegularExpressions.LengthPrecisionScaleRegex);
                            Match gg = m2m.Match(strColumnType);
                            if (gg.Groups["Scale"].Value.Length > 0) 
                            {
                              pScale.Value = Int32.Parse(gg.Groups["Scale"].Value);
                            }
                            else 
                            {
                              pScale.Value = 0;
                            }
                        }
                        pOrdinal.Value = (nIndex + 1);
                        c.ExecuteNonQuery();

                    }
                }
                catch(Exception e)
                {
                    throw(e);
                }
                break;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
        /// ab'c becomes ab''c. A null value is returned as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion Internal Helper Method
    }
}
