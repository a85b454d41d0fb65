/*
 * Builds commands that fetch the key columns of one U2 table and reshapes the returned rows into
 * the column layout of an index catalog. The two-argument GetDbObject and GetDbObjectDetails
 * overloads choose between two queries by the connection's ServerPlatform: a SELECT on
 * SQLSpecialColumns, or a call to *HS.OLEDBINFO with 'KEYS', where the owner is replaced by "."
 * for a U2 file or when the account query in CheckForAccounts returns no rows.
 * customizeVSDataTableDetails then renames columns, adds index columns with fixed values and fills
 * an empty TABSCHEMA from the database alias. The connection kept by the constructor is what every
 * later query and cast relies on.
 */
using System;
using System.Data;
using System.IO;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.U2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
    /// <summary>
    /// Index class for U2
    /// </summary>
    public class IndexU2 : VSIndexDB2
    {
        /// <summary>
        /// Same connection that is passed to the base class; kept here so the methods below can
        /// cast it to VSConnectionU2 and read its DataConn.
        /// </summary>
        private VSConnection vsConn;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConnection"></param>
        public IndexU2(VSConnection vsConnection)
            : base(vsConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::IndexU2()");
            this.vsConn = vsConnection;
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::IndexU2()");
        }

        /// <summary>
        /// GetDbObject for U2 (overrides the base class)
        /// </summary>
        /// <returns>VSCommand</returns>
        public override VSCommand GetDbObject()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObject()");
            // Adds only enter and exit tracing around the base implementation.
            VSCommand vsc = base.GetDbObject();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObject()");
            return vsc;
        }

        /// <summary>
        /// GetDbObject for U2 (overrides the base class)
        /// </summary>
        /// <returns>VSCommand</returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObject(string schemaName, string uniqueName)");
            DataConnU2 dataConn = (DataConnU2)this.vsConn.DataConn;

            string sql = string.Empty;

            // A null or empty schema, or a null or empty name, ends in ArgumentException, so the
            // query text below is only built when both are present.
            if (schemaName != null && schemaName.Length != 0)
            {
                if (uniqueName != null && uniqueName.Length != 0)
                {
                    string tName = uniqueName;
                    string owner = schemaName;
                    // Ordinal, case-sensitive comparison: only the exact text "UNIVERSE" takes the
                    // OLEDBINFO branch, and every other platform gets the SQLSpecialColumns query.
                    if (!vsConn.DataConn.ServerPlatform.Equals("UNIVERSE"))
                    {
                        // "WHERE 1 = 1" lets each filter below be appended with a leading AND
                        // whether or not an earlier one was added.
                        sql = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME,  COLUMN_NAME, KEY_SEQ, '' PK_NAME  FROM SQLSpecialColumns  WHERE 1 = 1 ";
                        if (owner != null)
                            sql = sql + " AND TABLE_OWNER LIKE '" + EscapeLiteral(owner) + "' ";
                        if (tName != null)
                            sql += " AND TABLE_NAME LIKE '" + EscapeLiteral(tName) + "' ";
                        // Sorting by TABLE_NAME and KEY_SEQ returns the key columns of each table
                        // in key order.
                        sql += " ORDER BY TABLE_NAME, KEY_SEQ;";
                    }

                    else //  Sending information to U2 OLEDB connection
                    {
                        // The || short-circuits, so the extra ACCTS round trip in CheckForAccounts
                        // only runs when the connection is not a U2 file.
                        if (((VSConnectionU2)vsConn).IsU2File || this.CheckForAccounts())
                        {
                            owner = ".";
                            schemaName = owner;
                        }
                        // Owner and table name fill the second and third arguments of the KEYS
                        // call, with quotes doubled by EscapeLiteral.
                        sql = string.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)", EscapeLiteral(owner), EscapeLiteral(tName));
                    }
                }
                else
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceError, "ArgumentException: IndexU2::GetDbObject(string schemaName, string uniqueName)");
                    throw new ArgumentException("GetDbObject");
                }
            }

            else
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceError, "ArgumentException: IndexU2::GetDbObject(string schemaName, string uniqueName)");
                throw new ArgumentException("GetDbObject");
            }

            // The exit trace is written before the command is created, so a failure inside
            // GetSQLCommand appears after the exit entry.
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObject(string schemaName, string uniqueName)");
            return base.GetSQLCommand(sql);
        }

        /// <summary>
        /// GetDbObjectDetails for U2 (overrides the base class)
        /// </summary>
        /// <returns>VSCommand</returns>
        public override VSCommand GetDbObjectDetails()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObjectDetails()");
            VSCommand vsc = base.GetDbObjectDetails();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObjectDetails()");
            return vsc;
        }

        /// <summary>
        /// GetDbObjectDetails for U2 (overrides the base class)
        /// </summary>
        /// <returns>VSCommand</returns>
        public override VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
        {
            // Ignores all three arguments and hands the same fixed text to GetSQLCommand on every
            // call.
            return base.GetSQLCommand("call IndexU2 ::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
        }

        /// <summary>
        /// GetDbObjectDetails for U2 (overrides the base class)
        /// </summary>
        /// <returns>VSCommand</returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObjectDetails(string schemaName, string uniqueName)");
            DataConnU2 dataConn = (DataConnU2)this.vsConn.DataConn;

            string sql = string.Empty;

            // Same checks and query choice as the two-argument GetDbObject; the KEYS call here
            // passes schemaName, which equals owner in both paths because both are set together.
            if (schemaName != null && schemaName.Length != 0)
            {
                if (uniqueName != null && uniqueName.Length != 0)
                {
                    string owner = schemaName;
                    string tName = uniqueName;
                    if (!vsConn.DataConn.ServerPlatform.Equals("UNIVERSE"))
                    {
                        sql = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME,  COLUMN_NAME, KEY_SEQ, '' PK_NAME  FROM SQLSpecialColumns  WHERE 1 = 1 ";
                        if (owner != null)
                            sql = sql + " AND TABLE_OWNER LIKE '" + EscapeLiteral(owner) + "' ";
                        if (tName != null)
                            sql += " AND TABLE_NAME LIKE '" + EscapeLiteral(tName) + "' ";
                        sql += " ORDER BY TABLE_NAME, KEY_SEQ;";
                    }

                    else //  Sending information to U2 OLEDB connection
                    {
                        // As in GetDbObject, CheckForAccounts is skipped when IsU2File is true.
                        if (((VSConnectionU2)vsConn).IsU2File || this.CheckForAccounts())
                        {
                            owner = ".";
                            schemaName = owner;
                        }
                        sql = string.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)", EscapeLiteral(schemaName), EscapeLiteral(tName));
                    }
                }
                else
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceError, "ArgumentException: IndexU2::GetDbObjectDetails(string schemaName, string uniqueName)");
                    throw new ArgumentException("GetDbObject");
                }
            }

            else
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceError, "ArgumentException: IndexU2::GetDbObjectDetails(string schemaName, string uniqueName)");
                throw new ArgumentException("GetDbObject");
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "IndexU2::GetDbObjectDetails(string schemaName, string uniqueName)");
            return base.GetSQLCommand(sql);

        }

        /// <summary>
        /// CustomizeVSDataTableDetails method (overrides the base class virtual method) to change the columns for the catalog description
        /// </summary>
        /// <param name="dt">DataTable</param>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            // The null check must come first, since WriteXml below would fail on a null table.
            if (dt == null)
                throw new ArgumentException("customizeVSDataTableDetails");

            // The XML dump is built on every call, even when the TraceInfo switch is off and
            // nothing is written.
            StringWriter sw = new StringWriter();
            dt.WriteXml(sw);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, "======U2 Primary Key Table in IndexU2 Class======");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IDT_VSTRACE_DB2_Other).TraceInfo, sw.GetStringBuilder().ToString());

            // Must run before the loop: the loop reads TABSCHEMA, which exists only after
            // TABLE_SCHEM or TABLE_OWNER has been renamed; without either, the DataRow indexer
            // throws for the missing column.
            this.ModifyColumns(ref dt);

            //  Fill a missing TABSCHEMA with the database alias name.
            //  Alias names may contain a period(.) character (ex: "inventory.db"),
            //  so periods are substituted with underscore(_) characters
            foreach (DataRow cnt in dt.Rows)
            {
                if (cnt["TABSCHEMA"] == DBNull.Value)
                {
                    String catalog = this.vsConn.DataConn.DatabaseAliasName;

                    // Replace changes every period, so an alias "a.b.c" becomes "a_b_c", while an
                    // alias without a period is stored unchanged.
                    if (!catalog.Contains("."))
                        cnt["TABSCHEMA"] = catalog;
                    else
                        cnt["TABSCHEMA"] = catalog.Replace(".", "_");
                }
            }
        }

        /// <summary>
        /// CustomizeVSDataTable method (overrides the base class virtual method) to change the columns for the catalog description
        /// </summary>
        /// <param name="dt">DataTable</param>
        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
                throw new ArgumentException("customizeVSDataTable");

            // Adds only the null check before delegating to the base implementation.
            base.customizeVSDataTable(ref dt);

            return;
        }

        /// <summary>
        /// Maps the key-column result onto index catalog names, then adds any missing index columns
        /// and gives every row the same fixed values; the table is changed in place.
        /// </summary>
        private void ModifyColumns(ref DataTable dt)
        {

            // Renamed only when present, so both the SELECT result and the KEYS call result can go
            // through the same code.
            if (dt.Columns.Contains("Column1"))
                dt.Columns["Column1"].ColumnName = "TABLE_CATALOG";

            if (dt.Columns.Contains("Column2"))
                dt.Columns["Column2"].ColumnName = "PK_NAME";

            // TABLE_SCHEM and TABLE_OWNER both become TABSCHEMA; DataColumnCollection refuses a
            // duplicate column name, so the input is expected to hold at most one of the two.
            if (dt.Columns.Contains("TABLE_SCHEM"))
                dt.Columns["TABLE_SCHEM"].ColumnName = "TABSCHEMA";

            if (dt.Columns.Contains("TABLE_OWNER"))
                dt.Columns["TABLE_OWNER"].ColumnName = "TABSCHEMA";

            if (dt.Columns.Contains("TABLE_NAME"))
                dt.Columns["TABLE_NAME"].ColumnName = "TABNAME";

            if (dt.Columns.Contains("COLUMN_NAME"))
                dt.Columns["COLUMN_NAME"].ColumnName = "COLNAME";

            if (dt.Columns.Contains("KEY_SEQ"))
                dt.Columns["KEY_SEQ"].ColumnName = "COLSEQ";

            // Creating columns without a fine tune of DataTable
            if (!dt.Columns.Contains("INDNAME"))
                dt.Columns.Add(new DataColumn("INDNAME", typeof(string)));

            if (!dt.Columns.Contains("INDSCHEMA"))
                dt.Columns.Add(new DataColumn("INDSCHEMA", typeof(string)));

            if (!dt.Columns.Contains("UNIQUERULE"))
                dt.Columns.Add(new DataColumn("UNIQUERULE", typeof(string)));

            if (!dt.Columns.Contains("INDEXTYPE"))
                dt.Columns.Add(new DataColumn("INDEXTYPE", typeof(string)));

            if (!dt.Columns.Contains("IENAME"))
                dt.Columns.Add(new DataColumn("IENAME", typeof(string)));

            if (!dt.Columns.Contains("REMARKS"))
                dt.Columns.Add(new DataColumn("REMARKS", typeof(string)));

            if (!dt.Columns.Contains("COLNAMES"))
                dt.Columns.Add(new DataColumn("COLNAMES", typeof(string)));

            // Every row gets the same index schema and the same literal index name, so all key
            // columns of the table appear as members of one index.
            if (dt.Columns.Contains("INDSCHEMA"))
            {
                foreach (DataRow dr in dt.Rows)
                    dr["INDSCHEMA"] = "SYSIBM";
            }

            if (dt.Columns.Contains("INDNAME"))
            {
                foreach (DataRow dr in dt.Rows)
                    dr["INDNAME"] = "SQL041214123447260";
            }

            // UNIQUERULE "P" and INDEXTYPE "REG" are set on every row regardless of what the
            // server returned.
            if (dt.Columns.Contains("UNIQUERULE"))
            {
                foreach (DataRow dr in dt.Rows)
                    dr["UNIQUERULE"] = "P";
            }

            if (dt.Columns.Contains("INDEXTYPE"))
            {
                foreach (DataRow dr in dt.Rows)
                    dr["INDEXTYPE"] = "REG";
            }

            if (dt.Columns.Contains("IENAME"))
            {
                foreach (DataRow dr in dt.Rows)
                    dr["IENAME"] = "";
            }

            if (dt.Columns.Contains("REMARKS"))
            {
                foreach (DataRow dr in dt.Rows)
                    dr["REMARKS"] = "";
            }

            // Copies the single column name of each row, so COLNAMES holds one name per row; it
            // depends on COLNAME, which exists only after the COLUMN_NAME rename.
            if (dt.Columns.Contains("COLNAMES"))
            {
                foreach (DataRow dr in dt.Rows)
                    dr["COLNAMES"] = dr["COLNAME"];
            }

            return;
        }

        #region Private Interface
        /// <summary>
        /// Acts only when the column is missing: it adds a column, which Columns.Add(string) types
        /// as string, and stores 0 in every row, read back as "0"; an existing column, including
        /// its null cells, is left unchanged.
        /// </summary>
        private void ReplaceNullValues(ref DataTable dt, string columnName)
        {
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);

                if (dt.Columns[columnName] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                        dr[columnName] = 0;
                }
            }
            return;
        }

        /// <summary>
        /// Same as ReplaceNullValues but fills the new column with empty strings; an existing
        /// column is not touched.
        /// </summary>
        private void ReplaceNullValuesStr(ref DataTable dt, string columnName)
        {
            if (dt.Columns[columnName] == null)
            {
                dt.Columns.Add(columnName);

                if (dt.Columns[columnName] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                        dr[columnName] = "";
                }
            }
            return;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. "a'b"
        /// becomes "a''b"; null comes back as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns true only when the ACCTS call succeeds and returns zero rows; a failed cast,
        /// command creation or query ends in false, so an error keeps the caller's original owner.
        /// </summary>
        private bool CheckForAccounts()
        {
            bool result = false;
            DataTable vlResults = new DataTable();
            VSCommand vldcmd = null;

            try
            {
                VSConnectionU2 vsConnU2 = (VSConnectionU2)this.vsConn;
                string sqlCmd = string.Empty;
                sqlCmd = string.Format("call *HS.OLEDBINFO('ACCTS', '', '', '', '', '1', '', 0, 1)");
                // The command is created on base.VsConnectionInst, not on the vsConn field;
                // vsConnU2 above is used only for its cast.
                vldcmd = base.VsConnectionInst.CreateCommand(sqlCmd);
                vlResults = vldcmd.GetDataTable();
                if (vlResults.Rows.Count == 0)
                    result = true;
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                result = false;
            }
            finally
            {
                // Runs on success and on error, and disposes the underlying DbCommand only if a
                // command was created and holds one.
                if (vldcmd != null && vldcmd.DbCommandInst != null)
                    vldcmd.DbCommandInst.Dispose();
            }
            return result;
        }
        #endregion
    }
}
