using System;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// FunctionLUW Class with AddIn methods to enumerate and work 
	/// with DB2 Functions and related objects.
	/// </summary>
	public class FunctionLUWv97 : FunctionLUW
	{
		/// <summary>
		/// An owner of the form schema.MODULE_IGNORE turns off the module condition entirely, so
		/// the match is by schema and specific name alone.
		/// </summary>
		private const string MODULE_IGNORE = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";
	/// <summary>
	/// 
	/// </summary>
	/// <param name="vsConnection"></param>
	   	public FunctionLUWv97(Common.VSConnection vsConnection) : base(vsConnection){}
		
		/// <summary>
		/// Add any specific column to FUNC_COLLECTION schema.
		/// </summary>
		/// <param name="dt">data table containing the FUNC_COLLECTION definition</param>
		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			// The check throws before anything is added; this override adds no columns of its own.
			if(dt == null)
			{
				throw new System.ArgumentException("customizeVSDataTable");
			}
			// Call base function to create the simple data table.
			base.customizeVSDataTable(ref dt);
		}

		/// <summary>
		/// Add any specific column to FUNC_DT schema.
		/// </summary>
		/// <param name="dt">data table containing the FUNC_DT definition</param>
		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if(dt == null)
			{
				throw new System.ArgumentException("customizeVSDataTable");
			}
			// Call base function to create the simple data table.
			base.customizeVSDataTableDetails(ref dt);
			//Create all the columns needed to support sub queries
			Common.VSFunc.addVSDataTableItem(dt, "MODULENAME");
		}

		/// <summary>
		/// Command to retrieve Functions belonging to given owner.
		/// </summary>
		/// <param name="owner">Owner Schema Name</param>
		/// <param name="uniqueName">Specific Name</param>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetSourceSQL    (String owner, String uniqueName)
		{
            // Split them into multiple part names
            string[] ownerSplits = owner.Split(new Char[] { '.' });
            // Only the part before the first dot is kept as the specific name; any remainder is
            // dropped.
            string[] sp = uniqueName.Split(new Char[] { '.' });
            uniqueName = sp[0];
            string textCommand = "select text" +
                             " from syscat.routines" +
                             " where specificname = '" + escapeLiteral(uniqueName) + "'" +
                             " and routineschema = '" + escapeLiteral(ownerSplits[0]) + "'";

            // The owner is schema or schema.module. A plain schema limits the match to routines
            // outside any module; a module part limits it to that module unless it equals
            // MODULE_IGNORE. For example "S1.M1" adds ROUTINEMODULENAME = 'M1'.
            if ((ownerSplits.Length == 1) || ((ownerSplits.Length > 1) &&
                                              (!MODULE_IGNORE.Equals(ownerSplits[1]))))
            {
                if (ownerSplits.Length > 1)
                {
                    textCommand += " and ROUTINEMODULENAME = '" + escapeLiteral(ownerSplits[1]) + "'";
                }
                else
                {
                    textCommand += " and ROUTINEMODULENAME IS NULL";
                }
            }
            return GetSQLCommand(textCommand);
		}

		/// <summary>
		/// Command to retrieve the function names for the specified schema name or
		/// all of the schemanames
		/// </summary>
		/// <returns>VSCommand object</returns>
        public override VSCommand GetDbObject()
        {
            // SYSCAT.ROUTINES names its columns differently, so the filter is built on
            // ROUTINESCHEMA and aliased back to FUNCSCHEMA below.
            string whereClause = null;
            if (Filter != null)
            {
                whereClause = Filter.GetFilterString("ROUTINESCHEMA", "SPECIFICNAME");
            }
            // BEGIN, CLOSE, OPEN, and OTHER functions are 
            // Generated internal only to Compound Blocks
            // and are not available to end user queries!
            // SYSCAT.ROUTINES holds the procedures too: functions only.
            string extraFilter = " ROUTINETYPE='F' AND ASSIGN_FUNCTION='N' AND ORIGIN<>'S'";
            // The filter string must carry its own WHERE; the fixed conditions are joined with AND
            // or supply WHERE when it is empty.
            if ((whereClause == null) || (whereClause.Length == 0))
            {
                whereClause = " WHERE " + extraFilter;
            }
            else
            {
                whereClause = whereClause + " AND " + extraFilter;
            }
            // Columns are aliased to the names used by the base query so the same table layout
            // serves both; MODULENAME is added. The PARAM subquery is still computed, but the
            // selected PARM_COUNT is the one from ROUTINES.
            String textCommand = "WITH PARAM (PCOUNT, SP) AS " +
                "(SELECT COUNT(*), FF.SPECIFICNAME " +
                "FROM SYSCAT.FUNCPARMS PP, SYSCAT.FUNCTIONS FF " +
                "WHERE PP.SPECIFICNAME = FF.SPECIFICNAME " +
                "GROUP BY FF.SPECIFICNAME) " +
                "SELECT FF.ROUTINESCHEMA AS FUNCSCHEMA, FF.ROUTINENAME AS FUNCNAME, FF.SPECIFICNAME, " +
                "DEFINER, ORIGIN, FUNCTIONTYPE AS TYPE, PARM_COUNT AS PARM_COUNT, " +
                "FENCED, FF.IMPLEMENTATION, NULLCALL, ROUTINEMODULENAME AS MODULENAME," +
                "SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                "LANGUAGE, CLASS, JAR_ID, REMARKS, PARAMETER_STYLE AS PARM_STYLE, RESULT_COLS " +
                "FROM SYSCAT.ROUTINES FF LEFT OUTER JOIN PARAM ON (FF.SPECIFICNAME = SP) " +
                whereClause + " ORDER BY FF.ROUTINENAME, FF.ROUTINESCHEMA";

        	// Ordering by name and then schema matches the base listing.
        	return GetSQLCommand(textCommand); 
		}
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
            // Split runs before the null check, so a null schemaName throws NullReferenceException
            // rather than the ArgumentException below.
            schemaName = ownerSplits[0];
            if ((schemaName == null) || (schemaName.Length == 0) ||
                (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(558, 1, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }

            // Only function rows are read from the routine parameter catalog, and rows of type C
            // and R are excluded.
            String aFilter = " where RTRIM(ROUTINESCHEMA) = '" +
                escapeLiteral(schemaName.Trim()) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName.Trim()) + "' and rowtype !='C' and rowtype !='R' and ROUTINETYPE = 'F'";
            // The module is matched by its id through SYSCAT.MODULES. If the module name matches
            // more than one row, the scalar subquery raises an error at run time.
            if ((ownerSplits.Length == 1) || ((ownerSplits.Length > 1) && 
                                              (!MODULE_IGNORE.Equals(ownerSplits[1]))))
            {
                if (ownerSplits.Length > 1)
                {
                    aFilter += " and ROUTINEMODULEID = (SELECT MODULEID FROM SYSCAT.MODULES WHERE MODULENAME = '" + escapeLiteral(ownerSplits[1].Trim()) + "')";
                }
                else
                {
                    aFilter += " and ROUTINEMODULEID IS NULL";
                }
            }
            return GetSQLCommand(getSQLDetails(aFilter));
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
            // As above, a null schemaName fails in Split before the argument check.
            schemaName = ownerSplits[0];
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(557,1,"ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetTableFunctionColumns");
			}

			// Row type R keeps only the table-function result columns.
			String aFilter = " where RTRIM(ROUTINESCHEMA) = '" + 
				escapeLiteral(schemaName.Trim()) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName.Trim()) + "' and rowtype ='R'";
            if ((ownerSplits.Length == 1) || ((ownerSplits.Length > 1) &&
                                              (!MODULE_IGNORE.Equals(ownerSplits[1]))))
            {
                if (ownerSplits.Length > 1 )
                {
                    aFilter += " and ROUTINEMODULEID = (SELECT MODULEID FROM SYSCAT.MODULES WHERE MODULENAME = '" + escapeLiteral(ownerSplits[1].Trim()) + "')";
                }
                else
                {
                    aFilter += " and ROUTINEMODULEID IS NULL";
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
            // As above, a null schemaName fails in Split before the argument check.
            schemaName = ownerSplits[0];
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(556,1,"ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetFunctionDetails");
			}

			// Unlike the other overloads, the names are not trimmed here and every row type is
			// kept, including C.
			String aFilter = " where RTRIM(ROUTINESCHEMA) = '" + 
				escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "' and ROUTINETYPE = 'F'";
            if ((ownerSplits.Length == 1) || ((ownerSplits.Length > 1) &&
                                              (!MODULE_IGNORE.Equals(ownerSplits[1]))))
            {
                if (ownerSplits.Length > 1)
                {
                    aFilter += " and ROUTINEMODULEID = (SELECT MODULEID FROM SYSCAT.MODULES WHERE MODULENAME = '" + escapeLiteral(ownerSplits[1].Trim()) + "')";
                }
                else
                {
                    aFilter += " and ROUTINEMODULEID IS NULL";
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
			if (aFilter == null)
				aFilter = "";
			// DISTINCT removes duplicate rows that the join to DATATYPES could otherwise produce.
			String aSQLPP = "SELECT DISTINCT ROUTINESCHEMA as FUNCSCHEMA, ROUTINENAME as FUNCNAME, PP.SPECIFICNAME, PP.ORDINAL, ";
			// The filter text is inserted between the join and ORDER BY, so it must be a complete
			// WHERE clause or empty.
			String aSqlFormat = String.Concat(aSQLPP, "PP.PARMNAME as PARMNAME, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, ",
				"ROWTYPE, PP.LENGTH, PP.SCALE, LOCATOR AS AS_LOCATOR, ",
                "PP.CODEPAGE  FROM SYSIBM.SYSROUTINEPARMS PP LEFT OUTER JOIN SYSCAT.DATATYPES DD ",
				"ON (DD.TYPESCHEMA =  PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) ",
				aFilter, " ORDER BY SPECIFICNAME, ORDINAL ASC");
			return aSqlFormat;
		}
	}
}
