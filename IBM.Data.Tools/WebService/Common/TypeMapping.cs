using System;
using IBM.Data.DB2;

namespace IBM.Data.Tools.WebService.Common
{
    /// <summary>
    /// This class holds the association between DB2 types and .NET types.
    /// </summary>
    public class TypeMapping
    {
        private static DB2TypeToTypeAssociation map;

        /// <summary>
        /// Gets the DB2 type to .NET type association
        /// </summary>
        public static DB2TypeToTypeAssociation Mapping
        {
            get
            {
                return map;
            }
        }

        /// <summary>
        /// Fills the association of DB2 types and .NET types
        /// </summary>
        static TypeMapping()
        {
            // Built once in the static constructor, so every caller shares the same instance
            // through Mapping.
            map = new DB2TypeToTypeAssociation();
            map.Add(DB2Type.BigInt, typeof(long));
            map.Add(DB2Type.Binary, typeof(byte[]));
            map.Add(DB2Type.Char, typeof(string));
            // Several database types map to the same .NET type, so a lookup from .NET type back to
            // a database type cannot be unique.
            map.Add(DB2Type.LongVarChar, typeof(string));
            map.Add(DB2Type.Date, typeof(DateTime));
            map.Add(DB2Type.Timestamp, typeof(DateTime));
            // TIME maps to TimeSpan because it holds a time of day with no date.
            map.Add(DB2Type.Time, typeof(TimeSpan));
            map.Add(DB2Type.Decimal, typeof(decimal));
            map.Add(DB2Type.Float, typeof(double));
            map.Add(DB2Type.Blob, typeof(byte[]));
            map.Add(DB2Type.Integer, typeof(int));
            map.Add(DB2Type.Real, typeof(float));
            // Both REAL and Real370 map to float.
            map.Add(DB2Type.Real370, typeof(float));
            map.Add(DB2Type.SmallInt, typeof(short));
            map.Add(DB2Type.VarBinary, typeof(byte[]));
            map.Add(DB2Type.VarChar, typeof(string));
            map.Add(DB2Type.Double, typeof(double));
            map.Add(DB2Type.Xml, typeof(string));
            map.Add(DB2Type.DecimalFloat, typeof(decimal));
            // This entry uses a numeric enum value rather than a named member and maps it to
            // string.
            map.Add((DB2Type)33, typeof(string));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public TypeMapping()
        {
        }
    }
}
