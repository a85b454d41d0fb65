/*
 * Repeats the z/OS trigger queries with one change: the trigger text is read from the STATEMENT
 * column of SYSIBM.SYSTRIGGERS and is still returned under the name TEXT. The getSQLDetails method
 * in TriggerZ is private and cannot be overridden, so GetDbObjectDetails is overridden as well in
 * order to call this class's own copy. The argument checks, filter, ordering, tracing and schema
 * statement otherwise follow TriggerZ.
 */
using System;
using IBM.Data.DB2;
using IBM.Data.Tools;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class TriggerZv10 : TriggerZ
    {

        /// <summary>
        /// This field is separate from the private one in TriggerZ, and both hold the same
        /// connection. setCurrentSchemaSQL in this class reads this one.
        /// </summary>
        private VSConnection vsConn;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConnection">VSConnection</param>
        public TriggerZv10(VSConnection vsConnection) : base(vsConnection)
        {
            vsConn = vsConnection;
        }

        // VSWIZARD:BEGIN - CreateUIParamPropertyInst
        /// <summary>
        /// c// CreateUIParamPropertyInst
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            // Builds the same TriggerPropertiesZ type as the base class does, on the data
            // connection.
            UIParamPropertiesInst = new TriggerPropertiesZ(VsConnectionInst.DataConn);
        }
        // VSWIZARD:END - CreateUIParamPropertyInst

        // VSWIZARD:BEGIN - GetDbObjectDetails
        /// <summary>
        /// c// GetDbObjectDetails
        /// Gets the triggers defined on the given table
        /// zOS V10 reads the trigger text from the STATEMENT column of SYSTRIGGERS
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Null or empty names fail here before a filter is built, so Replace below never sees
            // null.
            if ((null == schemaName || 0 == schemaName.Length) ||
                (null == uniqueName || 0 == uniqueName.Length))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(653, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Doubling quotes keeps a name such as O'B inside one literal as 'O''B'. The clause
            // selects triggers by their table's owner and name.
            string filter = " where TBOWNER =  '" +
                schemaName.Replace("'", "''") + "'" + "and TBNAME = '" + uniqueName.Replace("'", "''") + "'";
            
            // this.getSQLDetails resolves to the private method of this class, not the one in
            // TriggerZ.
            return (GetSQLCommand(this.getSQLDetails(filter)));
        }//GetDbObjectDetails


        /// <summary>
        /// private helper method
        /// </summary>
        /// <param name="aFilter"></param>
        /// <returns></returns>
        private String getSQLDetails(String aFilter)
        {
            String query = null;            
            try        
            {
                // The STATEMENT column is aliased as TEXT, so code that uses the base query's
                // column set finds the text in the same place.
                query = "SELECT SCHEMA AS TRIGSCHEMA, NAME AS TRIGNAME, OWNER AS DEFINER, CREATEDBY AS QUALIFIER, " +
                        "TBOWNER AS TABSCHEMA, TBNAME AS TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, STATEMENT AS TEXT, REMARKS, CREATEDTS AS CREATE_TIME " +
                        "FROM SYSIBM.SYSTRIGGERS " + aFilter +
                        " ORDER BY CREATEDTS";
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.SQLASSIST).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(652, 1, e.StackTrace); 
            }
            // Tracing uses the SQLASSIST switch. A failed build leaves query null, and null is
            // what is traced and returned.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                VSComponent.SQLASSIST).TraceError, "ZSeriesCatalogQuery");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                VSComponent.SQLASSIST).TraceError, query); 
            VsaiDB2Trace.FncData(652, 2, query); 
            return query;
        }//GetSQLDetails

        // VSWIZARD:END - GetDbObjectDetails

        // VSWIZARD:BEGIN - setCurrentSchemaSQL
        /// <summary>
        /// c// setCurrentSchemaSQL
        /// </summary>
        /// <param name="schemaName"></param>
        /// <returns></returns>
        public override string setCurrentSchemaSQL(string schemaName)
        {
            string setcurschemasql = null;
            // Returns null for a null or blank schema, and the trace call below still runs.
            if (schemaName != null && schemaName.Trim().Length != 0)
            {
                setcurschemasql = vsConn.SetCurrentSchemaSQL + "'" +
                    schemaName.Replace("'", "''") + "'";
            }
            VsaiDB2Trace.FncData(654, 1, setcurschemasql); 
            return setcurschemasql;
        }
        // VSWIZARD:END - setCurrentSchemaSQL
    }//class
}//namespace
