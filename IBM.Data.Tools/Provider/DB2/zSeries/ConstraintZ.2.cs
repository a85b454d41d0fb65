/*
 * Adapts the DB2 check-constraint handling for zSeries: it plugs in the zSeries property object
 * and builds the catalog query that lists a table's check constraints. GetDbObjectDetails checks
 * its arguments, builds a WHERE clause, joins it into the query from GetConstQueryBase and hands
 * the result to GetSQLCommand.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// Summary description for Constraint.
	/// </summary>
	public class ConstraintZ : VSConstraintDB2
	{
		public ConstraintZ(VSConnection vsConnection) : base(vsConnection)
		{		
		}

		public override void CreateUIParamPropertyInst() 		
		{
			UIParamPropertiesInst = new IBM.Data.Tools.Provider.DB2.zSeries.CheckConstraintPropertiesZ();
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ZSeries).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Single quotes are doubled so they stay inside the literal, e.g. ab'c becomes
			// 'ab''c'.
			string whereCond = " where TBOWNER='" + schemaName.Replace("'", "''") + "' and TBNAME = '" + uniqueName.Replace("'", "''") + "'";

			return GetSQLCommand(this.GetConstQueryBase(whereCond));

		}

		string GetConstQueryBase(string whereCond) 
		{
			string constQueryBase = "SELECT CHECKNAME AS ConstName, TBOWNER AS TabSchema, TBNAME AS TabName, CHECKCONDITION AS text  " +
									"FROM SYSIBM.SYSCHECKS ";
			
			string orderBy = " ORDER BY TBOWNER, TBNAME, CHECKNAME";
		
			// whereCond is placed between the FROM clause and ORDER BY, so it must begin with a
			// space or be empty.
			return constQueryBase + whereCond + orderBy;		
		}
	}
}
