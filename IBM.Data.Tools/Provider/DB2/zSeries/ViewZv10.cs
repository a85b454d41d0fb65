/*
 * Changes two of ViewZ's catalog queries so the view's source is read from the SYSVIEWS STATEMENT
 * column, aliased as TEXT. Every other query and the DDL generation are inherited unchanged. Both
 * queries join SYSVIEWS to SYSTABLES on creator and name, keep only TYPE 'V' rows, and quote the
 * given names with EscapeLiteral.
 */
using System;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  public class ViewZv10 : ViewZ
  {
    #region Constructor
    public ViewZv10(VSConnection vsConnection)
      : base(vsConnection)
    {
    }
    #endregion

    public override VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      
      //Get the Filter String
      String filterStr = null;
      // The filter is written against qualified SYSVIEWS columns because this query has no derived
      // table.
      if(Filter!=null)
        filterStr =Filter.GetFilterString("SYSIBM.SYSVIEWS.CREATOR","SYSIBM.SYSVIEWS.NAME");

      if (filterStr == null || filterStr.Length == 0)
        filterStr = " Where " +
            "SYSIBM.SYSVIEWS.Creator= SYSIBM.SYSTABLES.Creator " +
            "AND SYSIBM.SYSVIEWS.NAME =  SYSIBM.SYSTABLES.NAME " +
            " AND SYSIBM.SYSTABLES.TYPE IN ('V') ";
      else
        filterStr += " and " +
            "SYSIBM.SYSVIEWS.Creator= SYSIBM.SYSTABLES.Creator " +
            "AND SYSIBM.SYSVIEWS.NAME =  SYSIBM.SYSTABLES.NAME " +
            " AND SYSIBM.SYSTABLES.TYPE IN ('V') ";

      // The exact schema and name are required on both catalog tables, so O'NEIL is sent as
      // 'O''NEIL'.
      filterStr += "AND SYSIBM.SYSVIEWS.CREATOR = '" + EscapeLiteral(schemaName) +
            "'  and " +
            " SYSIBM.SYSTABLES.Creator ='" + EscapeLiteral(schemaName) +
            "'  AND SYSIBM.SYSVIEWS.NAME ='" + EscapeLiteral(uniqueName) +
            "' and " +
            "  SYSIBM.SYSTABLES.NAME = '" + EscapeLiteral(uniqueName) + "'";

      // Aliasing STATEMENT as TEXT keeps the result column named as in the inherited query.
      return GetSQLCommand(
        "SELECT RTRIM(SYSIBM.SYSVIEWS.CREATOR) as TABSCHEMA, RTRIM(SYSIBM.SYSVIEWS.NAME) as TABNAME, "+ 
        " CHECK as VIEWCHECK, STATEMENT AS TEXT,"+
        " COLCOUNT, REMARKS " +
        " FROM SYSIBM.SYSVIEWS, SYSIBM.SYSTABLES " +
        filterStr +
        " ORDER BY TABNAME, TABSCHEMA");

    }

    public override VSCommand GetSourceSQL(string owner, string uniqueName)
    {
      // The join and the TYPE 'V' condition keep a table of the same owner and name out of the
      // result.
      String filterStr = " where " +
            "sysibm.systables.creator='" + EscapeLiteral(owner) +
            "' and sysibm.systables.name = '" + EscapeLiteral(uniqueName) + "'" +
            " and " +
            "SYSIBM.SYSVIEWS.Creator= SYSIBM.SYSTABLES.Creator " +
            "AND SYSIBM.SYSVIEWS.NAME =  SYSIBM.SYSTABLES.NAME " +
            " AND SYSIBM.SYSTABLES.TYPE IN ('V') ";

      return GetSQLCommand("SELECT STATEMENT AS TEXT FROM SYSIBM.SYSVIEWS, " +
        " SYSIBM.SYSTABLES " +
        filterStr);
    }
  }

}
