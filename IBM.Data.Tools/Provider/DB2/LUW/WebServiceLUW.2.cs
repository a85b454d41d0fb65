/*
 * Builds DB2 LUW queries over the web service table SYSWS.DTWSPRJ95. Each public Get method traces
 * and throws ArgumentException on a null or empty name, doubles single quotes in the names, builds
 * a WHERE clause, appends it to the fixed SELECT from getSQLDetails and wraps the text with the
 * inherited GetSQLCommand. The customize overrides run the base version first, then add any
 * missing columns, filled with empty strings.
 */
using System;
using System.Data;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
	/// Summary description for WebServiceLUW.
	/// </summary>	
	public class WebServiceLUW : VSWebServiceDB2
	{
		/// <summary>
		/// Hands the connection to the base class; this class keeps no state of its own.
		/// </summary>
		public WebServiceLUW(VSConnection vsConnection):base(vsConnection)
		{
		}

        public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
        {
            // Both names must be non-empty. On failure the check writes a trace line when the
            // DB2Schema error switch is on, records the error through VsaiDB2Trace, then throws.
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Schema).TraceError, "ArgumentException: GetTableFunctionColumns");
                VsaiDB2Trace.FncData(604, 1, "ArgumentException: GetTableFunctionColumns");
                throw new ArgumentException("GetTableFunctionColumns");
            }

            // RTRIM strips trailing blanks from the stored names so they match the unpadded
            // arguments. Each quote is doubled to stay inside the SQL literal, so schema A'B
            // becomes 'A''B'. Only rows with rowtype R are kept.
            string whereClause = " where RTRIM(FUNCSCHEMA) = '" + schemaName.Replace("'", "''") + "' and RTRIM(SPECIFICNAME) = '" + uniqueName.Replace("'", "''") + "' and rowtype ='R'";
            return this.GetSQLCommand(this.getSQLDetails(whereClause));
        }

        public override VSCommand GetFunctionDetails(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Schema).TraceError, "ArgumentException: GetFunctionDetails");
                VsaiDB2Trace.FncData(603, 1, "ArgumentException: GetFunctionDetails");
                throw new ArgumentException("GetFunctionDetails");
            }

            // Same filter as GetTableFunctionColumns, except that rows of type C are dropped and
            // every other row type is returned.
            string whereClause = " where RTRIM(FUNCSCHEMA) = '" + schemaName.Replace("'", "''") + "' and RTRIM(SPECIFICNAME) = '" + uniqueName.Replace("'", "''") + "' and rowtype !='C'";
            return this.GetSQLCommand(this.getSQLDetails(whereClause));
        }

        protected override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            base.customizeVSDataTable(ref dt);

            //Create the CLASS column if it does not exist
            if (dt.Columns["CLASS"] == null)
            {
                // Columns.Add with only a name creates a string column whose value in existing
                // rows is DBNull; the loop replaces that with an empty string.
                dt.Columns.Add("CLASS");
                if (dt.Columns["CLASS"] != null)
                {
                    //Set value for CLASS column to ""
                    foreach (DataRow row in dt.Rows)
                    {
                        row["CLASS"] = "";
                    }
                }
            }

            //Create the JAR_ID column if it does not exist
            if (dt.Columns["JAR_ID"] == null)
            {
                dt.Columns.Add("JAR_ID");
                if (dt.Columns["JAR_ID"] != null)
                {
                    //Set value for JAR_ID column to ""
                    foreach (DataRow row in dt.Rows)
                    {
                        row["JAR_ID"] = "";
                    }
                }
            }

            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {
                    //Set value for REMARKS column to ""
                    foreach (DataRow row in dt.Rows)
                    {
                        row["REMARKS"] = "";
                    }
                }
            }
        }

        protected override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            // Details tables get the base customization first and then only a SOURCETYPE column,
            // blanked in every existing row when it has to be added.
            base.customizeVSDataTableDetails(ref dt);

            //Create the SOURCETYPE column if it does not exist
            if (dt.Columns["SOURCETYPE"] == null)
            {
                dt.Columns.Add("SOURCETYPE");
                if (dt.Columns["SOURCETYPE"] != null)
                {
                    //Set value for SOURCETYPE column to ""
                    foreach (DataRow row in dt.Rows)
                    {
                        row["SOURCETYPE"] = "";
                    }
                }
            }
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            //Input parameters verification
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Schema).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(602, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Here the arguments map differently from the other queries: uniqueName is matched
            // against SVCNAME and schemaName against ID, with no rowtype condition.
            string whereClause = " where RTRIM(SVCNAME) = '" + uniqueName.Replace("'", "''") + "' and RTRIM(ID) = '" + schemaName.Replace("'", "''") + "'";
            return this.GetSQLCommand(this.getSQLDetails(whereClause));
        }

        /// <summary>
        /// The following function provides the LUW specific query to get webservices
        /// information
        /// </summary>
        /// <param name="aFilter"></param>
        /// <returns></returns>
        private String getSQLDetails(String aFilter)
        {
            // A null filter is treated as empty, which leaves the SELECT without a WHERE clause,
            // so it reads the whole table.
            if (aFilter == null)
            {
                aFilter = "";
            }
            // SVCNAME is returned four more times under the aliases NAMESPACEURI, OPERNAME,
            // OPERATION and DEPLOYEDSRVR, so the result has those column names, each holding the
            // service name.
            return "SELECT ID, SVCNAME, SVCINFO, SVCNAME as NAMESPACEURI, SVCNAME AS OPERNAME, SVCNAME AS OPERATION, SVCNAME AS DEPLOYEDSRVR FROM SYSWS.DTWSPRJ95 " + aFilter;

        }

	}
}
