using System;
using System.Data.Common;
using IBM.Data.DB2;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
   /// <summary>
   /// Description for IndexLUW.
   /// </summary>
   public class IndexLUW : VSIndexDB2
   {
      /// <summary>
      /// Every catalog query here runs through the connection passed to the base class.
      /// </summary>
      public IndexLUW(VSConnection vsConnection): base(vsConnection) { }

      /// <summary>
      /// Builds the per-column detail query for every index on one table; both names must be
      /// non-empty or an ArgumentException is thrown after tracing.
      /// </summary>
      public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
      {

         if (schemaName == null || schemaName.Length == 0 || uniqueName == null ||
             uniqueName.Length == 0)
         {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.LUWProvider).TraceError,
                                "ArgumentException: GetDbObjectDetails");

            VsaiDB2Trace.FncData(560, 1,
                                 "ArgumentException: GetDbObjectDetails");

            throw new ArgumentException("GetDbObjectDetails");
         }

         // Doubling single quotes keeps a name inside its SQL literal, so O'Brien becomes
         // O''Brien.
         string safeSchema = schemaName.Replace("'", "''");
         string safeName = uniqueName.Replace("'", "''");

         string sFilter="";
         // On v91LUW servers the detail query ends in a bare "where", so this filter must not
         // start with "and".
         if (VsConnectionInst.IsFeatureSupported(ProviderFeature.v91LUW))
         {
            sFilter = "  t1.tabschema='" + safeSchema + "' and t1.tabname = '" + safeName + "'";
         }
         else
         {
            // The older query already ends in join conditions, so this filter must begin with
            // "and" to extend them.
            sFilter = " and t1.tabschema='" + safeSchema + "' and t1.tabname = '" + safeName + "'";
         }

         return GetSQLCommand(getSQLDetails(sFilter));
      }

      /// <summary>
      /// The filter is appended as-is, so its leading "and" or lack of one must match the branch
      /// chosen by the same feature test.
      /// </summary>
      private string getSQLDetails(string aFilter)
      {
         string sSQL="";
         // The v91LUW form left-joins SYSIBM.SYSINDEXXMLPATTERNS, adding PATTERN and DATATYPE
         // columns. Indexes with no XML pattern still appear, with nulls there.
         if (VsConnectionInst.IsFeatureSupported(ProviderFeature.v91LUW))
         {
             sSQL = "SELECT "
			 + " RTRIM(t1.INDSCHEMA) as INDSCHEMA,"
			 + " t1.INDNAME,"
			 + "RTRIM(t1.TABSCHEMA) as TABSCHEMA,"
			 + " t1.TABNAME,"
			 + "t1.UNIQUERULE,"
			 + " t1.INDEXTYPE,"
			 + " t1.IENAME,"
			 + " t1.REMARKS,"
			 + " t1.PCTFREE,"
			 + "t1.MINPCTUSED,"
			 + "t1.REVERSE_SCANS,"
	         + " t1.USER_DEFINED,"
	         + " t2.COLNAME,"
	         + "t2.COLSEQ,"
	         + "t2.COLORDER,"
	         + "t3.TYPENAME,"
	         + "t4.PATTERN,"
	         + "t4.DATATYPE"
	         + " from SYSCAT.INDEXES t1"
	         + " inner join SYSCAT.INDEXCOLUSE t2"
	         + " on t1.INDSCHEMA = t2.INDSCHEMA "
	         + " and t1.INDNAME=t2.INDNAME"
	         + " inner join  SYSCAT.COLUMNS t3"
	         + " on  t1.TABSCHEMA= t3.TABSCHEMA"
	         + " and t1.TABNAME=T3.TABNAME"
	         + " and t2.colName=t3.ColName"
	         + " left outer join  SYSIBM.SYSINDEXXMLPATTERNS  t4 "
	         + " on t1.INDSCHEMA =t4.INDSCHEMA "
	         + " and  t1.INDNAME=t4.INDNAME "
	         + " where " + aFilter;
         }
         else
         {
             // Without v91LUW the pattern table is not queried, so rows have two fewer columns,
             // and readers must not expect PATTERN or DATATYPE.
             sSQL = "SELECT "
			 + " RTRIM(t1.INDSCHEMA) as INDSCHEMA,"
			 + " t1.INDNAME,"
			 + "RTRIM(t1.TABSCHEMA) as TABSCHEMA,"
			 + " t1.TABNAME,"
			 + "t1.UNIQUERULE,"
			 + " t1.INDEXTYPE,"
			 + " t1.IENAME,"
			 + " t1.REMARKS,"
			 + " t1.PCTFREE,"
			 + "t1.MINPCTUSED,"
			 + "t1.REVERSE_SCANS,"
			 + " t1.USER_DEFINED,"
			 + " t2.COLNAME,"
			 + "t2.COLSEQ,"
			 + "t2.COLORDER,"
			 + "t3.TYPENAME "
			 + " FROM SYSCAT.INDEXES t1, SYSCAT.INDEXCOLUSE t2, SYSCAT.COLUMNS  t3 " 
			 + " where "
			 + " t1.TABSCHEMA= t3.TABSCHEMA"
			 + " and t1.TABNAME=T3.TABNAME"
			 + " and t2.colName=t3.ColName"
			 + " and t1.INDSCHEMA = t2.INDSCHEMA "
			 + " and  t1.INDNAME=t2.INDNAME"
			 + " " + aFilter;
         }
		 return sSQL;
      }

      /// <summary>
      /// Lists index columns for the tables the current Filter selects, one row per index column.
      /// </summary>
      public override VSCommand GetDbObject()
      {

         VSCommand vsCmdReturn=null;
         string sFilter=null;

         if (VsConnectionInst.IsFeatureSupported(ProviderFeature.v91LUW))
         {
            // The false flag asks for a filter without a leading "and", because this text follows
            // "where" directly.
            if (Filter != null)
            {
               sFilter = Filter.GetFilterString("t1.tabschema","t1.tabname",false);
            }

	     vsCmdReturn = GetSQLCommand("SELECT "
			 + " RTRIM(t1.INDSCHEMA) as INDSCHEMA,"
			 + " t1.INDNAME," 
			 + "RTRIM(t1.TABSCHEMA) as TABSCHEMA,"
			 + " t1.TABNAME,"
			 + "t1.UNIQUERULE,"
			 + " t1.INDEXTYPE,"
			 + " t1.IENAME,"
			 + " t1.REMARKS,"
			 + " t1.PCTFREE,"
			 + "t1.MINPCTUSED,"
			 + "t1.REVERSE_SCANS,"
			 + " t1.USER_DEFINED,"
			 + " t2.COLNAME,"
			 + "t2.COLSEQ,"
			 + "t2.COLORDER,"
			 + "t3.TYPENAME,"
			 + "t4.PATTERN,"
			 + "T4.DATATYPE "
			 + " from SYSCAT.INDEXES t1"
			 + " inner join SYSCAT.INDEXCOLUSE t2"
			 + " on t1.INDSCHEMA = t2.INDSCHEMA "
			 + " and t1.INDNAME=t2.INDNAME"
			 + " inner join  SYSCAT.COLUMNS t3"
			 + " on  t1.TABSCHEMA= t3.TABSCHEMA"
			 + " and t1.TABNAME=T3.TABNAME"
			 + " and t2.colName=t3.ColName"
			 + " left outer join  SYSIBM.SYSINDEXXMLPATTERNS  t4 "
			 + " on t1.INDSCHEMA =t4.INDSCHEMA "
			 + " and  t1.INDNAME=t4.INDNAME "
			 + (string.IsNullOrEmpty(sFilter) ? "" : " where " + sFilter));
         }
         else
         {
            if (Filter != null)
            {
               // The true flag asks for a leading "and", because this text follows the implicit
               // join conditions.
               sFilter = Filter.GetFilterString("t1.tabschema","t1.tabname",true);
            }

	     vsCmdReturn = GetSQLCommand("SELECT "
			 + " RTRIM(t1.INDSCHEMA) as INDSCHEMA,"
			 + " t1.INDNAME,"
			 + "RTRIM(t1.TABSCHEMA) as TABSCHEMA,"
			 + " t1.TABNAME,"
			 + "t1.UNIQUERULE,"
			 + " t1.INDEXTYPE,"
			 + " t1.IENAME,"
			 + " t1.REMARKS,"
			 + " t1.PCTFREE,"
			 + "t1.MINPCTUSED,"
			 + "t1.REVERSE_SCANS,"
			 + " t1.USER_DEFINED,"
			 + " t2.COLNAME,"
			 + "t2.COLSEQ,"
			 + "t2.COLORDER,"
			 + "t3.TYPENAME "
			 + " FROM SYSCAT.INDEXES t1, SYSCAT.INDEXCOLUSE t2, SYSCAT.COLUMNS  t3 "
			 + " where " 
			 + " t1.TABSCHEMA= t3.TABSCHEMA"
			 + " and t1.TABNAME=T3.TABNAME"
			 + " and t2.colName=t3.ColName"
			 + " and t1.INDSCHEMA = t2.INDSCHEMA "
			 + " and  t1.INDNAME=t2.INDNAME " + sFilter );
         }

         return vsCmdReturn;
      }

      /// <summary>
      /// Returns one row per index on the named table from SYSCAT.INDEXES alone. Columns come as
      /// the single COLNAMES value, not one row per column.
      /// </summary>
      public override VSCommand GetDbObject(string schemaName, string uniqueName)
      {

         if (schemaName == null || schemaName.Length == 0 || uniqueName == null ||
             uniqueName.Length == 0)
         {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.LUWProvider).TraceError,
                                "ArgumentException: GetDbObject");

            VsaiDB2Trace.FncData(559, 1,
                                 "ArgumentException: GetDbObject");

            throw new ArgumentException("GetDbObject");
         }

         // Unqualified names work here because only one catalog view is queried.
         string sFilter=" where tabschema='" + schemaName.Replace("'", "''")
                        + "' and tabname = '" + uniqueName.Replace("'", "''") + "'";

         return GetSQLCommand("SELECT RTRIM(INDSCHEMA) as INDSCHEMA, INDNAME,RTRIM(TABSCHEMA) as TABSCHEMA, "
                              + "TABNAME,COLNAMES, UNIQUERULE, INDEXTYPE, IENAME, REMARKS FROM SYSCAT.INDEXES "
                              + sFilter );
      }

   }
}
