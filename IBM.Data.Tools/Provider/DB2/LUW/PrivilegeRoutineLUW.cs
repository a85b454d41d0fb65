/*
 * Supplies routine-level privilege handling for the LUW provider. It builds the catalog query for
 * who holds EXECUTE on one procedure, and it offers a single Execute privilege. It also renders a
 * procedure or function as SQL text and assembles the REVOKE/GRANT script. GetObjectName produces
 * the objName that GenerateGrantRevokeStatement places after ON. GetPrivileges and
 * GetDbObjectDetails supply the available choice and the current grants. Errors while building the
 * privilege list or the script are traced and swallowed, so callers can receive an empty list, a
 * partial script or null.
 */
using System;
using System.Collections;

using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class PrivilegeRoutineLUW : VSPrivilegeRoutineDB2
    {

        public PrivilegeRoutineLUW(VSConnection vsConnection)
            : base(vsConnection)
        {

        }

        /// <summary>
        /// Returns a command from GetSQLCommand for the EXECUTE grants on one procedure, matched by
        /// schema and specific name rather than the plain routine name.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {

            // Both names must be non-null and non-empty; otherwise the failure is traced and an
            // ArgumentException is thrown before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string sqlStr = "";
            sqlStr += "SELECT GRANTEE, GRANTEETYPE, EXECUTEAUTH AS EXECUTE FROM SYSCAT.ROUTINEAUTH";
            string sqlCriteria;
            // Single quotes are doubled so a value stays inside its literal, e.g. schema O'NEIL
            // becomes 'O''NEIL'. ROUTINETYPE 'P' limits rows to procedures.
            sqlCriteria = " WHERE SCHEMA='" + schemaName.Replace("'", "''") + "' and SPECIFICNAME = '" + uniqueName.Replace("'", "''") + "' and ROUTINETYPE = 'P'";
            // Descending GRANTEETYPE lists grantees of type 'U' before those of type 'G', since
            // 'U' sorts after 'G'.
            sqlCriteria += "ORDER BY GRANTEETYPE DESC";
            sqlStr += sqlCriteria;

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceError, sqlStr);
            return GetSQLCommand(sqlStr);
        }

        /// <summary>
        /// Offers one privilege, Execute, whose allowed values are the shared yes/no grant list and
        /// whose initial value is that list's second entry. If getting or indexing the list fails,
        /// the error is traced and an empty list is returned.
        /// </summary>
        public override ArrayList GetPrivileges()
        {
            ArrayList privileges = new ArrayList();
            try
            {
                ArrayList yesNoList = VSProviderUtil.GetYesNoGrantPrivilegeList();
                privileges.Add(new VSDBPrivilege("Execute", yesNoList, yesNoList[1].ToString()));
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceError, "Error in getPrivileges in PrivilegeRoutineLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceError, ex.StackTrace);
            }
            return privileges;
        }

        /// <summary>
        /// Emits up to three statements in a fixed order: REVOKE, then GRANT, then GRANT ... WITH
        /// GRANT OPTION. Each appears only when its flag is true and is preceded by CRLF,
        /// StatementSeparator, CRLF. Each incoming text loses its last two characters, so it must
        /// end with a two-character separator. The result is null when no flag is true.
        /// </summary>
        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL, bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
        {
            // Stays null until something is appended; C# concatenation treats null as empty, so
            // the first statement still begins with the separator lines.
            string sqlStatement = null;
            try
            {
                if (revokeExists)
                {
                    // Example: with "REVOKE EXECUTE, ", objName "PROCEDURE S.P", privilegeType
                    // "USER" and identifier "BOB", this block yields "REVOKE EXECUTE ON PROCEDURE
                    // S.P FROM USER BOB RESTRICT".
                    privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);
                    privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM ";
                    // The grantee-type keyword is left out only when the trimmed identifier equals
                    // UserPublic, giving e.g. "FROM PUBLIC RESTRICT".
                    if (!identifier.Trim().Equals(UserPublic))
                    {
                        privilegesRevokeSQL = privilegesRevokeSQL + privilegeType + " ";
                    }
                    privilegesRevokeSQL = privilegesRevokeSQL + identifier + " RESTRICT";
                    sqlStatement += "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
                }
                if (grantExists)
                {
                    // Same trimming and grantee rule as the revoke block, but with TO and no
                    // RESTRICT suffix.
                    privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);
                    privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO ";
                    if (!identifier.Trim().Equals(UserPublic))
                    {
                        privilegesGrantSQL += privilegeType + " ";
                    }
                    privilegesGrantSQL += identifier;
                    sqlStatement += "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
                }
                if (withGrantOptionExists)
                {
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON " + objName + " TO ";
                    if (!identifier.Trim().Equals(UserPublic))
                    {
                        privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + privilegeType + " ";
                    }
                    // Kept as a statement of its own because WITH GRANT OPTION covers every
                    // privilege in its list, which may differ from the plain grant list.
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + " WITH GRANT OPTION";
                    sqlStatement += "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
                }
            }
            catch (Exception ex)
            {
                // A failure in any block, such as text shorter than two characters making
                // Substring throw, skips the remaining blocks; statements already appended are
                // still returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeRoutineLUW");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceError, ex.StackTrace);
            }
            return sqlStatement;
        }

        /// <summary>
        /// Builds the routine's SQL name for use after ON. A non-empty specific name gives the
        /// specific form, e.g. schema S and specific name SQL1 give "SPECIFIC PROCEDURE S.SQL1".
        /// Otherwise the plain name is used, e.g. "FUNCTION F" when the schema is blank. The schema
        /// prefix is added only when the trimmed schema is non-empty. Types are tested in the order
        /// shown and the first match wins.
        /// </summary>
        public override string GetObjectName(IBM.Data.Tools.BravoZa.DbObject sc)
        {
            string objectName = null;
            if (sc is IBM.Data.Tools.BravoZa.StoredProcedure)
            {
                IBM.Data.Tools.BravoZa.StoredProcedure sproutine = sc as IBM.Data.Tools.BravoZa.StoredProcedure;
                if (sproutine != null)
                {
                    if (sproutine.GetSpecificName() != null && sproutine.GetSpecificName().Length != 0)
                    {
                        objectName = "SPECIFIC PROCEDURE";
                        if (sproutine.GetSchema() != null && sproutine.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sproutine.GetSchema() + "." + sproutine.GetSpecificName();
                        }
                        else
                        {
                            objectName += " " + sproutine.GetSpecificName();
                        }
                    }
                    else
                    {
                        objectName = "PROCEDURE";
                        if (sproutine.GetSchema() != null && sproutine.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sproutine.GetSchema() + "." + sproutine.GetName();
                        }
                        else
                        {
                            objectName += " " + sproutine.GetName();
                        }
                    }
                }
            }
            else if (sc is IBM.Data.Tools.BravoZa.UserDefinedFunction)
            {
                // User-defined functions expose the specific name as the SpecificName property,
                // whereas procedures and Function use GetSpecificName(); the keyword chosen is
                // FUNCTION.
                IBM.Data.Tools.BravoZa.UserDefinedFunction sfunction = sc as IBM.Data.Tools.BravoZa.UserDefinedFunction;
                if (sfunction != null)
                {
                    if (sfunction.SpecificName != null && sfunction.SpecificName.Length != 0)
                    {
                        objectName = "SPECIFIC FUNCTION";
                        if (sfunction.GetSchema() != null && sfunction.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sfunction.GetSchema() + "." + sfunction.SpecificName;
                        }
                        else
                        {
                            objectName += " " + sfunction.SpecificName;
                        }
                    }
                    else
                    {
                        objectName = "FUNCTION";
                        if (sfunction.GetSchema() != null && sfunction.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sfunction.GetSchema() + "." + sfunction.GetName();
                        }
                        else
                        {
                            objectName += " " + sfunction.GetName();
                        }
                    }
                }
            }
            else if (sc is IBM.Data.Tools.BravoZa.TableFunction)
            {
                // Table functions follow the same rules and also produce FUNCTION or SPECIFIC
                // FUNCTION, not a table-specific keyword.
                IBM.Data.Tools.BravoZa.TableFunction sfunc = sc as IBM.Data.Tools.BravoZa.TableFunction;
                if (sfunc != null)
                {
                    if (sfunc.SpecificName != null && sfunc.SpecificName.Length != 0)
                    {
                        objectName = "SPECIFIC FUNCTION";
                        if (sfunc.GetSchema() != null && sfunc.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sfunc.GetSchema() + "." + sfunc.SpecificName;
                        }
                        else
                        {
                            objectName += " " + sfunc.SpecificName;
                        }
                    }
                    else
                    {
                        objectName = "FUNCTION";
                        if (sfunc.GetSchema() != null && sfunc.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sfunc.GetSchema() + "." + sfunc.GetName();
                        }
                        else
                        {
                            objectName += " " + sfunc.GetName();
                        }
                    }
                }
            }
            else if (sc is IBM.Data.Tools.BravoZa.Function)
            {
                // Function is tested last, so it handles only objects that matched none of the
                // earlier checks.
                IBM.Data.Tools.BravoZa.Function sfun = sc as IBM.Data.Tools.BravoZa.Function;
                if (sfun != null)
                {
                    if (sfun.GetSpecificName() != null && sfun.GetSpecificName().Length != 0)
                    {
                        objectName = "SPECIFIC FUNCTION";
                        if (sfun.GetSchema() != null && sfun.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sfun.GetSchema() + "." + sfun.GetSpecificName();
                        }
                        else
                        {
                            objectName += " " + sfun.GetSpecificName();
                        }
                    }
                    else
                    {
                        objectName = "FUNCTION";
                        if (sfun.GetSchema() != null && sfun.GetSchema().Trim().Length != 0)
                        {
                            objectName += " " + sfun.GetSchema() + "." + sfun.GetName();
                        }
                        else
                        {
                            objectName += " " + sfun.GetName();
                        }
                    }
                }
            }
            // Null when sc is none of the four routine types or is null.
            return objectName;
        }
    }
}
