/*
 * Builds DB2 LUW catalog queries for indexes, where each row is one index column together with its
 * data type. The query shape depends on IsFeatureSupported(OneIndexRowPerIndexDB2_Version_9_7).
 * When the feature is supported, the query uses ANSI joins of SYSCAT.INDEXES, SYSCAT.INDEXCOLUSE
 * and SYSCAT.COLUMNS, plus an outer join to SYSIBM.SYSINDEXXMLPATTERNS that adds PATTERN and
 * DATATYPE. Otherwise it joins the three catalog views with conditions in the WHERE clause, so any
 * filter is appended after those conditions with a leading "and". GetDbObject(schema, name) is
 * separate: it reads SYSCAT.INDEXES alone and returns one row per index with COLNAMES.
 */
using System;
namespace IBM.Data.Tools.Provider.DB2.LUW
{
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Provider.Common;
    
    /// <summary>
    /// This class implements the IDbObject, IProperty interfaces to provide 
    /// information about Indexes
    /// </summary>
    public class IndexLUW : VSIndexDB2
    {
        /// <summary>
        /// constructor. Creates instances for other helper classes
        /// </summary>
        /// <param name="vsConnection"></param>
        public IndexLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection)
            : base(vsConnection) { }

        /// <summary>
        /// This method returns the query to get index details given the Index 
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // A null or empty schema or table name is traced and rejected before any query is
            // built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }
            string filter = "";
            // The filter names the table whose indexes are wanted. In the older query shape it
            // follows the fixed join conditions, so it needs a leading " and ". In the newer shape
            // it sits directly after "where" and must not have one. Both branches double single
            // quotes so the names stay inside their literals.
            if (!VsConnectionInst.IsFeatureSupported(ProviderFeature.OneIndexRowPerIndexDB2_Version_9_7))
            {
                filter = " and t1.tabschema='" + schemaName.Replace("'", "''") + "' and t1.tabname = '" + uniqueName.Replace("'", "''") + "'";
            }
            else
            {
                filter =  "  t1.tabschema='" + schemaName.Replace("'", "''") + "' and t1.tabname = '" + uniqueName.Replace("'", "''") + "'";
            }
            return GetSQLCommand( GetGetDbObjectDetailsQuery(filter) );
        }

         /// <summary>
        /// This method returns the query to get index details given the 
        /// Index Name and the Index Schema
        /// This is changed to return Index With Col names. Before we were anding 
        /// indname and indschema.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private string GetGetDbObjectDetailsQuery(string filter)
        {
            string finalFilter = "";
            
            // The feature test here must match the one in GetDbObjectDetails, or the filter prefix
            // and the query shape will not fit together.
            if (!VsConnectionInst.IsFeatureSupported(ProviderFeature.OneIndexRowPerIndexDB2_Version_9_7))
            {
                // The older shape uses comma joins with all join conditions in the WHERE clause,
                // and it has no PATTERN or DATATYPE columns.
                finalFilter = "SELECT  RTRIM(t1.INDSCHEMA) as INDSCHEMA, t1.INDNAME,RTRIM(t1.TABSCHEMA) as TABSCHEMA, t1.TABNAME,t1.UNIQUERULE, t1.INDEXTYPE, t1.IENAME, t1.REMARKS, t1.PCTFREE,t1.MINPCTUSED,t1.REVERSE_SCANS, t1.USER_DEFINED, t2.COLNAME,t2.COLSEQ,t2.COLORDER,t3.TYPENAME  FROM SYSCAT.INDEXES t1, SYSCAT.INDEXCOLUSE t2, SYSCAT.COLUMNS  t3  where " +
                              " t1.TABSCHEMA= t3.TABSCHEMA and t1.TABNAME=T3.TABNAME and t2.colName=t3.ColName and t1.INDSCHEMA = t2.INDSCHEMA" +
                              "  and  t1.INDNAME=t2.INDNAME " + filter;
            }
            else
            {
                // The left outer join to SYSIBM.SYSINDEXXMLPATTERNS keeps indexes that have no XML
                // pattern row; for those indexes PATTERN and DATATYPE come back null.
                finalFilter = "SELECT  RTRIM(t1.INDSCHEMA) as INDSCHEMA, t1.INDNAME,RTRIM(t1.TABSCHEMA) as TABSCHEMA, t1.TABNAME,t1.UNIQUERULE, t1.INDEXTYPE"
                    + ", t1.IENAME, t1.REMARKS, t1.PCTFREE,t1.MINPCTUSED,t1.REVERSE_SCANS, t1.USER_DEFINED, t2.COLNAME,t2.COLSEQ,t2.COLORDER,t3.TYPENAME"
                    + ",t4.PATTERN,t4.DATATYPE" +
                    " from SYSCAT.INDEXES t1 inner join SYSCAT.INDEXCOLUSE t2 on t1.INDSCHEMA = t2.INDSCHEMA" +
                              "  and t1.INDNAME=t2.INDNAME " +
                              "inner join  SYSCAT.COLUMNS t3 on  t1.TABSCHEMA= t3.TABSCHEMA and t1.TABNAME=T3.TABNAME and t2.colName=t3.ColName "+
                               "left outer join  SYSIBM.SYSINDEXXMLPATTERNS  t4  on t1.INDSCHEMA =t4.INDSCHEMA "+
                               " and  t1.INDNAME=t4.INDNAME " +
                               " where " + filter;
            }
            return finalFilter;
        }

        /// <summary>
        /// This method returns the query for getting all indexes from the CONN object
        // Changed to add Col names
        /// </summary>
        /// <returns></returns>
        public override VSCommand GetDbObject()
        {
            VSCommand c = null;
            string strFilter = null;
            // Both branches pass the same table columns to GetFilterString but a different third
            // argument. In this branch the resulting string is placed directly after " where ".
            if (VsConnectionInst.IsFeatureSupported(ProviderFeature.OneIndexRowPerIndexDB2_Version_9_7))
            {
                if (this.Filter != null)
                    strFilter = this.Filter.GetFilterString("t1.tabschema", "t1.tabname", false);
                c = GetSQLCommand("SELECT  RTRIM(t1.INDSCHEMA) as INDSCHEMA, t1.INDNAME,RTRIM(t1.TABSCHEMA) as TABSCHEMA, t1.TABNAME,t1.UNIQUERULE, t1.INDEXTYPE"
                    + ", t1.IENAME, t1.REMARKS, t1.PCTFREE,t1.MINPCTUSED,t1.REVERSE_SCANS, t1.USER_DEFINED, t2.COLNAME,t2.COLSEQ,t2.COLORDER,t3.TYPENAME"
                    +",t4.PATTERN,T4.DATATYPE" +
                    "  from SYSCAT.INDEXES t1 inner join SYSCAT.INDEXCOLUSE t2 on t1.INDSCHEMA = t2.INDSCHEMA" +
                              "  and t1.INDNAME=t2.INDNAME " +
                              "inner join  SYSCAT.COLUMNS t3 on  t1.TABSCHEMA= t3.TABSCHEMA and t1.TABNAME=T3.TABNAME and t2.colName=t3.ColName "+
                              "left outer join  SYSIBM.SYSINDEXXMLPATTERNS  t4  on t1.INDSCHEMA =t4.INDSCHEMA "+
                              " and  t1.INDNAME=t4.INDNAME " +
                              (string.IsNullOrEmpty(strFilter) ? "" : " where " + strFilter));
            }
            else 
            {
                // In this branch the filter string is appended after the fixed join conditions
                // instead of after "where".
                if (this.Filter != null)
                    strFilter = this.Filter.GetFilterString("t1.tabschema", "t1.tabname", true);
                c = GetSQLCommand("SELECT  RTRIM(t1.INDSCHEMA) as INDSCHEMA, t1.INDNAME,RTRIM(t1.TABSCHEMA) as TABSCHEMA, t1.TABNAME,t1.UNIQUERULE, t1.INDEXTYPE, t1.IENAME, t1.REMARKS, t1.PCTFREE,t1.MINPCTUSED,t1.REVERSE_SCANS, t1.USER_DEFINED, t2.COLNAME,t2.COLSEQ,t2.COLORDER,t3.TYPENAME  FROM SYSCAT.INDEXES t1, SYSCAT.INDEXCOLUSE t2, SYSCAT.COLUMNS  t3  where " +
                              " t1.TABSCHEMA= t3.TABSCHEMA and t1.TABNAME=T3.TABNAME and t2.colName=t3.ColName and t1.INDSCHEMA = t2.INDSCHEMA" +
                              "  and  t1.INDNAME=t2.INDNAME " + strFilter);
            }
            return c;
        }

        /// <summary>
        /// This method returns the query to get indexes from the Indexes 
        /// and Tables table based on Table schema and name
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObject");
            }

            // Unlike the detail query, this filter compares tabschema and tabname without RTRIM.
            string strFilter = " where tabschema='" + schemaName.Replace("'", "''") + "' and tabname = '" + uniqueName.Replace("'", "''") + "'";
            
            // Reads SYSCAT.INDEXES alone, so the result has one row per index, with its key
            // columns in COLNAMES rather than one row per column.
            return GetSQLCommand("SELECT RTRIM(INDSCHEMA) as INDSCHEMA, INDNAME,RTRIM(TABSCHEMA) as TABSCHEMA, TABNAME,COLNAMES, UNIQUERULE, INDEXTYPE, IENAME, REMARKS FROM SYSCAT.INDEXES " + strFilter);
        }    
    }
}
