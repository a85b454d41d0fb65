/*
 * Lists Informix schema names as the distinct non-empty owners found in the table and procedure
 * catalogs.
 */
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class SchemaIfx : VSSchema
    {
        public SchemaIfx(VSConnection vsConnection) :
            base(vsConnection)
        {
        }

        public override VSCommand GetDbObject()
        {
            // UNION drops duplicates, so an owner of both tables and procedures appears only once.
            return GetSQLCommand(
"SELECT distinct(owner)as \"SCHEMANAME\" FROM informix.SYSTABLES where owner != '' " +
"union SELECT distinct(owner)as \"SCHEMANAME\" FROM informix.SYSPROCEDURES where owner != ''");           
        }

    }
}
