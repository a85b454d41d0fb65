/*
 * Builds DB2 LUW catalog queries that return column details for tables, including string-unit
 * lengths and identity attributes, and wraps each SQL string through the base GetSQLCommand. Both
 * GetDbObjectDetails overloads build a WHERE filter, from escaped names or from Filter, and pass
 * it to getSQLDetails.
 */
using System;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class TableLUWv105 : TableLUW 
    {

        /// <summary>
        /// Holds the connection given to the constructor, which also passes it to the base class.
        /// </summary>
        VSConnection vsConn;
        public TableLUWv105(VSConnection vsConnection) : base(vsConnection)
        {
            vsConn = vsConnection;
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // A null or empty schema or name is traced and rejected before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderTableDetailedColumns).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(593, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // Single quotes are doubled so each name stays inside its literal; for example, O'HARA
            // becomes 'O''HARA'.
            string sFilter = " where tabschema='" + schemaName.Replace("'", "''") + "'" + "and tabname = '" + uniqueName.Replace("'", "''") + "'";

            return base.GetSQLCommand(getSQLDetails(sFilter));
        }
        public override VSCommand GetDbObjectDetails()
        {
            string sFilter = null;
            // Without a Filter the filter stays null, so the query returns the columns of every
            // object whose type getTableTypeFilter admits.
            if (Filter != null)
                sFilter = Filter.GetFilterString("tabschema", "tabname");
            return base.GetSQLCommand(getSQLDetails(sFilter));
        }

        private string getSQLDetails(string aFilter)
        {
            if (aFilter == null) aFilter = "";
            // For CODEUNITS32 columns, LENGTH reports STRINGUNITSLENGTH. The left joins keep
            // columns that have no SYSCAT.DATATYPES or SYSCAT.COLIDENTATTRIBUTES row and give them
            // null source-type or identity values. The filter follows the TEMP alias, so it must
            // begin with WHERE.
            string SQLStatement = "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, "
            	+ "RTRIM(COLNAME) as COLNAME, COLNO, TYPESCHEMA, TYPENAME, LENGTH, TYPESTRINGUNITS, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS,"
				+ " KEYSEQ, IDENTITY, REMARKS, GENERATED, DEFAULT, TEXT, INCREMENT, START, CACHE, ISBINARYDATA FROM"
				+ " (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME,"
				+ " (DECODE(C.TYPESTRINGUNITS, 'CODEUNITS32', C.STRINGUNITSLENGTH, C.LENGTH)) as LENGTH, C.TYPESTRINGUNITS, C.TYPESCHEMA AS UDSCHEMA,"
				+ " DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.KEYSEQ, C.IDENTITY,"
				+ " C.REMARKS,  C.DEFAULT,"
				+ " C.GENERATED, C.TEXT,"
				+ " IDENT.INCREMENT, IDENT.START, IDENT.CACHE,"
				+ " C.CODEPAGE AS ISBINARYDATA "
				+ " FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON "
				+ " (C.TABSCHEMA = T.TABSCHEMA AND C.TABNAME = T.TABNAME AND "
				+ " T.TYPE IN (" + getTableTypeFilter() + "))"
				+ " LEFT OUTER JOIN SYSCAT.DATATYPES DD ON "
				+ " (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)"
				+ " LEFT OUTER JOIN SYSCAT.COLIDENTATTRIBUTES IDENT ON (C.TABSCHEMA = IDENT.TABSCHEMA"
				+ " AND C.TABNAME = IDENT.TABNAME AND C.COLNAME = IDENT.COLNAME) "
				+ " ) AS TEMP "
				+ aFilter
				+ " ORDER BY TABSCHEMA, TABNAME, COLNO";
            return SQLStatement;
        }

    }

}
