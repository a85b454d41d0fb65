using System;
using System.Text;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Summary description for Procedure.
    /// </summary>
    public class ProcedureIfxEDM : ProcedureIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConnection">VSIDB2Connection that contains the schema</param>
        public ProcedureIfxEDM(VSConnection vsConnection)
            : base(vsConnection)
        {
            NameColumnName = "SIGNATURE";
            statementSeparator = Core.StatementSeparator;
        }

        #region GET


        /// <summary>
        /// Get procedures on a database
        /// </summary>
        /// <returns>VSCommand returning procedures</returns>
        public override VSCommand GetDbObject()
        {
            string filter = null;
            if (Filter != null)
            {
                // GetFilterString may return a clause starting with " where"; it is rewritten to
                // start with " and" because RefreshRoutines appends it after its own where clause,
                // which already has join conditions.
                filter = Filter.GetFilterString("owner", "procname");
                if (filter != null && filter.StartsWith(" where", StringComparison.InvariantCultureIgnoreCase))
                    filter = " and " + filter.Substring(" where ".Length);
            }

            string tempTableName;
            // Filter is dereferenced here even when the null check above was skipped, so this
            // method requires a non-null Filter.
            RefreshRoutines(DbConnection, out tempTableName, filter, Filter.ExcludeSystemSchemas);

            // The temp table is created by RefreshRoutines on this same connection, so this
            // command must run on DbConnection before that table is dropped or replaced by another
            // refresh from the same thread.
            VSCommand cmd = GetSQLCommand(@"select 
    owner as ""PROCSCHEMA"", 
    procname as ""PROCNAME"", 
    specificname as ""SPECIFICNAME"", 
    signature as ""SIGNATURE"", 
    owner as ""DEFINER"", 
    numargs as ""PARM_COUNT"", 
    '' as  ""FENCED"", 
    langname as ""LANGUAGE"", 
    externalname as ""CLASS"", 
    externalname as ""JAR_ID"", 
    paramstyle as ""PARM_STYLE"", 
    '' as ""CONTAINS_SQL"", 
    'M' as ""PROGRAM_TYPE"", 
    0 as ""RESULT_SETS"", 
    documentation as ""REMARKS"", 
    '' as ""PACKAGENAME"" 
from  
    " + tempTableName + @"
order by 2, 1");

            return cmd;
        }

        /// <summary>
        /// Gets an SQL that will return the source of a procedure
        /// </summary>
        /// <param name="owner">Schema of the Procedure</param>
        /// <param name="uniqueName">Name of the procedure</param>
        /// <returns>VSCommand containing SQL</returns>
        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            string filter = "";
            // Double quotes are removed so that a quoted identifier compares equal to the
            // unquoted, trimmed catalog value; single quotes are doubled so the value stays inside
            // its SQL literal.
            string procOwner = EscapeLiteral(owner.Replace("\"", ""));
            string procName = EscapeLiteral(uniqueName.Replace("\"", ""));
            // Slot 0 holds the bare procedure name and slot 1 holds the parameter-type list. For
            // example, "p1(integer,char)" yields "p1" and "integer,char".
            string[] parmTypes = getProcNameParamTypes(uniqueName);

            // If there are no parameter types, owner and name are expected to identify one
            // routine. If the name is overloaded, the text of every overload is returned,
            // interleaved in procid order.
            if (parmTypes[1] == null || parmTypes[1] == "")
            {
                // we have no parmtypes, so assume unique procname, AS uniquename  

                filter = "    TRIM(trailing ' ' from owner) = '" + procOwner + "'\n" +
                         " and TRIM(trailing ' ' from procname) = '" + procName + "'\n" +
                         " \n" +
                         " order by a.procid, a.seqno asc \n ";
            }
            else
            {
                // using specific procname with parmtypes (parmType values). The table 
                // has a specificname field, but in most cases it is equal to procname
                filter = "    TRIM(trailing ' ' from owner) = '" + procOwner + "'\n" +
                         " and TRIM(trailing ' ' from procname) = '" + EscapeLiteral(parmTypes[0]) + "'\n" +
                         " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = '" + EscapeLiteral(parmTypes[1]) + "'\n" +
                         " order by a.procid, a.seqno asc \n ";
            }


            // Rows with datakey 'T' hold the routine text in pieces. Ordering by procid and then
            // seqno lets the caller join the pieces in order to rebuild the full source.
            return GetSQLCommand("select CAST(a.data AS LVARCHAR) as \"TEXT\" from " +
                                 "informix.sysprocbody a, informix.sysprocedures b " +
                                "where a.datakey = 'T' and a.procid = b.procid and " + filter);

        }        

        #region GET_BASE



        internal override VSCommand getSQL(string aFilter)
        {
            return base.getSQL(aFilter);
        }

        /// <summary>
        /// Get procedures on a database
        /// </summary>
        /// <returns>VSCommand returning procedures</returns>
        public override VSCommand GetDbObject(String schemaName, String uniqueName)
        {
            return base.GetDbObject(schemaName, uniqueName);
        }       


        /// <summary>
        /// Gets the details
        /// </summary>
        /// <param name="schemaName">Name of schema containing procedure</param>
        /// <param name="uniqueName">unique name of procedure</param>
        /// <returns>VSCommand containing details</returns>
        public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
        {
            return base.GetDbObjectDetails(schemaName, uniqueName);
        }

        /// <summary>
        /// Gets the details (parameters) of all procedures on the database
        /// </summary>
        /// <returns>VSCommand containing details</returns>
        public override VSCommand GetDbObjectDetails()
        {
            return base.GetDbObjectDetails();
        }

        /// <summary>
        /// A null filter becomes an empty string so that RefreshRoutineDetails can concatenate it.
        /// That method puts the filter straight after "where", so a non-empty filter must be a
        /// condition that does not start with "and".
        /// </summary>
        internal override string getSQLDetails(string filter)
        {
            if (filter == null)
                filter = "";
            string tempTableName;
            RefreshRoutineDetails(DbConnection, filter, out tempTableName);

            return @"SELECT 
    owner as ""PROCSCHEMA"",  
    procname as ""PROCNAME"",  
    parmname as ""PARMNAME"", 
    specificname as ""SPECIFICNAME"", 
    ordinal as ""ORDINAL"",  
    typename as ""TYPENAME"",  
    xtdtypes_owner as ""UDSCHEMA"",  
    xtdtypes_name as ""SOURCETYPE"",  
    'Y' as ""NULLS"",  
    length as ""LENGTH"",  
    scale as ""SCALE"",  
    direction as ""PARM_MODE"",  
    as_locator as ""AS_LOCATOR"",  
    0 as ""PCODEPAGE"",  
    0 as ""ISBINARYDATA"",  
    0 as ""DBCS_CODEPAGE""  
from  
    " + tempTableName + @"
order by 2, 1";
        }
        #endregion
        #endregion
        #region DDL

        /// <summary>
        /// Get DDL to drop the Procedures
        /// </summary>
        /// <returns>DDL to drop the Procedures</returns>
        public override string GetDropDDL(IProcedure dbObject)
        {
            return base.GetDropDDL(dbObject);
        }


        /// <summary>
        /// Get DDL to drop the Procedures
        /// </summary>
        /// <returns>DDL to drop the Procedures</returns>
        public override string GetDropDDL(IProcedure dbObject, string schemaName)
        {
            return base.GetDropDDL(dbObject, schemaName);
        }

        /// <summary>
        /// Get the source SQL to drop the procedures
        /// </summary>
        /// <param name="dbObject">Procedure</param>
        /// <returns>SQL that can be executed to drop the Procedure</returns>
        public override string GetDropSource(IProcedure dbObject)
        {
            return base.GetDropSource(dbObject);
        }

        /// <summary>
        /// Get the source SQL to drop the procedures
        /// </summary>
        /// <param name="dbObject">Procedure</param>
        /// <returns>SQL that can be executed to drop the Procedure</returns>
        public override string GetDropSource(IProcedure dbObject, string schemaName)
        {
            return base.GetDropSource(dbObject, schemaName);
        }

        /// <summary>
        /// Gets the DDL necessary to create a database object
        /// </summary>
        /// <param name="dbObject">Database Object</param>
        /// <returns>DDL that will duplicate the database object with the same properties</returns>
        public override string GetCreateDDL(IProcedure dbObject)
        {
            return base.GetCreateDDL(dbObject);
        }

        /// <summary>
        /// Gets the DDL to create a new database object and drop an old one
        /// </summary>
        /// <param name="oldDbObject">Old database Object</param>
        /// <param name="newDbObject">New database Object</param>
        /// <returns>
        /// DDL to create a new database object and drop an old one
        /// </returns>
        public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
        {
            return base.GetAlterDDL(oldDbObject, newDbObject);
        }


        #endregion
        #region User Interaction

        /// <summary>
        /// Derives result sets from a routine
        /// </summary>
        /// <param name="schemaName">Schema containing routine</param>
        /// <param name="uniqueName">Unique Name of routine</param>
        /// <returns>Dataset</returns>
        public override DataSet DeriveResultSetsDS(string schemaName, string uniqueName)
        {
            return base.DeriveResultSetsDS(schemaName, uniqueName);
        }

        /// <summary>
        /// Derives result sets from a routine
        /// </summary>
        /// <param name="schemaName">Schema containing routine</param>
        /// <param name="uniqueName">Unique Name of routine</param>
        /// <param name="vsCmd">Input VSCommand containing SP call</param>
        /// <returns>Dataset</returns>
        public override DataSet DeriveResultSetsDS(string schemaName, string uniqueName, VSCommand vsCmd)
        {

            return base.DeriveResultSetsDS(schemaName, uniqueName, vsCmd);
        }

        #endregion

        /// <summary>
        /// Properly parses out the procname and parm-types
        /// Needed since the stored procedure dialog box 
        /// may return values without parens 
        /// </summary>
        /// <param name="signature">Signature - may contain parms</param>
        /// <returns>Procedure name in item slot 0 and parm-types in item slot 1</returns>
        public override string[] getProcNameParamTypes(string signature)
        {
            return base.getProcNameParamTypes(signature);           
        }

        /// <summary>
        /// Removes any parm mode characters from the signature
        /// Needs to be done for informix
        /// </summary>
        /// <param name="signature">INPUT: The signature from the combo box</param>
        public override string getSignatureWithoutMode(string signature)
        {
            return base.getSignatureWithoutMode(signature);
        }

        /// <summary>
        /// Doubles single quotes so the value can be used inside an SQL string literal
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // Null passes through as null. In the string concatenations that use this result, null
            // turns into an empty string, which produces an empty SQL literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// This builds a per-process, per-thread temp table of routines with row counts and
        /// readable signatures filled in. The steps must run in order: drop, create with
        /// select-into, count return columns, then build signatures.
        /// </summary>
        internal static void RefreshRoutines(System.Data.Common.DbConnection conn, out string tempTableName, string myFilter, bool excludeSystemSchemas)
        {
            // The name combines the process id and the thread hash code, so concurrent callers on
            // different threads do not overwrite each other's table. RefreshRoutineDetails builds
            // the same "_vsiRoutines" name, so a call to it drops this table.
            tempTableName = "_vsiRoutines" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" +
                            System.Threading.Thread.CurrentThread.GetHashCode().ToString();

            DbCommand dbCmd = conn.CreateCommand();

            //  get rid of the temp table if it exists

            try
            {
                dbCmd.CommandText = "drop table " + tempTableName;
                dbCmd.ExecuteNonQuery();
            }
            catch (Exception dbex)
            {
                VsaiDB2Trace.FncData(452, 1, dbex.StackTrace);
                // we expect an "object not found" exception
                // this means that the result set is empty
                if (!dbex.Message.Contains("42S02") && !dbex.Message.Contains("42000"))
                {
                    throw dbex;
                }
            }

            //  create temp table with all of the rows
            //  this just makes it easier to manipulate

            try
            {
                dbCmd.CommandText = @"select
    p.procid,
    trim(trailing ' ' from p.owner)  as owner,
    p.procname,
    cast(p.procname as lvarchar) as signature,
    nvl(p.specificname, p.procname)  as specificname,
    p.externalname, 
    p.mode, 
    p.procflags , 
    p.numargs,
    0 as numRetCols, 
    trim(trailing ' ' from rl.langname)            as langname,
    p.paramstyle             as paramstyle,
    p.isproc,
    ifx_param_types(p.procid) as ""param_types"",
    ifx_param_ids(p.procid)   as ""param_ids"",
    ifx_ret_types(p.procid)   as ""ret_types"",
    ifx_ret_ids(p.procid)     as ""ret_ids"" ,
    trim(trailing ' ' from b1.data) as documentation ,
    trim(trailing ' ' from b2.data) as creation_time ,
    trim(trailing ' ' from pa.grantor) as grantor,
    trim(trailing ' ' from pa.grantee) as grantee,
    pa.procauth
from 
    informix.sysprocedures p, 
    outer informix.sysroutinelangs rl, 
    outer informix.sysprocbody b1, 
    outer informix.sysprocbody b2, 
    outer informix.sysprocauth pa 
where 
    rl.langid = p.langid 
";
                // This text has to continue the where clause above. The filter appended next must
                // start with "and" for the same reason.
                dbCmd.CommandText +=

                    @"    and b1.procid = p.procid
    and b2.procid = p.procid
    and (b1.datakey is null or b1.datakey = 'D') 
    and (b2.datakey is null or b2.datakey = 'E') 
    and pa.procid = p.procid
";
            
                // The filter from GetDbObject already starts with "and" or is null. A null filter
                // adds nothing to the text.
                if (!excludeSystemSchemas)
                    dbCmd.CommandText += myFilter;
                else
                    dbCmd.CommandText +=
                        "    and p.mode != lower(p.mode) " + myFilter + " \n";

                // "into temp" has to come last in the select, which is why it is appended after
                // the filter.
                dbCmd.CommandText +=
                    "into temp " + tempTableName;

                dbCmd.ExecuteNonQuery();
            }
            catch (Exception dbex)
            {
                VsaiDB2Trace.FncData(452, 2, dbex.StackTrace);
                throw dbex;
            }

            //  This is a two-step process....
            //  Create the string of ret_cols from the temp table we just created
            //  then load this string into a new temp table that has separate strings for separate ret cols

            //  Can't figure out a way to do this all in one SQL call.  The insert/select thing doesn't work
            //  We need to use .net to create a new string and then insert that into the temp table

            DbCommand tempCmd;
            // The reader and the update commands share one connection, so each row is updated
            // while the reader is still open.
            try
            {
                tempCmd = conn.CreateCommand();

                // prepare the update statement used below
                tempCmd.CommandText = "update " + tempTableName + " set numRetCols = ? where procid = ?";
                DbParameter numRetColsParm = tempCmd.CreateParameter();
                tempCmd.Parameters.Add(numRetColsParm);
                DbParameter procidParm = tempCmd.CreateParameter();
                tempCmd.Parameters.Add(procidParm);

                dbCmd.CommandText = "select procid, ret_types from " + tempTableName;
                DbDataReader dbReader = dbCmd.ExecuteReader();
                int j = 0;

                while (dbReader.Read())
                {
                    string r = "";
                    j++;
                    procidParm.Value = dbReader.GetInt32(0);
                    if (!dbReader[1].GetType().ToString().Equals("System.DBNull"))
                    {
                        r = dbReader.GetString(1);
                    }

                    // A null or empty ret_types leaves numRetCols at 0. Otherwise the count is the
                    // number of comma-separated parts; for example, "integer,char(10)" gives 2. A
                    // type that contains a comma, such as decimal(8,2), is counted as two parts.
                    if (r.Length != 0)
                    {
                        String[] cols = System.Text.RegularExpressions.Regex.Split(r, ",");
                        numRetColsParm.Value = cols.Length;
                        tempCmd.ExecuteNonQuery();
                    }
                }
                dbReader.Close();
            }
            catch (Exception dbex)
            {
                VsaiDB2Trace.FncData(452, 3, dbex.StackTrace);
                
                // we expect an "object not found" exception
                // this means that the result set is empty
                if (!dbex.Message.Contains("42S02") && !dbex.Message.Contains("42000"))
                    throw dbex;
            }

            DbCommand insertCmd;
            try
            {
                insertCmd = conn.CreateCommand();

                // prepare the update statement used below
                insertCmd.CommandText = "update " + tempTableName + " set signature = ? where procid = ?";

                dbCmd.CommandText = "select procid, procname, param_types from " + tempTableName;
                DbDataReader dbReader = dbCmd.ExecuteReader();

                // Parameters are positional ("?"), so they must be added in the same order as the
                // placeholders: signature first, then procid.
                DbParameter signatureParm = insertCmd.CreateParameter();
                insertCmd.Parameters.Add(signatureParm);
                DbParameter procidParm = insertCmd.CreateParameter();
                insertCmd.Parameters.Add(procidParm);

                while (dbReader.Read())
                {
                    string paramTypes = "";

                    procidParm.Value = dbReader.GetInt32(0);

                    string procName = dbReader.GetString(1);
                    if (!dbReader[2].GetType().ToString().Equals("System.DBNull"))
                    {
                        paramTypes = dbReader.GetString(2);
                    }

                    // Routines with no parameter types keep the plain procname that the
                    // select-into cast put into the signature column. Otherwise the signature
                    // becomes, for example, "p1(integer,char)".
                    if (paramTypes.Length != 0)
                    {
                        signatureParm.Value = procName + "(" + paramTypes + ")";
                        insertCmd.ExecuteNonQuery();
                    }
                }
                dbReader.Close();

            }
            catch (Exception dbex)
            {
                VsaiDB2Trace.FncData(452, 4, dbex.StackTrace);
                
                // we expect an "object not found" exception
                // this means that the result set is empty
                if (!dbex.Message.Contains("42S02") && !dbex.Message.Contains("42000"))
                    throw dbex;
            }
        
        }


        /// <summary>
        /// This builds a per-thread temp table with one row per parameter and return column. It
        /// reads only the first routine that the filter matches, so the filter should select a
        /// single routine.
        /// </summary>
        internal static void RefreshRoutineDetails(DbConnection conn, string filter, out string tempTableName)
        {
            tempTableName = "_vsiRoutineDetails" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" +
                            System.Threading.Thread.CurrentThread.GetHashCode().ToString();
            DbCommand dbCmd = conn.CreateCommand();

            try
            {
                // get rid of the temp table if it's already there
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                dbCmd.CommandText = "drop table " + tempTableName;
                dbCmd.ExecuteNonQuery();
            }
            catch (Exception dbex)
            {
                //  we expect an object not found exception
                //  this just means that tempTableName doesn't exist yet
                if (!dbex.Message.Contains("42S02") && !dbex.Message.Contains("42000"))
                    throw dbex;
            }

            //  create temp table that will hold stuff
            try
            {
                dbCmd.CommandText = "create temp table " + tempTableName +
                                        @"(
    owner varchar(128) not null, 
    procname varchar(128) not null, 
    specificname varchar(128) not null, 
    parmname varchar(128) not null, 
    typename varchar(128) not null, 
    xtdtypes_owner varchar(128), 
    xtdtypes_name varchar(128), 
    length int8 not null, 
    scale integer not null, 
    ordinal integer not null, 
    direction varchar(5) not null, 
    as_locator char(1) not null, 
    codepage smallint not null 
)";
                dbCmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                throw ex;
            }

            try
            {
                //  read the procedure text
                dbCmd.CommandText = @"select
    b.procid,
    trim(trailing ' ' from p.owner)  as owner,
    p.procname,
    nvl(p.specificname, p.procname)  as specificname,
    b.seqno, 
    data as proctext 
from 
    informix.sysprocedures p 
    , informix.sysprocbody b 
where 
" + filter + @"    and b.procid = p.procid
    and (b.datakey = 'T') 
    and p.mode != lower(p.mode) 
order by 
    b.procid, b.seqno";

                DbDataReader dbReader = dbCmd.ExecuteReader();
                StringBuilder strBuilder = new StringBuilder(32768);
                string owner = null;
                string procName = null;
                string specificName = null;

                // Owner and names come from the first row, while text pieces from every matching
                // row are joined in seqno order. If nothing matches, owner stays null and is later
                // inserted as an empty literal.
                while (dbReader.Read())
                {
                    if (owner == null)
                    {
                        owner = dbReader.GetString(1);
                        procName = dbReader.GetString(2);
                        specificName = dbReader.GetString(3);
                    }

                    strBuilder.Append(dbReader.GetString(5));
                }
                dbReader.Close();

                string procText = strBuilder.ToString();

                DbCommand insertCmd = conn.CreateCommand();
                insertCmd.CommandText =
@"insert into "
                + tempTableName + @" ( 
    owner, 
    procname, 
    specificname, 
    parmname, 
    typename, 
    xtdtypes_owner, 
    xtdtypes_name, 
    length, 
    scale, 
    ordinal, 
    direction, 
    as_locator, 
    codepage
)values ( 
    '" + EscapeLiteral(owner) + @"', 
    '" + EscapeLiteral(procName) + @"', 
    '" + EscapeLiteral(specificName) + @"', 
    ?, 
    ?, 
    null, 
    null, 
    ?, 
    ?, 
    ?, 
    ?, 
    ?, 
    0
)";

                // The parameters are referred to later by index 0–6. Their order has to match the
                // "?" placeholders in the values list.
                DbParameter parm1 = insertCmd.CreateParameter();
                parm1.DbType = DbType.AnsiString;
                parm1.Direction = ParameterDirection.Input;
                insertCmd.Parameters.Add(parm1);
                DbParameter parm2 = insertCmd.CreateParameter();
                parm2.DbType = DbType.AnsiString;
                parm2.Direction = ParameterDirection.Input;
                insertCmd.Parameters.Add(parm2);
                DbParameter parm3 = insertCmd.CreateParameter();
                parm3.DbType = DbType.Int32;
                parm3.Direction = ParameterDirection.Input;
                insertCmd.Parameters.Add(parm3);
                DbParameter parm4 = insertCmd.CreateParameter();
                parm4.DbType = DbType.Int32;
                parm4.Direction = ParameterDirection.Input;
                insertCmd.Parameters.Add(parm4);
                DbParameter parm5 = insertCmd.CreateParameter();
                parm5.DbType = DbType.Int32;
                parm5.Direction = ParameterDirection.Input;
                insertCmd.Parameters.Add(parm5);
                DbParameter parm6 = insertCmd.CreateParameter();
                parm6.DbType = DbType.AnsiString;
                parm6.Direction = ParameterDirection.Input;
                insertCmd.Parameters.Add(parm6);
                DbParameter parm7 = insertCmd.CreateParameter();
                parm7.DbType = DbType.AnsiString;
                parm7.Direction = ParameterDirection.Input;
                insertCmd.Parameters.Add(parm7);

                string paramTypes = "";
                // This is the same name RefreshRoutines uses for this thread, so building this
                // table drops that routine table.
                string tmpTableName = "_vsiRoutines" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" +
                                System.Threading.Thread.CurrentThread.GetHashCode().ToString();
                DbCommand tmpCmd = conn.CreateCommand();

                //  get rid of the temp table if it exists
                try
                {
                    tmpCmd.CommandText = "drop table " + tmpTableName;
                    tmpCmd.ExecuteNonQuery();
                }
                catch (Exception dbex)
                {
                    // we expect an "object not found" exception
                    // this means that the result set is empty
                    if (!dbex.Message.Contains("42S02") && !dbex.Message.Contains("42000"))
                    {
                        throw dbex;
                    }
                }

                //  create temp table with all of the rows
                //  this just makes it easier to manipulate
                try
                {
                    tmpCmd.CommandText = @"select
    ifx_param_types(p.procid) as paramtypes
from 
    informix.sysprocedures p 
where 
" + filter + @"into temp " + tmpTableName;
                    tmpCmd.ExecuteNonQuery();
                }
                catch (Exception dbex)
                {
                    throw dbex;
                }

                try
                {
                    tmpCmd.CommandText = "select paramtypes from " + tmpTableName;
                    DbDataReader dbReaderTemp = tmpCmd.ExecuteReader();
                    // Only the last row's parameter types are kept. If there are no rows,
                    // paramTypes stays "", and the split gives a single empty entry.
                    while (dbReaderTemp.Read())
                    {
                        paramTypes = dbReaderTemp.GetString(0);
                    }
                }
                catch (Exception dbex)
                {
                    throw dbex;
                }

                String[] parmTypeColArray = System.Text.RegularExpressions.Regex.Split(paramTypes, ",");


                // get PARAMLEN and PARAMID from SYSPROCCOLUMNS
                string procColTableName = "_vsiRoutines" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" +
                                System.Threading.Thread.CurrentThread.GetHashCode().ToString();
                DbCommand procColCmd = conn.CreateCommand();

                //  get rid of the temp table if it exists
                try
                {
                    procColCmd.CommandText = "drop table " + procColTableName;
                    procColCmd.ExecuteNonQuery();
                }
                catch (Exception dbex)
                {
                    // we expect an "object not found" exception
                    // this means that the result set is empty
                    if (!dbex.Message.Contains("42S02") && !dbex.Message.Contains("42000"))
                    {
                        throw dbex;
                    }
                }
                string procColText;

                //  create a separate table with all of the param details
                try
                {
                    procColText = @"select paramname as name, paramtype as type, paramlen as length," +
                        @" paramattr as direction from informix.sysproccolumns 
where " +
                        @" procid = (select procid from informix.sysprocedures p where trim(owner) = '" + EscapeLiteral(owner) + @"' and trim(procname) = '" + EscapeLiteral(procName) + "' and not paramattr in (3,5)";

                    if (paramTypes != null && paramTypes.Trim().Length > 0)
                    {
                        procColText = procColText + " and TRIM(trailing ' ' from ifx_param_types(p.procid)) = '" + EscapeLiteral(paramTypes) + "')";
                    }
                    else
                    {
                        procColText = procColText + ")";
                    }

                    procColCmd.CommandText = procColText;
                    DbDataReader dbReaderTemp = procColCmd.ExecuteReader();
                    int parmCount = 0;
                    int retColCount = 0;
                    while (dbReaderTemp.Read())
                    {
                        insertCmd.Parameters[0].Value = dbReaderTemp["name"].ToString();
                        insertCmd.Parameters[2].Value = dbReaderTemp["length"].ToString();
                        // ToString never returns null here. A DBNull direction becomes "" and
                        // falls to the default case, which treats it as IN.
                        if (dbReaderTemp["direction"].ToString() != null)
                        {
                            switch (dbReaderTemp["direction"].ToString())
                            {
                                case "1":  // param in indicator  (PARAM_IN)
                                    insertCmd.Parameters[5].Value = "IN";
                                    parmCount += 1;
                                    insertCmd.Parameters[4].Value = parmCount;
                                    break;
                                case "2":  // param in and out indicator  (PARAM_INOUT)
                                    insertCmd.Parameters[5].Value = "INOUT";
                                    parmCount += 1;
                                    insertCmd.Parameters[4].Value = parmCount;
                                    break;
                                case "3":  // function return (cursor type is direction)
                                case "5":  // cursor type is direction
                                    insertCmd.Parameters[5].Value = "R";
                                    retColCount += 1;
                                    insertCmd.Parameters[4].Value = retColCount;
                                    break;
                                case "4":  // MSG receiver (PARAM_OUT)
                                    insertCmd.Parameters[5].Value = "OUT";
                                    parmCount += 1;
                                    insertCmd.Parameters[4].Value = parmCount;
                                    break;
                                default: //param in indicator  (PARAM_IN)
                                    insertCmd.Parameters[5].Value = "IN";
                                    parmCount += 1;
                                    insertCmd.Parameters[4].Value = parmCount;
                                    break;
                            }
                        }
                        string parmTypeEncoded = dbReaderTemp["type"].ToString();

                        String readableParmType;
                        // For parameters, the readable type is taken from the declared type list
                        // by ordinal. For example, with "integer,char" the second parameter
                        // becomes "char". The index goes past the end if the list has fewer
                        // entries than sysproccolumns rows.
                        if (((String)insertCmd.Parameters[5].Value) != "R")
                            readableParmType = parmTypeColArray[parmCount - 1];
                        else
                            readableParmType = RoutineIfx.MapDataType(parmTypeEncoded);

                        // A leading "out" or "inout" mode word is removed so that only the type
                        // name is left. "inout" is checked first because it also contains "out".
                        if (readableParmType.ToLowerInvariant().IndexOf("inout") == 0)
                        {
                            readableParmType = readableParmType.Replace("inout", "").Trim();
                            readableParmType = readableParmType.Replace("INOUT", "").Trim();
                        }
                        else if (readableParmType.ToLowerInvariant().IndexOf("out") == 0)
                        {
                            readableParmType = readableParmType.Replace("out", "").Trim();
                            readableParmType = readableParmType.Replace("OUT", "").Trim();
                        }
                        // Large-object types are marked as locators ('Y'). Every other type gets
                        // 'N'.
                        if (readableParmType.ToUpperInvariant().Equals("CLOB")
                            || readableParmType.ToUpperInvariant().Equals("BLOB")
                            || readableParmType.ToUpperInvariant().Equals(VSDataType.SQL_TYPE_TEXT)
                            || readableParmType.ToUpperInvariant().Equals("BYTE"))
                        {
                            insertCmd.Parameters[6].Value = "Y";
                        }
                        else
                        {
                            insertCmd.Parameters[6].Value = "N";
                        }
                        insertCmd.Parameters[1].Value = readableParmType;

                        //if NUMERIC or DECIMAL, find precision and scale

                        if ((readableParmType.ToUpperInvariant().Equals("DECIMAL") ||
                            readableParmType.ToUpperInvariant().Equals("NUMERIC") ||
                            readableParmType.ToUpperInvariant().Equals("MONEY")))
                        {
                            int pos = 0;
                            string sqlProcText = procText;
                            // This finds the first place the parameter name appears in the routine
                            // text and reads the first "(p,s)" after it. For example, "amt
                            // decimal(8,2)" gives length 8 and scale 2. If the name is missing,
                            // pos is -1 and Substring throws.
                            pos = sqlProcText.IndexOf(parm1.Value.ToString(), StringComparison.InvariantCultureIgnoreCase);
                            sqlProcText = sqlProcText.Substring(pos, sqlProcText.Length - pos);
                            pos = sqlProcText.IndexOf('(');
                            sqlProcText = sqlProcText.Substring(pos + 1, sqlProcText.IndexOf(')') - pos - 1);
                            string[] sqlParmDetails = sqlProcText.Split(',');
                            // With a single value, such as "(8)", length keeps the catalog
                            // paramlen. Scale is then never assigned for this row and keeps the
                            // value from the previous row.
                            if (sqlParmDetails != null && sqlParmDetails.Length > 1)
                            {
                                insertCmd.Parameters[2].Value = int.Parse(sqlParmDetails[0].ToString());
                                insertCmd.Parameters[3].Value = int.Parse(sqlParmDetails[1].ToString());
                            }
                        }
                        else
                        {
                            // Informix does not provide a "length" for varchars and such, 
                            // so just set to 0 (the default) if not numeric or decimal
                            insertCmd.Parameters[3].Value = 0;
                        }

                        // this is where the row actually gets inserted into the temp table
                        insertCmd.ExecuteNonQuery();


                    }
                }
                catch (Exception dbex)
                {
                    throw dbex;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
