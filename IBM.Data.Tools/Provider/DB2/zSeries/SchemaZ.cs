using IBM.Data.DB2;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// Override method for schema. Default schema extends from VSSchema
    /// </summary>
    public class SchemaZ : VSSchema
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConnection">VSConnection</param>
        public SchemaZ(VSConnection vsConnection)
            : base(vsConnection)
        {
        }


        /// <summary>
        /// c// GetDbObject for schema
        /// Overrides the one in the base class and this one queries the 
        /// z/CATALOG tables instead.
        /// </summary>
        /// <returns></returns>
        public override VSCommand GetDbObject()
        {
            // UNION removes duplicates, so a creator owning both tables and views appears once;
            // blank creators and schemas are left out.
            string q = "SELECT DISTINCT CREATOR AS SCHEMANAME, CREATOR AS OWNER FROM SYSIBM.SYSTABLES WHERE CREATOR != '' UNION " +
                " SELECT DISTINCT CREATOR AS SCHEMANAME, CREATOR AS OWNER FROM SYSIBM.SYSVIEWS WHERE CREATOR != '' UNION " +
                " SELECT DISTINCT SCHEMA AS SCHEMANAME, SCHEMA AS OWNER FROM SYSIBM.SYSROUTINES WHERE SCHEMA != ''";

            // Schema name and owner are both taken from the same creator column, so the two output
            // columns always hold the same value.
            return GetSQLCommand(q);
        }
    }
}
