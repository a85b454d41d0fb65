using System;
using System.Data;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// ConstraintI (Constraint for iSeries)
	/// This module does the following:
	/// 1. Builds the catalog query for detail information of a Check Constraint.
	/// 2. GetConstraintCode to generate CHECK constraint ddl for an Object.
	/// </summary>
	public class ConstraintI : VSConstraintDB2
	{
		public ConstraintI(VSConnection vsConnection)
			: base(vsConnection)
		{
			// Caps names entered in the designer at 128 characters on this server.
			UIMaxLength = 128;
		}

		public override void CreateUIParamPropertyInst()
		{
			UIParamPropertiesInst = new CheckConstraintPropertiesI();
		}

		//*******************************************************************
		//!
		//! FUNCTION:  GetDbObjectDetails(string schemaName, string uniqueName)
		//! PURPOSE:   Implementing abstract method to retrieve detail information about an Object.
		//! INPUT:     schemaName - Object schema
		//!            uniqueName - Object name
		//!
		//*******************************************************************
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both parts are needed to build the catalog filter, so empty or null values are
			// rejected.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MsgSaver).TraceError,"ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData((int)VsaiDB2Trace.Function.Constraint_GetDbObjectDetails, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// Single quotes are doubled so the names stay inside the SQL string literals, e.g.
			// O'BRIEN becomes 'O''BRIEN'.
			string filter = " and TABLE_SCHEMA='" + schemaName.Replace("'", "''") + "'" + "and TABLE_NAME = '" + uniqueName.Replace("'", "''") + @"'";
			return GetSQLCommand(getSQLDetails(filter));
		}

		//*******************************************************************
		//!
		//! FUNCTION:  getSQLDetails(string aFilter)
		//! PURPOSE:   Builds a query for retrieving detail information of an Object from the system catalog.
		//! INPUT:     aFilter - a filter to be appended to complete the query statement.
		//!
		//*******************************************************************
		private string getSQLDetails(string aFilter)
		{
			// The two catalog tables are joined on constraint name and schema, and the filter must
			// begin with " and" because it is appended after the WHERE clause.
			string sql =
				@"SELECT a.CONSTRAINT_NAME AS ConstName, " +
				"b.TABLE_SCHEMA AS TabSchema, " +
				"b.TABLE_NAME AS TabName, " +
				"a.CHECK_CLAUSE AS text " +
				" FROM QSYS2.SYSCHKCST as a," + 
				" QSYS2.SYSCST as b " +
				" WHERE a.CONSTRAINT_NAME = b.CONSTRAINT_NAME" +
				" AND a.CONSTRAINT_SCHEMA = b.CONSTRAINT_SCHEMA" +
				" AND b.CONSTRAINT_TYPE = 'CHECK' ";

			string sqlOrder = @" ORDER BY b.TABLE_SCHEMA, b.TABLE_NAME, a.CONSTRAINT_NAME" ;
			// The filter goes before ORDER BY so it becomes part of the WHERE clause.
			return sql + aFilter + sqlOrder ;
		}

		//*******************************************************************
		//!
		//! FUNCTION:  getCreateDDL(object dbObject)
		//! PURPOSE:   returns the SQL for creating a Check Constraint.
		//!            Calls getConstraintCode.
		//! INPUT:     dbObject - CheckConstraint object.
		//*******************************************************************
		public override string GetCreateDDL(IConstraint dbObject)
		{
			string ddl = "";
			// Make sure we have a Check Constraint. remember they all
			// inherit from DBConstraint, hence the need to specialize.
			CheckConstraint dbObjectAsCheckConstraint = dbObject as CheckConstraint;
			if (dbObjectAsCheckConstraint != null)
			{
				ddl = GetConstraintCode(dbObjectAsCheckConstraint); 
			}
			return ddl;
		}

		/// <summary>
		/// Unlike the base version, this one qualifies the constraint name with the parent table's
		/// schema when there is one.
		/// </summary>
		public string GetConstraintCode(CheckConstraint ck)
		{

			const string PATERNCHECK = "\r\n\tCONSTRAINT {0} CHECK ({1})";
			

			string ret = "";
			string	sqlErrMsg = "";

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);
				VsaiDB2Trace.FncEntry((int)VsaiDB2Trace.Function.ConstraintI_GetConstraintCode);

				if(ck == null) 
				{ 
					// should not get here so no error message etc.
					return null; 
				}
				// Check for the Name
				if (!Tools.db2vcxml.StringUtil.bIsStringValid(ck.Name))
				{
					sqlErrMsg += CNLS.loadString("USER_ERROR_CCHK_NO_NAME") + "\r\n";
					ck.Name = "";
				}
				// Check for the Expression
				if (!Tools.db2vcxml.StringUtil.bIsStringValid(ck.Expression))
				{
					sqlErrMsg += CNLS.loadString("USER_ERROR_CCHK_NO_EXP") + "\r\n";
					ck.Expression = "";
				}

				string constName = ck.Name;

				Table tableParent = ck.Parent as Table;
				// Without a parent table or schema the plain constraint name is used.
				if(tableParent != null && tableParent.SchemaName != null && tableParent.SchemaName.Length != 0)
				{
					constName = db2vcmui.nongui.utilities.Utilities.CombineTheNames(tableParent.SchemaName,ck.Name,null);
				}
				// Format up the DDL.
				ret = string.Format(PATERNCHECK,
					constName, ck.Expression);
			}
			catch(Exception gce)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, gce.Message);
				VsaiDB2Trace.FncData((int)VsaiDB2Trace.Function.ConstraintI_GetConstraintCode, 1, gce.Message);
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, ret);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

			// On this path the error text and partial DDL are traced only when the validation
			// fails.
			if(sqlErrMsg != null && sqlErrMsg.Length != 0)
			{
				VsaiDB2Trace.FncData((int)VsaiDB2Trace.Function.ConstraintI_GetConstraintCode, 2, sqlErrMsg);
				VsaiDB2Trace.FncData((int)VsaiDB2Trace.Function.ConstraintI_GetConstraintCode, 3, ret);
				throw new VSCreateDDLException(sqlErrMsg, ret);
			}
			return ret;
		}
	}
}
