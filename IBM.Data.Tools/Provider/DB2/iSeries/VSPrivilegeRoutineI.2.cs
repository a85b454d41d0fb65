/*
 * Supplies routine privilege handling for this server. It offers Execute and Alter as grantable
 * privileges, turns prebuilt privilege lists into REVOKE, GRANT and WITH GRANT OPTION statements,
 * and builds the PROCEDURE or SPECIFIC PROCEDURE target text that such statements name. Errors in
 * list building or statement assembly are only traced, so callers receive whatever was built
 * before the failure.
 */
using System;
using System.Collections;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcutl;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class VSPrivilegeRoutineI : VSPrivilegeRoutineDB2
    {
        public VSPrivilegeRoutineI(VSConnection vsConnection) : base(vsConnection)
        {
        }

        public override System.Collections.ArrayList GetPrivileges()
        {
            ArrayList privileges = new ArrayList();
            try
            {
                ArrayList yesNoSQList = new ArrayList();
                yesNoSQList = VSProviderUtil.GetYesNoGrantPrivilegeList();
                // Both privileges share the same option list and take its second entry as their
                // default, so the list must hold at least two entries. With fewer, the call
                // throws, the catch traces it, and an empty list is returned.
                privileges.Add(new VSDBPrivilege("Execute", yesNoSQList, yesNoSQList[1].ToString()));
                privileges.Add(new VSDBPrivilege("Alter", yesNoSQList, yesNoSQList[1].ToString()));
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "Error in GetPrivileges in VSPrivilegeRoutineI");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, ex.StackTrace);
            }

            return privileges;
        }

        /// <summary>
        /// Each list must end in a two-character trailer, which is cut before the ON clause is
        /// added. For example, revoke text "REVOKE EXECUTE, " with objName "PROCEDURE S.P" and
        /// identifier "U" becomes "REVOKE EXECUTE ON PROCEDURE S.P FROM U". Text shorter than two
        /// characters throws, and the partial result is returned.
        /// </summary>
        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
                                                     bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
        {
            string SQLStatementToExecute = null;
            try
            {
                if (revokeExists == true)
                {
                    privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);

                    privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM ";

                    privilegesRevokeSQL = privilegesRevokeSQL + identifier; 
                    
                
                    // The result starts as null, and C# treats null as empty when concatenating.
                    // Every statement, even the first, is therefore preceded by a line break, the
                    // separator and another line break. If no flag is set, null is returned.
                    SQLStatementToExecute = SQLStatementToExecute + "\r\n" + VSPrivilegeRoutineDB2.StatementSeparator + "\r\n" + privilegesRevokeSQL;
                }

                // The order is fixed: revoke first, then plain grant, then the grant that carries
                // WITH GRANT OPTION.
                if (grantExists == true)
                {
                    privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);

                    privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO ";

                    privilegesGrantSQL = privilegesGrantSQL + identifier;
                                                           
                    SQLStatementToExecute = SQLStatementToExecute + "\r\n" + VSPrivilegeRoutineDB2.StatementSeparator + "\r\n" + privilegesGrantSQL;
                }

                if (withGrantOptionExists == true)
                {
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);

                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON " + objName + " TO ";

                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + " WITH GRANT OPTION";
                    
                    SQLStatementToExecute = SQLStatementToExecute + "\r\n" + VSPrivilegeRoutineDB2.StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
                }

            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeRoutineI");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, ex.StackTrace);
            }
            return SQLStatementToExecute;
        }

        /// <summary>
        /// When c() is empty, the PROCEDURE form with y() is used. Otherwise the SPECIFIC PROCEDURE
        /// form with c() is used. A non-blank ab() is prefixed with a dot, for example "SPECIFIC
        /// PROCEDURE S.X". Input that is not a t yields null.
        /// </summary>
        public override string GetObjectName(BravoZa.c sc)
        {
            BravoZa.t specificProc = sc as BravoZa.t;
            string objName = null;
            if (specificProc != null)
            {
                if (specificProc.c() == null || specificProc.c().Length == 0)
                {
                    objName = "PROCEDURE";
                    if (specificProc.ab() == null || specificProc.ab().Trim().Length == 0)
                        objName = objName + " " + specificProc.y();
                    else
                        objName = objName + " " + specificProc.ab() + "." + specificProc.y();
                }
                else
                {
                    objName = "SPECIFIC PROCEDURE";
                    if (specificProc.ab() == null || specificProc.ab().Trim().Length == 0)
                        objName = objName + " " + specificProc.c();
                    else
                        objName = objName + " " + specificProc.ab() + "." + specificProc.c();
                }
            }
            return objName;
        }

        /// <summary>
        /// This server gives no details command for routines, so callers always get null.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            return null;
        }
    }
}
