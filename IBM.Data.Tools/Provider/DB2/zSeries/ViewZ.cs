using System;
using System.Data;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  public class ViewZ : VSViewDB2
  {
    #region Fields

    private String validationErrors;

    #endregion

    #region Constructor
    public ViewZ(VSConnection vsConnection)
      : base(vsConnection)
    {
    }
    #endregion

    // Doubles single quotes so a value can be placed inside an SQL string literal.
    protected static string EscapeLiteral(string value)
    {
      if (value == null)
        return null;
      return value.Replace("'", "''");
    }

    public override VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      
      //Get the Filter String
      String filterStr = null;
      if(Filter!=null)
        filterStr =Filter.GetFilterString("SYSIBM.SYSVIEWS.CREATOR","SYSIBM.SYSVIEWS.NAME");

      // An empty filter starts the WHERE clause; a non-empty one already holds it, so the join and
      // type conditions are appended with AND instead.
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

      // The schema and name are compared on both catalog tables as escaped literals, so a name
      // containing a quote stays inside its literal.
      filterStr += "AND SYSIBM.SYSVIEWS.CREATOR = '" + EscapeLiteral(schemaName) +
            "'  and " +
            " SYSIBM.SYSTABLES.Creator ='" + EscapeLiteral(schemaName) +
            "'  AND SYSIBM.SYSVIEWS.NAME ='" + EscapeLiteral(uniqueName) +
            "' and " +
            "  SYSIBM.SYSTABLES.NAME = '" + EscapeLiteral(uniqueName) + "'";

      // Creator and name are right-trimmed because the catalog returns them padded with blanks.
      return GetSQLCommand(
        "SELECT RTRIM(SYSIBM.SYSVIEWS.CREATOR) as TABSCHEMA, RTRIM(SYSIBM.SYSVIEWS.NAME) as TABNAME, "+ 
        " CHECK as VIEWCHECK, TEXT  AS TEXT,"+
        " COLCOUNT, REMARKS " +
        " FROM SYSIBM.SYSVIEWS, SYSIBM.SYSTABLES " +
        filterStr +
        " ORDER BY TABNAME, TABSCHEMA");

    }

    public override VSCommand GetDbObject()
    {
            //Get the Filter String
      String filterStr = null;
      if(Filter!=null)
        filterStr = Filter.GetFilterString("tabschema", "tabname");

      // The type condition is appended after any user filter, so only views are listed.
      if (filterStr == null || filterStr.Length == 0)
        filterStr = " WHERE TYPE IN ('V') ";
      else
        filterStr += " AND TYPE IN ('V') ";


      return GetSQLCommand("SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS" +
                         " FROM (SELECT CREATOR AS TABSCHEMA, " +
						 "NAME AS TABNAME, " +
                         "TYPE, TSNAME AS TBSPACE, REMARKS" +
                         " FROM SYSIBM.SYSTABLES) AS TEMP " +
            filterStr +
            " ORDER BY TABNAME, TABSCHEMA");
    }

    protected internal override void customizeVSDataTable(ref DataTable dt)
    {
      // The table is modified through the reference, so a null table is rejected before the base
      // class sees it.
      if (dt == null)
      {
        System.ArgumentException ex = new System.ArgumentException("customizeVSDataTable");
        throw ex;
      }

      base.customizeVSDataTable(ref dt);

      // Add 'TEXT' column, if not exists.
      if (dt.Columns["TEXT"] == null)
      {
        dt.Columns.Add("TEXT");
        if (dt.Columns["TEXT"] != null)
        {
          foreach (DataRow row in dt.Rows)
          {
            // Rows that existed before the column was added get 0 rather than staying null.
            row["TEXT"] = 0;
          }
        }
      }


    }

    public override VSCommand GetDbObjectDetails()
    {
      //Get the Filter String
      String filterStr = null;
      if(Filter!=null)
        filterStr = Filter.GetFilterString("tabschema", "tabname");

      //Condition with this functions is put inside getSQLDetails
      VsaiDB2Trace.FncData(662, 3, getSQLDetails(filterStr));
      return GetSQLCommand(getSQLDetails(filterStr));
    }


    /// <summary>
    /// Both names must be non-empty, because they form the only filter of the details query.
    /// </summary>
    public override VSCommand GetDbObjectDetails(
        string schemaName,
        string uniqueName)
    {
        // validate parameters
      if (schemaName == null || schemaName.Length == 0 ||
          uniqueName == null || uniqueName.Length == 0)
      {
        VSTrace.WriteLineIf(
          VSTrace.GetTraceSwitch(VSComponent.ProviderCore).TraceError,
          "ArgumentException: GetDbObjectDetails");
        VsaiDB2Trace.FncData(662, 1, "ArgumentException: GetDbObjectDetails");
        throw new ArgumentException("GetDbObjectDetails");
      }

      // construct filter string
      string filterStr = 
            " where " + 
            "tabschema='" + EscapeLiteral(schemaName) + 
            "' and tabname = '" + EscapeLiteral(uniqueName) + "'";

      VsaiDB2Trace.FncData(662, 2, getSQLDetails(filterStr));
      return GetSQLCommand(getSQLDetails(filterStr));
    }
    public override VSCommand GetSourceSQL(string owner, string uniqueName)
    {
      String filterStr = " where " +
            "sysibm.systables.creator='" + EscapeLiteral(owner) +
            "' and sysibm.systables.name = '" + EscapeLiteral(uniqueName) + "'" +
            " and " +
            "SYSIBM.SYSVIEWS.Creator= SYSIBM.SYSTABLES.Creator " +
            "AND SYSIBM.SYSVIEWS.NAME =  SYSIBM.SYSTABLES.NAME " +
            " AND SYSIBM.SYSTABLES.TYPE IN ('V') ";

      return GetSQLCommand("SELECT TEXT FROM SYSIBM.SYSVIEWS, " +
        " SYSIBM.SYSTABLES " +
        filterStr);
    }

    private string getSQLDetails(String aFilter)
    {
            // A null filter becomes empty so the subquery is queried unfiltered.
            if(aFilter==null)
                aFilter="";

            // COLNO is shifted down by one so column numbers start at zero. Only columns of
            // objects of type 'V' are returned.
            return "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME," +
                         " TYPESCHEMA, TYPENAME, UDSCHEMA, LENGTH,SCALE," +
                         " SOURCETYPEID, DATATYPEID, NULLS, REMARKS" +
                         " FROM (SELECT C.TBCREATOR AS TABSCHEMA, " +
                         "C.TBNAME AS TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, " +
                         "TYPESCHEMA, TYPENAME, " +
                         "TYPESCHEMA AS UDSCHEMA, C.LENGTH AS LENGTH, C.SCALE AS SCALE, " +
                         "SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, " +
                         "C.KEYSEQ, C.REMARKS AS REMARKS" +
                         " FROM SYSIBM.SYSCOLUMNS C  JOIN SYSIBM.SYSTABLES T ON"+
                         " (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND"+
                         " T.TYPE IN ('V'))"+
                        ") AS TEMP " +
                        aFilter +
                        " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY";
    }

    /**
     *  constructs ALTER DDL for view
     */
    public override String GetAlterDDL(IView oldObj, IView newObj)
    {

        String drop = "";
        String create = "";
        String returnString = "";
        // Cleared on every call because the privilege step appends to it.
        validationErrors = "";

        BravoZa.View oldView = oldObj as BravoZa.View;
        BravoZa.View newView = newObj as BravoZa.View;

        //Check if this is not a wizard create mode
        if (oldView.SQL != null)
        {

            // A changed check option, schema or name cannot be altered in place, so the view is
            // dropped and recreated; the check option is compared trimmed and case-insensitively.
            if ((oldView.Checkoption.Trim().ToUpperInvariant() != newView.Checkoption.Trim().ToUpperInvariant()) ||
                (oldView.SchemaName != newView.SchemaName) || (oldView.Name.Trim() != newView.Name.Trim()))
            {
                // When the old view has no name yet, the drop is generated from the new view
                // instead.
                if (oldView.Name.Length == 0 && newView.Name.Length > 0)
                    oldObj= newObj;
                drop = GetDropDDL(oldObj);
                create = GetAlterDDL(newObj);
                if (BgenNewLine)
                    returnString = drop + "\r\n" + create;
                else
                    returnString = drop + create;
            }
        }


            // Grants and revokes are only produced when no drop and create was generated.
            if (returnString == null || returnString.Trim() == "")
            {
                //Add any sql to grant or revoke.
                string PartialDDL = constructAlterPrivilegesSql(oldView, newView);

                if (PartialDDL != null && (PartialDDL.Trim().Length > 0))
                    returnString = returnString + "\n\r" + PartialDDL;
            }
             // Privilege errors collected during generation are raised together with the DDL built
             // so far, so the caller receives both.
             if (validationErrors != null && validationErrors.Trim().Length != 0)
            {
                VsaiDB2Trace.FncData(661, 1, validationErrors);
                VsaiDB2Trace.FncData(661, 2, returnString);
                throw new VSCreateDDLException(validationErrors, returnString);
            }

            VsaiDB2Trace.FncData(661, 3, returnString);
            return returnString;
    
    }



    /// <summary>
    /// Generate alter statements for the triggers associated with view
    /// </summary>
    /// <param name="oldView">view with old name, schema(database), comments, etc</param>
    /// <param name="newView">view with new name, schema(database), comments, etc</param>
    private string generateAlterStatement_ForTriggers( BravoZa.View oldView,BravoZa.View newView)
    {
        string text = null;
        try
        {
            DataConn oParent = newView.Parent as DataConn;
            if (oParent != null && oParent.VsConnInst != null)
            {
                VSTrigger oTriggerProvider = oParent.VsConnInst.TriggerObjectProvider;
                if (oTriggerProvider != null)
                {
                    text = oTriggerProvider.GenerateAlterStatement(oldView.ListOfTriggers, newView.ListOfTriggers);
                }
            }
        }
        catch (Exception e)
        {
            VSTrace.WriteLineIf(
                VSTrace.GetTraceSwitch(VSComponent.ProviderTable).TraceError,
                e.StackTrace);
            VsaiDB2Trace.FncData(660, 1, e.StackTrace);
        }
        VsaiDB2Trace.FncData(660, 2, text);
        return text;
    }

    /// <summary>
    /// Generates any grant or revoke statements needed for privileges.
    /// </summary>
    /// <param name="oldView">view with old name, schema(database), comments, etc</param>
    /// <param name="newView">view with new name, schema(database), comments, etc</param>
    private String constructAlterPrivilegesSql(BravoZa.View oldView, BravoZa.View newView)
    {
        String ddl = "";
        DataConn conn = newView.Parent as DataConn;
        try
        {
            // Nothing is generated when the new view has no privileges.
            if (oldView.ListOfPrivileges != null
                && newView.ListOfPrivileges != null && newView.ListOfPrivileges.Count > 0)
            {
                VSPrivilege priv = conn.VsConnInst.PrivilegeViewObjectProvider;
                if (priv != null)
                {
                    ddl += priv.GetGrantRevokeStatement(
                        oldView.ListOfPrivileges, newView.ListOfPrivileges, newView);

                }
            }
        }
        catch (VSCreateDDLException vce)
        {
            // A validation failure keeps the partial DDL carried by the exception and records its
            // message; an exception with an empty message is ignored and the DDL stays as it was.
            if (vce.Message != null && vce.Message.Length != 0)
            {
                validationErrors += CNLS
                    .loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                validationErrors += vce.Message;
                ddl = vce.DDL;
                VsaiDB2Trace.FncData(659, 1, validationErrors);
            }
        }
        catch (Exception e)
        {
            VSTrace.WriteLineIf(
                VSTrace.GetTraceSwitch(VSComponent.ProviderView).TraceError,
                e.StackTrace);
            VsaiDB2Trace.FncData(659, 2, e.StackTrace);
            validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
            validationErrors += e.Message;
        }
        VsaiDB2Trace.FncData(659, 3, ddl);
        return ddl;
    }


  }
}
