/*
 * Lists the parameters of stored procedures from the DB2 catalog, either for one procedure or for
 * every procedure the current Filter allows. Each public method builds a WHERE clause and hands it
 * to getSQLDetails, which wraps it in the full query, and the result goes to GetSQLCommand. Unlike
 * the v97 base query, this one joins SYSCAT.ROUTINEPARMS, so LENGTH can be read in string units.
 * EscapeLiteral comes from the base class.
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
	public class ProcedureLUWv105: ProcedureLUWv97
	{
		/// <summary>
		/// When the module part of a "schema.module" argument equals this marker, no module
		/// condition is added at all.
		/// </summary>
		private const string MODULE_IGNORE = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";

		private VSConnection vsConnection;		

		public ProcedureLUWv105(VSConnection vsConnection)
			: base(vsConnection)
		{
            this.vsConnection = vsConnection;
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// The schema argument may carry a module after a dot. For example, "APP.PKG" splits
			// into ["APP","PKG"] and the schema becomes "APP".
			string[] schemanameparts = schemaName.Split('.');
			schemaName = schemanameparts[0];

			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSTRACE_ID_LAYER_PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(582, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			string filter = " where RTRIM(PP.ROUTINESCHEMA) = '" + EscapeLiteral(schemaName) + "' and RTRIM(PP.SPECIFICNAME) = '" + EscapeLiteral(uniqueName) +"' and PP.ROUTINETYPE = 'P'";
			// With "APP", only procedures outside any module match. With "APP.PKG", the procedure
			// must belong to the module named PKG. With "APP." followed by MODULE_IGNORE, the
			// procedure matches whatever its module is.
			if(schemanameparts.Length == 1 || (schemanameparts.Length > 1 && !MODULE_IGNORE.Equals(schemanameparts[1])))
			{
				if(schemanameparts.Length > 1)
				{
					filter = filter + " AND EXISTS (SELECT MODULEID FROM SYSCAT.MODULES SM WHERE MODULENAME = '" + EscapeLiteral(schemanameparts[1].Trim()) +"' AND SM.MODULEID = PP.ROUTINEMODULEID)";
				}
				else
				{
					filter += " and PP.ROUTINEMODULEID IS NULL";
				}
			}

			return GetSQLCommand(this.getSQLDetails(filter));
		}

		private string getSQLDetails(string aFilter)
		{
			if (aFilter == null)
			{
				aFilter = "";
			}

			// DECODE returns STRINGUNITSLENGTH for CODEUNITS32 parameters and the plain LENGTH
			// otherwise. The inner join keeps only parameters found in both catalogs. The left
			// join keeps built-in types, whose DD columns come back null. The ordering groups each
			// procedure's parameters by ordinal.
			return "SELECT RTRIM(PP.ROUTINESCHEMA) as PROCSCHEMA, RTRIM(PP.ROUTINENAME) as PROCNAME, RTRIM(PP.PARMNAME) as PARMNAME, PP.SPECIFICNAME, PP.ORDINAL, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, PP.DEFAULT, DD.SOURCENAME  AS SOURCETYPE, (DECODE (RP.TYPESTRINGUNITS, 'CODEUNITS32', RP.STRINGUNITSLENGTH, RP.LENGTH)) AS LENGTH, RP.TYPESTRINGUNITS, cast(PP.SCALE as int) AS SCALE, PP.ROWTYPE AS PARM_MODE, PP.LOCATOR, PP.CODEPAGE, PP.CODEPAGE AS ISBINARYDATA, DD.LENGTH AS DATATYPE_LENGTH, DD.SCALE AS DATATYPE_SCALE, DD.OWNERTYPE, DD.ARRAY_LENGTH FROM SYSIBM.SYSROUTINEPARMS PP INNER JOIN SYSCAT.ROUTINEPARMS RP ON (RP.ROUTINESCHEMA = PP.ROUTINESCHEMA AND RP.ROUTINENAME = PP.ROUTINENAME AND RP.SPECIFICNAME = PP.SPECIFICNAME AND RP.PARMNAME = PP.PARMNAME) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA =  PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) " + aFilter + " ORDER BY PROCSCHEMA, SPECIFICNAME, ORDINAL";
		}

		public override VSCommand GetDbObjectDetails()
		{
			string aFilter = null;

			if (Filter != null)
			{
				aFilter = Filter.GetFilterString("PP.ROUTINESCHEMA", "PP.ROUTINENAME");
			}
			// A bare WHERE is needed when GetFilterString returned null or empty, because
			// otherwise the condition would follow FROM directly.
			if (Filter != null && Filter.ExcludeSystemSchemas)
			{
				if (aFilter != null && aFilter.Length != 0)
				{
						aFilter += " and PP.ROUTINESCHEMA not in 'SQLJ'";
				}
				else
				{
					aFilter = " where PP.ROUTINESCHEMA not in 'SQLJ' ";
				}
			}
			return GetSQLCommand(this.getSQLDetails(aFilter));
		}		
	}
}
