/*
 * Defines privilege handlers for the server: a pass-through class, plus table and view classes
 * that list the privileges a user can be granted and compose grant and revoke SQL from fragments
 * passed in. Each fragment is a privilege list ending in ", ", paired with a flag that says
 * whether it holds entries. Each composer trims that ending, appends the object clause and
 * grantee, and joins the revoke, grant and with-grant-option statements with StatementSeparator.
 * Errors in either path are written to the privilege trace, and a partial or empty result is
 * returned.
 */
using System;

using IBM.Data.Tools;
using IBM.Data.Tools.Extension;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using System.Collections;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /// <summary>
    /// Adds nothing to VSPrivilegeDB2 beyond the constructor that takes the connection.
    /// </summary>
    public class VSPrivilegeI : VSPrivilegeDB2
    {
        #region Constructors
        public VSPrivilegeI(VSConnection vsConnection)
            : base(vsConnection)
        {
        }
        #endregion
        
    }
    /// <summary>
    /// Provide the grant management support to set the privileges for the user
    /// or group or public level on a specific table. This class is used to set 
    /// the table level specific privileges to the user/ group/ public
    /// </summary>
    public class VSPrivilegeTableI : VSPrivilegeTableDB2
    {
        #region Constructors
        public VSPrivilegeTableI(VSConnection vsConnection)
            : base(vsConnection)
        {
        }
        #endregion

        #region Overriden Methods

        //Method to get the set of privileges for the table level
        public override ArrayList GetPrivileges()
        {
            // initialize the internal arraylist
            ArrayList alPrivileges = new ArrayList();
            // catch the errors
            try
            {
                // get the yes no privilege list
                ArrayList alYesNoPrivilegesList = VSProviderUtil.GetYesNoPrivilegeList();

                // get the yes no grant privilege list
                ArrayList alGrantYesNoPrivilegesList =
                    VSProviderUtil.GetYesNoGrantPrivilegeList();

                // Each privilege gets the grant yes/no list as its choices and that list's second
                // entry as its initial value. If the list has fewer than two entries, the index
                // throws, the catch below logs it, and the privileges added so far are returned.
                // The table class offers seven privileges in a fixed order: Select, Insert,
                // Update, Delete, Alter, Index, References.
                alPrivileges.Add(new VSDBPrivilege("Select", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Insert", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Update", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Delete", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Alter", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Index", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("References", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
            }
            // if any error has been capture display a message
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                "Error in GetPrivileges in VSPrivilegeTableI");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                exc.StackTrace);
            }

            // On success the list holds all seven entries; after an error it holds only those
            // added before the failure, possibly none.
            return alPrivileges;
        }

        // gets the privilege details of the specified database object
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // No command is built for tables, so callers get null for any schema and name.
            return null;
        }

        //Method to compose the grant and revoke statement for the privilege attributes
        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL,
            string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
            bool grantExists, bool revokeExists, bool withGrantOptionExists,
            string identifier, string privilegeType, string objName)
        {
            // define variable to hold the grant statement
            string grantRevokeStatement = null;

            // catch the errors
            try
            {
                // the privilegesRevokeSQL is not empty
                if (revokeExists == true)
                {
                    // update the revoke statement
                    // remove the trailing characters of ', '
                    privilegesRevokeSQL =
                        privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);

                    // The revoke list has already lost its last two characters. For example, a
                    // list ending "SELECT, INSERT, " with objName S.T and identifier U becomes one
                    // ending "SELECT, INSERT ON TABLE S.T FROM U". A list shorter than two
                    // characters, or a null one, throws and is caught below. Because
                    // grantRevokeStatement starts as null, the first piece appended begins with a
                    // line break, StatementSeparator and another line break.
                    privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName +
                        " FROM ";

                    // add the identifier
                    privilegesRevokeSQL += identifier;

                    // compose the revoke statement and assign to grant statement variable
                    grantRevokeStatement += "\r\n" + StatementSeparator + "\r\n" +
                        privilegesRevokeSQL;
                }
                // the privilegesGrantSQL is not empty
                if (grantExists == true)
                {
                    // update the grant statement
                    // remove the trailing characters of ', '
                    privilegesGrantSQL =
                        privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);

                    // The grant piece is appended after any revoke piece, so revokes always come
                    // first in the result; it uses TO where the revoke used FROM.
                    privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName +
                        " TO ";
                    // add the identifier
                    privilegesGrantSQL += identifier;

                    // compose the grant statement and assign to grant statement variable
                    grantRevokeStatement += "\r\n" + StatementSeparator + "\r\n" +
                        privilegesGrantSQL;
                }

                // the privilegesWithGrantOptionSQL is not empty
                if (withGrantOptionExists == true)
                {
                    // update the with grant statement
                    // remove the trailing characters of ', '
                    privilegesWithGrantOptionSQL =
                        privilegesWithGrantOptionSQL.Substring(0,
                        privilegesWithGrantOptionSQL.Length - 2);

                    // The with-grant-option piece comes last and is built like the grant piece,
                    // then suffixed with WITH GRANT OPTION after three spaces, as in "... ON TABLE
                    // S.T TO U   WITH GRANT OPTION". When all three flags are false nothing is
                    // appended and the method returns null.
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL +
                        " ON TABLE " + objName +
                        " TO ";

                    // add the identifier
                    privilegesWithGrantOptionSQL += identifier + "   WITH GRANT OPTION";

                    // compose the grant statement and assign to grant statement variable
                    grantRevokeStatement += "\r\n" + StatementSeparator + "\r\n" +
                        privilegesWithGrantOptionSQL;
                }
            }
            // if any error has been captured display up the error
            catch (Exception exc)
            {
                // A failure in one piece stops the later ones, while the pieces already appended
                // stay in the returned string. The result can therefore hold a revoke without its
                // grant.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                "Error in GrantRevokeStatement in VSPrivilegeTableI");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                exc.StackTrace);
            }

            // return the complete grant or revoke statement.
            return grantRevokeStatement;
        }
        #endregion
    }
    /// <summary>
    /// Provide the grant management support to set the privileges for the user
    /// or group or public level on a specific view. This class is used to set 
    /// the view level specific privileges to the user/ group/ public
    /// </summary>
    public class VSPrivilegeViewI : VSPrivilegeViewDB2
    {
        #region Constructors
        public VSPrivilegeViewI(VSConnection vsConnection)
            : base(vsConnection)
        {
        }
        #endregion

        #region Overriden Methods

        //Method to get the set of privileges for the view level
        public override ArrayList GetPrivileges()
        {
            // initialize the internal arraylist
            ArrayList alPrivileges = new ArrayList();
            // catch the errors
            try
            {
                // get the yes no privilege list
                ArrayList alYesNoPrivilegesList = VSProviderUtil.GetYesNoPrivilegeList();

                // get the yes no grant privilege list
                ArrayList alGrantYesNoPrivilegesList =
                    VSProviderUtil.GetYesNoGrantPrivilegeList();

                // The view class offers only Select, Insert, Update and Delete. Each has the same
                // choices and second-entry default as in the table class, and a failure leaves the
                // same kind of partial list.
                alPrivileges.Add(new VSDBPrivilege("Select", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Insert", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Update", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
                alPrivileges.Add(new VSDBPrivilege("Delete", alGrantYesNoPrivilegesList,
                    alGrantYesNoPrivilegesList[1].ToString()));
            }
            // if any error has been capture display a message
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                "Error in GetPrivileges in VSPrivilegeViewI");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                exc.StackTrace);
            }

            return alPrivileges;
        }

        //Method to compose the grant and revoke statement for the privilege attributes
        public override string GenerateGrantRevokeStatement(string privilegesGrantSQL,
            string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
            bool grantExists, bool revokeExists, bool withGrantOptionExists,
            string identifier, string privilegeType, string objName)
        {
            // define variable to hold the grant statement
            string grantRevokeStatement = null;

            // catch the errors
            try
            {
                // the privilegesRevokeSQL is not empty
                if (revokeExists == true)
                {
                    // update the revoke statement
                    // remove the trailing characters of ', '
                    privilegesRevokeSQL =
                        privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);

                    // Trimming and appending work exactly as in the table composer, including the
                    // ON TABLE clause text. A view S.V and grantee U give a revoke ending "ON
                    // TABLE S.V FROM U".
                    privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName +
                        " FROM ";

                    // add the identifier
                    privilegesRevokeSQL += identifier;

                    // compose the revoke statement and assign to grant statement variable
                    grantRevokeStatement += "\r\n" + StatementSeparator + "\r\n" +
                        privilegesRevokeSQL;
                }
                // the privilegesGrantSQL is not empty
                if (grantExists == true)
                {
                    // update the grant statement
                    // remove the trailing characters of ', '
                    privilegesGrantSQL =
                        privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);

                    // This piece is appended after any revoke piece. With its flag true,
                    // privilegesGrantSQL needs at least two characters, or Substring throws and
                    // the rest is skipped.
                    privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName +
                        " TO ";

                    // add the identifier
                    privilegesGrantSQL += identifier;

                    // compose the grant statement and assign to grant statement variable
                    grantRevokeStatement += "\r\n" + StatementSeparator + "\r\n" +
                        privilegesGrantSQL;
                }

                // the privilegesWithGrantOptionSQL is not empty
                if (withGrantOptionExists == true)
                {
                    // update the with grant statement
                    // remove the trailing characters of ', '
                    privilegesWithGrantOptionSQL =
                        privilegesWithGrantOptionSQL.Substring(0,
                        privilegesWithGrantOptionSQL.Length - 2);

                    // Same suffix and ordering as the table version: this piece is always last,
                    // and a null result means none of the three flags was set.
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL +
                        " ON TABLE " + objName +
                        " TO ";

                    // add the identifier
                    privilegesWithGrantOptionSQL += identifier + "   WITH GRANT OPTION";

                    // compose the grant statement and assign to grant statement variable
                    grantRevokeStatement += "\r\n" + StatementSeparator + "\r\n" +
                        privilegesWithGrantOptionSQL;
                }
            }
            // if any error has been captured display up the error
            catch (Exception exc)
            {
                // Only the trace message differs from the table version; whatever was built before
                // the exception is still returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                "Error in GenerateGrantRevokeStatement in VSPrivilegeViewI");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PRIVILEGE).TraceError,
                exc.StackTrace);
            }

            // return the complete grant or revoke statement.
            return grantRevokeStatement;
        }

        // gets the privilege details of the specified database object
        public override VSCommand GetDbObjectDetails(
            string schemaName, string uniqueName)
        {
            // As with tables, no command is produced for views; the result is null whatever names
            // are passed.
            return null;
        }

        #endregion
    }
}
