using System;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
  /// <summary>
  /// Informix routine privilege handler covering procedures and functions, matched by name and
  /// parameter types.
  /// </summary>
  public class PrivilegeRoutineIfx : VSPrivilegeRoutineDB2
    {
      
      public PrivilegeRoutineIfx( VSConnection vsConnection): base (vsConnection)
      {
      }

      /// <summary>
      /// Schema and routine name are required because both become SQL literals.
      /// </summary>
      public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
      {
        if (schemaName == null || schemaName.Length == 0 
	       || uniqueName == null || uniqueName.Length == 0)
	     {
	        VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Common).TraceError, "ArgumentException: GetDbObjectDetails");
	        throw new ArgumentException("GetDbObjectDetails");
	     }
             schemaName = schemaName.Replace("'", "''");
             uniqueName = uniqueName.Replace("'", "''");
             // A bare name gets "()" so it is parsed as a routine with an empty parameter list,
             // e.g. "p1" becomes "p1()".
             if (uniqueName.IndexOf("(") == -1 && uniqueName.IndexOf(")") == -1)
             {
                uniqueName += "()";
             }
            // Entry 0 holds the name and entry 1 the text between the parentheses; entry 1 is null
            // only when no "(" exists.
            string[] nameParam = getProcNameParamTypes(uniqueName);
            string whereClause = "";
            if (nameParam[1] == null)
            {
                // Reached only when no "(" is present, so the full name is compared with procname.
                whereClause = "  and  TRIM(trailing ' ' from owner) = '" + schemaName + "'\n" + " and TRIM(procname) = '" + uniqueName + "'\n";
            }
            else 
            { 
                // Routines are overloadable, so the name and the ifx_param_types text together
                // pick one routine.
                whereClause = "  and  TRIM(trailing ' ' from owner) = '" + schemaName + "'\n" + " and TRIM(trailing ' ' from procname) = '" + nameParam[0]
                + "'\n" + " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = '" + nameParam[1] + "'\n";
            }
            string sQuery = "";
	    // The cached element kind picks functions (ISPROC 'f') for "UDF" and procedures ('t') for
	    // anything else.
	    if (VSCacheElementStr.Equals("UDF"))
	    {
	    	sQuery += "select grantee as \"GRANTEE\", case when grantee in (select username from informix.sysusers where usertype = 'G') then 'G'  else 'U' end as  \"GRANTEETYPE\" , procauth as \"EXECUTE\" from informix.sysprocauth a, informix.sysprocedures b " +
	    	          " where a.procid = b.procid and ISPROC='f'";
	    }
	    else 
	    {
	    	sQuery += "select grantee as \"GRANTEE\", case when grantee in (select username from informix.sysusers where usertype = 'G') then 'G'  else 'U' end as  \"GRANTEETYPE\" , procauth as \"EXECUTE\" from informix.sysprocauth a, informix.sysprocedures b " +
	    	          " where a.procid = b.procid and ISPROC='t'";
	    }
	    // Ordering on GRANTEETYPE descending lists 'U' grantees before 'G' ones.
	    sQuery = sQuery + whereClause + " ORDER BY \"GRANTEETYPE\" DESC";
            
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, sQuery);
            ///START PATCH: IWID64375 >>
            VsaiDB2Trace.FncData(236, 1, sQuery);
            ///FINISH PATCH: IWID64375 <<
            return GetSQLCommand(sQuery);
       }

	/// <summary>
	/// Splits "name(types)" into name and parameter text, e.g. "p(int,char)" gives "p" and
	/// "int,char".
	/// </summary>
	public string[] getProcNameParamTypes(string signature)
	{
     	string[] nameAndParams = new string[2];
     	int index = 0;
     	index = signature.IndexOf("(");
     	if (index == -1)
        {
            nameAndParams[0] = signature;
            return nameAndParams;
        }
    	nameAndParams[0] = signature.Substring(0, index);
     	index = index+1; //to skip (
     	// A "(" without a following ")" makes the length negative and Substring throws.
     	nameAndParams[1] = signature.Substring(index, (signature.IndexOf(")")-index));
     	return nameAndParams;
	}
    	
      public override ArrayList GetPrivileges()
      {
        ArrayList privileges = new ArrayList();

        try
	{
           ArrayList listActivePrivilegeState = VSProviderUtil.GetYesNoGrantPrivilegeList();
           // Execute is the only privilege offered for routines and starts at entry 1 of the grant
           // state list.
           privileges.Add( new VSDBPrivilege("Execute", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
	}
	catch(Exception exp)
	{
           VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "Error in getPrivileges in PrivilegeRoutineLUW");
	   VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, exp.StackTrace);
	   ///START PATCH: IWID64375 >>
	   VsaiDB2Trace.FncData(237, 1, exp.StackTrace);
	   ///FINISH PATCH: IWID64375 <<
	}

        return privileges;
      }

 /// <summary>
 /// Revoke, then grant, then grant with grant option, each with its two character trailing
 /// separator removed before ON is added.
 /// </summary>
 public override String GenerateGrantRevokeStatement(String privilegesGrantSQL,
		String privilegesRevokeSQL,
		String privilegesWithGrantOptionSQL,
		bool grantExists,
		bool revokeExists,
                bool withGrantOptionExists,
		String identifier,
		string privilegeType,
		string objName)
	{
          // Starts null, so output begins with a line break and separator, or stays null when no
          // flag is set.
          String strGrntRvkSQL = null;

	  try
	  {
		if (revokeExists)
		{
		   privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length -2);
		   privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM " ;
                   privilegesRevokeSQL += identifier ;
                   strGrntRvkSQL +=  "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
		}

		if (grantExists)
		{
		   privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length -2);
		   privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO " ;
                   privilegesGrantSQL += identifier ;
                   strGrntRvkSQL += "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
		}
		if (withGrantOptionExists)
		{
		   privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length -2);
                   privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL +" ON " + objName + " TO ";
		   privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + " WITH GRANT OPTION"  ;
    		   strGrntRvkSQL += "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
		}
	  }
	  catch(Exception exp)
	  {
             VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeRoutineLUW");
	     VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, exp.StackTrace);
	     ///START PATCH: IWID64375 >>
	     VsaiDB2Trace.FncData(238, 1, exp.StackTrace);
	     ///FINISH PATCH: IWID64375 <<
	  }

	  	  
	  return strGrntRvkSQL;
	}

 /// <summary>
 /// Builds the object name used after ON; a specific name, when present, takes precedence over the
 /// signature.
 /// </summary>
 public override  String GetObjectName(ServerCore sc)
        {
         String strObjectName = null;
         IBM.Data.Tools.BravoZa.StoredProcedure sp;
         string strObjNameWoParamType;
         IBM.Data.Tools.BravoZa.Function func;

         if(sc is IBM.Data.Tools.BravoZa.StoredProcedure)
         {
             sp = sc as IBM.Data.Tools.BravoZa.StoredProcedure;
             if(sp!=null)
             {
              if (sp.SpecificName != null  && sp.SpecificName.Length != 0  )
              {
                    strObjectName = "SPECIFIC PROCEDURE";

                    if (sp.SchemaName != null && sp.SchemaName.Trim().Length != 0 )
                        strObjectName = strObjectName + " " + sp.SchemaName + "." + sp.SpecificName ;
                    else
                        strObjectName = strObjectName + " " + sp.SpecificName ;
                }
                else
                {
                   strObjectName = "PROCEDURE";
                   strObjNameWoParamType = "";
		   // With parameters but no privilege declaration, or a LIKE parameter, only the bare name
		   // is used.
		   if(sp.ParamList.Count > 0 && sp.ParamDeclForPriv == null)
                   	strObjNameWoParamType = sp.Name;
                   else if(sp.ParamContainsLike)
                   {
                       strObjNameWoParamType = sp.Name;
                   }
                   else
                   {
                       strObjNameWoParamType = sp.SignatureForPrivilges;
                   }
		   // Only procedures with parameters have their signature rewritten to quoted types
		   // without modes; functions keep it as built.
		   if(sp.ParamList.Count > 0)
		   {
		        strObjNameWoParamType = getSignatureWithoutMode(strObjNameWoParamType);		   	
		   }
                    if (sp.SchemaName != null && sp.SchemaName.Trim().Length != 0 )
                        strObjectName = strObjectName + " " + sp.SchemaName + "." + strObjNameWoParamType;
                    else
                        strObjectName = strObjectName + " " + strObjNameWoParamType;
                }
             }
         }else 
         if(sc is IBM.Data.Tools.BravoZa.Function)
         {
             func = sc as IBM.Data.Tools.BravoZa.Function;
             if(func!=null)
             {
                 if (func.SpecificName != null  && func.SpecificName.Length != 0)
                 {  
                   strObjectName = "SPECIFIC FUNCTION";
                    if (func.SchemaName != null && func.SchemaName.Trim().Length != 0 )
                        strObjectName = strObjectName + " " + func.SchemaName + "." + func.m_specificName ;
                    else
                        strObjectName = strObjectName + " " + func.m_specificName ;
                 }
                else
                {
                 strObjectName = "FUNCTION";
                 
                    strObjNameWoParamType = "";

		   if(func.ParamList.Count > 0 && func.ParamDeclForPriv == null)
                   	strObjNameWoParamType = func.Name;
                    else if(func.ParamContainsLike)
                   {
                       strObjNameWoParamType = func.Name;
                   }
                   else
                   {
                       strObjNameWoParamType = func.SignatureForPrivilges;
                   }
                    if (func.SchemaName != null && func.SchemaName.Trim().Length != 0 )
                        strObjectName = strObjectName + " " + func.SchemaName + "." + strObjNameWoParamType;
                    else
                        strObjectName = strObjectName + " " + strObjNameWoParamType;
                 }
             }
         }

         // Stays null when sc is neither a procedure nor a function.
         return strObjectName;
        }

	  	 
	  
	 
	 /// <summary>
	 /// Quotes the name and each parameter type and drops the leading mode word, e.g. p(IN a int)
	 /// style text becomes "p"("a int") after the first word is dropped per parameter.
	 /// </summary>
	 public string getSignatureWithoutMode(string signature)
	 {
	 	string firstPartStr = "";
	 	string afterConvertStr = "";
 		int index = 0;
		index = signature.IndexOf("(");
		if(index == -1)
		{
			return signature;
		}
	 	// Existing double quotes are removed first so quoting is not doubled.
	 	signature = signature.Replace("\"","");
	 	index = signature.IndexOf("(");
	 	firstPartStr = "\"" + signature.Substring(0, index).TrimEnd() +"\"(";
	 	afterConvertStr = afterConvertStr + firstPartStr;
	 	// The parameter text follows the "(", and closing parentheses are stripped before
	 	// splitting on commas.
	 	signature = signature.Substring(index + 1).Replace(")","");
	 	string[] params_split = signature.Split(new char[] {','});
	 	for(int i=0; i<params_split.Length;i++)
	 	{
	 		int refindex = -1;
	 		int spaceindex = -1;
	 		refindex = params_split[i].IndexOf("references");
			spaceindex = params_split[i].IndexOf(" ");
			if (spaceindex > -1)
			{
				// The first word is dropped only when its space comes before any "references"
				// text, so a references clause keeps its leading part.
				if (refindex == -1 || (refindex > -1 && spaceindex < refindex))
		        	{
					params_split[i] = params_split[i].Substring(spaceindex = spaceindex + 1);
				}
			}
	 		afterConvertStr	= afterConvertStr + "\""+ params_split[i] + "\", ";
	 	}
	 	// Removes the final ", " left by the loop before closing the list.
	 	afterConvertStr = afterConvertStr.Remove(afterConvertStr.Length -2) + ")";
	 	return afterConvertStr;
	 }	  

 }
}
