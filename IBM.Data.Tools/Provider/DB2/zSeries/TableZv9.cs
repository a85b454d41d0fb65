using System;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;


namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  // Class to support objects of type Table for DB2 for z/OS
  public class TableZv9 :  TableZ
  {
    /// <summary>
    /// Connection kept for this subtype; the base class receives the same instance through its
    /// constructor.
    /// </summary>
    IBM.Data.Tools.Provider.Common.VSConnection vsConn;
    public String validationErrors = "";
    private String StatementSeparator;
    public TableZv9( VSConnection vsConnection ) : base( vsConnection )
    {
      vsConn = vsConnection;
      StatementSeparator = IBM.Data.Tools.BravoZa.Core.StatementSeparator;
    }
    /// <summary>
    /// Builds the column metadata query for every table that matches the current filter, leaving
    /// out columns whose HIDDEN flag is 'P'.
    /// </summary>
    public override VSCommand GetDbObjectDetails( )
    {

      String filter = null;
      if ( Filter!=null )
      {
        filter = Filter.GetFilterString( "tabschema", "tabname" );
      }
      // This appends to whatever the filter string holds; the HIDDEN condition begins with
      // "and" when the filter string already carries a WHERE clause, and with "where" otherwise.
      if ( filter==null || filter.IndexOf( "where", StringComparison.OrdinalIgnoreCase ) < 0 )
        filter = filter + " where HIDDEN <> 'P' ";
      else
        filter = filter + " and HIDDEN <> 'P' ";
      VsaiDB2Trace.FncData( 646, 3, getSQLDetails( filter ) );
      return GetSQLCommand( getSQLDetails( filter ) );
    }

    public override VSCommand GetDbObjectDetails( string schemaName, string uniqueName )
    {
      // Both names are required; a null or empty schema or table name is traced and rejected
      // before any SQL is built.
      if ( schemaName==null || schemaName.Length==0
        || uniqueName==null || uniqueName.Length==0 )
      {
        VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( IBM.Data.Tools.Utilities.Common.VSComponent.Server ).TraceError,
          "ArgumentException: GetDbObjectDetails" );
        VsaiDB2Trace.FncData( 646, 1, "ArgumentException: GetDbObjectDetails" );
        throw new ArgumentException( "GetDbObjectDetails" );
      }
      // Single quotes are doubled so a name such as O'BRIEN stays one literal ('O''BRIEN') inside
      // the quoted filter.
      String filter = " where tabschema='" + schemaName.Replace( "'", "''" ) + "' and tabname = '" +
        uniqueName.Replace( "'", "''" ) + "'";
      filter = filter + " and HIDDEN <> 'P' ";
      VsaiDB2Trace.FncData( 646, 2, getSQLDetails( filter ) );
      return GetSQLCommand( getSQLDetails( filter ) );
    }

    /// <summary>
    /// The filter is applied to the derived table TEMP, so it must use the output column names
    /// (TABSCHEMA, TABNAME, HIDDEN), not the catalog names.
    /// </summary>
    private String getSQLDetails( string aFilter )
    {
      // A null filter becomes empty, which returns columns for every table of the allowed types.
      if ( aFilter==null )
        aFilter = "";
      String tableTypes = getTableTypeFilter();
      // COLNO is shifted down by one so column positions start at zero; rows come back ordered by
      // schema, table, then column position.
      return "SELECT "
        + "TABSCHEMA, "
        + "TABNAME, "
        + "COLNO, "
        + "COLNAME, "
        + "TYPESCHEMA, "
        + "TYPENAME, "
        + "UDSCHEMA, "
        + "LENGTH, "
        + "LENGTH2, "
        + "SCALE, "
        + "SOURCETYPEID, "
        + "DATATYPEID, "
        + "NULLS, "
        + "REMARKS, "
        + "GENERATED, "
        + "DEFAULT, "
        + "TEXT, "
        + "INCREMENT, "
        + "START, "
        + "CACHE, "
        + "IDENTITY, "
        + "ISBINARYDATA, "
        + "HIDDEN "
        + "FROM "
        + "(SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS "
        + "TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, "
        + "TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS "
        + "LENGTH, C.LENGTH2 AS LENGTH2, C.SCALE AS SCALE, "
        + "SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, "
        + "C.REMARKS AS REMARKS , "
        + "C.DEFAULTVALUE AS DEFAULT, C.DEFAULT AS GENERATED, "
        + "C.DEFAULT AS IDENTITY, "
        + "C.DEFAULTVALUE AS TEXT "
        + " , C.FOREIGNKEY AS ISBINARYDATA, "
        + "SEQ.INCREMENT, SEQ.START, SEQ.CACHE, C.HIDDEN "
        + "FROM SYSIBM.SYSCOLUMNS C LEFT "
        + "OUTER JOIN TABLE ("
        + "SELECT "
        + "SQD.DCREATOR, "
        + "SQD.DNAME, "
        + "SQD.DCOLNAME, "
        + "SQ.INCREMENT, "
        + "SQ.START, "
        + "SQ.CACHE "
        + "FROM  "
        + " SYSIBM.SYSSEQUENCESDEP SQD, "
        + " SYSIBM.SYSSEQUENCES SQ "
        + "WHERE  "
        + " SQ.SEQUENCEID = "
        + " SQD.BSEQUENCEID "
        + ") SEQ ON "
        + "(C.TBCREATOR=SEQ.DCREATOR AND "
        + "C.TBNAME=SEQ.DNAME AND "
        + "C.NAME=SEQ.DCOLNAME) "
        + " JOIN "
        + "SYSIBM.SYSTABLES T ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN ("
        + tableTypes
        + "))  ) AS TEMP "
        + aFilter
        + " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY " ;

    }
  }
}
