/*
 * Catalog adapters for DB2 on iSeries that build SQL over the QSYS2 catalog views. FunctionI lists
 * user-defined functions, their parameters and source text, builds a command that calls a scalar
 * function, and writes drop DDL. IndexI reads index key columns and primary-key constraints, and
 * turns index changes into drop-and-create DDL. Each query is wrapped by the inherited
 * GetSQLCommand. The customize methods then add any columns the shared code reads that these
 * queries do not return. Values are quoted into literals by doubling single quotes, not by binding
 * parameters.
 */
using System;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;



namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Description for FunctionI.
	/// </summary>
	public class FunctionI:VSFuncDB2
	{
		public FunctionI(VSConnection vsConnection):base(vsConnection) 
		{
			// Both inherited length limits are set to 128 for function and parameter names on this
			// catalog.
			UIMaxLength       = 128;
			UIColumnMaxLength = 128;
		}

		/// <summary>
		/// Each single quote becomes two so the value can sit inside a '...' SQL literal, e.g.
		/// O'NEIL becomes O''NEIL. Null stays null, and in concatenation it adds nothing, which
		/// leaves an empty literal ''.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
				
		public override VSCommand GetSourceSQL(string owner, string uniqueName) //source of the function
		{
			// The source text comes back in a column aliased text. The uniqueName argument is
			// matched against ROUTINE_NAME here, not against the specific name.
			return GetSQLCommand(@"select ROUTINE_DEFINITION as text from QSYS2.SYSROUTINES where ROUTINE_NAME = '" + EscapeLiteral(uniqueName) + "' and ROUTINE_SCHEMA = '" + EscapeLiteral(owner) + "'");
		}

		/// <summary>
		/// Gets the database catalog query for various database objects.
		/// </summary>
		/// <returns></returns>
		public override VSCommand GetDbObject()
		{
			// With no Filter the clause stays null, and concatenating null adds nothing, so the
			// query lists every function in SYSFUNCS.
			string strWhereClause = null;
			if(Filter != null)
			{
				strWhereClause = Filter.GetFilterString("FUNCSCHEMA", "SPECIFICNAME");
			}
			// The inner select renames the SYSFUNCS columns to the names the shared code reads, so
			// the filter refers to the aliases on TEMP. PARM_COUNT adds inputs and results: 2
			// input parameters and 1 result give 3. The CASE maps data access to one letter: NONE
			// to N, CONTAINS to C, READS to R, MODIFIES to M. Any other value gives NULL.
			return GetSQLCommand(@"SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, LANGUAGE, 
					   IMPLEMENTATION, DETERMINISTIC, PARM_STYLE, NULLCALL, FINAL_CALL, SCRATCHPAD, DBINFO, EXTERNAL_ACTION, RESULT_COLS, 
					   PARALLELIZABLE, REMARKS FROM (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER, FUNCTION_ORIGIN AS ORIGIN, FUNCTION_TYPE AS 
					   TYPE, IN_PARMS + NUMBER_OF_RESULTS AS PARM_COUNT, SQL_DATA_ACCESS AS CONTAINS_SQL, EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, IS_DETERMINISTIC AS DETERMINISTIC, 
					   PARAMETER_STYLE AS PARM_STYLE, IS_NULL_CALL AS NULLCALL, FINAL_CALL, SCRATCH_PAD AS SCRATCHPAD, DBINFO, EXTERNAL_ACTION, NUMBER_OF_RESULTS AS RESULT_COLS, PARALLELIZABLE, 
					   LONG_COMMENT AS REMARKS FROM QSYS2.SYSFUNCS) AS TEMP " + strWhereClause + " ORDER BY FUNCNAME, FUNCSCHEMA");
		
		}
		
		/// <summary>
		/// Gets the database catalog query for a particular database object.
		/// </summary>
		/// <param name="schemaName">The schema name.</param>
		/// <param name="uniqueName">The unique name.</param>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are required; a null or empty one is traced under code 509 and rejected
			// before any SQL is built.
			if (schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2VSProvider).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(509, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails"); 
			}
			
			// Trailing blanks are trimmed from the catalog values before the compare. Matching on
			// SPECIFICNAME returns the parameters of one overload only, even when several
			// functions share a name.
			string strWhereClause = " where RTRIM(FUNCSCHEMA) = " + "'" + EscapeLiteral(schemaName) + "'" + " and RTRIM(SPECIFICNAME) = " + "'" + EscapeLiteral(uniqueName) + "'";
			return GetSQLCommand(getSQLDetails(strWhereClause));

		}
		
		/// <summary>
		/// Gets the database catalog query for a particular database object.
		/// </summary>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails()
		{
			string strWhereClause = null; 
			if(Filter != null)
			{
				// Unlike the listing query, this filter is given FUNCSCHEMA and FUNCNAME, so it
				// can return the parameters of every overload of a name.
				strWhereClause = Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");
			}
			return GetSQLCommand(getSQLDetails(strWhereClause));

		}

		/// <summary>
		/// The filter is pasted after the derived table, so it must be empty or begin with a WHERE
		/// clause over the TEMP aliases.
		/// </summary>
		private string getSQLDetails(string aFilter)
		{
			if (aFilter == null) aFilter = "";
			// Each row is one parameter from SYSPARMS. The left joins keep a parameter even when
			// no SYSFUNCS or SYSTYPES row matches; those columns then come back NULL. AS_LOCATOR
			// is shortened from YES/NO to Y/N. Sorting by SPECIFICNAME and then ORDINAL keeps each
			// function's parameters together and in position order.
			return @"SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, UDTYPE, SOURCETYPE, ROWTYPE, LENGTH, 
					 PRECISION, SCALE, CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END, CODEPAGE, ORDINAL FROM
					 (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, 
					 PARAMETER_NAME AS PARMNAME, DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA,
					 DATA_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE, 
					 ROW_TYPE AS ROWTYPE, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, PARM.NUMERIC_PRECISION AS PRECISION, PARM.NUMERIC_SCALE AS
					 SCALE, AS_LOCATOR, PARM.CCSID AS CODEPAGE, ORDINAL_POSITION AS ORDINAL FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN QSYS2.SYSFUNCS PROC
					 ON (PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA AND PARM.SPECIFIC_NAME = PROC.SPECIFIC_NAME) LEFT OUTER JOIN QSYS2.SYSTYPES TYPES
					 ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP 
					  " + aFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";
		}


		/// <summary>
		/// The call is run as a single-row SELECT against SYSIBM.SYSDUMMY1, in the form Select
		/// schema.name( ... ) from SYSIBM.SYSDUMMY1. spName gives the function name. specificName
		/// is only passed on to fixRunRtnCmd.
		/// </summary>
		public override VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName, string spName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceInfo);
			VsaiDB2Trace.FncEntry(508);


			// Valodate agruments.
			if (schemaName == null || schemaName.Length == 0 ||
				specificName == null || specificName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceError, "ArgumentException: GetRunRoutineCmd");
				VsaiDB2Trace.FncData(508, 1, "ArgumentException: GetRunRoutineCmd");
				throw new ArgumentException("GetDeriveResultSetRoutineCmd");
			}	
			VSCommand command = null;  

			try
			{
				// schemaName and spName go into the command text exactly as given, before their
				// quotes are removed below.
				command =  VsConnectionInst.CreateCommand("Select " + schemaName + "." + spName + "(" , System.Data.CommandType.Text);
			
				//SR7812 changes.
				schemaName = schemaName.Replace("\"", " ").Trim();
				specificName = specificName.Replace("\"", " ").Trim();
				fixRunRtnCmd(ref command, schemaName, specificName);
				
				// The closing parenthesis and FROM clause are added only after fixRunRtnCmd has
				// worked on the command by ref. Any text it appends therefore lands inside the
				// call's parentheses.
				command.DbCommandInst.CommandText += ") from SYSIBM.SYSDUMMY1";
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceError, "GetRunRoutineCmd failed:" + exc.Message);
				VsaiDB2Trace.FncData(508, 2, exc.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", exc);
			}	

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceInfo);
			return command; 
		}
//---------------------------------------------------------------------------------------------
// 
//---------------------------------------------------------------------------------------------
		public override VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceInfo);
			VsaiDB2Trace.FncEntry(508);


			// Valodate agruments.
			if (schemaName == null || schemaName.Length == 0 ||
				specificName == null || specificName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceError, "ArgumentException: GetRunRoutineCmd");
				VsaiDB2Trace.FncData(508, 3, "ArgumentException: GetRunRoutineCmd");
				throw new ArgumentException("GetDeriveResultSetRoutineCmd");
			}

			VSCommand command = null;  

			try
			{
				command =  VsConnectionInst.CreateCommand("Select " + schemaName + "." + specificName + "(" , System.Data.CommandType.Text);
			
				fixRunRtnCmd(ref command, schemaName, specificName);
				command.DbCommandInst.CommandText += ") from SYSIBM.SYSDUMMY1";

			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceError, "GetRunRoutineCmd failed:" + exc.Message);
				VsaiDB2Trace.FncData(508, 4, exc.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", exc);
			}	

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMisc).TraceInfo);
			return command; 
		}


//-------------------------------------------------------------------------------------
//  Create a data table to contain the list of Udf objects and add some columns that are
//		are dervied from other columns
//-------------------------------------------------------------------------------------
		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			if (dt == null)
				throw new ArgumentException("customizeVSDataTable");

			base.customizeVSDataTable(ref dt);

			if (dt.Columns["FENCED"]==null)		//SR 8157--SQL Language and Fenced attribute support
			{
				dt.Columns.Add("FENCED");
				if (dt.Columns["FENCED"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["FENCED"] = "";
			}

			if(dt.Columns["CLASS"] == null)
			{
				dt.Columns.Add("CLASS");
				if (dt.Columns["CLASS"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["CLASS"] = "";
			}

			if(dt.Columns["CONTAINS_SQL"] == null)
			{
				dt.Columns.Add("CONTAINS_SQL");
				if (dt.Columns["CONTAINS_SQL"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["CONTAINS_SQL"] = "";
			}

			if(dt.Columns["JAR_ID"] == null)
			{
				dt.Columns.Add("JAR_ID");
				if (dt.Columns["JAR_ID"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["JAR_ID"] = "";
			}

			if(dt.Columns["REMARKS"] == null)
			{
				dt.Columns.Add("REMARKS");
				if (dt.Columns["REMARKS"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["REMARKS"] = "";
			}

			if(dt.Columns["LANGUAGE"] == null)
			{
				dt.Columns.Add("LANGUAGE");
				if (dt.Columns["LANGUAGE"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["LANGUAGE"] = "";
			}

			if(dt.Columns["PARM_STYLE"] == null)
			{
				dt.Columns.Add("PARM_STYLE");
				if (dt.Columns["PARM_STYLE"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["PARM_STYLE"] = "";
			}
			
		}

		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (dt == null)
				throw new ArgumentException("customizeVSDataTable");
			
			// The base customization runs first, so any column it adds counts as present in the
			// checks below.
			base.customizeVSDataTableDetails(ref dt);  

			// As in the listing table, each fill runs only when the column was missing, so a value
			// the query returned is kept. The same applies to CODEPAGE, AS_LOCATOR, UDSCHEMA and
			// LENGTH below.
			if(dt.Columns["SOURCETYPE"] == null)
			{
				dt.Columns.Add("SOURCETYPE");
				foreach (DataRow dbRow in dt.Rows)
					dbRow["SOURCETYPE"] = "";
			}

			if(dt.Columns["CODEPAGE"] == null)
			{
				dt.Columns.Add("CODEPAGE");
				foreach (DataRow dbRow in dt.Rows)
					dbRow["CODEPAGE"] = 0;
			}

			if(dt.Columns["AS_LOCATOR"] == null)
			{
				dt.Columns.Add("AS_LOCATOR");
				foreach (DataRow dbRow in dt.Rows)
					dbRow["AS_LOCATOR"] = "";
			}

			if(dt.Columns["UDSCHEMA"] == null)
			{
				dt.Columns.Add("UDSCHEMA");
				foreach (DataRow dbRow in dt.Rows)
					dbRow["UDSCHEMA"] = "";
			}

			if(dt.Columns["LENGTH"] == null)
			{
				dt.Columns.Add("LENGTH");
				foreach (DataRow dbRow in dt.Rows)
					dbRow["LENGTH"] = 0;
			}

			
		}

//----------------------------------------------
// Get drop function DDL
		public override string GetDropDDL(IFunction dbObject)
		{
			// The separator comes from the user settings, and "@" is used when none is set. With a
			// specific name the result is DROP SPECIFIC FUNCTION, e.g. LIB and F1 give "DROP
			// SPECIFIC FUNCTION LIB.F1", a line break, "@" and another line break. Without one,
			// the schema and the function's signature form the name.
			string strResult = "DROP ";
			Function func = dbObject as Function;
			string delimiter;
			if (!UserSettingsUtil.getStatementSeparator(out delimiter))
				delimiter = "@";
			
			string schema = func.SchemaName;
			// The dot is added only to a schema with non-blank text. With a null schema the name
			// is written unqualified, because concatenating null adds nothing.
			if (schema != null && schema.Trim().Length != 0) schema = schema + ".";
			if (func.m_specificName != null && func.m_specificName.Length != 0)
			{				
				strResult = strResult + "SPECIFIC FUNCTION " + schema + func.m_specificName + "\r\n";
			}
			else
			{				
				strResult = strResult + "FUNCTION ";
				if (func.SchemaName != null && func.SchemaName.Length != 0)
				{
					strResult = strResult + func.SchemaName + ".";
				}
				strResult = strResult + func.SignatureForPrivilges + "\r\n";
			}

			strResult = strResult + delimiter + "\r\n";

			return strResult;
		}
	}
	
	/// <summary>
	/// Description for Indexi.
	/// </summary>
	public class IndexI:VSIndexDB2
	{
		/// <summary>
		/// A line break is followed by the core separator. GetAlterDDL appends this after each
		/// generated statement.
		/// </summary>
		private string statementSeparator = "\r\n" + Core.StatementSeparator;

		public IndexI(VSConnection vsConnection):base(vsConnection) 
		{
			UIMaxLength       = 128;
		}

		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		
		/// <summary>
		/// Gets the database catalog query for a particular database object.
		/// </summary>
		/// <param name="schemaName">The schema name.</param>
		/// <param name="uniqueName">The unique name.</param>
		/// <returns></returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2VSProvider).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(511, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails"); 
			}
			
			// The filter begins with "and" because the query it joins already has a WHERE clause
			// of join conditions. uniqueName is matched against the table name, so every index in
			// that schema on that table comes back.
			string strFilter = " and  t1.INDEX_SCHEMA=" + "'" + EscapeLiteral(schemaName)  + "'" + " and t1.TABLE_NAME = '" + EscapeLiteral(uniqueName) + "'";
			return GetSQLCommand( getSQLDetails( strFilter ));

		}
		
		private string getSQLDetails(string aFilter)
		{
			// SYSINDEXES is joined to SYSKEYS on index schema and name, and to SYSCOLUMNS on table
			// and column, to pick up each key column's data type. The result has one row per key
			// column, ordered by index.
			return @"SELECT  RTRIM(t1.INDEX_SCHEMA) as INDSCHEMA, t1.INDEX_NAME as INDNAME,RTRIM(t1.TABLE_SCHEMA) as TABSCHEMA, t1.TABLE_NAME as TABNAME,t1.IS_UNIQUE as UNIQUERULE, t1.LONG_COMMENT as REMARKS,t2.COlumn_name as COLNAME,t2.ordinal_position as COLSEQ,t2.ordering as COLORDER,t3.Data_Type as TYPENAME    FROM QSYS2.SYSINDEXES t1, QSYS2.SYSKEYS t2, QSYS2.SYSCOLUMNS t3   where t1.Table_Name = t3.Table_Name and T1.Table_Schema = t3.Table_Schema and t2.Column_Name = t3.Column_Name and   t1.INDEX_SCHEMA= t2.INDEX_SCHEMA  and  t1.INDEX_NAME=t2.INDEX_NAME " + aFilter + " Order By t1.INDEX_SCHEMA,t1.INDEX_NAME";
		}
		

		/// <summary>
		/// No ALTER is generated. If any compared property differs, the old index is dropped and
		/// the new one created, each statement followed by statementSeparator. Equal indexes give
		/// an empty string.
		/// </summary>
		public override string GetAlterDDL(IIndex oldDbObject, IIndex newDbObject)
		{
			IBM.Data.Tools.BravoZa.Index oldIndex = (IBM.Data.Tools.BravoZa.Index)oldDbObject;
			IBM.Data.Tools.BravoZa.Index newIndex = (IBM.Data.Tools.BravoZa.Index)newDbObject;

			if (oldIndex.Equals(newIndex))
				return "";

			// The flag stays false if Equals reports a difference that none of the checks below
			// detect; the result is then still empty.
			bool flag = false; // if we have difference in internal state or other attributes that can not be compare some how.

			if (!oldIndex.Name.Equals(newIndex.Name))
			{ //rename

				flag = true;
			}
			if (!oldIndex.Columns.Equals( newIndex.Columns))
			{

				flag = true;
			}
			
			
			
			if (!oldIndex.Cluster.Equals( newIndex.Cluster))
			{

				flag = true;
			}
			
			// A comment change counts only when both sides are non-null, so adding a comment to an
			// index without one does not trigger a rebuild.
			if (oldIndex.Comment != null && newIndex.Comment != null && !oldIndex.Comment.Equals( newIndex.Comment))
			{

				flag = true;
			}
			if (!oldIndex.IsUnique.Equals( newIndex.IsUnique))
			{
				flag = true;
			}
			if (!oldIndex.MINPCTREE.Equals( newIndex.MINPCTREE))
			{

				flag = true;
			}

			if (!oldIndex.Owner.Equals( newIndex.Owner))
			{
				flag = true;
			}

			if (!oldIndex.PCTFREE.Equals( newIndex.PCTFREE))
			{
				flag = true;
			}

			string dropDDL = "";

			string createDDL = "";

			if (flag)
			{
				
				dropDDL = GetDropDDL (oldIndex) + statementSeparator;
				createDDL = GetCreateDDL (newIndex) + statementSeparator;
			}
			
			return dropDDL + createDDL;
		}
		
		

		/// <summary>
		/// This methods returns CommandDetails for values required for GeT DDL other than one retrieved
		/// for view browse operation
		/// </summary>
		/// <returns>CommandDetails containing command text and DataTable</returns>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string strSql = null;
			if (schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2VSProvider).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(510, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails"); 
			}
			
			string strFilter = " and  t1.INDEX_SCHEMA="+ "'" + EscapeLiteral(schemaName) + "'"  + " and t1.TABLE_NAME = '" + EscapeLiteral(uniqueName) + "'";

			// This is the same query as getSQLDetails, except that the column name is also
			// returned a second time as COLNAMES.
			strSql =  @"SELECT  RTRIM(t1.INDEX_SCHEMA) as INDSCHEMA, t1.INDEX_NAME as INDNAME,RTRIM(t1.TABLE_SCHEMA) as TABSCHEMA, t1.TABLE_NAME as TABNAME,t1.IS_UNIQUE as UNIQUERULE, t1.LONG_COMMENT as REMARKS,t2.COlumn_name as COLNAME, t2.COlumn_name as COLNAMES, t2.ordinal_position as COLSEQ,t2.ordering as COLORDER,t3.Data_Type as TYPENAME    FROM QSYS2.SYSINDEXES t1, QSYS2.SYSKEYS t2, QSYS2.SYSCOLUMNS t3   where t1.Table_Name = t3.Table_Name and T1.Table_Schema = t3.Table_Schema and t2.Column_Name = t3.Column_Name and   t1.INDEX_SCHEMA = t2.INDEX_SCHEMA and t1.INDEX_NAME=t2.INDEX_NAME " + 
						strFilter + " Order By t1.INDEX_SCHEMA,t1.INDEX_NAME";
			
			return GetSQLCommand(strSql);
		}

		public override VSCommand GetAsConstrainDataTable(string schemaName, string uniqueName)
		{
			string strSql = null;
			// A primary key is shaped like an index row: UNIQUERULE is fixed to 'P' and COLORDER
			// to 'A', so every key column reads as ascending. The column name appears as both
			// COLNAME and COLNAMES. SYSCOLUMNS supplies the ordinal position and data type.
			strSql = "select " +
				"a.CONSTRAINT_SCHEMA AS INDSCHEMA, " +
				"a.CONSTRAINT_NAME AS INDNAME, " +
				"a.TABLE_SCHEMA AS TABSCHEMA, " +
				"a.TABLE_NAME AS TABNAME, " +
				"a.COLUMN_NAME AS COLNAME, " +
				"a.COLUMN_NAME AS COLNAMES, " +
				"c.ordinal_position as COLSEQ, " +
				"'P' as UNIQUERULE, " +
				"'A' as COLORDER, " +
				"c.Data_Type as TYPENAME " +	
				"from syscstcol a, syscst b, QSYS2.SYSCOLUMNS c " + 
				"where b.constraint_name = a.constraint_name " +
				"and c.column_name = a.column_name " +
				"and c.table_name = a.table_name " +
				"and c.table_schema = a.table_schema " +
				"and b.table_name = a.table_name " +
				"and b.table_schema = a.table_schema " +
				"and a.constraint_name =  b.constraint_name " +
				"and b.constraint_type = 'PRIMARY KEY' " +
				"and a.TABLE_SCHEMA='" + EscapeLiteral(schemaName) + "' " + 
				"and a.table_name='" + EscapeLiteral(uniqueName) + "'";
			return GetSQLCommand(strSql);
		}


		/// <summary>
		/// The join conditions match GetAsConstrainDataTable; the row has no COLNAMES column.
		/// </summary>
		public override VSCommand GetAsConstrainIndexDataTable(string schemaName, string uniqueName)
		{
			string strSql = null;
			// This matches the query above but adds INDEXTYPE 'REG'.
			strSql = "select " +
				"a.CONSTRAINT_SCHEMA AS INDSCHEMA, " +
				"a.CONSTRAINT_NAME AS INDNAME, " +
				"a.TABLE_SCHEMA AS TABSCHEMA, " +
				"a.TABLE_NAME AS TABNAME, " +
				"a.COLUMN_NAME AS COLNAME, " +
				"'P' as UNIQUERULE, " +
				"'REG' as INDEXTYPE, " +
				"c.ordinal_position as COLSEQ, " +
				"'A' as COLORDER, " +
				"c.Data_Type as TYPENAME " +	
				"from syscstcol a, syscst b, QSYS2.SYSCOLUMNS c " + 
				"where b.constraint_name = a.constraint_name " +
				"and b.table_name = a.table_name " +
				"and b.table_schema = a.table_schema " +
				"and a.constraint_name =  b.constraint_name " +
				"and b.constraint_type = 'PRIMARY KEY' " +
				"and c.table_name = a.table_name " +
				"and c.table_schema = a.table_schema " +
				"and c.column_name = a.column_name " +			
				"and a.TABLE_SCHEMA='" + EscapeLiteral(schemaName) + "' " + 
				"and a.table_name='" + EscapeLiteral(uniqueName) + "'";
			return GetSQLCommand(strSql);
		}


		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{

			// The column is added if missing. Every 'U' value is then rewritten to 'P', so a
			// unique index from SYSINDEXES is classed the same way as a primary-key row.
			if(dt.Columns["UNIQUERULE"] == null)
			{
				dt.Columns.Add("UNIQUERULE");
			}		
			if (dt.Columns["UNIQUERULE"] != null)
				foreach (DataRow dbRow in dt.Rows)
					if (String.Compare(dbRow["UNIQUERULE"].ToString(),"U") == 0)
						dbRow["UNIQUERULE"] = "P";

			// INDEXTYPE is filled with empty strings only when absent; the constraint query's
			// 'REG' value is kept.
			if (dt.Columns["INDEXTYPE"] == null)
			{
				dt.Columns.Add("INDEXTYPE");
				if (dt.Columns["INDEXTYPE"] != null)
					foreach (DataRow dbRow in dt.Rows)
						dbRow["INDEXTYPE"] = "";
			}
		}	


	}
}
