namespace IBM.Data.Tools.WebService.Common
{
    /// <summary>
    /// This class maps .NET type names to DB2 type names.
    /// </summary>
    public static class Mappings
    {
        /// <summary>
        /// Returns the DB2 type name for the given .NET type name
        /// </summary>
        /// <param name="typeName">.NET type name</param>
        /// <returns>DB2 type name, VARCHAR when the type is not known</returns>
        public static string dotNetToDB2(string typeName)
        {
            string db2TypeName = "VARCHAR";

            // The match is on the short type name, case-sensitive, so "System.String" or "string"
            // fall to the default.
            switch (typeName)
            {
                case "String":
                    db2TypeName = "VARCHAR";
                    break;
                case "DateTime":
                    // DateTime maps to DATE, so the time part of a value has no place in the
                    // column.
                    db2TypeName = "DATE";
                    break;
                case "TimeSpan":
                    db2TypeName = "TIME";
                    break;
                case "Int32":
                    db2TypeName = "INTEGER";
                    break;
                case "Int16":
                    db2TypeName = "SMALLINT";
                    break;
                case "Int64":
                    db2TypeName = "BIGINT";
                    break;
                case "Decimal":
                    db2TypeName = "DECIMAL";
                    break;
                case "Double":
                    db2TypeName = "DOUBLE";
                    break;
                case "Single":
                    // The name returned for Single is SINGLE, as written here.
                    db2TypeName = "SINGLE";
                    break;
                case "Byte[]":
                    db2TypeName = "BLOB";
                    break;
                case "Xml":
                    db2TypeName = "XML";
                    break;
                default:
                    // Unknown names, including null, become VARCHAR, matching the initial value.
                    db2TypeName = "VARCHAR";
                    break;
            }
            return db2TypeName;
        }
    }
}
