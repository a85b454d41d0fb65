/*
 * Generates DB2 catalog queries and table alteration statements for the LUW provider. The listing
 * methods build SQL over SYSCAT.TABLES, or over SYSCAT.COLUMNS joined with SYSCAT.TABLES,
 * SYSCAT.DATATYPES and SYSCAT.COLIDENTATTRIBUTES. They combine the connection's Filter clause with
 * the quoted type list from getTableTypeFilter and pass the text to GetSQLCommand. GetAlterDDL
 * compares an original and an edited table and builds, in a fixed order, a rename statement, one
 * ALTER TABLE header carrying the column, primary key, unique, foreign key and check constraint
 * clauses, and then index, trigger and privilege statements from providers on the connection. The
 * helpers share the validationErrors field: each adds its messages there, GetAlterDDL clears it on
 * entry, and if anything was recorded it throws VSCreateDDLException carrying the messages and the
 * partly built DDL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualStudio;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// Implementation for LUW Provider for Table structures.
    /// </summary>
    public partial class TableLUW : VSTableDB2
    {
        /// <summary>
        /// Connection given to the constructor. The alter helpers use it to reach the privilege,
        /// index, trigger, primary key, foreign key and constraint providers, and to query feature
        /// support.
        /// </summary>
        IBM.Data.Tools.Provider.Common.VSConnection vsconn;

        /// <summary>
        /// Copied from Core.StatementSeparator at construction. GetAlterDDL puts it after a RENAME
        /// TABLE statement so the following ALTER runs as a separate statement.
        /// </summary>
        public string StatementSeparator;

        /// <summary>
        /// Shared error accumulator. The helpers add to it, and GetAlterDDL clears it first and
        /// throws if it is non-empty at the end. Calling a helper outside GetAlterDDL adds to
        /// whatever text is already there.
        /// </summary>
        public string validationErrors = "";

        public TableLUW(VSConnection vsConnection) : base(vsConnection) {
			vsconn = vsConnection;
            // Read once here, so a later change to Core.StatementSeparator does not affect an
            // existing instance.
            StatementSeparator = IBM.Data.Tools.BravoZa.Core.StatementSeparator;
        }

        /// <summary>
        /// Builds the sql command which retrieves the set of tables which are defined in the database.
        /// This is based on the Provider filter settings in the PDO.
        /// </summary>
        /// <returns>VSCommand object that encapsulates SQL Command.</returns>
        public override VSCommand GetDbObject()
        {
            // Stays null when there is no Filter. That sends the code down the branch that starts
            // its own WHERE clause.
            string filterstring = null;

            if (this.Filter != null)
                filterstring = this.Filter.GetFilterString("tabschema", "tabname");

            string filter = getTableTypeFilter();

            // A non-empty filter string is joined only with "and", so it is expected to carry its
            // own WHERE already. With no filter and the default types, the clause becomes " WHERE
            // TYPE IN ('T', 'H', 'S', 'U', 'N') ".
            if (filterstring == null || filterstring.Length == 0)
                filterstring = " WHERE TYPE IN (" + filter + ") ";
            else
                filterstring = filterstring + " and TYPE IN (" + filter + ") ";

			// RTRIM removes trailing padding from the schema and table names. Rows are sorted by
			// table name first and schema second.
			System.String sql = "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, TYPE, TBSPACE, COLCOUNT, REMARKS FROM SYSCAT.TABLES " + filterstring + " ORDER BY TABNAME, TABSCHEMA";

			return GetSQLCommand(sql);
		}


        /// <summary>
        /// Builds the sql to retrieve a table with a given name and schema.
        /// </summary>
        /// <param name="schemaName">The owner of the table.</param>
        /// <param name="uniqueName">The name of the table.</param>
        /// <returns>VSCommand object that encapsulates SQL Command.</returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            // Single quotes are doubled so each name stays inside its SQL literal, and a null name
            // becomes an empty literal. Unlike the filtered listing, no table-type restriction is
            // applied, so any catalog entry with this schema and name is returned.
            string where = " where tabschema='" + (schemaName ?? "").Replace("'", "''") + "'and tabname = '" + (uniqueName ?? "").Replace("'", "''") + "'";
            System.String sql = "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, TYPE, TBSPACE, COLCOUNT, REMARKS FROM SYSCAT.TABLES " + where + " ORDER BY TABNAME, TABSCHEMA";
            return GetSQLCommand(sql);
		}

        /// <summary>
        /// Builds the per-column detail query for one table. Unlike the single-table GetDbObject,
        /// it rejects missing names and keeps only tables whose type is in the type filter.
        /// </summary>
        public override VSCommand GetDbObjectDetails(System.String schemaName, System.String uniqueName)
        {
            // Null or empty names are traced and rejected before any SQL is built, so the query
            // always names a specific table.
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER_LUW).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string filter = getTableTypeFilter();
            // Same quote doubling as GetDbObject. The clause is applied to the derived table TEMP,
            // whose column names are not qualified.
            string where = " where tabschema='" + schemaName.Replace("'", "''") + "'and tabname = '" + uniqueName.Replace("'", "''") + "'";

            // The inner INNER JOIN keeps only columns of tables with a listed type. The two LEFT
            // OUTER JOINs keep every column: SOURCETYPE is null when SYSCAT.DATATYPES has no
            // matching row, and INCREMENT, START and CACHE are null for columns with no
            // identity-attribute row. CODEPAGE is returned twice, once as ISBINARYDATA. Ordering
            // by COLNO keeps the columns of each table in their defined order.
            string sql = "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, RTRIM(COLNAME) as COLNAME, COLNO, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS, KEYSEQ, IDENTITY, REMARKS, GENERATED, DEFAULT, TEXT, INCREMENT, START, CACHE, ISBINARYDATA FROM  (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH,  C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.KEYSEQ, C.IDENTITY, C.REMARKS , C.DEFAULT, C.GENERATED, C.TEXT , IDENT.INCREMENT, IDENT.START, IDENT.CACHE, C.CODEPAGE AS ISBINARYDATA  FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON  (C.TABSCHEMA = T.TABSCHEMA AND    C.TABNAME = T.TABNAME AND    T.TYPE IN (" + filter + ")) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON  (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME) LEFT OUTER JOIN SYSCAT.COLIDENTATTRIBUTES IDENT ON (C.TABSCHEMA = IDENT.TABSCHEMA AND C.TABNAME = IDENT.TABNAME AND C.COLNAME = IDENT.COLNAME)  ) AS TEMP " + where + " ORDER BY TABSCHEMA, TABNAME, COLNO";

            return GetSQLCommand(sql);
		}

        /// <summary>
        /// Column details for every table that passes the connection filter and the type filter.
        /// The result uses the same column list and ordering as the single-table overload.
        /// </summary>
        public override VSCommand GetDbObjectDetails()
        {
            string filterstring = null;

            if (this.Filter != null)
                filterstring = this.Filter.GetFilterString("tabschema", "tabname");

            // With no filter the string is empty, so the query has no WHERE clause and returns
            // every column of every table with a listed type.
            if (filterstring == null)
                filterstring = "";

            string filter = getTableTypeFilter();
            // The filter text is placed after the alias TEMP, so its tabschema and tabname
            // references resolve against the derived table's columns.
            string sql = "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, RTRIM(COLNAME) as COLNAME, COLNO, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS, KEYSEQ, IDENTITY, REMARKS, GENERATED, DEFAULT, TEXT, INCREMENT, START, CACHE, ISBINARYDATA FROM  (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH,  C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.KEYSEQ, C.IDENTITY, C.REMARKS , C.DEFAULT, C.GENERATED, C.TEXT , IDENT.INCREMENT, IDENT.START, IDENT.CACHE, C.CODEPAGE AS ISBINARYDATA  FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON  (C.TABSCHEMA = T.TABSCHEMA AND    C.TABNAME = T.TABNAME AND    T.TYPE IN (" + filter + ")) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON  (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME) LEFT OUTER JOIN SYSCAT.COLIDENTATTRIBUTES IDENT ON (C.TABSCHEMA = IDENT.TABSCHEMA AND C.TABNAME = IDENT.TABNAME AND C.COLNAME = IDENT.COLNAME)  ) AS TEMP " + filterstring + " ORDER BY TABSCHEMA, TABNAME, COLNO";

            return GetSQLCommand(sql);
		}

        /// <summary>
        /// Returns the type of filter. String with comma seperated values.
        /// </summary>
        /// <returns></returns>
        public string getTableTypeFilter()
        {
			// Receives the quoted codes from the "(LUW)" section. It is returned only when that
			// marker is found.
			StringBuilder tablesBuffer = new StringBuilder();
            // Default list of five quoted type codes. It is used when no type filter is set or the
            // filter has no "(LUW)" marker.
            string types = "'T'" +
               ", 'H'" +
               ", 'S'" +
               ", 'U'" +
               ", 'N'";
            string filter = "";
            // With no Filter the type filter is treated as unset, so the default list is used.
            filter = this.Filter != null ? this.Filter.TableTypesFilter : null;

            if (filter == null)
            {
                return types;
            }

            //The filter includes types defined for different providers seperated by ",". Get the index of the LUW marker.
            int filterIndex = filter.IndexOf("(LUW)");

            // A filter without the LUW marker falls back to the default list instead of applying
            // another provider's codes.
            if (filterIndex == -1)
            {
                return types;
            }
            else
            {
                // Keeps only the text before the marker and turns each comma-separated code into a
                // quoted SQL literal. For "T,S(LUW)" the text becomes "T,S" and the result is
                // "'T', 'S'".
                filter = filter.Substring(0, filterIndex);
                tablesBuffer = new StringBuilder();

                int nextComma = 0;
				int filterStart = 0;

                // filterStart moves past each comma-terminated piece. In the "T,S" example, the
                // first pass finds the comma at 1 and moves to 2. The second finds no comma, adds
                // "'S'" and moves to 3, which ends the loop.
                while (filterStart < filter.Length)
                {
                    nextComma = filter.IndexOf(',', filterStart);
                    if (nextComma > -1)
                    {
                        // Each piece before a comma is quoted, has embedded quotes doubled, and is
                        // followed by ", " because another literal follows.
                        tablesBuffer.Append("'" + filter.Substring(filterStart, nextComma - filterStart).Replace("'", "''") + "', ");
                        filterStart = nextComma + 1;
                    }
                    else
                    {
                        // The last piece gets no trailing separator. Moving filterStart to the
                        // end of the text ends the loop.
                        tablesBuffer.Append("'" + filter.Substring(filterStart).Replace("'", "''") + "'");
                        filterStart = filter.Length;
                    }
                }
            }
			
            // Codes are not trimmed, so any spaces around the commas end up inside the quoted
            // literals.
            return tablesBuffer.ToString();
        }

		/// <summary>
        /// Returns the Alter DDL.
        /// </summary>
        /// <param name="oldObj">ITable</param>
        /// <param name="newObj">ITable</param>
        /// <returns></returns>
        public override String GetAlterDDL(IBM.Data.Tools.BravoZa.ITable oldObj, IBM.Data.Tools.BravoZa.ITable newObj)
        {
            // Holds the RENAME TABLE statement when the name changed, and stays empty otherwise.
            String strAlterDDL = "";
            // The result being assembled. When validation fails it is also handed to
            // VSCreateDDLException, so callers receive the partial DDL along with the errors.
            String errorDDL = "";
            // Cleared so that messages from an earlier call cannot make this call throw.
            validationErrors = "";

            try
            {
                // Only concrete Table objects are handled. Any other ITable implementation returns
                // an empty string without error.
                IBM.Data.Tools.BravoZa.Table oldTable = oldObj as IBM.Data.Tools.BravoZa.Table;
                IBM.Data.Tools.BravoZa.Table newTable = newObj as IBM.Data.Tools.BravoZa.Table;

                if (oldTable == null)
                {
                    return errorDDL;
                }
                if (newTable == null)
                {
                    return errorDDL;
                }

                // Generating rename table statement.
                if (string.Compare(oldTable.Name, newTable.Name, false) != 0)
                {
                    // Compared case-sensitively, so a change in letter case alone also produces a
                    // rename. The source is schema-qualified, and the target is the bare new name.
                    strAlterDDL = "RENAME TABLE " + db2vcmui.nongui.utilities.NameUtility.GetQualifiedName(oldTable.Schema, oldTable.Name, null) + " TO " + newTable.Name + "\n\r" + this.StatementSeparator + "\n\r";
                }

                // Alter DDL statement goes here.
                String columnsStatement = "ALTER TABLE " + db2vcmui.nongui.utilities.NameUtility.GetQualifiedName(newTable.Schema, newTable.Name, null);
                // Tracks whether the ALTER TABLE header has been written. The primary key, unique,
                // foreign key and check clauses check it so that all of them share a single
                // header.
                Boolean completedALTERColumntsDDL = false;

                // Each column clause from getColumnsDDL already ends with " \r\n", so they follow
                // the header one after another.
                String columnsAlterDDL = getColumnsDDL(oldTable, newTable);
                String columnsDDL = "";
                if (columnsAlterDDL != null)
                {
                    if (columnsAlterDDL.Length > 0)
                    {
                        columnsDDL = columnsStatement + columnsAlterDDL;
                        completedALTERColumntsDDL = true;
                    }
                }
                // The rename, if any, always comes before the ALTER TABLE statement.
                errorDDL = strAlterDDL;
                if (columnsDDL.Length != 0)
                {
                    errorDDL += columnsDDL;
                }

                // When no column clause was produced, the header is written here first. For
                // example, if only the primary key changed, the output is "ALTER TABLE" with the
                // qualified name, then "\n\r" and the key clause.
                String primaryKeyDDL = getPrimaryKeyDDL(oldTable, newTable);
                if (primaryKeyDDL != null)
                {
                    if (primaryKeyDDL.Length > 0)
                    {
                        if ((!completedALTERColumntsDDL))
                        {
                            errorDDL += columnsStatement;
                            completedALTERColumntsDDL = true;
                        }
                        errorDDL += "\n\r" + primaryKeyDDL;
                    }
                }

                // Unique constraint clauses follow the same rule: the header is added only if
                // nothing before them has written it.
                String uniqueDDL = getUniqueColumnsDDL(oldTable, newTable);
                if (uniqueDDL != null)
                {
                    if (uniqueDDL.Length > 0)
                    {
                        if ((!completedALTERColumntsDDL))
                        {
                            errorDDL += columnsStatement;
                            completedALTERColumntsDDL = true;
                        }
                        errorDDL += "\n\r" + uniqueDDL;
                    }
                }

                String foreignKeyDDL = getForeignKeyDDL(oldTable, newTable);
                if (foreignKeyDDL != null)
                {
                    if (foreignKeyDDL.Length > 0)
                    {
                        if ((!completedALTERColumntsDDL))
                        {
                            errorDDL += columnsStatement;
                            completedALTERColumntsDDL = true;
                        }
                        errorDDL += "\n\r" + foreignKeyDDL;
                    }
                }

                String checkConstraintDDL = getCheckConstraintDDL(oldTable, newTable);
                if (checkConstraintDDL != null)
                {
                    if (checkConstraintDDL.Length > 0)
                    {
                        if ((!completedALTERColumntsDDL))
                        {
                            errorDDL += columnsStatement;
                            completedALTERColumntsDDL = true;
                        }
                        errorDDL += "\n\r" + checkConstraintDDL;
                    }
                }

                // Index, trigger and privilege text is appended with no ALTER TABLE header.
                // Whitespace-only results are skipped because of the Trim check.
                String indexDDL = getIndexDDL(oldTable, newTable);
                if (indexDDL != null)
                {
                    if (indexDDL.Trim().Length != 0)
                    {
                        errorDDL += "\n\r" + indexDDL;
                    }
                }

                String triggerDDL = getTriggerDDL(oldTable, newTable);
                if (triggerDDL != null)
                {
                    if (triggerDDL.Trim().Length != 0)
                    {
                        errorDDL += "\n\r" + triggerDDL;
                    }
                }

                String privilegesDDL = getPrivilegesDDL(oldTable, newTable);
                if (privilegesDDL != null)
                {
                    if (privilegesDDL.Trim().Length != 0)
                    {
                        errorDDL += "\n\r" + privilegesDDL;
                    }
                }
            }
            catch (Exception e)
            {
                // Any unexpected exception is only traced. errorDDL keeps what was built before
                // the failure, and validation errors still decide whether to throw.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            // Errors recorded by the helpers turn the result into an exception that carries both
            // the messages and the DDL built so far.
            if ((validationErrors != null) && validationErrors.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, validationErrors);
                throw new VSCreateDDLException(validationErrors, errorDDL);
            }
            return errorDDL;
        }

        /// <summary>
        /// Gets the privilege DDL.
        /// </summary>
        /// <param name="oldTable"></param>
        /// <param name="newTable"></param>
        /// <returns></returns>
        string getPrivilegesDDL(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            // Returns grant and revoke text only when both privilege lists exist and the new list
            // has entries. Otherwise it returns an empty string.
            String errorDDL = "";

            try
            {
                if ((oldTable.ListOfPrivileges != null) && (newTable.ListOfPrivileges != null) && (newTable.ListOfPrivileges.Count > 0))
                {
                    // If the connection has no privilege provider, privileges are skipped without
                    // any message.
                    VSPrivilege privileges = vsconn.PrivilegeTableObjectProvider;

                    if (privileges != null)
                    {
                        errorDDL += privileges.GetGrantRevokeStatement(oldTable.ListOfPrivileges, newTable.ListOfPrivileges, newTable);
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                // A validation failure with a message adds a localized heading plus the message to
                // validationErrors, and keeps the provider's partial DDL in the result.
                if (e.Message != null && e.Message.Length != 0)
                {
                    validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + e.Message + "\r\n";
                    errorDDL += e.DDL;
                }

            }
            catch (Exception e)
            {
                // Other exceptions are traced only and add nothing to validationErrors, so they
                // never make GetAlterDDL throw.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            return errorDDL;
        }

        /// <summary>
        /// Returns column DDL
        /// </summary>
        /// <param name="oldTable"></param>
        /// <param name="newTable"></param>
        /// <returns></returns>
        String getColumnsDDL(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            // Holds one column clause at a time and is reset after each column. errorDDL collects
            // all the clauses.
            String strAlterDDL = "";
            String errorDDL = "";

            try
            {
                if (newTable.ListOfColumns != null)
                {
                    // Nothing is generated unless both tables have at least one column. Adding
                    // columns to a table that originally had none therefore yields no clauses.
                    if (newTable.ListOfColumns.Count > 0 && oldTable.ListOfColumns != null && oldTable.ListOfColumns.Count > 0)
                    {
                        // Filled by GenerateDDL through its out parameter. Any non-empty value is
                        // treated as a validation message for that column.
                        String strName = "";

                        // Columns are visited in the key order of the new table's list.
                        System.Collections.IEnumerator colEnum = newTable.ListOfColumns.Keys.GetEnumerator();
                        // Both feature flags are read once before the loop and apply to every
                        // column.
                        Boolean isTypeSchemaSupported = vsconn.IsFeatureSupported(global::IBM.Data.Tools.Provider.Common.ProviderFeature.IS_TYPE_SCHEMA_SUPPORTED);
                        Boolean isDataTypeModificationSupported = vsconn.IsFeatureSupported(global::IBM.Data.Tools.Provider.Common.ProviderFeature.IS_TYPE_MODIFICATION_SUPPORTED);

                        while (colEnum.MoveNext())
                        {
                            IBM.Data.Tools.BravoZa.Column newCol = (IBM.Data.Tools.BravoZa.Column)newTable.ListOfColumns[colEnum.Current];

                            if (newCol == null)
                            {
                                continue;
                            }
                            // Flags are compared as exact, case-sensitive strings. ADD produces "
                            // ADD COLUMN " followed by the column's own DDL.
                            if (String.Compare(newCol.ActionFlag, IBM.Data.Tools.BravoZa.ActionFlags.ADD.ToString(), false) == 0)
                            {
                                strAlterDDL = " ADD COLUMN ";
                                strAlterDDL += newCol.GenerateDDL(vsconn, out strName);
                            }
                            else if (String.Compare(newCol.ActionFlag, IBM.Data.Tools.BravoZa.ActionFlags.NONE.ToString(), false) != 0)
                            {
                                // Columns flagged NONE, or with a flag other than ADD or MODIFY,
                                // produce no clause.
                                if (String.Compare(newCol.ActionFlag, IBM.Data.Tools.BravoZa.ActionFlags.MODIFY.ToString(), false) == 0)
                                {
                                    int index = -1;
                                    IBM.Data.Tools.BravoZa.Column oldCol = null;

                                    // The boolean result is ignored. Whether a match was found
                                    // depends only on index being set to 0 or more.
                                    IBM.Data.Tools.BravoZa.Core.ContainsMatch(oldTable.ListOfColumns, newCol, out index);
                                    if (index >= 0)
                                    {
                                        // The match index is treated as a key of the old list and
                                        // turned into a position with IndexOfKey before the
                                        // lookup.
                                        oldCol = oldTable.ListOfColumns.GetByIndex(oldTable.ListOfColumns.IndexOfKey(index)) as IBM.Data.Tools.BravoZa.Column;

                                        if (oldCol != null)
                                        {
                                            // When the server can change data types, a SET DATA
                                            // TYPE clause is emitted if the trimmed type names
                                            // differ (case-sensitive) or the scales differ. Length
                                            // is not compared on its own.
                                            if (isDataTypeModificationSupported)
                                            {
                                                if (String.Compare((oldCol.DataType).Trim(), (newCol.DataType).Trim(), false) != 0)
                                                {
                                                    strAlterDDL = " ALTER COLUMN " + newCol.Name + " SET DATA TYPE " + newCol.ToString(vsconn, isTypeSchemaSupported);
                                                }
                                                else
                                                {
                                                    if (oldCol.Scale != newCol.Scale)
                                                    {
                                                        strAlterDDL = " ALTER COLUMN " + newCol.Name + " SET DATA TYPE " + newCol.ToString(vsconn, isTypeSchemaSupported);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without type modification support, only a scale
                                                // change on a VARCHAR, CHARACTER or CHAR column is
                                                // altered, and the type is written without its
                                                // schema.
                                                String strDataType = newCol.DataType.Trim();

                                                if (oldCol.Scale != newCol.Scale)
                                                {
                                                    if (strDataType.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_VARCHAR) || strDataType.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_CHARACTER) || strDataType.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_CHAR))
                                                    {
                                                        strAlterDDL = " ALTER COLUMN " + newCol.Name + " SET DATA TYPE " + newCol.ToString(vsconn, false);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // A produced clause is stored with a trailing " \r\n". A modified
                            // column NAME gives " ALTER COLUMN NAME SET DATA TYPE ", then the type
                            // text, then " \r\n".
                            if ((strAlterDDL != null))
                            {
                                if (strAlterDDL.Length != 0)
                                {
                                    errorDDL = errorDDL + strAlterDDL + " \r\n";
                                }
                            }
                            if ((strName != null) && (strName.Length != 0))
                            {
                                validationErrors = validationErrors + strName + "\r\n";
                            }
                            // Both values are reset so a message or clause from one column cannot
                            // be repeated for the next.
                            strName = "";
                            strAlterDDL = "";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure partway through is only traced, and the clauses built for earlier
                // columns are still returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            return errorDDL;
        }

        /// <summary>
        /// Returns Index ddl
        /// </summary>
        /// <param name="oldTable"></param>
        /// <param name="newTable"></param>
        /// <returns></returns>
        String getIndexDDL(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            String errorDDL = "";

            try
            {
                // Only the new index list goes to the provider, which works out the statements
                // from it alone. An empty or missing list yields nothing.
                if (newTable.ListOfIndexes != null)
                {
                    if (newTable.ListOfIndexes.Count > 0)
                    {
                        VSIndex objIndex = vsconn.IndexObjectProvider;

                        if (objIndex != null)
                        {
                            errorDDL += objIndex.GenerateAlterStatement(newTable.ListOfIndexes);
                        }
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                // Index messages are added to validationErrors without the localized heading that
                // the other helpers write.
                if (e.Message != null && e.Message.Length != 0)
                {
                    validationErrors = validationErrors + e.Message + "\r\n";
                    errorDDL += e.DDL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            return errorDDL;
        }

        /// <summary>
        /// Returns trigger DDL.
        /// </summary>
        /// <param name="oldTable"></param>
        /// <param name="newTable"></param>
        /// <returns></returns>
        String getTriggerDDL(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            String errorDDL = "";

            try
            {
                // Both trigger lists go to the provider as they are, without the null or count
                // checks the other helpers make.
                VSTrigger objTrigger = vsconn.TriggerObjectProvider;

                if (objTrigger != null)
                {
                    errorDDL += objTrigger.GenerateAlterStatement(oldTable.ListOfTriggers, newTable.ListOfTriggers);
                }
            }
            catch (VSCreateDDLException e)
            {
                if (e.Message != null && e.Message.Length != 0)
                {
                    validationErrors = validationErrors + e.Message + "\r\n";
                    errorDDL += e.DDL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            return errorDDL;
        }

        /// <summary>
        /// Returns PK Constraints DDL
        /// </summary>
        /// <param name="oldTable"></param>
        /// <param name="newTable"></param>
        /// <returns></returns>
        String getPrimaryKeyDDL(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            String errorDDL = "";

            try
            {
                VSPrimaryKey objPK = vsconn.PrimaryKeysObjectProvider;

                if (objPK != null)
                {
                    // The key DDL is requested only when IsModified finds a difference. The lists
                    // are then cast directly to PrimaryKey, so another Core type would fail here
                    // and only be traced.
                    if (IsModified(oldTable.ListOfPrimaryKeys, newTable.ListOfPrimaryKeys))
                    {
                        errorDDL += objPK.GetAlterDDL((IBM.Data.Tools.BravoZa.PrimaryKey)oldTable.ListOfPrimaryKeys, (IBM.Data.Tools.BravoZa.PrimaryKey)newTable.ListOfPrimaryKeys);
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                if (e.Message != null && e.Message.Length != 0)
                {
                    // On a validation failure the heading and message are recorded, and the
                    // partial key DDL is appended after ", ".
                    validationErrors += CNLS.loadString("USER_ERROR_PRIMARY_KEY_DEF") + "\r\n";
                    validationErrors = validationErrors + e.Message + "\r\n";
                    errorDDL += ", " + e.DDL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            return errorDDL;
        }

        /// <summary>
        /// Returns true if the primary key is modified.
        /// </summary>
        /// <param name="oldKey"></param>
        /// <param name="newKey"></param>
        /// <returns></returns>
        Boolean IsModified(IBM.Data.Tools.BravoZa.Core oldKey, IBM.Data.Tools.BravoZa.Core newKey)
        {
            // Never set to true. Each difference returns true directly, so falling through to the
            // end means no change was found, or an exception occurred.
            Boolean isModified = false;

            try
            {
                IBM.Data.Tools.BravoZa.PrimaryKey oldPks = oldKey as IBM.Data.Tools.BravoZa.PrimaryKey;
                IBM.Data.Tools.BravoZa.PrimaryKey newPks = newKey as IBM.Data.Tools.BravoZa.PrimaryKey;

                // If exactly one side has a key it counts as modified. If neither side has one, it
                // does not.
                if (oldPks != null)
                {
                    if (newPks != null)
                    {
                        // A case-sensitive difference in the key name counts as a change.
                        if (String.Compare(oldKey.Name, newKey.Name, false) != 0)
                        {
                            return true;
                        }

                        // Different column counts mean the key changed, so the per-column loop can
                        // assume equal sizes.
                        if (oldPks.ListOfColumns.Count != newPks.ListOfColumns.Count)
                        {
                            return true;
                        }

                        System.Collections.IEnumerator enumerator = newPks.ListOfColumns.Keys.GetEnumerator();

                        // Columns are paired by key. For example, if key 1 names ID in the old key
                        // and CODE in the new one, the names differ and the method returns true. A
                        // key that is missing on either side is skipped.
                        while (enumerator.MoveNext())
                        {
                            IBM.Data.Tools.BravoZa.Core oldCol = oldPks.ListOfColumns[enumerator.Current] as IBM.Data.Tools.BravoZa.Core;
                            IBM.Data.Tools.BravoZa.Core newCol = newPks.ListOfColumns[enumerator.Current] as IBM.Data.Tools.BravoZa.Core;

                            if (oldCol == null)
                            {
                                continue;
                            }

                            if (newCol == null)
                            {
                                continue;
                            }

                            if (String.Compare(oldCol.Name, newCol.Name, false) != 0)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    if (newPks == null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            return isModified;
        }

        /// <summary>
        /// Returns Foreign Key ddl
        /// </summary>
        /// <param name="oldTable"></param>
        /// <param name="newTable"></param>
        /// <returns></returns>
        String getForeignKeyDDL(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            String errorDDL = "";
            String tempDDL = "";
            // Messages for all foreign keys are collected here and added to validationErrors only
            // once, under a single heading, after the loop.
            String foreignKeyErrors = "";

            try
            {
                if ((newTable.ListOfForeignKeys != null) && (newTable.ListOfForeignKeys.Count != 0))
                {

                    VSForeignKey foreignKeyObjectProvider = vsconn.ForeignKeysObjectProvider;

                    System.Collections.IEnumerator enumerator = newTable.ListOfForeignKeys.Keys.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Each key has its own try, so one invalid foreign key does not stop the
                        // others from being processed.
                        try
                        {
                            tempDDL = "";
                            IBM.Data.Tools.BravoZa.ForeignKey newFK = newTable.ListOfForeignKeys[enumerator.Current] as IBM.Data.Tools.BravoZa.ForeignKey;

                            if (foreignKeyObjectProvider != null)
                            {
                                if (newFK != null)
                                {
                                    IBM.Data.Tools.BravoZa.ForeignKey oldFK = null;

                                    // Only a MODIFY flag looks up the original key. For every
                                    // other flag the provider receives a null old key.
                                    if (String.Compare(newFK.ActionFlag, IBM.Data.Tools.BravoZa.ActionFlags.MODIFY.ToString(), false) == 0)
                                    {
                                        // Find the old foriegn key
                                        int index = -1;
                                        // Matched by FKName. Here the match index is used as a
                                        // position after subtracting one, so a match reported as 1
                                        // reads the first entry.
                                        if (IBM.Data.Tools.BravoZa.Core.ContainsMatch(oldTable.ListOfForeignKeys, newFK.FKName, out index))
                                        {
                                            if (index >= 0)
                                            {
                                                oldFK = oldTable.ListOfForeignKeys.GetByIndex(index - 1) as IBM.Data.Tools.BravoZa.ForeignKey;
                                            }
                                        }
                                    }

                                    // Whitespace-only provider output is dropped by the Trim check
                                    // below.
                                    tempDDL += foreignKeyObjectProvider.GetAlterDDL(oldFK, newFK);

                                    if (tempDDL != null)
                                    {
                                        if (tempDDL.Trim().Length != 0)
                                        {
                                            errorDDL += tempDDL;
                                        }
                                    }
                                }
                            }
                        }
                        catch (VSCreateDDLException e)
                        {
                            if (e.Message != null && e.Message.Length != 0)
                            {
                                foreignKeyErrors = foreignKeyErrors + e.Message + "\r\n";
                                // For a failed key, its partial DDL is kept and followed by ", ".
                                errorDDL = errorDDL + e.DDL + ", ";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            // The heading and collected messages are added with an extra line break after them.
            if (foreignKeyErrors != null)
            {
                if (foreignKeyErrors.Length != 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_FOREIGN_KEY_DEF") + "\r\n";
                    validationErrors = validationErrors + foreignKeyErrors + "\r\n";
                }
            }

            return errorDDL;
        }
  
        /// <summary>
        /// Returns Check constraints ddl
        /// </summary>
        /// <param name="oldTable"></param>
        /// <param name="newTable"></param>
        /// <returns></returns>
        string getCheckConstraintDDL(IBM.Data.Tools.BravoZa.Table oldTable, IBM.Data.Tools.BravoZa.Table newTable)
        {
            String errorDDL = "";
            String tempDDL = "";
            String constraintErrors = "";

            try
            {
                if ((newTable.ListOfChkConstraints != null) && (newTable.ListOfChkConstraints.Count != 0))
                {

                    // Check constraints follow the same per-item pattern as foreign keys: an inner
                    // try for each constraint and messages collected locally.
                    VSConstraint objConst = vsconn.ConstraintsObjectProvider;

                    System.Collections.IEnumerator enumerator = newTable.ListOfChkConstraints.Keys.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        try
                        {
                            tempDDL = "";
                            IBM.Data.Tools.BravoZa.Constraint newConst = newTable.ListOfChkConstraints[enumerator.Current] as IBM.Data.Tools.BravoZa.Constraint;

                            if (objConst != null)
                            {
                                if (newConst != null)
                                {
                                    IBM.Data.Tools.BravoZa.Constraint oldConst = null;

                                    // Parent is set before the provider call because the provider
                                    // receives only the constraint objects, and Parent is how it
                                    // reaches the owning table.
                                    newConst.Parent = newTable;

                                    if (String.Compare(newConst.ActionFlag, IBM.Data.Tools.BravoZa.ActionFlags.MODIFY.ToString(), false) == 0)
                                    {
                                        int index = -1;

                                        // Matched by GetName(). As with foreign keys, the index
                                        // minus one is used as the position in the old list.
                                        if (IBM.Data.Tools.BravoZa.Core.ContainsMatch(oldTable.ListOfChkConstraints, newConst.GetName(), out index))
                                        {
                                            if (index >= 0)
                                            {
                                                oldConst = oldTable.ListOfChkConstraints.GetByIndex(index - 1) as IBM.Data.Tools.BravoZa.Constraint;
                                            }
                                            if (oldConst != null)
                                            {
                                                // The original constraint is tied to the original
                                                // table, so old and new constraints point to their
                                                // own tables.
                                                oldConst.Parent = oldTable;
                                            }
                                        }
                                    }

                                    tempDDL += objConst.GetAlterDDL(oldConst, newConst);

                                    if (tempDDL != null)
                                    {
                                        if (tempDDL.Trim().Length != 0)
                                        {
                                            errorDDL += tempDDL;
                                        }
                                    }
                                }
                            }
                        }
                        catch (VSCreateDDLException e)
                        {
                            if (e.Message != null && e.Message.Length != 0)
                            {
                                constraintErrors = constraintErrors + e.Message + "\r\n";
                                // For a failed constraint, its partial DDL is kept and followed by
                                // ", ".
                                errorDDL = errorDDL + e.DDL + ", ";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.COMPONENT_PROVIDER).TraceError, e.Message);
            }

            if (constraintErrors != null)
            {
                if (constraintErrors.Length != 0)
                {
                    // A localized heading and all of the constraint messages are added to the
                    // shared validationErrors in one step.
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_CHECK_CONSTRAINT_DEF") + "\r\n";
                    validationErrors = validationErrors + constraintErrors + "\r\n";
                }
            }

            return errorDDL;
        }

        /// <summary>
        /// Returns true if the identity flag is set.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public override bool GetIdentityValue(string str)
        {
            // The comparison ignores case, so "y" and "Y" both give true. A null value or any
            // other string gives false, because String.Compare orders null before any non-null
            // string.
            if (String.Compare(str, "Y", true) == 0)
                return true;
            else
                return false;
        }
    }
}
