/*
 * Builds DB2 LUW catalog queries for views, turns each into a command through the base
 * GetSQLCommand, and produces alter scripts when a view changes. The list and single-view queries
 * join SYSCAT.VIEWS with SYSCAT.TABLES. The detail queries read the columns of objects of type V
 * or W from SYSCAT.COLUMNS, with a left join to SYSCAT.DATATYPES. Names are placed inside WHERE
 * literals with their single quotes doubled. GetAlterDDL drops and recreates the view when the old
 * view has SQL and its check option, schema or name differ; otherwise it asks the connection's
 * trigger and privilege providers for change scripts. Those helpers append messages to
 * validationErrors, which GetAlterDDL clears first and then raises together with the partial
 * script.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// DB2 LUW view provider. Its alter path does not compare the query text and reports validation
    /// errors from triggers and privileges.
    /// </summary>
    public class ViewLUW : VSViewDB2
    {
        /// <summary>
        /// Holds messages appended by the trigger and privilege helpers during one GetAlterDDL
        /// call; any non-blank text makes that call throw.
        /// </summary>
        private string validationErrors = null;

        public ViewLUW(VSConnection vsConnection) : base(vsConnection)
        {
        }

        public override VSCommand GetDbObject()
        {
            string sFilter = null;
            // A non-empty filter string must already begin the WHERE clause, because the join
            // conditions are appended after it with "and".
            if (Filter != null)
                sFilter = Filter.GetFilterString("viewschema", "viewname");
            // The join between SYSCAT.VIEWS and SYSCAT.TABLES comes only from the filter text.
            // Without these conditions the query would return a cross product.
            if (sFilter == null || sFilter.Length == 0)
                sFilter = " WHERE VIEWSCHEMA = TABSCHEMA AND VIEWNAME =  TABNAME AND TYPE IN ('V') ";
            else
                sFilter = sFilter + " and VIEWSCHEMA = TABSCHEMA AND "
                        + " VIEWNAME = TABNAME AND TYPE IN ('V') ";
            // TYPE 'V' keeps only ordinary views, and rows come back ordered by name first, then
            // by schema.
            return base.GetSQLCommand("SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, "
					+ "VIEWCHECK, QUALIFIER, TEXT, COLCOUNT, REMARKS  FROM SYSCAT.VIEWS, SYSCAT.TABLES "
					+ sFilter
					+ " ORDER BY TABNAME, TABSCHEMA");
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Empty or null names are rejected before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderTableDetailedColumns).TraceError, "ArgumentException: GetDbObjectDetails");
                // The same message also goes to VsaiDB2Trace before the exception is thrown.
                VsaiDB2Trace.FncData(601, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // Doubling the quotes keeps the name inside its literal; for example, O'HARA becomes
            // 'O''HARA'.
            string sFilter = " where tabschema='" + schemaName.Replace("'", "''") + "'" +
                                   " and tabname = '" + uniqueName.Replace("'", "''") + "'";
            return base.GetSQLCommand(getSQLDetails(sFilter));
        }

        private string getSQLDetails(string aFilter)
        {
            // With a null filter the query returns every column of every V or W object. Any filter
            // text follows the TEMP alias, so it must start with WHERE.
            if (aFilter == null) aFilter = "";
            // The left outer join keeps columns that have no SYSCAT.DATATYPES row and gives them a
            // null SOURCETYPE. UDSCHEMA is just TYPESCHEMA repeated under a second name.
            string SQLStatement = "SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, "
            	+ "RTRIM(COLNAME) as COLNAME, COLNO, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS,"
            	+ " REMARKS FROM "
				+ " (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, "
				+ " C.TYPESCHEMA AS UDSCHEMA,"
				+ " DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.REMARKS "
				+ " FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON "
				+ " (C.TABSCHEMA = T.TABSCHEMA AND   "
				+ " C.TABNAME = T.TABNAME AND   "
				+ " T.TYPE IN ('V', 'W'))"
				+ " LEFT OUTER JOIN SYSCAT.DATATYPES DD ON "
				+ " (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP"
				+ aFilter
				+ " ORDER BY TABSCHEMA, TABNAME, COLNO";
            return SQLStatement;
        }

        public override VSCommand GetDbObjectDetails()
        {
            string sFilter = null;
            // Without a Filter, the command returns the columns of all views, ordered by schema,
            // table and column number.
            if (Filter != null)
                sFilter = Filter.GetFilterString("tabschema", "tabname");

            return base.GetSQLCommand(getSQLDetails(sFilter));
        }

        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            // Null names become an empty literal, which matches no rows instead of throwing.
            string sFilter = " where tabschema='" + (schemaName ?? "").Replace("'", "''") + "'" +
                                " and tabname = '" + (uniqueName ?? "").Replace("'", "''") + "'" +
                                " and  viewname=tabname and viewschema=tabschema ";

            return getSQL(sFilter);
        }

        /// <summary>
        /// Uses the same select list as the parameterless GetDbObject, but the caller supplies the
        /// whole WHERE clause, including the join conditions.
        /// </summary>
        private VSCommand getSQL(string aFilter)
        {
            return base.GetSQLCommand("SELECT RTRIM(TABSCHEMA) as TABSCHEMA, RTRIM(TABNAME) as TABNAME, "
					+ "VIEWCHECK, QUALIFIER, TEXT, COLCOUNT, REMARKS  FROM SYSCAT.VIEWS, SYSCAT.TABLES "
					+ aFilter
					+ " ORDER BY TABNAME, TABSCHEMA");
        }

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            string sFilter = " where tabschema='" + (owner ?? "").Replace("'", "''") + "'" +
                               " and tabname = '" + (uniqueName ?? "").Replace("'", "''") + "'" +
                               " and  viewname=tabname and viewschema=tabschema ";

            // Only the stored TEXT column is read. This query has no TYPE condition and no ORDER
            // BY.
            return base.GetSQLCommand("SELECT TEXT "
				+ " from SYSCAT.VIEWS, SYSCAT.TABLES "
				+ sFilter);
        }

        public override String GetAlterDDL(IView oldObj, IView newObj)
        {
            string drop = "";
            string create = "";
            string combined = "";
            // This is reset on every call because the helper catch blocks append to it across one
            // alter.
            validationErrors = "";
            View oldView = oldObj as View;
            View newView = newObj as View;
            // The drop-and-recreate check runs only when the old view has SQL. Check options are
            // compared ignoring case and outer whitespace, schemas exactly, and names after
            // trimming.
            if (oldView.SQL != null)
            {
                // The query text is not compared here, so a change only to the view body produces
                // no drop and create.
                if (oldView.Checkoption.Trim().ToUpperInvariant() != newView.Checkoption.Trim().ToUpperInvariant()
                     || oldView.SchemaName != newView.SchemaName
                     || oldView.Name.Trim() != newView.Name.Trim())
                {
                    // When the old name is empty and the new one is set, for example "" and "V1",
                    // the drop is generated from the new object.
                    if (oldView.Name.Length == 0 && newView.Name.Length > 0)
                        oldObj = newObj;
                    drop = this.GetDropDDL(oldObj);
                    // This calls the single-argument GetAlterDDL overload for the new view, not
                    // GetCreateDDL.
                    create = this.GetAlterDDL(newObj);
                    if (BgenNewLine)
                        combined = drop + "\r\n" + create;
                    else
                        combined = drop + create;
                }
            }
            // Trigger and privilege scripts are produced only when no drop-and-recreate script was
            // built.
            if (combined == null || combined.Trim() == "")
            {
                string triggerAlterStatement = generateAlterStatement_ForTriggers(oldView, newView);
                if (triggerAlterStatement != null && triggerAlterStatement.Trim() != "")
                    combined += triggerAlterStatement;

                string privilegeAlterStatement = constructAlterPrivilegesSql(oldView, newView);
                // The privilege script goes after any trigger script, separated by "\n\r".
                if (privilegeAlterStatement != null && privilegeAlterStatement.Trim().Length > 0)
                    combined += "\n\r" + privilegeAlterStatement;
            }

            #region validations based on renaming the view or go with the create 
            // Errors are thrown together with the generated DDL, so the caller can show both the
            // messages and the partial script.
            if (validationErrors != null && validationErrors.Trim().Length != 0)
                throw new VSCreateDDLException(validationErrors, combined);
            #endregion

            return combined;
        }

        private string generateAlterStatement_ForTriggers(View oldView, View newView)
        {
            string triggerAlterStatement = null;
            try
            {
                // The trigger provider is reached through the new view's parent. A parent that is
                // not a DataConn, or a missing provider, leaves the result null.
                DataConn dConn = (newView.Parent as DataConn);
                if (dConn != null && dConn.VsConnInst != null)
                {
                    VSTrigger trigger = dConn.VsConnInst.TriggerObjectProvider;
                    if (trigger != null)
                        triggerAlterStatement = trigger.GenerateAlterStatement(oldView.ListOfTriggers, newView.ListOfTriggers);
                }
            }
            catch (VSCreateDDLException ex)
            {
                #region validations based on renaming the view or go with the create 
                // Only exceptions with a non-empty message are recorded. Their partial DDL
                // replaces the result, and trigger messages are added without a heading.
                if (ex.Message != null && ex.Message.Length != 0)
                {
                    validationErrors += ex.Message;
                    triggerAlterStatement = ex.DDL;
                    VsaiDB2Trace.FncData(600, 1, validationErrors);
                    VsaiDB2Trace.FncData(600, 2, triggerAlterStatement);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any other exception is only traced, and the method returns null unless a
                // statement was already assigned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderTrigger).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(600, 1, ex.StackTrace);
            }
            return triggerAlterStatement;
        }

        private string constructAlterPrivilegesSql(View oldView, View newView)
        {
            string privilegeAlterStatement = "";
            DataConn dConn = (newView.Parent as DataConn);
            try
            {
                if (dConn != null && dConn.VsConnInst != null)
                {
                    // A script is requested only when both privilege lists exist and the new list
                    // has entries, so emptying the privileges produces no statements.
                    if (oldView.ListOfPrivileges != null && newView.ListOfPrivileges != null && newView.ListOfPrivileges.Count > 0)
                    {
                        VSPrivilege privilege = dConn.VsConnInst.PrivilegeViewObjectProvider;
                        if (privilege != null)
                            privilegeAlterStatement += privilege.GetGrantRevokeStatement(oldView.ListOfPrivileges, newView.ListOfPrivileges, newView);
                    }
                }
            }
            catch (VSCreateDDLException ex)
            {
                #region validations based on renaming the view or go with the create 
                if (ex.Message != null && ex.Message.Length != 0)
                {
                    // A localized heading is added before the privilege messages so they can be
                    // told apart from trigger messages.
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += ex.Message;
                    privilegeAlterStatement = ex.DDL;
                    VsaiDB2Trace.FncData(599, 1, validationErrors);
                    VsaiDB2Trace.FncData(599, 2, privilegeAlterStatement);
                }
                #endregion
            }
            catch (Exception ex)
            {
                #region Tracing and ODC instrumntation for problem determination
                // Other failures are only traced. Because the += did not complete, an empty string
                // is returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(599, 3, ex.StackTrace);
                #endregion
            }
            return privilegeAlterStatement;
        }
    }
}
