using System;
using System.Collections;
using System.Data.Common;

using Microsoft.Win32;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.UI.Common;
using IBM.Data.Tools.Provider.Common.UI;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{	
	#region VSPrivilege
	public class VSPrivilegeI : VSPrivilegeDB2
	{
		#region Constructor
		/// <summary>
		/// No iSeries-specific behaviour; all logic comes from VSPrivilegeDB2.
		/// </summary>
		public VSPrivilegeI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor
	}
	#endregion VSPrivilege

	#region VSPrivilegeTable
	public class VSPrivilegeTableI : VSPrivilegeTableDB2
	{
		#region Constructor
		public VSPrivilegeTableI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor

		#region GetPrivileges
		/// <summary>
		/// Tables offer seven privileges, each starting at the second entry of the yes/no/grant
		/// list; a failure is logged and returns whatever was added so far.
		/// </summary>
		public override ArrayList GetPrivileges()
		{
			ArrayList privilegeList = new ArrayList();
			try
			{
				ArrayList yesNos			= VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList yesNoGrant	= VSProviderUtil.GetYesNoGrantPrivilegeList();

				privilegeList.Add(new VSDBPrivilege("Select", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Insert", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Update", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Delete", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Alter",	yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Index",	yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("References", yesNoGrant, yesNoGrant[1].ToString()));
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GetPrivileges in VSPrivilegeTableI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(548,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return privilegeList;
		}

		#endregion GetPrivileges
		
		#region GetDbObjectDetails
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are required because they are spliced straight into the catalog query
			// below.
			if(schemaName == null ||schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._UTILS_AS400).TraceError, "ArgumentException: GetDbObjectDetails" );
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			// Doubling single quotes keeps names such as O'BRIEN inside the SQL string literals.
			schemaName = schemaName.Replace("'", "''");
			uniqueName = uniqueName.Replace("'", "''");
			string sql="";

			// function to fetch grants from systables

			sql = sql + 
				"SELECT g.GRANTEE, 'U' AS granteetype, 'N' AS control, " +

				"CASE WHEN alt.PRIVILEGE IS NOT NULL AND alt.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN alt.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS alter, " +

				"CASE WHEN del.PRIVILEGE IS NOT NULL AND del.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN del.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS delete, " +
				
				"CASE WHEN alt.PRIVILEGE IS NOT NULL AND alt.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN alt.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS index, " +
				
				"CASE WHEN ins.PRIVILEGE IS NOT NULL AND ins.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN ins.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS insert, " +
				
				"CASE WHEN sel.PRIVILEGE IS NOT NULL AND sel.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN sel.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS select, " +
				
				"CASE WHEN ref.PRIVILEGE IS NOT NULL AND ref.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN ref.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS references, " +
				
				"CASE WHEN upd.PRIVILEGE IS NOT NULL AND upd.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN upd.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS update " +

				"FROM (SELECT distinct (grantee) FROM sysibm.sqltableprivileges WHERE TABLE_SCHEM='"+schemaName+"' and TABLE_NAME='"+
				uniqueName + "') g " +
				"LEFT OUTER JOIN sysibm.sqltableprivileges alt " +
				"ON alt.TABLE_SCHEM = '"+schemaName+"' AND alt.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = alt.GRANTEE and alt.PRIVILEGE = 'ALTER' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges del " +
				"ON del.TABLE_SCHEM = '"+schemaName+"' AND del.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = del.GRANTEE and del.PRIVILEGE = 'DELETE' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges ins " +
				"ON ins.TABLE_SCHEM = '"+schemaName+"' AND ins.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = ins.GRANTEE and ins.PRIVILEGE = 'INSERT' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges sel " +
				"ON sel.TABLE_SCHEM = '"+schemaName+"' AND sel.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = sel.GRANTEE and sel.PRIVILEGE = 'SELECT' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges ref " +
				"ON ref.TABLE_SCHEM = '"+schemaName+"' AND ref.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = ref.GRANTEE and ref.PRIVILEGE = 'REFERENCES' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges upd " +
				"ON upd.TABLE_SCHEM = '"+schemaName+"' AND upd.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = upd.GRANTEE and upd.PRIVILEGE = 'UPDATE' ";

			// No ORDER BY is applied, so grantee rows come back in the order the server returns
			// them.
			string orderBy = string.Empty;

			sql = sql + orderBy;

			// The full query is written at the error trace level, so it appears whenever error
			// tracing is enabled.
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError , sql);

			// Builds one row per distinct grantee of the table; each privilege column is 'G' when
			// grantable, 'Y' when held and 'N' when missing, with a fixed 'U' grantee type and 'N'
			// control.
			return GetSQLCommand(sql);

		}
		#endregion GetDbObjectDetails

		#region GenerateGrantRevokeStatement
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
			bool grantExists, bool revokeExists, bool withGrantOptionExists,
			string identifier, string privilegeType, string objName)
		{
			string grantRevoke=null;

			try
			{
				if(revokeExists )
				{
					// Each incoming clause is expected to end in a two-character list separator,
					// which is removed here, so "SELECT, INSERT, " becomes "SELECT, INSERT" before
					// " ON TABLE" is added.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length-2);
					privilegesRevokeSQL = privilegesRevokeSQL+" ON TABLE "+objName+ " FROM ";
					privilegesRevokeSQL += identifier;
					// grantRevoke starts as null, and null concatenates as empty, so the first
					// statement begins with a newline and separator; if no flag is set, null is
					// returned.
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				// Revoke is written before grant so privileges being reassigned are removed before
				// new ones are given.
				if(grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length-2);
					privilegesGrantSQL = privilegesGrantSQL+" ON TABLE "+objName+" TO ";
					privilegesGrantSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" +privilegesGrantSQL;
				}
				if(withGrantOptionExists)
				{	
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length-2);
					privilegesWithGrantOptionSQL =privilegesWithGrantOptionSQL+" ON TABLE "+objName+" TO ";
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" +privilegesWithGrantOptionSQL;
				}
					
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GrantRevokeStatement in VSPrivilegeTableI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(547,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			// On a failure part way through, the statements built so far are returned and the
			// error is only logged.
			return grantRevoke;
		}
		#endregion GenerateGrantRevokeStatement
	}
	#endregion VSPrivilegeTable

	#region VSPrivilegeView
	public class VSPrivilegeViewI : VSPrivilegeViewDB2
	{
		#region Constructor
		public VSPrivilegeViewI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor

		#region GetPrivileges
		/// <summary>
		/// Views offer only Select, Insert, Update and Delete, each starting at the second entry of
		/// the yes/no/grant list.
		/// </summary>
		public override ArrayList GetPrivileges()
		{
			ArrayList privilegeList = new ArrayList();
			try
			{
				ArrayList yesNos			= VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList yesNoGrant	= VSProviderUtil.GetYesNoGrantPrivilegeList();
				
				privilegeList.Add(new VSDBPrivilege("Select", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Insert", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Update", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Delete", yesNoGrant, yesNoGrant[1].ToString()));
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GetPrivileges in VSPrivilegeViewI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);			
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(546,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return privilegeList;
		}
		#endregion GetPrivileges

		#region GenerateGrantRevokeStatement
		/// <summary>
		/// Views use the same ON TABLE wording as tables; each clause again loses its final two
		/// characters before the object name is added.
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
			bool grantExists, bool revokeExists, bool withGrantOptionExists,
			string identifier, string privilegeType, string objName)
		{
			string grantRevoke=null;

			try
			{
				if(revokeExists )
				{
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length-2);
					privilegesRevokeSQL = privilegesRevokeSQL+" ON TABLE "+objName+ " FROM ";
					privilegesRevokeSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				if(grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length-2);
					privilegesGrantSQL = privilegesGrantSQL+" ON TABLE "+objName+" TO ";
					privilegesGrantSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
				if(withGrantOptionExists)
				{	
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length-2);
					privilegesWithGrantOptionSQL =privilegesWithGrantOptionSQL+" ON TABLE "+objName+" TO ";
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
					
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeViewI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(545,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return grantRevoke;
		}

		#endregion GenerateGrantRevokeStatement

		#region GetDbObjectDetails
		/// <summary>
		/// Returns null, so no existing grants are read for views.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			return null;
		}
		#endregion GetDbObjectDetails

	}
	#endregion VSPrivilegeView

	#region VSPrivilegeRoutine
	public class VSPrivilegeRoutineI : VSPrivilegeRoutineDB2
	{
		#region Constructor
		public VSPrivilegeRoutineI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor

		#region GetPrivileges
		/// <summary>
		/// Routines offer only Execute and Alter.
		/// </summary>
		public override ArrayList GetPrivileges()
		{
			ArrayList privilegeList = new ArrayList();
			try
			{
				ArrayList yesNoGrant	= VSProviderUtil.GetYesNoGrantPrivilegeList();
				
				
				privilegeList.Add(new VSDBPrivilege("Execute", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Alter",	yesNoGrant, yesNoGrant[1].ToString()));
				
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GetPrivileges in VSPrivilegeRoutineI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(544,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return privilegeList;
		}
		#endregion GetPrivileges

		#region GenerateGrantRevokeStatement
		/// <summary>
		/// Unlike tables and views there is no TABLE keyword, because objName already carries the
		/// routine keyword built in GetObjectName.
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
			bool grantExists, bool revokeExists, bool withGrantOptionExists,
			string identifier, string privilegeType, string objName)
		{
			string grantRevoke=null;

			try
			{
				if(revokeExists )
				{
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length-2);
					privilegesRevokeSQL = privilegesRevokeSQL+" ON "+objName+ " FROM ";
					privilegesRevokeSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				if(grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length-2);
					privilegesGrantSQL = privilegesGrantSQL+" ON "+objName+" TO ";
					privilegesGrantSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
				if(withGrantOptionExists)
				{	
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length-2);
					privilegesWithGrantOptionSQL =privilegesWithGrantOptionSQL+" ON "+objName+" TO ";
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + " WITH GRANT OPTION";
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" +privilegesWithGrantOptionSQL;
				}
					
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeRoutineI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(543,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return grantRevoke;
		}
		#endregion GenerateGrantRevokeStatement

		#region GetObjectName
		/// <summary>
		/// A specific name identifies one overload exactly, so it is preferred; otherwise the
		/// signature is used, and a blank schema leaves the name unqualified. For example, schema
		/// LIB and specific name P1 give "SPECIFIC PROCEDURE LIB.P1".
		/// </summary>
		public override string GetObjectName(ServerCore sc)
		{
			string Qualifier = null;

			
			if(sc is StoredProcedure)
			{
				StoredProcedure m_sp = sc as StoredProcedure;
				if(null != m_sp)
				{
					if(m_sp.SpecificName !=null && m_sp.SpecificName.Length != 0)   
					{
						// Qualifier is here due to differences between
						// routine names and specific names.
						Qualifier				=	"SPECIFIC PROCEDURE";
						if(m_sp.SchemaName != null && m_sp.SchemaName.Trim().Length !=0)
						{
							Qualifier += " "+m_sp.SchemaName +"."+ m_sp.SpecificName;
						}
						else
						{
							Qualifier	+= " "+m_sp.SpecificName;
						}
					}
					else
					{
						Qualifier				=	"PROCEDURE";
						if(m_sp.SchemaName != null && m_sp.SchemaName.Trim().Length !=0)
						{
							Qualifier += " "+m_sp.SchemaName +"."+ m_sp.SignatureForPrivilges;
						}
						else
						{
							Qualifier	+= " "+ m_sp.SignatureForPrivilges;
						}
					}
				}
			}
			else if(sc is Function)
			{
				Function m_fn = sc as Function;
				if(null != m_fn)
				{
					if(m_fn.SpecificName !=null && m_fn.SpecificName.Length != 0)
					{
						// Qualifier is here due to differences between
						// routine names and specific names.
						Qualifier				=	"SPECIFIC FUNCTION";
						if(m_fn.SchemaName != null && m_fn.SchemaName.Trim().Length !=0)
						{
							Qualifier += " "+m_fn.SchemaName +"."+ m_fn.SpecificName;
						}
						else
						{
							Qualifier	+= " "+m_fn.SpecificName;
						}
					}
					else
					{
						Qualifier			=	"FUNCTION";
						if(m_fn.SchemaName != null && m_fn.SchemaName.Trim().Length !=0)
						{
							Qualifier += " "+m_fn.SchemaName +"."+ m_fn.SignatureForPrivilges;
						}
						else
						{
							Qualifier	+= " "+ m_fn.SignatureForPrivilges;
						}
					}
				}
			}
			// Returns null for any object that is neither a StoredProcedure nor a Function.
			return Qualifier;
		}
		#endregion GetObjectName

		#region GetDbObjectDetails
		/// <summary>
		/// Returns null, so no existing grants are read for routines.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			return null;
		}
		#endregion GetDbObjectDetails

	}
	#endregion VSPrivilegeRoutine

	#region PrivilegeUser
	public class PrivilegeUserI : PrivilegeUserDB2
	{
		#region Constructor
		public PrivilegeUserI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor

		#region GetDbObject
		/// <summary>
		/// Returns null, so no user list is queried on this platform.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			return null;
		}
		#endregion GetDbObject
	}
	#endregion PrivilegeUser

	#region PrivilegeGroup
	public class PrivilegeGroupI : PrivilegeGroupDB2
	{
		#region Constructor
		public PrivilegeGroupI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor
		#region GetDbObject
		/// <summary>
		/// Returns null, so no group list is queried on this platform.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			return null;
		}
		#endregion GetDbObject
	}
	#endregion PrivilegeGroup


}
