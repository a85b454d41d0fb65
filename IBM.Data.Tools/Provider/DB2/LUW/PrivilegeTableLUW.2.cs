/*
 * Supports table privileges through three independent methods: a SYSCAT.TABAUTH query listing each
 * grantee's authorities on one table, the fixed set of eight table privileges a user can pick
 * from, and assembly of REVOKE, GRANT and WITH GRANT OPTION statements from privilege lists that
 * have already been started. The statement builder relies on the UserPublic and StatementSeparator
 * members it reads but does not declare. The list and statement builders trace failures instead of
 * throwing them, so callers receive whatever was built before the failure.
 */
using System;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class PrivilegeTableLUW : VSPrivilegeTableDB2
    {	
        public PrivilegeTableLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection) : base(vsConnection)
        {			
        }
        /// <summary>
        /// A null or empty schema or table name is traced and rejected with an ArgumentException
        /// before any SQL is built. The query returns one row per grantee, with each authority
        /// column renamed to its privilege name. Doubling the quotes in the names keeps them inside
        /// their literals.
        /// </summary>
        public override IBM.Data.Tools.Provider.Common.VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component5).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(573, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
                        
            string strSQL="";

            strSQL += "SELECT GRANTEE, GRANTEETYPE, CONTROLAUTH as control, ALTERAUTH as alter, " + 
               "DELETEAUTH as delete, INDEXAUTH as index, INSERTAUTH as insert, SELECTAUTH as select, REFAUTH as references, UPDATEAUTH as update FROM SYSCAT.TABAUTH";
            string strWhereClauseOrderBy;
            strWhereClauseOrderBy = " WHERE TABSCHEMA='" + schemaName.Replace("'", "''") + "' and TABNAME = '" + 
                            uniqueName.Replace("'", "''") + "'" + "ORDER BY GRANTEETYPE DESC";
     
            strSQL += strWhereClauseOrderBy;
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError,strSQL);
            VsaiDB2Trace.FncData(573, 2, strSQL);
            return base.GetSQLCommand(strSQL);
        }		
        /// <summary>
        /// Control uses the plain yes/no choice list, and the other seven use the list that also
        /// allows granting. Each privilege starts on the second entry of its list. If building
        /// fails, the error is traced and the returned list holds only the entries added before it,
        /// possibly none.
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
                privilegesList.Add(new VSDBPrivilege("Alter", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
                privilegesList.Add(new VSDBPrivilege("Index", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
                privilegesList.Add(new VSDBPrivilege("References", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, "Error in GetPrivileges in PrivilegeTableLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(572, 1, e.StackTrace);
            }
            return privilegesList;
        }		
        /// <summary>
        /// Builds up to three statements in the fixed order revoke, grant, grant with option, and
        /// each flag decides whether its piece is used. dbChanges starts null, and C# treats a null
        /// in concatenation as empty. So the result begins with a line break and the separator, and
        /// it stays null when no flag is set.
        /// </summary>
        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
            bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
        {
            string dbChanges = null;
            try
            {
				if (revokeExists)
				{
					// Drops the last two characters of the accumulated list, so "REVOKE SELECT,
					// INSERT, " becomes "REVOKE SELECT, INSERT". A string shorter than two
					// characters throws, and the catch below traces it and returns the statements
					// built so far.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);
					privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName + " FROM ";

	                // The grantee type goes before the grantee name, except for the UserPublic
	                // identifier, which is written alone after FROM.
	                if (!(identifier.Trim().Equals(UserPublic)))
	                {
			            privilegesRevokeSQL = privilegesRevokeSQL + privilegeType + " ";
	                }
                                                                                            					
					privilegesRevokeSQL = privilegesRevokeSQL + identifier;
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}

				if (grantExists)
				{
					// Same trimming and ON TABLE clause as the revoke branch, with TO in place of
					// FROM.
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
					
					// Same shape as the grant statement, with WITH GRANT OPTION placed after the
					// grantee.
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeTableLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(571, 1, e.StackTrace);
            }
            return dbChanges;
        }		
    }
}
