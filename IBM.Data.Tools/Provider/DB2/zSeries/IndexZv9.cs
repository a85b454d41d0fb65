/*
 * Builds a DB2 for z/OS catalog query that lists the indexes on one table, with their key columns,
 * ordering, uniqueness, clustering, free space and first key-target details. GetDbObjectDetails
 * checks its arguments, builds a WHERE filter and passes it to getSQLDetails, which places it
 * ahead of the join conditions.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class IndexZv9:IndexZ
	{
		public IndexZv9(VSConnection vsConnection):base(vsConnection)

		{

		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName) 
		{
			// A null or empty schema or name is traced and rejected before any SQL is built.
			if( schemaName == null || schemaName.Length== 0 || uniqueName == null || uniqueName.Length == 0) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZDB2).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(620, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			string filter = string.Empty;
			// Single quotes are doubled, so O'Brien becomes 'O''Brien'. Matching on the table's
			// creator and name returns rows for every index on that table.
			filter = " where A.TBCREATOR='" + schemaName.Replace("'", "''") + "'" + "and A.TBNAME = '" + uniqueName.Replace("'", "''") + "'";
			return GetSQLCommand(getSQLDetails(filter));
		}

		
		private string getSQLDetails(string aFilter) {
			string sQLStatement = "";
			sQLStatement = "SELECT A.CREATOR as INDSCHEMA, A.NAME as INDNAME, A.TBCREATOR  as "   +
				"TABSCHEMA, A.TBNAME as TABNAME, A.UNIQUERULE,A.CLUSTERING,A.REMARKS,D.PCTFREE, " +
				"B.COLNAME,B.COLSEQ,B.ORDERING as COLORDER,C.TYPENAME, E.DERIVED_FROM " +
				"AS PATTERN, E.TYPENAME AS DATATYPE " +
				"FROM SYSIBM.SYSINDEXES A left outer join SYSIBM.SYSKEYTARGETS E " +
				"ON A.NAME = E.IXNAME AND A.CREATOR = E.IXSCHEMA AND E.KEYSEQ = 1, SYSIBM.SYSKEYS B, " +
				"SYSIBM.SYSCOLUMNS C, sysibm.sysindexpart D " +
				aFilter + " and  A.Creator = B.IXCREATOR and A.NAME=B.IXNAME and A.TBCREATOR = C.TBCREATOR and " +
				"A.TBNAME=C.TBNAME and B.COLNAME=C.NAME and A.Creator = D.IXCREATOR and A.NAME=D.IXNAME";

			return sQLStatement;
		}
	

	}
}
