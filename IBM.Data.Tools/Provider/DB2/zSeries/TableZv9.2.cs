/*
 * Builds the catalog query that returns one row per table column, including sequence settings
 * where a column depends on a sequence, either for the current filter or for one named table. Both
 * GetDbObjectDetails overloads add a condition that drops columns whose HIDDEN value is P. They
 * then pass the text from QueryOnFilters to the base GetSQLCommand.
 */
using System;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class TableZv9 : TableZ
	{
		public TableZv9(VSConnection vsConnection) : base(vsConnection)
		{
			this.vsConnection = vsConnection;
			this.statementSeparator = Core.StatementSeparator;
		}

		public override VSCommand GetDbObjectDetails()
		{
			string filterCondition = null;
			if (base.Filter != null)
			{
				filterCondition = base.Filter.GetFilterString("tabschema", "tabname");
			}
			// Added after the filter text, so columns with HIDDEN equal to P are left out of the
			// list.
			filterCondition = (filterCondition == null || filterCondition.Trim().Length == 0) ? " where HIDDEN <> 'P' " : filterCondition + " and HIDDEN <> 'P' ";
			return base.GetSQLCommand(this.QueryOnFilters(filterCondition));
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are required; a null or empty schema or table name is traced and rejected
			// before any SQL is built.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// Single quotes are doubled so that a name such as O'NEIL becomes O''NEIL inside the
			// literal.
			string filterCondition = " where tabschema='" + schemaName.Replace("'", "''") + "' and tabname = '" + uniqueName.Replace("'", "''") + "'";
			filterCondition += " and HIDDEN <> 'P' ";
			return base.GetSQLCommand(this.QueryOnFilters(filterCondition));
		}

		/// <summary>
		/// Hides the base QueryOnFilters with new, so calls made from base-class code still reach
		/// the base version. The catalog select is wrapped as TEMP so the filter can use the output
		/// names TABSCHEMA, TABNAME and HIDDEN. COLNO is shifted to start at zero, so catalog
		/// column 1 becomes 0. The LEFT OUTER JOIN keeps columns with no sequence and gives them
		/// null INCREMENT, START and CACHE. The SYSTABLES join keeps only the table types from
		/// getTableTypeFilter.
		/// </summary>
		private new string QueryOnFilters(string filterCondition)
		{
			if (filterCondition == null)
			{
				filterCondition = "";
			}
			string tableTypeFilter = base.getTableTypeFilter();
			return string.Concat(new string[]
			{
				"SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, ",
				"UDSCHEMA, LENGTH, LENGTH2,  SCALE, SOURCETYPEID,  DATATYPEID, NULLS, ",
				"REMARKS , GENERATED, DEFAULT, TEXT  , INCREMENT, START, CACHE, IDENTITY, ISBINARYDATA, HIDDEN  ",
				"FROM (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS  TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, ",
				"TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS  LENGTH, ",
				"C.LENGTH2 AS LENGTH2, C.SCALE AS SCALE, SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS , ",
				" C.DEFAULTVALUE AS DEFAULT, C.DEFAULT AS GENERATED, C.DEFAULT AS IDENTITY, C.DEFAULTVALUE AS TEXT  , C.FOREIGNKEY AS ISBINARYDATA, SEQ.INCREMENT, SEQ.START, SEQ.CACHE, ",
				"C.HIDDEN  ",
				"FROM SYSIBM.SYSCOLUMNS C LEFT  OUTER JOIN TABLE ( SELECT SQD.DCREATOR, SQD.DNAME, ",
				"SQD.DCOLNAME, SQ.INCREMENT, SQ.START, SQ.CACHE  FROM   SYSIBM.SYSSEQUENCESDEP SQD, SYSIBM.SYSSEQUENCES SQ WHERE  SQ.SEQUENCEID =  SQD.BSEQUENCEID ",
				") SEQ ON (C.TBCREATOR=SEQ.DCREATOR AND C.TBNAME=SEQ.DNAME AND C.NAME=SEQ.DCOLNAME) ",
				" JOIN SYSIBM.SYSTABLES T ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN (",
				tableTypeFilter,
				")) ",
				" ",
				") AS TEMP ",
				filterCondition,
				" ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY "
			});
		}

		public string validationErrors = "";

		private VSConnection vsConnection;

		private string statementSeparator;

		private string msgTableDefNotExist = "";
	}
}
