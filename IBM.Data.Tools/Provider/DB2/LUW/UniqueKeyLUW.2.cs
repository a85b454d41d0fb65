/*
 * Builds the catalog query that lists the unique-key columns of one table with their type names,
 * rejecting null or empty arguments first, and wraps the query in a command through the inherited
 * GetSQLCommand.
 */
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
namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class UniqueKeyLUW : VSUniqueKeyDB2
	{
		public UniqueKeyLUW(VSConnection vsConnection):base(vsConnection){}

		public override VSCommand GetDbObjectDetails(string schemaName,string uniqueName)
		{
			if ((schemaName == null || schemaName.Length==0) 
				|| (uniqueName == null || uniqueName.Length==0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_i).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData((int)LuwProviderFunc.UNIQUE_KEY_PROVIDER_GET_DB_OBJ_DET, (int)TraceType.trcTYPE_STR, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			// uniqueName is matched against TABNAME, so it selects a table rather than a single
			// key.
			string sqlfilter=" and a.TABSCHEMA='" +	schemaName.Replace("'", "''") + "'and a.TABNAME = '" + uniqueName.Replace("'", "''") + "'";
			
			return GetSQLCommand(getSQLDetails(sqlfilter));			

		}
		private string getSQLDetails(string aFilter)
		{
			// Only constraints of type U are kept, so a table with several unique keys returns the
			// columns of all of them, grouped by constraint and then column sequence.
			string sqlstr1="SELECT a.CONSTNAME, a.TABSCHEMA, a.TABNAME, "+
				" a.DEFINER, a.TYPE, a.REMARKS, b.COLNAME, b.COLSEQ, c.TYPENAME "+
				" FROM SysCat.TABCONST a, SysCat.KEYCOLUSE b , SysCat.COLUMNS c"+
				" WHERE a.TABSCHEMA = b.TABSCHEMA AND "+
				" a.TABNAME = b.TABNAME "+
				" AND "+
				" a.CONSTNAME = b.CONSTNAME"+
				" AND a.TYPE IN ('U') "+
				"AND b.TABSCHEMA = c.TABSCHEMA AND b.TABNAME = c.TABNAME AND b.COLNAME = c.COLNAME " ;
			string sqlstr2="  ORDER BY a.CONSTNAME, COLSEQ";
			return sqlstr1+aFilter + sqlstr2;
		}
	}
}
