/*
 * Builds the Informix side of routine privilege management: a catalog query for who may execute
 * one stored procedure, the single privilege offered for editing, the GRANT/REVOKE script text,
 * and the object name used after ON. GetDbObjectDetails uses getProcNameParamTypes to choose how
 * to match the procedure in the catalog, then has the base class turn the SQL into a command.
 * GetObjectName produces the objName that GenerateGrantRevokeStatement puts into each statement.
 */
using System;
using Microsoft.Win32;
using IBM.Data.DB2;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.Tools.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
namespace IBM.Data.Tools.Provider.DB2.Informix 
{
	public class PrivilegeRoutineIfx	: VSPrivilegeRoutineDB2
	{
		public PrivilegeRoutineIfx(VSConnection vsConnection) : base(vsConnection)
		{
		}

		public override VSCommand GetDbObjectDetails( string schemaName, string uniqueName )
		{
			if ( schemaName == null || schemaName.Length == 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.DB_PRIVS ).TraceError, "ArgumentException: GetDbObjectDetails" );
				throw new ArgumentException( "GetDbObjectDetails" );
			}
			else
			{
				if (uniqueName != null && uniqueName.Length !=0)
				{
					String[] procNameParamTypes = getProcNameParamTypes(uniqueName);
					string whereClause= "";
					// If the identifier has a parenthesised part, the query matches owner, bare
					// name and parameter-type text; for example, "p(integer)" gives "p" and
					// "integer". Otherwise the whole identifier is matched against specificname,
					// or against procname where specificname is null. Single quotes are doubled so
					// each value stays inside its SQL literal, and trailing blanks are trimmed
					// from catalog values before comparing.
					if (procNameParamTypes[1] != null)
					
						whereClause = "  and  TRIM(trailing ' ' from owner) = '" + schemaName.Replace( "'", "''" ) + "'\n" +
							" and TRIM(trailing ' ' from procname) = '" + procNameParamTypes[0].Replace( "'", "''" ) + "'\n" +
							" and TRIM(trailing ' ' from ifx_param_types(a.procid)) = '" + procNameParamTypes[1].Replace( "'", "''" ) + "'\n";
					else
						whereClause = "  and  TRIM(trailing ' ' from owner) = '" + schemaName.Replace( "'", "''" ) + "'\n" +
							" and TRIM(trailing ' ' from nvl(specificname, procname)) = '" + uniqueName.Replace( "'", "''" ) + "'\n";
				
					string sqlCommand = "";


					// A grantee is tagged 'G' if sysusers lists it with usertype 'G' and 'U'
					// otherwise, and the descending sort puts 'U' rows first. Only sysprocedures
					// rows with ISPROC = 't' are joined.
					sqlCommand += "select grantee as \"GRANTEE\", case when grantee in (select username from sysusers where usertype = 'G') then 'G'  else 'U' end as  \"GRANTEETYPE\" , procauth as \"EXECUTE\" from sysprocauth a, sysprocedures b " +
					              " where a.procid = b.procid and ISPROC='t'" + whereClause + " ORDER BY \"GRANTEETYPE\" DESC";

					VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceError, sqlCommand );
					return base.GetSQLCommand( sqlCommand );
				}	
				else
				{
					VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.DB_PRIVS ).TraceError, "ArgumentException: GetDbObjectDetails" );
					throw new ArgumentException( "GetDbObjectDetails" );	
				}
			}
		}

		/// <summary>
		/// Returns the text before the first '(' and the text between it and the first ')'. With no
		/// '(', the whole string is the name and the second element stays null, which selects the
		/// specific-name match above.
		/// </summary>
		public string[] getProcNameParamTypes(string signature)
		{
			string[] procNameParms = new string[2];
			int index=0;
			index = signature.IndexOf("(");
			if (index != -1)
			{
				procNameParms[0] = signature.Substring(0,index);
				index++;
				procNameParms[1] = signature.Substring(index,signature.IndexOf(")")-index);
			}
			else
				procNameParms[0]=signature;
			return procNameParms;
		}

		public override ArrayList GetPrivileges()
		{
			ArrayList privilegeList = new ArrayList();
			try
			{
				ArrayList availPrivilegeValues = VSProviderUtil.GetYesNoGrantPrivilegeList();;
				// Routines offer only Execute, chosen from the shared yes/no/grant list with its
				// second entry as the start value. If building it throws, an empty list is
				// returned.
				privilegeList.Add( new VSDBPrivilege( "Execute", availPrivilegeValues, availPrivilegeValues[ 1 ].ToString() ) );
			}
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceError, "Error in getPrivileges in PrivilegeRoutineLUW" );
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceError, e.StackTrace );
			}
			return privilegeList;
		}

		public override string GenerateGrantRevokeStatement( string privilegesGrantSQL ,
			string privilegesRevokeSQL , 
			string privilegesWithGrantOptionSQL , 
			bool grantExists ,  
			bool revokeExists , 
			bool withGrantOptionExists , 
			string identifier ,
			string privilegeType ,
			string objName )
		{
			string script = null;
			try
			{	
				// Each part that is present loses its last two characters, gets ON objName plus
				// the grantee, and is appended after a CRLF-wrapped StatementSeparator, in the
				// order revoke, grant, grant-with-option. For example, "GRANT EXECUTE, " with
				// "PROCEDURE s.p" and "bob" gives "GRANT EXECUTE ON PROCEDURE s.p TO bob". When no
				// flag is set, script stays null.
				if ( revokeExists )
				{
					privilegesRevokeSQL = privilegesRevokeSQL.Substring( 0 , (privilegesRevokeSQL.Length )-2 );
					privilegesRevokeSQL += ( " ON " + objName + " FROM " );
					privilegesRevokeSQL += ( identifier + " RESTRICT");
					script += ("\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL);
				}
	
				if ( grantExists )
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring( 0 , (privilegesGrantSQL.Length )-2 );
					privilegesGrantSQL += ( " ON " + objName + " TO " );
					privilegesGrantSQL += ( identifier );
					script += ("\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL);
				}
		
				if ( withGrantOptionExists )
				{
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring( 0 , (privilegesWithGrantOptionSQL.Length )-2 );
					privilegesWithGrantOptionSQL += (" ON " + objName + " TO ");
					privilegesWithGrantOptionSQL += ( identifier + " WITH GRANT OPTION" );
					script += ("\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL);
				}
			}
			catch (System.Exception e)
			{
				// If any step throws, for example on a part shorter than two characters, the text
				// built so far is returned.
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeRoutineLUW" );
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceError, e.StackTrace );
			}			
			return script;
		}

		public override string GetObjectName( IBM.Data.Tools.BravoZa.DatabaseObject sc )
		{
			string name = null;

			// A non-empty specific name wins. For example, schema "s" and specific name "sp1" give
			// "SPECIFIC PROCEDURE s.sp1", and a blank schema leaves the name unqualified. Objects
			// that are neither procedures nor functions give null.
			if ( sc is StoredProcedure )
			{
				StoredProcedure info = sc as StoredProcedure;

				if ( info.GetSpecificName() != null && info.GetSpecificName().Length != 0 )
				{
					name = "SPECIFIC PROCEDURE";
					if ( info.GetSchema() == null || info.GetSchema().Trim().Length == 0 )
						name += " " + info.GetSpecificName();
					else
						name += " " + info.GetSchema() + "."  + info.GetSpecificName();
				}
				else
				{
					name = "PROCEDURE";
					string simpName = "";

					// The plain name is used only if its name is unique; otherwise the signature
					// is used.
					if ( info.GetParameters().Count > 0 && info.GetSourceRoutine() == null && info.IsNameUnique() )
						simpName = info.Name;
					else if ( info.IsNameUnique() )
						simpName = info.Name;
					else
						simpName = info.GetSignature();

					if ( info.GetSchema() == null || info.GetSchema().Trim().Length == 0 )
						name += " " + simpName;
					else
						name += " " + info.GetSchema() + "."  + simpName;
				}
			}
			else if ( sc is UserDefinedFunction )
			{
				// function
				UserDefinedFunction info = sc as UserDefinedFunction;

				// Functions follow the procedure rules, with FUNCTION in place of PROCEDURE.
				if ( info.GetSpecificName() != null && info.GetSpecificName().Length != 0 )
				{
					name = "SPECIFIC FUNCTION";
					if ( info.GetSchema() == null || info.GetSchema().Trim().Length == 0 )
						name += " " + info.GetSpecificName();
					else
						name += " " + info.GetSchema() + "."  + info.GetSpecificName();
				}
				else
				{
					name = "FUNCTION";
					string simpName = "";

					if ( info.GetParameters().Count > 0 && info.GetSourceRoutine() == null && info.IsNameUnique() )
						simpName = info.Name;
					else if ( info.IsNameUnique() )
						simpName = info.Name;
					else
						simpName = info.GetSignature();

					if ( info.GetSchema() == null || info.GetSchema().Trim().Length == 0 )
						name += " " + simpName;
					else
						name += " " + info.GetSchema() + "."  + simpName;
				}
			}

			return name;
		}
	}
}
