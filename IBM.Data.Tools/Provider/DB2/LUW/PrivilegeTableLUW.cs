/*
 * Supplies table privilege support: a catalog query for who holds which authorities on one table,
 * the eight privileges offered for a table, and assembly of REVOKE, GRANT and WITH GRANT OPTION
 * statements from privilege lists prepared by the caller. Each authority column is aliased to its
 * lowercase privilege name.
 */
using System;
using System.Diagnostics;
using System.Collections;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class PrivilegeTableLUW : VSPrivilegeTableDB2
	{
		#region Constructors
		public PrivilegeTableLUW(VSConnection vsConnection) : base(vsConnection)
		{
			
		}
		#endregion //constructors		


		public override VSCommand GetDbObjectDetails(string schemaName, 
			string uniqueName)
		{
			// Null or empty names are traced and rejected with ArgumentException; quotes in both
			// names are doubled before they are embedded in the SQL literals.
			if ((schemaName != null) && (schemaName.Length != 0) && (uniqueName != null) && (uniqueName.Length != 0))
			{
				
			string sql ="";
			sql+="SELECT GRANTEE, GRANTEETYPE, CONTROLAUTH as control, ALTERAUTH as alter," +
				" DELETEAUTH as delete, INDEXAUTH as index, INSERTAUTH as insert," +
				" SELECTAUTH as select, REFAUTH as references, UPDATEAUTH as update FROM SYSCAT.TABAUTH";
			// GRANTEETYPE is sorted descending so rows for the same grantee type come out
			// together.
			string whereClause=  " WHERE TABSCHEMA='" + schemaName.Replace("'", "''") + "' and TABNAME = '" +
				uniqueName.Replace("'", "''") + "'ORDER BY GRANTEETYPE DESC";
		
			sql += whereClause;
			// The generated SQL is written at the error trace level, so it appears whenever error
			// tracing is on.
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, sql);
			
			return base.GetSQLCommand(sql);
			}
			else
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSGeneral).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
		}

		public override ArrayList GetPrivileges()
		{
			ArrayList privileges = new ArrayList();
			try
			{
				// Control offers the choices from the plain yes/no list, while the other seven use
				// the list from GetYesNoGrantPrivilegeList; every privilege starts at the entry at
				// index 1 of its list. If a list has fewer than two entries the indexer throws,
				// the error is traced, and the privileges added so far are returned.
				ArrayList controlPrivs = VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList grantPrivs = VSProviderUtil.GetYesNoGrantPrivilegeList();

				privileges.Add(new VSDBPrivilege("Select",grantPrivs, grantPrivs[1].ToString()));				
				privileges.Add(new VSDBPrivilege("Insert",grantPrivs, grantPrivs[1].ToString()));				
				privileges.Add(new VSDBPrivilege("Update",grantPrivs, grantPrivs[1].ToString()));
				privileges.Add(new VSDBPrivilege("Delete",grantPrivs, grantPrivs[1].ToString()));				
				privileges.Add(new VSDBPrivilege("Control",controlPrivs, controlPrivs[1].ToString()));
				privileges.Add(new VSDBPrivilege("Alter",grantPrivs, grantPrivs[1].ToString()));
				privileges.Add(new VSDBPrivilege("Index",grantPrivs, grantPrivs[1].ToString()));
				privileges.Add(new VSDBPrivilege("References",grantPrivs, grantPrivs[1].ToString()));
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, "Error in GetPrivileges in PrivilegeTableLUW");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, e.StackTrace);
			}
			return privileges;
		}



		/// <summary>
		/// Each prepared list is expected to end with two trailing characters, which Substring
		/// drops before ON TABLE, the object and the grantee are appended. Statements come in
		/// revoke, grant, with-grant order, each preceded by CR LF, StatementSeparator, CR LF, the
		/// first included. Example: "GRANT SELECT, " with object S.T, type USER and identifier U1
		/// gives "GRANT SELECT ON TABLE S.T TO USER U1". With no flag set the result is null; a
		/// list shorter than two characters throws, which is traced, and the text built so far is
		/// returned.
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL,
			string privilegesRevokeSQL,
			string privilegesWithGrantOptionSQL,
			bool grantExists,
			bool revokeExists,
			bool withGrantOptionExists,
			string identifier,
			string privilegeType,
			string objName
			)
		{
			string Grant_Revoke_SQL= null;
			try
			{
				if (revokeExists)
				{
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0,privilegesRevokeSQL.Length -2);
					privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName + " FROM ";
					// When the trimmed identifier equals UserPublic the grantee type is left out
					// and the identifier is appended as given, untrimmed.
					if (identifier.Trim().Equals(UserPublic))
						privilegesRevokeSQL = privilegesRevokeSQL + identifier;
					else
						privilegesRevokeSQL = privilegesRevokeSQL + privilegeType + " " + identifier;
					Grant_Revoke_SQL = Grant_Revoke_SQL +"\r\n"+ StatementSeparator +"\r\n"
						+ privilegesRevokeSQL;			
				}//end of if (revokeExists)

				if (grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0,privilegesGrantSQL.Length -2);
					privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName + " TO ";

					if (identifier.Trim().Equals(UserPublic))
						privilegesGrantSQL = privilegesGrantSQL + identifier;
					else
						privilegesGrantSQL = privilegesGrantSQL + privilegeType + " " + identifier ;

					Grant_Revoke_SQL = Grant_Revoke_SQL +"\r\n"+ StatementSeparator +"\r\n" 
						+ privilegesGrantSQL ;			
				}//end of if (grantExist)
			
				if (withGrantOptionExists)
				{
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0,privilegesWithGrantOptionSQL.Length -2);
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON TABLE " + objName + " TO ";

					if (identifier.Trim().Equals(UserPublic))
						privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier ;
					else
						privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + privilegeType + " " + identifier;
				
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + "   WITH GRANT OPTION";
					Grant_Revoke_SQL = Grant_Revoke_SQL +"\r\n"+ StatementSeparator +"\r\n" 
						+ privilegesWithGrantOptionSQL;
				}//end of if (withGrantOptionExists)
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeTableLUW");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, e.StackTrace);
			}
			return Grant_Revoke_SQL;
		}

	}
}
