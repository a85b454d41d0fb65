/*
 * Reads the foreign keys of one table from the catalog and turns catalog rule codes into DDL rule
 * words. GetDbObjectDetails checks its arguments, builds a quoted table filter and passes the
 * query from getSQLDetails to the inherited GetSQLCommand. The two Convert overrides map a rule
 * code's first character to text and fall back to an empty string for unknown codes, blank input
 * or any exception.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class ForeignKeyLUW : VSForeignKeyDB2
	{
		public ForeignKeyLUW(VSConnection vsConnection) : base(vsConnection){}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Null or empty arguments are traced on both trace channels and then rejected with an
			// ArgumentException.
			if ((schemaName == null || schemaName.Length==0) 
				|| (uniqueName == null || uniqueName.Length==0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_i).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData((int)LuwProviderFunc.FOREIGN_KEY_PROVIDER_GET_DB_OBJ_DET, (int)TraceType.trcTYPE_STR, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			string sqlfilter=" and a.tabschema='"+schemaName.Replace("'", "''")+"' and a.tabname = '" + uniqueName.Replace("'", "''") + "'";
			
			return GetSQLCommand(getSQLDetails(sqlfilter));			
		}

		private string getSQLDetails(string aFilter)
		{
			// The inner select pairs each foreign key with its own key columns and applies the
			// table filter; the outer select joins each of those columns to the referenced key's
			// column at the same sequence. For example, a key on (C1, C2) referencing (P1, P2)
			// gives the rows C1 with P1 at sequence 1 and C2 with P2 at sequence 2.
			string sqlstr="SELECT T1.CONSTNAME, T1.TABSCHEMA, T1.TABNAME, " +
                          " T1.REFTABSCHEMA, T1.REFTABNAME, T1.REFKEYNAME, T1.DELETE_RULE," +
				          "T1.UPDATE_RULE,  T1.FKCOLUMN_NAME ,T1.FKCOLSEQ, T2.COLNAME as " +
                          "PKCOLUMN_NAME ,T2.COLSEQ  as PKCOLSEQ " +
                          "FROM (SELECT a.CONSTNAME, a.TABSCHEMA, a.TABNAME, a.REFKEYNAME, " +
                          " a.REFTABSCHEMA, a.REFTABNAME, a.DELETERULE as DELETE_RULE," +
                          "a.UPDATERULE as UPDATE_RULE,  b.COLNAME as FKCOLUMN_NAME ," +
                          "b.COLSEQ as FKCOLSEQ FROM " +
                          " SysCat.REFERENCES a ,SYsCAT.KEYCOLUSE b  " +
                          "where (a.CONSTNAME = b.CONSTNAME and a.TABSCHEMA = b.TABSCHEMA " +
                          " and a.TABNAME = b.TABNAME " + aFilter + " )" +
                          ") AS T1, SYSCAT.KEYCOLUSE T2 " +
                          " where (T1.REFTABSCHEMA = T2.TABSCHEMA and " +
                          " T1.REFTABNAME = T2.TABNAME and T1.FKCOLSEQ=T2.COLSEQ and T1.REFKEYNAME = T2.CONSTNAME )";
			// Sorting by constraint and then sequence keeps each key's column pairs together and
			// in order.
			string sqlstr2=" ORDER BY T1.TABSCHEMA, T1.TABNAME, T1.CONSTNAME, T1.FKCOLSEQ";
			return sqlstr + sqlstr2;
		}


		public override string ConvertOnDeleteRuleToString(string catalogStr)
		{
			string deleteRule = String.Empty;
			try
			{
				if (catalogStr == null || catalogStr.Trim().Length == 0)
					return deleteRule;
				char[] values = catalogStr.ToCharArray();
				// Only the first character is read, and it is not trimmed, so " C" gives an empty
				// string while "CASCADE" gives CASCADE. B and unknown codes also give an empty
				// string.
				switch (values[0])
				{
					case 'A':
						deleteRule = "NO ACTION";
						break;
					case 'C':
						deleteRule = "CASCADE";
						break;
					case 'N':
						deleteRule = "SET NULL";
						break;
					case 'R':
						deleteRule = "RESTRICT";
						break;
					case 'B' :
					default:
						deleteRule = "";
						break;
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "Error converting onDelete to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, ex.Message);
				VsaiDB2Trace.FncData((int)LuwProviderFunc.DeleteRuleDb2LUW, 1, ex.Message); 
			}
			return deleteRule;
		}

		public override string ConvertOnUpdateRuleToString(string catalogStr)
		{
			string updateRule = String.Empty;
			try
			{
				if (catalogStr == null || catalogStr.Trim().Length == 0)
					return updateRule;
				char[] values = catalogStr.ToCharArray();
				// Only A and R are recognised here; every other code, including C and N, yields an
				// empty string.
				switch (values[0])
				{
					case 'A':
						updateRule = "NO ACTION";
						break;
					case 'R':
						updateRule = "RESTRICT";
						break;
					default :
						updateRule = "";
						break;
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "Error converting onUpdate to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, ex.Message);
				VsaiDB2Trace.FncData((int)LuwProviderFunc.UpdateRuleDb2LUW, 1, ex.Message); 
			}
			return updateRule;
		}
	}
}
