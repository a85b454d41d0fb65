/*
 * Builds the catalog queries used to list U2 tables, their columns and their keys, and reshapes
 * the returned DataTables into the column names the rest of the tooling reads. The connection's
 * ServerPlatform picks the SQL: for "UNIVERSE" the code issues *HS.OLEDBINFO and related CALL
 * statements, and for any other value it selects from the SQLTables, SQLColumns and
 * SQLSpecialColumns catalog tables. The GetDbObject and GetDbObjectDetails overloads build
 * commands through the base class. The overridden customizeVSDataTable and
 * customizeVSDataTableDetails rename and add columns in result tables and fill a missing schema
 * with the database alias. While shaping column details, customizeVSDataTableDetails runs further
 * queries at once, once per call, for primary keys and, on UNIVERSE, for the file information list
 * and a dictionary listing.
 */
using System;
using System.Text;

using System.Data;
using System.Data.Common;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using System.Text.RegularExpressions;

namespace IBM.Data.Tools.Provider.DB2.U2
{
    /// <summary>
    /// This class represents a list of tables that has been
    /// discovered in the database that it is connected to.
    /// </summary>
	public class TableU2 : VSTableDB2
	{
        #region Fields

        /// <summary>
        /// Connection given to the constructor. It is read for DataConn.ServerPlatform and
        /// DatabaseAliasName and is cast to VSConnectionU2 in the UNIVERSE branches; those casts
        /// throw InvalidCastException if a UNIVERSE connection is some other VSConnection type.
        /// </summary>
        VSConnection em;

        /// <summary>
        /// Default separator value
        /// </summary>
        public string StatementSeparator;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the TableU2 class.
        /// </summary>
        /// <param name="vsConnection">A VSConnection provides the database connection.</param>
        public TableU2(VSConnection vsConnection)
            : base(vsConnection)
        {

            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::TableU2()");

            // The connection is also handed to the base constructor, but every platform check in
            // this class reads em, while queries that run immediately are created through
            // base.VsConnectionInst.
            this.em = vsConnection;

            // Copied once at construction, so a later reassignment of Core.StatementSeparator does
            // not reach this instance's field.
            this.StatementSeparator = Core.StatementSeparator;

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::TableU2()");
        }

        #endregion

        #region methods

        /// <summary>
        /// Gets the results for the items contained in the object store.
        /// </summary>
        /// <returns></returns>
        public override VSCommand GetDbObject()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObject()");

            string filterString = null;

            if (this.Filter != null)
            {
                filterString = this.Filter.GetFilterString("tabschema", "tabname");
            }

            string typeFilter = getTableTypeFilter();

            if ((filterString != null) && (filterString.Length != 0))
            {
                filterString = filterString + " and TYPE IN (" + typeFilter + ") ";
            }
            else
            {
                filterString = " WHERE TYPE IN (" + typeFilter + ") ";
            }

            // sql stays empty when em or its DataConn is null, and that empty text is still passed
            // to GetSQLCommand at the end.
            string sql = string.Empty;
            string tabnameFilter = string.Empty;

            // tabnameFilter is the raw table-name pattern from the filter. When the filter text is
            // null or empty it stays empty, which selects the query form without a TABLE_NAME
            // condition and gives an empty table argument in the UNIVERSE call.
            if (!string.IsNullOrEmpty(this.Filter.Filter))
            {
                tabnameFilter = this.Filter.Filter;
            }

            if ((this.em != null) && (this.em.DataConn != null))
            {
                // The comparison is exact and case-sensitive: only the string "UNIVERSE" takes the
                // OLEDBINFO path, and any other value, including "universe", builds the SQLTables
                // query.
                if (this.em.DataConn.ServerPlatform.Equals("UNIVERSE"))
                {
                    VSConnectionU2 u2VSConn = (VSConnectionU2)this.em;
                    string schemaFilter = string.Empty;

                    // For a connection flagged IsU2File the schema argument is the single
                    // character "." instead of the user's schema filter.
                    if (u2VSConn.IsU2File)
                    {
                        schemaFilter = ".";
                    }
                    else
                    {
                        schemaFilter = this.Filter.SchemaFilter;
                    }

                    // Both arguments are quote-escaped before being placed inside the literal, so
                    // a table filter of AB'C is sent as 'AB''C'. A null SchemaFilter escapes to
                    // null, which string.Format renders as nothing, giving ''. The other arguments
                    // are fixed for every table listing.
                    sql = string.Format("call *HS.OLEDBINFO('TABS', '{0}', '{1}', '', 'TABLE', '1', '', 0, 1)", EscapeSqlLiteral(schemaFilter), EscapeSqlLiteral(tabnameFilter));
                }
                else
                {
                    // System owners are hidden by default through NOT LIKE 'SYS%'. When a schema
                    // filter is given, only owners matching that LIKE pattern are listed, and
                    // owners starting with SYS are then included if they match.
                    string typeCatFilter = "NOT LIKE 'SYS%'";
                    if (!string.IsNullOrEmpty(this.Filter.SchemaFilter))
                    {
                        typeCatFilter = "LIKE '" + EscapeSqlLiteral(this.Filter.SchemaFilter) + "'";
                    }

                    StringBuilder sb = new StringBuilder();

                    // The two branches build the same statement and differ only in the TABLE_NAME
                    // condition, which is added when a table-name filter exists.
                    if (tabnameFilter == string.Empty)
                    {
                        // select
                        sb.Append("SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, ");
                        sb.Append(" TABLE_TYPE, REMARKS FROM SQLTables ");
                        sb.Append(" WHERE 1 = 1 AND TABLE_TYPE = 'TABLE'");
                        sb.Append(" AND TABLE_OWNER " + typeCatFilter);
                        // ORDER BY uses select-list positions: 4 is TABLE_TYPE, followed by
                        // TABLE_CAT, TABLE_OWNER and TABLE_NAME. The leading spaces on each
                        // appended fragment keep the pieces from running together.
                        sb.Append("  ORDER BY 4, 1, 2, 3;");
                    }
                    else
                    {
                        // select
                        sb.Append("SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, ");
                        sb.Append(" TABLE_TYPE, REMARKS FROM SQLTables ");
                        sb.Append(" WHERE 1 = 1 AND TABLE_TYPE = 'TABLE'");
                        sb.Append(" AND TABLE_OWNER " + typeCatFilter);
                        // The filter is applied with LIKE, so % and _ in it act as wildcards; only
                        // single quotes are escaped.
                        sb.Append(" AND TABLE_NAME LIKE '" + EscapeSqlLiteral(tabnameFilter) + "'");
                        sb.Append("  ORDER BY 4, 1, 2, 3;");
                    }

                    sql = sb.ToString();
                }
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObject()");

            // The base class turns the text into the returned VSCommand; this method does not run
            // it.
            return (base.GetSQLCommand(sql));
        }

        /// <summary>
        /// Gets the sql to implement the maxRowsSQL
        /// </summary>
        /// <param name="maxNumberOfRows"></param>
        /// <returns></returns>
        public override String GetSQLForMaxRowsSQL(int maxNumberOfRows)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetSQLForMaxRowsSQL()");

            String ret = String.Empty;

            // Only UNIVERSE gets a row limit. With maxNumberOfRows 100 the result is "SAMPLE 100",
            // and 0 gives "SAMPLE 0". Every other platform gets an empty string. This method reads
            // em.DataConn directly, so both must be set.
            if (this.em.DataConn.ServerPlatform.Equals("UNIVERSE"))
            {
                ret = "SAMPLE " + maxNumberOfRows;
            }
            else
            {
                ret = string.Empty;
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "Return string for GetSQLForMaxRowsSQL:" + ret);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetSQLForMaxRowsSQL()");
            return (ret);
        }

        /// <summary>
        /// Gets the results for a given table.
        /// </summary>
        /// <param name="schemaName">The name of the schema to get the LabelAttribute values for.</param>
        /// <param name="uniqueName">A unique name.</param>
        /// <returns></returns>
        public override VSCommand GetDbObject(String schemaName, String uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObject(string schemaName, string uniqueName)");

            string selectSQL;

            // Both arguments must be non-null and non-empty. Otherwise an error is traced and
            // ArgumentException is thrown before any SQL is built.
            if ((schemaName == null) || (schemaName.Length == 0) ||
                (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceError, "ArgumentException: IndexU2::GetDbObject(string schemaName, string uniqueName)");
                throw new ArgumentException("GetDbObject");
            }

            selectSQL = string.Empty;

            // When em or DataConn is null, the method returns a command for an empty string, as
            // the parameterless overload does.
            if ((this.em != null) && (this.em.DataConn != null))
            {
                if (this.em.DataConn.ServerPlatform.Equals("UNIVERSE"))
                {
                    // The schema is escaped before it goes between the quotes, so a schema of AB'C
                    // is sent as 'AB''C'.
                    selectSQL = string.Format("call *HS.OLEDBINFO('TABS', '{0}', '', '', 'TABLE', '1', '', 0, 1)", EscapeSqlLiteral(schemaName));
                }
                else
                {
                    // Other platforms list tables from SQLTables whose owner matches schemaName as
                    // a LIKE pattern. The rows are ordered as in the parameterless overload: by
                    // type, then catalog, owner and name.
                    StringBuilder sb = new StringBuilder();
                    // select
                    sb.Append("SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, ");
                    sb.Append("TABLE_TYPE, REMARKS FROM SQLTables ");
                    sb.Append("WHERE 1 = 1 AND TABLE_TYPE = 'TABLE' ");
                    if (schemaName != null)
                    {
                        sb.Append("AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(schemaName) + "' ");
                    }
                    sb.Append("ORDER BY 4, 1, 2, 3;");
                    selectSQL = sb.ToString();
                }
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObject(string schemaName, string uniqueName)");

            return (this.GetSQLCommand(selectSQL));
        }

        /// <summary>
        /// Gets the results for a given table.
        /// </summary>
        /// <param name="schemaName">The name of the schema to get the LabelAttribute values for.</param>
        /// <param name="uniqueName">A unique name.</param>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObjectDetails(string schemaName, string uniqueName)");

            string selectSQL;

            // The same validation as GetDbObject(schemaName, uniqueName): an empty or null schema
            // or name throws ArgumentException before any SQL is built.
            if ((schemaName == null) || (schemaName.Length == 0) ||
                (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceError, "ArgumentException: IndexU2::GetDbObject(string schemaName, string uniqueName)");
                throw new ArgumentException("GetDbObject");
            }

            selectSQL = string.Empty;

            // This branch reads em.DataConn without the null check used in GetDbObject, so em and
            // its DataConn must be set.
            if (this.em.DataConn.ServerPlatform.Equals("UNIVERSE"))
            {
                VSConnectionU2 u2VSConn = (VSConnectionU2)this.em;

                // The UNIVERSE column listing passes an empty schema argument and the escaped
                // table name. The remaining arguments match the pattern of the TABS call apart
                // from the table-type slot.
                selectSQL = string.Format("call *HS.OLEDBINFO('COLS', '{0}', '{1}', '', '', '1', '', 0, 1)", string.Empty, EscapeSqlLiteral(uniqueName));
            }
            else
            {
                // DECODE maps NULLABLE 0 to 'NO', 1 to 'YES' and any other value to ''.
                // customizeVSDataTableDetails later reads these exact strings to set NULLS to N or
                // Y, so a row with '' keeps NULLS empty.
                string sqlSelectColumns = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME,  COLUMN_NAME, DATA_TYPE,  TYPE_NAME, LENGTH, SCALE, RADIX,  NULLABLE, REMARKS, COLUMN_DEFAULT,CHAR_OCTET_LENGTH, COLUMN_POSITION,  DECODE(NULLABLE, 0, 'NO', 1, 'YES', '') IS_NULLABLE  FROM SQLColumns  WHERE 1 = 1 ";

                if (schemaName != null)
                {
                    // Owner and table name are used as LIKE patterns after quote escaping, so %
                    // and _ act as wildcards here too.
                    sqlSelectColumns = sqlSelectColumns + " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(schemaName) + "' ";
                }

                if (uniqueName != null)
                {
                    sqlSelectColumns = sqlSelectColumns + " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(uniqueName) + "' ";
                }

                // ORDER BY 3, 14 sorts by TABLE_NAME and then by COLUMN_POSITION, the fourteenth
                // item in the select list, giving the columns in their table order.
                sqlSelectColumns = sqlSelectColumns + " ORDER BY 3, 14;";
                selectSQL = sqlSelectColumns;
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObjectDetails(string schemaName, string uniqueName)");

            return (this.GetSQLCommand(selectSQL));
        }

        /// <summary>
        /// Calculates the table type string for the filter building.
        /// </summary>
        public string getTableTypeFilter()
        {
            // Default type list returned when the filter has no table-type setting or when that
            // setting lacks the "(LUW)" marker.
            String typeFilter = "'T', 'H', 'S', 'U', 'N'";
            String filterString = "";
            // The table-type setting comes from the base filter, so a filter must be set before
            // this method is called.
            filterString = base.Filter.TableTypesFilter;

            if (filterString != null)
            {
                String retval = "";
                int jbase = 0; // indices to string manipulation - faster than using <code>split</code>
                int jnext = 0;

                // First, we need to rip everything after LUW off the string

                int jluw = filterString.IndexOf("(LUW)");

                // Only the text before the first "(LUW)" is used. For example, "T,V(LUW)X" is cut
                // to "T,V". The loop finds the comma at index 1 and appends "'T', ", moves jbase
                // to 2, finds no further comma, and appends "'V'", returning "'T', 'V'".
                if (jluw != -1)
                {

                    filterString = filterString.Substring(0, jluw);

                    // The loop walks comma positions with IndexOf instead of Split. Each piece is
                    // quote-escaped and wrapped in single quotes. Spaces next to a comma stay in
                    // the piece, so "T, V" gives "'T', ' V'".
                    while (jbase < filterString.Length)
                    {
                        jnext = filterString.IndexOf(',', jbase);

                        if (jnext > -1)
                        {
                            retval += "'" + EscapeSqlLiteral(filterString.Substring(jbase, jnext - jbase)) + "', ";
                            jbase = jnext + 1;
                        }
                        else
                        {
                            retval += "'" + EscapeSqlLiteral(filterString.Substring(jbase)) + "'";
                            jbase = filterString.Length;
                        }
                    }
                    return retval;
                }
                else
                {
                    return typeFilter;
                }
            }

            return (typeFilter);
        }

        /// <summary>
        /// Gets the results for the table details.
        /// </summary>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObjectDetails()");

            // Adds only tracing around the base implementation and returns its command unchanged.
            VSCommand retVal = base.GetDbObjectDetails();

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObjectDetails()");

            return (retVal);
        }

        /// <summary>
        /// Gets database object details for the current object.
        /// </summary>
        /// <param name="catalogName">catalogName must not be null or "" (else an ArgumentException is thrown)</param>
        /// <param name="owner">owner must not be null or "" (else an ArgumentException is thrown)</param>
        /// <param name="uniqueName">uniqueName must not be null or "" (else an ArgumentException is thrown)</param>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails(String catalogName, String owner, String uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");

            // All three of catalogName, owner and uniqueName must be non-empty. The check runs
            // here, before the base overload sees the values, and a failure is traced and thrown
            // as ArgumentException.
            if ((owner == null) || (owner.Length == 0) ||
                (uniqueName == null) || (uniqueName.Length == 0) ||
                (catalogName == null) || (catalogName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceError, "ArgumentException: TableU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
                throw new ArgumentException("GetDbObjectDetails");
            }

            VSCommand retVal = base.GetDbObjectDetails(catalogName, owner, uniqueName);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "TableU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
            return (retVal);
        }

        /// <summary>
        ///  Customize DataTable from a db2cli DataReader for consistency.
        /// </summary>
        /// <param name="dt">DS Table Schema</param>
        protected override void customizeVSDataTable(ref DataTable dt)
        {
            // A null table is rejected with ArgumentException. Otherwise the base customization
            // runs first, so the additions and renames below apply to the table as the base left
            // it.
            if (dt != null)
            {
                base.customizeVSDataTable(ref dt);

                // TBSPACE and COLCOUNT are added only when absent, and an existing column keeps
                // its values. A column created with Columns.Add(name) holds strings, so COLCOUNT
                // stores the text "0", not a number.
                if (dt.Columns["TBSPACE"] == null)
                {
                    dt.Columns.Add("TBSPACE");

                    if (dt.Columns["TBSPACE"] != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            dr["TBSPACE"] = "";
                        }
                    }
                }

                if (dt.Columns["COLCOUNT"] == null)
                {
                    dt.Columns.Add("COLCOUNT");

                    if (dt.Columns["COLCOUNT"] != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            dr["COLCOUNT"] = 0;
                        }
                    }
                }

                // Positional names from unnamed result columns are mapped to real names. Column0
                // and Column1 both target TABLE_CATALOG, so only one of them may be present, or
                // the second rename collides with the first.
                if (dt.Columns.Contains("Column0")) dt.Columns["Column0"].ColumnName = "TABLE_CATALOG";
                if (dt.Columns.Contains("Column1")) dt.Columns["Column1"].ColumnName = "TABLE_CATALOG";
                if (dt.Columns.Contains("Column14")) dt.Columns["Column14"].ColumnName = "IS_NULLABLE";

                // TABLE_SCHEM and TABLE_OWNER both become TABSCHEMA, which covers either catalog
                // layout. The row loop below needs a TABSCHEMA column after these renames, or the
                // row indexer throws ArgumentException.
                if (dt.Columns.Contains("TABLE_SCHEM")) dt.Columns["TABLE_SCHEM"].ColumnName = "TABSCHEMA";
                if (dt.Columns.Contains("TABLE_OWNER")) dt.Columns["TABLE_OWNER"].ColumnName = "TABSCHEMA";
                if (dt.Columns.Contains("TABLE_NAME")) dt.Columns["TABLE_NAME"].ColumnName = "TABNAME";
                if (dt.Columns.Contains("TABLE_TYPE")) dt.Columns["TABLE_TYPE"].ColumnName = "TYPE";

                // rows without a schema get the database name as schema;
                // a name that contains "."'s is kept in its original form as well

                foreach (DataRow dr in dt.Rows)
                {
                    // A row with a DBNull schema gets the connection's DatabaseAliasName, and its
                    // original spelling is kept in ORIGINAL_U2FILENAMEFORSCHEMA. For example, an
                    // alias MY.ACCT is stored as MY_ACCT in TABSCHEMA and as MY.ACCT in the
                    // original column. Both extra columns are created the first time such a row is
                    // met, and every row gets "" in them.
                    if (dr["TABSCHEMA"] == System.DBNull.Value)
                    {
                        if (dt.Columns.Contains("ORIGINAL_TABLESCHEMA") == false)
                        {
                            this.AddColumnWithEmptyString(ref dt, "ORIGINAL_TABLESCHEMA");
                        }

                        if (dt.Columns.Contains("ORIGINAL_U2FILENAMEFORSCHEMA") == false)
                        {
                            this.AddColumnWithEmptyString(ref dt, "ORIGINAL_U2FILENAMEFORSCHEMA");
                        }

                        String u2OriginalFileName = this.em.DataConn.DatabaseAliasName;

                        dr["ORIGINAL_U2FILENAMEFORSCHEMA"] = u2OriginalFileName;

                        if (u2OriginalFileName.Contains("."))
                        {
                            // replace '.'s with '_'s for the U2 code
                            dr["TABSCHEMA"] = u2OriginalFileName.Replace(".", "_");
                        }
                        else
                        {
                            dr["TABSCHEMA"] = u2OriginalFileName;
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentException("customizeVSDataTable");
            }
        }

        /// <summary>
        ///  Customize DataTable from a db2cli DataReader for consistency.
        /// </summary>
        /// <param name="dt">DS Table Schema</param>
        protected override void customizeVSDataTableDetails(ref DataTable dt)
        {
            // As in customizeVSDataTable, a null table throws ArgumentException and the base
            // customization runs before anything here.
            if (dt != null)
            {
                base.customizeVSDataTableDetails(ref dt);

                // For a UNIVERSE connection flagged IsU2File, GenerateColumnsTable replaces the
                // table with one built from its own schema. This must come before the renames
                // below: the generated table uses TABLE_SCHEM, COLUMN_NAME, ORDINAL_POSITION,
                // DECIMAL_DIGITS, COLUMN_SIZE and COLUMN_DEF, which those renames map to
                // TABSCHEMA, COLNAME, COLNO, SCALE, LENGTH and DEFAULT.
                if (em.DataConn.ServerPlatform.Equals("UNIVERSE"))
                {
                    VSConnectionU2 u2VSConn = (VSConnectionU2)this.em;

                    if (u2VSConn.IsU2File)
                    {
                        this.GenerateColumnsTable(ref dt);
                    }
                }

                // These columns are created before the row loop writes NULLS and IDENTITY. They
                // start as empty strings and keep that value in any row the loop does not set.
                this.AddColumnWithEmptyString(ref dt, "TYPESCHEMA");
                this.AddColumnWithEmptyString(ref dt, "NULLS");
                this.AddColumnWithEmptyString(ref dt, "IDENTITY");

                // Both spellings from the two sources end under one name. The SQLColumns query
                // returns COLUMN_POSITION and COLUMN_DEFAULT, while the generated table has
                // ORDINAL_POSITION and COLUMN_DEF, and both pairs become COLNO and DEFAULT. The
                // loop reads TABSCHEMA, IS_NULLABLE, TYPENAME, SCALE, TABNAME and COLNAME under
                // these new names.
                if (dt.Columns.Contains("Column1")) dt.Columns["Column1"].ColumnName = "TABLE_CATALOG";
                if (dt.Columns.Contains("Column14")) dt.Columns["Column14"].ColumnName = "IS_NULLABLE";
                if (dt.Columns.Contains("Column2")) dt.Columns["Column2"].ColumnName = "IS_NULLABLE";
                if (dt.Columns.Contains("TABLE_SCHEM")) dt.Columns["TABLE_SCHEM"].ColumnName = "TABSCHEMA";
                if (dt.Columns.Contains("TABLE_OWNER")) dt.Columns["TABLE_OWNER"].ColumnName = "TABSCHEMA";
                if (dt.Columns.Contains("TABLE_NAME")) dt.Columns["TABLE_NAME"].ColumnName = "TABNAME";
                if (dt.Columns.Contains("COLUMN_NAME")) dt.Columns["COLUMN_NAME"].ColumnName = "COLNAME";
                if (dt.Columns.Contains("ORDINAL_POSITION")) dt.Columns["ORDINAL_POSITION"].ColumnName = "COLNO";
                if (dt.Columns.Contains("COLUMN_POSITION")) dt.Columns["COLUMN_POSITION"].ColumnName = "COLNO";
                if (dt.Columns.Contains("TYPE_NAME")) dt.Columns["TYPE_NAME"].ColumnName = "TYPENAME";
                if (dt.Columns.Contains("DECIMAL_DIGITS")) dt.Columns["DECIMAL_DIGITS"].ColumnName = "SCALE";
                if (dt.Columns.Contains("COLUMN_SIZE")) dt.Columns["COLUMN_SIZE"].ColumnName = "LENGTH";
                if (dt.Columns.Contains("COLUMN_DEF")) dt.Columns["COLUMN_DEF"].ColumnName = "DEFAULT";
                if (dt.Columns.Contains("COLUMN_DEFAULT")) dt.Columns["COLUMN_DEFAULT"].ColumnName = "DEFAULT";

                String schema = string.Empty;
                String tab = string.Empty;

                // These flags make the primary-key and dictionary lookups run once per call, on
                // the first row, instead of once per column.
                Boolean bPrimaryKeyTable = false;
                Boolean bDictionaryTable = false;

                // dt1 holds the primary keys, dt5 the file information list and dt4 the dictionary
                // listing. dt1 and dt4 can stay null when their lookups fail, and the checks below
                // then skip that step.
                DataTable dt1 = null;
                DataTable dt5 = null;
                DataTable dt4 = null;

                foreach (DataRow dr in dt.Rows)
                {
                    // The same schema substitution as in customizeVSDataTable. Row 0 is handled
                    // first, so its TABSCHEMA is already filled when it is read below for the
                    // primary-key lookup.
                    if (dr["TABSCHEMA"] == System.DBNull.Value)
                    {
                        if (dt.Columns.Contains("ORIGINAL_TABLESCHEMA") == false)
                        {
                            this.AddColumnWithEmptyString(ref dt, "ORIGINAL_TABLESCHEMA");
                        }

                        if (dt.Columns.Contains("ORIGINAL_U2FILENAMEFORSCHEMA") == false)
                        {
                            this.AddColumnWithEmptyString(ref dt, "ORIGINAL_U2FILENAMEFORSCHEMA");
                        }

                        String u2OriginalFileName = this.em.DataConn.DatabaseAliasName;

                        dr["ORIGINAL_U2FILENAMEFORSCHEMA"] = u2OriginalFileName;

                        if (u2OriginalFileName.Contains("."))
                        {
                            // replace '.'s with '_'s for the U2 code
                            dr["TABSCHEMA"] = u2OriginalFileName.Replace(".", "_");
                        }
                        else
                        {
                            dr["TABSCHEMA"] = u2OriginalFileName;
                        }
                    }

                    // IS_NULLABLE must hold a string, because these casts throw
                    // InvalidCastException on DBNull. "NO" gives NULLS N and "YES" gives Y. Any
                    // other text leaves the empty string added above.
                    if ("NO" == (String)dr["IS_NULLABLE"])
                    {
                        dr["NULLS"] = "N";
                    }

                    if ("YES" == (String)dr["IS_NULLABLE"])
                    {
                        dr["NULLS"] = "Y";
                    }

                    // TYPENAME must also be a non-null string. For example, SQL_VARCHAR becomes
                    // VARCHAR; Replace removes every occurrence of SQL_, not only a leading one.
                    String sTypeName = (String)dr["TYPENAME"];

                    // make sql types datatable type names
                    // (e.g. SQL_VARCHAR should be VARCHAR)

                    if (sTypeName.Contains("SQL_"))
                    {
                        dr["TYPENAME"] = sTypeName.Replace("SQL_", string.Empty);
                    }

                    // IDENTITY defaults to N and is set to Y only by the dictionary match further
                    // down.
                    dr["IDENTITY"] = "N";

                    // A missing scale is stored as 0, so the SCALE field carries a value in every
                    // row the loop reaches.
                    if (dr["SCALE"] == System.DBNull.Value)
                    {
                        dr["SCALE"] = 0;
                    }

                    // Runs on the first row only. The key table is fetched for the schema and name
                    // in row 0 and reused for every later row, so all rows are treated as one
                    // table.
                    if (bPrimaryKeyTable == false)
                    {
                        schema = (String)dt.Rows[0]["TABSCHEMA"];
                        tab = (String)dt.Rows[0]["TABNAME"];
                        dt1 = this.GetPrimaryKeyTable(schema, tab);
                        bPrimaryKeyTable = true;
                    }

                    // COLNAME must be a string. It is the key for both the primary-key and the
                    // dictionary lookups.
                    String columnName = (String)dr["COLNAME"];
                    DataRow[] foundRows = null;

                    if (dt1 != null)
                    {
                        // Select expressions also double single quotes inside string literals, so
                        // a column named AB'C is matched as 'AB''C'.
                        foundRows = dt1.Select("COLUMN_NAME = '" + EscapeSqlLiteral(columnName) + "'");

                        // A key column gets its KEY_SEQ copied into KEYSEQ, and NULLS is forced to
                        // N whatever the nullable flag said. KEYSEQ must already exist in dt, and
                        // KEY_SEQ must be a boxed Int32 for the cast.
                        if (foundRows.Length > 0)
                        {
                            // primary key column
                            dr["KEYSEQ"] = (Int32)foundRows[0]["KEY_SEQ"];
                            dr["NULLS"] = "N";
                        }
                    }

                    // The dictionary check applies to UNIVERSE only. On the first row, the file
                    // information list maps the table name to its base file, and that base file's
                    // dictionary is listed. tab was set by the key lookup above, which runs
                    // earlier in the same iteration.
                    if (em.DataConn.ServerPlatform.Equals("UNIVERSE"))
                    {
                        if (bDictionaryTable == false)
                        {
                            dt5 = this.GetFileInfoTable();
                            String sBaseTableName = this.GetBaseFileName(dt5, tab);
                            dt4 = this.GetDictionaryTable(sBaseTableName);
                            bDictionaryTable = true;
                        }

                        if (dt4 != null)
                        {
                            // A column whose name appears in the listing's FIELD column is marked
                            // IDENTITY Y. The listing must have a FIELD column, or Select throws
                            // and the exception leaves this method.
                            String filter = "FIELD = '" + EscapeSqlLiteral(columnName) + "'";

                            foundRows = dt4.Select(filter);

                            if (foundRows.Length > 0)
                            {
                                dr["IDENTITY"] = "Y";
                            }
                        }
                    }
                }

            }
            else
            {
                throw new ArgumentException("customizeVSDataTableDetails");
            }
        }


        /// <summary>
        /// This method checks if the data table has a column, if it doesn't it
        /// creates the column and sets the entire column to zero.
        /// </summary>
        /// <param name="dt">data table</param>
        /// <param name="columnName">column name</param>        
        private void AddColumnWithZero(ref DataTable dt, string columnName)
        {
            // The column is created only when absent, so an existing column and its data are left
            // alone. The new column is string-typed, so each existing row gets the text "0".
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);

                if (dt.Columns[columnName] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[columnName] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// This method checks if the data table has a column, if it doesn't it
        /// creates the column and sets the entire column to empty string.
        /// </summary>
        /// <param name="dt">data table</param>
        /// <param name="columnName">column name</param>        
        private void AddColumnWithEmptyString(ref DataTable dt, string columnName)
        {
            // Each existing row of a newly created column gets "". Rows added to the table later
            // get the column default, DBNull, instead.
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);

                if (dt.Columns[columnName] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[columnName] = "";
                    }
                }
            }
        }

        /// <summary>
        /// This method checks if the data table has a column, if it doesn't it
        /// creates the column and sets the entire column to DBNull.
        /// </summary>
        /// <param name="dt">data table</param>
        /// <param name="columnName">column name</param>        
        private void AddColumnWithDBNull(ref DataTable dt, string columnName)
        {
            // Each existing row of a newly created column gets DBNull.Value, and an existing
            // column is left untouched.
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);

                if (dt.Columns[columnName] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[columnName] = DBNull.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Generate a CLI Data Table of the primary keys when called with schema and tables
        /// </summary>
        /// <returns>Datatable implementation</returns>
        private DataTable GetPrimaryKeyTable(string schemaName, string tableName)
        {
            // Unlike the GetDbObject methods, this runs its query at once and returns the rows.
            // Any exception is caught after the command is disposed, and the caller gets whatever
            // dt held at that point, which is null if the query never returned.
            DataTable dt = null;
            VSCommand vsCmd = null;

            try
            {
                string sqlSelectKeys = string.Empty;

                if (this.em.DataConn.ServerPlatform.Equals("UNIVERSE"))
                {
                    VSConnectionU2 u2VSConn = (VSConnectionU2)this.em;

                    // This overwrites the parameter, so for U2 file connections the "." replaces
                    // the schema that customizeVSDataTableDetails read from row 0.
                    if (u2VSConn.IsU2File)
                    {
                        // this is a U2 File, not a SCHEMA, so the schema is passed as a "."
                        schemaName = ".";
                    }

                    sqlSelectKeys = string.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)", EscapeSqlLiteral(schemaName), EscapeSqlLiteral(tableName));

                    vsCmd = base.VsConnectionInst.CreateCommand(sqlSelectKeys);
                    dt = vsCmd.GetDataTable();
                }
                else
                {
                    // SQLSpecialColumns supplies COLUMN_NAME and KEY_SEQ, the two fields
                    // customizeVSDataTableDetails reads from this table. TABLE_CAT and PK_NAME are
                    // constant empty strings.
                    sqlSelectKeys = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME,  COLUMN_NAME, KEY_SEQ, '' PK_NAME  FROM SQLSpecialColumns  WHERE 1 = 1 ";

                    // A null schema or table name drops that condition, which widens the key
                    // listing to every owner or every table.
                    if (schemaName != null)
                    {
                        sqlSelectKeys = sqlSelectKeys + " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(schemaName) + "' ";
                    }

                    if (tableName != null)
                    {
                        sqlSelectKeys = sqlSelectKeys + " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(tableName) + "' ";
                    }

                    sqlSelectKeys = sqlSelectKeys + " ORDER BY TABLE_NAME, KEY_SEQ;";

                    vsCmd = base.VsConnectionInst.CreateCommand(sqlSelectKeys);

                    dt = vsCmd.GetDataTable();
                }

                // release the command
                vsCmd.DbCommandInst.Dispose();

                //Serialize DataTable to retrieve DataTable data as XML string
                System.IO.StringWriter stream = new System.IO.StringWriter();
                // The key table is serialized to XML only for trace output and is not changed by
                // this. WriteXml runs whether or not tracing is on, because the trace switch is
                // checked only in the WriteLineIf calls.
                dt.WriteXml(stream);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, "======U2 Primary Key Table in TableU2 Class======");
                String strXML = stream.GetStringBuilder().ToString();
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2U2).TraceInfo, strXML);
            }
            catch (Exception)
            {
                // On failure the command is released here, since the dispose in the try is
                // skipped.
                if (vsCmd != null)
                {
                    vsCmd.DbCommandInst.Dispose();
                }
            }

            return dt;
        }

        /// <summary>
        /// Generate a fake CLI Data Table in U2 UniData when passed schema and table information
        /// (in place of the SQLColumns call being done.)
        /// </summary>
        /// <param name="dt">Passed result set from call to the CLI API layer.</param>
        private void GenerateColumnsTable(ref DataTable dt)
        {
            // The schema table has one row per column of dt, with fields such as ColumnName,
            // DataType, ColumnSize, AllowDBNull and ColumnOrdinal. Each of those rows becomes one
            // row shaped like an SQLColumns result.
            DataTable vsDataTable = dt.CreateDataReader().GetSchemaTable();

            // rowCount is the number of columns in the incoming dt, not its number of data rows.
            int rowCount = vsDataTable.Rows.Count;

            try
            {
                // The 18 columns follow the SQLColumns layout by name. After the renames in
                // customizeVSDataTableDetails, the fields read there are found under TABSCHEMA,
                // COLNAME, TYPENAME, SCALE, COLNO and IS_NULLABLE.
                DataTable TableColumn = new DataTable("TableColumn");

                DataColumn RsTableCat = new DataColumn("TABLE_CAT", typeof(System.String));
                DataColumn RsTableSchem = new DataColumn("TABLE_SCHEM", typeof(System.String));
                DataColumn RsTableName = new DataColumn("TABLE_NAME", typeof(System.String));
                DataColumn RsColumnName = new DataColumn("COLUMN_NAME", typeof(System.String));
                DataColumn RsDataType = new DataColumn("DATA_TYPE", typeof(System.Int32));
                DataColumn RsTypeName = new DataColumn("TYPE_NAME", typeof(System.String));
                DataColumn RsColumnSize = new DataColumn("COLUMN_SIZE", typeof(System.Int32));
                DataColumn RsBufferLength = new DataColumn("BUFFER_LENGTH", typeof(System.Int32));
                DataColumn RsDecimalDigits = new DataColumn("DECIMAL_DIGITS", typeof(System.Int32));
                DataColumn RsNumPrecRadix = new DataColumn("NUM_PREC_RADIX", typeof(System.Int32));
                DataColumn RsNullable = new DataColumn("NULLABLE", typeof(System.Int32));
                DataColumn RsRemarks = new DataColumn("REMARKS", typeof(System.String));
                DataColumn RsColumnDef = new DataColumn("COLUMN_DEF", typeof(System.String));
                DataColumn RsSqlDataType = new DataColumn("SQL_DATA_TYPE", typeof(System.Int32));
                DataColumn RsSqlDatetimeSub = new DataColumn("SQL_DATETIME_SUB", typeof(System.Int32));
                DataColumn RsCharOctetLength = new DataColumn("CHAR_OCTET_LENGTH", typeof(System.Int32));
                DataColumn RsOrdinalPosition = new DataColumn("ORDINAL_POSITION", typeof(System.Int32));
                DataColumn RsIsNullable = new DataColumn("IS_NULLABLE", typeof(System.String));

                TableColumn.Columns.Add(RsTableCat);
                TableColumn.Columns.Add(RsTableSchem);
                TableColumn.Columns.Add(RsTableName);
                TableColumn.Columns.Add(RsColumnName);
                TableColumn.Columns.Add(RsDataType);
                TableColumn.Columns.Add(RsTypeName);
                TableColumn.Columns.Add(RsColumnSize);
                TableColumn.Columns.Add(RsBufferLength);
                TableColumn.Columns.Add(RsDecimalDigits);
                TableColumn.Columns.Add(RsNumPrecRadix);
                TableColumn.Columns.Add(RsNullable);
                TableColumn.Columns.Add(RsRemarks);
                TableColumn.Columns.Add(RsColumnDef);
                TableColumn.Columns.Add(RsSqlDataType);
                TableColumn.Columns.Add(RsSqlDatetimeSub);
                TableColumn.Columns.Add(RsCharOctetLength);
                TableColumn.Columns.Add(RsOrdinalPosition);
                TableColumn.Columns.Add(RsIsNullable);

                for (int cnt = 0; cnt < rowCount; cnt++)
                {
                    Int32 iCLItype;
                    Type iCLDataType;

                    DataRow drNew = TableColumn.NewRow();

                    drNew["TABLE_CAT"] = "";
                    // TABLE_SCHEM is left DBNull, so after it is renamed to TABSCHEMA,
                    // customizeVSDataTableDetails fills it with the database alias.
                    drNew["TABLE_SCHEM"] = System.DBNull.Value;
                    drNew["TABLE_NAME"] = vsDataTable.Rows[cnt]["BaseTableName"];
                    drNew["COLUMN_NAME"] = vsDataTable.Rows[cnt]["ColumnName"];

                    // Type, size and nullability are filled only when the schema table has a
                    // ProviderType column. Without it, a row keeps only its catalog, table and
                    // column names, with DBNull elsewhere.
                    if (vsDataTable.Columns.Contains("ProviderType"))
                    {
                        iCLItype = (Int32)vsDataTable.Rows[cnt]["ProviderType"];
                        iCLDataType = (Type)vsDataTable.Rows[cnt]["DataType"];

                        // ProviderType alone does not choose the type: each case also checks the
                        // CLR DataType. A mismatch or an unlisted code leaves DATA_TYPE and
                        // TYPE_NAME DBNull. For example, a String column whose ProviderType is 13
                        // gets DATA_TYPE 12 and TYPE_NAME VARCHAR.
                        switch (iCLItype)
                        {
                            case 13:
                                if (iCLDataType == typeof(System.String))
                                {
                                    drNew["DATA_TYPE"] = 12;
                                    drNew["TYPE_NAME"] = "VARCHAR";
                                }
                                break;

                            case 12:
                                if (iCLDataType == typeof(System.String))
                                {
                                    drNew["DATA_TYPE"] = 1;
                                    drNew["TYPE_NAME"] = "CHAR";
                                }
                                break;

                            case 9:
                                if (iCLDataType == typeof(System.DateTime))
                                {
                                    drNew["DATA_TYPE"] = 91;
                                    drNew["TYPE_NAME"] = "DATE";
                                }
                                break;

                            case 2:
                                if (iCLDataType == typeof(System.Int32))
                                {
                                    drNew["DATA_TYPE"] = 4;
                                    drNew["TYPE_NAME"] = "INTEGER";
                                }
                                break;

                            case 1:
                                if (iCLDataType == typeof(System.Int16))
                                {
                                    drNew["DATA_TYPE"] = 5;
                                    drNew["TYPE_NAME"] = "SMALLINT";
                                }
                                break;

                            case 7:
                                if (iCLDataType == typeof(System.Decimal))
                                {
                                    drNew["DATA_TYPE"] = 3;
                                    drNew["TYPE_NAME"] = "DECIMAL";
                                }
                                break;

                            case 8:
                                if (iCLDataType == typeof(System.Decimal))
                                {
                                    drNew["DATA_TYPE"] = 2;
                                    drNew["TYPE_NAME"] = "NUMERIC";
                                }
                                break;

                            // Codes 6 and 5 both require Double and produce FLOAT and DOUBLE
                            // respectively, just as 7 and 8 both require Decimal and produce
                            // DECIMAL and NUMERIC.
                            case 6:
                                if (iCLDataType == typeof(System.Double))
                                {
                                    drNew["DATA_TYPE"] = 6;
                                    drNew["TYPE_NAME"] = "FLOAT";
                                }
                                break;

                            case 4:
                                if (iCLDataType == typeof(System.Single))
                                {
                                    drNew["DATA_TYPE"] = 7;
                                    drNew["TYPE_NAME"] = "REAL";
                                }
                                break;

                            case 5:
                                if (iCLDataType == typeof(System.Double))
                                {
                                    drNew["DATA_TYPE"] = 8;
                                    drNew["TYPE_NAME"] = "DOUBLE";
                                }
                                break;

                            case 10:
                                if (iCLDataType == typeof(System.TimeSpan))
                                {
                                    drNew["DATA_TYPE"] = 92;
                                    drNew["TYPE_NAME"] = "TIME";
                                }
                                break;

                            case 11:
                                if (iCLDataType == typeof(System.DateTime))
                                {
                                    drNew["DATA_TYPE"] = 11;
                                    drNew["TYPE_NAME"] = "TIMESTAMP";
                                }
                                break;
                        }

                        // ColumnSize fills both COLUMN_SIZE and NUM_PREC_RADIX.
                        drNew["COLUMN_SIZE"] = vsDataTable.Rows[cnt]["ColumnSize"];

                        drNew["BUFFER_LENGTH"] = 0;

                        // Always set this to zero for a U2 UniData OLE DB table implementation
                        drNew["DECIMAL_DIGITS"] = 0;
                        drNew["NUM_PREC_RADIX"] = vsDataTable.Rows[cnt]["ColumnSize"];

                        // AllowDBNull must be a boxed bool. true gives NULLABLE 1 and IS_NULLABLE
                        // YES, and false gives 0 and NO.
                        bool nullable = (bool)vsDataTable.Rows[cnt]["AllowDBNull"];

                        drNew["NULLABLE"] = System.Convert.ToInt32(nullable);
                        drNew["REMARKS"] = "";
                        drNew["COLUMN_DEF"] = 0;
                        drNew["SQL_DATA_TYPE"] = 0;
                        drNew["SQL_DATETIME_SUB"] = 0;
                        drNew["CHAR_OCTET_LENGTH"] = 0;
                        // ColumnOrdinal is zero-based, and adding one gives the one-based
                        // position, so the first column of dt becomes 1.
                        drNew["ORDINAL_POSITION"] = ((Int32)vsDataTable.Rows[cnt]["ColumnOrdinal"]) + 1;

                        if (nullable == false)
                        {
                            drNew["IS_NULLABLE"] = "NO";
                        }
                        else
                        {
                            drNew["IS_NULLABLE"] = "YES";
                        }
                    }

                    TableColumn.Rows.Add(drNew);
                    // Committing each row leaves it in the Unchanged state rather than Added.
                    drNew.AcceptChanges();
                }

                TableColumn.AcceptChanges();

                // The schema table is emptied of rows and columns, Merge then brings in
                // TableColumn's columns and rows, and the ref parameter is pointed at the result.
                // The caller's dt is therefore replaced, and the object it referred to before is
                // not modified.
                vsDataTable.Rows.Clear();
                vsDataTable.Columns.Clear();

                vsDataTable.Merge(TableColumn);
                dt = vsDataTable;

            }
            catch (Exception e)
            {
                // Any failure is swallowed. If it happens before the ref assignment, the caller
                // keeps its original table.
                string s = e.Message;
            }
        }

        /// <summary>
        /// Runs the file information call and returns the tables with
        /// the underlying base file of each, as used by the UniOLEDB client.
        /// </summary>
        /// <returns>output table</returns>
        private DataTable GetFileInfoTable()
        {
            // The *HS.FILEINFO call is read through its first column as text. Each row is split on
            // commas into seven fields, single quotes are removed, and the fields are stored under
            // the columns added below. For example, 'A','B','C','D','E','F','G' becomes A through
            // G.
            DataTable outTable = null;
            // Created before the try, so both exits return it: the result is never null, though it
            // may be empty.
            DataTable dtFILEINFO = new DataTable();
            VSCommand vsCmd = null;

            try
            {
                VSConnectionU2 u2Conn = (VSConnectionU2)this.em;

                string sqlStatement = "CALL *HS.FILEINFO('','SQLTAB','1')";

                vsCmd = base.VsConnectionInst.CreateCommand(sqlStatement);
                outTable = vsCmd.GetDataTable();

                DataTableReader sqldr = outTable.CreateDataReader();

                DataColumn ColumnTableName = new DataColumn("TableName");
                dtFILEINFO.Columns.Add(ColumnTableName);

                DataColumn ColumnBaseFileName = new DataColumn("BaseFileName");
                dtFILEINFO.Columns.Add(ColumnBaseFileName);

                DataColumn ColumnTableExpression = new DataColumn("TableExpression");
                dtFILEINFO.Columns.Add(ColumnTableExpression);

                DataColumn ColumnAssociation = new DataColumn("Association");
                dtFILEINFO.Columns.Add(ColumnAssociation);

                DataColumn ColumnSlistName = new DataColumn("SlistName");
                dtFILEINFO.Columns.Add(ColumnSlistName);

                DataColumn ColumnAccessSetting = new DataColumn("AccessSetting");
                dtFILEINFO.Columns.Add(ColumnAccessSetting);

                DataColumn ColumnDescription = new DataColumn("Description");
                dtFILEINFO.Columns.Add(ColumnDescription);

                while (sqldr.Read())
                {
                    // Fields past the seventh are dropped. A line with fewer than seven fields
                    // throws IndexOutOfRangeException on the missing index.
                    String readLine = (string)sqldr[0];
                    char[] delimiter = new char[] { ',' };

                    String[] strSplit = readLine.Split(delimiter);

                    DataRow drNew = dtFILEINFO.NewRow();
                    // Regex.Replace with the pattern ' removes every single quote, including any
                    // inside a value.
                    drNew[0] = Regex.Replace(strSplit[0], "'", "");
                    drNew[1] = Regex.Replace(strSplit[1], "'", "");
                    drNew[2] = Regex.Replace(strSplit[2], "'", "");
                    drNew[3] = Regex.Replace(strSplit[3], "'", "");
                    drNew[4] = Regex.Replace(strSplit[4], "'", "");
                    drNew[5] = Regex.Replace(strSplit[5], "'", "");
                    drNew[6] = Regex.Replace(strSplit[6], "'", "");

                    dtFILEINFO.Rows.Add(drNew);
                    dtFILEINFO.AcceptChanges();
                }

                // The command is disposed here on success and in the catch on failure, where the
                // rows read so far are still returned.
                vsCmd.DbCommandInst.Dispose();

                return dtFILEINFO;
            }
            catch (Exception e)
            {
                if (vsCmd != null)
                {
                    vsCmd.DbCommandInst.Dispose();
                }
                string s = e.Message;
                return dtFILEINFO;
            }
        }

        /// <summary>
        /// Execute a "LIST DICT" U2 SQL verb against the given table and
        /// render the result as XML. This XML is used in the calling code
        /// to know of data type information that is not provided in the API.
        /// </summary>
        /// <param name="tableName">Table Name</param>
        /// <returns>Datatable implementation</returns>
        private DataTable GetDictionaryTable(string tableName)
        {
            // outTable is never assigned, so any failure returns null, which
            // customizeVSDataTableDetails checks before using the listing.
            DataTable outTable = null;
            VSDataReader vsReader = null;
            VSCommand vsCmd = null;

            try
            {
                VSConnectionU2 u2Conn = (VSConnectionU2)this.em;

                // tableName is the base file name that GetBaseFileName resolved, or the table name
                // itself when no mapping was found.
                string sqlStatement = "CALL LIST DICT " + tableName + "  WITH TYPE EQ I TOXML ELEMENTS";

                vsCmd = base.VsConnectionInst.CreateCommand(sqlStatement);

                vsReader = vsCmd.ExecuteReader();

                // The first row from the reader is skipped and empty rows are dropped. Every other
                // row is appended as a line, and the joined lines are parsed as one XML document.
                int gotFirstLine = 0;
                StringBuilder sbXMLstring = new StringBuilder();

                while (vsReader.DbDataReaderInst.Read())
                {
                    String readLine = (string)vsReader.DbDataReaderInst[0];

                    if (gotFirstLine > 0)
                    {
                        if (readLine != string.Empty)
                        {
                            sbXMLstring.AppendLine(readLine);
                        }
                    }

                    gotFirstLine++;
                }

                vsReader.DbDataReaderInst.Dispose();

                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // DTDs in the listing are ignored and no resolver is set, so the parser does not
                // fetch external resources while reading it.
                settings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                settings.XmlResolver = null;

                DataSet ds = new DataSet();

                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(new System.IO.StringReader(sbXMLstring.ToString()), settings))
                {
                    // ReadXml infers tables from the elements. The first inferred table is
                    // returned, and a document that yields none makes Tables[0] throw, which ends
                    // in the catch with null.
                    ds.ReadXml(xmlReader);
                }

                vsCmd.DbCommandInst.Dispose();
                return ds.Tables[0];
            }
            catch (Exception e)
            {
                if (vsReader != null)
                {
                    vsReader.DbDataReaderInst.Dispose();
                }
                if (vsCmd != null)
                {
                    vsCmd.DbCommandInst.Dispose();
                }
                string s = e.Message;
                return outTable;
            }
        }

        /// <summary>
        /// This translates the given table name as yielded from the overall
        /// API and returns the value in the table derived from the current
        /// syquery to get all the syn Tables. In UniData, syn tables can refer to
        /// multiple BASE TABLE (a real table, not a table association)
        /// </summary>
        /// <param name="cliDataTable">passed in datatable</param>
        /// <param name="tableName">given name of the OLEDB synthetic Table</param>        
        private string GetBaseFileName(DataTable cliDataTable, string tableName)
        {
            try
            {
                // The given name is returned whenever no mapping can be made: for a null or empty
                // name, a null or empty table, or any exception. A name with no matching TableName
                // row makes index 0 throw IndexOutOfRangeException, and the catch turns that into
                // the same result.
                if (!String.IsNullOrEmpty(tableName))
                {
                    if (cliDataTable != null)
                    {
                        if (cliDataTable.Rows.Count != 0)
                        {
                            String tableFilter = "TableName = '" + EscapeSqlLiteral(tableName) + "'";

                            DataRow[] foundRowsBaseFileName;

                            foundRowsBaseFileName = cliDataTable.Select(tableFilter);

                            // When several rows match, the BaseFileName of the first one is used.
                            return (String)foundRowsBaseFileName[0]["BaseFileName"];
                        }
                        else
                        {
                            return tableName;
                        }
                    }
                    else
                    {
                        return tableName;
                    }
                }
                else
                {
                    return tableName;
                }
            }
            catch (Exception e)
            {
                string msg = e.Message;
                return tableName;
            }
        }

        /// <summary>
        /// Doubles the single quotes of a value that is placed in a quoted SQL literal.
        /// </summary>
        /// <param name="value">value to escape, may be null</param>
        /// <returns>escaped value, or null for null</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Null passes through as null, which string.Format and string concatenation both
            // render as empty. For example, AB'C becomes AB''C, so the quote is read as part of
            // the literal. The same doubling works inside DataTable.Select expressions.
            if (value == null)
            {
                return null;
            }

            return value.Replace("'", "''");
        }
        #endregion

	}
}
