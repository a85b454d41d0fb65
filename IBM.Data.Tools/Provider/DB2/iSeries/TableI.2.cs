/*
 * Reads table and column metadata from the QSYS2 catalog views, and turns a pair of edited table
 * models into an ALTER script or one table into a DROP script. All listing queries share one
 * table-type list built from the active filter, and the two customize hooks pad the result tables
 * with columns those queries do not return. GetAlterDDL clears validationErrors and then calls the
 * column, key, constraint, index, trigger and privilege helpers in a fixed order. Each helper adds
 * its messages to that shared field instead of letting them escape. The method throws once at the
 * end if any were collected, and the exception carries the partial script.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	public partial class TableI : VSTableDB2
	{
        /// <summary>
        /// Kept from the constructor so the DDL helpers can reach the index, trigger, key,
        /// constraint and privilege providers and query feature support.
        /// </summary>
        VSConnection conn;

        /// <summary>
        /// Written between generated statements; the primary key step also compares against it to
        /// spot a clause that already starts its own ALTER TABLE statement.
        /// </summary>
        public string StatementSeparator;

		/// <summary>
		/// Shared across one GetAlterDDL call: reset at its start, appended to by every helper, and
		/// turned into a VSCreateDDLException at its end when not empty.
		/// </summary>
		public string validationErrors = "";
		
		/// <summary>
		/// Copies the connection into conn and the separator from BravoZa.Core so scripts from
		/// this class split the same way as the core objects' scripts.
		/// </summary>
		public TableI (VSConnection vsConnection) : base (vsConnection)
		{
			conn = vsConnection;
            StatementSeparator = BravoZa.Core.StatementSeparator;

            UIColumnMaxLength = 30;
            UIMaxLength = 128;
		}

		public override void CreateUIParamPropertyInst ()
		{
			// Gives the designer the column property set that belongs to this provider's tables.
			UIParamPropertiesInst = new TableColumnPropertiesI (VsConnectionInst);
		}
		
		public override VSCommand GetDbObject()
		{
			// With no Filter the else branch returns at once, so the checks after it only run when
			// a Filter object exists.
			string filter = null;
			VSFilter vs_filter;
			vs_filter = new VSFilter(this);
			if(Filter != null)
				filter = vs_filter.GetFilterString("TABLE_SCHEMA","TABLE_NAME");
			else
			{
				// Without a filter only the table types from getTableTypeFilter are listed, so 'T'
				// alone unless the filter text names iSeries types.
				filter = " WHERE TABLE_TYPE IN (" + getTableTypeFilter() + ") " ;
				return GetSQLCommand(@"SELECT RTRIM(TABLE_SCHEMA) as TABSCHEMA, RTRIM(TABLE_NAME) as TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES " + filter + " ORDER BY TABNAME, TABSCHEMA");
			}
			if (filter == null || filter.Length <= 0) 
				filter = " WHERE TABLE_TYPE IN (" + getTableTypeFilter() + ") " ;
			else
				filter = filter + " and TABLE_TYPE IN (" + getTableTypeFilter() + ") " ;
			return GetSQLCommand (@"SELECT RTRIM(TABLE_SCHEMA) as TABSCHEMA, RTRIM(TABLE_NAME) as TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES " + filter + " ORDER BY TABNAME, TABSCHEMA");
		}
		
		/// <summary>
		/// Quotes are doubled before the names are pasted into the literal, so a schema named
		/// O'HARA becomes 'O''HARA' and stays one string in the WHERE clause.
		/// </summary>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string filter = " where TABLE_SCHEMA='" + EscapeSqlLiteral(schemaName) + "'and TABLE_NAME = '" + EscapeSqlLiteral(uniqueName) + "'";
			return GetDbObject(filter);
		}
		
		private VSCommand GetDbObject(string filterClause)
		{
			// Runs the same select and sort as the listing query, with the caller's WHERE text in
			// place of the type filter, so no table-type restriction applies here.
			return GetSQLCommand (@"SELECT RTRIM(TABLE_SCHEMA) as TABSCHEMA, RTRIM(TABLE_NAME) as TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES " + filterClause + " ORDER BY TABNAME, TABSCHEMA");
		}
		
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are required because the column query is narrowed to exactly one table;
			// empty input is traced and rejected rather than listing every column.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// The condition uses the aliases tabschema and tabname because DB2ViewColumnsFilter
			// applies it to the outer derived table TEMP, where the QSYS2 column names no longer
			// exist.
			string filter = " where tabschema='" + EscapeSqlLiteral(schemaName) + "'and tabname = '" + EscapeSqlLiteral(uniqueName) + "'";
			
			return GetSQLCommand(DB2ViewColumnsFilter(filter));
		}
		
		public override VSCommand GetDbObjectDetails()
		{
			string filter = null;
			if (Filter != null)
				filter = Filter.GetFilterString("tabschema", "tabname");
			return GetSQLCommand(DB2ViewColumnsFilter(filter));
		}

		private static string EscapeSqlLiteral(string value)
		{
			// Null passes through unchanged; callers then paste it into the SQL text as an empty
			// value.
			if (value == null)
				return value;
			return value.Replace("'", "''");
		}


		// filterclause starts with WHERE


		string DB2ViewColumnsFilter(string filterClause)
		{			
			// A null clause becomes empty so the string concatenation below still yields a valid
			// query.
			if (filterClause == null)
			{
				filterClause = "";
			}
			// The type list goes into the join condition on SYSTABLES, so columns of other object
			// types are dropped before the outer filter runs.
			string tableType = getTableTypeFilter();
			// The inner select renames catalog columns to the names the base class reads.
			// COLUMN_DEFAULT feeds both DEFAULT and TEXT, HAS_DEFAULT feeds GENERATED, the
			// SYSTYPES join supplies SOURCETYPE for user-defined types, and the SQLCOLUMNS data
			// type is exposed as ISBINARYDATA. DISTINCT folds identical rows from the outer joins,
			// and the order by ordinal position keeps columns in table order.
			return "SELECT distinct TABSCHEMA, TABNAME, COLNAME, TYPENAME, LENGTH, UDSCHEMA, UDTYPE, SOURCETYPE, "
				+ " SCALE, NULLS, REMARKS, ORDINAL_POSITION , GENERATED, DEFAULT, TEXT, INCREMENT, START, CACHE, IDENTITY, ISBINARYDATA FROM "
				+ " (SELECT C.TABLE_SCHEMA AS TABSCHEMA, C.TABLE_NAME AS TABNAME, C.COLUMN_NAME AS COLNAME, "
				+ " C.DATA_TYPE AS TYPENAME, C.LENGTH AS LENGTH, "
				+ " C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, C.USER_DEFINED_TYPE_NAME AS UDTYPE, TYPES.SOURCE_TYPE AS SOURCETYPE,"
				+ " C.NUMERIC_SCALE AS SCALE, C.IS_NULLABLE AS NULLS, C.LONG_COMMENT AS REMARKS, C.ORDINAL_POSITION ,"
				+ " C.COLUMN_DEFAULT AS DEFAULT, C.HAS_DEFAULT AS GENERATED, C.COLUMN_DEFAULT AS TEXT ,"
				+ " C.IDENTITY_INCREMENT AS INCREMENT, C.IDENTITY_START AS START, C.IDENTITY_CACHE AS CACHE,"
				+ " C.IS_IDENTITY AS IDENTITY, SQLCOLS.DATA_TYPE AS ISBINARYDATA FROM QSYS2.SYSCOLUMNS C JOIN QSYS2.SYSTABLES T ON "
				+ " (C.TABLE_SCHEMA = T.TABLE_SCHEMA AND "
				+ "  C.TABLE_NAME = T.TABLE_NAME AND "
				+ "  T.TYPE IN (" + tableType
				+ ")) LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON ("
				+ " C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND"
				+ " C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)"
				+ " LEFT OUTER JOIN SYSIBM.SQLCOLUMNS SQLCOLS ON "
				+ " (C.TABLE_SCHEMA = SQLCOLS.TABLE_SCHEM AND "
				+ "  C.TABLE_NAME = SQLCOLS.TABLE_NAME AND "
				+ "  C.COLUMN_NAME = SQLCOLS.COLUMN_NAME)) AS TEMP " + filterClause
				+ " ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";
		}

		/// <summary>
		/// The listing query returns no tablespace or column count, so those columns are added with
		/// empty and zero values after the base class has shaped the table; a null table is
		/// rejected.
		/// </summary>
		protected override void customizeVSDataTable(ref DataTable dt)
		{
			if (dt != null)
			{
				base.customizeVSDataTable(ref dt);
				if (dt.Columns["TBSPACE"] == null)
				{
					dt.Columns.Add("TBSPACE");
					foreach (DataRow row in dt.Rows)
						row["TBSPACE"] = "";
				}
				if (dt.Columns["COLCOUNT"] == null)
				{
					dt.Columns.Add("COLCOUNT");
					foreach (DataRow row in dt.Rows)
						row["COLCOUNT"] = 0;
				}
			}
			else
			{
				throw new ArgumentException("customizeVSDataTable");
			}
		}
		/// <summary>
		/// COLNO and KEYSEQ are never selected by the column query, so they are always filled with
		/// 0. IDENTITY and SCALE are selected and are only added when the base class has removed
		/// them. A null table is rejected.
		/// </summary>
		protected override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (dt != null)
			{
				base.customizeVSDataTableDetails(ref dt);
				// COLNO
				if (dt.Columns["COLNO"] == null)
				{
					dt.Columns.Add("COLNO");
					foreach (DataRow row in dt.Rows)
						row["COLNO"] = 0;
				}
				// KEYSEQ
				if (dt.Columns["KEYSEQ"] == null)
				{
					dt.Columns.Add("KEYSEQ");
					foreach (DataRow row in dt.Rows)
						row["KEYSEQ"] = 0;
				}
				// IDENTITY
				if (dt.Columns["IDENTITY"] == null)
				{
					dt.Columns.Add("IDENTITY");
					foreach (DataRow row in dt.Rows)
						row["IDENTITY"] = 0;
				}
				// SCALE
				if (dt.Columns["SCALE"] == null)
				{
					dt.Columns.Add("SCALE");
					foreach (DataRow row in dt.Rows)
						row["SCALE"] = 0;
				}
			}
			else
			{
				throw new ArgumentException("customizeVSDataTableDetails");
			}
		}

		// Override from VSTableDB2
		public override string GetAlterDDL(ITable oldObj, ITable newObj)
		{
			// alterStmt holds only the rename statement; ddlScript collects everything in the
			// order the steps below run.
			string alterStmt = "";
			string ddlScript = "";
			// Cleared here because every helper below appends to it, and a non-empty value at the
			// end decides whether the method throws.
			validationErrors = "";
			try
			{
				Table tPrev = oldObj as Table;
				Table tNew = newObj as Table;
				
				// Anything other than two Table models gives an empty script and no error.
				if ( (tPrev == null) || (tNew == null) )
					return ddlScript;

                // Update the "RENAME" clause.
                if (string.Compare(tPrev.Name, tNew.Name, false) != 0)
                {
                    // The old name is schema-qualified and the new one is not, since RENAME TABLE
                    // keeps the schema. The rename has to come first because every later statement
                    // names the table by its new name.
                    alterStmt = "RENAME TABLE " + IdentifierUtilities.CombineNames(tPrev.SchemaName, tPrev.Name, null) + " TO " + tNew.Name + "\n\r" + StatementSeparator + "\n\r";
                }

                string alterTable = "ALTER TABLE " + IdentifierUtilities.CombineNames(tNew.SchemaName, tNew.Name, null);
                // Tracks whether the "ALTER TABLE name" prefix has already been written, so the
                // column, key and constraint clauses share one prefix instead of repeating it.
                bool alterTableAdded = false;

                // Update the "ADD COLUMN" ,"ALTER COLUMN " clause
                string colclause = GetAlterColumnsStatements(tPrev, tNew);
                string colStmt = "";
                if ( colclause != null && colclause.Length > 0 )
                {
                    colStmt = alterTable + colclause;
                    alterTableAdded = true;
                }
                ddlScript = alterStmt;
                if (colStmt.Length > 0)
                    ddlScript += colStmt;

                // Update the "PRIMARY KEY" clause
                string pkclause = GetAlterPrimaryKeyStatement(tPrev, tNew);
                if ( pkclause != null && pkclause.Length > 0 )
                {
                    // A primary key clause that already starts with a separator and its own ALTER
                    // TABLE is a complete statement, so the prefix is skipped for it. The flag is
                    // still set so later clauses do not add a second prefix.
                    if (!alterTableAdded && !pkclause.StartsWith("\r\n" + StatementSeparator + "\r\nALTER TABLE"))
                        ddlScript += alterTable;
                    alterTableAdded = true;
                    ddlScript = ddlScript + "\n\r" + pkclause;
                }

                // Update the "UNIQUE" clause
                string uniqueclause = GetAlterUniqueConstraintsStatements(tPrev, tNew);
                if ( uniqueclause != null && uniqueclause.Length > 0 )
                {
                    if (!alterTableAdded)
                    {
                        ddlScript += alterTable;
                        alterTableAdded = true;
                    }
                    ddlScript = ddlScript + "\n\r" + uniqueclause;
                }

                // UPdate the "FOREIGN KEY" clause
                string foreignclause = GetAlterForeignKeysStatements(tPrev, tNew);
                if ( foreignclause != null && foreignclause.Length > 0 )
                {
                    if (!alterTableAdded)
                    {
                        ddlScript += alterTable;
                        alterTableAdded = true;
                    }
                    ddlScript = ddlScript + "\n\r" + foreignclause;
                }

                // UPdate the "CHECK CONSTRAINT" clause
                string checkCons = GetAlterCheckConstraintsStatements(tPrev, tNew);
                if ( checkCons != null && checkCons.Length > 0 )
                {
                    if (!alterTableAdded)
                    {
                        ddlScript += alterTable;
                        alterTableAdded = true;
                    }
                    ddlScript = ddlScript + "\n\r" + checkCons;
                }

                // Build the index statements
                string indexStmt = GenCreateIndexStatement(tPrev, tNew);
                // Index, trigger and privilege text comes back from the providers as whole
                // statements, so it is appended without the ALTER TABLE prefix.
                if (indexStmt != null && indexStmt.Trim().Length > 0)
                    ddlScript = ddlScript + "\n\r" + indexStmt;

                // Build the trigger statements
                string created_on_trigger = GenAlterTriggers(tPrev, tNew);
                if ( created_on_trigger != null && created_on_trigger.Trim().Length > 0 )
                    ddlScript = ddlScript + "\n\r" + created_on_trigger;
				
                // UPdate the "GRANT privileges" clause
                string priv = GenGrantRevokeStatement(tPrev, tNew);
                if ( priv != null && priv.Trim().Length > 0 )
                    ddlScript = ddlScript + "\n\r" + priv;
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
			}
			if ( (validationErrors == null) || ((validationErrors.Length == 0)) )
				return ddlScript;

			// If control flows here, we do want to throw the messge.
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, validationErrors);
			// The exception carries both the collected messages and the partial script, so the
			// caller can show the errors next to what was generated.
			throw new VSCreateDDLException(validationErrors, ddlScript);
		}

    
        /// <summary>
        /// Only runs when the new model has triggers, and hands both the old and new trigger lists
        /// to the trigger provider so it can work out what changed.
        /// </summary>
        private string GenAlterTriggers(Table tPrev, Table tNew)
        {
            string ddlScript = "";
            try
            {
                if (tNew.ListOfTriggers != null)
                {
                    if (tNew.ListOfTriggers.Count > 0)
                    {
                        VSTrigger trigCollection = conn.TriggerObjectProvider;
                        if (trigCollection != null)
                            ddlScript += trigCollection.GenerateAlterStatement(tPrev.ListOfTriggers, tNew.ListOfTriggers);
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                // A DDL exception with a message is recorded in validationErrors and its partial
                // DDL kept in the output; one with an empty message is dropped, and any other
                // exception is only traced.
                if ((e.Message != null) && (e.Message.Length > 0))
                {
                    validationErrors += e.Message + "\r\n";
                    ddlScript += e.DDL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
            }

            return ddlScript;
        }
        
        /// <summary>
        /// Unlike triggers, only the new index list is given to the index provider, so it decides
        /// from that list alone what to generate.
        /// </summary>
        private string GenCreateIndexStatement(Table tPrev, Table tNew)
        {
            string ddlScript = "";
            try
            {
                if (tNew.ListOfIndexes != null)
                {
                    if (tNew.ListOfIndexes.Count > 0)
                    {
                        VSIndex indexCollection = conn.IndexObjectProvider;
                        if (indexCollection != null)
                            ddlScript += indexCollection.GenerateAlterStatement(tNew.ListOfIndexes);
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                if ((e.Message != null) && (e.Message.Length > 0))
                {
                    validationErrors += e.Message + "\r\n";
                    ddlScript += e.DDL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
            }

            return ddlScript;
        }

		private string GenGrantRevokeStatement(Table tPrev, Table tNew)
		{
			string ddlScript = "";
			try
			{
				// Grants and revokes are only produced when the old model has a privilege list and
				// the new one holds at least one entry; otherwise the result is empty.
				if (tPrev.ListOfPrivileges != null)
				{
					if (tNew.ListOfPrivileges != null && tNew.ListOfPrivileges.Count > 0)
					{
						VSPrivilege priv = conn.PrivilegeTableObjectProvider;
						if (priv != null)
							ddlScript += priv.GetGrantRevokeStatement(tPrev.ListOfPrivileges, tNew.ListOfPrivileges, tNew);
					}
				}
			}
			catch (VSCreateDDLException e)
			{
				if ( (e.Message != null) && (e.Message.Length > 0))
				{
					// A localized heading line goes before the provider's message so the privilege
					// errors stand apart in the combined text.
					validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
					validationErrors += e.Message + "\r\n";
					ddlScript += e.DDL;
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
			}

			return ddlScript;
		}

		private string GetAlterPrimaryKeyStatement(Table tPrev, Table tNew)
		{
			string ddlScript = "";
			try
			{
				VSPrimaryKey pkCollection = conn.PrimaryKeysObjectProvider;
				if ( pkCollection != null )
				{
                    // The provider is only asked for DDL when ChkIfDropOfKeyIsNeeded finds a
                    // difference, so an unchanged key yields no statement.
                    if (ChkIfDropOfKeyIsNeeded(tPrev.localPK, tNew.localPK))
                    {
                        if (tNew != null && tNew.localPK != null)
                            tNew.localPK.Parent = tNew;
                        ddlScript += pkCollection.GetAlterDDL(tPrev.localPK, tNew.localPK);
                    }
                }
			}
			catch (VSCreateDDLException e)
			{
				if ((e.Message != null) && (e.Message.Length > 0))
				{
					validationErrors += CNLS.loadString("USER_ERROR_PRIMARY_KEY_DEF") + "\r\n";
					validationErrors += e.Message + "\r\n";
					// The partial DDL from a failed key is added after a comma and space instead
					// of on a new line.
					ddlScript = ddlScript + ", " + e.DDL;
				}
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
            }

            return ddlScript;
        }

        /// <summary>
        /// Returns true when exactly one side has a key, the names differ by case-sensitive
        /// comparison, the column counts differ, or a column stored under the same list key has a
        /// different name. Example: old key (ID) and new key (ID, CODE) gives counts 1 and 2, so
        /// true. Two missing keys give false, and a key that is not a ColumnsCore counts as
        /// missing.
        /// </summary>
        private bool ChkIfDropOfKeyIsNeeded(Core origKey, Core curKey)
        {
            bool dropNeeded = false;
            try
            {
                ColumnsCore origKeyCols = origKey as ColumnsCore;
                ColumnsCore curKeyCols = curKey as ColumnsCore;

                if ((origKeyCols == null) && (curKeyCols == null))
                {
                    return false;
                }
                if ((origKeyCols == null) || (curKeyCols == null))
                {
                    return true;
                }
                if (string.Compare(origKey.Name, curKey.Name, false) != 0)
                {
                    return true;
                }
                if (origKeyCols.ListOfColumns.Count != curKeyCols.ListOfColumns.Count)
                {
                    return true;
                }

                IEnumerator key = curKeyCols.ListOfColumns.Keys.GetEnumerator();
                while (key.MoveNext())
                {
                    Core origCol = origKeyCols.ListOfColumns[key.Current] as Core;
                    Core curCol = curKeyCols.ListOfColumns[key.Current] as Core;
                    // A list key present on only one side is skipped, so the counts above are the
                    // only check for added or removed columns.
                    if (origCol == null || curCol == null)
                        continue;
                    if (string.Compare(origCol.Name, curCol.Name, false) != 0)
                        return true;
                }
            }
            catch (Exception e)
            {
                // Any failure is traced and reported as no change, so no key DDL is generated.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
            }

            return dropNeeded;
        }

		private string GetAlterForeignKeysStatements(Table tPrev, Table tNew)
		{
			string ddlScript = "";
			// Messages for the foreign keys are gathered here first, so the localized heading is
			// written to validationErrors only once, however many keys fail.
			string exceptions = "";
			try
			{
				if (tNew.ListOfForeignKeys != null && tNew.ListOfForeignKeys.Count > 0)
				{
					VSForeignKey fkCollection = conn.ForeignKeysObjectProvider;
					IEnumerator key = tNew.ListOfForeignKeys.Keys.GetEnumerator();
					while(key.MoveNext())
					{
						try
						{
							//will always return ForeignKey object now
							string fkScript = "";
							ForeignKey curFk = tNew.ListOfForeignKeys[key.Current] as ForeignKey;
							if (fkCollection != null && curFk != null)
							{
								// prevFk stays null for keys not flagged UPDATE, so the provider
								// receives no old key and builds the new one from scratch.
								ForeignKey prevFk = null;
								if (curFk.ACTION_FLAG == ServerCore.ACTION_FLAG.UPDATE.ToString())
								{
									int idx = -1;
									// The old key is looked up by name in tPrev, and the position
									// from ContainsMatch minus one is used with GetByIndex.
									if (BravoZa.Core.ContainsMatch(tPrev.ListOfForeignKeys, curFk.Name, out idx))
									{
										if (idx >= 0)
											prevFk = tPrev.ListOfForeignKeys.GetByIndex(idx - 1) as ForeignKey;
									}
								}
								fkScript += fkCollection.GetAlterDDL(prevFk, curFk);
								if (fkScript != null && fkScript.Trim().Length > 0)
									ddlScript += fkScript;
							}
						}
						catch (VSCreateDDLException e)
						{
							if ( (e.Message != null) && (e.Message.Length > 0))
							{
								exceptions += e.Message + "\r\n";
								ddlScript += e.DDL + ", ";
							}
							continue;
						}
					}
            }
        }
        catch (Exception e)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
        }

        if (exceptions.Length > 0)
        {
            validationErrors += CNLS.loadString("USER_ERROR_FOREIGN_KEY_DEF") + "\r\n";
            validationErrors += exceptions + "\r\n";
        }

        return ddlScript;
        }

		/// <summary>
		/// Works like the foreign key pass, but also sets Parent on the current and previous
		/// constraints so the provider can reach the owning table.
		/// </summary>
		private string GetAlterCheckConstraintsStatements(Table tPrev, Table tNew)
		{
			string ddlScript = "";
			string exceptions = "";
			try
			{
				if (tNew.ListOfCheckConstraints != null && tNew.ListOfCheckConstraints.Count > 0)
				{
					VSConstraint checkCollection = conn.ConstraintsObjectProvider;
					IEnumerator key = tNew.ListOfCheckConstraints.Keys.GetEnumerator();
					while(key.MoveNext())
					{
						try
						{
							//will always return Constraint object now
							string fkScript = "";
							Constraint curFk = tNew.ListOfCheckConstraints[key.Current] as Constraint;
							if (checkCollection != null && curFk != null)
							{
								curFk.Parent = tNew;
								Constraint prevFk = null;
								if (curFk.ACTION_FLAG == ServerCore.ACTION_FLAG.UPDATE.ToString())
								{
									int idx = -1;
									if (BravoZa.Core.ContainsMatch(tPrev.ListOfCheckConstraints, curFk.Name, out idx))
									{
										if (idx >= 0)
											prevFk = tPrev.ListOfCheckConstraints.GetByIndex(idx - 1) as Constraint;
										if (prevFk != null)
											prevFk.Parent = tPrev;
									}
								}
								fkScript += checkCollection.GetAlterDDL(prevFk, curFk);
								if ( fkScript != null && fkScript.Trim().Length > 0 )
									ddlScript += fkScript;
							}
						}
						catch (VSCreateDDLException e)
						{
							if ( (e.Message != null) && (e.Message.Length > 0))
							{
								exceptions += e.Message + "\r\n";
								ddlScript += e.DDL + ", ";
							}
							continue;
						}
					}
            }
        }
        catch (Exception e)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
        }

        if (exceptions.Length > 0)
        {
            validationErrors += CNLS.loadString("USER_ERROR_CHECK_CONSTRAINT_DEF") + "\r\n";
            validationErrors += exceptions + "\r\n";
        }

        return ddlScript;
        }	

        /// <summary>
        /// Builds the column clauses that follow "ALTER TABLE name", one per line. Returns empty
        /// when either model has no columns, so the pass is skipped both for a table with no new
        /// columns and for one whose old list is empty.
        /// </summary>
        private string GetAlterColumnsStatements(Table tPrev, Table tNew)
        {
            string alterStmt = "";
            string colscript = "";

            try
            {
                if (tNew.ListOfColumns == null || tNew.ListOfColumns.Count == 0)
                    return alterStmt;
                if (tPrev.ListOfColumns == null || tPrev.ListOfColumns.Count == 0)
                    return alterStmt;

                string stmt = "";
                IEnumerator key = tNew.ListOfColumns.Keys.GetEnumerator();

                // Passed to GetSizeStatement when a full type change is allowed.
                bool portedDB2Supported = conn.IsFeatureSupported(ProviderFeature.PORTEDDB2);
                while (key.MoveNext())
                {
                    //will always return the corresponding column object
                    Column newCol = tNew.ListOfColumns[key.Current] as Column;
                    if (newCol == null)
                        continue;

                    //New columns will be added
                    if (String.Compare(newCol.ACTION_FLAG, ServerCore.ACTION_FLAG.ADD.ToString(), false) == 0)
                    {
                        alterStmt = " ADD COLUMN ";
                        // The out value holds a validation message from building the column, which
                        // is appended to validationErrors after the clause is written.
                        alterStmt += newCol.GenerateCreateStatement(conn, out stmt);
                    }
                    else if (String.Compare(newCol.ACTION_FLAG, ServerCore.ACTION_FLAG.UPDATE.ToString(), false) == 0)
                    {
                        int idx = -1;
                        // The index found for the new column is looked up as a key of the old list
                        // and turned into a position; a negative result leaves prevCol null, and
                        // the column is skipped.
                        BravoZa.Core.ContainsMatch(tPrev.ListOfColumns, newCol, out idx);
                        Column prevCol = null;
                        if (idx >= 0)
                            prevCol = tPrev.ListOfColumns.GetByIndex(tPrev.ListOfColumns.IndexOfKey(idx)) as Column;

                        if (prevCol != null)
                        {
                            // Without ALTERCOLUMNTYPE only a size change on VARCHAR, CHAR or
                            // CHARACTER gives a clause. Example: NAME from VARCHAR(10) to
                            // VARCHAR(20) gives " ALTER COLUMN NAME SET DATA TYPE " plus the new
                            // size text. Type changes, and size changes on other types, produce
                            // nothing.
                            if (!conn.IsFeatureSupported(ProviderFeature.ALTERCOLUMNTYPE))
                            {
                                // Only the length of character columns can be changed.
                                string colType = newCol.ColType.Trim();
                                if (prevCol.ColumnSize != newCol.ColumnSize)
                                {
                                    if (colType.Equals(VSDataType.SQL_TYPE_VARCHAR) ||
                                        colType.Equals(VSDataType.SQL_TYPE_CHAR) ||
                                        colType.Equals(VSDataType.SQL_TYPE_CHARACTER))
                                    {
                                        alterStmt = " ALTER COLUMN ";
                                        alterStmt = alterStmt + newCol.Name + " SET DATA TYPE ";
                                        alterStmt += newCol.GetSizeStatement(conn, false);
                                    }
                                }
                            }
                            else if (string.Compare(prevCol.ColType.Trim(), newCol.ColType.Trim(), false) != 0
                                || prevCol.ColumnSize != newCol.ColumnSize)
                            {
                                alterStmt = " ALTER COLUMN ";
                                alterStmt = alterStmt + newCol.Name + " SET DATA TYPE ";
                                alterStmt += newCol.GetSizeStatement(conn, portedDB2Supported);
                            }

                            // When identity clauses are present they follow any SET DATA TYPE
                            // text built above in the same ALTER COLUMN clause, as a column is
                            // named in one clause only.
                            if (conn.IsFeatureSupported(ProviderFeature.COLUMNSSET))
                            {
                                string identityStmt = GetAlterIdentityString(prevCol, newCol);
                                if (identityStmt != null && identityStmt.Length > 0)
                                {
                                    if (alterStmt.Length == 0)
                                    {
                                        alterStmt = " ALTER COLUMN ";
                                        alterStmt += newCol.Name;
                                    }
                                    alterStmt += identityStmt;
                                }
                            }
                        }
                    }

                    if ((alterStmt != null) && (alterStmt.Length > 0))
                        colscript += alterStmt + " \r\n";
                    if ((stmt != null) && (stmt.Length > 0))
                        validationErrors += stmt + "\r\n";

                    // Both values are cleared each pass so a clause or message never carries over
                    // to the next column.
                    stmt = "";
                    alterStmt = "";
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
            }

            return colscript;
        }

        /// <summary>
        /// Returns the identity clauses that differ between the two columns, or "" if they are the same.
        /// </summary>
        /// <param name="origCol"></param>
        /// <param name="curCol"></param>
        /// <returns></returns>
        public string GetAlterIdentityString(Column origCol, Column curCol)
        {
            string sIdStmt = "";

            try
            {

                // Only runs when both columns are identity columns; turning identity on or off
                // gives an empty string. Example: start 1 to 100, the same increment, and cache 20
                // to 50 with caching still on gives " RESTART WITH 100 SET CACHE 50".
                if (origCol.Identity == curCol.Identity)
                {
                    if (curCol.Identity)
                    {
                        //Required to proceed the statement.
                        if (origCol.Start != curCol.Start)
                            sIdStmt += " RESTART WITH " + curCol.Start;
                        if (origCol.Increment != curCol.Increment)
                            sIdStmt += " SET INCREMENT BY " + curCol.Increment;
                        // Turning caching off wins over a changed cache size, so only SET NO CACHE
                        // is written in that case.
                        if (origCol.UseCache && !curCol.UseCache)
                            sIdStmt += " SET NO CACHE ";
                        else if (origCol.Cache != curCol.Cache)
                            sIdStmt += " SET CACHE " + curCol.Cache;
                    }
                }

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
            }  
             

            return sIdStmt;
        }

        /// <summary>
        /// Builds the script in dependency order: index drops, then trigger drops, then the table
        /// drop line and a COMMIT line, each group closed by the separator. The DROP TABLE and
        /// COMMIT lines are written as SQL comments. The result goes through
        /// VSProviderUtil.GenerateDrop.
        /// </summary>
        public override string GetDropSource(ITable obj)
        {
            if (obj != null)
            {

                ITable tbl = obj;
                string dropddl = "";

                DataConn dataConn = tbl.Parent as DataConn;
                // When the parent is not a DataConn with a connection, dropddl stays empty and
                // only that empty text is passed to GenerateDrop.
                if ((dataConn != null) && (dataConn.VsConnInst != null))
                {
                    if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.INDEX))
                    {
                        // drop the indexes before the table
                        VSIndex indexObjects = dataConn.VsConnInst.IndexObjectProvider;
                        if (indexObjects != null)
                        {
                            if (tbl.ListOfIndexes != null)
                            {
                                if (tbl.ListOfIndexes.Count > 0)
                                {
                                    foreach (IIndex index in tbl.ListOfIndexes)
                                    {                                     
                                        dropddl += indexObjects.GetDropSource(index);
                                    }
                                    // The separator after the index group is added only when some
                                    // drop text came back, while the trigger group below always
                                    // adds it once it has any triggers.
                                    if (dropddl.Length > 0)
                                        dropddl = dropddl + "\r\n" + BravoZa.Core.StatementSeparator + "\r\n" ;
                                }
                            }
                        }
                    }

                    if (dataConn.VsConnInst.IsFeatureSupported(ProviderFeature.TRIGGER))
                    {
                        VSTrigger trigCollection = dataConn.VsConnInst.TriggerObjectProvider;
                        if (trigCollection != null)
                        {
                            if (tbl.ListOfTriggers != null)
                            {
                                if (tbl.ListOfTriggers.Count > 0)
                                {
                                    foreach (ITrigger trigObject in tbl.ListOfTriggers)
                                    {                                       
                                        dropddl = dropddl + trigCollection.GetDropSource(trigObject);
                                    }
                                    dropddl = dropddl + "\r\n" + BravoZa.Core.StatementSeparator + "\r\n" ;
                                }
                            }
                        }
                    }

                    // the drop ddl
                    dropddl = dropddl + "-- DROP TABLE " + SQLIdentifierFormatter.CombineTheNames(tbl.SchemaName, tbl.Name, null);
                
                    if (dropddl.Length > 0)
                        dropddl = dropddl + "\r\n" + BravoZa.Core.StatementSeparator + "\r\n-- COMMIT\r\n" + BravoZa.Core.StatementSeparator + "\r\n";
                }
                return VSProviderUtil.GenerateDrop(dropddl);
            }
            else
            {
                // A null table is rejected instead of returning an empty script.
                throw new ArgumentException("GetDropSource");
            }
        }

        public override bool GetIdentityValue(string str)
        {
            // Case-insensitive, so "yes" and "YES" are true; any other value, including null, is
            // false.
            if (String.Compare(str, "YES", true) == 0)
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// Returns a quoted, comma-separated list of table types for SQL IN clauses. With no
        /// Filter, no filter text, or no "(iSeries)" marker in it, the list is just 'T'.
        /// </summary>
        public string getTableTypeFilter()
        {
            string baseTables = "'T'";
            string tableTypes = "";

            if (Filter != null)
                tableTypes = Filter.TableTypesFilter;
            
            if (tableTypes != null)
            {
                int iSeriesIndex = tableTypes.IndexOf("(iSeries)");
                if (iSeriesIndex == -1)
                    return baseTables;

                // Finds the group just before "(iSeries)" by stepping to the last ")" ahead of it
                // and moving two characters past that. Example: "A,B(other);T,V(iSeries)" has the
                // marker at 14 and a ")" at 9, so the group starts at 11 and reads "T,V". A marker
                // in the first group keeps start_j at 0.
                int start_j = 0;
                int end_j = tableTypes.IndexOf(")", 0);
                if (end_j > -1)
                {
                    while (end_j < iSeriesIndex)
                    {
                        start_j = end_j;
                        end_j = tableTypes.IndexOf(")", end_j + 1);
                    }
                    if (start_j > 0)
                        start_j += 2;
                }
                tableTypes = tableTypes.Substring(start_j, iSeriesIndex - start_j);

                string typeList = "";
                int commaIndex = 0, counter = 0;
                // Quotes each comma-separated item. Example: "T,V" gives "'T', " and then "'V'",
                // so the result is "'T', 'V'".
                while (counter < tableTypes.Length)
                {
                    commaIndex = tableTypes.IndexOf(',', counter);
                    if (commaIndex > -1)
                    {
                        typeList += "'" + tableTypes.Substring(counter, commaIndex - counter) + "', ";
                        counter = commaIndex + 1;
                    }
                    else
                    {
                        typeList = typeList + "'" + tableTypes.Substring(counter) + "'";
                        counter = tableTypes.Length;
                    }
                }
                return typeList;
            }

            return baseTables;
        }
	}
}
