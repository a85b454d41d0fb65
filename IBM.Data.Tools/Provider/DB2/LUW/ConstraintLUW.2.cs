/*
 * Builds the catalog query that fetches the check constraints of one table, with each constraint's
 * name, schema, table, remarks and text, and wraps it in a command through the inherited
 * GetSQLCommand. The filter made from the arguments is spliced into the middle of the fixed query
 * text.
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
	public class ConstraintLUW : VSConstraintDB2
	{
		
		public ConstraintLUW(VSConnection vsConnection):base(vsConnection){}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if ((schemaName == null || schemaName.Length==0) 
				|| (uniqueName == null || uniqueName.Length==0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_i).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData((int)LuwProviderFunc.CONSTRAINT_PROVIDER_GET_DB_OBJ_DET, (int)TraceType.trcTYPE_STR, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			// Single quotes are doubled so a name stays one SQL literal, for example A'B becomes
			// 'A''B'.
			string sqlfilter=" and a.TABSCHEMA='" +	schemaName.Replace("'", "''") + "' and a.TABNAME = '" + uniqueName.Replace("'", "''") + "'";
			
			return GetSQLCommand(getSQLDetails(sqlfilter));			

		}
		private string getSQLDetails(string aFilter)
		{
			// Rows from both catalog views are matched on constraint name, schema and table, and
			// the ORDER BY sorts them by table and then constraint.
			string sqlstr="SELECT a.ConstName, a.TabSchema, a.TabName, b.remarks, a.text  "+
				"FROM SysCat.Checks as a, Syscat.TabConst as b  "+
				"WHERE a.TabSchema = b.TabSchema AND a.TabName = b.TabName AND a.type = 'C' and b.type = 'K'  "+
				"AND a.ConstName = b.ConstName " +
				aFilter +
				"ORDER BY TabSchema, TabName, ConstName";

            
			return sqlstr;
		}		
	}
}
