using System;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    #region Cache Elemen
    /// <summary>
    /// Member names become XML element and attribute names through ToString, so renaming or
    /// re-casing a member changes the names that the path builders look for; names that differ only
    /// in case, such as hostname and HOSTNAME, stay distinct.
    /// </summary>
    public enum CacheElem
    {
        NewDataSet,

        TABLE,
        TABLES,
        VIEW,
        VIEWS,
        SP,
        SPS,
        UDF,
        UDFS,
        COLUMN,
        COLUMNS,
        /// <summary>
        /// DATACONNECTION plus an S suffix forms DATACONNECTIONS, the root that every settings path
        /// in XmlSettingsHelper starts from.
        /// </summary>
        DATACONNECTION,
        DATACONNECTIONS,
        version,
        product,
        description,
        node,
        name,
        DBALIAS,

        SERVERS,
        SERVER,
        DATABASES,

        TIMEOUT,
        /// <summary>
        /// Name of the root attribute read by TryGetCacheTimeStamp.
        /// </summary>
        refreshTimeStamp,
        DBTYPE,
        DB2,
        DB2e,
        HOSTNAME,
        NAME,
        hostname,
        /// <summary>
        /// The per-connection setting paths write this attribute name as a literal rather than
        /// through this member, so both spellings must match.
        /// </summary>
        DBCONNNAME,
        DBUSER,
        DBPASSWORD,
        DBDEFAULTOWNER,
        DBPACKAGEOWNER,
        DBBUILDOWNER,

        DBPLATFORMNAME,
        DBPLATFORMVERSION,

        DBCONNSTRING,
        DBCONNISONLINE,
        DBDEFSCHEMA,

        FILTER,
        MODE,
        FILTERELEMENT,
        FILTERTYPE,
        CRITERIA,
        VALUE,
        LANGUAGE,
        ExcludeSystemSchemas,
        UseFilter,

        TABSCHEMA,
        TABNAME,
        KEYSEQ,
        NULLS,
        IDENTITY,

        TYPE,
        T,

        N,

        //---for SP AND UDF
        PROCSCHEMA,
        PROCNAME,
        FUNCSCHEMA,
        FUNCNAME,
        PARMNAME,
        SPECIFICNAME,
        PARM_MODE,
        IN,
        OUT,
        INOUT,
        RETURN,
        RESULT_SETS,

        PACKAGENAME,
        COMMENT,
        REMARKS,

        FENCED,
        S,

        PARM_STYLE,
        PARM_COUNT,
        ROWTYPE,
        R,
        C,

        P,

        COLNAME,

        TYPENAME,

        UDSCHEMA,

        LENGTH,
        SCALE,

        SOURCE,

        db2sp,
        db2udf,

        DDL,
        CONFIG,
        BUILDFORDEBUG,
        SaveUserInfo
    };
	#endregion
}
