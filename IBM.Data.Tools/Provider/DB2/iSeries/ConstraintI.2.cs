/*
 * Builds the catalog query for the check constraints of one table and turns a check-constraint
 * object into its CONSTRAINT ... CHECK (...) clause. GetDbObjectDetails quotes the schema and
 * table names and passes them to GetDetailsBaseSQL, which adds them to a fixed join before the
 * ORDER BY. GetCreateDDL accepts only IBMCheckConstraint objects and hands them to
 * GetConstraintCode. GetConstraintCode collects validation messages while it builds the text, then
 * throws them together with the partial clause.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for ConstraintI.cs.
	/// </summary>
	public class ConstraintI :VSConstraintDB2
	{
		
		public ConstraintI(VSConnection vsConnection) : base(vsConnection)
		{
			UIMaxLength = 128;
		}
		
		/// <summary>
		/// Create the DB2 LUW specific Check Constraint parameters property class
		/// </summary>
		public override void CreateUIParamPropertyInst()
		{
			UIParamPropertiesInst=new CheckConstraintPropertiesI();
		}

		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
			// Both names are required; null or empty input is logged and rejected before any SQL
			// is built.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// Single quotes are doubled so a name like O'HARA becomes 'O''HARA' inside the
			// literal. The text begins with "and" because it is appended after the fixed CHECK
			// condition.
			string baseSQL =" and TABLE_SCHEMA='" + schemaName.Replace("'", "''") + "'and TABLE_NAME = '" + uniqueName.Replace("'", "''") + "'";
			
			return ( base.GetSQLCommand(GetDetailsBaseSQL(baseSQL)));
		}
		/// <summary>
		/// The constraint catalog is joined on both name and schema to supply the table schema and
		/// name for each check clause. The given text is inserted before the ORDER BY, so it must
		/// be a complete AND condition.
		/// </summary>
		private string GetDetailsBaseSQL(string addition)
		{
			/*
			 * This fetches the details of the database object.
			 */
			string baseSQL = "SELECT a.CONSTRAINT_NAME AS ConstName, b.TABLE_SCHEMA AS TabSchema, b.TABLE_NAME AS TabName, a.CHECK_CLAUSE AS text " +
				" FROM QSYS2.SYSCHKCST as a, QSYS2.SYSCST as b " +
				" WHERE a.CONSTRAINT_NAME = b.CONSTRAINT_NAME " +
				"AND a.CONSTRAINT_SCHEMA = b.CONSTRAINT_SCHEMA " +
				"AND b.CONSTRAINT_TYPE = 'CHECK' ";
			
			string sql = baseSQL  + addition + " ORDER BY b.TABLE_SCHEMA, b.TABLE_NAME, a.CONSTRAINT_NAME";
			return sql; 
		}
		#region GetCreateDDL

		/// <summary>
		/// Returns the Create DDL of the object
		/// </summary>
		/// <param name="dbObject">The object whose Create DDL is required</param>
		/// <returns>the Create DDL of the object</returns>
		public override string GetCreateDDL(IConstraint dbObject)
		{
			String ck ="";

			IBMCheckConstraint ibmChkConst = dbObject as IBMCheckConstraint;
			// Any other constraint type gives an empty string rather than an error.
			if (ibmChkConst != null)
				ck = GetConstraintCode(ibmChkConst);
			
			return ck;
		}

		/// <summary>
		/// Generates the DDL statement for creating a check constraint
		/// </summary>
		/// <param name="ck">The constraint whose create DDL statement needs to be generated</param>
		/// <returns>DDL statement for creating a check constraint </returns>
		public string GetConstraintCode(IBMCheckConstraint ck)
		{
			String retVal="";	//The Return string
			String strErr="";
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceInfo);
				//null check
				if (ck == null)
				{
					return null;
				}

				//Name is null/empty but still we are generating the sql statement as an empty string may be just set in table editor control. We should not throw the error.
				//Empty name is caught when CNT sends the sql statement to DBMS. 
				string nameStr;
				// A failed check does not stop generation. The localized message is queued, the
				// name is blanked and the clause is still built.
				if (Validate.validateName(ck.Name) == false)
				{
					strErr += CNLS.loadString("USER_ERROR_CCHK_NO_NAME")  + "\r\n" ;
					ck.Name="";
				}
				nameStr=ck.Name;
				IBMTable ibmTable;
				//strip the schema qualifier, if name = schema + '.'+ name in the case of check constraint
				if (ck.Parent != null)
				{
					ibmTable = ck.Parent as IBMTable;
					if (ibmTable != null && ibmTable.Schema != null && ibmTable.Schema.Length != 0)
						nameStr=Utils.getUnqualifiedName(ibmTable.Schema, ck.Name, null);
				}
				//if expression is empty throw error
				if (Validate.validateName(ck.Expression) == false)
				{
					strErr += CNLS.loadString("USER_ERROR_CCHK_NO_EXP") + "\r\n";
					ck.Expression="";
				}
			
				// Example: name C1 and expression QTY > 0 give a new line, a tab, then CONSTRAINT
				// C1 CHECK (QTY > 0).
				retVal = "\r\n\tCONSTRAINT "
						+ 	nameStr
						+ " CHECK (" + ck.Expression + ")";
			}
			catch(Exception e)
			{
				// Unexpected exceptions are only logged, so the method then returns whatever text
				// had been built, possibly empty.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError,  e.Message);
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceError, retVal);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.TRACE_PROVIDERS_DB2).TraceInfo);
			// Collected messages are thrown with the partial clause, so the caller gets both the
			// errors and the text.
			if (strErr.Length != 0)
				throw new VSCreateDDLException(strErr, retVal);
			return retVal;
		}
		#endregion
	}
}
