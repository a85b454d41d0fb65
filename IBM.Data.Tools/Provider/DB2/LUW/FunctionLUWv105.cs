using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// FunctionLUWv105 Class with AddIn methods to enumerate and work 
	/// with DB2 Functions and related objects.
	/// </summary>
	public class FunctionLUWv105 : FunctionLUWv97
	{
		/// <summary>
		/// This constant hides the one in the base class and must keep the same text, or the base
		/// class and this one treat owner strings differently.
		/// </summary>
		private const string MODULE_IGNORE = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";
	/// <summary>
	/// 
	/// </summary>
	/// <param name="vsConnection"></param>
	   	public FunctionLUWv105(Common.VSConnection vsConnection) : base(vsConnection){}
		
		/// <summary>
		/// Gets all the details from SYSIBM.SYSROUTINEPARM and METADATA database
		/// MetaData won't support UDF .NET asembly functions
		/// </summary>
		/// <param name="schemaName">String containing the name of the schema associated with the list of functions</param>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
            // Split them into multiple part names
            string[] ownerSplits = schemaName.Split(new Char[] { '.' });
            // A null schemaName fails in Split before the argument check below.
            schemaName = ownerSplits[0];
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(558,1,"ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}

			// Every column is qualified with PP because getSQLDetails here also joins
			// ROUTINEPARMS, which has the same column names.
			String aFilter = " where RTRIM(PP.ROUTINESCHEMA) = '" + 
				escapeLiteral(schemaName.Trim()) + "' and RTRIM(PP.SPECIFICNAME) = '" + escapeLiteral(uniqueName.Trim()) + "' and NOT PP.rowtype IN ('C','R') and PP.ROUTINETYPE = 'F'";
            if ((ownerSplits.Length == 1) || ((ownerSplits.Length > 1) &&
                                              (!MODULE_IGNORE.Equals(ownerSplits[1]))))
            {
                if (ownerSplits.Length > 1)
                {
                    // EXISTS tied to the row's module id tolerates several modules with the same
                    // name, where a scalar subquery would raise an error.
                    aFilter += " AND EXISTS (SELECT MODULEID FROM SYSCAT.MODULES SM WHERE MODULENAME = '" + escapeLiteral(ownerSplits[1].Trim()) + "' AND SM.MODULEID = PP.ROUTINEMODULEID)";
                }
                else
                {
                    aFilter += " and PP.ROUTINEMODULEID IS NULL";
                }
            }
			return GetSQLCommand(getSQLDetails(aFilter) );
		}

		/// <summary>
		/// Gets all the details from SYSIBM.SYSROUTINEPARM and METADATA database
		/// MetaData won't support UDF .NET asembly functions
		/// </summary>
		/// <param name="schemaName">String containing the name of the schema associated with the list of functions</param>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetTableFunctionColumns(String schemaName, String uniqueName)
		{
            // Split them into multiple part names
            string[] ownerSplits = schemaName.Split(new Char[] { '.' });
            // A null schemaName fails in Split before the argument check below.
            schemaName = ownerSplits[0];
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(557,1,"ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetTableFunctionColumns");
			}

			String aFilter = " where RTRIM(PP.ROUTINESCHEMA) = '" + 
				escapeLiteral(schemaName.Trim()) + "' and RTRIM(PP.SPECIFICNAME) = '" + escapeLiteral(uniqueName.Trim()) + "' and PP.rowtype ='R'";
            if ((ownerSplits.Length == 1) || ((ownerSplits.Length > 1) &&
                                              (!MODULE_IGNORE.Equals(ownerSplits[1]))))
            {
                if (ownerSplits.Length > 1)
                {
                    aFilter += " AND EXISTS (SELECT MODULEID FROM SYSCAT.MODULES SM WHERE MODULENAME = '" + escapeLiteral(ownerSplits[1].Trim()) + "' AND SM.MODULEID = PP.ROUTINEMODULEID)";
                }
                else
                {
                    aFilter += " and PP.ROUTINEMODULEID IS NULL";
                }
            }
			return GetSQLCommand(getSQLDetails(aFilter) );
		}

		/// <summary>
		/// Command to retrieve all the functions names in UDT on the server for the 
		/// perspective associated with function results, params and function privileges
		/// for specific detail informations function privileges
		/// </summary>
		/// <param name="schemaName">Unique Owner Name.</param>
		/// <param name="uniqueName">Function Name.</param>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetFunctionDetails(String schemaName, String uniqueName)
		{
            // Split them into multiple part names
            string[] ownerSplits = schemaName.Split(new Char[] { '.' });
            // A null schemaName fails in Split before the argument check below.
            schemaName = ownerSplits[0];
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(556,1,"ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetFunctionDetails");
			}

			// The names are not trimmed here, and every row type is returned.
			String aFilter = " where RTRIM(PP.ROUTINESCHEMA) = '" + 
				escapeLiteral(schemaName) + "' and RTRIM(PP.SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "' and PP.ROUTINETYPE = 'F'";
            if ((ownerSplits.Length == 1) || ((ownerSplits.Length > 1) && 
                                              (!MODULE_IGNORE.Equals(ownerSplits[1]))))
            {
                if (ownerSplits.Length > 1)
                {
                    aFilter += " AND EXISTS (SELECT MODULEID FROM SYSCAT.MODULES SM WHERE MODULENAME = '" + escapeLiteral(ownerSplits[1].Trim()) + "' AND SM.MODULEID = PP.ROUTINEMODULEID)";
                }
                else
                {
                    aFilter += " and PP.ROUTINEMODULEID IS NULL";
                }
            }
            return GetSQLCommand(getSQLDetails(aFilter) );
		}

		/// <summary>
		/// Gets all the details from SYSIBM.SYSROUTINEPARMS and METADATA database. MetaData
		/// won't support  UFD .NET asembly functions.
		/// </summary>
		/// <param name="aFilter">Where clause restricting the parameters to retrieve</param>
		/// <returns>SQL text</returns>
		private String getSQLDetails(String aFilter)
		{
			// A null filter becomes an empty string, so the query returns every routine parameter
			// row.
			if (aFilter == null)
				aFilter = "";
			String aSQLPP = "SELECT DISTINCT PP.ROUTINESCHEMA as FUNCSCHEMA, PP.ROUTINENAME as FUNCNAME, PP.SPECIFICNAME, PP.ORDINAL, ";
			// For CODEUNITS32 string types the length is read from STRINGUNITSLENGTH, otherwise
			// from LENGTH. The inner join matches each parameter to its ROUTINEPARMS row by
			// schema, specific name, ordinal and row type.
			String aSqlFormat = String.Concat(aSQLPP, "PP.PARMNAME as PARMNAME, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, ",
				"PP.ROWTYPE, (decode (RP.TYPESTRINGUNITS, 'CODEUNITS32', RP.STRINGUNITSLENGTH, RP.LENGTH)) AS LENGTH, RP.TYPESTRINGUNITS, PP.SCALE, PP.LOCATOR AS AS_LOCATOR, ",
                "PP.CODEPAGE FROM SYSIBM.SYSROUTINEPARMS PP INNER JOIN SYSCAT.ROUTINEPARMS RP ON ",
				"(RP.ROUTINESCHEMA = PP.ROUTINESCHEMA AND RP.SPECIFICNAME = PP.SPECIFICNAME AND RP.ORDINAL = PP.ORDINAL AND RP.ROWTYPE = PP.ROWTYPE) ",
				"LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA =  PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) ",
				aFilter, " ORDER BY SPECIFICNAME, ORDINAL ASC");
			return aSqlFormat;
		}
	}
}
