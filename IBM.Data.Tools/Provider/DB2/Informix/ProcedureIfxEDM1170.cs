using System;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Summary description for Procedure.
    /// </summary>
    public class ProcedureIfxEDM1170 : ProcedureIfx1170
    {
        private VSConnection vsConnection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConnection">VSConnection that contains the schema</param>
        public ProcedureIfxEDM1170(VSConnection vsConnection)
            : base(vsConnection)
        {
            NameColumnName = "SIGNATURE";
            statementSeparator = Core.StatementSeparator;
            // The connection is also kept in this class's own field, in addition to the base class
            // copy.
            this.vsConnection = vsConnection;
        }



        /// <summary>
        /// Get procedures on a database
        /// </summary>
        /// <returns>VSCommand returning procedures</returns>
        public override VSCommand GetDbObject()
        {
            string filter = null;
            if (Filter != null)
            {
                filter = Filter.GetFilterString("owner", "procname");
                if (filter != null && filter.StartsWith(" where", StringComparison.InvariantCultureIgnoreCase))
                    filter = " and " + filter.Substring(" where ".Length);
            }

            string tempTableName;
            // This uses the same temp-table steps as ProcedureIfxEDM. When no Filter is set,
            // system schemas are not excluded.
            ProcedureIfxEDM.RefreshRoutines(DbConnection, out tempTableName, filter, Filter != null && Filter.ExcludeSystemSchemas);

            // Compared with ProcedureIfxEDM, this query adds PROCID, SPECIFICSCHEMA and
            // DEBUG_MODE, with procflags used as the debug mode. The other columns match the base
            // set.
            VSCommand cmd = GetSQLCommand(@"select 
    owner as ""PROCSCHEMA"", 
    procname as ""PROCNAME"", 
    specificname as ""SPECIFICNAME"", 
    signature as ""SIGNATURE"", 
    owner as ""DEFINER"", 
    procid as ""PROCID"", 
    owner as ""SPECIFICSCHEMA"",  
    numargs as ""PARM_COUNT"", 
    procflags as ""DEBUG_MODE"", 
    '' as  ""FENCED"", 
    langname as ""LANGUAGE"", 
    externalname as ""CLASS"", 
    externalname as ""JAR_ID"", 
    paramstyle as ""PARM_STYLE"", 
    '' as ""CONTAINS_SQL"", 
    'M' as ""PROGRAM_TYPE"", 
    0 as ""RESULT_SETS"", 
    documentation as ""REMARKS"", 
    '' as ""PACKAGENAME"" 
from  
    " + tempTableName + @"
order by 2, 1");

            return cmd;
        }

        #region GET_BASE


        /// <summary>
        /// Get procedures on a database
        /// </summary>
        /// <returns>VSCommand returning procedures</returns>
        public override VSCommand GetDbObject(String schemaName, String uniqueName)
        {
            return base.GetDbObject(schemaName, uniqueName);
        }       

        /// <summary>
        /// Gets procedures and creator/created date
        /// </summary>
        /// <param name="schemaName">Schema name</param>
        /// <param name="uniqueName">Unique name</param>
        /// <param name="procId">Procedure id</param>
        /// <returns>VSCommand that returns procedure and creatime details</returns>
        public override VSCommand GetDbObject(String schemaName, String uniqueName, String procId)
        {
            return base.GetDbObject(schemaName, uniqueName, procId);
        }

        /// <summary>
        /// Get details of a procedure
        /// </summary>
        /// <param name="schemaName">Schema</param>
        /// <param name="uniqueName">Unique Name</param>
        /// <param name="procId">Procedure id</param>
        /// <returns>VSCommand containing parameter details</returns>
        public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName, String procId)
        {
            return base.GetDbObjectDetails(schemaName, uniqueName, procId);
        }
       


        internal override VSCommand getSQL(string aFilter)
        {
            return base.getSQL(aFilter);
        }

        internal override string getSQLDetails(string filter)
        {
            if (filter == null)
                filter = "";
            string tempTableName;
            // This shares the same per-thread temp tables as ProcedureIfxEDM, so a details refresh
            // drops the routine table built for the same thread.
            ProcedureIfxEDM.RefreshRoutineDetails(DbConnection, filter, out tempTableName);

            return @"SELECT 
    owner as ""PROCSCHEMA"",  
    procname as ""PROCNAME"",  
    parmname as ""PARMNAME"", 
    specificname as ""SPECIFICNAME"", 
    ordinal as ""ORDINAL"",  
    typename as ""TYPENAME"",  
    xtdtypes_owner as ""UDSCHEMA"",  
    xtdtypes_name as ""SOURCETYPE"",  
    'Y' as ""NULLS"",  
    length as ""LENGTH"",  
    scale as ""SCALE"",  
    direction as ""PARM_MODE"",  
    as_locator as ""AS_LOCATOR"",  
    0 as ""PCODEPAGE"",  
    0 as ""ISBINARYDATA"",  
    0 as ""DBCS_CODEPAGE""  
from  
    " + tempTableName + @"
order by 2, 1";
        }

        #endregion

        #region DDL


        /// <summary>
        /// Gets the DDL necessary to create a database object
        /// </summary>
        /// <param name="dbObject">Database Object</param>
        /// <returns>DDL that will duplicate the database object with the same properties</returns>
        public override string GetCreateDDL(IProcedure dbObject)
        {
            return base.GetCreateDDL(dbObject);
        }


        /// <summary>
        /// Gets the DDL to create a new database object and drop an old one
        /// </summary>
        /// <param name="oldDbObject">Old database Object</param>
        /// <param name="newDbObject">New database Object</param>
        /// <returns>
        /// DDL to create a new database object and drop an old one
        /// </returns>
        public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
        {
            return base.GetAlterDDL(oldDbObject, newDbObject);
        }
        #endregion

        /// <summary>
        /// Gets an SQL that will return the source of a procedure
        /// </summary>
        /// <param name="owner">Schema of the Procedure</param>
        /// <param name="uniqueName">Name of the procedure</param>
        /// <param name="version">Version of the Procedure</param>
        /// <returns>VSCommand containing SQL</returns>
        public override VSCommand GetSourceSQL(string owner, string uniqueName, string version)
        {
            return base.GetSourceSQL(owner, uniqueName, version);
        }

    }
}
