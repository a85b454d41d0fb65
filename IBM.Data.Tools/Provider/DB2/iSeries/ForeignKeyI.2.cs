/*
 * Reads the foreign-key rows of one table from the catalog and turns a foreign-key object into its
 * CONSTRAINT ... FOREIGN KEY ... REFERENCES clause. GetDbObjectDetails builds the WHERE text from
 * the quoted schema and table names, and GetDetailsBaseSQL wraps it in the fixed query. The two
 * Convert methods map numeric catalog rule codes to SQL action words. GetCreateDDL passes
 * IBMForeignKey objects to GetFKCodeGen, which collects validation messages while it builds the
 * clause and throws them with the partial text when it finishes.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for ForeignKeyI
	/// </summary>
	public class ForeignKeyI :VSForeignKeyDB2
	{
		public ForeignKeyI(VSConnection vsConnection) : base(vsConnection)
		{
			UIMaxLength = 128;
		}

		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// This text supplies the whole WHERE clause, because the base query has none. Quotes
			// are doubled as in a SQL literal.
			string baseSQL =" where FKTABLE_SCHEM='" + schemaName.Replace("'", "''")  + "' and FKTABLE_NAME = '" + uniqueName.Replace("'", "''") + "'";
			
			return ( base.GetSQLCommand(GetDetailsBaseSQL(baseSQL)));
		}
		/// <summary>
		/// Each row is one foreign-key column paired with its referenced column. KEY_SEQ is
		/// returned under two aliases, so both column sequences come from the same position.
		/// </summary>
		private string GetDetailsBaseSQL(string addition)
		{
			/*
			 * This fetches the details of the database object.
			 */
			string baseSQL ="SELECT FK_NAME AS CONSTNAME, FKTABLE_SCHEM AS TABSCHEMA, FKTABLE_NAME AS TABNAME, "+
				" PKTABLE_SCHEM AS REFTABSCHEMA, PKTABLE_NAME AS REFTABNAME, "+
				" DELETE_RULE, UPDATE_RULE, "+
				" FKCOLUMN_NAME, PKCOLUMN_NAME, "+
				" KEY_SEQ AS FKCOLSEQ, KEY_SEQ AS PKCOLSEQ FROM SYSIBM.SQLFOREIGNKEYS ";
			
			// Rows are ordered by table, key name and column position, so each key's columns
			// arrive together and in order.
			string sql = baseSQL + addition + " ORDER BY FKTABLE_SCHEM, FKTABLE_NAME, FK_NAME, KEY_SEQ" ;
			return sql;
	
		}

		/// <summary>  
		/// Convert the catalogStr into onDelete action string.
		/// </summary>     
		/// <param name="catalogStr"> Catlog value represents DELETE action.</param>     
		public override string ConvertOnDeleteRuleToString(string catalogStr)
		{
			String strDel="";
			
			try
			{
				// A null or blank code gives an empty action rather than an error.
				if (catalogStr == null || catalogStr.Trim().Length == 0) return strDel;
				
				// Codes 0 to 4 map to CASCADE, RESTRICT, SET NULL, NO ACTION and SET DEFAULT; any
				// other number gives an empty string. Text that is not a number makes
				// Convert.ToInt32 throw, and the catch below logs it and returns an empty string.
				switch(Convert.ToInt32(catalogStr))
				{
					case 1:
						strDel = "RESTRICT"; 
						break;
					case 3:
						strDel = "NO ACTION"; 
						break;
					case 0:
						strDel = "CASCADE"; 
						break;
					case 2:
						strDel = "SET NULL"; 
						break;
					case 4:
						strDel = "SET DEFAULT"; 
						break;
					default:
						strDel = "";
						break;
				}
			}
			catch(System.Exception excp)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, "Error converting onDelete to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, excp.Message);
			}
			return strDel;
		}

		/// <summary>  
		/// Convert the catalogStr into onUpdate action string.
		/// </summary>     
		/// <param name="catalogStr"> Catlog value represents UPDATE action.</param>     
		public override string ConvertOnUpdateRuleToString(string catalogStr)
		{
			String strUpdate="";
			try
			{
				if (catalogStr == null) return strUpdate;
				if (catalogStr.Trim().Length == 0) return strUpdate;

				// Only codes 1 (RESTRICT) and 3 (NO ACTION) produce an update action. Every other
				// number gives an empty string.
				switch(Convert.ToInt32(catalogStr))
				{
					case 1:
						strUpdate = "RESTRICT"; 
						break;
					case 3:
						strUpdate = "NO ACTION"; 
						break;
					default:
						strUpdate = "";
						break;
				}
			}
			catch(System.Exception excp)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, "Error converting onUpdate to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, excp.Message);
			}
			return strUpdate;
		}
		#region GetCreateDDL

		/// <summary>
		/// Returns the Create DDL of the object
		/// </summary>
		/// <param name="dbObject">The object whose Create DDL is required</param>
		/// <returns>the Create DDL of the object</returns>
		public override string GetCreateDDL(IForeignKey dbObject)
		{
			String fk ="";
			
			IBMForeignKey ibmFK = dbObject as IBMForeignKey;
			if (ibmFK != null)
				fk = GetFKCodeGen(ibmFK);

			return fk;
		}

		/// <summary>
		/// Generates the DDL statement for creating a foreign key key
		/// </summary>
		/// <param name="fk">The foreign key whose create DDL statement needs to be generated</param>
		/// <returns>DDL statement for creating a foreign key key </returns>
		public string GetFKCodeGen(IBMForeignKey fk)
		{
			string oldPkTempName=null;
			string tempPkTableName=null;
			String strErr="";
			String retVal="";//The return string

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceInfo);
				if (fk == null)
					return null;

				//if name is empty thrown an error
				if (Validate.validateName(fk.Name) == false)
				{
					strErr += CNLS.loadString("USER_ERROR_FKEY_NO_NAME") + "\r\n";
					fk.Name="";	
				}
				// A missing column list is recorded as an error, but generation goes on.
				if (fk.ListOfColumns == null || fk.ListOfColumns.Count == 0)
				{
					strErr += CNLS.loadString("USER_ERROR_FKEY_NO_COLUMNS") + "\r\n";
				}
				string baseColName = ListColumns(fk);  
				// When no column list text comes back, the CONSTRAINT part is left out and the
				// result starts at REFERENCES.
				if (baseColName == null || baseColName.Length == 0)
				{
					retVal = "";
				}
				else 
				{
					// This cast requires the key's Parent to be an IBMTable. Otherwise the catch
					// below logs the exception and reports it with the text built so far.
					retVal = "\r\n\tCONSTRAINT "
						+ Utils.getUnqualifiedName(((IBMTable)fk.Parent).Schema, fk.Name, null)
						+ " FOREIGN KEY " + baseColName;
				}
					
				if (Validate.validateName(fk.ReferencedTable) == false)
				{
					strErr += CNLS.loadString("USER_ERROR_FKEY_NO_TABLENAME") + "\r\n"; 
					fk.ReferencedTable="";
				}
				
				//strip the schema qualifier from the referenced table name if it is like schemaname.tablename
				tempPkTableName = fk.ReferencedTable;
				oldPkTempName = Utils.getBaseTableName(tempPkTableName);

				// Example: referenced schema SALES and table ORDERS give a new line, two tabs,
				// then REFERENCES SALES.ORDERS followed by the referenced column list.
				retVal += "\r\n\t\tREFERENCES " + fk.ReferencedSchema + "." + oldPkTempName + " " + ListPKCols(fk);

				// ON DELETE is written only if the connection reports the delete-rule feature and
				// an action is set. No ON UPDATE clause is generated here.
				if (this.vsConn.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.DELETERULE))
				{
					if (fk.DeleteAction != null && fk.DeleteAction.Length != 0)
						retVal += "\r\n\t\tON DELETE " + fk.DeleteAction;
				}
				
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError,  e.Message);
				strErr += e.Message + "\r\n";
			}
			finally
			{
				VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceInfo);
				if (strErr.Length > 0)
					throw new VSCreateDDLException(strErr, retVal);
			}
			return retVal;
		}
		#endregion
	}
}
