/*
 * Builds catalog queries that return the key columns of every index on a table, and scripts index
 * changes as a drop followed by a create. Both queries join QSYS2.SYSINDEXES, QSYS2.SYSKEYS and
 * QSYS2.SYSCOLUMNS and append a caller's filter to their fixed join conditions. GetAlterDDL
 * compares old and new properties in a fixed order and emits text only when a compared property
 * differs. The detail table override adds missing columns and remaps the unique rule.
 */
using System;
using System.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	public class IndexI : VSIndexDB2
	{
		public IndexI(VSConnection vsConnection)
			: base(vsConnection)
		{			
			UIMaxLength = 128;			
		}

		#region GetIndexDetailsCommand

		/// <summary>
		/// Appended after each generated statement, so the drop and the create come out as separate
		/// statements, each ending in a line break and the shared separator.
		/// </summary>
		string ff = "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;

		/// <summary>
		/// Doubles single quotes so a value can be placed inside a SQL string literal.
		/// </summary>
		private static string escapeLiteral(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}
		
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
           
            // The clause begins with "and" because it extends the join conditions already in the
            // WHERE. uniqueName is matched against TABLE_NAME, so the result holds every index in
            // that schema on the named table, one row per key column.
            string whereClause = " and  t1.INDEX_SCHEMA='" + escapeLiteral(schemaName) + "' and t1.TABLE_NAME = '" + escapeLiteral(uniqueName) + "'"; ;
            return GetSQLCommand(get_VSIndexDetailsCmd(whereClause));
        }

            
		// 'VSINDEXDETAILS  - VSIndexCols +  VSIndexProps + VSINDEX
		private string get_VSIndexDetailsCmd(string whereClause)
		{
			string filter = (whereClause != null) ? whereClause : "";
			// A non-empty filter must start with AND. Sorting by schema and index name keeps all
			// key-column rows of one index together.
			return "SELECT  RTRIM(t1.INDEX_SCHEMA) as INDSCHEMA, t1.INDEX_NAME as INDNAME,RTRIM(t1.TABLE_SCHEMA) as TABSCHEMA, " +
			       "t1.TABLE_NAME as TABNAME,t1.IS_UNIQUE as UNIQUERULE, t1.LONG_COMMENT as REMARKS,t2.COlumn_name as COLNAME," +
				   "t2.ordinal_position as COLSEQ,t2.ordering as COLORDER,t3.Data_Type as TYPENAME    " +
			       "FROM QSYS2.SYSINDEXES t1, QSYS2.SYSKEYS t2, QSYS2.SYSCOLUMNS t3   " +
			       "where t1.Table_Name = t3.Table_Name and T1.Table_Schema = t3.Table_Schema and t2.Column_Name = t3.Column_Name and   " +
			       "t1.INDEX_SCHEMA= t2.INDEX_SCHEMA  and  t1.INDEX_NAME=t2.INDEX_NAME " +
			       filter + " Order By t1.INDEX_SCHEMA,t1.INDEX_NAME";
		}


        public override string GetAlterDDL(IIndex oldDbObject, IIndex newDbObject)
        {



            IBM.Data.Tools.BravoZa.ao oldIndex = (IBM.Data.Tools.BravoZa.ao)oldDbObject;
            IBM.Data.Tools.BravoZa.ao newIndex = (IBM.Data.Tools.BravoZa.ao)newDbObject;

            // Equal objects return an empty string without running any of the checks below.
            if (!oldIndex.Equals(newIndex))
            {

                bool bDropAndCreate = false;
                string dropStmt = "";
                string createStmt = "";

                // The checks stop at the first difference, and any difference leads to dropping
                // and recreating the index. If Equals reports a difference that none of these
                // checks covers, the flag stays false and the result is still empty.
                if (!oldIndex.Name.Equals(newIndex.Name))
                {
                    bDropAndCreate = true;
                }
                else if (!oldIndex.ReferencedTable.Equals(newIndex.ReferencedTable))
                {
                    bDropAndCreate = true;
                }
                else if (!(oldIndex.UniqueRule.Equals(newIndex.UniqueRule)))
                    bDropAndCreate = true;
                else if (!((oldIndex.AllowReverseScan ? "1" : "0") == (newIndex.AllowReverseScan ? "1" : "0")))
                    bDropAndCreate = true;
                else if ((IBM.Data.Tools.BravoZa.Index.ColumnCollection)oldIndex.Columns != (IBM.Data.Tools.BravoZa.Index.ColumnCollection)newIndex.Columns
					||!this.compareList(oldIndex.Columns, newIndex.Columns)
					)
                    bDropAndCreate = true;
                else if (((IBM.Data.Tools.BravoZa.Core)oldIndex).Comment == null)
                {
                    if (((IBM.Data.Tools.BravoZa.Core)newIndex).Comment != null)
                    {
                        bDropAndCreate = true;
                    }
                }
                else if (((IBM.Data.Tools.BravoZa.Core)newIndex).Comment == null)
                {
                    if (((IBM.Data.Tools.BravoZa.Core)oldIndex).Comment != null)
                    {
                        bDropAndCreate = true;
                    }
                }
                else if (((IBM.Data.Tools.BravoZa.Core)oldIndex).Comment != null && ((IBM.Data.Tools.BravoZa.Core)newIndex).Comment != null)
                {
                    if (!((IBM.Data.Tools.BravoZa.Core)oldIndex).Comment.Equals(((IBM.Data.Tools.BravoZa.Core)newIndex).Comment))
                    {
                        bDropAndCreate = true;
                    }
                }


                if (bDropAndCreate)
                {
                    // The output is always the drop and its separator, then the create and its
                    // separator.
                    dropStmt = GetDropDDL(oldIndex) + ff;
                    createStmt = GetCreateDDL(newIndex) + ff;

                }
                return dropStmt + createStmt;

            }
            else
            {
                return "";
            }

        }

		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			
			string whereClause = " and  t1.INDEX_SCHEMA='" + escapeLiteral(schemaName) + "' and t1.TABLE_NAME = '" + escapeLiteral(uniqueName) + "'"; ;
			// Same query and filter as GetDbObjectDetails, except the key column name is also
			// returned a second time as COLNAMES.
			return GetSQLCommand(
"SELECT  RTRIM(t1.INDEX_SCHEMA) as INDSCHEMA, t1.INDEX_NAME as INDNAME,RTRIM(t1.TABLE_SCHEMA) as TABSCHEMA, t1.TABLE_NAME as TABNAME,t1.IS_UNIQUE as UNIQUERULE, t1.LONG_COMMENT as REMARKS,t2.COlumn_name as COLNAME,  t2.COlumn_name as COLNAMES,  t2.ordinal_position as COLSEQ,t2.ordering as COLORDER,t3.Data_Type as TYPENAME    FROM QSYS2.SYSINDEXES t1, QSYS2.SYSKEYS t2, QSYS2.SYSCOLUMNS t3   where t1.Table_Name = t3.Table_Name and T1.Table_Schema = t3.Table_Schema and t2.Column_Name = t3.Column_Name and   t1.INDEX_SCHEMA= t2.INDEX_SCHEMA  and  t1.INDEX_NAME=t2.INDEX_NAME " + whereClause + " Order By t1.INDEX_SCHEMA,t1.INDEX_NAME");

		}

		#endregion//GetIndexDetailsCommand

		#region CustomizeDatatableDetails

		protected override void customizeVSDataTableDetails(ref DataTable dt)
		{
     
            // A freshly added UNIQUERULE column holds DBNull in every row. DBNull.ToString()
            // yields an empty string, so the mapping loop below leaves those rows unchanged.
            if (dt.Columns["UNIQUERULE"] == null)
            {
                dt.Columns.Add("UNIQUERULE");
            }
            
            if (dt.Columns["INDEXTYPE"] == null)
            {
                dt.Columns.Add("INDEXTYPE");
                foreach (DataRow row in dt.Rows)
                {
                    row["INDEXTYPE"] = "";
                }
            }

            // Only a value of exactly U becomes P. Any other value, including lowercase u, is kept
            // as it is.
            foreach (DataRow row in dt.Rows)
            {
                if (string.Compare(row["UNIQUERULE"].ToString(), "U") == 0)
                    row["UNIQUERULE"] = "P";
            }
        }

		#endregion //CustomizeDatatableDetails 
	}
}
