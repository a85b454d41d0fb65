/*
 * Builds the catalog query that lists who holds EXECUTE authority on one routine, and the name
 * text that identifies a routine in privilege SQL. GetDbObjectDetails takes the schema part of
 * schemaName, quote-escapes both names, picks function or procedure rows by VSCacheElementStr,
 * traces the text and hands it to the inherited GetSQLCommand. GetObjectName tests the ServerCore
 * against four routine types and builds a "SPECIFIC ..." name when a specific name is set,
 * otherwise a signature-based name. The two methods share no state.
 */
using System;
using IBM.Data.DB2;
using System.Data.SqlTypes;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.DB2.LUW;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class <c>PrivilegeRoutineLUW97</c> is used to define the concrete instance of the object privilege
	/// for function and procedure in the schema of V9.7 DB2 LUW database.
	/// </summary>
	/// 
	public class PrivilegeRoutineLUW97 : PrivilegeRoutineLUW
	{
		/// <summary>
		/// Constructor for <c>PrivilegeRoutineLUW97</c>.
		/// </summary>
		/// <param name="vsConnection"> instance of <c>VSConnectionLUW</c> </param>
		public PrivilegeRoutineLUW97 (VSConnection vsConnection) : base (vsConnection)
		{
		}

		/// <summary>
		/// Method <c>GetDbObjectDetails</c> is used to retrieve privilege details
		/// for function and procedure in the schema of V9.7 DB2 LUW database.
		/// </summary>
		/// 
		/// <returns>VSCommandDB2</returns>
		// GetDbObjectDetails()
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
            // Only the text before the first dot is kept, so "SALES.ORDERS" becomes "SALES" and a
            // name with no dot stays whole; the null guard is needed because Split is called on
            // the value.
            if (schemaName != null)
            {
                string[] names = schemaName.Split('.');
                schemaName = names[0];
            }
			// The check runs after the split, so ".X" gives an empty schema and is rejected; the
			// Length test does not trim, so a blank "  " still passes.
			if ((schemaName == null) || ((schemaName.Length == 0)) ||
				(uniqueName == null) || ((uniqueName.Length == 0)))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CTRACE_COMMON_BASE).TraceError, "ArgumentException: GetDbObjectDetails");                                            
				VsaiDB2Trace.FncData(564, 1, @"ArgumentException: GetDbObjectDetails");				
				throw new System.ArgumentException("GetDbObjectDetails");
			}

			// Each single quote is doubled so the name stays inside its SQL string literal, e.g.
			// O'NEIL becomes O''NEIL.
			string schemaLiteral = schemaName.Replace("'", "''");
			string uniqueLiteral = uniqueName.Replace("'", "''");
  
			string strSql = "";
			// EXECUTEAUTH is returned under the column name EXECUTE.
			strSql += "SELECT GRANTEE, GRANTEETYPE, EXECUTEAUTH AS EXECUTE";
			strSql += " FROM SYSCAT.ROUTINEAUTH";

			// The filter leaves out the schema's own name as grantee. Only the exact value "UDF"
			// selects functions (ROUTINETYPE 'F'); every other value selects procedures ('P').
			// Rows are ordered by GRANTEETYPE, descending.
			string strParameter = "";
			// for function
			if (VSCacheElementStr.Equals("UDF")) 
				strParameter = " WHERE SCHEMA='" + schemaLiteral + "' and GRANTEE <> '" + schemaLiteral + "' and SPECIFICNAME = '" + uniqueLiteral + "' and ROUTINETYPE = 'F' ORDER BY GRANTEETYPE DESC";				
				// for procedure
			else
				strParameter = " WHERE SCHEMA='" + schemaLiteral + "' and GRANTEE <> '" + schemaLiteral + "' and SPECIFICNAME = '" + uniqueLiteral + "' and ROUTINETYPE = 'P' ORDER BY GRANTEETYPE DESC";				
			
			strSql += strParameter;

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CTRACE_PRIVILEGE).TraceError, strSql);                                            
			VsaiDB2Trace.FncData(564, 2, strSql);
			return GetSQLCommand(strSql);
		} // GetDbObjectDetails()

		/// <summary>
		/// Method <c>GetObjectName</c> is used to get the corresponding SQL grammar name
		/// based on a ServerCore instance.
		/// </summary>
		/// <param name="sc"> instance of ServerCore object </param>
		/// 
		/// <returns>string corresponding to the SQL grammar name</returns>
		// GetObjectName()
		public override string GetObjectName(ServerCore sc)
		{
			// Stays null when sc matches none of the four types below.
			string name = null;

			// The four type tests run one after another with no else, so if sc matches more than
			// one, the last matching block sets the result.
			StoredProcedure  procRoutine = sc as StoredProcedure;
			if (procRoutine != null)
			{
				// With specific name P1, schema S and module M this yields "SPECIFIC PROCEDURE
				// S.M.P1". The module is trimmed, the schema is not, and with no schema the module
				// is dropped: "SPECIFIC PROCEDURE P1".
				if ((procRoutine.SpecificName != null) && (procRoutine.SpecificName.Length != 0))
				{
					name = "SPECIFIC PROCEDURE";
					if ((procRoutine.SchemaName != null) && (procRoutine.SchemaName.Trim().Length != 0)) 
					{
						name = name + " " + procRoutine.SchemaName + ".";
						if ((procRoutine.ModuleName !=null) && (procRoutine.ModuleName.Trim().Length > 0))
						{
							name = name  + procRoutine.ModuleName.Trim() + ".";
						}
						name = name  + procRoutine.SpecificName;
					}
					else name = name  + " " +  procRoutine.SpecificName;
				}
				else 
				{
					// Without a specific name the signature is used, e.g. "PROCEDURE S." followed
					// by SignatureForPrivilges; the module name is not included here.
					name = "PROCEDURE";
					if ((procRoutine.SchemaName != null) && (procRoutine.SchemaName.Trim().Length != 0)) 
					{
						name = name  +  " " +  procRoutine.SchemaName + "." + procRoutine.SignatureForPrivilges;
					}
					else 
						name = name  +  " " +  procRoutine.SignatureForPrivilges; 
				} 

			}

			// Functions follow the same pattern using m_specificName, but no module segment is
			// ever added, e.g. "SPECIFIC FUNCTION S.F1".
			OleDbFunction oleFunction = sc as OleDbFunction;
			if (oleFunction != null)
			{
				if ((oleFunction.m_specificName != null) && (oleFunction.m_specificName.Length != 0))
				{
					name = "SPECIFIC FUNCTION";
					if ((oleFunction.SchemaName != null) && (oleFunction.SchemaName.Trim().Length != 0))
						name = name  +  " " +   oleFunction.SchemaName + "." + oleFunction.m_specificName;
					else name = name  + " " +  oleFunction.m_specificName;
				}
				else 
				{
					name = "FUNCTION"; 
					if ((oleFunction.SchemaName != null) && (oleFunction.SchemaName.Trim().Length != 0)) 
						name = name  + " " +  oleFunction.SchemaName + "." + oleFunction.SignatureForPrivilges;
					else 
						name = name  +  " " +  oleFunction.SignatureForPrivilges;
				}
			}

			// Same name rules as the function block above.
			WebServiceFunction wsFunction = sc as WebServiceFunction;
			if (wsFunction != null)
			{
				if ((wsFunction.m_specificName != null) && (wsFunction.m_specificName.Length != 0))
				{
					name = "SPECIFIC FUNCTION";
					if ((wsFunction.SchemaName != null) && (wsFunction.SchemaName.Trim().Length != 0))
						name = name  +  " " +   wsFunction.SchemaName + "." + wsFunction.m_specificName;
					else name = name + " " +  wsFunction.m_specificName;
				}
				else 
				{
					name = "FUNCTION";
					if ((wsFunction.SchemaName != null) && (wsFunction.SchemaName.Trim().Length != 0)) 
						name = name  + " " +  wsFunction.SchemaName + "." + wsFunction.SignatureForPrivilges;
					else 
						name = name + " " +  wsFunction.SignatureForPrivilges;
				}
			}

			// Same name rules again; as the last test, a match here replaces any name set earlier.
			Function function = sc as Function;
			if (function != null)
			{
				if ((function.m_specificName != null) && (function.m_specificName.Length != 0))
				{
					name = "SPECIFIC FUNCTION";
					if ((function.SchemaName != null) && (function.SchemaName.Trim().Length != 0))
						name = name  +  " " +  function.SchemaName + "." + function.m_specificName;
					else name = name  + " " +  function.m_specificName;
				}
				else 
				{
					name = "FUNCTION";
					if ((function.SchemaName != null) && (function.SchemaName.Trim().Length != 0)) 
						name = name  + " " + function.SchemaName + "." + function.SignatureForPrivilges;
					else 
						name = name  + " " + function.SignatureForPrivilges;
				}
			}

			return name;
		} // GetObjectName()

	} // class PrivilegeRoutineLUW97
} // namespace IBM.Data.Tools.Provider.DB2.LUW
