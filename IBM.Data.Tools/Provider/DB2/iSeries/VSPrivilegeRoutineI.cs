using System;
using System.Collections;
using System.Data.Common;
using Microsoft.Win32;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{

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
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.iSeriesComponent).TraceError, "Error in GetPrivileges in VSPrivilegeRoutineI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.iSeriesComponent).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(544,(int)VsaiDB2Trace.Severity.ERROR,exc.StackTrace);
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
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.iSeriesComponent).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeRoutineI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.iSeriesComponent).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(543,(int)VsaiDB2Trace.Severity.ERROR,exc.StackTrace);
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
	#endregion
}
