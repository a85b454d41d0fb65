/*
 * Builds the catalog SQL that a function browser needs on this server. The queries list functions
 * with their attributes, list the parameters of one function or of all filtered functions, and
 * fetch a function's source text. Another builds a SELECT that runs a scalar function once against
 * a one-row dummy table. Each list query reads QSYS2 catalog views through a derived table that
 * renames their columns, so filter strings can use the aliased names. The two overrides at the end
 * let the base class shape each result table first, then make sure the expected columns exist.
 */
using System;
using System.Data;
using System.Data.OleDb;

using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.BravoZa;


using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	public class FunctionI : VSFuncDB2
	{
		public FunctionI(VSConnection vsConnection)
			: base(vsConnection)
		{
			UIMaxLength = 128;
			UIColumnMaxLength = 128;					
		}

		/// <summary>
		/// Doubles single quotes so a value can be placed inside a SQL string literal.
		/// </summary>
		private static string escapeLiteral(string value)
		{
			// A null value stays null instead of throwing. For example, O'Brien becomes O''Brien,
			// which the server reads back as O'Brien inside the quoted literal.
			return (value == null) ? null : value.Replace("'", "''");
		}

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            return GetSQLCommand("select ROUTINE_DEFINITION as text from QSYS2.SYSROUTINES where ROUTINE_NAME = '" + escapeLiteral(uniqueName) + "' and ROUTINE_SCHEMA = '" + escapeLiteral(owner) + "'");
        }

        public override VSCommand GetDbObject()
        {
            // When Filter is null, the clause stays null. C# concatenation treats a null string as
            // empty, so every function in QSYS2.SYSFUNCS is listed.
            string schemaClause = null;
            if (Filter != null)
                schemaClause = Filter.GetFilterString("FUNCSCHEMA", "SPECIFICNAME");

            // The inner select renames catalog columns so the filter clause can name FUNCSCHEMA
            // and SPECIFICNAME, because a WHERE cannot refer to aliases made in its own select.
            // PARM_COUNT adds inputs and results, so a function with two inputs and one result
            // reports 3. The outer CASE turns each SQL_DATA_ACCESS word into one letter, and any
            // other value yields NULL because the CASE has no ELSE.
            return GetSQLCommand("SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, LANGUAGE, IMPLEMENTATION, DETERMINISTIC, PARM_STYLE, NULLCALL, FINAL_CALL, SCRATCHPAD, DBINFO, EXTERNAL_ACTION, RESULT_COLS, PARALLELIZABLE, REMARKS FROM (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER, FUNCTION_ORIGIN AS ORIGIN, FUNCTION_TYPE AS TYPE, IN_PARMS + NUMBER_OF_RESULTS AS PARM_COUNT, SQL_DATA_ACCESS AS CONTAINS_SQL, EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, IS_DETERMINISTIC AS DETERMINISTIC, PARAMETER_STYLE AS PARM_STYLE, IS_NULL_CALL AS NULLCALL, FINAL_CALL, SCRATCH_PAD AS SCRATCHPAD, DBINFO, EXTERNAL_ACTION, NUMBER_OF_RESULTS AS RESULT_COLS, PARALLELIZABLE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSFUNCS) AS TEMP " + schemaClause + " ORDER BY FUNCNAME, FUNCSCHEMA");
        }

		/// <summary>
		/// The whereClause goes right after the derived table, so a non-empty clause must bring its
		/// own WHERE keyword. The left outer joins keep every parameter row even when no matching
		/// function or type row exists, and the missing side's columns then come back NULL. Sorting
		/// by specific name, then ordinal, returns each overload's parameters together in declared
		/// order.
		/// </summary>
		private string get_VSDbObjDetailsCommand(string whereClause)
		{
			string filter = (whereClause != null) ? whereClause : "";
			return "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, UDTYPE, SOURCETYPE, ROWTYPE, LENGTH, PRECISION, SCALE, CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END, CODEPAGE, ORDINAL FROM (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, PARAMETER_NAME AS PARMNAME, DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE, ROW_TYPE AS ROWTYPE, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, PARM.NUMERIC_PRECISION AS PRECISION, PARM.NUMERIC_SCALE AS SCALE, AS_LOCATOR, PARM.CCSID AS CODEPAGE, ORDINAL_POSITION AS ORDINAL FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN QSYS2.SYSFUNCS PROC ON (PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA AND PARM.SPECIFIC_NAME = PROC.SPECIFIC_NAME) LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP " +
			filter + " ORDER BY SPECIFICNAME, ORDINAL ASC";
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// Matching on the specific name rather than the function name selects a single
			// overload. RTRIM strips trailing blanks from the catalog values before they are
			// compared.
			string whereClause = " where RTRIM(FUNCSCHEMA) = '" + escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "'";
			return GetSQLCommand(get_VSDbObjDetailsCommand(whereClause));
		}

		public override VSCommand GetDbObjectDetails()
		{
			string schemaClause = null;
			if (Filter != null)
				schemaClause = Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");

			return GetSQLCommand(get_VSDbObjDetailsCommand(schemaClause));
		}


		public override VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName, string spName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceInfo);
			if ((null == schemaName) || (0 == schemaName.Length) ||
				(null == specificName) || (0 == specificName.Length))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceError,
								  "ArgumentException: GetRunRoutineCmd");
				throw new ArgumentException("GetDeriveResultSetRoutineCmd");
			}
			VSCommand cmd = null;
			try
			{
				// The command starts as a call to schemaName.specificName with its argument list
				// left open. fixRunRtnCmd receives the command by ref, so it may edit or replace
				// it before the closing text and the FROM on the one-row dummy table are appended.
				cmd = VsConnectionInst.CreateCommand(
				"Select " + schemaName + "." + specificName + "(", CommandType.Text);
				fixRunRtnCmd(ref cmd, schemaName, specificName);
				cmd.DbCommandInst.CommandText += ") from SYSIBM.SYSDUMMY1";
			}
			catch (Exception e)
			{
				// Any failure while building is traced and rethrown as VSProviderException, with
				// the original as the inner exception. The ArgumentException above is thrown
				// before the try, so it reaches callers unwrapped.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceError,
								  "GetRunRoutineCmd failed:" + e.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceInfo);
			return cmd;
		}
		
		/// <summary>
		/// Builds the same command as the three-argument overload.
		/// </summary>
		public override VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceInfo);
			if ((null == schemaName) || (0 == schemaName.Length) ||
				(null == specificName) || (0 == specificName.Length))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceError,
								  "ArgumentException: GetRunRoutineCmd");
				throw new ArgumentException("GetDeriveResultSetRoutineCmd");
			}
			VSCommand cmd = null;
			try
			{
				cmd = VsConnectionInst.CreateCommand(
				"Select " + schemaName + "." + specificName + "(", CommandType.Text);
				fixRunRtnCmd(ref cmd, schemaName, specificName);
				cmd.DbCommandInst.CommandText += ") from SYSIBM.SYSDUMMY1";
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceError,
								  "GetRunRoutineCmd failed:" + e.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSRoutine).TraceInfo);
			return cmd;
		}


		#region CustomizeDatatable 
		/// <summary>
		/// Customization of DataTable for basic events 
		/// </summary>
		/// <param name="dt">datatable to be customized</param>
		protected override void customizeVSDataTable(ref DataTable dt)
		{
			if (null == dt)
				throw new ArgumentException("customizeVSDataTable");
			// The base shaping runs first, so any column it supplies already exists before the
			// checks below and is left untouched.
			base.customizeVSDataTable(ref dt);
			// Each block adds a missing column and writes an empty string into every row, so later
			// code can read these columns without checking for them. A column that already exists
			// keeps its values.
			if (dt.Columns["FENCED"] == null)
			{
			   dt.Columns.Add("FENCED");
				foreach (DataRow row in dt.Rows)
				{
					row["FENCED"] = "";
				}
			}

            if (dt.Columns["CLASS"] == null)
            {
                dt.Columns.Add("CLASS");
                foreach (DataRow row in dt.Rows)
                {
                    row["CLASS"] = "";
                }
            }

			if (dt.Columns["CONTAINS_SQL"] == null)
			{
				dt.Columns.Add("CONTAINS_SQL");
				foreach (DataRow row in dt.Rows)
				{
					row["CONTAINS_SQL"] = "";
				}
			}
			if (dt.Columns["JAR_ID"] == null)
			{
				dt.Columns.Add("JAR_ID");
				foreach (DataRow row in dt.Rows)
				{
					row["JAR_ID"] = "";
				}
			}

			if (dt.Columns["REMARKS"] == null)
			{
				dt.Columns.Add("REMARKS");
				foreach (DataRow row in dt.Rows)
				{
					row["REMARKS"] = "";
				}
			}
			if (dt.Columns["LANGUAGE"] == null)
			{
				dt.Columns.Add("LANGUAGE");
				foreach (DataRow row in dt.Rows)
				{
					row["LANGUAGE"] = "";
				}
			}
			if (dt.Columns["PARM_STYLE"] == null)
			{
				dt.Columns.Add("PARM_STYLE");
				foreach (DataRow row in dt.Rows)
				{
					row["PARM_STYLE"] = "";
				}
			}

		} //customizeVSDataTable
		#endregion //CustomizeDatatable

		
		#region CustomizeDatatableDetails

		/// <summary>
		/// Customization of DataTable for specific objects 
		/// </summary>
		/// <param name="dt">datatable to be customized</param>
		protected override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (null == dt)
				throw new ArgumentException("customizeVSDataTable");
			base.customizeVSDataTableDetails(ref dt);
			// As in customizeVSDataTable, each fill loop runs only when its column was missing.
			// A new column gets "" in SOURCETYPE, AS_LOCATOR and UDSCHEMA and 0 in CODEPAGE and
			// LENGTH; an existing column keeps what the parameter query returned.
			if (dt.Columns["SOURCETYPE"] == null)
			{
				dt.Columns.Add("SOURCETYPE");
				foreach (DataRow row in dt.Rows)
				{
					row["SOURCETYPE"] = "";
				}
			}
			if (dt.Columns["CODEPAGE"] == null)
			{
				dt.Columns.Add("CODEPAGE");
				foreach (DataRow row in dt.Rows)
				{
					row["CODEPAGE"] = 0;
				}
			}
			if (dt.Columns["AS_LOCATOR"] == null)
			{
				dt.Columns.Add("AS_LOCATOR");
				foreach (DataRow row in dt.Rows)
				{
					row["AS_LOCATOR"] = "";
				}
			}

			if (dt.Columns["UDSCHEMA"] == null)
			{
				dt.Columns.Add("UDSCHEMA");
				foreach (DataRow row in dt.Rows)
				{
					row["UDSCHEMA"] = "";
				}
			}
			
			if (dt.Columns["LENGTH"] == null)
			{
				dt.Columns.Add("LENGTH");
				foreach (DataRow row in dt.Rows)
				{
					row["LENGTH"] = 0;
				}
			}
			
		} //customizeVSDataTableDetails

		#endregion //CustomizeDatatableDetails

	}


}
