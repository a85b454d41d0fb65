/*
 * Builds catalog queries for triggers on DB2 for z/OS. GetDbObjectDetails checks the schema and
 * table name, turns them into a WHERE clause on TBOWNER and TBNAME, and passes it to
 * getSQLDetails. getSQLDetails wraps the clause in a select from SYSIBM.SYSTRIGGERS, renames
 * columns for the caller and traces the finished text. setCurrentSchemaSQL builds a schema-switch
 * statement from the connection's own prefix, and CreateUIParamPropertyInst attaches a
 * TriggerPropertiesZ built on the data connection.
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
    public class TriggerZ : VSTriggerDB2
    {
        /// <summary>
        /// Holds the constructor's connection so setCurrentSchemaSQL can read its
        /// SetCurrentSchemaSQL prefix.
        /// </summary>
        private VSConnection vsConn;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConnection">VSConnection</param>
        public TriggerZ(VSConnection vsConnection) : base(vsConnection)
        {
            vsConn = vsConnection;
        }


        // VSWIZARD:BEGIN - CreateUIParamPropertyInst
        /// <summary>
        /// c// CreateUIParamPropertyInst
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst =
                new TriggerPropertiesZ(VsConnectionInst.DataConn);
        }
        // VSWIZARD:END - CreateUIParamPropertyInst

        // VSWIZARD:BEGIN - GetDbObjectDetails
        /// <summary>
        /// c// GetDbObjectDetails
        /// Gets the triggers defined on the given table
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Null or empty names are traced and rejected before any SQL is built.
            if ((null == schemaName || 0 == schemaName.Length) ||
                (null == uniqueName || 0 == uniqueName.Length))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(650, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Quotes are doubled so each value stays one literal, so an owner of O'B becomes
            // 'O''B'. The filter matches triggers by the table they are defined on, not by trigger
            // name.
            string filter = " where TBOWNER =  '" +
                schemaName.Replace("'", "''") + "'" + "and TBNAME = '" + uniqueName.Replace("'", "''") + "'";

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
                // Catalog columns are aliased, such as TBOWNER to TABSCHEMA and CREATEDTS to
                // CREATE_TIME, and rows come back in creation order, earliest first.
                query = "SELECT SCHEMA AS TRIGSCHEMA, NAME AS TRIGNAME, OWNER AS DEFINER, CREATEDBY AS QUALIFIER, " +
                        "TBOWNER AS TABSCHEMA, TBNAME AS TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS, CREATEDTS AS CREATE_TIME " +
                        "FROM SYSIBM.SYSTRIGGERS " + aFilter +
                        " ORDER BY CREATEDTS";
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.SQLASSIST).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(649, 1, e.StackTrace);
            }
            // The query text is written to both trace channels whether or not it was built. If the
            // try block failed, null is traced and returned.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                VSComponent.SQLASSIST).TraceError, "ZSeriesCatalogQuery");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                VSComponent.SQLASSIST).TraceError, query);
            VsaiDB2Trace.FncData(649, 2, query); 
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
            // A null or all-blank schema yields null rather than a statement.
            if (schemaName != null && schemaName.Trim().Length != 0)
            {
                // For schema O'B the result is the connection's prefix followed by 'O''B'.
                setcurschemasql = vsConn.SetCurrentSchemaSQL + "'" +
                    schemaName.Replace("'", "''") + "'";
            }
            VsaiDB2Trace.FncData(651, 1, setcurschemasql);
            return setcurschemasql;
        }
        // VSWIZARD:END - setCurrentSchemaSQL
    }//class
}//namespace
