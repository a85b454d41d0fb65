/*
 * Lists schema names as the distinct non-empty owner values found in the SYSTABLES catalog,
 * returned in a SCHEMANAME column.
 */
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class SchemaIfx:VSSchema
    {
        
        public SchemaIfx(VSConnection vsConnection):base (vsConnection)
        {
        }
        public override VSCommand GetDbObject()
        {
            return base.GetSQLCommand("SELECT distinct(owner)as \"SCHEMANAME\" FROM SYSTABLES where owner != ''");
        }
    }
}
