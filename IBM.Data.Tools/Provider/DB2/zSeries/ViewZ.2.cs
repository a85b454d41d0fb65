/*
 * Supplies catalog queries and DDL for views on the mainframe database. The queries join
 * SYSIBM.SYSVIEWS or SYSIBM.SYSCOLUMNS with SYSIBM.SYSTABLES, restricted to TYPE 'V'. Where the
 * generic filter is used, catalog columns are renamed inside a derived table called TEMP so the
 * filter can refer to tabschema and tabname. GetAlterDDL either drops and recreates a changed view
 * or, when nothing structural changed, emits grant and revoke statements. GetPrivilegesDDL reports
 * privilege errors through the generatedStatements field, which GetAlterDDL clears first and
 * checks last.
 */
using System;
using System.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    // Tables view  class
    public class ViewZ : VSViewDB2
    {
        /// <summary>
        /// Collects user-facing error text during one GetAlterDDL call. A non-empty value makes
        /// that call throw.
        /// </summary>
        private string generatedStatements;

        public ViewZ(VSConnection vsConnection) : base(vsConnection)
        {
        }

        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            string filter = null;

            // The filter is written against qualified SYSVIEWS columns here because this query has
            // no derived table.
            if (Filter != null)
            {
                filter = Filter.GetFilterString("SYSIBM.SYSVIEWS.CREATOR", "SYSIBM.SYSVIEWS.NAME");
            }

            // Whether or not the filter supplied a WHERE, the view-to-table join and the TYPE 'V'
            // restriction are added, opened by WHERE or AND as needed.
            if (filter == null || filter.Length == 0)
                filter = " Where SYSIBM.SYSVIEWS.Creator= SYSIBM.SYSTABLES.Creator AND SYSIBM.SYSVIEWS.NAME =  SYSIBM.SYSTABLES.NAME  AND SYSIBM.SYSTABLES.TYPE IN ('V') ";
            else
                filter += " and SYSIBM.SYSVIEWS.Creator= SYSIBM.SYSTABLES.Creator AND SYSIBM.SYSVIEWS.NAME =  SYSIBM.SYSTABLES.NAME  AND SYSIBM.SYSTABLES.TYPE IN ('V') ";

            // The exact schema and name are then required on both catalog tables, each quoted
            // after EscapeLiteral doubles its apostrophes.
            filter += "AND SYSIBM.SYSVIEWS.CREATOR = '" + EscapeLiteral(schemaName) +
                      "'  and  SYSIBM.SYSTABLES.Creator ='" + EscapeLiteral(schemaName) +
                      "'  AND SYSIBM.SYSVIEWS.NAME ='" + EscapeLiteral(uniqueName) +
                      "' and   SYSIBM.SYSTABLES.NAME = '" + EscapeLiteral(uniqueName) + "'";

            // RTRIM removes trailing blanks from the schema and view names in the result.
            return GetSQLCommand(
                "SELECT RTRIM(SYSIBM.SYSVIEWS.CREATOR) as TABSCHEMA, RTRIM(SYSIBM.SYSVIEWS.NAME) as TABNAME,  CHECK as VIEWCHECK, TEXT  AS TEXT, COLCOUNT, REMARKS  FROM SYSIBM.SYSVIEWS, SYSIBM.SYSTABLES " +
                filter +
                " ORDER BY TABNAME, TABSCHEMA");
        }

        public override VSCommand GetDbObject()
        {
            string filter = null;

            // Is a schema name specified?
            if (Filter != null)
            {
                filter = Filter.GetFilterString("tabschema", "tabname");
            }

            // TYPE 'V' keeps only views among the SYSTABLES rows.
            if (filter == null || filter.Length == 0)
                filter = " WHERE TYPE IN ('V') ";
            else
                filter += " AND TYPE IN ('V') ";


            // The renamed columns exist only in the TEMP derived table, which is why the filter on
            // tabschema and tabname can be applied to this query.
            return GetSQLCommand(


                "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS FROM " +
                "(SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS FROM SYSIBM.SYSTABLES) AS TEMP " +
                filter +
           " ORDER BY TABNAME, TABSCHEMA");

        }

        /// <summary>
        /// Customize DataTable before it is databound to the Server Explorer
        /// This dataTable will be direct child of a database
        /// </summary>
        /// <param name="dt">The DataTable to be customized</param>
        protected override void customizeVSDataTable(ref DataTable dt)
        {
            // A null table is treated as an argument error rather than skipped.
            if (dt == null)
                throw new ArgumentException("customizeVSDataTable");

            // First, let the super class do its customizations.
            base.customizeVSDataTable(ref dt);

            // Add TEXT column
            if (dt.Columns.Contains("TEXT") == false)
            {
                // TEXT is added only when absent, and every existing row then gets 0 in it. A
                // table that already has a TEXT column is left as it is.
                dt.Columns.Add("TEXT");

                if ((dt.Columns.Contains("TEXT") == true))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["TEXT"] = 0;
                    }

                }
            }

        }

        public override VSCommand GetDbObjectDetails()
        {
            string filter = null;

            // Is a schema name specified?
            if (Filter != null)
                filter = Filter.GetFilterString("tabschema", "tabname");
            // Without a Filter, the statement lists the columns of every view, because
            // GetSQLStatementDB2 turns the null filter into an empty string.
            return GetSQLCommand(GetSQLStatementDB2(filter));
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2_Z).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // The filter names columns of the TEMP derived table, so it opens with WHERE. Quotes
            // are doubled, so AB'C becomes 'AB''C'.
            string filterClause = " where tabschema='" + EscapeLiteral(schemaName) +
                                  "' and tabname = '" + EscapeLiteral(uniqueName) + "'";

            return GetSQLCommand(GetSQLStatementDB2(filterClause));
        }

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // Returns the stored view text for one owner and name. The join and the TYPE 'V'
            // condition exclude a table of the same name.
            string filter = " where sysibm.systables.creator='" + EscapeLiteral(owner) +
                            "' and sysibm.systables.name = '" + EscapeLiteral(uniqueName) + "' and SYSIBM.SYSVIEWS.Creator= SYSIBM.SYSTABLES.Creator AND SYSIBM.SYSVIEWS.NAME =  SYSIBM.SYSTABLES.NAME  AND SYSIBM.SYSTABLES.TYPE IN ('V') ";
            return GetSQLCommand(

            "SELECT TEXT FROM SYSIBM.SYSVIEWS,  SYSIBM.SYSTABLES " + filter
            );
        }


        private string GetSQLStatementDB2(string filterClause)
        {
            if (filterClause == null)
                filterClause = "";

            // COLNO-1 makes column numbers zero-based, so a view's first column, catalog number 1,
            // comes back as 0. FOR FETCH ONLY asks for a read-only cursor.
            return

            "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, UDSCHEMA, LENGTH,SCALE, SOURCETYPEID, DATATYPEID, NULLS, REMARKS FROM " +
            "(SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, TYPESCHEMA, TYPENAME, " +
            "TYPESCHEMA AS UDSCHEMA, C.LENGTH AS LENGTH, C.SCALE AS SCALE, SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS " +
            "FROM SYSIBM.SYSCOLUMNS C  JOIN SYSIBM.SYSTABLES T ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN ('V'))) AS TEMP " +

            filterClause
            + " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY";
        }


        public override string GetAlterDDL(IView oldObj, IView newObj)
        {
            string alterDDL = "";
            string dropDDL = "";
            string tmpDDL = "";
            generatedStatements = "";
            View originalView = oldObj as View;
            View newView = newObj as View;

            // Structural comparison runs only when the original view has a CreateStmt. Text is
            // compared trimmed and upper-cased, so a change of case or outer whitespace alone
            // causes no rebuild. Remarks are compared exactly, and names after trimming.
            if (originalView.CreateStmt != null)
            {
                if ((originalView.Text.Trim().ToUpper() != newView.Text.Trim().ToUpper())
                    || (originalView.Remarks != newView.Remarks)
                    || (originalView.Name.Trim() != newView.Name.Trim()))
                {
                    // When the original has an empty name and the new view has one, the drop is
                    // generated from the new object.
                    if ((originalView.Name.Length == 0) && (newView.Name.Length > 0))
                        oldObj = newObj;

                    dropDDL = GetDropDDL(oldObj);
                    alterDDL = GetAlterDDL(newObj);


                   // BgenNewLine decides whether a line break separates the drop from the
                   // recreate.
                   if ( BgenNewLine )
                        tmpDDL = dropDDL + "\r\n" + alterDDL;
                   else
                        tmpDDL = dropDDL + alterDDL;
                }
            }

            // Privilege changes are generated only when no drop and recreate was produced.
            if ((tmpDDL == null) || (tmpDDL.Trim() == ""))
            {
                string privilegesDDL = GetPrivilegesDDL(originalView, newView);
                if (privilegesDDL != null && privilegesDDL.Trim().Length > 0)
                    tmpDDL += "\n\r" + privilegesDDL;
            }

            // Privilege errors recorded by GetPrivilegesDDL are raised together with the partial
            // DDL, so the caller gets both.
            if ((generatedStatements != null) && (generatedStatements.Trim().Length != 0))
            {
                throw new VSCreateDDLException(this.generatedStatements, tmpDDL);
            }
            return tmpDDL;
        }

        /// <summary>
        /// Asks the connection's trigger provider to compare the two trigger lists. Returns null
        /// when the parent is not a DataConn, when there is no provider, or after a traced error.
        /// </summary>
        private string GetTriggerStatement(View originalView, View newView)
        {
            string tableTriggerDDL = null;
            try
            {
                DataConn pDataConn = newView.Parent as DataConn;
                if (pDataConn != null && pDataConn.VsConnInst != null)
                {
                    VSTrigger pVSTrigger = pDataConn.VsConnInst.TriggerObjectProvider;
                    if (pVSTrigger != null)
                    {
                        tableTriggerDDL = pVSTrigger.GenerateAlterStatement(
                            originalView.ListOfTriggers, newView.ListOfTriggers);
                    }

                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2_ZVMAIN).TraceError, e.StackTrace);
            }
            return tableTriggerDDL;
        }

        private string GetPrivilegesDDL(View originalView, View newView)
        {
            string tableGrantsDDL = "";

            DataConn pDataConn = newView.Parent as DataConn;
            try
            {
                // Grants are compared only when both views have privilege objects and the new one
                // is non-empty; otherwise the result stays empty.
                if (originalView.PrivilegeViewObject != null)
                {
                    if ((newView.PrivilegeViewObject != null) && (newView.PrivilegeViewObject.Count > 0))
                    {
                        VSPrivilege pVSPrivilege = pDataConn.VsConnInst.PrivilegeViewObjectProvider;
                        if (pVSPrivilege != null)
                        {
                            tableGrantsDDL += pVSPrivilege.GetGrantRevokeStatement(
                                originalView.PrivilegeViewObject, newView.PrivilegeViewObject, (IServerCore)newView);

                        }
                    }
                }
            }


            catch (VSCreateDDLException e)
            {
                // A DDL exception with a message adds a localized heading and that message to
                // generatedStatements, and keeps the exception's partial DDL as the result, which
                // makes GetAlterDDL throw.
                if ((e.Message != null) && (e.Message.Length != 0))
                {
                    generatedStatements += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    generatedStatements += e.Message;
                    tableGrantsDDL = e.DDL;
                }
            }
            catch (Exception e)
            {
                // Any other exception is traced and recorded in generatedStatements, and whatever
                // grant text was built so far, normally empty, is returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2_ZVIEW).TraceError, e.StackTrace);
                generatedStatements += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                generatedStatements += e.Message;
            }
            return tableGrantsDDL;
        }

        private static string EscapeLiteral(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

    }
}
