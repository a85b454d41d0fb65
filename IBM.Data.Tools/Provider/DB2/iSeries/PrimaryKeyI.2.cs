/*
 * Reads the primary-key columns of one table from the catalog and generates the CREATE and ALTER
 * text for a primary key. The public GetAlterDDL and GetCreateDDL take the interface types and
 * call private overloads that take IBMPrimaryKey. The ALTER path first asks for the old key's drop
 * text, then puts the new key's CONSTRAINT clause after ADD. The statement separator, read once in
 * the constructor, splits the drop from the ALTER TABLE that adds the new key.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using System.Text;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{


	#region PrimaryKeyI
	/// <summary>
	/// Summary description for CreatePrimaryKeyI
	/// </summary>
	public class PrimaryKeyI :VSPrimaryKeyDB2
	{
		/// <summary>
		/// The separator is read once in the constructor, so a later change to
		/// Core.StatementSeparator does not affect this instance.
		/// </summary>
		private string stmtSep;
		public PrimaryKeyI(VSConnection vsConnection) : base(vsConnection)
		{
			UIMaxLength = 128;
			stmtSep = BravoZa.Core.StatementSeparator;
		}
		
		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// Quotes are doubled before the names are put into the WHERE clause that follows the
			// base query.
			string baseSQL =" where TABLE_SCHEM='" + schemaName.Replace("'", "''")  + "'and TABLE_NAME = '" + uniqueName.Replace("'", "''") + "'";
			
			return ( base.GetSQLCommand(GetDetailsBaseSQL(baseSQL)));
		}
		private string GetDetailsBaseSQL(string addition)
		{
			/*
			 * This fetches the details of the database object.
			 */
			string baseSQL ="SELECT PK_NAME AS CONSTNAME, TABLE_SCHEM AS TABSCHEMA, TABLE_NAME AS TABNAME, COLUMN_NAME AS COLNAME, KEY_SEQ AS COLSEQ "+
				" FROM SYSIBM.SQLPRIMARYKEYS ";
			
			// Rows come back grouped by key name and in column order, so each key's column list is
			// read in sequence.
			string sql = baseSQL + addition + " ORDER BY PK_NAME, KEY_SEQ" ;
			return sql;
		}
		/// <summary>
		/// Gets the batch alter DDL to modify an primary key from the old values to new values
		/// </summary>
		/// <param name="oldObj">The old primary key</param>
		/// <param name="newObj">The new primary key</param>
		/// <returns>the batch alter DDL to modify the primary key</returns>
		public override string GetAlterDDL(IPrimaryKey oldObj, IPrimaryKey newObj)
		{
			StringBuilder retVal = new StringBuilder();
			IBMPrimaryKey ibmOldObj = oldObj as IBMPrimaryKey;
			IBMPrimaryKey ibmNewObj = newObj as IBMPrimaryKey;
			
			// An empty string comes back only when both keys are missing; either key alone is
			// enough to go on.
			if (ibmOldObj == null) //Add object
				if (ibmNewObj == null)
					return retVal.ToString();

			// Both arguments are typed as IBMPrimaryKey, so overload resolution picks the private
			// overload instead of calling this method again.
			string dropStmt = GetAlterDDL(ibmOldObj, ibmNewObj);
			if (dropStmt != null && dropStmt.Length != 0)
				retVal.Append(dropStmt);
			if (retVal.Length != 0) retVal.Append("\r\n");
			return retVal.ToString();
		}
		/// <summary>
		/// Gets the alter PK string given the primary key manager
		/// </summary>
		/// <returns>The Alter ddl string for the index manager passed</returns>
		private string GetAlterDDL(IBMPrimaryKey oldObj, IBMPrimaryKey newObj)
		{
			string alterSql = null;
			string dropSql = null;
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceInfo);
			//in case of alter on add is passed oldObj as null;
			//no drop constraint should be added in that case
			if (oldObj != null)
			{
				// Adding to a null string in C# treats the null as empty, so alterSql becomes the
				// drop text followed by a newline.
				alterSql += GetDropDDL(oldObj);
				alterSql += "\r\n";
				dropSql = alterSql;
			}
			if (newObj == null)
			{
				// With no new key, only the drop text is returned.
				return alterSql;
			}

			if (dropSql != null && dropSql.Length != 0 && newObj.Parent != null)
			{
				IBMTable table =newObj.Parent as IBMTable;
				if (table != null)
				{
					string alterPref = "ALTER TABLE " + Utils.getUnqualifiedName(table.Schema, table.Name, null);
					// This replaces alterSql with a separator between blank lines, then the ALTER
					// TABLE prefix and the saved drop text, so ADD follows the drop. The prefix is
					// left out when the new key has no IBMTable parent.
					alterSql = "\r\n" + stmtSep + "\r\n"; 
					alterSql += alterPref + "\n\r" + dropSql;
				}
			}
			// The cast to the interface calls the public override, which then sends the key back
			// to the private CREATE overload.
			alterSql += " ADD " + GetCreateDDL((IPrimaryKey)newObj);
			alterSql += "\r\n";
			return alterSql;
		}
		#region GetCreateDDL

		/// <summary>
		/// Returns the Create DDL of the object
		/// </summary>
		/// <param name="dbObject">The object whose Create DDL is required</param>
		/// <returns>the Create DDL of the object</returns>
		public override string GetCreateDDL(IPrimaryKey dbObject)
		{
			string pk ="";
			IBMPrimaryKey ibmPK = dbObject as IBMPrimaryKey;
			if (ibmPK != null)
				pk = GetCreateDDL(ibmPK);
			
			return pk;
		}

		private string GetCreateDDL(IBMPrimaryKey pk)
		{
			string colStr="";	//The column list
			string outStr="";	//The output Create String
			string strErr="";	//The error to make call to throwexception

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceInfo);
				//Name validation
				if (pk == null)
					return null;
				if (Validate.validateName(pk.Name)== false)
				{
					strErr += CNLS.loadString("USER_ERROR_PKEY_NO_NAME") + "\r\n" ;
					pk.Name="";
					
				}
				
				// A missing column list is recorded as an error, but the clause is still built
				// from whatever ListColumns returns.
				if (pk.ListOfColumns == null || pk.ListOfColumns.Count <= 0)
					strErr += CNLS.loadString("USER_ERROR_PKEY_NO_COLUMNS") + "\r\n";
				colStr = pk.ListColumns;

				string pkName = pk.Name;
				IBMTable ibmTable = pk.Parent as IBMTable;
				if (ibmTable != null && ibmTable.Schema != null && ibmTable.Schema.Length != 0)
					pkName = Utils.getUnqualifiedName(ibmTable.Schema, pk.Name, null);
			
				// Example: name PK1 and columns ID, CODE give a new line, a tab, then CONSTRAINT
				// PK1 PRIMARY KEY (ID, CODE).
				outStr = "\r\n\tCONSTRAINT " + pkName + " PRIMARY KEY (" + colStr+ ")";
	
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError,  e.Message);
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, outStr);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceInfo);
			// Validation messages are thrown together with the built clause, so the caller gets
			// both.
			if (strErr.Length != 0)
				throw new VSCreateDDLException(strErr, outStr);
			return outStr;
		}

		#endregion
	}
	#endregion

}
