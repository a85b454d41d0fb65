/*
 * Builds the DDL scripts and the catalog query for triggers on the iSeries server, on top of the
 * shared DB2 trigger provider. GenerateCreateStatement and GetAlterDDL join the base class's
 * per-trigger create, drop and comment scripts into one script. Each statement is preceded by a
 * line break, the statement separator and another line break. GetDbObjectDetails escapes the
 * schema and table names and passes them as a WHERE clause to GetProviderSql. GetProviderSql
 * selects from QSYS2.SYSTRIGGERS and renames the catalog columns to the aliases the shared code
 * reads.
 */
using System;
using System.Collections.Generic;

using System.Resources;

using Microsoft.VisualStudio.Data;
using EnvDTE;

using System.Windows.Forms;
using IBM.Data.Tools.Tasks;


using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities;

using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
  /// ========================================================================= 
  /// Class: TriggerI v1r0
  /// The file organization is:
  ///<code>
  ///    Constructors
  ///    Class methods; processing; exceptions.    
  /// </code>
  ///<summary>
  //Define the iSeries trigger provider implementation class.
  //</summary>
  ///
  ///------------------------------------------------------------------
  public class TriggerI : VSTriggerDB2
  {
    #region Constructors
    //-------------------------------------------------------------------------

    /// <summary>
    /// Constructor
    /// </summary>
    public TriggerI(VSConnection vsConnection)
      : base(vsConnection)
    {
      // Names typed in the designer for this server are limited to 128 characters.
      this.UIMaxLength = 128;
    }

    public override void CreateUIParamPropertyInst()
    {
      // The property holder is built from this connection's DataConn, so the connection must be
      // initialized before this is called.
      UIParamPropertiesInst = new TriggerPropertiesI(this.VsConnectionInst.DataConn);
    }

    #endregion  Constructors

    #region public methods
    /// <summary>
    /// Generates create statement for multiple Triggers with same signature
    /// </summary>
    /// <param name="listOfTrigObjects"></param>
    /// <returns></returns>
    public override string GenerateCreateStatement(List<ITrigger> listOfTrigObjects)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceInfo);
      // Starts as null, so an empty list returns null rather than an empty string; C#
      // concatenation treats the null as empty once the loop runs.
      string ddlscript = null;
      bool hasUserErrors = false;
      try
      {
        foreach (ITrigger iTrig in listOfTrigObjects)
        {
          Trigger trigObj = (Trigger)iTrig;
          // A missing name or body does not stop the loop: the script is still built and the error
          // is raised only after every trigger is processed.
          if (trigObj.Name == null || trigObj.Name.Length == 0
            || trigObj.GetBody() == null || trigObj.GetBody().Length == 0)
          {
            hasUserErrors = true;
          }
          // For two triggers the result is "\r\n<sep>\r\n<create1>\r\n<sep>\r\n<create2>", where
          // <sep> is Core.StatementSeparator.
          ddlscript = ddlscript + "\r\n" + Core.StatementSeparator + "\r\n";
          string createScript = null;
          createScript = GetCreateDDL(trigObj);
          if (createScript != null)
          {
            ddlscript += createScript;
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, ex.StackTrace);
        throw;
      }
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, "TriggersAlterStatement");
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, ddlscript);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceInfo);
      if (hasUserErrors)
      {
        string errorMsg = CNLS.loadString("USER_ERROR_TRIGGER_DEF") + "\r\n";
        errorMsg = errorMsg + CNLS.loadString("TRIG_VIEW_USER_ERRORS") + "\r\n";
        // The exception carries the generated script along with the message, so the caller still
        // has the DDL when the user must fix definitions.
        throw new VSCreateDDLException(errorMsg, ddlscript);
      }
      return ddlscript;
    }    
    public override string GetAlterDDL(ITrigger iTrig)
    {
      string ddlscript = null;
      try
      {
        // A non-Trigger argument gives null here, and the resulting exception is caught below, so
        // the method returns null.
        Trigger trigObj = iTrig as Trigger;
        // The flag is compared as the enum member's name string. A trigger flagged CREATED yields
        // its drop statement, and one flagged DROPPED yields its create statement.
        if (trigObj.GetActionFlag() == Trigger.ACTION_FLAG.CREATED.ToString()) 
        {
          ddlscript = "\r\n" + Core.StatementSeparator + "\r\n" + ddlscript + GetDropDDL(trigObj);
        }  
        else if (trigObj.GetActionFlag() == Trigger.ACTION_FLAG.VALIDITY_CHANGE.ToString())
        {
          ddlscript = "\r\n" + Core.StatementSeparator + "\r\n" + ddlscript + GetDropDDL(trigObj);
          // A VALIDITY_CHANGE is scripted as drop then create; comments are appended only in this
          // branch. Any other flag returns null.
          ddlscript = ddlscript + "\r\n" + Core.StatementSeparator + "\r\n" + GetCreateDDL(trigObj);
          string desc_script = GetComments(trigObj);
          if (desc_script != null)
          {
            ddlscript += GetComments(trigObj);
          }
        }
        else if (trigObj.GetActionFlag() == Trigger.ACTION_FLAG.DROPPED.ToString())
        {
          ddlscript = "\r\n" + Core.StatementSeparator + "\r\n" + ddlscript + GetCreateDDL(trigObj);
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, ex.StackTrace);

      }
      // Returns null when no flag matched or an exception was raised.
      return ddlscript;
    }

    #endregion

    #region provider specific methods

    //--------------------------------------------------------------------------

    public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
    {
      if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null)
      || (uniqueName.Length == 0))
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2ProviderBase).TraceError, "ArgumentException: GetDbObjectDetails");

        throw new ArgumentException("GetDbObjectDetails");
      }
      string searchText;
      // Single quotes are doubled first, so a schema such as O'NEIL becomes 'O''NEIL' inside the
      // literal.
      searchText = " where EVENT_OBJECT_SCHEMA='" + EscapeSqlLiteral(schemaName) + "'"
      + "and EVENT_OBJECT_TABLE = '" + EscapeSqlLiteral(uniqueName) + "'";

      return GetSQLCommand(GetProviderSql(searchText));
    }

    #region private methods

    private string GetProviderSql(string searchText)
    {
      string sql = null;
      try
      {
        // Each SYSTRIGGERS column gets an alias, such as TRIGGER_NAME AS TRIGNAME, and ORDER BY
        // CREATED returns triggers oldest first.
        sql = "SELECT TRIGGER_SCHEMA AS TRIGSCHEMA, TRIGGER_NAME AS TRIGNAME, " +
        "EVENT_OBJECT_SCHEMA AS TABSCHEMA, EVENT_OBJECT_TABLE AS TABNAME, ACTION_TIMING AS TRIGTIME, " +
        "EVENT_MANIPULATION AS TRIGEVENT, " + "ACTION_ORIENTATION AS GRANULARITY, " +
        "ACTION_CONDITION AS CONDITION, ACTION_STATEMENT AS TEXT, LONG_COMMENT AS REMARKS, " +
         "CREATED AS CREATE_TIME, TRIGGER_MODE AS TRIGMODE," +
    "ACTION_REFERENCE_OLD_ROW AS OLDROW," +
     "ACTION_REFERENCE_NEW_ROW AS NEWROW," +
     "ACTION_REFERENCE_OLD_TABLE AS OLDTABLE," +
     "ACTION_REFERENCE_NEW_TABLE AS NEWTABLE " +   
    "FROM QSYS2.SYSTRIGGERS " + searchText + " ORDER BY CREATED";
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, ex.StackTrace);

      }
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, "IseriesCatalogQuery");

      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.db2Designer).TraceError, sql);

      return sql;
    }

    private static string EscapeSqlLiteral(string value)
    {
      if (value == null)
        return null;
      // Doubles every single quote so the value can sit inside a quoted SQL literal; null passes
      // through as null.
      return value.Replace("'", "''");
    }

    #endregion
    #endregion
  }
}
