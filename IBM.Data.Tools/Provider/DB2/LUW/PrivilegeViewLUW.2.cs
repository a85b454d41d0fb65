/*
 * Reads and scripts privileges on a view. GetDbObjectDetails queries SYSCAT.TABAUTH for one schema
 * and view name. GetPrivileges offers Select, Insert, Update, Delete and Control, and the query
 * columns are aliased to lowercase forms of those names. GenerateGrantRevokeStatement takes
 * privilege lists the caller has already built and turns them into REVOKE, GRANT and GRANT WITH
 * GRANT OPTION statements, joined by the inherited StatementSeparator.
 */
using System;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// View privileges: same catalog table as tables but without Alter, Index and References, which
    /// this class never offers for views.
    /// </summary>
    public class PrivilegeViewLUW : VSPrivilegeViewDB2
    {	
        public PrivilegeViewLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection): base(vsConnection)
        {		
        }
        public override IBM.Data.Tools.Provider.Common.VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // A null or empty schema or view name is traced first and then rejected with
            // ArgumentException, before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component5).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(569, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            string strSQL = "";
            // Fewer columns than the table query; the aliases must still match the names in
            // GetPrivileges below.
            strSQL += "SELECT GRANTEE, GRANTEETYPE, CONTROLAUTH as control, DELETEAUTH as delete, INSERTAUTH as insert, SELECTAUTH as select, UPDATEAUTH as update FROM SYSCAT.TABAUTH";
            string strWhereClauseOrderBy;
            // Single quotes are doubled, so O'X becomes 'O''X'. No space comes before ORDER BY,
            // because the closing quote already separates the tokens. Rows come out sorted
            // descending by GRANTEETYPE.
            strWhereClauseOrderBy = "" + 
                            " WHERE TABSCHEMA='" + schemaName.Replace("'", "''") + "' and TABNAME = '" + uniqueName.Replace("'", "''") + "'"
                                                  + "ORDER BY GRANTEETYPE DESC";
            strSQL += strWhereClauseOrderBy;
            // The finished SQL text is traced on both channels before the command is created.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, strSQL);
            VsaiDB2Trace.FncData(569, 2, strSQL);
            return base.GetSQLCommand(strSQL);
        }		
        /// <summary>
        /// Each privilege defaults to entry 1 of its option list. Control uses the list without a
        /// grant option. If building fails, the list holds whatever was added before the failure.
        /// </summary>
        public override ArrayList GetPrivileges()
        {			
            ArrayList privilegesList = new ArrayList();

            try
            {
                ArrayList ynPrivilegeList = VSProviderUtil.GetYesNoPrivilegeList();
                ArrayList ynGrantPrivilegeList = VSProviderUtil.GetYesNoGrantPrivilegeList();
                privilegesList.Add(new VSDBPrivilege("Select", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
                privilegesList.Add(new VSDBPrivilege("Insert", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
                privilegesList.Add(new VSDBPrivilege("Update", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
                privilegesList.Add(new VSDBPrivilege("Delete", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
                privilegesList.Add(new VSDBPrivilege("Control", ynPrivilegeList, ynPrivilegeList[1].ToString()));
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, "Error in GetPrivileges in PrivilegeViewLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(568, 1, e.StackTrace);
            }
            return privilegesList;
        }		
        /// <summary>
        /// The caller passes three privilege lists, each ending in two characters that are cut off
        /// here, plus flags telling which of them to emit. The same identifier and privilegeType
        /// apply to every statement.
        /// </summary>
        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
            bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
        {
            // Stays null when no flag is set, so null means there is nothing to change.
            // Concatenating onto null gives just the appended text.
            string dbChanges = null;
            try
            {
				if (revokeExists)
				{
					// An input shorter than two characters throws here. The catch logs it, and
					// whatever dbChanges held so far is returned.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);
					// Views use the ON TABLE form too, so the generated text is identical to the
					// table version apart from which privileges reach it.
					privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName + " FROM ";

	                // PUBLIC is written bare; any other grantee is preceded by privilegeType. For
	                // example, with USER and BOB the result is "... FROM USER BOB". The comparison
	                // is case-sensitive after trimming, and a null identifier throws and is caught
	                // like other failures.
	                if (!(identifier.Trim().Equals(UserPublic)))
	                {
			            privilegesRevokeSQL = privilegesRevokeSQL + privilegeType + " ";
	                }
                                                                                            					
					privilegesRevokeSQL = privilegesRevokeSQL + identifier;
					// Each statement is preceded by CRLF, the separator and CRLF, so the result
					// starts with a line break. The order is revoke, grant, then grant option.
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}

				if (grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);
					privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName + " TO ";

	                if (!(identifier.Trim().Equals(UserPublic)))
	                {
			            privilegesGrantSQL = privilegesGrantSQL + privilegeType + " ";
	                }
				
					privilegesGrantSQL = privilegesGrantSQL + identifier;
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
            
				if (withGrantOptionExists)
				{
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON TABLE " + objName + " TO ";

	                if (!(identifier.Trim().Equals(UserPublic)))
	                {
			            privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + privilegeType + " ";
	                }
					
					// The grant option statement repeats the grantee and appends WITH GRANT OPTION
					// after three spaces.
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeViewLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(570, 1, e.StackTrace);
            }
            // Returns null when no flag was set, or the statements completed before any exception.
            return dbChanges;
        }
    }
}
