/*
 * Builds the queries that list the indexes of one table, then reshapes the result table. Each
 * query joins SYSINDEXES to its key columns, the column types and the index partitions. Both query
 * methods reject a null or empty schema or table name and escape the two names into the WHERE
 * clause. customizeVSDataTableDetails runs after the base class has adjusted the table. It makes
 * COLSEQ zero based, sets UNIQUERULE on rows lacking it and adds an empty INDEXTYPE column when that
 * column is missing.
 */
using System;
using System.Data;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace  IBM.Data.Tools.Provider.DB2.zSeries
{
	public class IndexZ : VSIndexDB2
	{
// Constructor Index
		public IndexZ( VSConnection vsConnection ) : base( vsConnection )
		{
		}

		public override VSCommand GetDbObjectDetails(string schemaName,string uniqueName)
		{

			#region validate arguments
			// Both names are required: a null or empty one is traced and raised as
			// ArgumentException before any SQL is built.
			if (schemaName == null || schemaName.Length <= 0 || uniqueName == null || uniqueName.Length <= 0){
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCatalog_DM).TraceError,
					"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			#endregion

			// The filter opens the WHERE clause, and GetString appends the join conditions after
			// it with "and", so it has to start with where.
			string filter =" where A.TBCREATOR='"
				+ EscapeLiteral(schemaName) + "'"
				+ "and A.TBNAME = '"
				+ EscapeLiteral(uniqueName) + "'";
			return GetSQLCommand(GetString(filter));
		}

		/// <summary>
		/// Returns the SQL string for the index details
		/// </summary>
		/// <param name="m_RemFilter">Where clause selecting the table</param>
		/// <returns></returns>
		private string GetString(string m_RemFilter)
		{
			string sqlString ="";
			// Each row is one key column of one index, with its type from SYSCOLUMNS and PCTFREE
			// from SYSINDEXPART. Because partitions join only on index creator and name, an index
			// with several partitions repeats each key column once per partition.
			sqlString = "SELECT A.CREATOR as INDSCHEMA, A.NAME as INDNAME,"
				+ " A.TBCREATOR  as TABSCHEMA, A.TBNAME as TABNAME,"
				+ " A.UNIQUERULE,A.CLUSTERING,A.REMARKS,D.PCTFREE,"
				+ " B.COLNAME,B.COLSEQ,"
				+ "B.ORDERING as COLORDER,C.TYPENAME"
				+ " FROM SYSIBM.SYSINDEXES A,"
				+ " SYSIBM.SYSKEYS B, SYSIBM.SYSCOLUMNS C, sysibm.sysindexpart D "
				+ m_RemFilter
				+ " and "
				+ " A.Creator = B.IXCREATOR and A.NAME=B.IXNAME"
				+ " and A.TBCREATOR = C.TBCREATOR and A.TBNAME=C.TBNAME and B.COLNAME=C.NAME"
				+ " and A.Creator = D.IXCREATOR and A.NAME=D.IXNAME";
			return sqlString;
		}

		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (dt!=null)
			{
				// The base class adjusts the table first; the steps below add a column only when
				// it is still missing.
				base.customizeVSDataTableDetails(ref dt);

				// Add COLSEQ if not present
				if (dt.Columns["COLSEQ"] == null)
					dt.Columns.Add("COLSEQ");
				// Make COLSEQ zero based
				if (dt.Columns["COLSEQ"] != null)
				{
					foreach (DataRow colRow in dt.Rows)
					{
						if (colRow.IsNull("COLSEQ"))
						{
							colRow["COLSEQ"] = -1;
						}
						else
						{
							try
							{
								// Only positive values are lowered by one, so 1 becomes 0 and 3
								// becomes 2, while 0 and negative values stay as they are. A value
								// that fails to convert is traced and left unchanged.
								int colSeq = Convert.ToInt32(colRow["COLSEQ"]);
								if (colSeq > 0)
								{
									colSeq--;
									colRow["COLSEQ"] = colSeq;
								}
							}
							catch (Exception e)
							{
								VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCatalog_DM).TraceError,
									"Decrementing 390 colseq failed: " + e.Message);
							}
						}
					}
				}
				
				// Add UNIQUERULE if not present
				if(dt.Columns["UNIQUERULE"] == null)
					dt.Columns.Add("UNIQUERULE");
				// (Defect # 26225 - Index type Unique Primary is not handled for z/OS(v7))
				if (dt.Columns["UNIQUERULE"] != null)
				{
					foreach (DataRow drw in dt.Rows)
					{
						// A row without a value gets P; values from the catalog are kept.
						if (drw.IsNull("UNIQUERULE"))
							drw["UNIQUERULE"] = "P";
					}
				}

				// Add INDEXTYPE if not present
				if (dt.Columns["INDEXTYPE"] ==  null)
				{
					// The new column is filled with empty strings, so every row holds a value for
					// INDEXTYPE.
					dt.Columns.Add("INDEXTYPE");
					if (dt.Columns["INDEXTYPE"] != null)
					{
						foreach (DataRow drow in dt.Rows)
						{
							drow["INDEXTYPE"] = "";
						}
					}
				}
			}
			else
				throw new ArgumentException("customizeVSDataTable");
		}

		/// <summary>
		/// Returns the command that fetches the indexes of a table
		/// </summary>
		/// <param name="schemaName">Table schema name</param>
		/// <param name="uniqueName">Table name</param>
		/// <returns></returns>
		public override VSCommand GetDbObject(string schemaName,string uniqueName)
		{
			#region validate arguments
			if (schemaName == null || schemaName.Length <= 0 || uniqueName == null || uniqueName.Length <= 0){
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCatalog_DM).TraceError,
					"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			#endregion

			string sqlString;
			string filter =" where a.TBCREATOR='"
				+ EscapeLiteral(schemaName) + "'"
				+ "and a.TBNAME = '"
				+ EscapeLiteral(uniqueName) + "'";
			sqlString="" ;
			// Uses the same join as GetString, and also returns B.COLNAME a second time as
			// COLNAMES.
			sqlString="SELECT A.CREATOR as INDSCHEMA," +
				" A.NAME as INDNAME, " +
				" A.TBCREATOR  as TABSCHEMA," +
				" A.TBNAME as TABNAME," +
				" A.UNIQUERULE, " +
				" A.CLUSTERING,A.REMARKS,D.PCTFREE," +
				" B.COLNAME," +
				" B.COLNAME as COLNAMES," +
				"B.COLSEQ, " +
				" B.ORDERING as COLORDER," +
				"C.TYPENAME" +
                " FROM SYSIBM.SYSINDEXES A, " +
				" SYSIBM.SYSKEYS B, SYSIBM.SYSCOLUMNS C, sysibm.sysindexpart D  " +
				filter +
				" and " +
				" A.Creator = B.IXCREATOR and A.NAME=B.IXNAME" +
				" and " +
				" A.TBCREATOR = C.TBCREATOR and A.TBNAME=C.TBNAME and B.COLNAME=C.NAME " +
				" and A.Creator = D.IXCREATOR and A.NAME=D.IXNAME";
			return GetSQLCommand(sqlString);
		}

		// Doubles single quotes so a value can be placed inside an SQL string literal
		private static string EscapeLiteral(string value)
		{
			// A null value stays null; a'b becomes a''b.
			return (value == null) ? null : value.Replace("'", "''");
		}
	}
}
