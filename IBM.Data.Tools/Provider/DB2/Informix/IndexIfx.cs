/*
 * Builds the SQL commands that read index metadata from the Informix catalog and hands each text
 * to the base GetSQLCommand. GetDbObject lists the key columns of every index, narrowed by the
 * optional Filter; GetDbObject(schema, table) lists one table's indexes, one row per index and no
 * columns; GetDbObjectDetails lists that table's key columns. The two table queries double single
 * quotes in their arguments with quoteLiteral, and both column queries share the text from
 * getSQLDetails.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// The indexes of an Informix database (sysindexes, whose part1..part16 name the key columns,
	/// negative when descending), in the columns the indexes folder and designer read.
	/// </summary>
	public class IndexIfx : VSIndexDB2
	{
		/// <summary>The key columns of an index: the column numbers its parts name.</summary>
		private const string Parts = "(ABS(i.part1), ABS(i.part2), ABS(i.part3), ABS(i.part4), ABS(i.part5), ABS(i.part6), ABS(i.part7), ABS(i.part8), "
			+ "ABS(i.part9), ABS(i.part10), ABS(i.part11), ABS(i.part12), ABS(i.part13), ABS(i.part14), ABS(i.part15), ABS(i.part16))";

		public IndexIfx(VSConnection vsConnection)
			: base(vsConnection)
		{
		}

		private static string quoteLiteral(string value)
		{
			// Doubling each quote keeps the value inside its SQL literal; for example, O'Brien
			// becomes O''Brien. A null passes through as null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// One row per key column, in key order. UNIQUERULE is P for the index of a primary key, U
		/// for another unique index and D for one that allows duplicates.
		/// </summary>
		private string getSQLDetails(string filter)
		{
			// The filter is appended straight after the IN condition, so it must be empty or begin
			// with " and". Parts may be negative, so ABS gives the column number. DECODE falls
			// back to 16 for any column that is not in parts 1 to 15. MOD 256 keeps the low byte
			// of coltype; for example, 258 gives 2, which is INTEGER. Index names that begin with
			// a space are excluded. The sort is by index schema, index name and COLSEQ, which is
			// column 14.
			return "select TRIM(i.owner) as \"INDSCHEMA\", TRIM(i.idxname) as \"INDNAME\", TRIM(t.owner) as \"TABSCHEMA\", TRIM(t.tabname) as \"TABNAME\", "
				+ " (CASE WHEN EXISTS (SELECT 1 FROM informix.sysconstraints k WHERE k.constrtype = 'P' AND k.idxname = i.idxname AND k.tabid = i.tabid) THEN 'P' ELSE i.idxtype END) as \"UNIQUERULE\", "
				+ " 'REG' as \"INDEXTYPE\", ' ' as \"IENAME\", ' ' as \"REMARKS\", 0 as \"PCTFREE\", 0 as \"MINPCTUSED\", 'N' as \"REVERSE_SCANS\", 1 as \"USER_DEFINED\", "
				+ " TRIM(c.colname) as \"COLNAME\", "
				+ " DECODE(c.colno, ABS(i.part1), 1, ABS(i.part2), 2, ABS(i.part3), 3, ABS(i.part4), 4, ABS(i.part5), 5, ABS(i.part6), 6, ABS(i.part7), 7, ABS(i.part8), 8, "
				+ " ABS(i.part9), 9, ABS(i.part10), 10, ABS(i.part11), 11, ABS(i.part12), 12, ABS(i.part13), 13, ABS(i.part14), 14, ABS(i.part15), 15, 16) as \"COLSEQ\", "
				+ " (CASE WHEN -c.colno IN (i.part1, i.part2, i.part3, i.part4, i.part5, i.part6, i.part7, i.part8, i.part9, i.part10, i.part11, i.part12, "
				+ " i.part13, i.part14, i.part15, i.part16) THEN 'D' ELSE 'A' END) as \"COLORDER\", "
				+ " DECODE(MOD(c.coltype, 256), 0, 'CHAR', 1, 'SMALLINT', 2, 'INTEGER', 3, 'FLOAT', 4, 'SMALLFLOAT', 5, 'DECIMAL', 6, 'SERIAL', 7, 'DATE', 8, 'MONEY', "
				+ " 10, 'DATETIME', 11, 'BYTE', 12, 'TEXT', 13, 'VARCHAR', 14, 'INTERVAL', 15, 'NCHAR', 16, 'NVARCHAR', 17, 'INT8', 18, 'SERIAL8', "
				+ " 43, 'LVARCHAR', 45, 'BOOLEAN', 52, 'BIGINT', 53, 'BIGSERIAL', 'UNKNOWN') as \"TYPENAME\" "
				+ " from informix.sysindexes i, informix.systables t, informix.syscolumns c "
				+ " where t.tabid = i.tabid and c.tabid = i.tabid and i.idxname not like ' %' and c.colno IN " + Parts + filter
				+ " order by 1, 2, 14";
		}

		public override VSCommand GetDbObject()
		{
			string filter = null;
			if (this.Filter != null)
				filter = this.Filter.GetFilterString("TRIM(t.owner)", "TRIM(t.tabname)", true);
			if (filter != null)
			{
				// The filter text from the base class is rewritten so RTRIM becomes TRIM and every
				// upper-case SYS becomes lower case.
				filter = filter.Replace("RTRIM", "TRIM");
				filter = filter.Replace("SYS", "sys");
			}
			// A null filter becomes an empty string, so no extra condition is added.
			return GetSQLCommand(getSQLDetails(filter ?? ""));
		}

		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_IFX).TraceError, "ArgumentException: GetDbObject");
				throw new ArgumentException("GetDbObject");
			}
			// Unlike getSQLDetails, UNIQUERULE is the raw idxtype, so a primary key's index is not
			// shown as P.
			return GetSQLCommand("select TRIM(i.owner) as \"INDSCHEMA\", TRIM(i.idxname) as \"INDNAME\", TRIM(t.owner) as \"TABSCHEMA\", TRIM(t.tabname) as \"TABNAME\", "
				+ " i.idxtype as \"UNIQUERULE\", 'REG' as \"INDEXTYPE\", ' ' as \"IENAME\", ' ' as \"REMARKS\" "
				+ " from informix.sysindexes i, informix.systables t where t.tabid = i.tabid and i.idxname not like ' %' "
				+ " and TRIM(t.owner) = '" + quoteLiteral(schemaName) + "' and t.tabname = '" + quoteLiteral(uniqueName) + "'");
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_IFX).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			return GetSQLCommand(getSQLDetails(" and TRIM(t.owner) = '" + quoteLiteral(schemaName) + "' and t.tabname = '" + quoteLiteral(uniqueName) + "'"));
		}
	}
}
