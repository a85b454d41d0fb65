/*
 * Builds the DB2 LUW query that lists the triggers defined on a given table, read from
 * SYSCAT.TRIGGERS. GetDbObjectDetails checks the table schema and name, turns them into a WHERE
 * clause and hands it to GetGetDbObjectDetailsQuery. That method adds the clause to the fixed
 * select and writes the resulting SQL to the trigger trace. CreateUIParamPropertyInst sets
 * TriggerPropertiesLUW as the property object used for UI display.
 */
using System;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;



namespace IBM.Data.Tools.Provider.DB2.LUW
{
    using IBM.Data.Tools.Provider.Common;

    /// <summary>
    /// This class derives from VSTriggerDB2 to do the work of obtaining
    /// the list of triggers from the LUW database catalog (syscat.triggers)
    /// </summary>
    public class TriggerLUW : VSTriggerDB2	{
        /// <summary>
        /// public constructor for creating a new TriggerLUW object
        /// </summary>
        public TriggerLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection)
            : base(vsConnection){}

        /// <summary>
        /// Create the UIParamPropertyInst object to set the properties related to UI display.
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            // The properties object is built from the connection's DataConn, so it works against
            // the same connection as the catalog queries.
            UIParamPropertiesInst = new TriggerPropertiesLUW(VsConnectionInst.DataConn);

        }

        /// <summary>
        /// This method returns a command object containing the catalog query for
        /// fetching all details for a specific trigger for	the given
        /// Schema Name and Trigger Unique Name
        /// </summary>
        /// <param name="schemaName">Trigger Schema Name</param>
        /// <param name="uniqueName">Trigger Unique Name</param>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {

            // A null or empty schema or table name is traced and rejected with ArgumentException.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }

            // The filter matches the table the triggers belong to (tabschema, tabname), not the
            // trigger's own schema or name. Single quotes are doubled so each name stays inside
            // its literal.
            string strFilter = " where tabschema='" + schemaName.Replace("'", "''") + "' and tabname = '" + uniqueName.Replace("'", "''") + "'";
            
            return GetSQLCommand(GetGetDbObjectDetailsQuery(strFilter));
        }

        /// <summary>
        /// This method constructs an including query for fetching the trigger details
        /// around the filter string (passed as parameter.
        /// </summary>

        /// <param name="strFilter">Filter string</param>
        /// <returns>Query for fetching the full trigger details</returns>
        string GetGetDbObjectDetailsQuery(string strFilter)
        {
            string catalogQuery = null;
            try
            {
                // The filter string is placed between FROM and ORDER BY, so it must include its
                // own WHERE. Triggers come back in the order they were created.
                catalogQuery = "SELECT TRIGSCHEMA, TRIGNAME, DEFINER, QUALIFIER, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS, CREATE_TIME FROM SYSCAT.TRIGGERS " + strFilter + " ORDER BY CREATE_TIME";
            }

            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRIGGER).TraceError, e.StackTrace);
            }
            // When the trigger component's error tracing is on, a marker line is written followed
            // by the full query text.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRIGGER).TraceError, "LUWCatalogQuery");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRIGGER).TraceError, catalogQuery);
            return catalogQuery;
        }
    }
}
