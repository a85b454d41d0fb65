/*
 * Builds the catalog queries that list Informix tables and their columns from informix.systables
 * and informix.syscolumns. GetDbObject and GetDbObjectDetails each come in two forms: a filtered
 * form that takes the folder's Filter through FilterClause, and a single-object form that builds
 * its own WHERE from the schema and name. getSQL and getSQLDetails wrap a given WHERE clause in
 * the select text and append their sort order after it. Table rows sort by name, then owner;
 * column rows sort by owner, table and column number.
 */
using System;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// The tables of an Informix database (systables rows of type T) and their columns, in the
	/// columns the tables folder and designer read (TABSCHEMA, TABNAME, TYPE, TBSPACE, COLCOUNT,
	/// REMARKS; column details as ViewIfx gives them for views).
	/// </summary>
	public class TableIfx : VSTableDB2
	{
		public TableIfx(VSConnection vsConnection)
			: base(vsConnection)
		{
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL literal, e.g. O'Neil becomes
		/// O''Neil; a null value concatenates as empty text.
		/// </summary>
		private static string quoteLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>The folder's filter on owner and name, made for Informix's lower-case catalog.</summary>
		private string FilterClause(string schemaColumn, string nameColumn)
		{
			string whereClause = null;
			if (this.Filter != null)
				whereClause = this.Filter.GetFilterString(schemaColumn, nameColumn);
			// With no filter, or a blank one, only the table-type condition remains, so every
			// table is listed.
			if (whereClause == null || whereClause.Trim().Length == 0)
				return " WHERE t.tabtype = 'T' ";
			// These are plain, case-sensitive substitutions over the whole clause, so every RTRIM
			// and every upper-case SYS is rewritten, text inside quoted values included.
			whereClause = whereClause.Replace("RTRIM", "TRIM");
			whereClause = whereClause.Replace("SYS", "sys");
			return whereClause + " and t.tabtype = 'T' ";
		}

		private VSCommand getSQL(string whereClause)
		{
			// The blank TBSPACE and REMARKS columns keep the result in the column set the readers
			// expect; order by 2, 1 sorts by TABNAME and then TABSCHEMA.
			return GetSQLCommand(" select TRIM(t.owner) as \"TABSCHEMA\", TRIM(t.tabname) as \"TABNAME\", t.tabtype as \"TYPE\", ' ' as \"TBSPACE\", "
				+ " t.ncols as \"COLCOUNT\", ' ' as \"REMARKS\" from informix.systables t " + whereClause + " order by 2, 1");
		}

		public override VSCommand GetDbObject()
		{
			return getSQL(FilterClause("TRIM(t.owner)", "TRIM(t.tabname)"));
		}

		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			return getSQL(" where TRIM(t.owner) = '" + quoteLiteral(schemaName) + "' and t.tabname = '" + quoteLiteral(uniqueName) + "' ");
		}

		public override VSCommand GetDbObjectDetails()
		{
			return GetSQLCommand(getSQLDetails(FilterClause("TRIM(t.owner)", "TRIM(t.tabname)")));
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Unlike GetDbObject(schemaName, uniqueName), this form traces and throws
			// ArgumentException for a null or empty name.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_IFX).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			return GetSQLCommand(getSQLDetails(" where TRIM(t.owner) = '" + quoteLiteral(schemaName) + "' and t.tabname = '" + quoteLiteral(uniqueName) + "' "));
		}

		/// <summary>
		/// One row per column, in column order. coltype holds the type code plus 256 for NOT NULL;
		/// collength packs precision * 256 + scale for DECIMAL and MONEY. SERIAL columns (6, 18, 53)
		/// are the identity columns.
		/// </summary>
		private string getSQLDetails(string whereClause)
		{
			// The join condition is appended with "and" after whereClause. Worked example for
			// DECIMAL(10,2): collength 2562 gives LENGTH 2562 / 256 = 10 and SCALE 2562 mod 256 =
			// 2. For coltypes 40 and 41 (296 and 297 when NOT NULL) with an extended id, the type
			// name comes from sysxtdtypes. KEYSEQ is '1' for any column listed in the primary
			// key's index parts; ABS lets negative part numbers match too.
			return "select TRIM(t.owner) as \"TABSCHEMA\", TRIM(t.tabname) as \"TABNAME\", TRIM(c.colname) as \"COLNAME\", c.colno as \"COLNO\", "
				+ " c.coltype as \"TYPESCHEMA\", "
				+ " (CASE WHEN (c.extended_id > 0 AND c.coltype IN (40, 296, 41, 297)) THEN (SELECT UPPER(x.name) FROM informix.sysxtdtypes x WHERE x.extended_id = c.extended_id) ELSE "
				+ " DECODE(MOD(c.coltype, 256), 0, 'CHAR', 1, 'SMALLINT', 2, 'INTEGER', 3, 'FLOAT', 4, 'SMALLFLOAT', 5, 'DECIMAL', 6, 'SERIAL', 7, 'DATE', 8, 'MONEY', "
				+ " 10, 'DATETIME', 11, 'BYTE', 12, 'TEXT', 13, 'VARCHAR', 14, 'INTERVAL', 15, 'NCHAR', 16, 'NVARCHAR', 17, 'INT8', 18, 'SERIAL8', "
				+ " 43, 'LVARCHAR', 45, 'BOOLEAN', 52, 'BIGINT', 53, 'BIGSERIAL', 'UNKNOWN') END) as \"TYPENAME\", "
				+ " (CASE WHEN MOD(c.coltype, 256) IN (5, 8) THEN CAST(c.collength / 256 AS INT) ELSE c.collength END) as \"LENGTH\", "
				+ " TRIM(t.owner) as \"UDSCHEMA\", ' ' as \"SOURCETYPE\", "
				+ " (CASE WHEN MOD(c.coltype, 256) IN (5, 8) THEN MOD(c.collength, 256) ELSE 0 END) as \"SCALE\", ' ' as \"CODEPAGE\", "
				+ " (CASE WHEN c.coltype > 255 THEN 'N' ELSE 'Y' END) as \"NULLS\", "
				+ " (CASE WHEN EXISTS (SELECT 1 FROM informix.sysconstraints k, informix.sysindexes i WHERE k.constrtype = 'P' AND k.tabid = c.tabid "
				+ "   AND i.idxname = k.idxname AND i.tabid = k.tabid AND c.colno IN (ABS(i.part1), ABS(i.part2), ABS(i.part3), ABS(i.part4), ABS(i.part5), ABS(i.part6), "
				+ "   ABS(i.part7), ABS(i.part8), ABS(i.part9), ABS(i.part10), ABS(i.part11), ABS(i.part12), ABS(i.part13), ABS(i.part14), ABS(i.part15), ABS(i.part16))) "
				+ "   THEN '1' ELSE '-1' END) as \"KEYSEQ\", "
				+ " (CASE WHEN MOD(c.coltype, 256) IN (6, 18, 53) THEN 'Y' ELSE 'N' END) as \"IDENTITY\", ' ' as \"REMARKS\" "
				+ " from informix.syscolumns c, informix.systables t " + whereClause + " and c.tabid = t.tabid order by 1, 2, 4";
		}
	}
}
