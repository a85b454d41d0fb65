/*
 * Supplies the catalog queries and scripts that the VSProcDB2 base runs for stored procedures on
 * this server family. The listing and parameter queries read QSYS2.SYSPROCS and QSYS2.SYSPARMS
 * through a subquery that renames catalog columns, so filter text built on PROCSCHEMA and PROCNAME
 * can be appended as a WHERE suffix. The returned tables are then given extra columns when they
 * lack them. Source text comes from a model cache, with a synchronous task as the fallback.
 * Create, drop and source scripts are built as strings with terminator lines, and GetCreateDDL
 * shares the validationErrors field with the grant helper; the collected problems end in a
 * VSCreateDDLException.
 */
namespace IBM.Data.Tools.Provider.DB2.iSeries
{
  using System;
  using System.Collections;
  using System.Data;
  using System.Diagnostics;
  using db2vcxml;
  using IBM.Data.Tools.BravoZa;
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Task.Common;
  using IBM.Data.Tools.Utilities.Common;
  using IBM.Data.Tools.VSCache.Common;
  using Microsoft.VisualStudio.Data;
  using VSCache;


  /// <summary>
  /// For iSeries DB2 servers.
  /// </summary>
  public class ProcedureI : VSProcDB2
  {

    public ProcedureI(VSConnection vsConnection)
      : base(vsConnection)
    {
      // Names in this provider's UI are capped at 128 characters, and column names get the same
      // limit.
      this.UIMaxLength = 128;
      this.UIColumnMaxLength = 128;
    }


    public override bool SupportsSpecificName() 
    {
      // Reports no specific-name support, although the listing and detail queries still return a
      // SPECIFICNAME column.
      return false;
    }


    public override string GetSource(IProcedure obj)
    {
      if (obj == null)
      {
        throw new ArgumentException("GetSource");
      }

      // The source of a procedure object is a regenerated CREATE script rather than text read from
      // the server, so it can throw the same validation exception as GetCreateDDL.
      return (GetCreateDDL(obj));
    }


    public override VSCommand GetDbObject()
    {
      string filterString = null;
      if (this.Filter != null)
      {
        // The filter builds its clause against the aliases PROCSCHEMA and PROCNAME, which exist
        // only in the outer query of getDbObjectSQLCommand; with no filter the suffix stays null
        // and concatenates as nothing.
        filterString = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
      }
      return getDbObjectSQLCommand(filterString);
    }

    #region Customization

    protected override void customizeVSDataTable(ref DataTable dt)
    {
      if (dt == null)
      {
        throw new System.ArgumentException("customizeVSDataTable");
      }

      base.customizeVSDataTable(ref dt);

      // FENCED, LANGUAGE and PARM_STYLE are each added only when absent, and only a newly added
      // column is filled with empty strings, so existing values are kept.
      if (dt.Columns["FENCED"] == null)
      {
        dt.Columns.Add("FENCED");

        if (dt.Columns["FENCED"] != null)
        {
          foreach (DataRow drow in dt.Rows)
            drow["FENCED"] = "";
        }
      }

      if (dt.Columns["LANGUAGE"] == null)
      {
        dt.Columns.Add("LANGUAGE");

        if (dt.Columns["LANGUAGE"] != null)
        {
          foreach (DataRow drow in dt.Rows)
            drow["LANGUAGE"] = "";
        }
      }

      if (dt.Columns["PARM_STYLE"] == null)
      {
        dt.Columns.Add("PARM_STYLE");

        if (dt.Columns["PARM_STYLE"] != null)
        {
          foreach (DataRow drow in dt.Rows)
            drow["PARM_STYLE"] = "";
        }
      }
    }

    protected override void customizeVSDataTableDetails(ref DataTable dt)
    {
      if (dt == null)
      {
        throw new System.ArgumentException("customizeVSDataTable");
      }

      base.customizeVSDataTableDetails(ref dt);
      
      // As in the listing table, these three columns get their defaults only when the detail
      // query did not return them: UDSCHEMA an empty string, SCALE and LENGTH 0.
      if (dt.Columns["UDSCHEMA"] == null)
      {
        dt.Columns.Add("UDSCHEMA");

        if (dt.Columns["UDSCHEMA"] != null)
        {
          foreach (DataRow drow in dt.Rows)
            drow["UDSCHEMA"] = "";
        }
      }

      if (dt.Columns["SCALE"] == null)
      {
        dt.Columns.Add("SCALE");

        if (dt.Columns["SCALE"] != null)
        {
          foreach (DataRow drow in dt.Rows)
            drow["SCALE"] = 0;
        }
      }

      if (dt.Columns["LENGTH"] == null)
      {
        dt.Columns.Add("LENGTH");

        if (dt.Columns["LENGTH"] != null)
        {
          foreach (DataRow drow in dt.Rows)
            drow["LENGTH"] = 0;
        }
      }
    }

    #endregion Customization

    /// <summary>
    /// escapeLiteral(string value) - doubles single quotes for use in an SQL string literal
    /// </summary>
    /// <param name="value">Literal value</param>
    /// <returns>Escaped value</returns>
    private static string escapeLiteral(string value)
    {
      // Example: A'B becomes A''B. Null stays null, which then concatenates into the query as
      // empty text.
      return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// GetDbObject(string schemaName, string uniqueName)
    /// </summary>
    /// <param name="schemaName">Schema name</param>
    /// <param name="uniqueName">Specific name</param>
    /// <returns>VSCommand</returns>
    public override VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      // RTRIM strips trailing blanks from the catalog values before the comparison, so the
      // arguments must be given without them; uniqueName is matched against PROCNAME, not
      // SPECIFICNAME.
      string filterString = " where RTRIM(PROCSCHEMA) = '" + escapeLiteral(schemaName) + "' and RTRIM(PROCNAME) = '" + escapeLiteral(uniqueName) + "'";

      return getDbObjectSQLCommand(filterString);
    }


    public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
    {
      // Both names are required here, unlike GetDbObject(schemaName, uniqueName), which passes
      // null or empty values straight into its filter.
      if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSPROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
        throw new System.ArgumentException("GetDbObjectDetails");
      }

      string filterString = " where RTRIM(PROCSCHEMA) = '" + escapeLiteral(schemaName) + "' and RTRIM(PROCNAME) = '" + escapeLiteral(uniqueName) + "'";
      return GetSQLCommand(getDbObjectDetailsSQLCommand(filterString));
    }

    public override VSCommand GetDbObjectDetails()
    {
      // In case there is a where clause in the query, use the builtin VS Filters
      // to create that clause
      string filterString = null;
      if (this.Filter != null)
      {
        filterString = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
      }
      return GetSQLCommand(getDbObjectDetailsSQLCommand(filterString));
    }

    public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
    {
      if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSPROVIDER).TraceError, "ArgumentException: GetDbObjectDrop");
        throw new System.ArgumentException("GetDbObjectDrop");
      }

      // Unlike GetDropDDL, this always drops by schema and routine name, passes each part through
      // the formatter, and adds no terminator or COMMIT.
      string dropSQL = "drop procedure "
          + SQLIdentifierFormatter.FormatModelIdentifier(schemaName)
          + "."
          + SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
      return GetSQLCommand(dropSQL);
    }

    /// <summary>
    /// getDbObjectSQLCommand(string sqlSuffix)
    /// </summary>
    /// <param name="sqlSuffix"></param>
    /// <returns></returns>
    private VSCommand getDbObjectSQLCommand(string sqlSuffix)
    {

      string sqlStmt;

      // The inner SELECT renames SYSPROCS columns and sums IN_PARMS, OUT_PARMS and INOUT_PARMS
      // into PARM_COUNT (for example 2 + 1 + 0 = 3). The outer SELECT reduces SQL_DATA_ACCESS to
      // one unnamed letter column, N, C, R or M, with null for any other value, and sorts by
      // PROCNAME and then PROCSCHEMA.
      sqlStmt = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, DETERMINISTIC, LANGUAGE, IMPLEMENTATION, PARM_STYLE, CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' " +
                         "WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, "
         + "RESULT_SETS, REMARKS " +
         "FROM " +
         "(SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER, " +
           "IN_PARMS + OUT_PARMS + INOUT_PARMS AS PARM_COUNT, IS_DETERMINISTIC AS DETERMINISTIC, EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, " +
           "PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, RESULT_SETS, LONG_COMMENT AS REMARKS " +
           "FROM QSYS2.SYSPROCS" +
         ") AS TEMP " +
         sqlSuffix +
         " ORDER BY PROCNAME, PROCSCHEMA";

      return GetSQLCommand(sqlStmt);
    }

    /// <summary>
    /// getDbObjectDetailsSQLCommand(string sqlSuffix)
    /// </summary>
    /// <param name="sqlSuffix"></param>
    /// <returns></returns>
    private string getDbObjectDetailsSQLCommand(string sqlSuffix)
    {
      if (sqlSuffix == null)
      {
        sqlSuffix = "";
      }

      string sqlStmt;

      // SYSPARMS drives the query, so every parameter row survives. SYSPROCS, SYSTYPES and
      // SYSIBM.SQLPROCEDURECOLS are left-joined to supply the routine names, the user-defined type
      // source and the DATA_TYPE reported as ISBINARYDATA, and they contribute nulls when no row
      // matches. AS_LOCATOR becomes Y or N, and ordering by SPECIFICNAME and ORDINAL keeps each
      // procedure's parameters together in position order.
      sqlStmt =
              "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, UDTYPE, SOURCETYPE, NULLS, LENGTH, PRECISION, SCALE, PARM_MODE, " +
              "CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END, CODEPAGE, ORDINAL, ISBINARYDATA " +
              "FROM " +
              "(SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, PARAMETER_NAME AS PARMNAME, " +
                "PARM.DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE, " +
                "PARM.IS_NULLABLE AS NULLS, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, PARM.NUMERIC_PRECISION AS PRECISION, " +
                "PARM.NUMERIC_SCALE AS SCALE, PARAMETER_MODE AS PARM_MODE, AS_LOCATOR, PARM.CCSID AS CODEPAGE, PARM.ORDINAL_POSITION AS ORDINAL, " +
                "SQLCOLS.DATA_TYPE AS ISBINARYDATA " +
                "FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN QSYS2.SYSPROCS PROC ON (PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA " +
                  "AND PARM.SPECIFIC_NAME = PROC.SPECIFIC_NAME) LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA " +
                      "AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME) " +
                      " LEFT OUTER JOIN SYSIBM.SQLPROCEDURECOLS SQLCOLS ON " +
                      " (PARM.SPECIFIC_SCHEMA = SQLCOLS.PROCEDURE_SCHEM AND " +
                      "  PARM.SPECIFIC_NAME = SQLCOLS.PROCEDURE_NAME AND " +
                      "  PARM.PARAMETER_NAME = SQLCOLS.COLUMN_NAME)" +
              ") AS TEMP " +
              sqlSuffix +
              " ORDER BY SPECIFICNAME, ORDINAL ASC";

      return sqlStmt;
    }

    public override string GetDropDDL(IProcedure dbObject)
    {
      string validFlag = null;
      // Each statement is followed by a line holding the terminator, which is the value filled in
      // by db2vcxml.p.r, or @ when that call returns false. With schema S, specific name X and
      // terminator @, the result is DROP SPECIFIC PROCEDURE S.X, @, COMMIT, @ on separate lines.
      string sDDL = "DROP ";
      IBM.Data.Tools.BravoZa.Core obj = dbObject as IBM.Data.Tools.BravoZa.Core;

      if (!db2vcxml.p.r(ref validFlag))
        validFlag = "@";

      string sSchema = ((IProcedure)obj).Schema;
      // The dot is appended only when the schema has non-blank text, so a blank schema gives an
      // unqualified specific name.
      if (sSchema != null && sSchema.Trim().Length != 0)
        sSchema += ".";

      if (((IProcedure)obj).Specific != null && ((IProcedure)obj).Specific.Length != 0)
      {
        sDDL = sDDL + "SPECIFIC PROCEDURE " + sSchema + ((IProcedure)obj).Specific + "\r\n" + validFlag;
        sDDL = sDDL + "\r\nCOMMIT\r\n" + validFlag + "\r\n";
      }
      else
      {
        // Without a specific name the routine name is used, qualified by the schema when it is
        // non-empty.
        sDDL += "PROCEDURE ";
        if (((IProcedure)obj).Schema != null && ((IProcedure)obj).Schema.Length != 0)
          sDDL += ((IProcedure)obj).Schema + ".";

        sDDL = sDDL + obj.Name + "\r\n" + validFlag;
        sDDL = sDDL + "\r\nCOMMIT\r\n" + validFlag + "\r\n";
      }

      return sDDL;
    }

    public override string GetDropSource(IProcedure dbObject)
    {
      string validFlag = null;
      // Produces the same statements as GetDropDDL, but DROP and COMMIT are prefixed with -- so
      // they stay inert until uncommented. The terminator lines are left uncommented, and the text
      // is passed through VSProviderUtil.GenerateDrop.
      string sDDL = "-- Uncomment drop and commit to drop the procedure \r\n\r\n -- DROP ";
      IBM.Data.Tools.BravoZa.Core obj = dbObject as IBM.Data.Tools.BravoZa.Core;

      if (!db2vcxml.p.r(ref validFlag))
        validFlag = "@";

      string sSchema = ((IProcedure)obj).Schema;
      if (sSchema != null && sSchema.Trim().Length != 0)
        sSchema += ".";

      if (((IProcedure)obj).Specific != null && ((IProcedure)obj).Specific.Length != 0)
      {
        sDDL = sDDL + "SPECIFIC PROCEDURE " + sSchema + ((IProcedure)obj).Specific + "\r\n" + validFlag;
        sDDL = sDDL + "\r\n-- COMMIT\r\n" + validFlag + "\r\n";
      }
      else
      {
        sDDL += "PROCEDURE ";
        if (((IProcedure)obj).Schema != null && ((IProcedure)obj).Schema.Length != 0)
          sDDL += ((IProcedure)obj).Schema + ".";

        sDDL = sDDL + obj.Name + "\r\n" + validFlag;
        sDDL = sDDL + "\r\n-- COMMIT\r\n" + validFlag + "\r\n";
      }

      return Provider.Common.VSProviderUtil.GenerateDrop(sDDL);
    }

    public override string GetRoutineSource(string schemaName, string uniqueName, string friendlyName)
    {
      string _source = null;

      // The loop body runs once: both the early break and the final break leave it.
      while (true)
      {

        try
        {
          _source = Model.createMaster().GetVSRoutineSource(this, schemaName, uniqueName, friendlyName);

          // The synchronous task runs only when db2vcxml.f.b rejects the cached text.
          if (db2vcxml.f.b(_source)) break;

          TaskGetRoutineSource _task = getRoutineSourceTask(schemaName, uniqueName);
          string _msg;
          ArrayList _result = _task.RunSync(out _msg);
          // Only the first element of the task result is used, cast to DataSet. A null DataSet
          // leaves _source holding the cached value, and otherwise SetVSRoutineSource supplies the
          // new source.
          DataSet _ds = (DataSet)_result[0];

          if (_ds != null)
            _source = Model.createMaster().SetVSRoutineSource(this, schemaName, uniqueName, friendlyName, _ds);
          
        }
        catch (Exception e)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSPROVIDER).TraceError, e.Message);

          // Any failure, whether from the cache or from the task, is traced and rethrown wrapped
          // with the schema and the name.
          throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
        }

        break;
      }

      if (db2vcxml.f.b(_source))
        return _source;

      // A rejected source is traced as an error but still returned rather than thrown.
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSPROVIDER).TraceError, "GetRoutineSource returned null");

      return _source;
    }


    /// <summary>
    /// Get the SQL Command for this object - 
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="uniqueName"></param>
    /// <returns></returns>
    public override VSCommand GetSourceSQL(string owner, string uniqueName)
    {
      // Matches uniqueName against SPECIFIC_NAME, unlike GetDbObject, which matches it against the
      // routine name; the single result column is aliased text.
      return GetSQLCommand("select ROUTINE_DEFINITION as text from QSYS2.SYSROUTINES where SPECIFIC_NAME = '" + escapeLiteral(uniqueName) + "' and ROUTINE_SCHEMA = '" + escapeLiteral(owner) + "'");
    }

    public override string GetCreateDDL(IProcedure dbObject)
    {
      // validationErrors is shared with generateGrantRevokeStatement_ForPrivileges, which appends
      // to it, so it must be cleared here before any step adds a message.
      validationErrors = "";
      IBM.Data.Tools.BravoZa.Core obj = dbObject as IBM.Data.Tools.BravoZa.Core;
      IBM.Data.Tools.BravoZa.DataConn dc = obj.Parent as IBM.Data.Tools.BravoZa.DataConn;
      string prefix = ((IProcedure)obj).Schema; 
      string ddl = "";
      string s, procName;
     
      if (prefix != null && prefix.Trim().Length != 0)
      {
        prefix += ".";
      }

      if (!db2vcxml.f.b(((Core)obj).Name)) // User error - Procedure name is blank
      {
        // A blank name only records an error; building continues so that the exception at the end
        // can carry the partial script.
        validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
      }

      s = "";
      // Qualified returns the qualified name and reports its own problems through s, which are
      // appended to the same error text.
      procName = ((IProcedure)obj).Qualified(dc.VsConnInst, out s);
      if (s != null && s.Length != 0)
        validationErrors = validationErrors + s;

      ddl = "CREATE PROCEDURE " + procName + "\r\n";

      // A RESULT SETS clause appears only when the count is nonzero.
      if (((IRoutine)obj).ResultSets != 0)
        ddl = ddl + " RESULT SETS " + ((IProcedure)obj).ResultSets + "\r\n";

      ddl += "LANGUAGE SQL\r\n"; // We will always build SQL PROCEDUREs

      // The specific name reuses the schema prefix, so schema S and specific name X give SPECIFIC
      // S.X. The Fenced value is written as the WLM ENVIRONMENT clause.
      if (((IProcedure)obj).Specific != null && ((IProcedure)obj).Specific.Trim().Length != 0)
        ddl = ddl + " SPECIFIC " + prefix + ((IProcedure)obj).Specific + "\r\n";
      if (((IProcedure)obj).Fenced != null && ((IProcedure)obj).Fenced.Trim().Length != 0)
        ddl = ddl + "WLM ENVIRONMENT " + ((IProcedure)obj).Fenced + "\r\n";
      if (((IProcedure)obj).RunOptions != null && ((IProcedure)obj).RunOptions.Trim().Length != 0)
        ddl += "RUN OPTIONS '" + ((IProcedure)obj).RunOptions + "'\r\n";

      // Uses Parameter collection here...
      ddl = ddl + ((IRoutine)obj).FullProcedureFunctionOptions();

      string sGrantStments = generateGrantRevokeStatement_ForPrivileges(dc, obj);
      // Grant text is added only when db2vcxml.f.b accepts it.
      if (db2vcxml.f.b(sGrantStments))
      {
        // Look for a parameter whose type is REAL, FLOAT or not supported by the connection.
        bool typeNotSupported = false;

        foreach (object parmKey in ((IRoutine)obj).Parms.Keys)
        {
          IParm parmObj = (IParm)((IRoutine)obj).Parms[parmKey];
          if (parmObj == null)
            continue;

          if (parmObj.TypeName.ToString().ToUpper().Equals("REAL") || parmObj.TypeName.ToString().ToUpper().Equals("FLOAT"))
          {
            typeNotSupported = true;
            break;
          }

          // The connection's supported type list is fetched again for each parameter and compared
          // without regard to case. The scan stops at the first REAL, FLOAT or unlisted type.
          string[] supportedTypes = dc.VsConnInst.GetSupportedDataTypes().ToArray();
          bool typeFound = false;
          int index = 0;
          while(index < supportedTypes.Length)
          {
              if (parmObj.TypeName.ToString().ToUpper().Equals(supportedTypes[index].ToString().ToUpper()))
              {
                  typeFound = true;
                  break;
              }
              index++;
          }

          if (!typeFound)
          {
            typeNotSupported = true;
            break;
          }
        }

        // The grants go in unwrapped when every type passed or when a specific name is set.
        // Otherwise they are placed between ScriptOptions markers that turn errors off and back
        // on, each followed by the statement separator. Example: one FLOAT parameter and no
        // specific name give the wrapped form.
        if (!typeNotSupported || (((IProcedure)obj).Specific != null && ((IProcedure)obj).Specific.Trim().Length != 0))
        {
          ddl += sGrantStments;
          ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
        }
        else
        {
          ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;

          ddl += "\r\n-- <ScriptOptions errors= \"off\"/>";
          ddl += sGrantStments;

          ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;

          ddl += "\r\n-- <ScriptOptions errors= \"on\"/>";
          ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
        }
      }

      // Any collected message, including grant problems, becomes a VSCreateDDLException that
      // carries the messages and the script built so far.
      if (validationErrors != null && validationErrors.Length != 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSAREA_VSPROVIDERCOMMON).TraceError, validationErrors);
        throw new VSCreateDDLException(validationErrors, ddl);
      }

      return ddl;
    }

    /// <summary>
    /// generateGrantRevokeStatement_ForPrivileges
    /// </summary>
    /// <param name="dc"></param>
    /// <param name="sp"></param>
    /// <returns></returns>
    protected string generateGrantRevokeStatement_ForPrivileges(IBM.Data.Tools.BravoZa.DataConn dc, IBM.Data.Tools.BravoZa.Core sp)
    {
      string grantStmts = "";

      try
      {
        // The privilege provider is asked for grant text only when the connection, its instance
        // and the provider all exist; otherwise an empty string is returned.
        if (dc != null && dc.VsConnInst != null && dc.VsConnInst.PrivilegeRoutineObjectProvider != null)
          grantStmts += dc.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(sp.Parent, (IBM.Data.Tools.BravoZa.IServerCore)sp);

      }
      catch (VSCreateDDLException de)
      {
        // A VSCreateDDLException with a message adds a localized heading and that message to
        // validationErrors, and its partial DDL is kept as grant text. One without a message is
        // ignored.
        if (de.Message != null && de.Message.Length != 0)
        {
          validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
          validationErrors = validationErrors + de.Message + "\r\n";
          grantStmts = grantStmts + de.DDL;
        }
      }
      catch (Exception ddle)
      {
        // Other exceptions are traced with their stack and swallowed, so the caller receives
        // whatever text was already built.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSPROVIDER_CDBTEXT).TraceError, ddle.StackTrace);
      }

      return grantStmts;
    }

    public override string GetDefaultVersion(IProcedure obj)
    {
      // Always reports version 0, whatever the procedure.
      return "0";
    }

    public override int GetProcedureBodyOffsetForDebugger()
    {
        // Returns the fixed offset 1 for every procedure.
        return 1;
    }
  }

}
