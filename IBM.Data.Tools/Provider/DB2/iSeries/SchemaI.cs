/*
 * Lists schemas for an iSeries connection through a command over sysibm.schemata, giving each
 * distinct schema name and owner with empty definer and remarks, read-only with uncommitted read.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class SchemaI : VSSchema
    {
        public SchemaI(VSConnection vsConnection) : base(vsConnection) { }

        public override IBM.Data.Tools.Provider.Common.VSCommand GetDbObject()
        {
            string SQL = "SELECT DISTINCT SCHEMA_NAME AS SCHEMANAME, SCHEMA_OWNER AS OWNER, '' AS DEFINER, '' AS REMARKS from sysibm.schemata ORDER BY SCHEMA_NAME FOR FETCH ONLY WITH UR ";

            return base.GetSQLCommand(SQL);
        }
    }
}
