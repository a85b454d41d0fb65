/*
 * Overrides the schema list with the same statement as SchemaI: distinct schema names and owners
 * from sysibm.schemata, sorted by name, fetched read-only with uncommitted read (WITH UR).
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class SchemaI61 : SchemaI
    {
        public SchemaI61(VSConnection vsConnection) : base(vsConnection) { }

        public override IBM.Data.Tools.Provider.Common.VSCommand GetDbObject()
        {
            string SQL = "SELECT DISTINCT SCHEMA_NAME AS SCHEMANAME, SCHEMA_OWNER AS OWNER, '' AS DEFINER, '' AS REMARKS from sysibm.schemata ORDER BY SCHEMA_NAME FOR FETCH ONLY WITH UR ";

            return base.GetSQLCommand(SQL);
        }
    }
}
