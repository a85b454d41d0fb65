using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Primary key support for the midrange server: reads key columns from the catalog and builds
	/// ADD, DROP and change scripts for a table's primary key.
	/// </summary>
	public class PrimaryKeyI : VSPrimaryKeyDB2
	{
		private string StatementSeparator;
		
		public PrimaryKeyI(VSConnection vsConnection): base(vsConnection)
		{
			// Names entered in the designer for this key are capped at 128 characters.
			UIMaxLength = 128;
			StatementSeparator = IBM.Data.Tools.BravoZa.Core.StatementSeparator;
		}
	
		public override VSCommand GetDbObjectDetails(string schemaName,string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError,"ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(513, 1, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			// Single quotes are doubled so a name such as O'Hara stays inside the literal as
			// O''Hara.
			string filter = 			
				" where TABLE_SCHEM='" + schemaName.Replace("'", "''") + "'"
				+ "and TABLE_NAME = '" + uniqueName.Replace("'", "''") + "'";
			return base.GetSQLCommand(getSQLDetails(filter));
		}
		   
		/// <summary>
		/// Builds the primary key details query with the given filter.
		/// </summary>
		/// <param name="aFilter"></param>
		/// <returns></returns>
		private string getSQLDetails(string aFilter)
		{
			string retSQL = "SELECT PK_NAME AS CONSTNAME, TABLE_SCHEM AS TABSCHEMA, TABLE_NAME AS TABNAME, COLUMN_NAME AS COLNAME, KEY_SEQ AS COLSEQ " +
				" FROM SYSIBM.SQLPRIMARYKEYS ";
			// Sorting by key name, then KEY_SEQ, keeps each key's columns together and in key
			// order.
			string suffix =	" ORDER BY PK_NAME, KEY_SEQ";

			return retSQL + aFilter + suffix;   
		}

		public override string GetAlterDDL(IPrimaryKey oldObj, IPrimaryKey newObj)
		{
			
			/// Drops and re-creates the entire PK if any change is made
			string sPkAlteredDDL="";
			IBM.Data.Tools.BravoZa.PrimaryKey oldPK = oldObj as IBM.Data.Tools.BravoZa.PrimaryKey;
			IBM.Data.Tools.BravoZa.PrimaryKey newPK = newObj as IBM.Data.Tools.BravoZa.PrimaryKey;
			// With neither key present the result is an empty string; otherwise any non-empty
			// script gets a trailing line break.
			if(oldPK ==null && newPK == null)
				return sPkAlteredDDL;

			string alterPKeySql = constructAlterPKeySql(oldPK, newPK);
			if (alterPKeySql != null && (alterPKeySql.Length > 0))
				sPkAlteredDDL = alterPKeySql;	

			if (sPkAlteredDDL != null && (sPkAlteredDDL.Length > 0))
				sPkAlteredDDL += "\r\n";
			return sPkAlteredDDL;
		}
	
		/// <summary>
		/// Build the alter statement for a table's primary key.
		/// </summary>
		/// <param name="oldPK"></param>
		/// <param name="newPK"></param>
		/// <returns></returns>
		private string constructAlterPKeySql(IBM.Data.Tools.BravoZa.PrimaryKey oldPK, IBM.Data.Tools.BravoZa.PrimaryKey newPK)
		{
			string ret = null;
			string dropDdl = null;
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPrimaryKey).TraceInfo);
			// ret starts as null, and C# concatenates null as empty, so ret becomes the drop text
			// plus a line break.
			if(oldPK !=null)		// Add on Drop if old PK exists
			{
				ret += GetDropDDL(oldPK);	// Drop
                ret += "\r\n";
				dropDdl = ret;
            }
			if(newPK !=null)		// Create new PK
			{
				// When a drop was emitted, ret is rebuilt as a separator, an ALTER TABLE header
				// for the parent table, then the drop text, before ADD is appended.
				if(dropDdl != null && dropDdl.Length > 0)
				{
					Table t = newPK.Parent as Table;
					// If the parent is not a Table, ADD is appended straight after the drop text
					// with no separator.
					if( t != null) // Add extra stmt separator before new ALTER to account for drop
					{
						string tmpSch = "ALTER TABLE " + IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(t.SchemaName, t.Name,null);
						ret = "\r\n" + StatementSeparator + "\r\n";
						ret = ret + tmpSch + "\n\r" + dropDdl;
					}
				}
				ret = ret + " ADD " + this.GetCreateDDL(newPK);
				ret += "\r\n";
			}
			return ret;
		}

		public override string GetCreateDDL(IPrimaryKey dbObject)
		{
			string ret="";
			IBM.Data.Tools.BravoZa.PrimaryKey aKey = dbObject as IBM.Data.Tools.BravoZa.PrimaryKey;
			if(aKey!=null)
				ret=GetPKCodeGen(aKey);

			return ret;
		}
		
		private string GetPKCodeGen(IBM.Data.Tools.BravoZa.PrimaryKey pk)
		{
			string colString = "";
			string retVal = "";
			string errorStr = "";
			
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSPrimaryKey).TraceInfo);
                VsaiDB2Trace.FncEntry(512);
				// A null key yields null rather than an empty string.
				if(pk == null)
					return null;
					
			try
			{	
				// Both checks only collect messages, so the user sees every problem at once and
				// the DDL is still built to go with the exception.
				if(StringUtil.bIsStringValid(pk.Name) == false)
				{
					errorStr = errorStr + CNLS.loadString("USER_ERROR_PKEY_NO_NAME") + "\r\n";
					pk.Name = "";
				}
				if(pk.ListOfColumns == null || pk.ListOfColumns.Count <=0)
				{
					errorStr = errorStr + CNLS.loadString("USER_ERROR_PKEY_NO_COLUMNS") + "\r\n";
				}
				colString = pk.GetString();

				string constraintName = pk.Name;
				Table parentTable = pk.Parent as Table;
				// The constraint name is schema-qualified only when the parent table has a
				// non-empty schema.
				if (parentTable!=null && parentTable.SchemaName != null && parentTable.SchemaName.Length > 0)
				{
					constraintName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(parentTable.SchemaName, pk.Name ,null);
				}
				retVal = "\r\n\tCONSTRAINT " + constraintName + " PRIMARY KEY (" + colString + ")";
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPrimaryKey).TraceError,e.Message);
				VsaiDB2Trace.FncData(512, 1, e.Message);
				errorStr = errorStr + e.Message + "\r\n";
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPrimaryKey).TraceError,retVal);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSPrimaryKey).TraceInfo);
			
			// Validation problems are thrown together with the generated text so the caller can
			// still show it.
			if (errorStr!=null && errorStr.Length>0)
			{
				VsaiDB2Trace.FncData(512, 2, errorStr);
				VsaiDB2Trace.FncData(512, 3, retVal);
				throw new VSCreateDDLException(errorStr, retVal);
			}

			
			return retVal;
		}
        
	} // end of class PrimaryKeyI
}
