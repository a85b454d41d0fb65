/*
 * Builds DB2 catalog queries for stored procedures: procedure lists, parameter details,
 * user-defined array types and source text. It also builds DROP statements. Schema arguments may
 * take the form "schema.module". Each per-object method splits them, then adds a module condition
 * or skips it when the module part equals MODULE_IGNORE. Values placed inside SQL literals go
 * through EscapeLiteral, and each query is turned into a command by GetSQLCommand.
 * CreateUIParamPropertyInst ties an SPParamPropLUW97 to this provider, so its array-type dialog
 * can call GetDbArrayObjectDetails.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IB = IBM.Data.Tools.BravoZa;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class ProcedureLUWv97: ProcedureLUWv9
	{
		private const string MODULE_IGNORE = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";

		private VSConnection vsConnection;		

		public ProcedureLUWv97(VSConnection vsConnection)
			: base(vsConnection)
		{
            this.vsConnection = vsConnection;
		}

		/// <summary>
		/// Doubles every single quote so the value stays inside one SQL string literal; "a'b"
		/// becomes "a''b". Null stays null, and string concatenation then adds nothing.
		/// </summary>
		protected static string EscapeLiteral(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Passing this provider lets the property object reach GetDbArrayObjectDetails later.
		/// </summary>
		public override void CreateUIParamPropertyInst()
		{
			UIParamPropertiesInst = new SPParamPropLUW97(this);
		}
				
		/// <summary>
		/// Queries SYSIBM.SYSROUTINEPARMS for one procedure, identified by schema and specific
		/// name. The column names are unqualified here, while the v105 override qualifies them with
		/// PP because of its extra join.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			string[] schemanameparts = schemaName.Split('.');
			schemaName = schemanameparts[0];

			// Tracing happens before the throw, so the error also shows in the provider trace.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSTRACE_ID_LAYER_PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(582, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// RTRIM lets padded catalog values compare equal to the trimmed arguments. ROUTINETYPE
			// 'P' limits the rows to procedures.
			string filter = " where RTRIM(ROUTINESCHEMA) = '" + EscapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + EscapeLiteral(uniqueName) +"' and ROUTINETYPE = 'P'";
			// "APP" requires ROUTINEMODULEID to be null. "APP.PKG" requires a SYSCAT.MODULES row
			// named PKG with the same module id. The MODULE_IGNORE marker adds neither condition.
			if(schemanameparts.Length == 1 || (schemanameparts.Length > 1 && !MODULE_IGNORE.Equals(schemanameparts[1])))
			{
				if(schemanameparts.Length > 1)
				{
					filter = filter + " AND EXISTS (SELECT MODULEID FROM SYSCAT.MODULES SM WHERE MODULENAME = '" + EscapeLiteral(schemanameparts[1].Trim()) +"' AND SM.MODULEID = ROUTINEMODULEID)";
				}
				else
				{
					filter += " and ROUTINEMODULEID IS NULL";
				}
			}

			return GetSQLCommand(this.getSQLDetails(filter));
		}

		private string getSQLDetails(string aFilter){

			if (aFilter == null)
			{
				aFilter = "";
			}
			// LENGTH here is the raw parameter length cast to int. The ordering by schema,
			// specific name and ordinal keeps each procedure's parameters together and in order.
			return "SELECT RTRIM(ROUTINESCHEMA) as PROCSCHEMA, RTRIM(ROUTINENAME) as PROCNAME, RTRIM(PP.PARMNAME) as PARMNAME, PP.SPECIFICNAME, PP.ORDINAL, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, DEFAULT, DD.SOURCENAME  AS SOURCETYPE,cast(PP.LENGTH as int) AS LENGTH, cast(PP.SCALE as int) AS SCALE, ROWTYPE AS PARM_MODE, LOCATOR, PP.CODEPAGE, PP.CODEPAGE AS ISBINARYDATA, DD.LENGTH AS DATATYPE_LENGTH, DD.SCALE AS DATATYPE_SCALE, DD.OWNERTYPE, DD.ARRAY_LENGTH FROM SYSIBM.SYSROUTINEPARMS PP LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA =  PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) " + aFilter + " ORDER BY PROCSCHEMA, SPECIFICNAME, ORDINAL";
		}

		public override VSCommand GetDbObjectDetails()
		{
			string aFilter = null;

			if (Filter != null)
			{
				aFilter = Filter.GetFilterString("ROUTINESCHEMA", "ROUTINENAME");
			}
			// System schemas are excluded only when a filter is set and asks for it.
			if (Filter != null && Filter.ExcludeSystemSchemas)
			{
				if (aFilter != null && aFilter.Length != 0)
				{
						aFilter += " and ROUTINESCHEMA not in 'SQLJ'";
				}
				else
				{
					aFilter = " where ROUTINESCHEMA not in 'SQLJ' ";
				}
			}
			return GetSQLCommand(this.getSQLDetails(aFilter));
		}
	
		/// <summary>
		/// Lists user-defined array types, that is rows with ARRAY_LENGTH above zero and
		/// DEFINERTYPE 'U', whose source type is one of the listed built-in types. The list is
		/// sorted by name and feeds the array-type picker in SPParamPropLUW97.
		/// </summary>
		public VSCommand GetDbArrayObjectDetails()
		{
			string newSql = "SELECT NAME, SCHEMA, SOURCETYPE, LENGTH, SCALE, DEFINERTYPE, ARRAY_LENGTH FROM SYSIBM.SYSDATATYPES" +
							" WHERE (ARRAY_LENGTH > 0) AND (DEFINERTYPE = 'U') " +
							"AND((SOURCETYPE = 'VARCHAR') OR (SOURCETYPE = 'INTEGER') OR (SOURCETYPE = 'DECIMAL') OR (SOURCETYPE = 'BIGINT') OR (SOURCETYPE = 'CHARACTER') OR (SOURCETYPE = 'DATE') OR (SOURCETYPE = 'DECFLOAT') OR (SOURCETYPE = 'DOUBLE') OR (SOURCETYPE = 'DECIMAL') OR (SOURCETYPE = 'FLOAT') OR (SOURCETYPE = 'DYNARRAY') OR (SOURCETYPE = 'GRAPHIC') OR (SOURCETYPE = 'NUMERIC') OR (SOURCETYPE = 'REAL') OR (SOURCETYPE = 'SMALLINT') OR (SOURCETYPE = 'TIME') OR (SOURCETYPE = 'TIMESTAMP') OR (SOURCETYPE = 'VARGRAPHIC')) ORDER BY NAME"; 
							
			return GetSQLCommand(newSql);

		}

		/// <summary>
		/// Builds a filter for one procedure's row on the alias columns of getSQL's derived table,
		/// PROCSCHEMA and SPECIFICNAME. The module is matched through ROUTINEMODULENAME directly
		/// rather than through SYSCAT.MODULES.
		/// </summary>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string[] schemanameparts = schemaName.Split('.');
			
			string filter = " where PROCSCHEMA = '"+ EscapeLiteral(schemanameparts[0]) + "' and SPECIFICNAME = '"+ EscapeLiteral(uniqueName) + "'";
			if(schemanameparts.Length == 1 || (schemanameparts.Length > 1 && !MODULE_IGNORE.Equals(schemanameparts[1])))
			{
				if(schemanameparts.Length > 1)
				{
					filter = filter + " and ROUTINEMODULENAME = '" + EscapeLiteral(schemanameparts[1]) +"'";
				}
				else
				{
					filter += " and ROUTINEMODULENAME IS NULL";
				}
			}

			return getSQL(filter);
		}

		/// <summary>
		/// Reads the stored TEXT of one routine from SYSCAT.ROUTINES. Only the part of uniqueName
		/// before the first dot is used, so "P1.X" looks up specific name "P1". The owner's module
		/// part is handled the same way as in GetDbObject.
		/// </summary>
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			string sql;
			string[] ownerparts = owner.Split('.');
			string[] namearray = uniqueName.Split('.');
			uniqueName = namearray[0];
			sql = "select text from syscat.routines where specificname = '" + EscapeLiteral(uniqueName) + "' and routineschema = '" + EscapeLiteral(ownerparts[0]) + "'";
			if(ownerparts.Length == 1 || (ownerparts.Length > 1 && !MODULE_IGNORE.Equals(ownerparts[1])))
			{
				if(ownerparts.Length > 1)
				{
					sql = sql + " and ROUTINEMODULENAME = '" + EscapeLiteral(ownerparts[1]) +"'";
				}
				else
				{
					sql += " and ROUTINEMODULENAME IS NULL";
				}
			}
			return GetSQLCommand(sql);

		}

		/// <summary>
		/// Lists procedures. The inner query joins SYSIBM.SYSDEPENDENCIES with BTYPE 'K' to pull
		/// the package name (BNAME) and sets VERSION to an empty string. The filter is applied
		/// outside the derived table, which is why it names the aliases PROCSCHEMA and PROCNAME.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			string aFilter = null;

			aFilter = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
			
			if (Filter.ExcludeSystemSchemas)
			{
				if (aFilter != null && aFilter.Length != 0)
				{
					aFilter += " and PROCSCHEMA not in 'SQLJ'";
				}
				else
				{
					aFilter = " where PROCSCHEMA not in 'SQLJ' ";
				}
			}
			return GetSQLCommand("SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME) as PROCNAME, SPECIFICNAME, DEFINER, parm_count, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, ROUTINEMODULENAME AS MODULENAME, ROUTINEID AS ROUTINEID, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME, DEBUG_MODE, VERSION, RTRIM(SPECIFICSCHEMA) AS SPECIFICSCHEMA FROM (SELECT ROUTINESCHEMA AS PROCSCHEMA, ROUTINENAME AS PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PP.PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAMTYPE AS PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME, DEBUG_MODE, '' AS VERSION, ROUTINESCHEMA AS SPECIFICSCHEMA, ROUTINEMODULENAME, ROUTINEID FROM SYSCAT.ROUTINES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (ROUTINETYPE = 'P' AND PD.DSCHEMA = PP.ROUTINESCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') where ROUTINETYPE = 'P' ) AS TEMP  " + aFilter + " ORDER BY PROCNAME, PROCSCHEMA");
		}

		/// <summary>
		/// Has the same shape as the list query in GetDbObject, plus a DIALECT column. The caller's
		/// filter decides which rows are returned.
		/// </summary>
		private VSCommand getSQL(string aFilter)
		{
			return GetSQLCommand("SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME) as PROCNAME, SPECIFICNAME, DEFINER, parm_count, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, ROUTINEMODULENAME AS MODULENAME, ROUTINEID AS ROUTINEID, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME, DEBUG_MODE, DIALECT, VERSION, RTRIM(SPECIFICSCHEMA) AS SPECIFICSCHEMA FROM (SELECT ROUTINESCHEMA AS PROCSCHEMA, ROUTINENAME AS PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PP.PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAMTYPE AS PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME, DEBUG_MODE, DIALECT, '' AS VERSION, ROUTINESCHEMA AS SPECIFICSCHEMA, ROUTINEMODULENAME, ROUTINEID FROM SYSCAT.ROUTINES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (ROUTINETYPE = 'P' AND PD.DSCHEMA = PP.ROUTINESCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') ) AS TEMP  " + aFilter + " ORDER BY PROCNAME, PROCSCHEMA");
		}

    	/// <summary>
    	/// Returns DROP text that ends with the user's statement separator, or "@" when none is
    	/// configured. For schema APP, module PKG and name P1, the result is "ALTER MODULE
    	/// APP.PKG", then "   DROP PROCEDURE P1", then "@", one per line. Without a module, it is
    	/// DROP SPECIFIC PROCEDURE with the qualified specific name. Without a specific name
    	/// either, it is DROP PROCEDURE with the schema and the signature.
    	/// </summary>
    	public override string GetDropDDL(IProcedure dbObject)
    	{
    		string ddl = "DROP ";
    		
    		StoredProcedure storedProcedure = dbObject as StoredProcedure;
			string statementSeparator;
			if(!IBM.Data.Tools.db2vcxml.UserSettingsUtil.getStatementSeparator(out statementSeparator))
			{
				statementSeparator = "@";
			}
			// The dot is appended only when the schema has non-blank text, so an empty schema
			// yields an unqualified name.
			string qualifiedName = storedProcedure.SchemaName;
			if(qualifiedName != null && qualifiedName.Trim().Length != 0)
			{
				qualifiedName += ".";
			}
			// If routine is a module routine
			if(storedProcedure.ModuleName != null && storedProcedure.ModuleName.Length > 0)
			{
				qualifiedName = qualifiedName + storedProcedure.ModuleName;
				ddl = "ALTER MODULE " + qualifiedName + "\r\n";
				// The DROP clause follows the module name, so the procedure is dropped from the module.
				ddl = ddl + "   DROP PROCEDURE " + storedProcedure.Name + "\r\n";
				ddl = ddl + statementSeparator +"\r\n";
				return ddl;
			}
			// If routine has a specific name
    		if(storedProcedure.SpecificName != null && storedProcedure.SpecificName.Length != 0)
    		{
    			ddl = ddl + "SPECIFIC PROCEDURE " + qualifiedName + storedProcedure.SpecificName + "\r\n";
    		}
    		
    		else
    		{
    			ddl = ddl + "PROCEDURE ";
    	    	if (storedProcedure.SchemaName != null && storedProcedure.SchemaName.Length != 0)
    	    	{
    				ddl += storedProcedure.SchemaName + ".";	    		
    			}
    	    			
    			// The signature carries the parameter types, so a name shared by several overloads
    			// still points at one procedure.
    			ddl += storedProcedure.SignatureForPrivilges + "\r\n";
    		}
    		ddl = ddl + statementSeparator +"\r\n";
    		
    		return ddl;
    	}

		/// <summary>
		/// Both comparisons are exact string equality, so names that differ only in case count as
		/// different.
		/// </summary>
		public bool isKeepDropDDL(StoredProcedure oldSP, StoredProcedure newSP)
		{
			// If the schema and sp name are the same as the old one, return false
			if(oldSP.SchemaName.Equals(newSP.SchemaName) && 
			oldSP.Name.Equals(newSP.Name))
			{
				return false;
			}
			return true;
		}
	}
}
