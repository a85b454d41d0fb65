/*
 * Builds privilege SQL for DB2 LUW routines, meaning stored procedures and functions. It produces
 * a catalog query that lists who holds execute authority on a routine, and it offers Execute as
 * the only editable privilege. It also assembles REVOKE, GRANT and WITH GRANT OPTION statements
 * from prepared privilege fragments. The routine clause it builds, such as "SPECIFIC PROCEDURE
 * S.N", has the shape of the object name those statements place after ON. Several inherited
 * members come from the base class: VSCacheElementStr, UserPublic, StatementSeparator and
 * GetSQLCommand.
 */
using System;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class PrivilegeRoutineLUW : VSPrivilegeRoutineDB2
    {	
        public PrivilegeRoutineLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection):base(vsConnection)
        {	
        }
        public override IBM.Data.Tools.Provider.Common.VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // A null or empty schema or unique name is logged to both trace channels and rejected
            // before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component5).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(567, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails"); 
            }
            string strSQL="";
            strSQL += "SELECT GRANTEE, GRANTEETYPE, EXECUTEAUTH AS EXECUTE FROM SYSCAT.ROUTINEAUTH";
            string strWhereClauseOrderBy = "";

            // Only the exact value "UDF" selects functions (ROUTINETYPE 'F'). Any other cache
            // element value is queried as a procedure (ROUTINETYPE 'P').
            if (VSCacheElementStr.Equals("UDF"))
            { 
                // Each value has its single quotes doubled, so a schema O'S becomes the literal
                // 'O''S'. Grantees equal to the schema name are excluded. Rows are ordered by
                // GRANTEETYPE descending.
                strWhereClauseOrderBy = " WHERE SCHEMA='" + schemaName.Replace("'", "''") + "' and GRANTEE <> '" + 
                    schemaName.Replace("'", "''") + "' and SPECIFICNAME = '" + uniqueName.Replace("'", "''") + "' and ROUTINETYPE = 'F' ORDER BY GRANTEETYPE DESC";
            }
            else
            { 
                strWhereClauseOrderBy = " WHERE SCHEMA='" + schemaName.Replace("'", "''") + "' and GRANTEE <> '" + 
                    schemaName.Replace("'", "''") + "' and SPECIFICNAME = '" + uniqueName.Replace("'", "''") + "' and ROUTINETYPE = 'P' ORDER BY GRANTEETYPE DESC";
            }
            
            strSQL += strWhereClauseOrderBy;
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, strSQL);
            VsaiDB2Trace.FncData(567, 2, strSQL);
            // The query is only wrapped in a command here. Running it is left to the caller.
            return base.GetSQLCommand(strSQL);
        }			

        public override ArrayList GetPrivileges()
        {			
            ArrayList privilegesList = new ArrayList();

            try
            {
                // Entry 1 of the yes/no/grant list is the default, so the list needs at least two
                // entries. If anything fails, the error is traced and an empty list is returned.
                ArrayList ynGrantPrivilegeList = VSProviderUtil.GetYesNoGrantPrivilegeList();
                privilegesList.Add(new VSDBPrivilege("Execute", ynGrantPrivilegeList, ynGrantPrivilegeList[1].ToString()));
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, "Error in getPrivileges in PrivilegeRoutineLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(566, 1, e.StackTrace);
            }
            return privilegesList;
        }				

        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL,
            string privilegesWithGrantOptionSQL, bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, 
            string privilegeType, string objName)
        {
            // Starting from null works because C# string concatenation treats null as empty. Every
            // appended statement, including the first, is therefore preceded by a line break, the
            // separator and another line break. When no flag is set, the method returns null.
            string dbChanges = null;
            try
            {
				// Statements are emitted in a fixed order: revoke, then grant, then grant with
				// grant option. Each fragment must end with two characters, such as ", ", which
				// Substring strips. A fragment shorter than two characters throws, and the catch
				// below then returns only the statements built before it.
				if (revokeExists)
				{
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);
					privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM ";

	                // The grantee type word is left out for the public identifier. Example:
	                // fragment "EXECUTE, ", objName "SPECIFIC PROCEDURE S.P1", type "USER" and
	                // identifier "U1" give "EXECUTE ON SPECIFIC PROCEDURE S.P1 FROM USER U1
	                // RESTRICT".
	                if (!(identifier.Trim().Equals(UserPublic)))
	                {
			            privilegesRevokeSQL = privilegesRevokeSQL + privilegeType + " ";
	                }
			
					privilegesRevokeSQL = privilegesRevokeSQL + identifier + " RESTRICT";
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}

				if (grantExists)
				{
					// Grants follow the same trimming and type-word rule as revokes, but use TO
					// and have no RESTRICT suffix.
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);
					privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO ";

	                if (!(identifier.Trim().Equals(UserPublic)))
	                {
			            privilegesGrantSQL = privilegesGrantSQL + privilegeType + " ";
	                }
				
					privilegesGrantSQL = privilegesGrantSQL + identifier;
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
			
				if (withGrantOptionExists)
				{
					// This third fragment is a separate GRANT statement that ends in WITH GRANT
					// OPTION.
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON " + objName + " TO ";

	                if (!(identifier.Trim().Equals(UserPublic)))
	                {
			            privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + privilegeType + " ";
	                }
				
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + " WITH GRANT OPTION";
					dbChanges = dbChanges + "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
            }
            catch (Exception e)
            {
                // Errors are traced, not rethrown, so callers receive a partial or null result
                // instead of an exception.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeRoutineLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Component08).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(565, 1, e.StackTrace);
            }
            return dbChanges;
        }
        /// <summary>
        /// The branch is chosen by the runtime type of sc, tested in this order: StoredProcedure,
        /// OleDbFunction, WebServiceFunction, Function. The first test that matches wins. A null or
        /// unrecognised object yields null.
        /// </summary>
        public override string GetObjectName(ServerCore sc)
        {
            string strName = null;
            StoredProcedure sp;
            OleDbFunction func;
            WebServiceFunction wsFunc;
            Function spFunc;
        
            if (sc is StoredProcedure)
            {
                sp=(sc as StoredProcedure);
                if (sp != null)
                {
                    // A non-empty specific name produces the SPECIFIC form. Otherwise the routine
                    // is named by its signature. The schema prefix is dropped when the schema is
                    // null or only whitespace. Example: schema "S" with specific name "SQL1" gives
                    // "SPECIFIC PROCEDURE S.SQL1".
                    if (sp.SpecificName != null && sp.SpecificName.Length!=0)
                    {
                        strName="SPECIFIC PROCEDURE";
                        if (sp.SchemaName != null && sp.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + sp.SchemaName + "." + sp.SpecificName;
                        }
                        else
                            strName=strName + " "+sp.SpecificName;
                    }
                    else
                    {
                        strName = "PROCEDURE";
                        if (sp.SchemaName != null && sp.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + sp.SchemaName + "." + sp.SignatureForPrivilges;
                        }
                        else
                            strName=strName + " " +sp.SignatureForPrivilges;
                    }                   
                }
            }
            else if (sc is OleDbFunction)
            {
                func=(sc as OleDbFunction);
                if (func != null)
                {
                    // Functions read the m_specificName field and use the FUNCTION keyword.
                    // Otherwise the rules match the procedure branch.
                    if (func.m_specificName != null && func.m_specificName.Length != 0)
                    {
                        strName = "SPECIFIC FUNCTION";
                        if (func.SchemaName != null && func.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + func.SchemaName + "." + func.m_specificName;
                        }
                        else
                      	    strName=strName + " "+func.m_specificName;
                    }
                    else
                    {
                        strName = "FUNCTION";
                        if (func.SchemaName != null && func.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + func.SchemaName + "." + func.SignatureForPrivilges;
                        }
                        else
                            strName=strName + " "+func.SignatureForPrivilges;
                    }
                }
            }
            else if (sc is WebServiceFunction)
            {
                // This branch applies the same specific-name and signature rules as the previous
                // function branch.
                wsFunc=(sc as WebServiceFunction);
                if (wsFunc != null)
                {
                    if (wsFunc.m_specificName != null && wsFunc.m_specificName.Length != 0)
                    {
                        strName = "SPECIFIC FUNCTION";
                        if (wsFunc.SchemaName != null && wsFunc.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + wsFunc.SchemaName + "." + wsFunc.m_specificName;
                        }
                        else
                            strName=strName + " "+wsFunc.m_specificName;
                    }
                    else
                    {
                        strName = "FUNCTION";
                        if (wsFunc.SchemaName != null && wsFunc.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + wsFunc.SchemaName + "." + wsFunc.SignatureForPrivilges;
                        }
                        else
                            strName=strName + " "+wsFunc.SignatureForPrivilges;
                    }
                }
            }
            else if (sc is Function)
            {
                // This is the last type checked, so it only receives objects that failed the three
                // earlier tests.
                spFunc=(sc as Function);
                if (spFunc != null)
                {
                    if (spFunc.m_specificName != null && spFunc.m_specificName.Length != 0)
                    {
                        strName = "SPECIFIC FUNCTION";
                        if (spFunc.SchemaName != null && spFunc.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + spFunc.SchemaName + "." + spFunc.m_specificName;
                        }
                        else
                            strName=strName + " "+spFunc.m_specificName;
                    }
                    else
                    {
                        strName="FUNCTION";
                        if (spFunc.SchemaName != null && spFunc.SchemaName.Trim().Length != 0)
                        {
                            strName=strName + " " + spFunc.SchemaName + "." + spFunc.SignatureForPrivilges;
                        }
                        else
                            strName=strName + " "+spFunc.SignatureForPrivilges;
                    }
                }
            }
            // strName stays null when sc matched none of the four types.
            return strName;
        }	
    }
}
