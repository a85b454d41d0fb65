using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class TableZ : VSTableDB2
    {
        private VSConnection vsConn;
        string StatementSeparator;
        public string validationErrors = "";
        private string alterTablePrefix = "";

        public TableZ(VSConnection vsConnection)
            : base(vsConnection)
        {
            vsConn = vsConnection;
            StatementSeparator = Core.StatementSeparator;
        }

        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new TableColumnPropertiesZ(base.VsConnectionInst);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal, e.g. O'NEIL
        /// becomes O''NEIL. Null passes through unchanged.
        /// </summary>
        private static string escapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The DBNAME filter goes inside the subquery because DBNAME is not projected. The schema,
        /// name and type filters apply to the aliased outer columns.
        /// </summary>
        public override VSCommand GetDbObject()
        {
            string filter = null;

            if (Filter != null) filter = Filter.GetFilterString("tabschema", "tabname");
            string filterTableTypes = getTableTypeFilter();

            if (filter == null || filter.Length == 0)
            {
                filter = " WHERE TYPE IN (" + filterTableTypes + ") ";
            }
            else
            {
                filter = filter + " AND TYPE IN (" + filterTableTypes + ") ";               
            }

            string dbnameFilter = "";
            if (!String.IsNullOrEmpty(Filter.DbNameFilter))
            {
                dbnameFilter = " WHERE DBNAME = '" + escapeLiteral(Filter.DbNameFilter) + "'";
            }
                
            return GetSQLCommand(
                @"SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS FROM 
						(SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS 
                         FROM SYSIBM.SYSTABLES" + dbnameFilter +
                        ") AS TEMP " + filter + " ORDER BY TABNAME, TABSCHEMA");
        }

        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            string filter2;
            filter2 = " where tabschema='" + escapeLiteral(schemaName) + "' and tabname = '" + escapeLiteral(uniqueName) + "'";
            return getSQL(filter2);
        }

        public override VSCommand GetDbObjectDetails()
        {
            string filter = null;
            if (Filter != null) filter = Filter.GetFilterString("tabschema", "tabname");


            return GetSQLCommand(getSQLDetails(filter));
        }

        /// <summary>
        /// Ensures a COLCOUNT column exists and fills it with 0, so code reading it finds a value.
        /// </summary>
        protected internal override void customizeVSDataTable(ref System.Data.DataTable dt)
        {
            if (dt == null)
            {
                throw new System.ArgumentException("customizeVSDataTable");
            }

            base.customizeVSDataTable(ref dt);
            if (dt.Columns["COLCOUNT"] == null)
            {
                dt.Columns.Add("COLCOUNT");
                if (dt.Columns["COLCOUNT"] != null)
                {
                    foreach (System.Data.DataRow currRow in dt.Rows)
                    {
                        currRow["COLCOUNT"] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Ensures an IDENTITY column exists, filled with empty strings when the query did not
        /// return one.
        /// </summary>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new System.ArgumentException("customizeVSDataTable");
            }

            base.customizeVSDataTableDetails(ref dt);
            if (dt.Columns["IDENTITY"] == null)
            {
                dt.Columns.Add("IDENTITY");
                if (dt.Columns["IDENTITY"] != null)
                {
                    foreach (System.Data.DataRow currRow in dt.Rows)
                    {
                        currRow["IDENTITY"] = "";
                    }                  
                }
            }
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {

            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SERVER_EXPLORER).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(645, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string filter2;
            filter2 = " where tabschema='" + escapeLiteral(schemaName) + "' and tabname = '" + escapeLiteral(uniqueName) + "'";
            VsaiDB2Trace.FncData(645, 2, getSQLDetails(filter2));
            return GetSQLCommand(getSQLDetails(filter2));
        }

        private VSCommand getSQL(string aFilter)
        {
            return GetSQLCommand(
                @"SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS FROM 
						(SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, 
                        REMARKS FROM SYSIBM.SYSTABLES) AS TEMP " + aFilter + " ORDER BY TABNAME, TABSCHEMA");
        }

        /// <summary>
        /// The catalog column number is lowered by one, making COLNO zero-based. The outer join
        /// keeps columns that have no sequence; their INCREMENT, START and CACHE are null. DEFAULT
        /// and DEFAULTVALUE are each exposed under two aliases.
        /// </summary>
        private string getSQLDetails(string aFilter)
        {
            if (aFilter == null) { aFilter = ""; }

            string filterTableTypes = getTableTypeFilter();

            return @"SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, UDSCHEMA, LENGTH, LENGTH2, 
                      SCALE, SOURCETYPEID, 
                      DATATYPEID, NULLS, REMARKS 
                      , GENERATED, DEFAULT, TEXT
                      , INCREMENT, START, CACHE, IDENTITY, ISBINARYDATA 
                        FROM (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS 
                        TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS 
                        LENGTH, C.LENGTH2 AS LENGTH2, C.SCALE AS SCALE,
                        SOURCETYPEID, 
                        DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS,
                        C.DEFAULTVALUE AS DEFAULT, C.DEFAULT AS GENERATED, 
                        C.DEFAULT AS IDENTITY, C.DEFAULTVALUE AS TEXT 
                        , C.FOREIGNKEY AS ISBINARYDATA, SEQ.INCREMENT, SEQ.START, SEQ.CACHE
                        FROM SYSIBM.SYSCOLUMNS C LEFT 
                        OUTER JOIN TABLE ( SELECT SQD.DCREATOR, SQD.DNAME, SQD.DCOLNAME,
                        SQ.INCREMENT, SQ.START, SQ.CACHE 
                        FROM  
                        SYSIBM.SYSSEQUENCESDEP SQD,
                        SYSIBM.SYSSEQUENCES SQ
                        WHERE 
                        SQ.SEQUENCEID = 
                        SQD.BSEQUENCEID ) SEQ 
                        ON 
                        (C.TBCREATOR=SEQ.DCREATOR AND 
                        C.TBNAME=SEQ.DNAME AND 
                        C.NAME=SEQ.DCOLNAME) 
                        JOIN SYSIBM.SYSTABLES T ON
                        (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN (" + filterTableTypes + "))" +
                      @" ) AS TEMP " + aFilter +
                      " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY ";
        }

        /// <summary>
        /// Builds one script from the differences between the old and new table. The pieces go in
        /// this order: rename, column changes, primary, unique and foreign keys, check constraints,
        /// indexes, triggers, privileges. Any errors collected along the way are thrown together
        /// with the partial DDL, so the caller can still show it.
        /// </summary>
        public override string GetAlterDDL(IBM.Data.Tools.BravoZa.ITable oldObj, IBM.Data.Tools.BravoZa.ITable newObj)
        {
            string retVal = "";
            string renTableSql = "";

            // Cleared on every call because the helper methods only ever append to it.
            validationErrors = "";

            try
            {
                Table oldTable = oldObj as Table;
                Table newTable = newObj as Table;                
             
                // A null or non-Table argument yields an empty script without error.
                if (oldTable == null || newTable == null)
                {
                    return retVal;
                }
                
                if (String.Compare(oldTable.Name, newTable.Name, false) != 0)
                {
                    // The rename is emitted first. Every later statement addresses the table by
                    // its new name.
                    renTableSql = "RENAME TABLE " + IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(oldTable.SchemaName, oldTable.Name, null) 
                        + " TO " + newTable.Name + "\n\r" + StatementSeparator + "\n\r";
                }
               
                // Built from the new name, since by then the rename will have run.
                alterTablePrefix = "ALTER TABLE "
                    + IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(newTable.SchemaName, newTable.Name, null);
                // The column, key and constraint clauses share one ALTER TABLE statement. This
                // flag makes sure the prefix is written only once, by whichever section produces
                // text first.
                bool addedAlterTableClause = false;

                // columns
                string sql = this.constructAlterColumnsSql(oldTable, newTable);
                string constructedSql = "";
                if (sql != null && sql.Length > 0)
                {
                    constructedSql = this.alterTablePrefix + sql;
                    addedAlterTableClause = true;
                }
                                    
                retVal = renTableSql;
                if (constructedSql != null && constructedSql.Length > 0)
                {
                    retVal = retVal + constructedSql;
                }

                //Primary keys //
                sql = this.constructAlterPKeysSql(oldTable, newTable);
                if (sql != null && sql.Length > 0)
                {
                    if (!addedAlterTableClause) { retVal = retVal + this.alterTablePrefix; addedAlterTableClause = true; }

                    retVal = retVal 
                        + "\n\r"
                        + sql;
                }

                // unique keys
                sql = this.constructAlterUKeysSql(oldTable, newTable);
                if (sql != null && sql.Length > 0)
                {
                    if (!addedAlterTableClause) { retVal = retVal + this.alterTablePrefix; addedAlterTableClause = true; }

                    retVal = retVal
                        + "\n\r"
                        + sql;
                }

                //foreign keys
                sql = this.constructAlterFKeysSql(oldTable, newTable);
                if (sql != null && sql.Length > 0)
                {
                    if (!addedAlterTableClause) { retVal = retVal + this.alterTablePrefix; addedAlterTableClause = true; }

                    retVal = retVal
                        + "\n\r"
                        + sql;
                }

                //check constraints
                sql = this.constructAlterChkConstsSql(oldTable, newTable);
                if (sql != null && sql.Length > 0)
                {
                    if (!addedAlterTableClause) { retVal = retVal + this.alterTablePrefix; addedAlterTableClause = true; }

                    retVal = retVal
                        + "\n\r"
                        + sql;
                }

                // Indexes
                sql = this.constructAlterIndexSql(oldTable, newTable);
                // Index, trigger and privilege text is complete statements of its own, so no ALTER
                // TABLE prefix is added before it.
                if (sql != null && sql.Trim().Length > 0)
                {
                    retVal = retVal
                       + "\n\r"
                       + sql;
                }

                // Triggers
                sql = this.constructAlterTriggersSql(oldTable, newTable);
                if (sql != null && sql.Trim().Length > 0)
                {
                    retVal = retVal
                       + "\n\r"
                       + sql;
                }

                // Privileges
                sql = this.constructAlterPrivilegesSql(oldTable, newTable);
                if (sql != null && sql.Trim().Length > 0)
                {
                    retVal = retVal
                       + "\n\r"
                       + sql;
                }
            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(644, 1, excp.Message );
            }

            if (this.validationErrors != null && validationErrors.Length > 0) // throw an exception if there are other set errors
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, validationErrors);
                VsaiDB2Trace.FncData(644, 2, validationErrors);
                throw new VSCreateDDLException(validationErrors, retVal);
            }
            VsaiDB2Trace.FncData(644, 3, retVal);
            return retVal;
        }

        private string constructAlterPrivilegesSql(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            string retVal = "";
            try
            {
                if (oldTable.ListOfPrivileges != null
                    && newTable.ListOfPrivileges != null
                    && newTable.ListOfPrivileges.Count > 0)
                {
                    IBM.Data.Tools.Provider.Common.VSPrivilege vsPriv = this.vsConn.PrivilegeTableObjectProvider;
                    if (vsPriv != null)
                    {
                        retVal += vsPriv.GetGrantRevokeStatement(oldTable.ListOfPrivileges, newTable.ListOfPrivileges, newTable);
                    }
                }
            }
            catch (VSCreateDDLException vcne)
            {
                if (vcne.Message != null && vcne.Message.Length > 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + vcne.Message + "\r\n";
                    retVal = retVal + vcne.DDL;

                    VsaiDB2Trace.FncData(643, 1, validationErrors);
                }
            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(643, 2, excp.Message );
            }

            VsaiDB2Trace.FncData(643, 3, retVal);
            return retVal;
        }

        /// <summary>
        /// Returns ALTER TABLE clauses for added and altered columns. Columns flagged for drop
        /// produce nothing. Returns empty when either table has no columns.
        /// </summary>
        private string constructAlterColumnsSql(IBM.Data.Tools.BravoZa.Table oldTbl, IBM.Data.Tools.BravoZa.Table newTbl)
        {
            string retVal = "";
            string tmpVal = "";

            try
            {

                if (newTbl.ListOfColumns == null
                   || newTbl.ListOfColumns.Count == 0)
                {
                    return retVal;
                }

                if (oldTbl.ListOfColumns == null
                    || oldTbl.ListOfColumns.Count == 0)
                {
                    return retVal;
                }

                // check for column modifications
                string validation = "";

                IEnumerator e = newTbl.ListOfColumns.Keys.GetEnumerator();

                bool isExtendedParsing = vsConn.IsFeatureSupported(ProviderFeature.SupportsExtendedColumnDataType);
                int count = 0;

                while (e.MoveNext())
                {
                    TableColumn targetColumn = (TableColumn)newTbl.ListOfColumns[e.Current];
                    if (targetColumn == null)
                    {
                        continue;
                    }

                    if (String.Compare(targetColumn.ActionFlag, ServerCore.ACTION_FLAG.CREATE.ToString(), false) == 0)
                    {

                        // retVal holds only the current column's clause. It is appended to tmpVal
                        // after the branch and then cleared.
                        retVal = "";

                        // The caller writes the prefix for the first clause. Every later ADD
                        // starts its own statement, made of the separator plus a fresh ALTER TABLE
                        // prefix.
                        if (count > 0 && alterTablePrefix != null && alterTablePrefix.Length>0)
                        {
                            retVal = retVal + Core.StatementSeparator + "\r\n" + this.alterTablePrefix;
                        }

                        retVal += " ADD COLUMN ";
                        // Validation messages from GetString are gathered per column and moved
                        // into validationErrors after each iteration.
                        retVal += targetColumn.GetString(vsConn, out validation);
                        count++;
                    }
                    else if (String.Compare(targetColumn.ActionFlag, ServerCore.ACTION_FLAG.DROP.ToString(), false) == 0)
                    {
                        // do nothing not allowed//
                    }
                    else if (String.Compare(targetColumn.ActionFlag, ServerCore.ACTION_FLAG.ALTER.ToString(), false) == 0)
                    {
                        //Is this Columnn in the original tbl ? if not kick out
                        int index = -1;

                        //Get the index of the entry from the old table
                        Core.ContainsMatch(oldTbl.ListOfColumns, targetColumn, out index);

                        TableColumn origColumn = null;

                        if (index >= 0)
                        {
                            // The match index is used as a key of the old column list, then
                            // converted to a position for GetByIndex.
                            origColumn = oldTbl.ListOfColumns.GetByIndex(oldTbl.ListOfColumns.IndexOfKey(index)) as TableColumn;

                            if (origColumn != null)
                            {
                                // When the server can alter data types, a change to the type or
                                // the length produces SET DATA TYPE. Otherwise only a length
                                // change on VARCHAR, CHAR or CHARACTER columns does.
                                if (vsConn.IsFeatureSupported(ProviderFeature.SupportsAlterColumnDatatype))
                                {
                                    if (String.Compare(origColumn.DataType.Trim(),
                                            targetColumn.DataType.Trim(), false) != 0 || //data type changed
                                            origColumn.Length != targetColumn.Length // length changed
                                            )
                                    {
                                        retVal = " ALTER COLUMN ";
                                        retVal = retVal + targetColumn.Name + " SET DATA TYPE ";
                                        retVal += targetColumn.GetDatatypeCode(vsConn, isExtendedParsing);
                                    }
                                }
                                else
                                {
                                    string curColType = targetColumn.DataType.Trim();
                                    if (origColumn.Length != targetColumn.Length) //length changed
                                    {
                                        if (curColType.Equals(VSDataType.SQL_TYPE_VARCHAR) ||
                                           curColType.Equals(VSDataType.SQL_TYPE_CHAR) ||
                                           curColType.Equals(VSDataType.SQL_TYPE_CHARACTER))
                                        {
                                            retVal = " ALTER COLUMN ";
                                            retVal = retVal + targetColumn.Name + " SET DATA TYPE ";
                                            retVal += targetColumn.GetDatatypeCode(vsConn, false);
                                            // isExtendedParsing = false - always create column def using 
                                            // types for the current version since it is only for supporting 
                                            // the length change
                                        }
                                    }
                                }
                                // An identity change adds its clause after any SET DATA TYPE
                                // clause built above for the same column.
                                if (vsConn.IsFeatureSupported(ProviderFeature.AlterIdentity))
                                {
                                    string identStr = GetAlterIdentityString(origColumn, targetColumn);
                                    if (identStr!=null && identStr.Length >0)
                                    {
                                        retVal += " ALTER COLUMN ";
                                        retVal = retVal + targetColumn.Name + " SET GENERATED ALWAYS ";
                                        retVal += identStr;
                                    }
                                }

                            }
                        }

                    }
                    if (retVal != null && retVal.Length > 0)
                    {
                        tmpVal = tmpVal + retVal + " ";
                    }

                    if (validation != null && validation.Length > 0)
                    {
                        validationErrors = validationErrors + validation + "\r\n";
                        VsaiDB2Trace.FncData(642, 1, validationErrors);
                    }
                    validation = "";
                    retVal = "";

                } //while	

            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(642, 2, excp.Message );
            }

            VsaiDB2Trace.FncData(642, 3, tmpVal );
            return tmpVal;
        }

        /// <summary>
        /// Returns RESTART, INCREMENT and CACHE clauses only when the column is an identity both
        /// before and after. Otherwise it returns an empty string.
        /// </summary>
        public string GetAlterIdentityString(TableColumn origCol, TableColumn curCol)
        {
            string retVal = "";


            try
            {
                if (origCol.IsIdentity == curCol.IsIdentity &&
                    curCol.IsIdentity)
                {
                    if (origCol.IdentitySeed != curCol.IdentitySeed)
                    {
                        retVal += " RESTART WITH " + curCol.IdentitySeed;
                    }

                    if (origCol.IdentityIncrement != curCol.IdentityIncrement)
                    {
                        
                        retVal += " SET INCREMENT BY " + curCol.IdentityIncrement;
                    }
                    
                    // Turning persistence off wins over a changed cache size. Only one of NO CACHE
                    // or CACHE is emitted.
                    if (origCol.IsPersisted && !curCol.IsPersisted)
                    {
                        retVal += " SET NO CACHE ";
                    }
                    else if (origCol.NumRowsToPersist!=curCol.NumRowsToPersist)
                    {
                        retVal += " SET CACHE " + curCol.NumRowsToPersist;
                    }

                }
            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(641, 1, excp.Message);
            }
            VsaiDB2Trace.FncData(641, 2, retVal );
            return retVal;
        }

        /// <summary>
        /// Primary key DDL is requested only when isKeyAltered reports a difference.
        /// </summary>
        private string constructAlterPKeysSql(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            string retVal = "";
            try
            {
                IBM.Data.Tools.Provider.Common.VSPrimaryKey vsPri = this.vsConn.PrimaryKeysObjectProvider;
                if ((vsPri != null) && isKeyAltered(oldTable.Primary_Key, newTable.Primary_Key))
                {
                    retVal += vsPri.GetAlterDDL(oldTable.Primary_Key, newTable.Primary_Key);
                }
            }
            catch (VSCreateDDLException vcne)
            {
                if (vcne.Message != null && vcne.Message.Length > 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIMARY_KEY_DEF") + "\r\n";
                    validationErrors = validationErrors + vcne.Message + "\r\n";
                    // On a validation error, the partial DDL from the exception is still appended
                    // so the script stays visible.
                    retVal = retVal + ", " + vcne.DDL;

                    VsaiDB2Trace.FncData(640, 1, vcne.Message );
                }
            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(640, 2, excp.Message);
            }

            VsaiDB2Trace.FncData(640, 3, retVal );
            return retVal;
        }

        /// <summary>
        /// Reports a key as changed when exactly one side exists, the name differs, the column
        /// count differs, or a column name differs at the same key. A missing key on both sides
        /// counts as unchanged, and so does an exception.
        /// </summary>
        private bool isKeyAltered(Core oldObj, Core newObj)
        {
            bool retVal = false;

            try
            {
                ColumnsCore oldKeyObj = oldObj as ColumnsCore;
                ColumnsCore newKeyObj = newObj as ColumnsCore;

                if (oldKeyObj == null && newKeyObj == null)
                {
                    return false;
                }

                if ((oldKeyObj == null && newKeyObj != null) ||
                    (oldKeyObj != null && newKeyObj == null))
                {
                    return true;
                }

                if (String.Compare(oldObj.Name, newObj.Name, false) != 0)
                {
                    return true;
                }

                //sizes are not the same
                if (oldKeyObj.ListOfColumns.Count != newKeyObj.ListOfColumns.Count)
                {
                    return true;
                }

                IEnumerator  nide;
                nide = newKeyObj.ListOfColumns.Keys.GetEnumerator();

                while (nide.MoveNext())
                {
                    // Columns are paired by key, not by position. A key present only in the new
                    // list is skipped.
                    Core ooObj = oldKeyObj.ListOfColumns[nide.Current] as Core;
                    Core noObj = newKeyObj.ListOfColumns[nide.Current] as Core;
                    if (ooObj != null && noObj != null &&
                        String.Compare(ooObj.Name, noObj.Name, false) != 0)
                    {
                        return true;
                    }
                }
                
            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(639, 1, excp.Message);
            }

            VsaiDB2Trace.FncData(639, 2, retVal );
            return retVal;
        }

        private string constructAlterUKeysSql(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            string retVal = "";
            string tmpVal = "";
            string errVal = "";

            try
            {
                if (newTable.UniqueKeyList != null
                   && newTable.UniqueKeyList.Count > 0)
                {

                    IBM.Data.Tools.Provider.Common.VSUniqueKey vsUqKeyDDLGen = this.vsConn.UniqueKeysObjectProvider;
                    IEnumerator e = newTable.UniqueKeyList.Keys.GetEnumerator();

                    int altCount = 0;
                    int dropCount = 0;
                    while (e.MoveNext())
                    {
                        try
                        {
                            tmpVal = "";
                            UniqueKey uqKey = newTable.UniqueKeyList[e.Current] as UniqueKey;
                            if ((vsUqKeyDDLGen != null) && (uqKey != null))
                            {
                                UniqueKey origUQKey = null;

                                if (uqKey.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                                {
                                    int index = -1;
                                    if (Core.ContainsMatch(oldTable.UniqueKeyList, uqKey.OriginalName, out index))
                                    {
                                        if (index >= 0)
                                        {
                                            // ContainsMatch's index is treated as one more than
                                            // the list position here, hence the minus one.
                                            origUQKey = oldTable.UniqueKeyList.GetByIndex(index - 1) as UniqueKey;
                                        }
                                    }
                                }
                                // When the key is not being altered, origUQKey stays null and the
                                // provider is given only the new definition.
                                tmpVal += vsUqKeyDDLGen.GetAlterDDL(origUQKey, uqKey);


                                if (tmpVal != null && tmpVal.Trim().Length > 0)
                                {
                                    // A clause after an earlier ADD or DROP clause starts a new
                                    // ALTER TABLE statement. Text starting with anything else is
                                    // not counted.
                                    if (altCount > 0 && alterTablePrefix != null && alterTablePrefix.Length>0 
                                        || dropCount > 0 && alterTablePrefix != null && alterTablePrefix.Length > 0)
                                    {
                                        retVal = retVal + StatementSeparator + "\r\n" + alterTablePrefix + " ";
                                    }

                                    if (tmpVal.StartsWith(" ADD "))
                                    {
                                        altCount++;
                                    }
                                    if (tmpVal.StartsWith("DROP"))
                                    {
                                        dropCount++;
                                    }
                                    retVal += tmpVal;
                                }
                            }

                        }
                        catch (VSCreateDDLException vcne)
                        {
                            if (vcne.Message != null && vcne.Message.Length > 0)
                            {
                                errVal = errVal + vcne.Message + "\r\n";
                                // Per-key errors are collected and the loop continues. The message
                                // header is added once after the loop.
                                retVal = retVal + vcne.DDL + ", ";

                                VsaiDB2Trace.FncData(638, 1, errVal);

                            }
                        }
                    }
                }

            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(638, 2, excp.Message);
            }

            if (errVal != null && errVal.Length > 0)
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_UNIQUE_KEY_DEF") + "\r\n";
                validationErrors = validationErrors + errVal + "\r\n";
                VsaiDB2Trace.FncData(638, 3, validationErrors );
            }
            VsaiDB2Trace.FncData(638, 4, retVal );
            return retVal;
        }


        private string constructAlterFKeysSql(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            string retVal = "";
            string tmpVal = "";
            string errVal = "";

            try
            {
                if (newTable.ForeignKeyList != null
                   && newTable.ForeignKeyList.Count > 0)
                {

                    IBM.Data.Tools.Provider.Common.VSForeignKey vsFKeyDDLGen = this.vsConn.ForeignKeysObjectProvider;
                    IEnumerator e = newTable.ForeignKeyList.Keys.GetEnumerator();
                    int altCount = 0;
                    int dropCount = 0;
                    while (e.MoveNext())
                    {
                        try
                        {
                            tmpVal = "";
                            IBM.Data.Tools.BravoZa.ForeignKey fKey = newTable.ForeignKeyList[e.Current] as IBM.Data.Tools.BravoZa.ForeignKey;
                            if ((vsFKeyDDLGen != null) && (fKey != null))
                            {

                                IBM.Data.Tools.BravoZa.ForeignKey origFKey = null;

                                if (fKey.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                                {
                                    int index = -1;
                                    if (Core.ContainsMatch(oldTable.ForeignKeyList, fKey.OriginalName, out index))
                                    {
                                        if (index >= 0)
                                        {
                                            origFKey = oldTable.ForeignKeyList.GetByIndex(index - 1) as IBM.Data.Tools.BravoZa.ForeignKey;
                                        }
                                    }
                                }
                                tmpVal += vsFKeyDDLGen.GetAlterDDL(origFKey, fKey);


                                if (tmpVal != null && tmpVal.Trim().Length > 0)
                                {
                                    if (altCount > 0 && alterTablePrefix != null && alterTablePrefix.Length > 0
                                        || dropCount > 0 && alterTablePrefix != null && alterTablePrefix.Length > 0)
                                    {
                                        retVal = retVal + StatementSeparator + "\r\n" + alterTablePrefix + " ";
                                    }

                                    if (tmpVal.StartsWith(" ADD "))
                                    {
                                        altCount++;
                                    }
                                    if (tmpVal.StartsWith("DROP"))
                                    {
                                        dropCount++;
                                    }
                                    retVal += tmpVal;
                                }
                            }

                        }
                        catch (VSCreateDDLException vcne)
                        {
                            if (vcne.Message != null && vcne.Message.Length > 0)
                            {
                                errVal = errVal + vcne.Message + "\r\n";
                                retVal = retVal + vcne.DDL + ", ";

                                VsaiDB2Trace.FncData(637, 1, errVal );

                            }
                        }
                    }
                }

            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(637, 2, excp.Message );
            }

            if (errVal != null && errVal.Length > 0)
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_FOREIGN_KEY_DEF") + "\r\n";
                validationErrors = validationErrors + errVal + "\r\n";
                VsaiDB2Trace.FncData(637, 3, validationErrors );
            }
            VsaiDB2Trace.FncData(637, 4, retVal );
            return retVal;
        }

        private string constructAlterChkConstsSql(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            string retVal = "";
            string tmpVal = "";
            string errVal = "";

            try
            {
                if (newTable.CheckConstraintList != null
                   && newTable.CheckConstraintList.Count > 0)
                {

                    IBM.Data.Tools.Provider.Common.VSConstraint vsChkConstDDLGen = this.vsConn.ConstraintsObjectProvider;
                    IEnumerator e = newTable.CheckConstraintList.Keys.GetEnumerator();

                    int altCount = 0;
                    int dropCount = 0;
                    while (e.MoveNext())
                    {
                        try
                        {

                            tmpVal = "";
                            IBM.Data.Tools.BravoZa.CheckConstraint chkCons = newTable.CheckConstraintList[e.Current] as CheckConstraint;
                            if ((vsChkConstDDLGen != null) && (chkCons != null))
                            {
                                
                                // Parents are set so the provider can resolve each constraint's
                                // table for both versions.
                                chkCons.Parent = newTable;
                                

                                IBM.Data.Tools.BravoZa.CheckConstraint origChkCons = null;

                                if (chkCons.ActionFlag == ServerCore.ACTION_FLAG.ALTER.ToString())
                                {
                                    int index = -1;
                                    if (Core.ContainsMatch(oldTable.CheckConstraintList, chkCons.OriginalName, out index))
                                    {
                                        if (index >= 0)
                                        {
                                            origChkCons = oldTable.CheckConstraintList.GetByIndex(index - 1) as IBM.Data.Tools.BravoZa.CheckConstraint;
                                        }
                                        if (origChkCons != null)
                                        {
                                            origChkCons.Parent = oldTable;
                                        }
                                    }
                                }
                                tmpVal += vsChkConstDDLGen.GetAlterDDL(origChkCons, chkCons);


                                if (tmpVal != null && tmpVal.Trim().Length > 0)
                                {
                                    if (altCount > 0 && alterTablePrefix != null && alterTablePrefix.Length > 0
                                        || dropCount > 0 && alterTablePrefix != null && alterTablePrefix.Length > 0)
                                    {
                                        retVal = retVal + StatementSeparator + "\r\n" + alterTablePrefix + " ";
                                    }

                                    if (tmpVal.StartsWith(" ADD "))
                                    {
                                        altCount++;
                                    }
                                    if (tmpVal.StartsWith("DROP"))
                                    {
                                        dropCount++;
                                    }
                                    retVal += tmpVal;
                                }
                            }

                        }
                        catch (VSCreateDDLException vcne)
                        {
                            if (vcne.Message != null && vcne.Message.Length > 0)
                            {
                                errVal = errVal + vcne.Message + "\r\n";
                                retVal = retVal + vcne.DDL + ", ";

                                VsaiDB2Trace.FncData(636, 4, errVal);
                            }
                        }
                    }
                }

            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(636, 1, excp.Message );
            }

            if (errVal != null && errVal.Length > 0)
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_CHECK_CONSTRAINT_DEF") + "\r\n";
                validationErrors = validationErrors + errVal + "\r\n";
                VsaiDB2Trace.FncData(636, 2, validationErrors );
            }

            VsaiDB2Trace.FncData(636, 3, retVal );
            return retVal;
        }

        private string constructAlterIndexSql(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            string retVal = "";

            try
            {
                if (newTable.ListOfIndexes != null && newTable.ListOfIndexes.Count > 0)
                {
                    IBM.Data.Tools.Provider.Common.VSIndex vsIdx = this.vsConn.IndexObjectProvider;
                    if (vsIdx != null)
                    {
                        // Only the new index list is passed. The provider works out the changes
                        // from it alone.
                        retVal += vsIdx.GenerateAlterStatement(newTable.ListOfIndexes);
                    }
                }
            }
            catch (VSCreateDDLException vcne)
            {
                if (vcne.Message != null && vcne.Message.Length > 0)
                {
                    validationErrors = validationErrors + vcne.Message + "\r\n";
                    retVal = retVal + vcne.DDL;
                    VsaiDB2Trace.FncData(635, 1, validationErrors );
                }
            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(635, 2, excp.Message );
            }

            VsaiDB2Trace.FncData(635, 3, retVal );
            return retVal;
        }

        private string constructAlterTriggersSql(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            string retVal = "";

            try
            {
                IBM.Data.Tools.Provider.Common.VSTrigger vsTrig = this.vsConn.TriggerObjectProvider;
                if (vsTrig != null)
                {
                    retVal += vsTrig.GenerateAlterStatement(oldTable.ListOfTriggers, newTable.ListOfTriggers);
                }
            }
            catch (VSCreateDDLException vcne)
            {
                if (vcne.Message != null && vcne.Message.Length > 0)
                {
                    validationErrors = validationErrors + vcne.Message + "\r\n";
                    retVal = retVal + vcne.DDL;
                    VsaiDB2Trace.FncData(634, 1, validationErrors );
                }
            }
            catch (Exception excp)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MANAGEMENT).TraceError, excp.Message);
                VsaiDB2Trace.FncData(634, 2, excp.Message );
            }

            VsaiDB2Trace.FncData(634, 3, retVal );
            return retVal;
        }

        /// <summary>
        /// Builds a drop script that drops indexes first, then triggers, then the table. The DROP
        /// TABLE and COMMIT lines are written as SQL comments.
        /// </summary>
        public override string GetDropSource(ITable obj)
        {
            if (obj == null)
            {
                throw new System.ArgumentException("GetDropSource");
            }

            ITable tbl = obj;
            string sqlDrop = "";

            if (tbl == null)
            {
                return sqlDrop;
            };

            DataConn conn = tbl.Parent as DataConn;
            if (conn != null && conn.VsConnInst!=null)
            {
                if (conn.VsConnInst.IsFeatureSupported(ProviderFeature.SupportsIndexOperations))
                {
                    IBM.Data.Tools.Provider.Common.VSIndex vsIDx = conn.VsConnInst.IndexObjectProvider;
                    if (vsIDx != null && tbl.ListOfIndexes != null && tbl.ListOfIndexes.Count > 0)
                    {
                        foreach (IBM.Data.Tools.BravoZa.IIndex idx in tbl.ListOfIndexes)
                        {
                            sqlDrop += vsIDx.GetDropSource(idx);
                        }
                        if (sqlDrop != null && sqlDrop.Length > 0)
                        {
                            // A separator is added only if some index actually produced drop text.
                            sqlDrop = sqlDrop + "\r\n" + Core.StatementSeparator + "\r\n";
                        }
                    }
                }

                if (conn.VsConnInst.IsFeatureSupported(ProviderFeature.SupportsTriggerOperations))
                {
                    IBM.Data.Tools.Provider.Common.VSTrigger vsTrig = conn.VsConnInst.TriggerObjectProvider;
                    if (vsTrig != null && tbl.ListOfTriggers != null && tbl.ListOfTriggers.Count > 0)
                    {
                        foreach (ITrigger trig in tbl.ListOfTriggers)
                        {
                            sqlDrop += vsTrig.GetDropSource(trig);
                        }
                        sqlDrop = sqlDrop + "\r\n" + Core.StatementSeparator + "\r\n";
                    }
                }

                sqlDrop = sqlDrop + "-- DROP TABLE " +
                    SQLIdentifierFormatter.CombineTheNames(tbl.SchemaName, tbl.Name, null);
                // Always true after the line above, so the separator and COMMIT comment are always
                // appended.
                if (sqlDrop.Length > 0)
                {
                    sqlDrop = sqlDrop + "\r\n" + Core.StatementSeparator + "\r\n" +
                        "\r\n-- COMMIT\r\n" + Core.StatementSeparator + "\r\n";
                }     
            }

            return VSProviderUtil.GenerateDrop(sqlDrop);
        }
               
        /// <summary>
        /// Treats only "I", in either case, as an identity marker.
        /// </summary>
        public override bool GetIdentityValue(string str)
        {
            if (String.Compare(str, "I", true) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns the table-type filter text into a quoted list for "TYPE IN (...)". Any text
        /// without the "(zOS)" marker, or a null filter, gives the default list of all four types.
        /// </summary>
        public string getTableTypeFilter()
        {
            string def_return = "'T', 'G', 'X', 'N'";

            // No filters (for example for invalid pattern in table types)
            // return all table types
            string filter = "";

            filter = Filter.TableTypesFilter;       

            if (filter != null)
            {
                int findZOS = filter.IndexOf("(zOS)");

                if (findZOS == -1)
                {
                    return def_return;
                }
                else
                {
                    //Get the requests
                    //' BLAHBLAH ( TABLE, INDEX)' - locates the begining of requested type "TABLE, INDEX"
                    //Find zOS 
                    //' BLAHBLAH(zOS) )' - locates the end of the string
                    int start_pos = 0;
                    // Walks every ')' before "(zOS)". start_pos ends on the last one, so the type
                    // list is whatever follows that ')'. Example: "A) T,G(zOS)" has findZOS = 6
                    // and its last ')' before that at 1. start_pos becomes 3 and the slice is
                    // "T,G".
                    int loc_pos = filter.IndexOf(")", 0);  // position of the right )
                    if (loc_pos > -1)
                    {
                        bool bFound = false;
                        while (!bFound)
                        {
                            if (loc_pos < findZOS)
                            { 
                                start_pos = loc_pos;
                                loc_pos = filter.IndexOf(")", loc_pos + 1);
                            }
                            else 
                            { 
                                bFound = true;  // loc_pos is one after the ending position
                            }        
                        }

                        // Two characters are skipped past the ')', which assumes one separator
                        // character follows it. When no ')' comes before the marker, start_pos
                        // stays 0 and the slice starts at the beginning of the text.
                        if (start_pos > 0)
                        {
                            start_pos += 2;  // Move past ')' 
                        }
                    }

                    // Take from the begining of types to the end before '(' of '(zOS)' string
                    filter = filter.Substring(start_pos, findZOS - start_pos );

                    // Now convert to SQL tailor format
                    string new_filter = "";
                    int com_pos = 0;
                    int oldPos = 0;

                    // Each comma-separated item is quoted and escaped, so "T,G" becomes "'T',
                    // 'G'". Items are not trimmed.
                    while (oldPos < filter.Length)
                    {
                        com_pos = filter.IndexOf(',', oldPos);
                        if (com_pos > -1)
                        {
                            new_filter += "'" + escapeLiteral(filter.Substring(oldPos, com_pos - oldPos)) + "', ";
                            oldPos = com_pos + 1;
                        }
                        else
                        {
                            new_filter += "'" + escapeLiteral(filter.Substring(oldPos)) + "'";  // no ending , 
                            oldPos = filter.Length;
                        }
                    }
                    return new_filter;
                } 
            }
            return def_return;
        }

    }
}
