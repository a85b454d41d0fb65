using System;
using System.Collections;
using System.Data;

using IBM.Data.DB2;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for TableI.
	/// </summary>
	public class TableI : VSTableDB2
	{
		private VSConnection vsConn;
		public string StatementSeparator;
		public string validationErrors = "";

		#region Initialization
		public TableI(VSConnection vsConnection) : base(vsConnection)
		{
			vsConn = vsConnection;
			StatementSeparator = BravoZa.Core.StatementSeparator;
			UIColumnMaxLength = 30;
			UIMaxLength = 128;
		}
		#endregion Initialization

		public override void CreateUIParamPropertyInst()
		{
			UIParamPropertiesInst = new TableColumnPropertiesI(this.VsConnectionInst);
		}

		/// <summary>
		/// Lists tables that match the user filter and the selected table types, sorted by name and
		/// then schema.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			// Build Filter
			string whereClause = null;
			VSFilter vsFilter = new VSFilter(this);
			if (Filter != null)
			{
				whereClause	= vsFilter.GetFilterString("TABLE_SCHEMA", "TABLE_NAME");
			}
			string tableTypes = getTableTypeFilter();
			if (whereClause == null || whereClause.Length == 0)
				whereClause = " WHERE TABLE_TYPE IN (" + tableTypes + ") ";
			else
				whereClause = whereClause + " and TABLE_TYPE IN (" + tableTypes + ") ";

			// The table type restriction is always part of the query. It is ANDed onto the user
			// filter or becomes the whole WHERE clause.
			return GetSQLCommand("SELECT RTRIM(TABLE_SCHEMA) as TABSCHEMA, RTRIM(TABLE_NAME) as TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES "  +
							     whereClause + " ORDER BY TABNAME, TABSCHEMA");
		}


		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string filter = 
				" where TABLE_SCHEMA='" +
				quoteLiteral(schemaName) +
				"'" +
				"and TABLE_NAME = '" +
				quoteLiteral(uniqueName) +
				"'";

			return getSQL(filter);
		}

		/// <summary>
		/// Doubles embedded single quotes for use inside a SQL string literal, for example O'Brien
		/// becomes O''Brien. A null input returns null.
		/// </summary>
		private static string quoteLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private VSCommand getSQL(string aFilter)
		{
			return GetSQLCommand("SELECT RTRIM(TABLE_SCHEMA) as TABSCHEMA, RTRIM(TABLE_NAME) as TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES "  +
				aFilter + " ORDER BY TABNAME, TABSCHEMA");
		}

		/// <summary>
		/// Description: Gets all the columns for a given table 
		/// This Method is used by property editor to load the 
		/// Columns list in UIObject
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both the schema and the table name are required. An empty value would produce an
			// invalid filter.
			if (schemaName == null || 
				schemaName.Length == 0 ||
				uniqueName == null ||
				uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTableDetails).TraceError, "ArgumentException: GetDbObjectDetails");

				VsaiDB2Trace.FncData(532, 
					1,
					"ArgumentException: GetDbObjectDetails");
				
				throw new ArgumentException("GetDbObjectDetails");
			}

			// The lowercase names tabschema and tabname refer to the aliases of the inner select
			// (TEMP), not to catalog columns. getSQLDetails looks for these exact lowercase tokens
			// when it rewrites the filter.
			string filter = 
				" where tabschema='" +
				quoteLiteral(schemaName) +
				"' and tabname = '" +
				quoteLiteral(uniqueName) +
				"'";

			return GetSQLCommand(getSQLDetails(filter));
		}

		public override VSCommand GetDbObjectDetails()
		{
			string whereClause = null;

			if (Filter != null)
			{
				whereClause = Filter.GetFilterString("tabschema", "tabname");
			}

			return GetSQLCommand(getSQLDetails(whereClause));
		}

		private string getSQLDetails(string aFilter)
		{	
            string pkColumns = null;
			string optimizedGetColumns = null;

			if (aFilter == null)
			{
				aFilter = "";
			}
			// add filter for table and schema and check is this is a key
			if	(aFilter.Trim().Length > 0 )
			{
				// The rewrite is a plain, case-sensitive text replace. It points the same filter
				// at the key-column catalog alias "a" for the primary key subquery.
				pkColumns = aFilter.Replace("tabschema", "a.TABLE_SCHEMA");
				pkColumns = pkColumns.Replace("tabname", "a.TABLE_NAME");
				// KEYSEQ is '1' for a column that belongs to the table's PRIMARY KEY constraint
				// and NULL otherwise. This column is only selected when a filter is present.
				optimizedGetColumns = " CASE WHEN (select count(1) from QSYS2.syscstcol a, QSYS2.syscst b " + 
										pkColumns + 
										"and a.column_name = COLNAME " + 
										" and b.constraint_name = a.constraint_name " +
										" and b.table_name = a.table_name " + 
										" and b.table_schema = a.table_schema " + 
										" and a.constraint_name = b.constraint_name " + 
										" and b.constraint_type = 'PRIMARY KEY') > 0 THEN '1' END AS KEYSEQ, ";
			}
			else
			{
				// Without a filter there is no KEYSEQ column in the result.
				// customizeVSDataTableDetails then adds it with the value 0.
				optimizedGetColumns = "";
			}

			string types = getTableTypeFilter();


			// The outer select applies the filter to the aliased names. DISTINCT keeps join
			// fan-out from repeating a column. The LEFT joins keep columns that have no
			// user-defined type or no SQLCOLUMNS row.
			return "SELECT distinct TABSCHEMA, TABNAME, COLNAME, TYPENAME, LENGTH, UDSCHEMA, UDTYPE, SOURCETYPE,  " +
									"SCALE, NULLS, REMARKS, ORDINAL_POSITION, " +
									optimizedGetColumns + 
									"GENERATED, DEFAULT, TEXT, INCREMENT, START, CACHE, IDENTITY, ISBINARYDATA FROM " +
									" (SELECT C.TABLE_SCHEMA AS TABSCHEMA, " +
									"C.TABLE_NAME AS TABNAME, " +
									"C.COLUMN_NAME AS COLNAME, " +
									"C.DATA_TYPE AS TYPENAME, " +
									"C.LENGTH AS LENGTH, " +
									"C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, " +
									"C.USER_DEFINED_TYPE_NAME AS UDTYPE, " +
									"TYPES.SOURCE_TYPE AS SOURCETYPE, " +
									"C.NUMERIC_SCALE AS SCALE," +
									"C.IS_NULLABLE AS NULLS, " +
									"C.LONG_COMMENT AS REMARKS, " +
									"C.ORDINAL_POSITION , " +
									"C.COLUMN_DEFAULT AS DEFAULT, " +
									"C.HAS_DEFAULT AS GENERATED, " +
									"C.COLUMN_DEFAULT AS TEXT , " +
									"C.IDENTITY_INCREMENT AS INCREMENT, " +
									"C.IDENTITY_START AS START, " +
									"C.IDENTITY_CACHE AS CACHE, " +
									"C.IS_IDENTITY AS IDENTITY, " +
									"SQLCOLS.DATA_TYPE AS ISBINARYDATA " +
									"FROM QSYS2.SYSCOLUMNS C " +
									"JOIN QSYS2.SYSTABLES T ON " +
									" (C.TABLE_SCHEMA = T.TABLE_SCHEMA AND " +
									" C.TABLE_NAME = T.TABLE_NAME AND " +
									" T.TYPE IN ( " + types + " ))" +
									" LEFT OUTER JOIN QSYS2.SYSTYPES TYPES " +
									"ON ( C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA " +
									"AND C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME) " +
									"LEFT OUTER JOIN SYSIBM.SQLCOLUMNS SQLCOLS " +
									"ON " +
									" (C.TABLE_SCHEMA = SQLCOLS.TABLE_SCHEM " +
									" AND " +
									" C.TABLE_NAME = SQLCOLS.TABLE_NAME AND " +
									" C.COLUMN_NAME = SQLCOLS.COLUMN_NAME )) AS TEMP " + 
									aFilter + 
									" ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";
		}

		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");				
			}

			base.customizeVSDataTable(ref dt);

			// Adds columns that are missing from this server's result, with neutral values, so
			// code that reads them does not fail.
			if (dt.Columns["TBSPACE"] == null)
			{
				dt.Columns.Add("TBSPACE");

				if (dt.Columns["TBSPACE"] != null)
				{
					foreach (DataRow dr in dt.Rows)
						dr["TBSPACE"] = "";
				}
			}
			if (dt.Columns["COLCOUNT"] == null)
			{
				dt.Columns.Add("COLCOUNT");

				if (dt.Columns["COLCOUNT"] != null)
				{
					foreach (DataRow dr in dt.Rows)
						dr["COLCOUNT"] = 0;
				}
			}
			
		}

		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTableDetails");				
			}

			base.customizeVSDataTableDetails(ref dt);

			if (dt.Columns["COLNO"] == null)
			{
				dt.Columns.Add("COLNO");

				if (dt.Columns["COLNO"] != null)
				{
					foreach (DataRow dr in dt.Rows)
					{
						// If ORDINAL_POSITION cannot be read, COLNO falls back to 0.
						try
						{
							dr["COLNO"] = dr["ORDINAL_POSITION"];
						}
						catch
						{
							dr["COLNO"] = 0;
						}
					}
				}
			}

			if (dt.Columns["KEYSEQ"] == null)
			{
				dt.Columns.Add("KEYSEQ");

				if (dt.Columns["KEYSEQ"] != null)
				{
					foreach (DataRow dr in dt.Rows)
						dr["KEYSEQ"] = 0;
				}
			}

			if (dt.Columns["IDENTITY"] == null)
			{
				dt.Columns.Add("IDENTITY");

				if (dt.Columns["IDENTITY"] != null)
				{
					foreach (DataRow dr in dt.Rows)
						dr["IDENTITY"] = 0;
				}
			}

			if (dt.Columns["SCALE"] == null)
			{
				dt.Columns.Add("SCALE");

				if (dt.Columns["SCALE"] != null)
				{
					foreach (DataRow dr in dt.Rows)
						dr["SCALE"] = 0;
				}
			}
		}
		
		/// <summary>
		/// Builds an Alter DDL Statement for given Table 
		/// </summary>
		/// <param name="oldObj"></param>
		/// <param name="newObj"></param>
		/// <returns></returns>
		public override string GetAlterDDL(ITable oldObj, ITable newObj)
		{
			string str = "";
			string strBuffer = "";
			// validationErrors is a public field that the construct* helpers add to during this
			// call. It is cleared here so errors from an earlier call do not carry over.
			validationErrors = "";

			try
			{				
				Table oldTable = oldObj as Table;
			
				Table newTable = newObj as Table;

				if (oldTable == null ||
					newTable == null)
				{
					return strBuffer;
				}

				// The name comparison is case-sensitive. RENAME names the table by its old
				// schema-qualified name and gives the new name unqualified. It comes first because
				// the ALTER TABLE below already uses the new name.
				if (String.Compare(oldTable.Name,newTable.Name,false) != 0)
				{
					str = "RENAME TABLE " + IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(oldTable.SchemaName, oldTable.Name, null) + " TO " + newTable.Name + "\n\r" + StatementSeparator + "\n\r";
				}

				string baseAlterDdlStmt = "ALTER TABLE " + IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(newTable.SchemaName, newTable.Name, null);
				bool bContinueToGenerate = false;

				string alteredColumnsSql;
				alteredColumnsSql = constructAlterColumnsSql(oldTable, newTable);
				string alterCol = "";
				if (alteredColumnsSql != null &&
					alteredColumnsSql.Length > 0)
				{
					alterCol = baseAlterDdlStmt + alteredColumnsSql;
					bContinueToGenerate = true;
				}

				strBuffer = str;
				if (alterCol != null &&
					alterCol.Length > 0)
				{
					strBuffer = strBuffer + alterCol;
				}

                string alteredPrimaryKeySql;
                alteredPrimaryKeySql = constructAlterPKeysSql(oldTable, newTable);
                if (alteredPrimaryKeySql != null &&
                    alteredPrimaryKeySql.Length > 0)
                {
                    // The ALTER TABLE prefix is written once, before the first clause that needs
                    // it. The key and check-constraint clauses that follow are appended to that
                    // same statement.
                    if (bContinueToGenerate == false)
                    {
                        // Some primary key DDL already starts with a statement separator and its
                        // own ALTER TABLE. In that case the base ALTER TABLE prefix is not added,
                        // so it does not appear twice. The check expects "\r\n" around the
                        // separator, not the "\n\r" used elsewhere in this class.
                        if (!alteredPrimaryKeySql.StartsWith("\r\n" + StatementSeparator + "\r\n" + "ALTER TABLE"))
                            strBuffer = strBuffer + baseAlterDdlStmt;
                        bContinueToGenerate = true;
                    }
                    strBuffer = strBuffer + "\n\r" + alteredPrimaryKeySql;
                }

				string alteredUniqueKeyListSql;
				alteredUniqueKeyListSql	= constructAlterUKeysSql(oldTable, newTable);
				if (alteredUniqueKeyListSql != null &&
					alteredUniqueKeyListSql.Length > 0)
				{
					if (bContinueToGenerate == false)
					{
						strBuffer = strBuffer + baseAlterDdlStmt;
						bContinueToGenerate = true;
					}
					strBuffer = strBuffer + "\n\r" + alteredUniqueKeyListSql;
				}

				string alteredForeignKeyListSql;
				alteredForeignKeyListSql = constructAlterFKeysSql(oldTable, newTable);
				if (alteredForeignKeyListSql != null &&
					alteredForeignKeyListSql.Length > 0)
				{
					if (bContinueToGenerate == false)
					{
						strBuffer = strBuffer + baseAlterDdlStmt;
						bContinueToGenerate = true;
					}
					strBuffer = strBuffer + "\n\r" + alteredForeignKeyListSql;
				}

				string alteredConstraintListSql;
				alteredConstraintListSql = constructAlterChkConstsSql(oldTable, newTable);
				if (alteredConstraintListSql != null &&
					alteredConstraintListSql.Length > 0)
				{
					if (bContinueToGenerate == false)
					{
						strBuffer = strBuffer + baseAlterDdlStmt;
						bContinueToGenerate = true;
					}
					strBuffer = strBuffer + "\n\r" + alteredConstraintListSql;
				}


				// Index, trigger and privilege DDL are complete statements of their own. They are
				// appended without the ALTER TABLE prefix and leave bContinueToGenerate unchanged.
				string alteredIndexSql;
				alteredIndexSql = constructAlterIndexSql(oldTable, newTable);
				if (alteredIndexSql != null &&
					alteredIndexSql.Trim().Length > 0)
				{
					strBuffer = strBuffer + "\n\r" + alteredIndexSql;
				}

				string alteredTriggerSql;
				alteredTriggerSql = constructAlterTriggersSql(oldTable, newTable);
				if (alteredTriggerSql != null &&
					alteredTriggerSql.Trim().Length > 0)
				{
					strBuffer = strBuffer + "\n\r" + alteredTriggerSql;
				}

				string alteredPrivilegeSql;
				alteredPrivilegeSql = constructAlterPrivilegesSql(oldTable, newTable);
				if (alteredPrivilegeSql != null &&
					alteredPrivilegeSql.Trim().Length > 0)
				{
					strBuffer = strBuffer + "\n\r" + alteredPrivilegeSql;
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(531, 
					1, 
					e.Message);

			}
			// Helpers report validation problems through validationErrors rather than by throwing.
			// The exception thrown here carries both the messages and the partial DDL built so
			// far.
			if (validationErrors != null &&
				validationErrors.Length > 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError, validationErrors);
				VsaiDB2Trace.FncData(531, 
					2, 
					validationErrors);
				VsaiDB2Trace.FncData(531, 
					3, 
					strBuffer);

				throw new VSCreateDDLException(validationErrors, strBuffer);
			}

			return strBuffer;

		}

		/// <summary>
		/// Build an Alter DDL for column changes in newTable
		/// </summary>
		/// <param name="oldTbl"></param>
		/// <param name="newTbl"></param>
		/// <returns></returns>
		private string constructAlterColumnsSql(Table oldTbl, Table newTbl)
		{
			string strBuffer = "";
			string getString = "";
			try
			{
				if (newTbl.ListOfColumns == null ||
					newTbl.ListOfColumns.Count == 0 ||
					oldTbl.ListOfColumns == null ||
					oldTbl.ListOfColumns.Count == 0)
				{
					return strBuffer;
				}

				string strErrors = "";
				IEnumerator enNewColList = newTbl.ListOfColumns.Keys.GetEnumerator();
				bool bVarLength = vsConn.IsFeatureSupported(ProviderFeature.VariableLengthColumns);

				while ( enNewColList.MoveNext() )
				{
					TableColumn curCol = (TableColumn) newTbl.ListOfColumns[ enNewColList.Current ];
					if (curCol != null)
					{
						// ActionFlag is compared case-sensitively against the enum member names.
						if (String.Compare(curCol.ActionFlag, BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString(), false) == 0)
						{
							getString = " ADD COLUMN ";
							getString = getString + curCol.GetString(vsConn, out strErrors);
						}
						else if (
							String.Compare(curCol.ActionFlag, BravoZa.ServerCore.ACTION_FLAG.ALTER.ToString(), false) == 0 || 
							String.Compare(curCol.ActionFlag, BravoZa.ServerCore.ACTION_FLAG.ALTER.ToString(), false) == 0 )
						{
							string getAlterString = "";
							int colPosition = -1;
							
							// Finds the matching column in the old table. The position it returns
							// is then used to look up the old column.
							BravoZa.Core.ContainsMatch(oldTbl.ListOfColumns, curCol, out colPosition);

							TableColumn oldCol = null;

							if (colPosition >= 0)
							{
								oldCol =  oldTbl.ListOfColumns.GetByIndex(oldTbl.ListOfColumns.IndexOfKey(colPosition)) as TableColumn; 
							}


							if (oldCol != null)
							{
								// if feature is supported, we need to compare DataType and 
								// Length for both variable length and non-variable length types

								if (vsConn.IsFeatureSupported(ProviderFeature.AlterColumnDataType))
								{
									if (String.Compare(oldCol.DataType.Trim(), curCol.DataType.Trim(), false) != 0 ||
										oldCol.Length != curCol.Length)
									{
										getAlterString = " ALTER COLUMN ";
										getAlterString = getAlterString + curCol.Name
											+ " SET DATA TYPE ";
										getAlterString = getAlterString + curCol.GetDatatypeCode(vsConn, bVarLength);
									}
								}
								else
								{
									// if feature is not supported, we compare DataType and 
									// Length only for variable length data types
									string dataType = curCol.DataType.Trim();
									
									if (oldCol.Length != curCol.Length)
									{
										if (String.Compare(dataType, VSDataType.SQL_TYPE_VARCHAR) == 0	||
											String.Compare(dataType, VSDataType.SQL_TYPE_CHAR) == 0		||
											String.Compare(dataType, VSDataType.SQL_TYPE_CHARACTER) == 0) 
										{
											getAlterString = " ALTER COLUMN ";
											getAlterString = getAlterString + curCol.Name + " SET DATA TYPE ";
											getAlterString = getAlterString + curCol.GetDatatypeCode(vsConn, false);
										}
									}
								} // else

								// if identity is supported we need to compare the informations 
								//
								if (vsConn.IsFeatureSupported(ProviderFeature.Identity))
								{
									string getAlterIdentityStr;
									getAlterIdentityStr = GetAlterIdentityString(oldCol, curCol);

									if (getAlterIdentityStr != null &&
										getAlterIdentityStr.Length > 0)
									{
										// When identity attributes differ, they follow any SET
										// DATA TYPE built above in the same ALTER COLUMN clause,
										// as a column is named in one clause only.
										if (getAlterString.Length == 0)
										{
											getAlterString 	= 	" ALTER COLUMN ";
											getAlterString 	= 	getAlterString + 
																	curCol.Name ;
										}

										getAlterString	=	getAlterString +
																getAlterIdentityStr;
									}
								}
							}
							// A column flagged Update or Modified that has no detected difference
							// adds nothing.
							if (getAlterString != null &&
									getAlterString.Length > 0)
							{
								getString = getAlterString;
							}
						}

						if (getString != null && getString.Length > 0)
							strBuffer = strBuffer + getString + " \r\n";

						// Validation errors from GetString are collected per column and fail the
						// whole alter in GetAlterDDL.
						if (strErrors != null && strErrors.Length > 0)
							validationErrors = validationErrors + strErrors
								+ "\r\n";

						// Errors and clause text are reset for each column, so one column's output
						// is never attached to the next.
						strErrors = "";
						getString = "";
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(530, 
					1,
					e.Message);
			}

			return strBuffer;
		}

		/// <summary>
		/// Returns identity clauses only when the column is an identity column both before and
		/// after. Otherwise it returns an empty string.
		/// </summary>
		public string GetAlterIdentityString(TableColumn origCol, TableColumn curCol)
		{
			string strBuffer = "";
			
			try
			{
				if (origCol.IsIdentity == curCol.IsIdentity && curCol.IsIdentity)
				{
					if (origCol.IdentitySeed != curCol.IdentitySeed)
					{
						strBuffer = strBuffer +
							" RESTART WITH " +
							curCol.IdentitySeed;
					}
					if (origCol.IdentityIncrement != curCol.IdentityIncrement)
					{
						strBuffer = strBuffer +
							" SET INCREMENT BY " +
							curCol.IdentityIncrement;
					}
					// Turning persistence off gives SET NO CACHE. Otherwise, a changed cache size
					// gives SET CACHE with the new count.
					if (origCol.IsPersisted && !curCol.IsPersisted)
					{
						strBuffer = strBuffer +
							" SET NO CACHE ";
					}
					else if (origCol.NumRowsToPersist != curCol.NumRowsToPersist)
					{
						strBuffer = strBuffer +
							" SET CACHE " +
							curCol.NumRowsToPersist;
					}
				}
			}
			catch (Exception e)
			{

				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(529, 
					1,
					e.Message);
			}
			
			return strBuffer;
		}

		
		private string constructAlterPKeysSql(Table oldTable, Table newTable)
		{
			string strBuffer = "";

			try
			{

				VSPrimaryKey pkObjectProvider;
				pkObjectProvider = vsConn.PrimaryKeysObjectProvider;

				if (pkObjectProvider != null &&
					isKeyAltered(oldTable.Primary_Key, newTable.Primary_Key))
				{
                    // The key's Parent is set to the new table before the provider builds DDL from
                    // it.
                    if (newTable != null
                        && newTable.Primary_Key != null)
                    {
                        newTable.Primary_Key.Parent = newTable;
                    }
					strBuffer = strBuffer + pkObjectProvider.GetAlterDDL(oldTable.Primary_Key,
						newTable.Primary_Key);

				}
			}
			catch (VSCreateDDLException e )
			{

				if (e.Message != null &&
					e.Message.Length != 0)
				{
					
					validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIMARY_KEY_DEF") + "\r\n";
					validationErrors = validationErrors + e.Message + "\r\n";

					// Partial DDL from the failed key is kept, after ", ", so it reaches the
					// exception thrown by GetAlterDDL.
					strBuffer = strBuffer + ", " + e.DDL;
					VsaiDB2Trace.FncData(528, 
						1,
						validationErrors);
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(528, 
					2,
					e.Message);
			}
			
			return strBuffer;
		}

		/// <summary>
		/// Returns true when exactly one key exists, when the names differ, when the column counts
		/// differ, or when a column at the same list key has a different name. Name comparisons are
		/// case-sensitive. An exception gives false.
		/// </summary>
		private bool isKeyAltered(Core oldObj, Core newObj)
		{
			bool bModifiedKey = false;

			try
			{
				ColumnsCore oldKey = oldObj as ColumnsCore;
				ColumnsCore newKey = newObj as ColumnsCore;


				if (oldKey == null && 
					newKey == null)
				{
					return false;
				}
				else if (
					(oldKey == null && newKey != null) ||
					(oldKey != null && newKey == null) )
				{
					return true;
				}
			
				if (String.Compare(oldObj.Name, newObj.Name, false) != 0)
				{
					return true;
				}

				if (oldKey.ListOfColumns.Count != newKey.ListOfColumns.Count)
				{
					return true;
				}
				else
				{
					IEnumerator enColList = newKey.ListOfColumns.Keys.GetEnumerator();
					while (enColList.MoveNext())
					{
						Core oldCol =  oldKey.ListOfColumns[enColList.Current] as Core;
						Core newCol =  newKey.ListOfColumns[enColList.Current] as Core;
						
						if (oldCol != null &&
							newCol != null)
						{
							if (String.Compare(oldCol.Name,newCol.Name,false) != 0)
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(527, 
					1,
					e.Message);
			}

			return bModifiedKey;
		}

		/// <summary>
		/// Builds unique key DDL for every key in the new table. Only keys flagged Update are
		/// paired with an old key, found by OriginalName. Other keys are passed with no old key.
		/// </summary>
		private string constructAlterUKeysSql(Table oldTable, Table newTable)
		{
			string strBuffer = "";
			string alterSql = "";
			string tmpStrBuffer = "";

			try
			{
				if (newTable.UniqueKeyList != null &&
					newTable.UniqueKeyList.Count != 0)
				{
					VSUniqueKey ukObjectProvider;
					ukObjectProvider = vsConn.UniqueKeysObjectProvider;

					foreach (DictionaryEntry entNUKList in newTable.UniqueKeyList)
					
					{
						try
						{
							alterSql = "";
							
							BravoZa.UniqueKey newUKey = 
								newTable.UniqueKeyList[entNUKList.Key] as BravoZa.UniqueKey;

							if (ukObjectProvider != null &&
								newUKey != null)
							{
								BravoZa.UniqueKey oldUKey = null;

								if (String.Compare(newUKey.ActionFlag, BravoZa.ServerCore.ACTION_FLAG.ALTER.ToString(), false) == 0)
								{
									int pos = -1;
									if (BravoZa.Core.ContainsMatch(oldTable.UniqueKeyList, newUKey.OriginalName, out pos))
									{
										if (pos >= 0)
										{
											oldUKey = oldTable.UniqueKeyList.GetByIndex(pos-1) 
												as BravoZa.UniqueKey;
										}
									}
								}
								
								alterSql = alterSql + 
									ukObjectProvider.GetAlterDDL(oldUKey, newUKey);

								if (alterSql != null &&
									alterSql.Trim().Length > 0)
								{
									strBuffer = strBuffer + alterSql;
								}
							}
						}
						catch (VSCreateDDLException e)
						{
							if (e.Message != null &&
								e.Message.Length != 0)
							{
									
								tmpStrBuffer	= tmpStrBuffer +
									e.Message + "\r\n";

								// Partial DDL is kept when a key fails, and the messages are
								// reported once, under a single heading, after the loop.
								strBuffer = strBuffer + e.DDL + ", ";

								VsaiDB2Trace.FncData(526, 
									1,
									e.Message);
							}
						}
			
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(526, 
					2,
					e.Message);
			}

			if (tmpStrBuffer != null &&
				tmpStrBuffer.Length > 0)
			{
				validationErrors = validationErrors + CNLS.loadString("USER_ERROR_UNIQUE_KEY_DEF") + "\r\n";
				validationErrors = validationErrors + tmpStrBuffer + "\r\n";
				VsaiDB2Trace.FncData(526, 
					3,
					validationErrors);
			}
			
			return strBuffer;
		}

		/// <summary>
		/// Follows the same pattern as the unique keys: old keys are paired only for Update, and
		/// errors are collected and reported after the loop.
		/// </summary>
		private string constructAlterFKeysSql(Table oldTable, Table newTable)
		{
			string strBuffer = "";
			string alterSql = "";
			string tmpStrBuffer = "";

			try
			{
				if (newTable.ForeignKeyList != null &&
					newTable.ForeignKeyList.Count != 0)
				{
					VSForeignKey fkObjectProvider;
					fkObjectProvider = vsConn.ForeignKeysObjectProvider;

					foreach (DictionaryEntry entNFKList in newTable.ForeignKeyList)
					
					{
						try
						{
							alterSql = "";
							BravoZa.ForeignKey newFKey = newTable.ForeignKeyList[entNFKList.Key] as BravoZa.ForeignKey;
							if (fkObjectProvider != null &&
								newFKey != null)
							{
								BravoZa.ForeignKey oldFKey = null;
								if (String.Compare(newFKey.ActionFlag, BravoZa.ServerCore.ACTION_FLAG.ALTER.ToString(), false) == 0)
								{
									int pos = -1;
									if (BravoZa.Core.ContainsMatch(oldTable.ForeignKeyList, newFKey.OriginalName, out pos))
									{
										if (pos >= 0)
										{
											oldFKey = oldTable.ForeignKeyList.GetByIndex(pos-1) as BravoZa.ForeignKey;
										}
									}
								}
								
								alterSql = alterSql +
									fkObjectProvider.GetAlterDDL(oldFKey, newFKey);

								if (alterSql != null &&
									alterSql.Trim().Length > 0)
								{
									strBuffer = strBuffer + alterSql;
								}
							}
						}
						catch (VSCreateDDLException e)
						{
							if (e.Message != null &&
								e.Message.Length != 0)
							{
									
								tmpStrBuffer	= tmpStrBuffer +
									e.Message + "\r\n";

								strBuffer = strBuffer + e.DDL + ", ";
								VsaiDB2Trace.FncData(525,
									1,
									e.Message);

							}
						}
			
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(525,
					2,
					e.Message);
			}
			if (tmpStrBuffer != null && tmpStrBuffer.Length > 0)
			{
				validationErrors = validationErrors + CNLS.loadString("USER_ERROR_FOREIGN_KEY_DEF") + "\r\n";
				validationErrors = validationErrors + tmpStrBuffer + "\r\n";
				VsaiDB2Trace.FncData(525,
					3,
					validationErrors);
			}
			
			return strBuffer;
		}

		private string constructAlterChkConstsSql(Table oldTable, Table newTable)
		{
			string strBuffer = "";
			string alterSql = "";
			string tmpStrBuffer = "";

			try
			{
				if (newTable.CheckConstraintList != null &&
					newTable.CheckConstraintList.Count != 0)
				{
					VSConstraint chkConstObjectProvider;
					chkConstObjectProvider = vsConn.ConstraintsObjectProvider;
					foreach (DictionaryEntry entNCCList in newTable.CheckConstraintList)
					{
						try
						{
							alterSql = "";
							BravoZa.CheckConstraint newCC = newTable.CheckConstraintList[entNCCList.Key] as BravoZa.CheckConstraint;
							if (chkConstObjectProvider != null &&
								newCC != null)
							{
                                // Both constraints get their table as Parent before the provider
                                // builds DDL from them.
                                newCC.Parent = newTable;
								BravoZa.CheckConstraint oldCC = null;
								if (String.Compare(newCC.ActionFlag, BravoZa.ServerCore.ACTION_FLAG.ALTER.ToString(), false) == 0)
								{
									int pos = -1;
									if (BravoZa.Core.ContainsMatch(oldTable.CheckConstraintList, newCC.OriginalName, out pos))
									{
										if (pos >= 0)
										{
											oldCC = oldTable.CheckConstraintList.GetByIndex(pos-1) as BravoZa.CheckConstraint;
										}
                                        if (oldCC != null)
                                        {
                                            oldCC.Parent = oldTable;
                                        }
									}
								}
								
								alterSql = alterSql + 
									chkConstObjectProvider.GetAlterDDL(oldCC, newCC);

								if (alterSql != null &&
									alterSql.Trim().Length > 0)
								{
									strBuffer = strBuffer + alterSql;
								}

							}
						}
						catch (VSCreateDDLException e)
						{
							if (e.Message != null &&
								e.Message.Length > 0)
							{
									
								tmpStrBuffer	= tmpStrBuffer +
									e.Message + "\r\n";

								strBuffer = strBuffer + e.DDL + ", ";
								VsaiDB2Trace.FncData(524,
									3,
									e.Message);

							}
						}
			
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(524,
					1,
					e.Message);
			}
			if (tmpStrBuffer != null && tmpStrBuffer.Length > 0)
			{
				validationErrors = validationErrors + CNLS.loadString("USER_ERROR_CHECK_CONSTRAINT_DEF") + "\r\n";
				validationErrors = validationErrors + tmpStrBuffer + "\r\n";
				VsaiDB2Trace.FncData(524,
					2,
					validationErrors);
			}
			
			return strBuffer;
		}

		
		/// <summary>
		/// The whole index list goes to the provider, which works out the statements. The old
		/// table's indexes are not passed.
		/// </summary>
		private string constructAlterIndexSql(Table oldTable, Table newTable)
		{
			string strBuffer = "";

			try
			{
				if (newTable.ListOfIndexes != null 
					&& newTable.ListOfIndexes.Count > 0)
				{
					VSIndex idxObjectProvider;
					idxObjectProvider = vsConn.IndexObjectProvider;

					if (idxObjectProvider != null)
					{
						strBuffer = strBuffer + idxObjectProvider.GenerateAlterStatement(newTable.ListOfIndexes);
					}
				}
			}
			catch (VSCreateDDLException e )
			{

				if (e.Message != null &&
					e.Message.Length != 0)
				{
					validationErrors = validationErrors + e.Message + "\r\n";

					strBuffer = strBuffer + e.DDL ;
					VsaiDB2Trace.FncData(523,
						1,
						e.Message);

				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(523,
					2,
					e.Message);
			}
			
			return strBuffer;
		}

		private string constructAlterTriggersSql(Table oldTable, Table newTable)
		{
			string strBuffer = "";

			try
			{
				if (newTable.ListOfTriggers != null 
					&& newTable.ListOfTriggers.Count > 0)
				{
					VSTrigger triggerObjectProvider;
					triggerObjectProvider = vsConn.TriggerObjectProvider;

					if (triggerObjectProvider != null)
					{
						strBuffer = strBuffer + triggerObjectProvider.GenerateAlterStatement(oldTable.ListOfTriggers, newTable.ListOfTriggers);
					}
				}
			}
			catch (VSCreateDDLException e )
			{

				if (e.Message != null &&
					e.Message.Length != 0)
				{
					validationErrors = validationErrors + e.Message + "\r\n";

					strBuffer = strBuffer + e.DDL ;
					VsaiDB2Trace.FncData(522,
						1,
						e.Message);

				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(522,
					2,
					e.Message);
			}
			
			return strBuffer;
		}

		private string constructAlterPrivilegesSql(Table oldTable, Table newTable)
		{
			string strBuffer = "";

			try
			{
				// Privileges are compared only when both lists exist and the new list is not
				// empty.
				if (oldTable.ListOfPrivileges != null && newTable.ListOfPrivileges != null
					&& newTable.ListOfPrivileges.Count > 0 )
				{
					VSPrivilege priObjectProvider;
					priObjectProvider = vsConn.PrivilegeTableObjectProvider;

					if (priObjectProvider != null)
					{
						strBuffer = strBuffer + priObjectProvider.GetGrantRevokeStatement(oldTable.ListOfPrivileges, newTable.ListOfPrivileges, newTable);
					}
				}
			}
			catch (VSCreateDDLException e )
			{

				if (e.Message != null &&
					e.Message.Length != 0)
				{
					validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
					validationErrors = validationErrors + e.Message + "\r\n";

					strBuffer = strBuffer + e.DDL ;


					VsaiDB2Trace.FncData(521,
						1,
						e.Message);
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ObjectsTable).TraceError,
					e.Message);

				VsaiDB2Trace.FncData(521,
					2,
					e.Message);
			}
			
			return strBuffer;
		}

		///<summary>
		/// 	Returns Drop DDL for the specified type
		///</summary>
		///<remarks>
		/// 	Overriden to give the appropriate drop DDL 
		///</remarks>
		///<param name="obj">
		///		The table to drop
		///</param>
		///<returns>
		///		Drop DDL String
		///</returns>
		public override string GetDropSource(ITable obj)
		{
			if (obj == null)
			{
				throw new ArgumentException("GetDropSource");
			}

			ITable t = obj;
			string DDL = "";
			
			if (t == null)
				return DDL;

            // Index and trigger drops are built only when the table's parent is a DataConn with a
            // connection. Otherwise only the result of GenerateDrop on empty text is returned.
            DataConn dbConn = t.Parent as DataConn;

			if ( dbConn != null  
				&& dbConn.VsConnInst != null 
				)
			{
				if (dbConn.VsConnInst.IsFeatureSupported(ProviderFeature.Index))
				{
					VSIndex idxObjectProvider;
					idxObjectProvider = dbConn.VsConnInst.IndexObjectProvider;

					if (idxObjectProvider != null
						&& t.ListOfIndexes != null
						&& t.ListOfIndexes.Count > 0)
					{
						// All index drops come first, followed by one statement separator, and
						// then the trigger drops.
						foreach (IIndex idx in t.ListOfIndexes)
						{
							DDL = DDL + idxObjectProvider.GetDropSource(idx);
						}
						if (DDL != null &&
							DDL.Length > 0)
						{
							DDL = DDL + "\r\n" + BravoZa.Core.StatementSeparator + "\r\n";
						}
					}
				}
				if (dbConn.VsConnInst.IsFeatureSupported(ProviderFeature.Trigger))
				{
					VSTrigger triggerObjectProvider;
					triggerObjectProvider = dbConn.VsConnInst.TriggerObjectProvider;

					if (triggerObjectProvider != null
						&& t.ListOfTriggers != null
						&& t.ListOfTriggers.Count > 0)
					{
						foreach (ITrigger tg in t.ListOfTriggers)
						{
							DDL = DDL + triggerObjectProvider.GetDropSource(tg);
						}
						DDL = DDL + "\r\n" + BravoZa.Core.StatementSeparator + "\r\n";
					}
				}

					// The DROP TABLE line and the COMMIT line are written as SQL comments, so only
					// the index and trigger drops are active statements.
					DDL = DDL + "-- DROP TABLE " +  SQLIdentifierFormatter.CombineTheNames(t.SchemaName, t.Name, null);

					if (DDL != null &&
						DDL.Length > 0)
					{
						DDL = DDL + "\r\n" + BravoZa.Core.StatementSeparator +
							"\r\n" + "-- COMMIT\r\n" + BravoZa.Core.StatementSeparator +
							"\r\n";
					}
			}

			return VSProviderUtil.GenerateDrop(DDL);
		}
		
		public override bool GetIdentityValue(string str)
		{
			// Only "YES", in any letter case, counts as an identity column.
			if (String.Compare(str, "YES", true) == 0)
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Builds the quoted list for TABLE_TYPE IN (...) from the filter's TableTypesFilter text.
		/// The list is "'T'" when there is no filter or no "(iSeries)" marker. Example:
		/// "A,B(zOS),T,V(iSeries)" gives "'T', 'V'".
		/// </summary>
		public string getTableTypeFilter()
		{
			string types = "'T'"; //Default value, override if other selections were made

			string filter = "";
			filter = Filter != null ? Filter.TableTypesFilter : null;
			if (filter != null)
			{
				int pos = filter.IndexOf("(iSeries)");
				if (pos == -1)
					return types;
					
				//Find the start of the table string
				int startPos = 0;
				// Walks the ')' characters that come before the marker. The last one found ends
				// the previous segment, so this segment starts after it.
				int closePos = filter.IndexOf(")", 0);
				bool done = false;
				if(closePos > -1)
				{
					done = false;
					while(done == false)
					{
						if (closePos < pos)
						{
							startPos = closePos;
							closePos = filter.IndexOf(")", closePos + 1);
						}
						else
							done = true; 
					}
					// The +2 skips the closing ')' and the one separator after it. In the example,
					// the ')' at index 7 gives a start of 9, where "T" begins.
					if (startPos > 0)
						startPos = startPos + 2;
				}
				
				// This keeps only the comma list just before "(iSeries)", for example "T,V".
				filter = filter.Substring(startPos, pos - startPos);

				string quotedTypes = "";
				int lastPos = 0;
				int curPos = 0;
				// Each comma-separated item is wrapped in single quotes and joined with "', ".
				// Items are not trimmed, so any spaces in the filter end up inside the quotes.
				while (curPos < filter.Length)
				{
					lastPos = filter.IndexOf(',', curPos);
					if (lastPos > -1)
					{
						quotedTypes = quotedTypes + "'" + filter.Substring(curPos, lastPos - curPos) + "', ";
						curPos = lastPos + 1;
					}
					else
					{
						quotedTypes = quotedTypes + "'" + filter.Substring(curPos) + "'";
						curPos = filter.Length;
					}
				}

				return quotedTypes;
			}
			else
				return types;
		}
}
}
