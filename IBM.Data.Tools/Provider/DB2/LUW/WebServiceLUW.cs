/*
 * Builds the catalog queries behind the web service and table function views, and normalizes the
 * tables those queries return. Every public query method rejects an empty schema or name, escapes
 * both values, and appends a WHERE clause to the single SELECT built by CreateSqlStatement before
 * passing it to the base class's GetSQLCommand. The two customize overrides let the base class
 * reshape a table first. They then add any missing CLASS, JAR_ID, REMARKS or SOURCETYPE column,
 * filled with empty strings.
 */
namespace IBM.Data.Tools.Provider.DB2.LUW
{
    using System;
    using System.Data;

    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;

    /// <summary>
    /// This class extends VSWebServiceDB2.
    /// </summary>
    /// <exclude/>
    public class WebServiceLUW : VSWebServiceDB2
    {
        public WebServiceLUW(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// Returns a command selecting the rows with rowtype 'R' for one function, matched by
        /// trimmed schema and specific name.
        /// </summary>
        public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
        {
            // A null or empty argument is traced under the parameter switch and raises
            // ArgumentException before any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCCParams).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetTableFunctionColumns");
            }
            // Doubling each single quote keeps a value such as O'Hara inside its literal as
            // 'O''Hara'. RTRIM drops trailing blanks from the stored values, so they compare equal
            // to untrimmed input.
            string extraWhere = " where RTRIM(FUNCSCHEMA) = '" + schemaName.Replace("'", "''") +
                "' and RTRIM(SPECIFICNAME) = '" + uniqueName.Replace("'", "''") + "' and rowtype ='R'";
            
            return (base.GetSQLCommand( CreateSqlStatement(extraWhere)));
        }

        public override VSCommand GetFunctionDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCCParams).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetFunctionDetails");
            }
            // Same filter as GetTableFunctionColumns, except that every row whose rowtype is not
            // 'C' is kept, not just the 'R' rows.
            string extraWhere = " where RTRIM(FUNCSCHEMA) = '" + schemaName.Replace("'", "''") +
                "' and RTRIM(SPECIFICNAME) = '" + uniqueName.Replace("'", "''") + "' and rowtype !='C'" ;

            return (base.GetSQLCommand(CreateSqlStatement(extraWhere)));
        }

        /// <summary>
        /// Requires a non-null table; null raises ArgumentException. The base customization runs
        /// first, so this override only adds columns the base left out.
        /// </summary>
        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt != null)
            {
                base.customizeVSDataTable(ref dt);
                if (dt.Columns["CLASS"] == null)
                {
                    // A new column holds DBNull in existing rows, so each row is set to the empty
                    // string. Readers can then treat the value as text.
                    dt.Columns.Add("CLASS");
                    if (dt.Columns["CLASS"] != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            dr["CLASS"] = "";
                        }
                    }
                }
                if (dt.Columns["JAR_ID"] == null)
                {
                    dt.Columns.Add("JAR_ID");
                    if (dt.Columns["JAR_ID"] != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            dr["JAR_ID"] = "";
                        }
                    }
                }
                
                if (dt.Columns["REMARKS"] == null)
                {
                    dt.Columns.Add("REMARKS");
                    if (dt.Columns["REMARKS"] != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            dr["REMARKS"] = "";
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentException("customizeVSDataTable");
            }
        }

        /// <summary>
        /// The base DB2 override runs first and fills blank PARMNAME values. SOURCETYPE is then
        /// added as an empty-string column only if it is absent.
        /// </summary>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt != null)
            {
                base.customizeVSDataTableDetails(ref dt);
                if (dt.Columns["SOURCETYPE"] == null)
                {
                    dt.Columns.Add("SOURCETYPE");
                    if (dt.Columns["SOURCETYPE"] != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            dr["SOURCETYPE"] = "";
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentException("customizeVSDataTable");
            }
        }

        /// <summary>
        /// The schemaName argument is matched against the ID column and uniqueName against SVCNAME,
        /// so callers pass the service's ID as the schema.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCCParams).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            string extraWhere = " where RTRIM(SVCNAME) = '" + uniqueName.Replace("'", "''") +
                "' and RTRIM(ID) = '" + schemaName.Replace("'", "''") + "'";
            return (base.GetSQLCommand( CreateSqlStatement(extraWhere)));
        }

        /// <summary>
        /// A null filter becomes empty, which yields an unfiltered SELECT.
        /// </summary>
        private string CreateSqlStatement(string extraWhere)
        {
            if ( extraWhere == null) 
                extraWhere = "";
            // SVCNAME is selected under four aliases, so the result carries NAMESPACEURI,
            // OPERNAME, OPERATION and DEPLOYEDSRVR columns that all hold the service name.
            return "SELECT ID, SVCNAME, SVCINFO, SVCNAME as NAMESPACEURI, SVCNAME AS OPERNAME, SVCNAME AS OPERATION, SVCNAME AS DEPLOYEDSRVR FROM SYSWS.DTWSPRJ95 " + extraWhere;
        }
    }
} // IBM.Data.Tools.Provider.DB2.LUW
