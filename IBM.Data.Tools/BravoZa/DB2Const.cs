/*
 * Holds string constants naming XML elements and attributes, in three groups: procedure catalog
 * columns, parameter columns and connection tags. The class has no state or behaviour, so it is
 * safe to reference from anywhere without setup.
 */
namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Element names of a procedure's XML: the catalog columns the providers select (as NewDataSet/SP
    /// rows), the COLUMNS/COLUMN parameter rows, and the connection's DBCONNNAME attribute and
    /// OS390OPTIONS element. StoredProcedure reads and writes its XML with these names.
    /// </summary>
    public static class DB2Const
    {
        /// <summary>
        /// Each value is the upper-case name itself. Because these are const, other assemblies
        /// compile the string into their own code, so changing a value requires rebuilding every
        /// assembly that uses it.
        /// </summary>
        public const string XML_PROCNAME_COL = "PROCNAME";
        public const string XML_PROCSCHEMA_COL = "PROCSCHEMA";
        public const string XML_SPECIFICNAME_COL = "SPECIFICNAME";
        public const string XML_SPECIFICSCHEMA_COL = "SPECIFICSCHEMA";
        public const string XML_DEFINER_COL = "DEFINER";
        public const string XML_PARM_COUNT_COL = "PARM_COUNT";
        public const string XML_LANGUAGE_COL = "LANGUAGE";
        public const string XML_RESULT_SETS_COL = "RESULT_SETS";
        public const string XML_PROGRAM_TYPE_COL = "PROGRAM_TYPE";
        public const string XML_REMARKS_COL = "REMARKS";
        public const string XML_VERSION_COL = "VERSION";
        public const string XML_MODULENAME_COL = "MODULENAME";
        public const string XML_DIALECT_COL = "DIALECT";
        public const string XML_ROUTINE_MODIFIER_COL = "ROUTINE_MODIFIER";
        public const string XML_LISTING_FILE_NAME_COL = "LISTING_FILE_NAME";
        public const string XML_REFERENCING_COL = "REFERENCING";
        public const string XML_SIGNATURE_COL = "SIGNATURE";
        public const string XML_PROCID_COL = "PROCID";
        public const string XML_ORIGIN_COL = "ORIGIN";
        public const string XML_DEBUG_MODE_COL = "DEBUG_MODE";
        public const string XML_DEBUG_MODE_EXT_COL = "DEBUG_MODE_EXT";
        public const string XML_COLLID_COL = "COLLID";
        public const string XML_ASUTIME_COL = "ASUTIME";
        public const string XML_WLM_ENVIRONMENT_COL = "WLM_ENVIRONMENT";
        public const string XML_ACTIVE_COL = "ACTIVE";
        public const string XML_EXTERNAL_SECURITY_COL = "EXTERNAL_SECURITY";
        public const string XML_STAYRESIDENT_COL = "STAYRESIDENT";
        public const string XML_RUNOPTS_COL = "RUNOPTS";
        public const string XML_IMPLEMENTATION_COL = "IMPLEMENTATION";
        public const string XML_BIND_OPTS_COL = "BIND_OPTS";
        public const string XML_COMPILE_OPTS_COL = "COMPILE_OPTS";
        public const string XML_LINK_OPTS_COL = "LINK_OPTS";
        public const string XML_PRECOMPILE_OPTS_COL = "PRECOMPILE_OPTS";
        public const string XML_PRELINK_OPTS_COL = "PRELINK_OPTS";

        /// <summary>
        /// COLUMNS and COLUMN differ only by a trailing S, so they are easy to swap by mistake. The
        /// names after them are the fields of each parameter row.
        /// </summary>
        public const string XML_COLUMNS_COL = "COLUMNS";
        public const string XML_COLUMN_COL = "COLUMN";
        public const string XML_COLUMN_PARMNAME_COL = "PARMNAME";
        public const string XML_COLUMN_ORDINAL_COL = "ORDINAL";
        public const string XML_COLUMN_UDSCHEMA_COL = "UDSCHEMA";
        public const string XML_COLUMN_TYPENAME_COL = "TYPENAME";
        public const string XML_COLUMN_LENGTH_COL = "LENGTH";
        public const string XML_COLUMN_SCALE_COL = "SCALE";
        public const string XML_COLUMN_PARM_MODE_COL = "PARM_MODE";
        public const string XML_COLUMN_COMMENT_COL = "COMMENT";
        public const string XML_COLUMN_PRECISION_COL = "PRECISION";
        public const string XML_COLUMN_UNITS_COL = "UNITS";
        public const string XML_COLUMN_ISBINARYDATA_COL = "ISBINARYDATA";

        /// <summary>
        /// XML names are case-sensitive, so the value must match the document's spelling exactly;
        /// DBCONNNAME would not match dbconnname.
        /// </summary>
        public const string TAG_DBCONNNAME = "DBCONNNAME";
        public const string TAG_OS390OPTIONS = "OS390OPTIONS";
    }
}
