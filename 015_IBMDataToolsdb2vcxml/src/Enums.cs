using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Reflection;

using System.Drawing.Design;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

// db2vcutl.dll : .NET Class Library supporting xml infrastructures 
namespace IBM.Data.Tools.db2vcxml
{

    /// <summary>
    /// Members are used through ToString as XML element and attribute names, so renaming a member
    /// or changing its case changes the cache format. Adding "S" to a member gives its plural
    /// container name, e.g. DATACONNECTIONS.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true)]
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
        refreshTimeStamp,
        DBTYPE,
        DB2,
        DB2e,
        HOSTNAME,
        NAME,
        hostname,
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
        SaveUserInfo,
        CacheFileSizeMsgShowAgain,
        // Names the provider's cache, password and script-option code of 025 writes and reads.
        VSCACHE,
        Connection,
        Properties,
        USEADMIN,
        PASSWORD_ELEM,
        PASSWORD_ATTRIB,
        USERID_ATTRIB,
        CONNSTR_ATTRIB,
        CONNPWD_ATTRIB,
        WARNING_SQLSTATE,
        Procedure,
        FileExtensionFunction
    }

    /// <summary>
    /// Lower numbers mean higher priority: Main is 1 and Empty is 10.
    /// </summary>
    internal struct Levels
    {
        public const int Empty = 10;
        public const int Diagnostics = 9;
        public const int Polling = 8;
        public const int User = 7;
        public const int Utility = 6;
        public const int MoreVerbose = 5;
        public const int Verbose = 4;
        public const int Private = 3;
        public const int Public = 2;
        public const int Main = 1;
    }

} // namespace
