/*
 * Supplies the routine-privilege pieces for DB2 on z/OS. A catalog query lists who holds execute
 * authority on one stored procedure, and a single Execute choice is offered for editing.
 * GetObjectName names a function or procedure for SQL, and GenerateGrantRevokeStatement assembles
 * revoke and grant statements from partial privilege clauses. Each method overrides the
 * VSPrivilegeRoutineDB2 version and works from its arguments alone. The query text is handed to
 * the inherited GetSQLCommand, which is tied to the connection given to the constructor. The
 * object name suits the text after ON in the generated statements.
 */
using System;
using System.Collections;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// Class that handles the privileges on Routines of the DB2
    /// </summary>
    public class VSPrivilegeRoutineZ: VSPrivilegeRoutineDB2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VSPrivilegeRoutineZ" /> class.
        /// </summary>
        /// <param name="vsConnection">DB2 connection</param>
        public VSPrivilegeRoutineZ(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// Gets the SQLCommand for getting the details.
        /// </summary>
        /// <param name="schemaName">Name of the schema BOD.</param>
        /// <param name="uniqueName">Name of the object.</param>
        /// <returns>Object of VSCommand.</returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            string strCommand = "";
            // Both the schema and the specific name must be non-empty; otherwise the failure is
            // traced and an ArgumentException is thrown before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            strCommand += ("SELECT GRANTEE, GRANTEETYPE, EXECUTEAUTH AS EXECUTE FROM SYSIBM.SYSROUTINEAUTH");
            // Single quotes in either value are doubled so the text stays inside its literal, e.g.
            // schema O'NEIL becomes 'O''NEIL'. The filter keeps the rows for one routine, matched
            // by its specific name and limited by the ROUTINETYPE and GRANTEETYPE values shown.
            string whereClause = " WHERE SCHEMA='" + schemaName.Replace("'", "''") + "' and SPECIFICNAME = '" + uniqueName.Replace("'", "''") + "' and ROUTINETYPE = 'P' and GRANTEETYPE = ''";
            strCommand += whereClause;
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataCustomAction).TraceError, strCommand);
            // The finished text is turned into a command by the inherited GetSQLCommand and
            // returned.
            return GetSQLCommand(strCommand);
        }

        /// <summary>
        /// Returns connection specific list of the privileges that applicable to the database objects.
        /// </summary>
        /// <returns>List of privilege list.</returns>
        public override ArrayList GetPrivileges()
        {
            // Created before the try block so the caller always receives a list; on any failure it
            // comes back empty instead of an exception being passed on.
            ArrayList choices = new ArrayList();
            try
            {
                ArrayList yesNoGrantPrivilegeList = VSProviderUtil.GetYesNoGrantPrivilegeList();
                // Routines get only one privilege, Execute. Its allowed values are the shared
                // yes/no/grant list, and its default is that list's second entry. A list with
                // fewer than two entries makes this throw, which leaves choices empty.
                choices.Add(new VSDBPrivilege("Execute", yesNoGrantPrivilegeList, yesNoGrantPrivilegeList[1].ToString()));
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataCustomAction).TraceError, "Error in GetPrivileges in VSPrivilegeRoutineZ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataCustomAction).TraceError, ex.StackTrace);
            }
            return choices;
        }

        /// <summary>
        /// Generates SQL statement for the grant and revoke privilegt statements.
        /// </summary>
        /// <param name="privilegesGrantSQL">The privileges grant SQL.</param>
        /// <param name="privilegesRevokeSQL">The privileges revoke SQL.</param>
        /// <param name="privilegesWithGrantOptionSQL">The privileges with grant option SQL.</param>
        /// <param name="grantExists">if set to <c>true</c> [grant exists].</param>
        /// <param name="revokeExists">if set to <c>true</c> [revoke exists].</param>
        /// <param name="withGrantOptionExists">if set to <c>true</c> [with grant option exists].</param>
        /// <param name="identifier">The identifier.</param>
        /// <param name="privilegeType">Type of the privilege.</param>
        /// <param name="objName">Name of the object.</param>
        /// <returns>SQL Statement for the grant or revoke.</returns>
        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
                                                            bool grantExists, bool revokeExists, bool withGrantOptionExists,
                                                            string identifier, string privilegeType, string objName)
        {
            // Starts as null. In C#, concatenating null with a string treats the null as empty, so
            // the result begins with a line break and StatementSeparator. If no flag is set, the
            // method returns null.
            string strSQLStatement = null;
            try
            {
                // Statements are appended in a fixed order: revoke, then grant, then grant with
                // grant option. Each one is preceded by a line break, StatementSeparator and
                // another line break.
                if (revokeExists)
                {
                    // Drops the last two characters of the incoming revoke text, then adds the
                    // object and grantee and ends with BY ALL RESTRICT. A null or too-short string
                    // throws here.
                    privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);
                    privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM ";
                    privilegesRevokeSQL = privilegesRevokeSQL + identifier + " BY ALL RESTRICT";
                    strSQLStatement = strSQLStatement + "\r\n" + StatementSeparator +
                                      "\r\n" + privilegesRevokeSQL;
                }
                if (grantExists)
                {
                    // For example, "GRANT EXECUTE, " with objName "PROCEDURE ADMIN.P1" and
                    // identifier U1 becomes "GRANT EXECUTE ON PROCEDURE ADMIN.P1 TO U1".
                    privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);
                    privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO ";
                    privilegesGrantSQL = privilegesGrantSQL + identifier;
                    strSQLStatement = strSQLStatement + "\r\n" + StatementSeparator +
                                      "\r\n" + privilegesGrantSQL;
                }
                if (withGrantOptionExists)
                {
                    // Same shape as the grant above, with WITH GRANT OPTION added at the end.
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON " + objName + " TO ";
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + " WITH GRANT OPTION";
                    strSQLStatement = strSQLStatement + "\r\n" + StatementSeparator +
                                      "\r\n" + privilegesWithGrantOptionSQL;
                }
            }
            catch (Exception ex)
            {
                // Errors, such as a null or too-short clause whose flag is set, are traced and
                // swallowed. Any statements completed before the failure are still returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataCustomAction).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeRoutineZ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataCustomAction).TraceError, ex.StackTrace);
            }
            return strSQLStatement;
        }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        /// <param name="sc">The core object.</param>
        /// <returns>It'll return a string in the format FUNCTION <schema name>.<Routine Name>
        /// or PROCEDURE ${schema name}.${Routine name}.</returns>
        public override string GetObjectName(IBM.Data.Tools.BravoZa.Core sc)
        {
            // Stays null when sc is neither a Function nor a Procedure.
            string objectName = null;
            IBM.Data.Tools.BravoZa.Function objFunc = sc as IBM.Data.Tools.BravoZa.Function;
            if (objFunc != null)
            {
                objectName = "FUNCTION";
                // A null or whitespace-only schema leaves the name unqualified, e.g. FUNCTION F1;
                // otherwise the schema is prefixed, e.g. FUNCTION ADMIN.F1. The schema itself is
                // used untrimmed.
                if (objFunc.Schema == null)
                {
                    objectName = objectName + " " + objFunc.Name;
                }
                else if (objFunc.Schema.Trim().Length == 0)
                {
                    objectName = objectName + " " + objFunc.Name;
                }
                else
                {
                    objectName = objectName + " " + objFunc.Schema + "." + objFunc.Name;
                }
            }
            else
            {
                // Procedures follow the same rules with the PROCEDURE keyword, e.g. schema ADMIN
                // and name P1 give PROCEDURE ADMIN.P1.
                IBM.Data.Tools.BravoZa.Procedure proc = sc as IBM.Data.Tools.BravoZa.Procedure;
                if (proc != null)
                {
                    objectName = "PROCEDURE";
                    if (proc.Schema == null)
                    {
                        objectName = objectName + " " + proc.Name;
                    }
                    else if (proc.Schema.Trim().Length == 0)
                    {
                        objectName = objectName + " " + proc.Name;
                    }
                    else
                    {
                        objectName = objectName + " " + proc.Schema + "." + proc.Name;
                    }
                }
            }
            return objectName;
        }
    }
}
