/*
 * Reads table rows and column details from the SYSIBM catalog tables, keeping only the table types
 * chosen in the catalog filter, and produces alter and drop scripts for a table. GetAlterDDL
 * compares an old and a new TableCore and joins their differences in a fixed order: a rename
 * statement, then column, key and constraint changes under one shared ALTER TABLE prefix, then
 * index, trigger and privilege statements taken from the connection's other object providers. The
 * alterTableClause field is set by GetAlterDDL and read by the column, foreign key and check
 * constraint helpers whenever they start another statement, so those helpers only prefix correctly
 * when called from it. Each helper records problems in validationErrors instead of stopping.
 * GetAlterDDL clears that field first and, if anything was recorded, throws VSCreateDDLException
 * carrying both the messages and the script built so far.
 */
using System;
using System.Collections;
using System.Data;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  /// <summary>
  /// Zos implementation of TableObjectProvider class
  /// </summary>
  public partial class TableZ : VSTableDB2
  {
    /// <summary>
    /// Used to ask which features the server supports and to reach the key, constraint, index,
    /// trigger and privilege providers that write their parts of the alter script.
    /// </summary>
    private VSConnection connection;
    /// <summary>
    /// Statement separator copied from Core.StatementSeparator when the provider is built; it goes
    /// between generated statements that must run separately.
    /// </summary>
    private string separator;
    /// <summary>
    /// Collects user-facing validation messages, each ending with a line break, while GetAlterDDL
    /// runs; it is reset at the start of every GetAlterDDL call.
    /// </summary>
    public string validationErrors = "";
    /// <summary>
    /// Holds "ALTER TABLE" plus the new table's qualified name, set by GetAlterDDL; while it is
    /// empty, the helpers add no prefix to follow-on statements.
    /// </summary>
    private string alterTableClause = "";

    /// <summary>
    /// Constructor for the z implementation of tables
    /// </summary>
    /// <param name="vsConnection">The connection this provider uses</param>
    public TableZ(VSConnection vsConnection) : base(vsConnection)
    {
      connection = vsConnection;
      separator = Core.StatementSeparator;
    }

    /// <summary>
    /// Instantiation of UIParamPropertiesInst to be a z version of TableColumnProperties
    /// </summary>
    public override void CreateUIParamPropertyInst()
    {
      // Supplies the z-specific column properties class, built on the same connection instance
      // that the base provider keeps.
      UIParamPropertiesInst = new TableColumnPropertiesZ(VsConnectionInst);
    }

    /// <summary>
    /// Returns a VSCommand object that will provide a list of all tables that apply to the object catalog filter, if set
    /// </summary>
    /// <returns>VSCommand</returns>
    public override VSCommand GetDbObject()
    {
      string objFilter = null;
      string tableTypeFilter = getTableTypeFilter();

      // The catalog filter is written against tabschema and tabname, which is why the query below
      // renames CREATOR and NAME to those aliases in an inner select.
      if (Filter != null) objFilter = Filter.GetFilterString("tabschema", "tabname");

      // The type restriction is always present: it becomes the whole WHERE clause when there is no
      // filter text, and otherwise is joined with AND, because a non-empty filter already carries
      // its own WHERE. For example, a filter " WHERE tabschema='A'" becomes " WHERE tabschema='A'
      // AND TYPE IN ('T', 'G', 'X', 'N') ".
      if (objFilter == null)
        objFilter = " WHERE TYPE IN (" + tableTypeFilter + ") ";
      else
        if (objFilter.Length == 0)
          objFilter = " WHERE TYPE IN (" + tableTypeFilter + ") ";
        else
          objFilter = objFilter + " AND TYPE IN (" + tableTypeFilter + ") ";

      return GetSQLCommand
        ("SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS " +
         "FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS " +
               "FROM SYSIBM.SYSTABLES) AS TEMP " +
         objFilter +
         " ORDER BY TABNAME, TABSCHEMA");
    }

    /// <summary>
    /// Returns a VSCommand object that will give you back a table with the specified name
    /// </summary>
    /// <param name="schemaName">schema name</param>
    /// <param name="uniqueName">Unique Name, which for a table is the table name</param>
    /// <returns></returns>
    public override VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      // Single quotes in the names are doubled, so a schema named O'B is matched as the literal
      // 'O''B' and cannot end the string early.
      string filter = " where tabschema='" + EscapeLiteral(schemaName) + "' and tabname = '" + EscapeLiteral(uniqueName) + "'";
      return GetTableCommand(filter);
    }

    /// <summary>
    /// Returns a VSCommand object that will provide the column details of all tables that apply to the object catalog filter, if set
    /// </summary>
    /// <returns></returns>
    public override VSCommand GetDbObjectDetails()
    {
      string objFilter = null;

      if (Filter != null) objFilter = Filter.GetFilterString("tabschema", "tabname");

      // A null filter turns into an empty string inside GetColumnDetailsQuery, so columns of every
      // table of the allowed types are returned.
      return GetSQLCommand(GetColumnDetailsQuery(objFilter));
    }

    /// <summary>
    /// Will obtain extra information from the catalog that will have to be appended to an existed DataTable, the VSDataTable will inherit new columns from this catalog.
    /// </summary>
    /// <param name="dt"></param>
    protected override void customizeVSDataTable(ref DataTable dt)
    {
      // A null table is rejected. Otherwise the base columns are added first, and a COLCOUNT
      // column filled with 0 is added only when it is missing, so values the table already holds
      // are kept.
      if (dt != null)
      {
        base.customizeVSDataTable(ref dt);

        if (dt.Columns["COLCOUNT"] == null)
        {
          dt.Columns.Add("COLCOUNT");

          if (dt.Columns["COLCOUNT"] != null)
          {
            foreach (DataRow dr in dt.Rows)
            {
              dr["COLCOUNT"] = 0;
            }
          }
        }
      }
      else
        throw new ArgumentException("customizeVSDataTable");
    }

    /// <summary>
    /// Same pattern as customizeVSDataTable: after the base changes, an IDENTITY column is added
    /// only if absent, and every row gets an empty string in it.
    /// </summary>
    protected override void customizeVSDataTableDetails(ref DataTable dt)
    {
      if (dt != null)
      {
        base.customizeVSDataTableDetails(ref dt);

        if (dt.Columns["IDENTITY"] == null)
        {
          dt.Columns.Add("IDENTITY");

          if (dt.Columns["IDENTITY"] != null)
          {
            foreach (DataRow dr in dt.Rows)
            {
              dr["IDENTITY"] = "";
            }
          }
        }
      }
      else
        throw new ArgumentException("customizeVSDataTable");
    }


    /// <summary>
    /// Returns a VSCommand object that will provide the column details of the specified table
    /// </summary>
    /// <param name="schemaName">schema name</param>
    /// <param name="uniqueName">unique name</param>
    /// <returns></returns>
    public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
    {
      //Check arguments
      if ((schemaName == null || schemaName.Length == 0) ||
          (uniqueName == null || uniqueName.Length == 0))
      {
        // Both names are required. A missing one is traced on the zSeries provider switch before
        // the exception is thrown, so no catalog query is built.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_ZSERIES).TraceError,
                            "ArgumentException: GetDbObjectDetails");
        throw new ArgumentException("GetDbObjectDetails");
      }
      //If both schema name and unique name are supplied we add to where clause
      string filter = " where tabschema='" + EscapeLiteral(schemaName) + "' and tabname = '" + EscapeLiteral(uniqueName) + "'";

      return GetSQLCommand(GetColumnDetailsQuery(filter));
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a SQL string literal; for example A'B
    /// becomes A''B. Null is returned unchanged.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
      if (value == null)
        return null;
      return value.Replace("'", "''");
    }

    /// <summary>
    /// Same catalog select as the filtered GetDbObject, but uses the caller's WHERE text as given,
    /// with no table type restriction added.
    /// </summary>
    private VSCommand GetTableCommand(string filter)
    {
      return GetSQLCommand
        ("SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS " +
         "FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS " +
               "FROM SYSIBM.SYSTABLES) AS TEMP " + filter + " ORDER BY TABNAME, TABSCHEMA");
    }

    /// <summary>
    /// The filter is applied to the outer select, so it must use the aliases TABSCHEMA and TABNAME.
    /// COLNO is shifted down by one, so catalog column 1 is reported as 0. The left join to the
    /// sequence dependency tables fills INCREMENT, START and CACHE for columns tied to a sequence
    /// and leaves them null otherwise. The inner join to SYSTABLES drops columns of tables whose
    /// TYPE is outside the type filter. C.DEFAULT feeds both GENERATED and IDENTITY, and
    /// C.DEFAULTVALUE feeds both DEFAULT and TEXT. FOR FETCH ONLY makes the cursor read-only.
    /// </summary>
    private string GetColumnDetailsQuery(string filter)
    {
      if (filter == null) filter = "";
      string tableTypeFilter = getTableTypeFilter();

      return
        "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, UDSCHEMA, LENGTH, LENGTH2, " +
        " SCALE, SOURCETYPEID, " +
        " DATATYPEID, NULLS, REMARKS , GENERATED, DEFAULT, TEXT " +
        " , INCREMENT, START, CACHE, IDENTITY, ISBINARYDATA " +
        " FROM (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS " +
        " TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS " +
        " LENGTH, C.LENGTH2 AS LENGTH2, C.SCALE AS SCALE, SOURCETYPEID," +
        " DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS , " +
        " C.DEFAULTVALUE AS DEFAULT, C.DEFAULT AS GENERATED, C.DEFAULT AS IDENTITY, C.DEFAULTVALUE AS TEXT " +
        " , C.FOREIGNKEY AS ISBINARYDATA, SEQ.INCREMENT, SEQ.START, SEQ.CACHE " +
        " FROM SYSIBM.SYSCOLUMNS C" +
        " LEFT " +
        " OUTER JOIN" +
        " TABLE (" +
        " SELECT SQD.DCREATOR, SQD.DNAME, SQD.DCOLNAME, SQ.INCREMENT, SQ.START, SQ.CACHE " +
        " FROM " +
        "  SYSIBM.SYSSEQUENCESDEP SQD," +
        " SYSIBM.SYSSEQUENCES SQ" +
        " WHERE " +
        " SQ.SEQUENCEID = " +
        " SQD.BSEQUENCEID" +
        " ) SEQ ON (C.TBCREATOR=SEQ.DCREATOR AND C.TBNAME=SEQ.DNAME AND C.NAME=SEQ.DCOLNAME) " +
        " JOIN SYSIBM.SYSTABLES T ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN (" + tableTypeFilter +
        "))" +
        " " +
        " ) AS TEMP " + filter + " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY ";
    }

    /// <summary>
    /// Returns the alter DDL string that turns the old table definition into the new one
    /// </summary>
    /// <param name="oldObj"></param>
    /// <param name="newObj"></param>
    /// <returns></returns>
    public override string GetAlterDDL(ITable oldObj, ITable newObj)
    {
      // The rename statement is written only when the names differ case-sensitively, so a change
      // in letter case alone also produces RENAME TABLE. It names the old qualified table and the
      // new bare name, and ends with the separator so it runs before the alter statements.
      string renameDDL = "";
      string support = "";
      validationErrors = "";
      try
      {
        TableCore curTable = oldObj as TableCore;
        TableCore newTable = newObj as TableCore;
        // Input that is not a TableCore yields an empty script; validationErrors has already been
        // cleared, so no exception follows.
        if (curTable == null || newTable == null)
          return support;

        //Order here does matter. Rename before all the other properties changed
        if (string.Compare(curTable.Name, newTable.Name, false) != 0)
          renameDDL = "RENAME TABLE " +
                      IBM.Data.Tools.db2vcmui.nongui.utilities.NameFormatter.FormatQualifiedName(curTable.GetSchemaName(), curTable.Name, null) +
                      " TO " + newTable.Name + "\n\r" + separator + "\n\r";

        // Built from the new name, so every statement after the rename addresses the table by its
        // new name.
        alterTableClause = "ALTER TABLE " +
                           IBM.Data.Tools.db2vcmui.nongui.utilities.NameFormatter.FormatQualifiedName(newTable.GetSchemaName(), newTable.Name, null);
        // Ensures the ALTER TABLE prefix is written once for the column, primary key, e, foreign
        // key and check constraint sections. The first section that produces text writes it, and
        // later sections continue the same statement after a line break.
        bool alterTableWritten = false;

        string validation = GetColumnAlterDDL(curTable, newTable);
        string columnDDL = "";
        if (validation != null && validation.Length != 0)
        {
          // Column clauses begin with " ADD COLUMN" or " ALTER COLUMN", so they attach directly to
          // the prefix.
          columnDDL = alterTableClause + validation;
          alterTableWritten = true;
        }
        support = renameDDL;
        if (columnDDL.Length != 0)
          support += columnDDL;

        validation = GetPrimaryKeyAlterDDL(curTable, newTable);
        if (validation != null && validation.Length != 0)
        {
          if (!alterTableWritten)
          {
            support += alterTableClause;
            alterTableWritten = true;
          }
          support = support + "\n\r" + validation;
        }
        // The result of e is placed like the primary key text: under the shared prefix, on a new
        // line.
        validation = e(curTable, newTable);
        if (validation != null && validation.Length != 0)
        {
          if (!alterTableWritten)
          {
            support += alterTableClause;
            alterTableWritten = true;
          }
          support = support + "\n\r" + validation;
        }
        validation = GetForeignKeyAlterDDL(curTable, newTable);
        if (validation != null && validation.Length != 0)
        {
          if (!alterTableWritten)
          {
            support += alterTableClause;
            alterTableWritten = true;
          }
          support = support + "\n\r" + validation;
        }
        validation = GetCheckConstraintAlterDDL(curTable, newTable);
        if (validation != null && validation.Length != 0)
        {
          if (!alterTableWritten)
          {
            support += alterTableClause;
            alterTableWritten = true;
          }
          support = support + "\n\r" + validation;
        }
        // Index, trigger and privilege text comes as complete statements from their providers, so
        // no ALTER TABLE prefix is added; results that are only whitespace are dropped.
        validation = GetIndexAlterDDL(curTable, newTable);
        if (validation != null && validation.Trim().Length != 0)
          support = support + "\n\r" + validation;
        validation = GetTriggerAlterDDL(curTable, newTable);
        if (validation != null && validation.Trim().Length != 0)
          support = support + "\n\r" + validation;
        validation = GetPrivilegeAlterDDL(curTable, newTable);
        if (validation != null && validation.Trim().Length != 0)
          support = support + "\n\r" + validation;
      }
      catch (Exception ex)
      {
        // An unexpected failure is only traced. The part of the script already built is still
        // returned, or thrown if validation errors exist.
        VSTrace.WriteLineIf(
          VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      // Any message a helper recorded turns the result into VSCreateDDLException, which holds the
      // messages together with the partial script so the caller can show both.
      if (validationErrors != null && validationErrors.Length != 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError,
                            validationErrors);

        VSCreateDDLException veEEx = new VSCreateDDLException(validationErrors, support);
        throw veEEx;
      }
      return support;
    }

    private string GetPrivilegeAlterDDL(TableCore origTable, TableCore newTable)
    {
      string support = "";
      try
      {
        // Runs only when both privilege lists exist and the new table has at least one entry. The
        // privilege provider compares the two lists and returns the GRANT and REVOKE text.
        if (origTable.GetPrivileges() != null && newTable.GetPrivileges() != null &&
            newTable.GetPrivileges().Count > 0)
        {
          VSPrivilege rc = connection.PrivilegeTableObjectProvider;
          if (rc != null)
            support += rc.GetGrantRevokeStatement(origTable.GetPrivileges(), newTable.GetPrivileges(), newTable);
        }
      }
      catch (VSCreateDDLException ex)
      {
        if (ex.Message != null && ex.Message.Length != 0)
        {
          // A provider validation failure adds a localized heading and the message to
          // validationErrors, and keeps whatever DDL the exception carried.
          validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
          validationErrors = validationErrors + ex.Message + "\r\n";

          support = support + ex.DDL;
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError,
                            ex.Message);
      }

      return support;
    }

    /// <summary>
    /// Walks the new table's columns and turns each column's action flag into a clause. Nothing is
    /// produced when either table has no columns.
    /// </summary>
    private string GetColumnAlterDDL(TableCore origTable, TableCore newTable)
    {
      string str1 = "";
      string str2 = "";
      try
      {
        if (newTable.ListOfColumns == null || newTable.ListOfColumns.Count == 0)
          return str2;
        if (origTable.ListOfColumns == null || origTable.ListOfColumns.Count == 0)
          return str2;

        string str4 = "";
        IEnumerator enumerator = newTable.ListOfColumns.Keys.GetEnumerator();
        bool supportsCharBin = connection.IsFeatureSupported(ProviderFeature.SUPPORTS_CHAR_BINARY);
        // Counts added columns. Only the first ADD follows the prefix the caller writes; each
        // later ADD starts a new statement. Adding C1 and C2 to S.T gives " ADD COLUMN <C1 DDL>
        // \r\n" and then "<separator>\r\nALTER TABLE S.T ADD COLUMN <C2 DDL> \r\n".
        int num = 0;
        while (enumerator.MoveNext())
        {
          ColumnCore vsColumn1 = (ColumnCore)newTable.ListOfColumns[enumerator.Current];
          if (vsColumn1 == null)
            continue;

          if (string.Compare(vsColumn1.GetActionFlag(), ServerCore.ACTION_FLAG.ADD.ToString(), false) == 0)
          {
            str2 = "";
            if (num > 0 && alterTableClause != null && alterTableClause.Length != 0)
              str2 = str2 + separator + "\r\n" + alterTableClause;
            str2 += " ADD COLUMN ";
            // GetColumnDDL returns its validation message through str4, which is appended to
            // validationErrors once this column is finished.
            str2 += vsColumn1.GetColumnDDL(connection, out str4);
            num++;
          }
          else if (string.Compare(vsColumn1.GetActionFlag(), ServerCore.ACTION_FLAG.REMOVE.ToString(), false) == 0)
          {
            //Nothing should really be done here
          }
          else if (string.Compare(vsColumn1.GetActionFlag(), ServerCore.ACTION_FLAG.MODIFY.ToString(), false) == 0)
          {
            int index = -1;
            // The index found by ContainsMatch is used as a key of the original column list, and
            // the column stored at that key's position is taken as the old definition.
            IBM.Data.Tools.BravoZa.Core.ContainsMatch(origTable.ListOfColumns, vsColumn1, out index);
            ColumnCore vsColumn2 = null;
            if (index >= 0)
              vsColumn2 = origTable.ListOfColumns.GetByIndex(origTable.ListOfColumns.IndexOfKey(index)) as ColumnCore;
            if (vsColumn2 != null)
            {
              // When the server can alter data types, any change in the trimmed type name
              // (case-sensitive) or in the length produces SET DATA TYPE. Otherwise only a length
              // change on VARCHAR, CHAR or CHARACTER does, and char-binary output is turned off.
              // Scale is not compared.
              if (connection.IsFeatureSupported(ProviderFeature.ALTER_COLUMN_DATA_TYPE))
              {
                if (string.Compare(vsColumn2.GetDataTypeName().Trim(), vsColumn1.GetDataTypeName().Trim(), false) != 0 ||
                    vsColumn2.GetLength() != vsColumn1.GetLength())
                {
                  str2 = " ALTER COLUMN ";
                  str2 = str2 + vsColumn1.Name + " SET DATA TYPE ";
                  str2 += vsColumn1.GetDataTypeDDL(connection, supportsCharBin);
                }
              }
              else
              {
                string dataType = vsColumn1.GetDataTypeName().Trim();
                if (vsColumn2.GetLength() != vsColumn1.GetLength() &&
                    (dataType.Equals(VSDataType.SQL_TYPE_VARCHAR) || dataType.Equals(VSDataType.SQL_TYPE_CHAR)
                     || dataType.Equals(VSDataType.SQL_TYPE_CHARACTER)))
                {
                  str2 = " ALTER COLUMN ";
                  str2 = str2 + vsColumn1.Name + " SET DATA TYPE ";
                  str2 += vsColumn1.GetDataTypeDDL(connection, false);
                }
              }

              // Identity differences come from GetAlterIdentityString and are written as SET
              // GENERATED ALWAYS followed by those options.
              if (connection.IsFeatureSupported(ProviderFeature.IDENTITY))
              {
                string alterDDl = GetAlterIdentityString(vsColumn2, vsColumn1);
                if (alterDDl != null && alterDDl.Length != 0)
                {
                  str2 += (str2.Length != 0 ? " \r\n" : "") + " ALTER COLUMN ";
                  str2 = str2 + vsColumn1.Name + " SET GENERATED ALWAYS ";
                  str2 += alterDDl;
                }
              }
            }
          }

          // Each non-empty clause ends with " \r\n". Both the clause and the error text are reset
          // so the next column starts clean.
          if (str2 != null && str2.Length != 0)
            str1 = str1 + str2 + " \r\n";
          if (str4 != null && str4.Length != 0)
            validationErrors = validationErrors + str4 + "\r\n";
          str4 = "";
          str2 = "";
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      return str1;
    }

    /// <summary>
    /// GEt the DDL string for changes to Identity
    /// </summary>
    /// <param name="origCol"></param>
    /// <param name="curCol"></param>
    public string GetAlterIdentityString(ColumnCore origCol, ColumnCore curCol)
    {
      // Produces identity changes only when the column was and still is an identity column; adding
      // or removing identity gives an empty string. For example, start 1 changed to 100 and
      // increment 1 changed to 5 gives " RESTART WITH 100 SET INCREMENT BY 5". Turning caching off
      // emits SET NO CACHE; otherwise a different cache size emits SET CACHE with the new value.
      string resultStr = "";
      try
      {
        if (origCol.IsIdentity() == curCol.IsIdentity())
        {
          if (curCol.IsIdentity())
          {
            if (origCol.GetStart() != curCol.GetStart())
              resultStr = resultStr + " RESTART WITH " + curCol.GetStart();
            if (origCol.GetIncrement() != curCol.GetIncrement())
              resultStr = resultStr + " SET INCREMENT BY " + curCol.GetIncrement();
            if (origCol.IsCached() && !curCol.IsCached())
              resultStr += " SET NO CACHE ";
            else if (origCol.GetCache() != curCol.GetCache())
              resultStr = resultStr + " SET CACHE " + curCol.GetCache();
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      return resultStr;
    }

    private string GetPrimaryKeyAlterDDL(TableCore origTable, TableCore newTable)
    {
      string str1 = "";
      try
      {
        // The primary key provider is asked only when IsPrimaryKeyChanged reports a difference. On
        // a validation failure the message is recorded and the carried DDL is appended after a
        // comma.
        VSPrimaryKey pc = connection.PrimaryKeysObjectProvider;
        if (pc != null && IsPrimaryKeyChanged(origTable.PrimaryKey, newTable.PrimaryKey))
          str1 += pc.GetAlterDDL(origTable.PrimaryKey, newTable.PrimaryKey);
      }
      catch (VSCreateDDLException ex)
      {
        if (ex.Message != null)
        {
          if (ex.Message.Length != 0)
          {
            validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIMARY_KEY_DEF") + "\r\n";
            validationErrors = validationErrors + ex.Message + "\r\n";

            str1 = str1 + ", " + ex.DDL;
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      return str1;
    }

    /// <summary>
    /// Returns false when neither key exists and true when only one does. It also returns true when
    /// the key name differs or the column count differs, or when the column stored under the same
    /// list key has a different name, so (A, B) against (A, C) is a change. A list key missing from
    /// the original is skipped, and any exception yields false.
    /// </summary>
    private bool IsPrimaryKeyChanged(Core origKey, Core newKey)
    {
      bool changed = false;
      try
      {
        ColumnsCore vsColumns1 = origKey as ColumnsCore;
        ColumnsCore vsColumns2 = newKey as ColumnsCore;
        if (vsColumns1 == null && vsColumns2 == null)
          return false;
        if (vsColumns1 == null || vsColumns2 == null)
          return true;
        if (string.Compare(origKey.Name, newKey.Name, false) != 0)
          return true;
        if (vsColumns1.ListOfColumns.Count != vsColumns2.ListOfColumns.Count)
          return true;

        IEnumerator enumerator = vsColumns2.ListOfColumns.Keys.GetEnumerator();
        while (enumerator.MoveNext())
        {
          Core origColumn = vsColumns1.ListOfColumns[enumerator.Current] as Core;
          Core newColumn = vsColumns2.ListOfColumns[enumerator.Current] as Core;
          if (origColumn != null && newColumn != null &&
              string.Compare(origColumn.Name, newColumn.Name, false) != 0)
            return true;
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      return changed;
    }

    /// <summary>
    /// Each foreign key of the new table goes to the foreign key provider. Only keys flagged MODIFY
    /// are paired with the original key of the same name; the others are passed with a null
    /// original.
    /// </summary>
    private string GetForeignKeyAlterDDL(TableCore origTable, TableCore newTable)
    {
      string str1 = "";
      string str2 = "";
      string str3 = "";
      try
      {
        if (newTable.ForeignKeys != null)
        {
          if (newTable.ForeignKeys.Count != 0)
          {
            VSForeignKey fkc = connection.ForeignKeysObjectProvider;
            IEnumerator enumerator = newTable.ForeignKeys.Keys.GetEnumerator();
            int num1 = 0;
            int num2 = 0;
            // num1 and num2 count results beginning with " ADD " or "DROP". Once either is above
            // zero, each further result opens a new statement with the separator and the ALTER
            // TABLE prefix, while the first one follows the prefix the caller writes. Results that
            // begin with neither do not raise the counts.
            while (enumerator.MoveNext())
            {
              // Failures are caught per key, so one invalid foreign key does not stop the rest.
              // Its message and partial DDL are collected, and a single localized heading is added
              // after the loop.
              try
              {
                str2 = "";
                ForeignKeyCore foreignKey1 = newTable.ForeignKeys[enumerator.Current] as ForeignKeyCore;
                if (fkc != null)
                {
                  if (foreignKey1 != null)
                  {
                    ForeignKeyCore foreignKey2 = null;
                    if (foreignKey1.GetAction() == ServerCore.ACTION_FLAG.MODIFY.ToString())
                    {
                      int index = -1;
                      if (IBM.Data.Tools.BravoZa.Core.ContainsMatch(origTable.ForeignKeys, foreignKey1.GetKeyName(), out index) && index >= 0)
                        foreignKey2 = origTable.ForeignKeys.GetByIndex(index - 1) as ForeignKeyCore;
                    }
                    str2 = str2 + fkc.GetAlterDDL(foreignKey2, foreignKey1);
                    if (str2 != null)
                    {
                      if (str2.Trim().Length != 0)
                      {
                        if ((num1 > 0 || num2 > 0) && alterTableClause != null && alterTableClause.Length != 0)
                          str1 = str1 + separator + "\r\n" + alterTableClause + " ";
                        if (str2.StartsWith(" ADD "))
                          num1 = num1 + 1;
                        else if (str2.StartsWith("DROP"))
                          num2 = num2 + 1;
                        str1 = str1 + str2;
                      }
                    }
                  }
                }
              }
              catch (VSCreateDDLException ex)
              {
                if (ex.Message != null)
                {
                  if (ex.Message.Length != 0)
                  {
                    str3 = str3 + ex.Message + "\r\n";
                    str1 = str1 + ex.DDL + ", ";
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      if (str3 != null && str3.Length != 0)
      {
        validationErrors = validationErrors + CNLS.loadString("USER_ERROR_FOREIGN_KEY_DEF") + "\r\n";
        validationErrors = validationErrors + str3 + "\r\n";
      }
      return str1;
    }

    /// <summary>
    /// Follows the same per-item pattern as foreign keys, using check constraints and their
    /// constraint names.
    /// </summary>
    private string GetCheckConstraintAlterDDL(TableCore origTable, TableCore newTable)
    {
      string str1 = "";
      string str2 = "";
      string str3 = "";
      try
      {
        if (newTable.ListOfChecks != null)
        {
          if (newTable.ListOfChecks.Count != 0)
          {
            VSConstraint cdc = connection.ConstraintsObjectProvider;
            IEnumerator enumerator = newTable.ListOfChecks.Keys.GetEnumerator();
            int num1 = 0;
            int num2 = 0;
            while (enumerator.MoveNext())
            {
              try
              {
                str2 = "";
                CheckConstraintCore constraint1 = newTable.ListOfChecks[enumerator.Current] as CheckConstraintCore;
                if (cdc != null)
                {
                  if (constraint1 != null)
                  {
                    // Parent is set on both the new and the matched original constraint before the
                    // provider runs, so each one refers to its own table when the DDL is
                    // generated.
                    constraint1.Parent = newTable;
                    CheckConstraintCore constraint2 = null;
                    if (constraint1.GetAction() == ServerCore.ACTION_FLAG.MODIFY.ToString())
                    {
                      int index = -1;
                      if (IBM.Data.Tools.BravoZa.Core.ContainsMatch(origTable.ListOfChecks, constraint1.GetConstraintName(), out index) && index >= 0)
                        constraint2 = origTable.ListOfChecks.GetByIndex(index - 1) as CheckConstraintCore;
                    }
                    if (constraint2 != null)
                      constraint2.Parent = origTable;
                    str2 = str2 + cdc.GetAlterDDL(constraint2, constraint1);
                    if (str2 != null)
                    {
                      if (str2.Trim().Length != 0)
                      {
                        if ((num1 > 0 || num2 > 0) && alterTableClause != null && alterTableClause.Length != 0)
                          str1 = str1 + separator + "\r\n" + alterTableClause + " ";
                        if (str2.StartsWith(" ADD "))
                          num1 = num1 + 1;
                        else if (str2.StartsWith("DROP"))
                          num2 = num2 + 1;
                        str1 = str1 + str2;
                      }
                    }
                  }
                }
              }
              catch (VSCreateDDLException ex)
              {
                if (ex.Message != null)
                {
                  if (ex.Message.Length != 0)
                  {
                    str3 = str3 + ex.Message + "\r\n";
                    str1 = str1 + ex.DDL + ", ";
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      if (str3 != null && str3.Length != 0)
      {
        validationErrors = validationErrors + CNLS.loadString("USER_ERROR_CHECK_CONSTRAINT_DEF") + "\r\n";
        validationErrors = validationErrors + str3 + "\r\n";
      }
      return str1;
    }

    /// <summary>
    /// The index provider receives the new table's index list and returns complete statements;
    /// nothing is produced when that list is null or empty.
    /// </summary>
    private string GetIndexAlterDDL(TableCore origTable, TableCore newTable)
    {
      string str1 = "";
      try
      {
        if (newTable.ListOfIndexes != null)
        {
          if (newTable.ListOfIndexes.Count > 0)
          {
            VSIndex ic = connection.IndexObjectProvider;
            if (ic != null)
              str1 += ic.GenerateAlterStatement(newTable.ListOfIndexes);
          }
        }
      }
      catch (VSCreateDDLException ex)
      {
        if (ex.Message != null)
        {
          if (ex.Message.Length != 0)
          {
            validationErrors = validationErrors + ex.Message + "\r\n";
            str1 = str1 + ex.DDL;
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      return str1;
    }

    /// <summary>
    /// Both trigger lists are passed to the trigger provider, which decides which triggers to
    /// create or drop.
    /// </summary>
    private string GetTriggerAlterDDL(TableCore origTable, TableCore newTable)
    {
      string originalTables = "";

      try
      {
        VSTrigger triggerProvider = connection.TriggerObjectProvider;

        if (triggerProvider != null)
          originalTables += triggerProvider.GenerateAlterStatement(origTable.ListOfTriggers, newTable.ListOfTriggers);
      }
      catch (VSCreateDDLException ex)
      {
        if (ex.Message != null)
        {
          if (ex.Message.Length != 0)
          {
            validationErrors = validationErrors + ex.Message + "\r\n";
            originalTables = originalTables + ex.DDL;
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_API).TraceError, ex.Message);
      }
      return originalTables;
    }

    /// <summary>
    /// Returns a drop DDL for a given table
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override string GetDropSource(ITable obj)
    {
      // Without a DataConn parent and its connection, the text passed to GenerateDrop stays empty.
      // Otherwise index drops come first, then trigger drops, then the table and commit lines,
      // each group ending with a separator.
      if (obj == null)
        throw new ArgumentException("GetDropSource");

      string ddl = "";
      DataConn dataconn = obj.Parent as DataConn;
      if (dataconn != null && dataconn.VsConnInst != null)
      {
        if (dataconn.VsConnInst.IsFeatureSupported(ProviderFeature.INDEXES))
        {
          VSIndex vsindex = dataconn.VsConnInst.IndexObjectProvider;
          if (vsindex != null && obj.ListOfIndexes != null && obj.ListOfIndexes.Count > 0)
          {
            foreach (IIndex i in obj.ListOfIndexes)
              ddl += vsindex.GetDropSource(i);

            // The separator is added only when the index provider returned text.
            if (ddl != null && ddl.Length > 0)
              ddl = ddl + Environment.NewLine + Core.StatementSeparator + Environment.NewLine;
          }
        }
        if (dataconn.VsConnInst.IsFeatureSupported(ProviderFeature.TRIGGERS))
        {
          VSTrigger vsTrigger = dataconn.VsConnInst.TriggerObjectProvider;
          if (vsTrigger != null && obj.ListOfTriggers != null && obj.ListOfTriggers.Count > 0)
          {
            foreach (ITrigger aTrigger in obj.ListOfTriggers)
              ddl += vsTrigger.GetDropSource(aTrigger);

            ddl = ddl + Environment.NewLine + Core.StatementSeparator + Environment.NewLine;
          }
        }
        ddl = ddl + "-- DROP TABLE " + SQLIdentifierFormatter.CombineTheNames(obj.SchemaName, obj.Name, null);

        if (ddl != null && ddl.Length > 0)
        {
          ddl = ddl + Environment.NewLine + Core.StatementSeparator + Environment.NewLine +
                "-- COMMIT" + Environment.NewLine +
                Core.StatementSeparator + Environment.NewLine;
        }
      }
      // The assembled text goes through VSProviderUtil.GenerateDrop before it is returned.
      return VSProviderUtil.GenerateDrop(ddl);
    }

    /// <summary>
    /// Returns a true or false for this dbms indicating existence of indentity value based on a passed in string
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public override bool GetIdentityValue(string str)
    {
      // A case-insensitive match against "I", the value the column query copies from C.DEFAULT
      // into IDENTITY; null or any other text gives false.
      if (string.Compare(str, "I", true) == 0)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Validate whether the table type is supported and returns valid filter strings otherwise set a default value.
    /// </summary>
    /// <returns></returns>
    public string getTableTypeFilter()
    {
      // The default type list is used when there is no filter, no TableTypesFilter, or no "(zOS)"
      // marker.
      string tableTypeFilter = "'T', 'G', 'X', 'N'";
      string dbfilter = "";

      if (Filter != null)
        dbfilter = Filter.TableTypesFilter;

      if (dbfilter != null)
      {
        int i = dbfilter.IndexOf("(zOS)");
        if (i == -1)
          return tableTypeFilter;

        // The text before "(zOS)" is taken to start after the last ")" that precedes the marker; j
        // + 2 skips that ")" and the comma after it. With "T,V(LUW),T,G(zOS)" the marker is at 12
        // and the last earlier ")" is at 7, so j is 9 and the substring is "T,G".
        int j = 0;
        int k = dbfilter.IndexOf(")", 0);
        if (k > -1)
        {
          while (k < i)
          {
            j = k;
            k = dbfilter.IndexOf(")", k + 1);
          }

          if (j > 0)
            j = j + 2;
        }

        dbfilter = dbfilter.Substring(j, i - j);

        tableTypeFilter = "";

        //To create the sql filter needed for the DBMS
        int lengthIndex = 0;
        int beginChar = 0;

        // Each comma-separated code is wrapped in quotes, and quoted codes are joined with ", ".
        // For example, "T,G" becomes "'T', 'G'", ready for TYPE IN (...).
        while (beginChar < dbfilter.Length)
        {
          lengthIndex = dbfilter.IndexOf(',', beginChar);
          if (lengthIndex > -1)
          {
            tableTypeFilter = tableTypeFilter + "'" +
                              dbfilter.Substring(beginChar, lengthIndex - beginChar) + "', ";
            beginChar = lengthIndex + 1;
          }
          else
          {
            tableTypeFilter = tableTypeFilter + "'" + dbfilter.Substring(beginChar) + "'";
            beginChar = dbfilter.Length;
          }
        }
      }

      return tableTypeFilter;
    }

  }
}
