using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Xml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	public class TableU2:VSTableDB2
	{
		#region Fields
		
		private IBM.Data.Tools.Provider.Common.VSConnection em;
		public string StatementSeparator;
		
		#endregion // ends Fields
		
		#region Constructors
		
		public TableU2(IBM.Data.Tools.Provider.Common.VSConnection vsConnection) : base(vsConnection)
		{
#if TRACE_VERBOSE
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::TableU2()");
#endif
			this.em = vsConnection;
			this.StatementSeparator	= IBM.Data.Tools.BravoZa.Core.StatementSeparator;
#if TRACE_VERBOSE		
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::TableU2()");
#endif
		}

		#endregion // ends Constructors
		
		#region Methods
		
		/// <summary>
		/// Produces a SQL command string for getting the general info on TABLES objects registered in the
		/// Server/DataSource configured by the user in the server explorer.
		/// </summary>
		/// <returns>A Common.VSCommand object encapsulating the user specified command string.</returns>
		public override VSCommand GetDbObject()
		{

#if TRACE_VERBOSE
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObject()");
#endif

			string cmd= string.Empty;
			if(em != null && em.DataConn != null)
			{
				if(!(em.DataConn.ServerPlatform.Equals("UNIVERSE")))
				{
					System.Text.StringBuilder cmdBuilder = new System.Text.StringBuilder();
					cmdBuilder.Append("SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, ");
					cmdBuilder.Append("TABLE_TYPE, REMARKS FROM SQLTables ");
					cmdBuilder.Append("WHERE 1 = 1 ");
					cmdBuilder.Append("ORDER BY 4, 1, 2, 3;");
					cmd = cmdBuilder.ToString();
				}
				else
				{
					VSConnectionU2 vsconnU2 = (VSConnectionU2)em;
					if(vsconnU2.IsU2File)
					{
						cmd = "call *HS.OLEDBINFO('TABS', '.', '', '', 'TABLE', '1', '', 0, 1)";
					}
					else
					{
						cmd = "call *HS.OLEDBINFO('TABS', '', '', '', 'TABLE', '1', '', 0, 1)";
					}
				}
			}

#if TRACE_VERBOSE
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObject()");
#endif
			return base.GetSQLCommand(cmd);
		}

		public override string GetSQLForMaxRowsSQL(int maxNumberOfRows)
		{

#if TRACE_VERBOSE
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetSQLForMaxRowsSQL()");
#endif

			string aReturnString = string.Empty;
			if(em.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				aReturnString = "SAMPLE " + maxNumberOfRows;
			}
			else
			{
				aReturnString = string.Empty;
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo, "Return string for GetSQLForMaxRowsSQL:" + aReturnString);

#if TRACE_VERBOSE
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetSQLForMaxRowsSQL()");
#endif

			return aReturnString;
		}
		
		/// <summary>
		/// Produces a SQL command string for getting the general info for TABLES objects registered in the
		/// Server/DataSource configured by the user in the server explorer.
		/// </summary>
		/// <param name="schemaName">Specify a user source to operate on</param> 
		/// <param name="uniqueName">Specify a particular object to focus our analysis</param>
		/// <returns>A Common.VSCommand object encapsulating the user specified command string.</returns>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			
#if TRACE_VERBOSE
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObject(string schemaName, string uniqueName)");
#endif

			if(String.IsNullOrEmpty(schemaName) || String.IsNullOrEmpty(uniqueName))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2)
								.TraceError, 
								"ArgumentException: IndexU2::GetDbObject(string schemaName, string uniqueName)");
				throw new System.ArgumentException("GetDbObject");
			}

			string cmd = string.Empty;
			string schemaNameExpression = EscapeLiteral(schemaName);
			if(em != null && em.DataConn != null)
			{
				if(!(em.DataConn.ServerPlatform.Equals("UNIVERSE")))
				{
					System.Text.StringBuilder cmdBuilder = new System.Text.StringBuilder();
					cmdBuilder.Append("SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, ");
					cmdBuilder.Append("TABLE_TYPE, REMARKS FROM SQLTables ");
					cmdBuilder.Append("WHERE 1 = 1 ");
					if(schemaNameExpression != null)
					{
						cmdBuilder.Append("AND TABLE_OWNER LIKE '" + schemaNameExpression + "' ");
					}
					cmdBuilder.Append("ORDER BY 4, 1, 2, 3;");
					cmd = cmdBuilder.ToString();
				}
				else
				{
					cmd = string.Format("call *HS.OLEDBINFO('TABS', '{0}', '', '', 'TABLE', '1', '', 0, 1)", schemaNameExpression);
				}
			}

#if TRACE_VERBOSE
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObject(string schemaName, string uniqueName)");
#endif

			return base.GetSQLCommand(cmd); 
		}
		
		/// <summary>
		/// Produces a SQL command string for getting the info on the columns for TABLES and VIEWS objects 
		///  registered in the Server/DataSource configured by the user in the server explorer.
		/// </summary>
		/// <param name="schemaName">Specify a user source to operate on</param> 
		/// <param name="uniqueName">Specify a particular object to focus our analysis</param>
		/// <returns>A Common.VSCommand object encapsulating the user specified command string.</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{

#if TRACE_VERBOSE
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObjectDetails(string schemaName, string uniqueName)");			
#endif

			if(String.IsNullOrEmpty(schemaName) || String.IsNullOrEmpty(uniqueName))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2)
								.TraceError, 
								"ArgumentException: IndexU2::GetDbObject(string schemaName, string uniqueName)");
				throw new System.ArgumentException("GetDbObject");
			}

			string cmd = string.Empty;
			if(!em.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				cmd = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, " +
					" COLUMN_NAME, DATA_TYPE, " +
					" TYPE_NAME, LENGTH, SCALE, RADIX, " +
					" NULLABLE, REMARKS, COLUMN_DEFAULT," +
					"CHAR_OCTET_LENGTH, COLUMN_POSITION, " +
					" DECODE(NULLABLE, 0, 'NO', 1, 'YES', '') IS_NULLABLE " +
					" FROM SQLColumns " +
					" WHERE 1 = 1 ";
				cmd += " AND TABLE_OWNER LIKE '" + EscapeLiteral(schemaName) + "' ";
				cmd += " AND TABLE_NAME LIKE '" + EscapeLiteral(uniqueName) + "' ";
				cmd += " ORDER BY 3, 14;";
			}
			else
			{
				cmd = string.Format(
					"call *HS.OLEDBINFO('COLS', '{0}', '{1}', '', '', '1', '', 0, 1)"
					, string.Empty
					, EscapeLiteral(uniqueName)
					);
			}

#if TRACE_VERBOSE			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObjectDetails(string schemaName, string uniqueName)");			
#endif
			
			return base.GetSQLCommand(cmd);
		} // ends GetDbObjectDetails
		
		/// <summary>
		/// Produces a SQL command string for getting the info on the columns for TABLES and VIEWS objects 
		///  registered in the Server/DataSource configured by the user in the server explorer.
		/// </summary>
		/// <returns>A Common.VSCommand object encapsulating the user specified command string.</returns>
		public override VSCommand GetDbObjectDetails()
		{

#if TRACE_VERBOSE	
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObjectDetails()");			
#endif

			VSCommand retCommand = base.GetDbObjectDetails();
						
#if TRACE_VERBOSE			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObjectDetails()");			
#endif
		
			return retCommand;
		}
		
		public override VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
		{

#if TRACE_VERBOSE
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");			
#endif

			if(String.IsNullOrEmpty(owner) || String.IsNullOrEmpty(uniqueName) || String.IsNullOrEmpty(catalogName))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2)
								.TraceError, 
								"ArgumentException: TableU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
				throw new System.ArgumentException("GetDbObjectDetails");
			}

			VSCommand retCommand = base.GetDbObjectDetails(catalogName, owner, uniqueName);

#if TRACE_VERBOSE			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
				"TableU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");			
#endif

			return retCommand;
		} // ends GetDbObjectDetails
		
		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			if(dt == null)
			{
				throw new System.ArgumentException("customizeVSDataTable");
			}

			base.customizeVSDataTable(ref dt);
			SetColumnValueAsEmpty(ref dt, "TBSPACE");
			SetColumnValueAsZero(ref dt, "COLCOUNT");

			if(dt.Columns.Contains("Column0"))
			{
				dt.Columns["Column0"].ColumnName = "TABLE_CATALOG";
			}
			if(dt.Columns.Contains("Column1"))
			{
				dt.Columns["Column1"].ColumnName = "TABLE_CATALOG";
			}
			if(dt.Columns.Contains("Column14"))
			{
				dt.Columns["Column14"].ColumnName = "IS_NULLABLE";
			}
			if(dt.Columns.Contains("TABLE_SCHEM"))
			{
				dt.Columns["TABLE_SCHEM"].ColumnName = "TABSCHEMA";
			}
			if(dt.Columns.Contains("TABLE_OWNER"))
			{
				dt.Columns["TABLE_OWNER"].ColumnName = "TABSCHEMA";
			}
			if(dt.Columns.Contains("TABLE_NAME"))
			{
				dt.Columns["TABLE_NAME"].ColumnName = "TABNAME";
			}
			if(dt.Columns.Contains("TABLE_TYPE"))
			{
				dt.Columns["TABLE_TYPE"].ColumnName = "TYPE";
			}

			foreach(DataRow dr in dt.Rows)
			{
				if(dr["TABSCHEMA"] == (object)System.DBNull.Value)
				{
					if(!dt.Columns.Contains("ORIGINAL_TABLESCHEMA"))
					{
						SetColumnValueAsEmpty(ref dt, "ORIGINAL_TABLESCHEMA");
					}
					if(!dt.Columns.Contains("ORIGINAL_U2FILENAMEFORSCHEMA"))
					{
						SetColumnValueAsEmpty(ref dt, "ORIGINAL_U2FILENAMEFORSCHEMA");
					}
					string schema = em.DataConn.DatabaseAliasName;
					dr["ORIGINAL_U2FILENAMEFORSCHEMA"] = schema;
					if(schema.Contains("."))
					{
						dr["TABSCHEMA"] = schema.Replace(".", "_");
					}
					else
					{
						dr["TABSCHEMA"] = schema;
					}
				}
			}
		} // ends customizeVSDataTable
		
		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if(dt == null)
			{
				throw new System.ArgumentException("customizeVSDataTableDetails");
			}

			base.customizeVSDataTableDetails(ref dt);
			if(em.DataConn.ServerPlatform.Equals("UNIVERSE"))
			{
				VSConnectionU2 vsconnU2 = (VSConnectionU2)em;
				if(vsconnU2.IsU2File)
				{
					this.BuildColumnSchemaTable(ref dt);
				}
			}

			SetColumnValueAsEmpty(ref dt, "TYPESCHEMA");
			SetColumnValueAsEmpty(ref dt, "NULLS");
			SetColumnValueAsEmpty(ref dt, "IDENTITY");

			if(dt.Columns.Contains("Column1"))
			{
				dt.Columns["Column1"].ColumnName = "TABLE_CATALOG";
			}
			if(dt.Columns.Contains("Column2"))
			{
				dt.Columns["Column2"].ColumnName = "IS_NULLABLE";
			}
			if(dt.Columns.Contains("TABLE_SCHEM"))
			{
				dt.Columns["TABLE_SCHEM"].ColumnName = "TABSCHEMA";
			}
			if(dt.Columns.Contains("TABLE_OWNER"))
			{
				dt.Columns["TABLE_OWNER"].ColumnName = "TABSCHEMA";
			}
			if(dt.Columns.Contains("TABLE_NAME"))
			{
				dt.Columns["TABLE_NAME"].ColumnName = "TABNAME";
			}
			if(dt.Columns.Contains("COLUMN_NAME"))
			{
				dt.Columns["COLUMN_NAME"].ColumnName = "COLNAME";
			}
			if(dt.Columns.Contains("ORDINAL_POSITION"))
			{
				dt.Columns["ORDINAL_POSITION"].ColumnName = "COLNO";
			}
			if(dt.Columns.Contains("COLUMN_POSITION"))
			{
				dt.Columns["COLUMN_POSITION"].ColumnName = "COLNO";
			}
			if(dt.Columns.Contains("TYPE_NAME"))
			{
				dt.Columns["TYPE_NAME"].ColumnName = "TYPENAME";
			}
			if(dt.Columns.Contains("DECIMAL_DIGITS"))
			{
				dt.Columns["DECIMAL_DIGITS"].ColumnName = "SCALE";
			}
			if(dt.Columns.Contains("COLUMN_SIZE"))
			{
				dt.Columns["COLUMN_SIZE"].ColumnName = "LENGTH";
			}
			if(dt.Columns.Contains("COLUMN_DEF"))
			{
				dt.Columns["COLUMN_DEF"].ColumnName = "DEFAULT";
			}
			if(dt.Columns.Contains("COLUMN_DEFAULT"))
			{
				dt.Columns["COLUMN_DEFAULT"].ColumnName = "DEFAULT";
			}

			string TABLE_OWNER = string.Empty;
			string TABLE_NAME = string.Empty;
			bool tableInfoLookedUp = false;
			bool keyLookedUp = false;
			DataTable keyTab = null;
			DataTable fileInfoTab = null;
			DataTable dictTab = null;

			foreach(DataRow dr in dt.Rows)
			{
				if(dr["TABSCHEMA"] == (object)DBNull.Value)
				{
					if(!dt.Columns.Contains("ORIGINAL_TABLESCHEMA"))
					{
						SetColumnValueAsEmpty(ref dt, "ORIGINAL_TABLESCHEMA");
					}
					if(!dt.Columns.Contains("ORIGINAL_U2FILENAMEFORSCHEMA"))
					{
						SetColumnValueAsEmpty(ref dt, "ORIGINAL_U2FILENAMEFORSCHEMA");
					}
					string schema = em.DataConn.DatabaseAliasName;
					dr["ORIGINAL_U2FILENAMEFORSCHEMA"] = schema;
					if(schema.Contains("."))
					{
						dr["TABSCHEMA"] = schema.Replace(".", "_");
					}
					else
					{
						dr["TABSCHEMA"] = schema;
					}
				}

				if("NO" == (string)dr["IS_NULLABLE"])
				{
					dr["NULLS"] = "N";
				}
				if("YES" == (string)dr["IS_NULLABLE"])
				{
					dr["NULLS"] = "Y";
				}

				string typeName = (string)dr["TYPENAME"];
				if(typeName.Contains("SQL_"))
				{
					dr["TYPENAME"] = typeName.Replace("SQL_", string.Empty);
				}

				dr["IDENTITY"] = "N";
				if(dr["SCALE"] == (object)DBNull.Value)
				{
					dr["SCALE"] = 0;
				}

				if(!tableInfoLookedUp)
				{
					TABLE_OWNER = (string)dt.Rows[0]["TABSCHEMA"];
					TABLE_NAME = (string)dt.Rows[0]["TABNAME"];
					keyTab = this.GetPrimaryKeyTable(TABLE_OWNER, TABLE_NAME);
					tableInfoLookedUp = true;
				}

				string keyColumn = (string)dr["COLNAME"];
				DataRow[] colRow = null;
				if(keyTab != null)
				{
					string colExpression = "COLUMN_NAME = '" + EscapeLiteral(keyColumn) + "'";
					colRow = keyTab.Select(colExpression);
					if(colRow.Length > 0)
					{
						dr["KEYSEQ"] = (int)colRow[0]["KEY_SEQ"];
						dr["NULLS"] = "N";
					}
				}

				if(em.DataConn.ServerPlatform.Equals("UNIVERSE"))
				{
					if(!keyLookedUp)
					{
						fileInfoTab = this.GetFileInfoTable();
						string keyFragment = this.GetBaseFileName(fileInfoTab, TABLE_NAME);
						dictTab = this.GetDictionaryTable(keyFragment);
						keyLookedUp = true;
					}
					if(dictTab != null)
					{
						string keySeqExpression = "FIELD = '" + EscapeLiteral(keyColumn) + "'";
						colRow = dictTab.Select(keySeqExpression);
						if(colRow.Length > 0)
						{
							dr["IDENTITY"] = "Y";
						}
					}
				}
			}
		} // ends customizeVSDataTableDetails

		#endregion // ends Methods
		
		#region U2

		/// <summary>
		/// Doubles single quotes so that a value can be placed inside a quoted literal.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			if(value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}
		
		/// <summary>
		/// Method:SetColumnValueAsZero
		/// Exists since the DataTable may not have a valid data type that was created.
		/// </summary>
		private void SetColumnValueAsZero(ref DataTable dt, string colName)
		{
			if(dt.Columns[colName] == null)
			{
				dt.Columns.Add(colName);
				if(dt.Columns[colName] != null)
				{
					foreach(DataRow dr in dt.Rows)
					{
						dr[colName] = 0;
					}
				}
			}
		}
		
		/// <summary>
		/// Method:SetColumnValueAsEmpty
		/// Exists since the DataTable may not have a valid data type that was created.
		/// </summary>
		private void SetColumnValueAsEmpty(ref DataTable dt, string colName)
		{
			if(dt.Columns[colName] == null)
			{
				dt.Columns.Add(colName);
				if(dt.Columns[colName] != null)
				{
					foreach(DataRow dr in dt.Rows)
					{
						dr[colName] = "";
					}
				}
			}
		}
		
		/// <summary>
		/// SetColumnValueAsNull
		/// </summary>
		private void SetColumnValueAsNull(ref DataTable dt, string colName)
		{
			if(dt.Columns[colName] == null)
			{
				dt.Columns.Add(colName);
				if(dt.Columns[colName] != null)
				{
					foreach(DataRow dr in dt.Rows)
					{
						dr[colName] = System.DBNull.Value;
					}
				}
			}
		}

		private DataTable GetPrimaryKeyTable(string tableOwner, string tableName)
		{
			DataTable keyTable = null;
			VSCommand cmd = null;
			try
			{
				string cmdString = string.Empty;
				if(em.DataConn.ServerPlatform.Equals("UNIVERSE"))
				{
					VSConnectionU2 vsconnU2 = (VSConnectionU2)em;
					if(vsconnU2.IsU2File)
					{
						tableOwner = ".";
					}
					cmdString = string.Format(
						"call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)"
						, EscapeLiteral(tableOwner)
						, EscapeLiteral(tableName)
						);
				}
				else
				{
					string keyCmd = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, " +
						" COLUMN_NAME, KEY_SEQ, '' PK_NAME " +
						" FROM SQLSpecialColumns " +
						" WHERE 1 = 1 ";
					if(tableOwner != null)
					{
						keyCmd += " AND TABLE_OWNER LIKE '" + EscapeLiteral(tableOwner) + "' ";
					}
					if(tableName != null)
					{
						keyCmd += " AND TABLE_NAME LIKE '" + EscapeLiteral(tableName) + "' ";
					}
					keyCmd += " ORDER BY TABLE_NAME, KEY_SEQ;";
					cmdString = keyCmd;
				}
				cmd = this.VsConnectionInst.CreateCommand(cmdString);
				keyTable = cmd.GetDataTable();
				cmd.DbCommandInst.Dispose();

				StringWriter keyTableWriter = new StringWriter();
				keyTable.WriteXml(keyTableWriter);
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
					"======U2 Primary Key Table in TableU2 Class======");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Db2).TraceInfo,
					keyTableWriter.GetStringBuilder().ToString());
			}
			catch(System.Exception)
			{
				if(cmd != null)
				{
					cmd.DbCommandInst.Dispose();
				}
			}
			return keyTable;
		}
		
		private void BuildColumnSchemaTable(ref DataTable inTable)
		{
			DataTable columnDataTable = inTable.CreateDataReader().GetSchemaTable();
			int rowCount = columnDataTable.Rows.Count;
			
			try
			{
				DataTable dt = new DataTable("TableColumn");
				DataColumn colTable_CAT = new DataColumn("TABLE_CAT", typeof(System.String));
				DataColumn colTABLE_SCHEM = new DataColumn("TABLE_SCHEM",typeof(System.String));
				DataColumn colTABLE_NAME = new DataColumn("TABLE_NAME",typeof(System.String));
				DataColumn colCOLUMN_NAME = new DataColumn("COLUMN_NAME",typeof(System.String));
				DataColumn colDATA_TYPE = new DataColumn("DATA_TYPE",typeof(System.Int32));
				DataColumn colTYPE_NAME = new DataColumn("TYPE_NAME",typeof(System.String));
				DataColumn colCOLUMN_SIZE = new DataColumn("COLUMN_SIZE",typeof(System.Int32));
				DataColumn colBUFFER_LENGTH = new DataColumn("BUFFER_LENGTH", 
					typeof(System.Int32));
				DataColumn colDECIMAL_DIGITS = new DataColumn("DECIMAL_DIGITS", 
					typeof(System.Int32));
				DataColumn colNUM_PREC_RADIX = new DataColumn("NUM_PREC_RADIX", 
					typeof(System.Int32));
				DataColumn colNULLABLE = new DataColumn("NULLABLE", 
					typeof(System.Int32));
				DataColumn colREMARKS = new DataColumn("REMARKS", 
					typeof(System.String));
				DataColumn colCOLUMN_DEF = new DataColumn("COLUMN_DEF", 
					typeof(System.String));
				DataColumn colSQL_DATA_TYPE = new DataColumn("SQL_DATA_TYPE", 
					typeof(System.Int32));
				DataColumn colSQL_DATETIME_SUB = new DataColumn("SQL_DATETIME_SUB", 
					typeof(System.Int32));
				DataColumn colCHAR_OCTET_LENGTH = new DataColumn("CHAR_OCTET_LENGTH", 
					typeof(System.Int32));
				DataColumn colORDINAL_POSITION  = new DataColumn("ORDINAL_POSITION", 
					typeof(System.Int32));
				DataColumn colIS_NULLABLE = new DataColumn("IS_NULLABLE", 
					typeof(System.String));
				
				dt.Columns.Add(colTable_CAT);
				dt.Columns.Add(colTABLE_SCHEM); 
				dt.Columns.Add(colTABLE_NAME);
				dt.Columns.Add(colCOLUMN_NAME);
				dt.Columns.Add(colDATA_TYPE);
				dt.Columns.Add(colTYPE_NAME);
				dt.Columns.Add(colCOLUMN_SIZE);
				dt.Columns.Add(colBUFFER_LENGTH);
				dt.Columns.Add(colDECIMAL_DIGITS);
				dt.Columns.Add(colNUM_PREC_RADIX);
				dt.Columns.Add(colNULLABLE);
				dt.Columns.Add(colREMARKS);
				dt.Columns.Add(colCOLUMN_DEF);
				dt.Columns.Add(colSQL_DATA_TYPE);
				dt.Columns.Add(colSQL_DATETIME_SUB);
				dt.Columns.Add(colCHAR_OCTET_LENGTH);
				dt.Columns.Add(colORDINAL_POSITION);
				dt.Columns.Add(colIS_NULLABLE);
				
				for(int i = 0; i < rowCount; i++)
				{
					DataRow dr = dt.NewRow();
					dr["TABLE_CAT"] = "";  //there is not corrasponding value from the source
					dr["TABLE_SCHEM"] = DBNull.Value;
					dr["TABLE_NAME"] = columnDataTable.Rows[i]
						["BaseTableName"];
					dr["COLUMN_NAME"] = columnDataTable.Rows[i]
						["ColumnName"];
					if(!columnDataTable.Columns.Contains("ProviderType"))
					{
						dt.Rows.Add(dr);
						dr.AcceptChanges();
						continue;
					}

					int provTypeEnum = 
						(int) columnDataTable.Rows[i]["ProviderType"];
					System.Type provTypeDotNet = 
						(System.Type)columnDataTable.Rows[i]["DataType"];
					switch(provTypeEnum)
					{
						case 13:
							if(provTypeDotNet == typeof(System.String))
							{
								dr["DATA_TYPE"] = 12;//SQL_VARCHAR
								dr["TYPE_NAME"] = "VARCHAR";
							}
							break;
						case 12:
							if(provTypeDotNet == typeof(System.String))
							{
								dr["DATA_TYPE"] = 1;//SQL_CHAR
								dr["TYPE_NAME"] = "CHAR";
							}
							break;
						case 9:
							if(provTypeDotNet == typeof(System.DateTime))
							{
								dr["DATA_TYPE"] = 91;//SQL_DATE
								dr["TYPE_NAME"] = "DATE";
							}
							break;
						case 2:
							if(provTypeDotNet == typeof(System.Int32))
							{
								dr["DATA_TYPE"] = 4;//SQL_INTEGER
								dr["TYPE_NAME"] = "INTEGER";
							}
							break;
						case 1:
							if(provTypeDotNet == typeof(short))
							{
								dr["DATA_TYPE"] = 5;//SQL_SMALLINT
								dr["TYPE_NAME"] = "SMALLINT";
							}
							break;
						case 7:
							if(provTypeDotNet == typeof(decimal))
							{
								dr["DATA_TYPE"] = 3;//SQL_DECIMAL
								dr["TYPE_NAME"] = "DECIMAL";
							}
							break;
						case 8:
							if(provTypeDotNet == typeof(decimal))
							{
								dr["DATA_TYPE"] = 2;//SQL_NUMERIC
								dr["TYPE_NAME"] = "NUMERIC";
							}
							break;
						case 6:
							if(provTypeDotNet == typeof(double))
							{
								dr["DATA_TYPE"] = 6;//SQL_FLOAT
								dr["TYPE_NAME"] = "FLOAT";
							}
							break;
						case 4:
							if(provTypeDotNet == typeof(float))
							{
								dr["DATA_TYPE"] = 7;//SQL_REAL
								dr["TYPE_NAME"] = "REAL";
							}
							break;
						case 5:
							if(provTypeDotNet == typeof(double))
							{
								dr["DATA_TYPE"] = 8;//SQL_DOUBLE
								dr["TYPE_NAME"] = "DOUBLE";
							}
							break;
						case 10:
							if(provTypeDotNet == typeof(System.TimeSpan))
							{
								dr["DATA_TYPE"] = 92;//SQL_TIME
								dr["TYPE_NAME"] = "TIME";
							}
							break;
						case 11:
							if(provTypeDotNet == typeof(System.DateTime))
							{
								dr["DATA_TYPE"] = 11;//SQL_TIMESTAMP
								dr["TYPE_NAME"] = "TIMESTAMP";
							}
							break;
					}
					 
					dr["COLUMN_SIZE"] = columnDataTable.Rows[i]["ColumnSize"];
					dr["BUFFER_LENGTH"] = 0;
					dr["DECIMAL_DIGITS"] = 0;
					dr["NUM_PREC_RADIX"] = columnDataTable.Rows[i]["ColumnSize"];
					bool allowDBNull = (bool) columnDataTable.Rows[i]["AllowDBNull"];
					dr["NULLABLE"] = Convert.ToInt32(allowDBNull);
					dr["REMARKS"] = "";
					dr["COLUMN_DEF"] =  0;
					dr["SQL_DATA_TYPE"] =  0;
					dr["SQL_DATETIME_SUB"] =  0;
					dr["CHAR_OCTET_LENGTH"] =  0;
					dr["ORDINAL_POSITION"] = 
						(int)columnDataTable.Rows[i]["ColumnOrdinal"] + 1;
					if(allowDBNull)
					{
						dr["IS_NULLABLE"] = "YES";
					}
					else
					{
						dr["IS_NULLABLE"] = "NO";
					}
					
					dt.Rows.Add(dr);
					dr.AcceptChanges();
				}
				dt.AcceptChanges();
				columnDataTable.Rows.Clear();
				columnDataTable.Columns.Clear();
				columnDataTable.Merge(dt);
				inTable = columnDataTable;
			}
			catch(System.Exception schemaException)
			{
				string trace = schemaException.Message;
			}
		}
		
		#region DictFileSupport
		
		private DataTable GetFileInfoTable()
		{
			DataTable vsTempTable = null;
			DataTable vsTempDataTable = new DataTable();
			VSCommand cmd = null;
			try
			{
				string cmdString = string.Empty;
				cmdString = "CALL *HS.FILEINFO('','SQLTAB','1')";
				cmd = this.VsConnectionInst.CreateCommand(cmdString);
				vsTempTable = cmd.GetDataTable();
				
				DataTableReader temptableDataReader = vsTempTable.CreateDataReader();
				DataColumn tableName = new DataColumn("TableName");
				vsTempDataTable.Columns.Add(tableName);
				DataColumn baseFileName = new DataColumn("BaseFileName");
				vsTempDataTable.Columns.Add(baseFileName);
				DataColumn tableExpression = new DataColumn("TableExpression");
				vsTempDataTable.Columns.Add(tableExpression);
				DataColumn association = new DataColumn("Association");
				vsTempDataTable.Columns.Add(association);
				DataColumn slistName = new DataColumn("SlistName");
				vsTempDataTable.Columns.Add(slistName);
				DataColumn accessSetting = new DataColumn("AccessSetting");
				vsTempDataTable.Columns.Add(accessSetting);
				DataColumn description = new DataColumn("Description");
				vsTempDataTable.Columns.Add(description);
				
				while(temptableDataReader.Read())
				{
					string strReader = (string)temptableDataReader[0];
					char[] cArray = ",".ToCharArray();
					string[] strArray = strReader.Split(cArray);
					DataRow newRow = vsTempDataTable.NewRow();
					newRow[0] = System.Text.RegularExpressions.Regex.Replace(
						strArray[0], "'", "");
					newRow[1] = System.Text.RegularExpressions.Regex.Replace(
						strArray[1], "'", "");
					newRow[2] = System.Text.RegularExpressions.Regex.Replace(
						strArray[2], "'", "");
					newRow[3] = System.Text.RegularExpressions.Regex.Replace(
						strArray[3], "'", "");
					newRow[4] = System.Text.RegularExpressions.Regex.Replace(
						strArray[4], "'", "");
					newRow[5] = System.Text.RegularExpressions.Regex.Replace(
						strArray[5], "'", "");
					newRow[6] = System.Text.RegularExpressions.Regex.Replace(
						strArray[6], "'", "");
					vsTempDataTable.Rows.Add(newRow);
					vsTempDataTable.AcceptChanges();
				}
				cmd.DbCommandInst.Dispose();
				return vsTempDataTable;
			}
			catch(System.Exception em)
			{
				if(cmd != null)
				{
					cmd.DbCommandInst.Dispose();
				}
				string quickWatch = em.Message;
				return vsTempDataTable;
			}
		}

		private DataTable GetDictionaryTable(string keyTable)
		{
			DataTable vsTempTable = null;
			VSCommand cmd = null;
			try
			{
				string cmdString = string.Empty;
				cmdString = "CALL LIST DICT " + keyTable + "  " +
					"WITH TYPE EQ I TOXML ELEMENTS";
				cmd = this.VsConnectionInst.CreateCommand(cmdString);
				VSDataReader vsTempReader = cmd.ExecuteReader();
				System.Text.StringBuilder stBldBuffer = new System.Text.StringBuilder();
				int counter = 0;
				while(vsTempReader.DbDataReaderInst.Read())
				{
					string strReader = (string)vsTempReader.DbDataReaderInst[0];
					if((counter > 0) && (strReader != string.Empty))
					{
						stBldBuffer.AppendLine(strReader);
					}
					counter++;
				}
				DataSet dsTemp = new DataSet();
				XmlTextReader xmlReader = new XmlTextReader(new System.IO.StringReader(stBldBuffer.ToString()));
				xmlReader.XmlResolver = null;
				dsTemp.ReadXml(xmlReader);
				cmd.DbCommandInst.Dispose();
				return dsTemp.Tables[0];
			}
			catch(System.Exception em)
			{
				if(cmd != null)
				{
					cmd.DbCommandInst.Dispose();
				}
				string quickWatch = em.Message;
				return vsTempTable;
			}
		}

		private string GetBaseFileName(DataTable inTempTable, string inString)
		{
			try
			{
				if(!(string.IsNullOrEmpty(inString)))
				{
					if(inTempTable != null)
					{
						if(inTempTable.Rows.Count != 0)
						{
							string dRowFilter = "TableName = '" + EscapeLiteral(inString) + "'";
							DataRow[] dRowArray = inTempTable.Select(dRowFilter);
							return (string) dRowArray[0]["BaseFileName"];
						}
						else
						{
							return inString;
						}
					}
					else
					{
						return inString;
					}
				}
				else
				{
					return inString;
				}
			}
			catch(System.Exception em)
			{
				string quickWatch = em.Message;
				return inString;
			}
		}

		#endregion DictFileSupport
		#endregion U2
	}//ends class TableU2
}
