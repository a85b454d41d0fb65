/*
 * Produces DB2 catalog queries and change scripts for tables. The SYSCAT queries list tables and
 * their columns, narrowed by the connection filter and by a table-type list. GetAlterDDL compares
 * an old and a new Table and emits RENAME, ALTER TABLE, index, trigger and privilege statements,
 * calling one private builder per part in a fixed order. The builders for keys, constraints,
 * indexes, triggers and privileges delegate to providers taken from the connection. Each builder
 * catches its own failures, traces them and adds messages to the shared validationErrors field;
 * GetAlterDDL clears that field first and, if it is non-empty at the end, throws it as a
 * VSCreateDDLException together with the script.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.DB2;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class TableLUW : VSTableDB2
    {
        #region Members

        /// <summary>
        /// Connection whose feature checks and object providers the DDL builders consult.
        /// </summary>
        private VSConnection vsConn;
        /// <summary>
        /// Copied once from Core.StatementSeparator at construction; it ends the RENAME statement
        /// so that the ALTER TABLE text starts a new statement.
        /// </summary>
        public string StatementSeparator;
        /// <summary>
        /// Collects validation messages from the builders during one GetAlterDDL call; it is
        /// cleared at the start of that call, so messages never carry over between calls.
        /// </summary>
        public string validationErrors = "";

        #endregion

        #region Constructor

        /// <summary>
        /// The same connection goes to the base constructor and is kept here for the DDL builders.
        /// </summary>
        public TableLUW(VSConnection vsConnection):base(vsConnection )
        {
            vsConn = vsConnection;
            StatementSeparator = Core.StatementSeparator;
        }
        #endregion

        #region Methods

        // used by populating tree nodes
        public override VSCommand GetDbObject()
        {
            // A non-empty filter string must already start with WHERE, because only "and" is added
            // after it. The type list is added in both cases, so only tables of
            // getTableTypeFilter's types are listed; with no filter at all this gives " WHERE TYPE
            // IN ('T', 'H', 'S', 'U', 'N') ".
            string sWhereClause = null;

            if (this.Filter != null)
            {
                sWhereClause = Filter.GetFilterString("tabschema", "tabname");
            }
            // Always filter tables since it cannot filter at the DB2 UDB v8.1 for Linux, UNIX, and Windows 
            string type = getTableTypeFilter();
            if (sWhereClause == null || sWhereClause.Length == 0)
                sWhereClause = " WHERE TYPE IN (" + type + ") ";
            else
                sWhereClause = sWhereClause + " and TYPE IN (" + type + ") ";
            // Rows come back ordered by table name first, then schema.
            return this.GetSQLCommand("SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, TYPE, TBSPACE, COLCOUNT, REMARKS FROM SYSCAT.TABLES " +
                                      sWhereClause + " ORDER BY TABNAME, TABSCHEMA");
        }

        /// <summary>
        /// Same table query as GetDbObject, but the caller's clause is used as given and no
        /// table-type restriction is added.
        /// </summary>
        private VSCommand getSQL(string aFilter)
        {
            return this.GetSQLCommand("SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, TYPE, TBSPACE, COLCOUNT, REMARKS FROM SYSCAT.TABLES " +
                                      aFilter + " ORDER BY TABNAME, TABSCHEMA");
        }

        /// <summary>
        /// Doubles each single quote so a name stays inside its SQL literal, for example a'b
        /// becomes a''b. Null stays null, which then concatenates as an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        // used by populating specific database object
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {

            // Looks up one table by exact schema and name with no table-type restriction. Unlike
            // GetDbObjectDetails, this overload does not reject null or empty names; they become
            // empty literals.
            string sWhereClause = " where tabschema='" + EscapeSqlLiteral(schemaName) + "'" +
                                  "and tabname = '" + EscapeSqlLiteral(uniqueName) + "'";
            return getSQL(sWhereClause);
        }

        // used by populating table details
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Null or empty names are traced and rejected before the column query is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(593, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // The clause uses tabschema and tabname, which getSQLDetails exposes as columns of its
            // derived table TEMP.
            string sWhereClause = " where tabschema='" + EscapeSqlLiteral(schemaName) + "'" +
                                  "and tabname = '" + EscapeSqlLiteral(uniqueName) + "'";
            return this.GetSQLCommand(getSQLDetails(sWhereClause));
        }

        public override VSCommand GetDbObjectDetails()
        {
            // construct the WHERE clause from Filter
            string sWhereClause = null;
            // With no filter, getSQLDetails receives null and returns the columns of every table
            // of the allowed types.
            if (this.Filter != null)
            {
                sWhereClause = Filter.GetFilterString("tabschema", "tabname");
            }
            return this.GetSQLCommand(getSQLDetails(sWhereClause));
        }

        /// <summary>
        /// Returns one row per column of each table whose type is in getTableTypeFilter, ordered by
        /// schema, table and column number. The inner join with SYSCAT.TABLES applies the type
        /// list. The outer joins add SOURCENAME from SYSCAT.DATATYPES and the identity INCREMENT,
        /// START and CACHE from SYSCAT.COLIDENTATTRIBUTES, and these are null where no row matches.
        /// Wrapping the query in TEMP lets aFilter use bare column names, and CODEPAGE is returned
        /// a second time as ISBINARYDATA.
        /// </summary>
        private string  getSQLDetails(string aFilter)
        {
            if (aFilter == null)
            {
                aFilter = "";
            }

            string type = getTableTypeFilter();

            return "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, RTRIM(COLNAME) as COLNAME, COLNO, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, " +
                   "SOURCETYPE, SCALE, CODEPAGE, NULLS, KEYSEQ, IDENTITY, REMARKS, GENERATED, DEFAULT, TEXT, INCREMENT, START, CACHE, ISBINARYDATA " +
                   "FROM  " +
                   "(SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH,  C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, " +
                   "C.SCALE, C.CODEPAGE, C.NULLS, C.KEYSEQ, C.IDENTITY, C.REMARKS , C.DEFAULT, C.GENERATED, C.TEXT , IDENT.INCREMENT, IDENT.START, IDENT.CACHE, C.CODEPAGE AS ISBINARYDATA  " +
                   "FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
                   " (C.TABSCHEMA = T.TABSCHEMA AND " +
                   "   C.TABNAME = T.TABNAME AND " +
                     "   T.TYPE IN (" + type + ")) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
                   " (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME) LEFT OUTER JOIN SYSCAT.COLIDENTATTRIBUTES IDENT ON (C.TABSCHEMA = IDENT.TABSCHEMA " +
                   "AND C.TABNAME = IDENT.TABNAME AND C.COLNAME = IDENT.COLNAME)  ) AS TEMP " + aFilter + " ORDER BY TABSCHEMA, TABNAME, COLNO";
        }

        public override string GetAlterDDL(ITable oldObj, ITable newObj)
        {
            string DDLStatement = "";
            string ddl = "";
            // Reset so that only this call's messages decide whether the exception at the end is
            // thrown.
            validationErrors = "";

            try
            {
                Table oldTable = oldObj as Table;
                Table newTable = newObj as Table;

                // Anything that is not a Table gives an empty script and adds no validation error.
                if (oldTable == null || newTable == null)
                {
                    return ddl;
                }

                // take care of database object name change
                if (String.Compare(oldTable.Name, newTable.Name, false) != 0)
                {
                    // When the names differ (case-sensitive), emits RENAME TABLE from the old
                    // qualified name to the new bare name, ended by the separator.
                    DDLStatement = "RENAME TABLE " + SQLIdentifierFormatter.CombineTheNames(oldTable.SchemaName, oldTable.Name, null) + " TO " + newTable.Name + "\n\r" + StatementSeparator + "\n\r";
                }

                // The header uses the new name, since any rename comes before it. It is written
                // only if at least one column, key or constraint clause follows.
                string sAlterTableStmt = "ALTER TABLE " + SQLIdentifierFormatter.CombineTheNames(newTable.SchemaName, newTable.Name, null);

                // Tracks whether the header is already in the script. This way the column, primary
                // key, unique key, foreign key and check constraint clauses all join one ALTER
                // TABLE statement, and the header appears once.
                bool blnTabAltered = false;

                // collect all alter table columns statement(s)
                string sAlterAllColumnsStmt = constructAlterColumnsSql(oldTable, newTable);
                string sAlterColumnsStmt = "";
                if (sAlterAllColumnsStmt != null && sAlterAllColumnsStmt.Length > 0)
                {
                    sAlterColumnsStmt = sAlterTableStmt + sAlterAllColumnsStmt;
                    blnTabAltered = true;
                }

                // The rename, if any, comes first so that every later statement refers to the new
                // name.
                ddl = DDLStatement;
                if (sAlterColumnsStmt != null && sAlterColumnsStmt.Length > 0)
                    ddl += sAlterColumnsStmt;

                // Primary key statements
                string sAlterPKeyStmt = constructAlterPKeysSql(oldTable, newTable);
                if (sAlterPKeyStmt != null && sAlterPKeyStmt.Length > 0)
                {
                    if (!blnTabAltered)
                    {
                        ddl += sAlterTableStmt;
                        blnTabAltered = true;
                    }
                    ddl += "\n\r" + sAlterPKeyStmt;
                }

                // Unique keys statements
                string sAlterUKeysStmt = constructAlterUKeysSql(oldTable, newTable);
                if (sAlterUKeysStmt != null && sAlterUKeysStmt.Length > 0)
                {
                    if (!blnTabAltered)
                    {
                        ddl += sAlterTableStmt;
                        blnTabAltered = true;
                    }
                    ddl += "\n\r" + sAlterUKeysStmt;
                }

                // Foreign keys statement
                string sAlterFKeysStmt = constructAlterFKeysSql(oldTable, newTable);
                if (sAlterFKeysStmt != null && sAlterFKeysStmt.Length > 0)
                {
                    if (!blnTabAltered)
                    {
                        ddl += sAlterTableStmt;
                        blnTabAltered = true;
                    }
                    ddl += "\n\r" + sAlterFKeysStmt;
                }

                // Check Constraints statement
                string sAlterChkConstsStmt = constructAlterChkConstsSql(oldTable, newTable);
                if (sAlterChkConstsStmt != null && sAlterChkConstsStmt.Length > 0)
                {
                    if (!blnTabAltered)
                    {
                        ddl += sAlterTableStmt;
                        blnTabAltered = true;
                    }
                    ddl += "\n\r" + sAlterChkConstsStmt;
                }

                // Index statements
                string sAlterIndexsStmt = constructAlterIndexSql(oldTable, newTable);
                // Index, trigger and privilege text comes from their own providers as separate
                // statements, so no ALTER TABLE header is added for them; output that is only
                // whitespace is ignored.
                if (sAlterIndexsStmt != null && sAlterIndexsStmt.Trim().Length > 0)
                {
                    ddl += "\n\r" + sAlterIndexsStmt;
                }

                // Trigger statements
                string sAlterTriggersStmt = constructAlterTriggersSql(oldTable, newTable);
                if (sAlterTriggersStmt != null && sAlterTriggersStmt.Trim().Length > 0)
                {
                    ddl += "\n\r" + sAlterTriggersStmt;
                }

                // Privileges statements
                string sAlterPrivilegeStmt = constructAlterPrivilegesSql(oldTable, newTable);
                if (sAlterPrivilegeStmt != null && sAlterPrivilegeStmt.Trim().Length > 0)
                {
                    ddl += "\n\r" + sAlterPrivilegeStmt;
                }
            }
            catch (Exception e)
            {
                // A failure skips the remaining parts. The script built so far is kept and is
                // still returned, or thrown with any validation messages.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(592, 1, e.Message);
            }

            // Any validation message from a builder turns the result into a VSCreateDDLException
            // that carries both the messages and the partial script, so a caller receives the
            // errors together with the DDL.
            if (validationErrors != null && validationErrors.Length > 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, validationErrors);
                VsaiDB2Trace.FncData(592, 2, validationErrors);
                throw new VSCreateDDLException(validationErrors, ddl);
            }
            return ddl;

        }

        /// <summary>
        /// Delegates to the connection's privilege provider only when both privilege lists exist
        /// and the new one has entries; otherwise it returns an empty string.
        /// </summary>
        private string constructAlterPrivilegesSql(Table oldTable, Table newTable)
        {
            String ddl = "";

            try
            {
                if (oldTable.ListOfPrivileges != null && newTable.ListOfPrivileges != null &&
                    newTable.ListOfPrivileges.Count > 0)
                {
                    // User privileges statements
                    VSPrivilege prv = vsConn.PrivilegeTableObjectProvider;
                    if (prv != null)
                    {
                        ddl += prv.GetGrantRevokeStatement(oldTable.ListOfPrivileges, newTable.ListOfPrivileges, newTable);
                    }
                }
            }
            catch (VSCreateDDLException eCrtDDL)
            {
                // A validation failure adds a localized privilege heading and the message to
                // validationErrors. It keeps the DDL the provider had built before failing.
                if (eCrtDDL.Message != null && eCrtDDL.Message.Length > 0)
                {
                    validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += eCrtDDL.Message + "\r\n";
                    ddl += eCrtDDL.DDL;
                    VsaiDB2Trace.FncData(591, 1, validationErrors);
                    VsaiDB2Trace.FncData(591, 2, ddl);
                }
            }
            catch (Exception e)
            {
                // Other failures are only traced, and the DDL appended so far is returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(591, 3, e.Message);
            }

            return ddl;
        }

        /// <summary>
        /// Returns one clause per new or changed column, each ended by " \r\n", for appending to
        /// the ALTER TABLE header. The result is empty when either column list is null or empty.
        /// Columns flagged DROP, and any flag other than CREATE or ALTER, give no clause.
        /// </summary>
        private string constructAlterColumnsSql(Table oldTbl, Table newTbl)
        {
            String ddl = "";
            string sDDL = "";
            try
            {
                if (newTbl.ListOfColumns == null || newTbl.ListOfColumns.Count == 0 ||
                    oldTbl.ListOfColumns == null || oldTbl.ListOfColumns.Count == 0)
                {
                    return ddl;
                }

                // Filled only by GetString for new columns, and cleared after each column.
                string sValidationErrors = "";
                IEnumerator i = newTbl.ListOfColumns.Keys.GetEnumerator();


                // Read once before the loop; it affects the data type text only on servers that
                // can modify column types directly.
                bool lobWithFileOption = vsConn.IsFeatureSupported(ProviderFeature.V9LobWithFileOption);
                while (i.MoveNext())
                {
                    TableColumn c = newTbl.ListOfColumns[i.Current] as TableColumn;
                    if (c != null)
                    {
                        // A new column gets ADD COLUMN with its full definition, and GetString
                        // reports validation messages through sValidationErrors.
                        if (String.Compare(c.ActionFlag, ServerCore.ACTION_FLAG.CREATE.ToString(), false) == 0)
                        {
                            ddl = " ADD COLUMN ";
                            ddl += c.GetString(vsConn, out sValidationErrors);
                        }
                        else if (String.Compare(c.ActionFlag, ServerCore.ACTION_FLAG.DROP.ToString(), false) != 0)      // not dropped and not new, check for data type change ?
                        {
                            if (String.Compare(c.ActionFlag, ServerCore.ACTION_FLAG.ALTER.ToString(), false) == 0)
                            {
                                int intPosition = -1;
                                // The match position is used as a key of the old sorted list and
                                // then turned into an index; a negative position leaves oldCol
                                // null, and the column gives no clause.
                                Core.ContainsMatch(oldTbl.ListOfColumns, c, out intPosition);
                                TableColumn oldCol = null;
                                if (intPosition >= 0)
                                {
                                    oldCol = oldTbl.ListOfColumns.GetByIndex(oldTbl.ListOfColumns.IndexOfKey(intPosition)) as TableColumn;
                                    if (oldCol != null)
                                    {
                                        // Where the server can change a column's type, any change
                                        // of type name or length emits SET DATA TYPE. For example,
                                        // old VARCHAR of length 10 and new VARCHAR of length 20
                                        // give " ALTER COLUMN ", the column name, " SET DATA TYPE
                                        // " and the new type code.
                                        if (vsConn.IsFeatureSupported(ProviderFeature.ModifyColumnType))
                                        {
                                            if (String.Compare(oldCol.DataType.Trim(), c.DataType.Trim(), false) != 0 ||
                                                oldCol.Length != c.Length)
                                            {
                                                ddl = " ALTER COLUMN ";
                                                ddl += c.Name + " SET DATA TYPE ";
                                                ddl += c.GetDatatypeCode(vsConn, lobWithFileOption);
                                            }
                                        }
                                        else
                                        {
                                            // Without that support, only two changes give a
                                            // clause: a length change on VARCHAR, CHAR or
                                            // CHARACTER, or, with an unchanged length, a precision
                                            // change on TIMESTAMP. Any other difference, such as a
                                            // changed type name, produces nothing.
                                            string sNewDataType = c.DataType.Trim();
                                            if (oldCol.Length != c.Length)
                                            {
                                                if (sNewDataType.Equals(VSDataType.SQL_TYPE_VARCHAR) ||
                                                    sNewDataType.Equals(VSDataType.SQL_TYPE_CHAR) ||
                                                    sNewDataType.Equals(VSDataType.SQL_TYPE_CHARACTER))
                                                {
                                                    ddl = " ALTER COLUMN ";
                                                    ddl += c.Name + " SET DATA TYPE ";
                                                    ddl += c.GetDatatypeCode(vsConn, false);                                               
                                                }
                                            }
                                            else if (oldCol.Precision != c.Precision)
                                                       if (sNewDataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP))
                                                       {
                                                            ddl = " ALTER COLUMN ";
                                                            ddl += c.Name + " SET DATA TYPE ";
                                                            ddl += c.GetDatatypeCode(vsConn, false);
                                                       }

                                        }
                                    }
                                }
                            }
                        }

                        // Messages move to validationErrors column by column, and both buffers are
                        // then reset so one column's text cannot leak into the next.
                        if (ddl != null && ddl.Length > 0)
                        {
                            sDDL += ddl + " \r\n";
                        }

                        if (sValidationErrors != null && sValidationErrors.Length > 0)
                        {
                            validationErrors += sValidationErrors + "\r\n";
                        }
                        sValidationErrors = "";
                        ddl = "";
                    }
                }
            }
            catch (Exception e)
            {
                // A failure ends the loop, but the clauses collected before it are still returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(590, 1, e.Message);
            }

            return sDDL;
        }
        /// <summary>
        /// Gives only the new index list to the index provider and generates nothing when that list
        /// is null or empty. Validation messages are added with no heading, while the provider's
        /// partial DDL is kept.
        /// </summary>
        private string constructAlterIndexSql(Table oldTable, Table newTable)
        {
            String ddl = "";

            try
            {
                if (newTable.ListOfIndexes != null && newTable.ListOfIndexes.Count > 0)
                {
                    // Index statements
                    VSIndex idx = vsConn.IndexObjectProvider;
                    if (idx != null)
                    {
                        ddl += idx.GenerateAlterStatement(newTable.ListOfIndexes);
                    }
                }
            }
            catch (VSCreateDDLException eCrtDDL)
            {
                if (eCrtDDL.Message != null && eCrtDDL.Message.Length > 0)
                {
                    validationErrors += eCrtDDL.Message + "\r\n";
                    ddl += eCrtDDL.DDL;
                    VsaiDB2Trace.FncData(589, 1, validationErrors);
                    VsaiDB2Trace.FncData(589, 2, ddl);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(589, 3, e.Message);
            }

            return ddl;
        }

        /// <summary>
        /// Runs whenever a trigger provider exists and hands it both trigger lists as they are,
        /// including null or empty ones. Validation messages are added with no heading.
        /// </summary>
        private string constructAlterTriggersSql(Table oldTable, Table newTable)
        {
            String ddl = "";

            try
            {
                // Trigger statements
                VSTrigger trg = vsConn.TriggerObjectProvider;
                if (trg != null)
                {
                    ddl += trg.GenerateAlterStatement(oldTable.ListOfTriggers, newTable.ListOfTriggers);
                }
            }
            catch (VSCreateDDLException eCrtDDL)
            {
                if (eCrtDDL.Message != null && eCrtDDL.Message.Length > 0)
                {
                    validationErrors += eCrtDDL.Message + "\r\n";
                    ddl += eCrtDDL.DDL;
                    VsaiDB2Trace.FncData(588, 1, validationErrors);
                    VsaiDB2Trace.FncData(588, 2, ddl);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(588, 3, e.Message);
            }

            return ddl;
        }

        /// <summary>
        /// Asks the primary key provider for DDL only when isKeyAltered reports a difference. On a
        /// validation failure, the provider's partial DDL is prefixed with ", " so it continues the
        /// clause list, and a localized primary key heading goes before the message.
        /// </summary>
        private string constructAlterPKeysSql(Table oldTable, Table newTable)
        {
            string ddl = "";

            try
            {
                // Primary key statements
                VSPrimaryKey pk = vsConn.PrimaryKeysObjectProvider;
                if (pk != null && isKeyAltered(oldTable.Primary_Key, newTable.Primary_Key))
                {
                    ddl += pk.GetAlterDDL(oldTable.Primary_Key, newTable.Primary_Key);
                }
            }
            catch (VSCreateDDLException eCrtDDL)
            {
                if (eCrtDDL.Message != null && eCrtDDL.Message.Length > 0)
                {
                    validationErrors += CNLS.loadString("USER_ERROR_PRIMARY_KEY_DEF") + "\r\n";
                    validationErrors += eCrtDDL.Message + "\r\n";
                    ddl += ", " + eCrtDDL.DDL;
                    VsaiDB2Trace.FncData(587, 1, validationErrors);
                    VsaiDB2Trace.FncData(587, 2, ddl);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(587, 3, e.Message);
            }

            return ddl;
        }

        /// <summary>
        /// Reports whether a key changed. Both absent gives false, and exactly one absent gives
        /// true; after that, a case-sensitive name difference, a different column count or a
        /// different column name under the same key gives true. For example, old columns (ID) and
        /// new (ID, CODE) differ in count and return true. Objects that are not ColumnsCore count
        /// as absent, and any exception gives false.
        /// </summary>
        private bool isKeyAltered(Core oldObj, Core newObj)
        {
            bool blnPKeyAltered = false;

            try
            {
                ColumnsCore oldKey = oldObj as ColumnsCore;
                ColumnsCore newKey = newObj as ColumnsCore;

                if (oldKey == null && newKey == null)
                {
                    return false;
                }
                else if ((oldKey == null && newKey != null) || (oldKey != null && newKey == null))
                {
                    return true;
                }

                if (String.Compare(oldObj.Name, newObj.Name, false) != 0)
                {
                    return true;
                }
                else
                {
                    if (oldKey.ListOfColumns.Count != newKey.ListOfColumns.Count)
                    {
                        return true;
                    }

                    IEnumerator i = newKey.ListOfColumns.Keys.GetEnumerator();

                    while (i.MoveNext())
                    {
                        // A key missing from the old list gives null and is skipped, so only
                        // columns under the same key in both lists are compared.
                        Core oldcol = oldKey.ListOfColumns[i.Current] as Core;
                        Core newcol = newKey.ListOfColumns[i.Current] as Core;
                        // compare column name
                        if (oldcol != null && newcol != null && String.Compare(oldcol.Name, newcol.Name, false) != 0)
                        {
                            return true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(586, 1, e.Message);
            }

            return blnPKeyAltered;
        }

        /// <summary>
        /// Builds the DDL for each unique key in the new list through the unique key provider. A
        /// key flagged ALTER is paired with the old key found by its OriginalName; any other key,
        /// or one with no match, reaches the provider with a null old key.
        /// </summary>
        private string constructAlterUKeysSql(Table oldTable, Table newTable)
        {
            String ddl = "";
            String createDDL = "";
            string sValidationErrors = "";

            try
            {
                if (newTable.UniqueKeyList != null && newTable.UniqueKeyList.Count > 0)
                {
                    VSUniqueKey uky = vsConn.UniqueKeysObjectProvider;

                    IEnumerator i = newTable.UniqueKeyList.Keys.GetEnumerator();

                    while (i.MoveNext())
                    {
                        try
                        {
                            createDDL = "";
                            UniqueKey newKey = newTable.UniqueKeyList[i.Current] as UniqueKey;
                            if (uky != null && newKey != null)
                            {
                                UniqueKey oldKey = null;
                                // get old unique key
                                if (newKey.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                                {
                                    int intPosition = -1;
                                    if (Core.ContainsMatch(oldTable.UniqueKeyList, newKey.OriginalName, out intPosition))
                                    {
                                        if (intPosition >= 0)
                                        {
                                            // The match position is used minus one as the list
                                            // index.
                                            oldKey = oldTable.UniqueKeyList.GetByIndex(intPosition - 1) as UniqueKey;
                                        }

                                    }
                                }

                                createDDL += uky.GetAlterDDL(oldKey, newKey);
                                if (createDDL != null && createDDL.Trim().Length > 0)
                                {
                                    ddl += createDDL;
                                }
                            }
                        }
                        catch (VSCreateDDLException eCrtDDL)
                        {
                            // A validation failure on one key records its message, keeps the
                            // provider's partial DDL followed by ", ", and goes on to the next
                            // key. Other exceptions reach the outer catch and end the loop.
                            if (eCrtDDL.Message != null && eCrtDDL.Message.Length > 0)
                            {
                                sValidationErrors += eCrtDDL.Message + "\r\n";
                                ddl += eCrtDDL.DDL + ", ";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(585, 1, e.Message);
            }

            // The localized unique key heading is added once, before all of this method's
            // messages.
            if (sValidationErrors != null && sValidationErrors.Length > 0)
            {
                validationErrors += CNLS.loadString("USER_ERROR_UNIQUE_KEY_DEF") + "\r\n";
                validationErrors += sValidationErrors + "\r\n";
                VsaiDB2Trace.FncData(585, 2, validationErrors);
            }
            return ddl;
        }

        /// <summary>
        /// Same pairing, per-item error collection and heading as constructAlterUKeysSql, here for
        /// check constraints.
        /// </summary>
        private string constructAlterChkConstsSql(Table oldTable, Table newTable)
        {
            String ddl = "";
            String createDDL = "";
            string sValidationErrors = "";

            try
            {
                if (newTable.CheckConstraintList != null && newTable.CheckConstraintList.Count > 0)
                {
                    VSConstraint cc = vsConn.ConstraintsObjectProvider;

                    IEnumerator i = newTable.CheckConstraintList.Keys.GetEnumerator();

                    while (i.MoveNext())
                    {
                        try
                        {
                            createDDL = "";
                            CheckConstraint newKey = newTable.CheckConstraintList[i.Current] as CheckConstraint;
                            if (cc != null && newKey != null)
                            {
                                // Parent is set on the new constraint, and on the old one when
                                // found, before the provider runs, tying each constraint to the
                                // table it comes from.
                                newKey.Parent = newTable;

                                CheckConstraint oldKey = null;
                                // get old check constraint
                                if (newKey.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                                {
                                    int intPosition = -1;
                                    if (Core.ContainsMatch(oldTable.CheckConstraintList, newKey.OriginalName, out intPosition))
                                    {
                                        if (intPosition >= 0)
                                        {
                                            oldKey = oldTable.CheckConstraintList.GetByIndex(intPosition - 1) as CheckConstraint;
                                        }
                                        if (oldKey != null)
                                        {
                                            oldKey.Parent = oldTable;
                                        }
                                    }
                                }

                                createDDL += cc.GetAlterDDL(oldKey, newKey);
                                if (createDDL != null && createDDL.Trim().Length > 0)
                                {
                                    ddl += createDDL;
                                }
                            }
                        }
                        catch (VSCreateDDLException eCrtDDL)
                        {
                            if (eCrtDDL.Message != null && eCrtDDL.Message.Length > 0)
                            {
                                sValidationErrors += eCrtDDL.Message + "\r\n";
                                ddl += eCrtDDL.DDL + ", ";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(584, 1, e.Message);
            }

            if (sValidationErrors != null && sValidationErrors.Length > 0)
            {
                validationErrors += CNLS.loadString("USER_ERROR_CHECK_CONSTRAINT_DEF") + "\r\n";
                validationErrors += sValidationErrors + "\r\n";
                VsaiDB2Trace.FncData(584, 2, validationErrors);
            }
            return ddl;
        }

        /// <summary>
        /// Same pairing, per-item error collection and heading as constructAlterUKeysSql, here for
        /// foreign keys.
        /// </summary>
        private string constructAlterFKeysSql(Table oldTable, Table newTable)
        {
            String ddl = "";
            String createDDL = "";
            string sValidationErrors = "";

            try
            {
                if (newTable.ForeignKeyList != null && newTable.ForeignKeyList.Count > 0)
                {
                    VSForeignKey fk = vsConn.ForeignKeysObjectProvider;

                    IEnumerator i = newTable.ForeignKeyList.Keys.GetEnumerator();

                    while (i.MoveNext())
                    {
                        try
                        {
                            createDDL = "";
                            ForeignKey newKey = newTable.ForeignKeyList[i.Current] as ForeignKey;
                            if (fk != null && newKey != null)
                            {
                                ForeignKey oldKey = null;
                                // get old foreign key
                                if (newKey.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                                {
                                    int intPosition = -1;
                                    if (Core.ContainsMatch(oldTable.ForeignKeyList, newKey.OriginalName, out intPosition))
                                    {
                                        if (intPosition >= 0)
                                        {
                                            oldKey = oldTable.ForeignKeyList.GetByIndex(intPosition - 1) as ForeignKey;
                                        }

                                    }
                                }

                                createDDL += fk.GetAlterDDL(oldKey, newKey);
                                if (createDDL != null && createDDL.Trim().Length > 0)
                                {
                                    ddl += createDDL;
                                }
                            }
                        }
                        catch (VSCreateDDLException eCrtDDL)
                        {
                            if (eCrtDDL.Message != null && eCrtDDL.Message.Length > 0)
                            {
                                sValidationErrors += eCrtDDL.Message + "\r\n";
                                ddl += eCrtDDL.DDL + ", ";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, e.Message);
                VsaiDB2Trace.FncData(583, 1, e.Message);
            }

            if (sValidationErrors != null && sValidationErrors.Length > 0)
            {
                validationErrors += CNLS.loadString("USER_ERROR_FOREIGN_KEY_DEF") + "\r\n";
                validationErrors += sValidationErrors + "\r\n";
                VsaiDB2Trace.FncData(583, 2, validationErrors);
            }
            return ddl;
        }


        /// <summary>
        /// The comparison ignores case, so "Y" or "y" gives true; null and every other value give
        /// false.
        /// </summary>
        public override bool GetIdentityValue(string str)
        {
            if (string.Compare(str, "Y", true) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Used by the above methods, use to parse table type filter and return table type filter
        /// string for SQL statement.
        /// </summary>
        /// <returns></returns>
        public string getTableTypeFilter()
        {
            // Default type list, returned when there is no filter or when the filter text lacks
            // the "(LUW)" marker.
            string sType = "'T', 'H', 'S', 'U', 'N'";
            string strType = "";
            // 'H' is not a remote object type, it was added to handle system temporary table
            // so that it can be expanded under tree node

            strType = Filter != null ? Filter.TableTypesFilter : null;
            if (strType != null)
            {
                // Only the text before "(LUW)" is used. It is split on commas and each piece is
                // wrapped in quotes without trimming, so "T,V(LUW)" gives "'T', 'V'" and "T,
                // V(LUW)" gives "'T', ' V'".
                int i = strType.IndexOf("(LUW)");

                if (i == -1)
                {
                    return sType;
                }

                strType = strType.Substring(0, i);


                string strTableTypesFilter = "";
                int iCommaPosition = 0;
                int ind = 0;

                // Each pass takes the text up to the next comma. The piece after the last comma
                // closes the list with no trailing separator.
                while (ind < strType.Length)
                {
                    iCommaPosition = strType.IndexOf(',', ind);

                    if (iCommaPosition > -1)
                    {
                        strTableTypesFilter += "'" + strType.Substring(ind, iCommaPosition - ind) + "', ";
                        ind = iCommaPosition + 1;
                    }
                    else
                    {
                        strTableTypesFilter += "'" + strType.Substring(ind) + "'";
                        ind = strType.Length;
                    }
                }
                return strTableTypesFilter;
            }
            return sType;
        }


        #endregion
    }
}
