/*
 * Supplies view privilege support: a catalog query for the authorities held on one view, the five
 * privileges offered for a view, and assembly of REVOKE, GRANT and WITH GRANT OPTION statements.
 * It follows the table variant but leaves alter, index and references out of both the query and
 * the privilege list.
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
	public class PrivilegeViewLUW : VSPrivilegeViewDB2
	{
		#region Constructors
		public PrivilegeViewLUW(VSConnection vsConnection) : base(vsConnection)
		{
			
		}
		#endregion	//constructors

		public override VSCommand GetDbObjectDetails(string schemaName, 
			string uniqueName)
		{
			// Null or empty names are traced and rejected with ArgumentException; doubling single
			// quotes keeps a name such as O'X inside its literal as 'O''X'.
			if ((schemaName != null) && (schemaName.Length != 0) && (uniqueName != null) && (uniqueName.Length != 0))
			{
				
			string sql ="";
			sql+="SELECT GRANTEE, GRANTEETYPE, CONTROLAUTH as control," +
				" DELETEAUTH as delete, INSERTAUTH as insert," +
				" SELECTAUTH as select," +
				" UPDATEAUTH as update FROM SYSCAT.TABAUTH";
			// Rows are ordered by GRANTEETYPE descending so each grantee type forms one block.
			string whereClause=  " WHERE TABSCHEMA='" + schemaName.Replace("'", "''") + "' and TABNAME = '" +
				uniqueName.Replace("'", "''") + "'ORDER BY GRANTEETYPE DESC";
		
			sql += whereClause;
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
				// Control draws its choices from the plain yes/no list and the other four from the
				// grant list, each starting at index 1; a list shorter than two entries makes the
				// indexer throw, and the partly filled list is returned after tracing.
				ArrayList controlPrivs = VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList grantPrivs = VSProviderUtil.GetYesNoGrantPrivilegeList();

				privileges.Add(new VSDBPrivilege("Select",grantPrivs, grantPrivs[1].ToString()));				
				privileges.Add(new VSDBPrivilege("Insert",grantPrivs, grantPrivs[1].ToString()));				
				privileges.Add(new VSDBPrivilege("Update",grantPrivs, grantPrivs[1].ToString()));
				privileges.Add(new VSDBPrivilege("Delete",grantPrivs, grantPrivs[1].ToString()));				
				privileges.Add(new VSDBPrivilege("Control",controlPrivs, controlPrivs[1].ToString()));			
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, "Error in GetPrivileges in PrivilegeViewLUW");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, e.StackTrace);
			}
			return privileges;
		}

		/// <summary>
		/// Statements are built in revoke, grant, with-grant order, each preceded by CR LF,
		/// StatementSeparator, CR LF. Each incoming list loses its last two characters before ON
		/// TABLE is added, which is used for views as well; for example "REVOKE DELETE, " on S.V
		/// for GROUP G1 gives "REVOKE DELETE ON TABLE S.V FROM GROUP G1". No flag set yields null,
		/// and an exception yields the text built so far.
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
					// A trimmed identifier equal to UserPublic is written without privilegeType;
					// any other identifier gets the type and a space before it.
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
				
					// The grant option clause follows the grantee after three spaces.
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + "   WITH GRANT OPTION";
					Grant_Revoke_SQL = Grant_Revoke_SQL +"\r\n"+ StatementSeparator +"\r\n" 
						+ privilegesWithGrantOptionSQL;
				}//end of if (withGrantOptionExists)
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeViewLUW");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PrvTable).TraceError, e.StackTrace);
			}
			return Grant_Revoke_SQL;
		}

	}
}
