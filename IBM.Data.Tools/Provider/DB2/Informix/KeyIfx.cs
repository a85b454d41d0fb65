using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// The columns of a table's primary key (sysconstraints type P, its index's parts), in the
	/// columns the key providers read: CONSTNAME, TABSCHEMA, TABNAME, DEFINER, TYPE, REMARKS,
	/// COLNAME, COLSEQ, TYPENAME.
	/// </summary>
	public class PrimaryKeyIfx : VSPrimaryKeyDB2
	{
		public PrimaryKeyIfx(VSConnection vsConnection)
			: base(vsConnection)
		{
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_IFX).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			return GetSQLCommand(KeyColumns.SQL("P", schemaName, uniqueName));
		}
	}

	/// <summary>The columns of a table's unique keys (sysconstraints type U), as PrimaryKeyIfx gives them.</summary>
	public class UniqueKeyIfx : VSUniqueKeyDB2
	{
		public UniqueKeyIfx(VSConnection vsConnection)
			: base(vsConnection)
		{
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_IFX).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			return GetSQLCommand(KeyColumns.SQL("U", schemaName, uniqueName));
		}
	}

	internal static class KeyColumns
	{
		/// <summary>One row per key column of the table's constraints of the type, in key order.</summary>
		internal static string SQL(string constraintType, string schemaName, string tableName)
		{
			return "select TRIM(k.constrname) as \"CONSTNAME\", TRIM(t.owner) as \"TABSCHEMA\", TRIM(t.tabname) as \"TABNAME\", TRIM(k.owner) as \"DEFINER\", "
				+ " k.constrtype as \"TYPE\", ' ' as \"REMARKS\", TRIM(c.colname) as \"COLNAME\", "
				+ " DECODE(c.colno, i.part1, 1, i.part2, 2, i.part3, 3, i.part4, 4, i.part5, 5, i.part6, 6, i.part7, 7, i.part8, 8, "
				+ " i.part9, 9, i.part10, 10, i.part11, 11, i.part12, 12, i.part13, 13, i.part14, 14, i.part15, 15, 16) as \"COLSEQ\", "
				+ " DECODE(MOD(c.coltype, 256), 0, 'CHAR', 1, 'SMALLINT', 2, 'INTEGER', 3, 'FLOAT', 4, 'SMALLFLOAT', 5, 'DECIMAL', 6, 'SERIAL', 7, 'DATE', 8, 'MONEY', "
				+ " 10, 'DATETIME', 11, 'BYTE', 12, 'TEXT', 13, 'VARCHAR', 14, 'INTERVAL', 15, 'NCHAR', 16, 'NVARCHAR', 17, 'INT8', 18, 'SERIAL8', "
				+ " 43, 'LVARCHAR', 45, 'BOOLEAN', 52, 'BIGINT', 53, 'BIGSERIAL', 'UNKNOWN') as \"TYPENAME\" "
				+ " from informix.sysconstraints k, informix.sysindexes i, informix.systables t, informix.syscolumns c "
				+ " where k.constrtype = '" + constraintType + "' and i.idxname = k.idxname and i.tabid = k.tabid and t.tabid = k.tabid and c.tabid = k.tabid "
				+ " and c.colno IN (i.part1, i.part2, i.part3, i.part4, i.part5, i.part6, i.part7, i.part8, i.part9, i.part10, i.part11, i.part12, "
				+ " i.part13, i.part14, i.part15, i.part16) "
				+ " and TRIM(t.owner) = '" + schemaName.Replace("'", "''") + "' and t.tabname = '" + tableName.Replace("'", "''") + "' "
				+ " order by 1, 8";
		}
	}

	/// <summary>
	/// The dbspaces of the server (sysmaster:sysdbspaces), in the columns the tablespaces folder
	/// reads.
	/// </summary>
	public class TablespaceIfx : VSTablespace
	{
		public TablespaceIfx(VSConnection vsConnection)
			: base(vsConnection)
		{
		}

		public override VSCommand GetDbObject()
		{
			return GetSQLCommand("select TRIM(d.name) as \"TBSPACE\", 'D' as \"TBSPACETYPE\", 'A' as \"DATATYPE\", 0 as \"EXTENTSIZE\", 0 as \"PREFETCHSIZE\", "
				+ " 0 as \"OVERHEAD\", 0 as \"TRANSFERRATE\", ' ' as \"NGNAME\", 0 as \"BUFFERPOOLID\", ' ' as \"BPNAME\", ' ' as \"REMARKS\", "
				+ " d.dbsnum as \"TBSPACEID\", d.pagesize as \"PAGESIZE\" from sysmaster:sysdbspaces d order by 1");
		}
	}
}
