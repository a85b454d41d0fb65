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
	public class FunctionLUW : VSFuncDB2
	{
		/// <summary>
		/// Constructor taking connection object.
		/// </summary>
		/// <param name="vsConnection"></param>
		public FunctionLUW(VSConnection vsConnection) : base(vsConnection) {}

		/// <summary>
		/// Doubles single quotes so a value can be used inside an SQL string literal.
		/// </summary>
		/// <param name="value">Value to escape.</param>
		/// <returns>Escaped value, or the value itself when null.</returns>
		protected static String escapeLiteral(String value)
		{
			// A null value passes through unchanged, so callers concatenating it into SQL get the
			// text "null" rather than an exception here.
			if (value == null)
				return value;
			// Doubling each quote keeps the value inside its literal; for example O'Brien becomes
			// O''Brien.
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Command to retrieve Functions belonging to given owner.
		/// </summary>
		/// <param name="owner">Owner Schema Name</param>
		/// <param name="uniqueName">Specific Name</param>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetSourceSQL    (String owner, String uniqueName)
		{
			// Both values are matched exactly, with no trimming, against the catalog columns.
			return GetSQLCommand("select text"       +
				                " from syscat.routines"            +
				                " where specificname = '"+escapeLiteral(uniqueName)+"'" +
				                " and routineschema = '"+escapeLiteral(owner)+"'" );
		}

		/// <summary>
		/// Command to retrieve User Function Name's, Function ID's
		/// and other information.
		/// </summary>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetDbObject() 
		{
			// With no filter object the listing covers every schema, limited only by the fixed
			// conditions below.
			String aFilter = null;
			if (Filter != null) 
				aFilter = Filter.GetFilterString("FUNCSCHEMA", "SPECIFICNAME" );
			
			// BEGIN, CLOSE, OPEN, and OTHER functions are 
			// Generated internal only to Compound Blocks
			// and are not available to end user queries!
			string extraFilter = " METHOD='N' AND ORIGIN<>'S'";
			// The filter string is expected to start with its own WHERE; when it is empty the
			// fixed conditions must supply one, otherwise they are joined with AND.
			if (aFilter == null || aFilter.Length == 0)
				aFilter = " WHERE "+extraFilter;
			else
				aFilter +=  " AND "+extraFilter;

			// The PARAM subquery counts parameter rows per schema and specific name; the outer join keeps
			// functions with no parameter rows, whose PARM_COUNT is then null rather than zero.
			return GetSQLCommand(
				"WITH PARAM (PCOUNT, SS, SP) AS " +
				"(SELECT COUNT(*), FF.FUNCSCHEMA, FF.SPECIFICNAME " +
				"FROM SYSCAT.FUNCPARMS PP, SYSCAT.FUNCTIONS FF " +
				"WHERE PP.SPECIFICNAME = FF.SPECIFICNAME AND PP.FUNCSCHEMA = FF.FUNCSCHEMA " +
				"GROUP BY FF.FUNCSCHEMA, FF.SPECIFICNAME) " +
				"SELECT FF.FUNCSCHEMA, FF.FUNCNAME, FF.SPECIFICNAME, " +
				"DEFINER, ORIGIN, TYPE, PCOUNT AS PARM_COUNT, " +
				"FENCED, FF.IMPLEMENTATION, NULLCALL, CONTAINS_SQL, " +
				"LANGUAGE, CLASS, JAR_ID, REMARKS, PARM_STYLE, RESULT_COLS " + 
				"FROM SYSCAT.FUNCTIONS FF LEFT OUTER JOIN PARAM ON (FF.FUNCSCHEMA = SS AND FF.SPECIFICNAME = SP) " +
				aFilter + " ORDER BY FF.FUNCNAME, FF.FUNCSCHEMA" ); 
		}
		/// <summary>
		/// Command to retrieve User function detail informations i.e
		/// list of User Functions, Function ID's and other DB2 
		/// specific function details/attributes
		/// </summary>
		/// <param name="schemaName">Function Owner name.</param>
		/// <param name="uniqueName">Specific name.</param>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
			// Both names are required because the filter below matches a single specific function.
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(555,1,"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// RTRIM on the catalog side lets padded catalog values match the supplied names. Rows
			// of type C and R are excluded so only parameters and the ordinary result remain.
			String aFilter = " where RTRIM(FUNCSCHEMA) = '" + 
				escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "' and rowtype !='C' and rowtype !='R'";
			return GetSQLCommand(getSQLDetails(aFilter) );
		}

		/// <summary>
		/// Command to retrieve To retrieve User function detail informations i.e list of
		/// User Functions
		/// </summary>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails()
		{			
			// Unlike the overload above, this lists parameter rows for all functions the filter
			// admits, including result columns.
			String aFilter = null;
			if (Filter != null) 
				aFilter = Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME" );
			return GetSQLCommand( getSQLDetails(aFilter));
		}

		/// <summary>
		/// The filter must be a complete WHERE clause or empty, since it is placed directly before
		/// ORDER BY.
		/// </summary>
		private String getSQLDetails(String aFilter)
		{
			if (aFilter == null)
				aFilter = "";
			return  "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, ORDINAL, "+
				"PARMNAME, FF.TYPENAME, FF.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, " +
				"ROWTYPE, FF.LENGTH, FF.SCALE, AS_LOCATOR, "+
                "FF.CODEPAGE "+
			    "FROM SYSCAT.FUNCPARMS FF LEFT OUTER JOIN SYSCAT.DATATYPES DD " +
				"ON (DD.TYPESCHEMA = FF.TYPESCHEMA AND DD.TYPENAME = FF.TYPENAME) "+
				aFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";
		}

		/// <summary>
		/// Command to retrieve the result columns of a table function
		/// </summary>
		/// <param name="schemaName">Function Owner name.</param>
		/// <param name="uniqueName">Specific Name</param>
		/// <returns>VSCommand object</returns>
		public override VSCommand GetTableFunctionColumns( String schemaName, String uniqueName)
		{
			// Same argument rule as GetDbObjectDetails; the trace text repeats that method's name
			// but the exception names this one.
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(554,1,"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetTableFunctionColumns");
			}

			// Row type R selects only the result columns of a table function.
			String aFilter = " where RTRIM(FUNCSCHEMA) = '" + 
				escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "' and rowtype ='R'";
			return GetSQLCommand(getSQLDetails(aFilter));
		}

		/// <summary>
		/// Command to retrieve specif detail informations on a user defined function in database
		/// </summary>
		/// <param name="schemaName">Function Owner name.</param>
		/// <param name="uniqueName">Unique Name.</param>
		/// <returns>DB2 command for Function Details.</returns>
		public override VSCommand GetFunctionDetails(String schemaName, String uniqueName)
		{
			if ((schemaName == null) || (schemaName.Length == 0) ||
				(uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.vsServicesAddIn).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(553,1,"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetFunctionDetails");
			}

			// Only row type C is excluded here, so result columns of type R are returned along
			// with the parameters.
			String aFilter = " where RTRIM(FUNCSCHEMA) = '" + 
				escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "' and rowtype !='C'";
			return GetSQLCommand(getSQLDetails(aFilter) );
		}

		/// <summary>
		/// Add any specific column to FUNC_COLLECTION schema.
		/// </summary>
		/// <param name="dt">data table containing the FUNC_COLLECTION definition</param>
		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			// The base class is never called with a null table; the check fails first.
			if(dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}
			// Call base function to create the simple data table.
			base.customizeVSDataTable(ref dt);

			//Create all the columns needed to support sub queries
			VSFunc.addVSDataTableItem(dt, "CLASS");
			// These columns hold the CLASS, JAR_ID and REMARKS values selected by GetDbObject.
			VSFunc.addVSDataTableItem(dt, "JAR_ID");
            VSFunc.addVSDataTableItem(dt, "REMARKS");

		}

		/// <summary>
		/// Add any specific column to FUNC_DT schema.
		/// </summary>
		/// <param name="dt">data table containing the FUNC_DT definition</param>
		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if(dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}
			// Call base function to create the simple data table.
			base.customizeVSDataTableDetails(ref dt);
			// SOURCETYPE receives the SOURCENAME alias produced by getSQLDetails.
			VSFunc.addVSDataTableItem(dt, "SOURCETYPE");
		}

        public override String GetDropDDL(IBM.Data.Tools.BravoZa.IFunction dbObject)
        {
            // The statement is built as DROP, then either a SPECIFIC name or a schema-qualified
            // signature, then the separator on its own line.
            String aDDL = "DROP ";

            // The as cast yields null for any other IFunction implementation, and the member
            // accesses below then throw.
            IBM.Data.Tools.BravoZa.Function func = dbObject as IBM.Data.Tools.BravoZa.Function;

            String stmtSep;
            // When no user setting is found the separator falls back to @.
            if (!IBM.Data.Tools.db2vcxml.UserSettingsUtil.getStatementSeparator(out stmtSep))
                stmtSep = "@";

            String prefix = func.SchemaName;

            // The dot is added only when the schema has non-blank text, so a missing schema leaves
            // the specific name unqualified.
            if (prefix != null && prefix.Trim().Length != 0)
            {
                prefix+=".";
            }

            // A specific name identifies one overload on its own, so no signature is needed in
            // that branch.
            if (func.m_specificName != null && func.m_specificName.Length != 0)
            {
                aDDL += "SPECIFIC FUNCTION " + prefix + func.m_specificName + "\r\n";
            }
            else
            {
                aDDL += "FUNCTION ";

                if (func.SchemaName != null && func.SchemaName.Length != 0)
                {
                    aDDL += func.SchemaName + ".";
                }
                // Without a specific name the signature is needed to tell overloaded functions
                // apart.
                aDDL += func.SignatureForPrivilges + "\r\n";
            }
            aDDL += stmtSep + "\r\n";

            return aDDL;
        }
	} //FunctionLUW
}//IBM.Data.Tools.Provider.DB2.LUW
