using System;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.db2vcxml;
using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	public class UniqueKeyI : VSUniqueKeyDB2 
	{
		public UniqueKeyI(VSConnection vsConnection):base(vsConnection){
			// Key names on this server are limited to 128 characters in the designer.
			UIMaxLength=128;
		}
		public override IBM.Data.Tools.Provider.Common.VSCommand GetDbObjectDetails(string schemaName,string uniqueName)
		{
			if ((schemaName == null || schemaName.Length==0) 
				|| (uniqueName == null || uniqueName.Length==0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_i).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData((int)DB2iProviderFunc.UNIQUE_KEY_PROVIDER_GET_DB_OBJ_DET, (int)TraceType.trcTYPE_STR, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			// Single quotes are doubled so names with quotes stay inside the SQL literals; the
			// filter starts with WHERE because it follows the derived table.
			string sqlfilter=" where TABSCHEMA ='" + schemaName.Replace("'", "''") + "'and TABNAME = '" + uniqueName.Replace("'", "''") + "'";
			
			return GetSQLCommand(getSQLDetails(sqlfilter));
			
		}
		
		private string getSQLDetails(string aFilter){
			// Keys are read from the QSYS2 catalog; the outer join to SYSCOLUMNS keeps key columns
			// even when no column row matches, leaving type and identity null.
			string selectFrom="SELECT CONSTNAME, TABSCHEMA, TABNAME, COLNAME, COLSEQ, IDENTITY_GENERATION, TYPENAME "+
				"FROM (SELECT a.CONSTRAINT_NAME AS CONSTNAME, "+ 
				" a.CONSTRAINT_SCHEMA AS TABSCHEMA, a.TABLE_NAME AS TABNAME, "+ 
				" a.COLUMN_NAME AS COLNAME, a.ORDINAL_POSITION AS COLSEQ "+  
				" , c.DATA_TYPE as TYPENAME, c.IDENTITY_GENERATION "+  
				"  FROM QSYS2.SYSKEYCST a "+ 
				"JOIN QSYS2.SYSCST b ON ( "+ 
				"a.CONSTRAINT_NAME = b.CONSTRAINT_NAME AND "+ 
				" a.CONSTRAINT_SCHEMA = b.CONSTRAINT_SCHEMA AND "+ 
				" b.CONSTRAINT_TYPE = 'UNIQUE'  AND "+ 
				" a.TABLE_NAME = b.TABLE_NAME AND "+ 
				" a.TABLE_SCHEMA = b.TABLE_SCHEMA "+ 
				") "+ 
				"LEFT OUTER JOIN QSYS2.SYSCOLUMNS c ON "+ 
				" ( "+ 
				"a.TABLE_NAME = c.TABLE_NAME AND "+ 
				" a.TABLE_SCHEMA = c.TABLE_SCHEMA  AND "+ 
				"a.COLUMN_NAME = c.COLUMN_NAME  "+ 
				") "+ 
				") "+ 
				"AS TEMP ";
            
			// Ordering by constraint then column sequence keeps each key's columns together and in
			// key order.
			string orderBy=" ORDER BY CONSTNAME , COLSEQ";
            
			return selectFrom+ aFilter +orderBy;
		}
		
		/// <summary>
		/// Overridden so the schema-qualified GetUKCodeGen of this class is used; the base method
		/// is not virtual.
		/// </summary>
		public override string GetCreateDDL(IBM.Data.Tools.BravoZa.IUniqueKey dbObject)
		{
			string vsTraceStr = "";
			IBM.Data.Tools.BravoZa.UniqueKey uk=dbObject as IBM.Data.Tools.BravoZa.UniqueKey;
			if(uk!=null){
				vsTraceStr =  this.GetUKCodeGen(uk);
			}
			return vsTraceStr;
		}

		/// <summary>
		/// Return Create UniqueKey DDL String
		/// </summary>
		public string GetUKCodeGen(IBM.Data.Tools.BravoZa.UniqueKey uk)
		{
			string vsTraceStr = null;
			String errList="";
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
			VsaiDB2Trace.FncEntry((int)DB2iProviderFunc.UNIQUE_KEY_PROVIDER_PRODUCE_CREATE_DDL);

			try
			{
				if(uk==null) return null;
				if(!StringUtil.bIsStringValid(uk.Name))
				{
					errList=errList + CNLS.loadString("USER_ERROR_UKEY_NO_NAME")+"\r\n";
					uk.Name="";
				}

				if(uk.ListOfColumns==null || uk.ListOfColumns.Count <=0)
				{
					errList=errList+ CNLS.loadString("USER_ERROR_UKEY_NO_COLUMNS")+"\r\n";
				}
				string cols= uk.GetString();
				
				string ukeyName=uk.Name;
				//195502 the constraint and unique key should have schema.name.
				Table t=uk.Parent as Table;
				if(t!=null && t.SchemaName!=null && t.SchemaName.Length !=0){
					ukeyName= IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(t.SchemaName, uk.Name,null);
				}

				if (cols == null) return null;
				vsTraceStr = "\r\n\tCONSTRAINT "+ukeyName+" UNIQUE (" + cols + ")";
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, ex.Message);
				VsaiDB2Trace.FncData((int)DB2iProviderFunc.UNIQUE_KEY_PROVIDER_PRODUCE_CREATE_DDL, (int)TraceType.trcTYPE_STR, ex.Message);
				errList=errList + ex.Message + "\r\n";
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, vsTraceStr);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);

			if ((errList != null)&&(errList.Length != 0))
			{
				VsaiDB2Trace.FncData((int)DB2iProviderFunc.UNIQUE_KEY_PROVIDER_PRODUCE_CREATE_DDL, 2, errList);
				// The collected errors are thrown with whatever text was built.
				throw new VSCreateDDLException(errList, vsTraceStr);
			}
			
			
			return vsTraceStr;
		}


	}
}
