/*
 * Builds and parses driver connection strings by pairing the DbConnectionStringBuilder dictionary
 * with one typed field per supported keyword. Each keyword has an ordinal in Keywords, a canonical
 * spelling at the same index of _validKeywords, and case-insensitive aliases in _keywords; the
 * indexer, TryGetValue, Remove and ShouldSerialize resolve names through these tables. Indexer
 * writes, including pairs from a parsed ConnectionString, go through PerformAction to the typed
 * setters, which validate, store text under the canonical name and then update the field. Reads
 * come from the fields, so unset keywords report defaults, and Reset, Remove and Clear restore
 * those defaults. A nested converter lets designers recreate a builder.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Design.Serialization;


namespace IBM.Data.Informix
{
	/// <summary>
	/// Database is the property a property grid selects first. The nested
	/// IfxConnectionStringBuilderConverter lets designer code serialization emit a constructor call
	/// that carries the connection string, instead of a series of property assignments.
	/// </summary>
	[DefaultProperty( "Database" )]
    [TypeConverter(typeof(IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter))]
    public sealed class IfxConnectionStringBuilder : DbConnectionStringBuilder
    {
        /// <summary>
        /// Selects what PerformAction does for one keyword. SetKeyword converts the value and
        /// assigns it through the typed property. Reset writes the field's default and leaves the
        /// base dictionary alone. GetKeywordValue returns the field's current value without
        /// changing anything.
        /// </summary>
        enum ActionType {
            SetKeyword = 0,
            Reset = 1,
            GetKeywordValue = 2
        }

        /// <summary>
        /// The ordinals double as array indexes into _validKeywords, and Values and Clear walk 0 up
        /// to _validKeywords.Length. A new keyword therefore needs an entry here, a name at the
        /// same position in InitKeywords, at least one alias in InitHash and a case in
        /// PerformAction. Without the case, the default branch throws, so Clear would fail.
        /// </summary>
        internal enum Keywords
        {
	    // public keywords
	    Database,
            User_ID,
            Password,
            Server,
            ConnectionLifetime,
            ConnectionReset,
            Enlist,
            MaxPoolSize,
            MinPoolSize,
            PersistSecurityInfo,
            ConnStrPwdEncrypt,
            EnsureDefaultDFRM,
            Pooling,
            Connect_Timeout,
            QueryTimeout,
            IsolationLevel,
            CurrentSchema,
            CLISchema,
            SysSchema,
            DBName,
            TableType,
            SchemaList,
            MapDate,
            MapTime,
            MapTimestamp,
            StaticLatch,
            Graphic,
            ConvertToLong,
            Authentication,
            Instance,
            Interrupt,
            ServerType, 
            HostVarParameters,
            ClientEncAlg,
	        DelimIdent,
            TrustedContextSystemUserID,
            TrustedContextSystemPassword,
            TrustedContextUserRegistryName,
            Security, 
            SSLClientKeystoredb,
            SSLClientKeystash,
            SSLClientLabel,
            SSLClientKeystoreDBPassword,
            ConcurrentAccessResolution,
            executionMode,
            captureMode,
            pureQueryXML,
            traceFile,
            CodePage,
            WalletID,
            WalletPwd,
            StatementConcentrator,
            DisableCursorHold,
            RetrieveXmlInBinaryFormat,
            SkipSynonymProcessing,
            DB2Explain,
            ClientAccountingString,
            ClientApplicationName,
            ClientUserID,
            ClientWorkstationName,
            ProgramId,
            ProgramName,
            SessionTimeZone,
            FitHighPrecisionType,
            TargetPrincipal,
            RetryParameterBindingOnError,
            ConnectNodeNumber,
            CurrentPackageSet,
            InternalProperty9,
            CurrentSQLID,
            NewPWD,
            allowDynamicSQL,
            capturedOnly,
            enableDynamicSQLReplacement,
            maxNonParmSQL,
            sqlLiteralSubstitution,
            traceLevel,
            propertiesGroupId,
            pureQueryXmlRepository,
            repositoryRequired,
            ClientCorrelationToken,
            EnableEFCaseSensitivity,
            CurrentFunctionPath,
            SSLServerCertificate,
            Db2dumpSQLCodes,
            Db2DumpSQLCodesInterval,
            LibraryList,

            /// <summary>
            /// LastCount is 87, one past LibraryList (86), the last real keyword. It has no name in
            /// _validKeywords and no case in PerformAction. Loops bound by the array length, which
            /// is 87, stop before reaching it.
            /// </summary>
            LastCount,
        };

        /* An array of valid keywords. */
   
        private static string[] InitKeywords()
        {
           // The length, 87, must equal the number of real Keywords members, Database through
           // LibraryList, because positions are read back by casting an enum value to int. Each
           // index below holds the name for the enum member with the same ordinal.
           string[] keywords = new string[87];
           
           // These are the canonical spellings. Every typed setter stores its value under exactly
           // one of these names, and Remove and ShouldSerialize map any alias back to them, so the
           // base dictionary holds at most one entry per keyword.
           keywords[0] = "Database";
           // The canonical form keeps the space, "User ID", even though the alias table also
           // accepts "UserID" and "uid". The UserID property writes under this spelling.
           keywords[1] = "User ID";
           keywords[2] = "Password";
           keywords[3] = "Server";
           
           // The pooling keywords keep their spaced spellings here. Those are the forms written
           // back into ConnectionString, whatever spelling the caller used.
           keywords[4] = "Connection Lifetime";
           keywords[5] = "Connection Reset";
           keywords[6] = "Enlist";
           keywords[7] = "Max Pool Size";
           keywords[8] = "Min Pool Size";
           // Persist Security Info is canonical with spaces, while the alias table also takes the
           // run-together PersistSecurityInfo.
           keywords[9] = "Persist Security Info";
           keywords[10] = "ConnStrPwdEncrypt";
           keywords[11] = "EnsureDefaultDFRM";
           keywords[12] = "Pooling";
           
           // Connect Timeout is canonical with a space, but QueryTimeout is canonical without one.
           // The alias table accepts both forms of each, so only output spelling differs.
           keywords[13] = "Connect Timeout";
           keywords[14] = "QueryTimeout";
           
           // From IsolationLevel on, most canonical names are single words that match their
           // property names.
           keywords[15] = "IsolationLevel";
           keywords[16] = "CurrentSchema";
           keywords[17] = "CLISchema";
           keywords[18] = "SysSchema";
           keywords[19] = "DBName";
           keywords[20] = "TableType";
           keywords[21] = "SchemaList";
           keywords[22] = "MapDate";
           keywords[23] = "MapTime";
           keywords[24] = "MapTimestamp";
           keywords[25] = "StaticLatch";
           keywords[26] = "Graphic";
           keywords[27] = "ConvertToLong";
           // Authentication and ClientEncAlg, index 33, are coupled. Setting ClientEncAlg forces
           // Authentication to SERVER_ENCRYPT, and Remove can cascade between the two.
           keywords[28] = "Authentication";
           keywords[29] = "Instance";
	   keywords[30] = "Interrupt";
	   keywords[31] = "ServerType";
	   keywords[32] = "HostVarParameters";
           keywords[33] = "ClientEncAlg";
           keywords[34] = "DelimIdent";
           // The three trusted-context keywords are canonical in their run-together forms. Spaced
           // phrases and short codes are accepted only as input aliases.
           keywords[35] = "TrustedContextSystemUserID";
           keywords[36] = "TrustedContextSystemPassword";
           keywords[37] = "TrustedContextUserRegistryName";
           keywords[38] = "Security";
           keywords[39] = "SSLClientKeystoredb";
           keywords[40] = "SSLClientKeystash";
           keywords[41] = "SSLClientLabel";
           keywords[42] = "SSLClientKeystoreDBPassword";
           keywords[43] = "ConcurrentAccessResolution";
           // Several names from here start with a lower-case letter. Output keeps that casing
           // because the stored name comes from this array, not from the caller.
           keywords[44] = "executionMode";
           keywords[45] = "captureMode";
           keywords[46] = "pureQueryXML";
           keywords[47] = "traceFile";
           
           keywords[48] = "CodePage";
           keywords[49] = "WalletID";
           keywords[50] = "WalletPwd";
          
           keywords[51] = "StatementConcentrator";
           keywords[52] = "DisableCursorHold";
           keywords[53] = "RetrieveXmlInBinaryFormat";
           keywords[54] = "SkipSynonymProcessing";
           
           keywords[55] = "DB2Explain";
        
           keywords[56] = "ClientAccountingString";
           keywords[57] = "ClientApplicationName";
           keywords[58] = "ClientUserID";
           keywords[59] = "ClientWorkstationName";
           keywords[60] = "ProgramId";
           keywords[61] = "ProgramName";

           keywords[62] = "SessionTimeZone";
           keywords[63] = "FitHighPrecisionType";
           keywords[64] = "TargetPrincipal";
           keywords[65] = "RetryParameterBindingOnError";
           
           keywords[66] = "ConnectNodeNumber";
           keywords[67] = "CurrentPackageSet";
           keywords[68] = "InternalProperty9";
           keywords[69] = "CurrentSQLID";
           // NewPWD is one of the five keywords whose values PerformAction masks in its trace,
           // together with Password, TrustedContextSystemPassword, WalletPwd and
           // SSLClientKeystoreDBPassword.
           keywords[70] = "NewPWD";
           
           keywords[71] = "allowDynamicSQL";
           keywords[72] = "capturedOnly";
           keywords[73] = "enableDynamicSQLReplacement";
           keywords[74] = "maxNonParmSQL";
           keywords[75] = "sqlLiteralSubstitution";
           
           keywords[76] = "traceLevel";
           keywords[77] = "propertiesGroupId";
           keywords[78] = "pureQueryXmlRepository";
           keywords[79] = "repositoryRequired";
           
           keywords[80] = "ClientCorrelationToken";
           
           keywords[81] = "EnableEFCaseSensitivity";
           
           keywords[82] = "CurrentFunctionPath";
           
           keywords[83] = "SSLServerCertificate";

           keywords[84] = "Db2dumpSQLCodes";
           keywords[85] = "Db2DumpSQLCodesInterval";
           // LibraryList is the last real keyword. Its index, 86, is the highest value the Values
           // and Clear loops reach.
           keywords[86] = "LibraryList";
	   
           return keywords;
        }

        /// <summary>
        /// Static readonly and filled by the type initializer, so the table exists before any
        /// instance casts a Keywords value to an index. All instances share the one array.
        /// </summary>
        private static readonly string[] _validKeywords = InitKeywords();
        
        /* A dictionary of the valid keywords. */
        internal static readonly Dictionary<string, Keywords> _keywords = InitHash();

        /// <summary>
        /// Builds the alias table that turns any accepted spelling into a Keywords ordinal. The
        /// comparer is InvariantCultureIgnoreCase, so "DATABASE", "database" and "Database" all
        /// resolve to Keywords.Database. Add throws on a duplicate, so a new alias that collides
        /// with an existing one in any casing makes the type initializer fail, and the class
        /// becomes unusable.
        /// </summary>
        private static Dictionary<string, Keywords> InitHash()
        {
           // 102 is only an initial capacity. The Dictionary grows past it, so it does not cap how
           // many aliases can be added.
           Dictionary<string, Keywords> hash = new Dictionary<string,Keywords>(102, StringComparer.InvariantCultureIgnoreCase);
           // public keywords
           hash.Add("Database", Keywords.Database);
           
           // Three spellings map to User_ID: "UserID", "User ID" and "uid". Because case is
           // ignored, "UID" and "USER ID" are accepted too.
           hash.Add("UserID", Keywords.User_ID);
           hash.Add("User ID", Keywords.User_ID);
           hash.Add("uid", Keywords.User_ID);
           
           // pwd is a short alias for Password. Both reach the same field, and the value is masked
           // in traces.
           hash.Add("Password", Keywords.Password);
           hash.Add("pwd", Keywords.Password);
           
           // Server has a single spelling. The builder stores the text as given and does not split
           // it into parts.
           hash.Add("Server", Keywords.Server);
           
           // The pooling keywords are accepted only in their spaced forms. "MaxPoolSize" without
           // spaces is not in the table, so the indexer rejects it.
           hash.Add("Connection Lifetime", Keywords.ConnectionLifetime);
           hash.Add("Connection Reset", Keywords.ConnectionReset);
           hash.Add("Enlist", Keywords.Enlist);
           hash.Add("Max Pool Size", Keywords.MaxPoolSize);
           hash.Add("Min Pool Size", Keywords.MinPoolSize);
           
           // Both spellings are accepted; the canonical name written back is the spaced "Persist
           // Security Info".
           hash.Add("PersistSecurityInfo", Keywords.PersistSecurityInfo);
           hash.Add("Persist Security Info", Keywords.PersistSecurityInfo);
           
	       // ConnStrPwdEncrypt has no alias. Its property is hidden from the property grid but can
	       // still be set from a connection string.
	       hash.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
           hash.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
           hash.Add("Pooling", Keywords.Pooling);
           
           // Three spellings reach Connect_Timeout, including "Connection Timeout", but the
           // builder always writes the keyword back as "Connect Timeout".
           hash.Add("ConnectTimeout", Keywords.Connect_Timeout);
           hash.Add("Connect Timeout", Keywords.Connect_Timeout);
           hash.Add("Connection Timeout", Keywords.Connect_Timeout);
           
           // QueryTimeout also accepts a spaced form. Its canonical output is the run-together
           // one.
           hash.Add("QueryTimeout", Keywords.QueryTimeout);
           hash.Add("Query Timeout", Keywords.QueryTimeout);

           
           // IsolationLevel and CurrentSchema each accept a spaced variant. Their canonical output
           // is run together.
           hash.Add("IsolationLevel", Keywords.IsolationLevel);
           hash.Add("Isolation Level", Keywords.IsolationLevel);
           hash.Add("CurrentSchema", Keywords.CurrentSchema);
           hash.Add("Current Schema", Keywords.CurrentSchema);
           // From the schema keywords on, most entries have exactly one alias, identical to the
           // canonical name apart from letter case.
           hash.Add("CLISchema", Keywords.CLISchema);
           hash.Add("SysSchema", Keywords.SysSchema);
           hash.Add("DBName", Keywords.DBName);
           hash.Add("TableType", Keywords.TableType);
           hash.Add("SchemaList", Keywords.SchemaList);
           hash.Add("MapDate", Keywords.MapDate);
           hash.Add("MapTime", Keywords.MapTime);
           hash.Add("MapTimestamp", Keywords.MapTimestamp);
           hash.Add("StaticLatch", Keywords.StaticLatch);
           hash.Add("Graphic", Keywords.Graphic);
           hash.Add("ConvertToLong", Keywords.ConvertToLong);
           hash.Add("Authentication", Keywords.Authentication);
           hash.Add("Instance", Keywords.Instance);
           hash.Add("Interrupt", Keywords.Interrupt);
           hash.Add("ServerType", Keywords.ServerType);
           hash.Add("HostVarParameters", Keywords.HostVarParameters);
           hash.Add("ClientEncAlg", Keywords.ClientEncAlg);
	       hash.Add("DelimIdent", Keywords.DelimIdent);
           // The trusted-context keywords each accept a compact name, a spaced phrase and a short
           // form: tcsuid, tcspwd or tcurn.
           hash.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
           hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
           hash.Add("tcsuid", Keywords.TrustedContextSystemUserID);

           hash.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
           hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
           hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);
           
           hash.Add("TrustedContextUserRegistryName", Keywords.TrustedContextUserRegistryName);
           hash.Add("Trusted Context User Registry Name", Keywords.TrustedContextUserRegistryName);
           hash.Add("tcurn", Keywords.TrustedContextUserRegistryName);
           
           // From here to the end every keyword has a single alias spelled like its canonical
           // name. Because case is ignored, a caller may still write it in any letter case.
           hash.Add("Security", Keywords.Security);
           hash.Add("SSLClientKeystoredb", Keywords.SSLClientKeystoredb);
           hash.Add("SSLClientKeystash", Keywords.SSLClientKeystash);
           hash.Add("SSLClientLabel", Keywords.SSLClientLabel);
           hash.Add("SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword);
           hash.Add("ConcurrentAccessResolution", Keywords.ConcurrentAccessResolution);
           hash.Add("executionMode", Keywords.executionMode);
           hash.Add("captureMode", Keywords.captureMode);
           hash.Add("pureQueryXML", Keywords.pureQueryXML);
           hash.Add("traceFile", Keywords.traceFile);
           
           hash.Add("CodePage", Keywords.CodePage);
           hash.Add("WalletID", Keywords.WalletID);
           hash.Add("WalletPwd", Keywords.WalletPwd);
           
           hash.Add("StatementConcentrator", Keywords.StatementConcentrator);
           hash.Add("DisableCursorHold", Keywords.DisableCursorHold);
           hash.Add("RetrieveXmlInBinaryFormat", Keywords.RetrieveXmlInBinaryFormat);
           hash.Add("SkipSynonymProcessing", Keywords.SkipSynonymProcessing);
           
           hash.Add("DB2Explain", Keywords.DB2Explain);
           
           hash.Add("ClientAccountingString", Keywords.ClientAccountingString);
           hash.Add("ClientApplicationName", Keywords.ClientApplicationName);
           hash.Add("ClientUserID", Keywords.ClientUserID);
           hash.Add("ClientWorkstationName", Keywords.ClientWorkstationName);
           hash.Add("ProgramId", Keywords.ProgramId);
           hash.Add("ProgramName", Keywords.ProgramName);
           
           hash.Add("SessionTimeZone", Keywords.SessionTimeZone);
           hash.Add("FitHighPrecisionType", Keywords.FitHighPrecisionType);
           hash.Add("TargetPrincipal", Keywords.TargetPrincipal);
           hash.Add("RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError);
           
           hash.Add("ConnectNodeNumber", Keywords.ConnectNodeNumber);
           hash.Add("CurrentPackageSet", Keywords.CurrentPackageSet);
           // InternalProperty9 is accepted in connection strings like any other keyword, even
           // though its property is hidden from designers and serializers.
           hash.Add("InternalProperty9", Keywords.InternalProperty9);
           hash.Add("CurrentSQLID", Keywords.CurrentSQLID);
           hash.Add("NewPWD", Keywords.NewPWD);
           
           hash.Add("allowDynamicSQL", Keywords.allowDynamicSQL);
           hash.Add("capturedOnly", Keywords.capturedOnly);
           hash.Add("enableDynamicSQLReplacement", Keywords.enableDynamicSQLReplacement);
           hash.Add("maxNonParmSQL", Keywords.maxNonParmSQL);
           hash.Add("sqlLiteralSubstitution", Keywords.sqlLiteralSubstitution);
           
           hash.Add("traceLevel", Keywords.traceLevel);
           hash.Add("propertiesGroupId", Keywords.propertiesGroupId);
           hash.Add("pureQueryXmlRepository", Keywords.pureQueryXmlRepository);
           hash.Add("repositoryRequired", Keywords.repositoryRequired);
           
           hash.Add("ClientCorrelationToken", Keywords.ClientCorrelationToken);
           
           hash.Add("EnableEFCaseSensitivity", Keywords.EnableEFCaseSensitivity);
           hash.Add("CurrentFunctionPath", Keywords.CurrentFunctionPath);
           hash.Add("SSLServerCertificate", Keywords.SSLServerCertificate);

           hash.Add("Db2dumpSQLCodes", Keywords.Db2dumpSQLCodes);
           hash.Add("Db2DumpSQLCodesInterval", Keywords.Db2DumpSQLCodesInterval);
           // Order inside this method does not matter, because each key is paired explicitly with
           // its ordinal. Only the key-to-ordinal pairs carry meaning.
           hash.Add("LibraryList", Keywords.LibraryList);
           
           return hash;
        }

        /* Default connection string values. */
        private bool _bDoneConstructor = false;

        /// <summary>
        /// Typed backing fields. Their initial values are the defaults that PerformAction's Reset
        /// branch writes back, so changing a default means changing both places. Database, User ID,
        /// Password and Server start as null, meaning not set, and their getters and
        /// GetKeywordValue report null as "".
        /// </summary>
        private string	    _Database = null;
        private string	    _UserID = null;
        private string	    _Password = null;
        private string	    _Server = null;

        /// <summary>
        /// Both pool sizes default to 0. The setters reject negatives, so these fields never hold a
        /// value below zero.
        /// </summary>
        private int         _MinPoolSize = 0;
        private int         _MaxPoolSize = 0;
        /// <summary>
        /// Starts at 60. The setter accepts -1 or more, so -1 is the only negative value this field
        /// can hold.
        /// </summary>
        private int         _ConnectionLifetime = 60;
        /// <summary>
        /// ConnectionReset defaults to false and Reset returns it to false.
        /// </summary>
        private bool        _ConnectionReset = false;
        /// <summary>
        /// Pooling and Enlist both default to true, and Reset restores true. Removing either
        /// keyword therefore turns the feature back on rather than off.
        /// </summary>
        private bool        _Pooling = true;
        private bool        _Enlist = true;
        /// <summary>
        /// PersistSecurityInfo defaults to false.
        /// </summary>
        private bool	    _PersistSecurityInfo = false;
	    /// <summary>
	    /// ConnStrPwdEncrypt starts as true, and Reset restores true.
	    /// </summary>
	    private bool	    _ConnStrPwdEncrypt = true;
        private bool        _EnsureDefaultDFRM = false;

        /// <summary>
        /// Starts at 0. The setter limits values to the range 0 through 32767.
        /// </summary>
        private int	        _ConnectTimeout = 0;
        /// <summary>
        /// Starts at -1, a value the setter refuses because it requires 0 or more. -1 is therefore
        /// seen only before any assignment or after Reset.
        /// </summary>
        private int         _QueryTimeout = -1;

        /// <summary>
        /// The schema and isolation strings start as null, and their getters report null as "".
        /// </summary>
        private string	    _IsolationLevel = null;
        private string	    _CurrentSchema = null;
        private string      _CLISchema = null;
        private string      _SysSchema = null;
        private string      _DBName = null;
        private string      _TableType = null;
        private string      _SchemaList = null;
        /// <summary>
        /// The three Map fields hold 0, 1 or 2 once set through their setters. 0 is both the
        /// initial value and the reset value.
        /// </summary>
        private int         _MapDate = 0;
        private int         _MapTime = 0;
        private int         _MapTimestamp = 0;
        /// <summary>
        /// StaticLatch, Graphic and ConvertToLong start at 0, and their setters have no range
        /// check.
        /// </summary>
        private int         _StaticLatch = 0;
        private int         _Graphic = 0;
        private int         _ConvertToLong = 0;
        /// <summary>
        /// Authentication starts as null. The ClientEncAlg setter can replace it with
        /// SERVER_ENCRYPT without going through the Authentication setter.
        /// </summary>
        private string      _Authentication = null;
        private string      _Instance = null;
        private int         _Interrupt = 0;
        /// <summary>
        /// ServerType starts as "" rather than null. Its getter returns the field without a null
        /// check.
        /// </summary>
        private string		_ServerType = "";
        private bool        _HostVarParameters = false;
        /// <summary>
        /// Records that Authentication was assigned through its setter. Remove uses the flag to
        /// decide whether dropping ClientEncAlg should also drop an Authentication value that
        /// ClientEncAlg forced. Remove and Clear set it back to false.
        /// </summary>
        private bool        bManSet_Authentication = false;
        /// <summary>
        /// Stays null until set. The Authentication setter compares the field with null, while
        /// PerformAction reads the ClientEncAlg property, which maps null to "".
        /// </summary>
        private string      _ClientEncAlg =null;
        /// <summary>
        /// DelimIdent defaults to true, and Reset restores true.
        /// </summary>
        private bool        _DelimIdent = true;
        /// <summary>
        /// The trusted-context and SSL strings start as "", and Reset writes "" again, so their
        /// getters return the field without a null check.
        /// </summary>
        private string      _TrustedContextSystemUserID = "";
        private string      _TrustedContextSystemPassword = "";
        private string      _TrustedContextUserRegistryName = "";
        private string      _Security = "";
        private string      _SSLClientKeystoredb = "";
        private string      _SSLClientKeystash = "";
        private string      _SSLClientLabel = "";
        private string      _SSLClientKeystoreDBPassword = "";
        private string      _ConcurrentAccessResolution = "";
        /// <summary>
        /// executionMode starts as "DYNAMIC" and captureMode as "OFF". Reset writes the same two
        /// values back.
        /// </summary>
        private string      _executionMode = "DYNAMIC";
        private string      _captureMode = "OFF";
        private string      _pureQueryXML = "";
        private string      _traceFile = "";

        /// <summary>
        /// CodePage starts at 0, and the setter accepts any int.
        /// </summary>
        private int        _CodePage = 0;
        private string     _WalletID = "";
        private string     _WalletPwd = "";
        /// <summary>
        /// StatementConcentrator starts as "", one of the three values its setter accepts.
        /// </summary>
        private string     _StatementConcentrator = "";
        private bool        _DisableCursorHold = false;
        private bool        _RetrieveXmlInBinaryFormat = false;
        /// <summary>
        /// SkipSynonymProcessing defaults to true, unlike the two flags above it, and Reset
        /// restores true.
        /// </summary>
        private bool        _SkipSynonymProcessing = true;
        /// <summary>
        /// DB2Explain starts as "", one of the five values its setter accepts.
        /// </summary>
        private string      _DB2Explain = "";

        // Informix client connection attribute properties
        private string      _ClientAccountingString = "";
        /// <summary>
        /// The client-information strings all start as "" and reset to "".
        /// </summary>
        private string      _ClientApplicationName = "";
        private string      _ClientUserID = "";
        private string      _ClientWorkstationName = "";
        private string      _ProgramId = "";
        private string      _ProgramName = "";

        /// <summary>
        /// SessionTimeZone starts as "" even though its setter would reject "" unless
        /// IfxDateTimeOffset.IsValidOffset accepts it. The default is never checked.
        /// </summary>
        private string          _SessionTimeZone = "";
        /// <summary>
        /// Held as a CS_FitHighPrecisionType rather than text. UnInitialized is both the start and
        /// the reset value, and the string form is produced on demand by nmpUtils.
        /// </summary>
        private CS_FitHighPrecisionType _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
        private string          _TargetPrincipal = "";
        /// <summary>
        /// RetryParameterBindingOnError defaults to true, and Reset restores true.
        /// </summary>
        private bool            _RetryParameterBindingOnError = true;

        /// <summary>
        /// ConnectNodeNumber starts at 0, and its setter accepts any int.
        /// </summary>
        private int			_ConnectNodeNumber = 0;
        private string      _CurrentPackageSet = "";
        private string		_InternalProperty9 = "";
        private string      _CurrentSQLID = "";
        private string      _NewPWD = "";

        /// <summary>
        /// The three dynamic-SQL flags default to false.
        /// </summary>
        private bool        _allowDynamicSQL = false;
        private bool        _capturedOnly = false;
        private bool        _enableDynamicSQLReplacement = false;
        /// <summary>
        /// Starts at -1, and Reset writes -1 again. The setter has no range check, so any int can
        /// be stored.
        /// </summary>
        private int			_maxNonParmSQL = -1;
        /// <summary>
        /// Starts as "NOT_SET". Values set through the indexer are upper-cased before they reach
        /// the setter, while values set through the property are stored as given.
        /// </summary>
        private string      _sqlLiteralSubstitution = "NOT_SET";
        /// <summary>
        /// traceLevel starts as "OFF" and resets to "OFF".
        /// </summary>
        private string      _traceLevel = "OFF";
        private string      _propertiesGroupId = "";
        private string      _pureQueryXmlRepository = "";
        private string      _repositoryRequired = "";
        /// <summary>
        /// EnableEFCaseSensitivity defaults to false.
        /// </summary>
        private bool        _EnableEFCaseSensitivity = false;
        private string      _ClientCorrelationToken = "";
        private string      _CurrentFunctionPath = "";
        private string     _SSLServerCertificate = "";

        /// <summary>
        /// Both dump-setting strings start as "" and reset to "".
        /// </summary>
        private string     _Db2dumpSQLCodes = "";
        private string     _Db2DumpSQLCodesInterval = "";
        /// <summary>
        /// Starts as "", but Reset sets it to null. The getter and GetKeywordValue both turn null
        /// into "", so callers see the same value either way.
        /// </summary>
        private string _LibraryList = "";

        /// <summary>
        /// Delegates to the string constructor with null, which leaves every field at its
        /// initializer. The entry and exit traces here are written after the chained constructor's
        /// own traces, and _bDoneConstructor ends true either way.
        /// </summary>
        public IfxConnectionStringBuilder() : this((string) null)
		{
	        // Every trace call in this class uses the same guard. Nothing is traced once the
	        // runtime has started shutting down, or when IfxTrace reports that tracing is off.
	        if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
	        {
		        IfxTrace.PDEntry(IfxTraceId.ConnStrBuild_Constructor1_ENTRY);
		        IfxTrace.PDExit(IfxTraceId.ConnStrBuild_Constructor1_EXIT);
	        }

            _bDoneConstructor = true;

		}

        /// <summary>
        /// Applies connectionString through the inherited ConnectionString setter. That setter
        /// parses the pairs and passes each one to this class's indexer, so every keyword goes
        /// through the same conversion and validation as a direct assignment. An invalid pair makes
        /// the constructor throw.
        /// </summary>
        public IfxConnectionStringBuilder(string connectionString)
        {
	        if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
	        {
		        // The connection string passes through
		        // IfxConnection.RemoveConnectionStringPassword before it reaches the trace, rather
		        // than being traced as received.
		        IfxTrace.PDEntry(
				        IfxTraceId.ConnStrBuild_Constructor2_ENTRY, /*uint*/
				        IfxTrace.TRACE_DATA_FORMAT_STRING, 
                        IfxConnection.RemoveConnectionStringPassword (connectionString, true));
	        }

			// Null and "" skip parsing entirely, leaving every field at its default.
			if (connectionString != null && connectionString.Length > 0)
			{
				ConnectionString = connectionString;
			}
		
			// Set only after parsing. The inherited ConnectionString setter calls Clear before it
			// applies pairs, and with this flag still false Clear skips its per-field Reset loop;
			// the fields still hold their initializers at that point anyway.
			_bDoneConstructor = true;

	        if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
	        {
                IfxTrace.PDExit(IfxTraceId.ConnStrBuild_Constructor2_EXIT);
	        }
	   }

        /* Member accessors */
        public override object this[string keyword] 
        {
             // Resolves the alias through GetIndex, which throws for an unknown keyword, and then
             // reads the typed field. A known keyword that was never set therefore returns its
             // default instead of failing.
             get
             {
                   if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
		           {
			            IfxTrace.PDEntry(
					        IfxTraceId.ConnStrBuild_get_ENTRY, /*uint*/
					        IfxTrace.TRACE_DATA_FORMAT_STRING,
					        keyword);
		           }

                    // For example, this["uid"] resolves to Keywords.User_ID and returns "" while
                    // no user ID is set. this["Pooling"] returns the boxed bool true on a fresh
                    // builder.
                    object val = GetKeywordValue(GetIndex(keyword));
            
                   if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
		           {
			            IfxTrace.PDExit(IfxTraceId.ConnStrBuild_get_EXIT);
		           }

                    return val;
            }
            // Writes go through PerformAction, so a value set here and one set through the typed
            // property end up in the same base entry and field.
            set
            {
                   if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
		           {
			            IfxTrace.PDEntry(
					        IfxTraceId.ConnStrBuild_set_ENTRY, /*uint*/
					        IfxTrace.TRACE_DATA_FORMAT_STRING,
					        keyword);
		           }

                // A null value means remove. Remove drops the canonical entry, resets the field
                // and may cascade between Authentication and ClientEncAlg.
                if (value != null)
                {
                	// The keyword is resolved before conversion, so an unknown name fails with
                	// GetIndex's exception rather than with a conversion error.
                	Keywords index = GetIndex(keyword);
                    // PerformAction converts the object and calls the matching typed property,
                    // which writes the base entry under the canonical name and updates the field.
                    // For example, this["Connection Timeout"] = "15" stores "15" under "Connect
                    // Timeout" and sets _ConnectTimeout to 15.
                    PerformAction(index,value,ActionType.SetKeyword);
                }
                else
                    this.Remove(keyword);
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
		            {
			            IfxTrace.PDExit(IfxTraceId.ConnStrBuild_set_EXIT);
		            }
            }
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this one
        /// changes. That matters here because some setters in this class change more than one
        /// keyword; ClientEncAlg, for instance, also rewrites Authentication.
        /// </summary>
        [DisplayName("Database")]
		[ResDescription("IfxConnectionStringBuilder_Database")]
		[ResCategory("IfxConnectionStringBuilder_Category_Source")]
        [RefreshProperties(RefreshProperties.All)]
        public string Database
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Database_ENTRY);
                }

                // Null means never set or reset, and callers get "" instead.
                string val = this._Database != null ? this._Database : "";
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Database_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            val);
                }

                return val;
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Database_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value);
                }

                // SetValue runs first and rejects null. A null assignment therefore throws before
                // _Database changes, and the dictionary and the field stay in step.
                this.SetValue("Database", value);
                this._Database = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Database_EXIT);
                }
            }
        }

        /// <summary>
        /// Exposed as UserID but written under the canonical "User ID", the spelling that Remove
        /// and ShouldSerialize look up.
        /// </summary>
        [DisplayName("UserID")]
		[ResDescription("IfxConnectionStringBuilder_UserID")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string UserID
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_UserID_ENTRY
                            );
                }

                string val = this._UserID != null ? this._UserID : "";
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_UserID_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            val);
                }

                return val;
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_UserID_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value);
                }

                // As with every string setter, a null value throws in SetValue, and _UserID keeps
                // its previous value.
                this.SetValue("User ID", value);
                this._UserID = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_UserID_EXIT
                            );
                }
            }
        }
        
        /// <summary>
        /// PasswordPropertyText masks the value in a property grid. The trace records "******" in
        /// place of the value on both get and set.
        /// </summary>
        [PasswordPropertyText(true)]
		[ResDescription("IfxConnectionStringBuilder_Password")]
		[DisplayName("Password")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string Password
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Password_ENTRY);
                }
                
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Password_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******");
                }

                // The field itself is returned as stored. Only the trace output is masked.
                return this._Password != null ? this._Password : "";
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Password_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******"
                            );
                }

                // The value is stored in the base dictionary under "Password", so it becomes part
                // of the builder's ConnectionString like any other keyword.
                this.SetValue("Password", value);
                this._Password = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Password_EXIT);
                }
            }
        }
        
        /// <summary>
        /// Server has one accepted spelling. Null is rejected on set, and a never-set value reads
        /// back as "".
        /// </summary>
        [DisplayName("Server")]
		[ResDescription("IfxConnectionStringBuilder_Server")]
		[ResCategory("IfxConnectionStringBuilder_Category_Source")]
        [RefreshProperties(RefreshProperties.All)]
        public string Server
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Server_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Server_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._Server);
                }

                return this._Server != null ? this._Server : "";
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Server_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value);
                }

                // The text is stored as given, with no parsing into host or port parts.
                this.SetValue("Server", value);
                this._Server = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Server_EXIT);
                }
            }
        }

        /// <summary>
        /// Pooling defaults to true, and Reset returns it to true, so removing the keyword turns
        /// pooling back on rather than leaving it off.
        /// </summary>
        [DisplayName("Pooling")]
		[ResDescription("IfxConnectionStringBuilder_Pooling")]
		[ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Pooling
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Pooling_ENTRY);
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Pooling_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._Pooling);
                }

                return (this._Pooling);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Pooling_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value);
                }

                // SetValue(bool) writes "True" or "False". ConvertToBoolean reads that back
                // case-insensitively when the string is parsed again, so the value round-trips.
                this.SetValue("Pooling", value);
                this._Pooling = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Pooling_EXIT);
                }

            }
        }

        /// <summary>
        /// Min and Max pool sizes are each checked only for sign, and 0 is allowed for both.
        /// </summary>
        [DisplayName("Min Pool Size")]
		[ResDescription("IfxConnectionStringBuilder_MinPoolSize")]
		[ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public int MinPoolSize
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_MinPoolSize_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_MinPoolSize_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._MinPoolSize);
                }

                return (this._MinPoolSize);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_MinPoolSize_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // A negative size throws the exception built by ADP.InvalidConnectionOption before
                // anything is stored, so neither the dictionary nor the field changes.
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("Min Pool Size");
                }

                this.SetValue("Min Pool Size", value);
                this._MinPoolSize = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_MinPoolSize_EXIT
                            );
                }
            }
        }
        
        /// <summary>
        /// Max Pool Size is validated independently of Min Pool Size. Its default is 0.
        /// </summary>
        [DisplayName("Max Pool Size")]
		[ResDescription("IfxConnectionStringBuilder_MaxPoolSize")]
		[ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public int MaxPoolSize
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_MaxPoolSize_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_MaxPoolSize_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._MaxPoolSize);
                }

                return (this._MaxPoolSize);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_MaxPoolSize_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // For example, -1 throws, while 0 and 100 are stored, as "0" and "100", under "Max
                // Pool Size".
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("Max Pool Size");
                }

                this.SetValue("Max Pool Size", value);
                this._MaxPoolSize = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_MaxPoolSize_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// ConnectionReset defaults to false and is written under the spaced "Connection Reset".
        /// </summary>
        [DisplayName("Connection Reset")]
		[ResDescription("IfxConnectionStringBuilder_ConnectionReset")]
		[ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public bool ConnectionReset
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Reset_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Reset_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._ConnectionReset);
                }

                return (this._ConnectionReset);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Reset_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                // Stored as "True" or "False". A later parse accepts those words as well as
                // yes/no, on/off and 1/0.
                this.SetValue("Connection Reset", value);
                this._ConnectionReset = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Reset_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// The property is named with LifeTime, while the keyword is "Connection Lifetime". The
        /// field defaults to 60.
        /// </summary>
        [DisplayName("Connection Lifetime")]
		[ResDescription("IfxConnectionStringBuilder_ConnectionLifetime")]
		[ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConnectionLifeTime
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ConnectionLifeTime_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ConnectionLifeTime_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._ConnectionLifetime);
                }

                return (this._ConnectionLifetime);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ConnectionLifeTime_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // -1 is the lowest accepted value: -1 and 0 pass, while -2 throws.
                if (value < -1)
                {
                    throw ADP.InvalidConnectionOption("Connection Lifetime");
                }

                this.SetValue("Connection Lifetime", value);
                this._ConnectionLifetime = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ConnectionLifeTime_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Browsable(false) hides Enlist from the property grid, but it is still parsed, stored and
        /// serialized like the other keywords. It defaults to true.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Enlist")]
		[ResDescription("IfxConnectionStringBuilder_Enlist")]
		[ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Enlist
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Enlist_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Enlist_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._Enlist);
                }

                return (this._Enlist);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Enlist_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                this.SetValue("Enlist", value);
                this._Enlist = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Enlist_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// Written back under "Persist Security Info", whichever of the two accepted spellings the
        /// caller used.
        /// </summary>
        [DisplayName("PersistSecurityInfo")]
		[ResDescription("IfxConnectionStringBuilder_PersistSecurityInfo")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public bool PersistSecurityInfo
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_PersistSecurityInfo_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_PersistSecurityInfo_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._PersistSecurityInfo);
                }

                return (this._PersistSecurityInfo);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_PersistSecurityInfo_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                // The value is stored as "True" or "False" under the spaced canonical name.
                this.SetValue("Persist Security Info", value);
                this._PersistSecurityInfo = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_PersistSecurityInfo_EXIT
                            );
                }

            }
        }
        
        /// <summary>
        /// Browsable(false) is its only attribute, so it carries no display name, description or
        /// category. It defaults to true.
        /// </summary>
        [Browsable(false)]
        public bool ConnStrPwdEncrypt
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ConnStrPwdEncrypt_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ConnStrPwdEncrypt_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._ConnStrPwdEncrypt);
                }

                return (this._ConnStrPwdEncrypt);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ConnStrPwdEncrypt_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                this.SetValue("ConnStrPwdEncrypt", value);
                this._ConnStrPwdEncrypt = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ConnStrPwdEncrypt_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// EnsureDefaultDFRM defaults to false and has one accepted spelling.
        /// </summary>
        [DisplayName("EnsureDefaultDFRM")]
        [ResDescription("IfxConnectionStringBuilder_EnsureDefaultDFRM")]
        [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public bool EnsureDefaultDFRM
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_EnsureDefaultDFRM_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_EnsureDefaultDFRM_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._EnsureDefaultDFRM);
                }

                return (this._EnsureDefaultDFRM);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_EnsureDefaultDFRM_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                this.SetValue("EnsureDefaultDFRM", value);
                this._EnsureDefaultDFRM = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_EnsureDefaultDFRM_EXIT
                            );
                }

            }
        }
          
        /// <summary>
        /// Accepts whole seconds from 0 to 32767 inclusive. The PerformAction path first tries an
        /// integer and then a truncated double, so under a culture with a period decimal separator
        /// "12.9" ends up as 12.
        /// </summary>
        [DisplayName("Connect Timeout")]
		[ResDescription("IfxConnectionStringBuilder_ConnectionTimeout")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public int Connect_Timeout
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Connect_Timeout_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Connect_Timeout_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._ConnectTimeout );
                }

                return (this._ConnectTimeout);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Connect_Timeout_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // 32767 is the largest accepted value. For example, 32767 passes, while 32768 or
                // -1 throws before anything is stored.
                if ((value < 0) || (value > 32767))
                {
                    throw ADP.InvalidConnectionOption("Connect Timeout");
                }

                this.SetValue("Connect Timeout", value);
                this._ConnectTimeout = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Connect_Timeout_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// QueryTimeout defaults to -1, a value this setter cannot produce.
        /// </summary>
        [DisplayName("QueryTimeout")]
        [ResDescription("IfxConnectionStringBuilder_QueryTimeout")]
        [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public int QueryTimeout
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_QueryTimeout_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_QueryTimeout_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._QueryTimeout);
                }

                return (this._QueryTimeout);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_QueryTimeout_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // Only 0 and above are accepted, so the -1 default cannot be restored through this
                // setter. Remove or Clear restores it.
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("QueryTimeout");
                }

                this.SetValue("QueryTimeout", value);
                this._QueryTimeout = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_QueryTimeout_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// Stored as free text. The builder does not check it against the
        /// System.Data.IsolationLevel names.
        /// </summary>
        [DisplayName("IsolationLevel")]
		[ResDescription("IfxConnectionStringBuilder_IsolationLevel")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
        public string IsolationLevel
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_IsolationLevel_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_IsolationLevel_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._IsolationLevel);
                }

                // Null, the initial and reset state, reads back as "".
                return (this._IsolationLevel != null ? this._IsolationLevel : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_IsolationLevel_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("IsolationLevel", value);
                this._IsolationLevel = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_IsolationLevel_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// CurrentSchema also accepts the spaced "Current Schema" in connection strings, but is
        /// written back run together.
        /// </summary>
        [DisplayName("CurrentSchema")]
		[ResDescription("IfxConnectionStringBuilder_CurrentSchema")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public string CurrentSchema
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_CurrentSchema_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_CurrentSchema_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._CurrentSchema);
                }

                return (this._CurrentSchema != null ? this._CurrentSchema : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_CurrentSchema_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("CurrentSchema", value);
                this._CurrentSchema = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_CurrentSchema_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// CLISchema starts as null, and reads map null to "".
        /// </summary>
        [DisplayName("CLISchema")]
        [ResDescription("IfxConnectionStringBuilder_CLISchema")]
        [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public string CLISchema
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_CLISchema_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_CLISchema_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._CLISchema);
                }

                return (this._CLISchema != null ? this._CLISchema : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_CLISchema_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("CLISchema", value);
                this._CLISchema = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_CLISchema_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// SysSchema behaves like CLISchema: free text, null only before a set or after Reset.
        /// </summary>
        [DisplayName("SysSchema")]
		[ResDescription("IfxConnectionStringBuilder_SysSchema")]
		[ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public string SysSchema
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_SysSchema_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SysSchema_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._SysSchema);
                }

                return (this._SysSchema != null ? this._SysSchema : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SysSchema_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("SysSchema", value);
                this._SysSchema = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SysSchema_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// DBName is a separate keyword from Database, with its own field and base entry; setting
        /// one does not change the other.
        /// </summary>
        [DisplayName("DBName")]
		[ResDescription("IfxConnectionStringBuilder_DBName")]
		[ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public string DBName
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_DBName_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_DBName_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._DBName);
                }

                return (this._DBName != null ? this._DBName : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_DBName_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value);
                }

                this.SetValue("DBName", value);
                this._DBName = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_DBName_EXIT);
                }

            }
        }

        /// <summary>
        /// Browsable(false) hides TableType from the property grid, but it is still accepted from
        /// connection strings.
        /// </summary>
        [Browsable(false)]
        [DisplayName("TableType")]
		[ResDescription("IfxConnectionStringBuilder_TableType")]
		[ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public string TableType
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_TableType_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_TableType_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._TableType);
                }

                return (this._TableType != null ? this._TableType : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_TableType_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("TableType", value);
                this._TableType = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_TableType_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// SchemaList is stored as one string, and the builder does not split or validate the list.
        /// </summary>
        [DisplayName("SchemaList")]
        [ResDescription("IfxConnectionStringBuilder_SchemaList")]
        [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
        public string SchemaList
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_SchemaList_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SchemaList_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._SchemaList);
                }

                return (this._SchemaList != null ? this._SchemaList : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SchemaList_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("SchemaList", value);
                this._SchemaList = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SchemaList_EXIT
                            );
                }
            }
        }

	/// <summary>
	/// LibraryList uses the same pattern as the other schema strings, except that Reset sets its
	/// field to null rather than "".
	/// </summary>
	[ResDescription("IfxConnectionStringBuilder_LibraryList")]
        [Browsable(true)]
        [DisplayName("LibraryList")]
        [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public string LibraryList
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_LibraryList_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_LibraryList_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._LibraryList);
                }

                return (this._LibraryList != null ? this._LibraryList : "");
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_LibraryList_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("LibraryList", value);
                this._LibraryList = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_LibraryList_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid but still validated: only 0, 1 or 2 is accepted.
        /// </summary>
        [Browsable(false)]
        [DisplayName("MapDate")]
		[ResDescription("IfxConnectionStringBuilder_MapDate")]
		[ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public int MapDate
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_MapDate_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_MapDate_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._MapDate);
                }

                return (this._MapDate);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_MapDate_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // For example, 2 is stored, while 3 throws an invalid-option exception naming
                // "MapDate". The check runs before SetValue, so a rejected value changes nothing.
                if (value != 0 && value != 1 && value != 2)
                {
                    throw ADP.InvalidConnectionOption("MapDate");
                }

                this.SetValue("MapDate", value);
                this._MapDate = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_MapDate_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// MapTime follows the same 0, 1 or 2 rule as MapDate.
        /// </summary>
        [DisplayName("MapTime")]
        [Browsable(false)]
        [ResDescription("IfxConnectionStringBuilder_MapTime")]
        [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public int MapTime
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_MapTime_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_MapTime_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._MapTime);
                }

                return (this._MapTime);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_MapTime_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // Values outside 0 through 2 throw before storage. Through the indexer, "1" is
                // first converted to the int 1.
                if (value != 0 && value != 1 && value != 2)
                {
                    throw ADP.InvalidConnectionOption("MapTime");
                }

                this.SetValue("MapTime", value);
                this._MapTime = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_MapTime_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// MapTimestamp completes the trio that shares the 0, 1 or 2 rule.
        /// </summary>
        [DisplayName("MapTimestamp")]
        [Browsable(false)]
		[ResDescription("IfxConnectionStringBuilder_MapTimestamp")]
		[ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [RefreshProperties(RefreshProperties.All)]
        public int MapTimestamp
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_MapTimestamp_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_MapTimestamp_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._MapTimestamp);
                }

                return (this._MapTimestamp);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_MapTimestamp_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                if (value != 0 && value != 1 && value != 2)
                {
                    throw ADP.InvalidConnectionOption("MapTimestamp");
                }

                this.SetValue("MapTimestamp", value);
                this._MapTimestamp = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_MapTimestamp_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Unlike the Map properties, StaticLatch, Graphic and ConvertToLong store any int without
        /// a range check.
        /// </summary>
        [DisplayName("StaticLatch")]
		[ResDescription("IfxConnectionStringBuilder_StaticLatch")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public int StaticLatch
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_StaticLatch_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_StaticLatch_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._StaticLatch);
                }

                return (this._StaticLatch);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_StaticLatch_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // Stored as decimal text under "StaticLatch". A value from a connection string
                // must parse as an Int32.
                this.SetValue("StaticLatch", value);
                this._StaticLatch = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_StaticLatch_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Graphic accepts any int. Its default and reset value is 0.
        /// </summary>
        [DisplayName("Graphic")]
		[ResDescription("IfxConnectionStringBuilder_Graphic")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public int Graphic
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Graphic_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Graphic_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._Graphic);
                }

                return (this._Graphic);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Graphic_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                this.SetValue("Graphic", value);
                this._Graphic = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Graphic_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// ConvertToLong accepts any int. Its default and reset value is 0.
        /// </summary>
        [DisplayName("ConvertToLong")]
		[ResDescription("IfxConnectionStringBuilder_ConvertToLong")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConvertToLong
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ConvertToLong_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ConvertToLong_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._ConvertToLong);
                }

                return (this._ConvertToLong);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ConvertToLong_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                this.SetValue("ConvertToLong", value);
                this._ConvertToLong = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ConvertToLong_EXIT
                            );
                }
            }
        }
        
        /// <summary>
        /// Authentication is coupled to ClientEncAlg. While an algorithm is set, only
        /// SERVER_ENCRYPT is allowed here.
        /// </summary>
        [DisplayName("Authentication")]
		[ResDescription("IfxConnectionStringBuilder_Authentication")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public string Authentication
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Authentication_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Authentication_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._Authentication);
                }

                // Null, the initial and reset state, reads as "". The ClientEncAlg validation in
                // PerformAction relies on that mapping.
                return (this._Authentication != null ? this._Authentication : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Authentication_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                // Once a ClientEncAlg is set, Authentication may only be SERVER_ENCRYPT, in any
                // letter case, and the check runs before anything is stored. With no ClientEncAlg
                // the value is not inspected here, so a null value reaches SetValue and is
                // rejected there.
                if (_ClientEncAlg != null && ! value.ToUpper().Equals("SERVER_ENCRYPT"))
                {
                    if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                    {
                    // Before the exception, the error trace records the conflicting pair: the
                    // ClientEncAlg name and value, then the Authentication name and value.
                    IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_Authentication_ERROR,
                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        "ClientEncAlg");
                    IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_Authentication_ERROR,
                                    IfxTrace.TRACE_DATA_FORMAT_STRING,
                                    _ClientEncAlg );
                    IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_Authentication_ERROR,
                                    IfxTrace.TRACE_DATA_FORMAT_STRING,
                                    "Authentication");
                    IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_Authentication_ERROR,
                                    IfxTrace.TRACE_DATA_FORMAT_STRING,
                                    value);
                    }

                    throw ADP.InvalidConnectionOption("Authentication");
                }

                // Stored as given, so "server_encrypt" stays lower-case in the connection string
                // even though the checks compare in upper case.
                this.SetValue("Authentication", value);
                this._Authentication = value;
                // Marks Authentication as explicitly chosen, so a later Remove("ClientEncAlg")
                // leaves Authentication in place. The flag is also set when PerformAction's
                // ClientEncAlg case assigns SERVER_ENCRYPT through this property.
                this.bManSet_Authentication = true;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Authentication_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Instance is free text that starts as null, and reads map null to "".
        /// </summary>
        [DisplayName("Instance")]
		[ResDescription("IfxConnectionStringBuilder_Instance")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public string Instance
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Instance_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Instance_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._Instance);
                }

                return (this._Instance != null ? this._Instance : "");
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Instance_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("Instance", value);
                this._Instance = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Instance_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Interrupt stores any int. Its default and reset value is 0.
        /// </summary>
        [DisplayName("Interrupt")]
		[ResDescription("IfxConnectionStringBuilder_Interrupt")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public int Interrupt {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Interrupt_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Interrupt_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._Interrupt);
                }

                return (this._Interrupt);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Interrupt_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                this.SetValue("Interrupt", value);
                this._Interrupt = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit( IfxTraceId.ConnStrBuild_set_Interrupt_EXIT );
                }

            }
        }

        /// <summary>
        /// ServerType starts as "" and is returned without null mapping. Null cannot be stored,
        /// because SetValue rejects it.
        /// </summary>
        [DisplayName("ServerType")]
        [ResDescription("IfxConnectionStringBuilder_ServerType")]
        [ResCategory("IfxConnectionStringBuilder_Category_Source")]
		[RefreshProperties(RefreshProperties.All)]
        public string ServerType {
            get
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ServerType_ENTRY
                            );
                }

                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ServerType_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ServerType);
                }

                return (this._ServerType);
            }
            set
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ServerType_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ServerType", value);
                this._ServerType = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ServerType_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// HostVarParameters defaults to false, and Reset restores false.
        /// </summary>
        [DisplayName("HostVarParameters")]
		[ResDescription("IfxConnectionStringBuilder_HostVarParameters")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public bool HostVarParameters {
            get
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_HostVarParameters_ENTRY
                            );
                }

                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_HostVarParameters_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._HostVarParameters);
                }

                return (this._HostVarParameters);
            }
            set
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_HostVarParameters_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                // Stored as "True" or "False" under "HostVarParameters".
                this.SetValue("HostVarParameters", value);
                this._HostVarParameters = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_HostVarParameters_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// Setting an algorithm also forces Authentication to SERVER_ENCRYPT, which is why this
        /// property, like the others, asks the grid to refresh all properties.
        /// </summary>
        [DisplayName("ClientEncAlg")]
		[ResDescription("IfxConnectionStringBuilder_ClientEncAlg")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string ClientEncAlg
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ClientEncAlg_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ClientEncAlg_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ClientEncAlg);
                }

                // Null, the initial and reset state, reads as "". PerformAction's Authentication
                // case tests this mapped length.
                return (this._ClientEncAlg != null ? this._ClientEncAlg : "");
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ClientEncAlg_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING, 
                            value
                    );
                }

                // An Authentication already set to anything other than SERVER_ENCRYPT blocks any
                // ClientEncAlg. With no Authentication set, or with SERVER_ENCRYPT, the assignment
                // proceeds.
                if (_Authentication != null )
                {
                    if ( ! _Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
                    {
                        if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                        {
                        // The error trace records the rejected ClientEncAlg value and the
                        // Authentication value that conflicts with it, each preceded by its
                        // keyword name.
                        IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_ClientEncAlg_ERROR,
                                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                                        "ClientEncAlg");
                        IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_Authentication_ERROR,
                                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                                        value);
                        IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_ClientEncAlg_ERROR,
                                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                                        "Authentication");
                        IfxTrace.PDData(IfxTraceId.ConnStrBuild_set_Authentication_ERROR,
                                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                                        this._Authentication);
                        }
                            
                        throw ADP.InvalidConnectionOption("ClientEncAlg");
                    }        
                }

                // The value is stored before Authentication is forced, so a null value throws in
                // SetValue before Authentication is touched.
                this.SetValue("ClientEncAlg", value);
                this._ClientEncAlg = value;

                // Forces Authentication in both the dictionary and the field without going through
                // the Authentication setter, so bManSet_Authentication is not set here. For
                // example, after ClientEncAlg = "AES" on a fresh builder, Remove("ClientEncAlg")
                // also removes the forced Authentication.
                SetValue("Authentication", "SERVER_ENCRYPT");
                _Authentication = "SERVER_ENCRYPT";

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ClientEncAlg_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// DelimIdent defaults to true, and Reset restores true.
        /// </summary>
        [DisplayName("DelimIdent")]
		[ResDescription("IfxConnectionStringBuilder_DelimIdent")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public bool DelimIdent {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_DelimIdent_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_DelimIdent_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._DelimIdent);
                }

                return (this._DelimIdent);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_DelimIdent_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                // Stored as "True" or "False" under "DelimIdent".
                this.SetValue("DelimIdent", value);
                this._DelimIdent = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_DelimIdent_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// executionMode is free text. It starts as "DYNAMIC", and Reset writes "DYNAMIC" again.
        /// </summary>
        [DisplayName("executionMode")]
        [ResDescription("IfxConnectionStringBuilder_executionMode")]
        [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string executionMode
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_executionMode_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_executionMode_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._executionMode);
                }

                return (this._executionMode);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_executionMode_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("executionMode", value);
                this._executionMode = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_executionMode_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// captureMode is free text. It starts as "OFF", and Reset writes "OFF" again.
        /// </summary>
        [DisplayName("captureMode")]
        [ResDescription("IfxConnectionStringBuilder_captureMode")]
        [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string captureMode
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_captureMode_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_captureMode_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._captureMode);
                }

                return (this._captureMode);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_captureMode_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("captureMode", value);
                this._captureMode = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_captureMode_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// pureQueryXML starts as "" and is stored without checks.
        /// </summary>
        [DisplayName("pureQueryXML")]
        [ResDescription("IfxConnectionStringBuilder_pureQueryXML")]
        [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string pureQueryXML
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_pureQueryXML_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_pureQueryXML_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._pureQueryXML);
                }

                return (this._pureQueryXML);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_pureQueryXML_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("pureQueryXML", value);
                this._pureQueryXML = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_pureQueryXML_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// traceFile is stored as given. The builder does not open or check the file.
        /// </summary>
        [DisplayName("traceFile")]
        [ResDescription("IfxConnectionStringBuilder_traceFile")]
        [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string traceFile
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_traceFile_ENTRY
                            );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_traceFile_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._traceFile);
                }

                return (this._traceFile);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_traceFile_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("traceFile", value);
                this._traceFile = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_traceFile_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// allowDynamicSQL defaults to false. From a connection string it accepts the same words as
        /// any bool keyword.
        /// </summary>
        [DisplayName("allowDynamicSQL")]
		[ResDescription("IfxConnectionStringBuilder_allowDynamicSQL")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public bool allowDynamicSQL {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_allowDynamicSQL_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_allowDynamicSQL_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._allowDynamicSQL);
                }

                return (this._allowDynamicSQL);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_allowDynamicSQL_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                // Stored as "True" or "False" under "allowDynamicSQL".
                this.SetValue("allowDynamicSQL", value);
                this._allowDynamicSQL = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_allowDynamicSQL_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// capturedOnly defaults to false, and Reset restores false.
        /// </summary>
        [DisplayName("capturedOnly")]
		[ResDescription("IfxConnectionStringBuilder_capturedOnly")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public bool capturedOnly {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_capturedOnly_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_capturedOnly_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._capturedOnly);
                }

                return (this._capturedOnly);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_capturedOnly_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("capturedOnly", value);
                this._capturedOnly = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_capturedOnly_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// enableDynamicSQLReplacement defaults to false, and Reset restores false.
        /// </summary>
        [DisplayName("enableDynamicSQLReplacement")]
		[ResDescription("IfxConnectionStringBuilder_enableDynamicSQLReplacement")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public bool enableDynamicSQLReplacement {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_enableDynamicSQLReplacement_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_enableDynamicSQLReplacement_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._enableDynamicSQLReplacement);
                }

                return (this._enableDynamicSQLReplacement);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_enableDynamicSQLReplacement_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("enableDynamicSQLReplacement", value);
                this._enableDynamicSQLReplacement = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_enableDynamicSQLReplacement_EXIT
                            );
                }

            }
        }
        
        /// <summary>
        /// maxNonParmSQL stores any int. -1 is the default and the reset value, and unlike
        /// QueryTimeout it can also be set explicitly.
        /// </summary>
        [DisplayName("maxNonParmSQL")]
		[ResDescription("IfxConnectionStringBuilder_maxNonParmSQL")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public int maxNonParmSQL {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_maxNonParmSQL_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_maxNonParmSQL_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._maxNonParmSQL);
                }

                return (this._maxNonParmSQL);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_maxNonParmSQL_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                // Stored as culture-formatted decimal text under "maxNonParmSQL".
                this.SetValue("maxNonParmSQL", value);
                this._maxNonParmSQL = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_maxNonParmSQL_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// The property stores text as given; only the indexer path upper-cases it.
        /// this["sqlLiteralSubstitution"] = "enable" stores "ENABLE", while sqlLiteralSubstitution
        /// = "enable" stores "enable".
        /// </summary>
        [DisplayName("sqlLiteralSubstitution")]
		[ResDescription("IfxConnectionStringBuilder_sqlLiteralSubstitution")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string sqlLiteralSubstitution {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_sqlLiteralSubstitution_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_sqlLiteralSubstitution_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._sqlLiteralSubstitution);
                }

                return (this._sqlLiteralSubstitution);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_sqlLiteralSubstitution_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("sqlLiteralSubstitution", value);
                this._sqlLiteralSubstitution = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_sqlLiteralSubstitution_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// traceLevel is free text with "OFF" as its default and reset value.
        /// </summary>
        [DisplayName("traceLevel")]
		[ResDescription("IfxConnectionStringBuilder_traceLevel")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string traceLevel {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_traceLevel_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_traceLevel_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._traceLevel);
                }

                return (this._traceLevel);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_traceLevel_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("traceLevel", value);
                this._traceLevel = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_traceLevel_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// propertiesGroupId starts as "" and is stored without checks.
        /// </summary>
        [DisplayName("propertiesGroupId")]
		[ResDescription("IfxConnectionStringBuilder_propertiesGroupId")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string propertiesGroupId {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_propertiesGroupId_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_propertiesGroupId_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._propertiesGroupId);
                }

                return (this._propertiesGroupId);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_propertiesGroupId_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("propertiesGroupId", value);
                this._propertiesGroupId = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_propertiesGroupId_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// pureQueryXmlRepository starts as "" and is stored without checks.
        /// </summary>
        [DisplayName("pureQueryXmlRepository")]
		[ResDescription("IfxConnectionStringBuilder_pureQueryXmlRepository")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string pureQueryXmlRepository {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_pureQueryXmlRepository_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_pureQueryXmlRepository_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._pureQueryXmlRepository);
                }

                return (this._pureQueryXmlRepository);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_pureQueryXmlRepository_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("pureQueryXmlRepository", value);
                this._pureQueryXmlRepository = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_pureQueryXmlRepository_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// repositoryRequired is held as text, not as a bool, so the builder does not interpret its
        /// value.
        /// </summary>
        [DisplayName("repositoryRequired")]
		[ResDescription("IfxConnectionStringBuilder_repositoryRequired")]
		[ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
        [RefreshProperties(RefreshProperties.All)]
        public string repositoryRequired {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_repositoryRequired_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_repositoryRequired_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._repositoryRequired);
                }

                return (this._repositoryRequired);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_repositoryRequired_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("repositoryRequired", value);
                this._repositoryRequired = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_repositoryRequired_EXIT
                            );
                }

            }
        }
        /// <summary>
        /// CodePage stores any int. 0 is the default and the reset value.
        /// </summary>
        [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("CodePage")]
        [ResDescription("IfxConnectionStringBuilder_CodePage")]
        public int 
        CodePage
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_CodePage_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_CodePage_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._CodePage);
                }

                return (this._CodePage);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_CodePage_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                // Stored as decimal text under "CodePage". A connection-string value must parse as
                // an Int32.
                this.SetValue("CodePage", value);
                this._CodePage = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_CodePage_EXIT
                            );
                }

            }
        }
        
        /// <summary>
        /// WalletID is plain text, and its value appears in traces.
        /// </summary>
        [DisplayName("WalletID")]
		[ResDescription("IfxConnectionStringBuilder_WalletID")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string WalletID
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_WalletID_ENTRY
                            );
                }
                
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_WalletID_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._WalletID);
                }

                return (this._WalletID);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_WalletID_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                            );
                }

                this.SetValue("WalletID", value);
                this._WalletID = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_WalletID_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// WalletPwd traces show "******" for both get and set, and PerformAction also masks it in
        /// its entry trace.
        /// </summary>
        [DisplayName("WalletPwd")]
		[ResDescription("IfxConnectionStringBuilder_WalletPwd")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string WalletPwd
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_WalletPwd_ENTRY
                            );
                }
                
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_WalletPwd_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******");
                }

                // The stored value is returned as is. Only the trace output is masked.
                return (this._WalletPwd);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_WalletPwd_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******"
                            );
                }

                this.SetValue("WalletPwd", value);
                this._WalletPwd = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_WalletPwd_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Also reachable as "Trusted Context System User ID" or "tcsuid" in connection strings,
        /// but written back under "TrustedContextSystemUserID".
        /// </summary>
        [DisplayName("TrustedContextSystemUserID")]
		[ResDescription("IfxConnectionStringBuilder_TrustedContextSystemUserID")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string TrustedContextSystemUserID
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_TrustedContextSystemUserID_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_TrustedContextSystemUserID_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._TrustedContextSystemUserID);
                }

                return (this._TrustedContextSystemUserID);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_TrustedContextSystemUserID_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                            );
                }

                this.SetValue("TrustedContextSystemUserID", value);
                this._TrustedContextSystemUserID = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_TrustedContextSystemUserID_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// PasswordPropertyText masks the value in a property grid, and traces show "******".
        /// Aliases include "tcspwd".
        /// </summary>
        [DisplayName("TrustedContextSystemPassword")]
        [PasswordPropertyText(true)]
		[ResDescription("IfxConnectionStringBuilder_TrustedContextSystemPassword")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string TrustedContextSystemPassword
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_TrustedContextSystemPassword_ENTRY
                            );
                }
                
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_TrustedContextSystemPassword_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******");
                }

                return (this._TrustedContextSystemPassword);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_TrustedContextSystemPassword_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******"
                            );
                }

                this.SetValue("TrustedContextSystemPassword", value);
                this._TrustedContextSystemPassword = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_TrustedContextSystemPassword_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid but accepted from connection strings under three
        /// spellings, including "tcurn".
        /// </summary>
        [Browsable(false)]
        [DisplayName("TrustedContextUserRegistryName")]
		[ResDescription("IfxConnectionStringBuilder_TrustedContextUserRegistryName")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string TrustedContextUserRegistryName
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_TrustedContextUserRegistryName_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_TrustedContextUserRegistryName_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._TrustedContextUserRegistryName);
                }

                return (this._TrustedContextUserRegistryName);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_TrustedContextUserRegistryName_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                            );
                }

                this.SetValue("TrustedContextUserRegistryName", value);
                this._TrustedContextUserRegistryName = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_TrustedContextUserRegistryName_EXIT
                            );
                }
            }
        }
        
        /// <summary>
        /// Security is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("Security")]
		[ResDescription("IfxConnectionStringBuilder_Security")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string Security
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(IfxTraceId.ConnStrBuild_get_Security_ENTRY);
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(IfxTraceId.ConnStrBuild_get_Security_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._Security);
                }

                return (this._Security);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(IfxTraceId.ConnStrBuild_set_Security_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value);
                }

                this.SetValue("Security", value);
                this._Security = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(IfxTraceId.ConnStrBuild_set_Security_EXIT);
                }
            }
        }

        /// <summary>
        /// SSLClientKeystoredb is stored as given, with no check on the path.
        /// </summary>
        [DisplayName("SSLClientKeystoredb")]
		[ResDescription("IfxConnectionStringBuilder_SSLClientKeystoredb")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientKeystoredb
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_SSLClientKeystoredb_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SSLClientKeystoredb_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._SSLClientKeystoredb);
                }

                return (this._SSLClientKeystoredb);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SSLClientKeystoredb_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("SSLClientKeystoredb", value);
                this._SSLClientKeystoredb = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SSLClientKeystoredb_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// SSLClientKeystash is stored as given, with no check on the path.
        /// </summary>
        [DisplayName("SSLClientKeystash")]
		[ResDescription("IfxConnectionStringBuilder_SSLClientKeystash")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientKeystash
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_SSLClientKeystash_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SSLClientKeystash_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._SSLClientKeystash);
                }

                return (this._SSLClientKeystash);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SSLClientKeystash_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("SSLClientKeystash", value);
                this._SSLClientKeystash = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SSLClientKeystash_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// SSLClientLabel is plain text with "" as its default and reset value.
        /// </summary>
        [DisplayName("SSLClientLabel")]
		[ResDescription("IfxConnectionStringBuilder_SSLClientLabel")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientLabel
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_SSLClientLabel_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SSLClientLabel_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._SSLClientLabel);
                }

                return (this._SSLClientLabel);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SSLClientLabel_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("SSLClientLabel", value);
                this._SSLClientLabel = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SSLClientLabel_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// Traces show "******" for this value, and PerformAction masks it as one of its five
        /// secret keywords.
        /// </summary>
        [ResDescription("IfxConnectionStringBuilder_SSLClientKeystoreDBPassword")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [DisplayName("SSLClientKeystoreDBPassword")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientKeystoreDBPassword
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_SSLClientKeystoreDBPassword_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SSLClientKeystoreDBPassword_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******");
                }

                return (this._SSLClientKeystoreDBPassword);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SSLClientKeystoreDBPassword_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******"
                    );
                }

                this.SetValue("SSLClientKeystoreDBPassword", value);
                this._SSLClientKeystoreDBPassword = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SSLClientKeystoreDBPassword_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// ConcurrentAccessResolution is free text with "" as its default and reset value.
        /// </summary>
        [ResDescription("IfxConnectionStringBuilder_ConcurrentAccessResolution")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("ConcurrentAccessResolution")]
        [RefreshProperties(RefreshProperties.All)]
        public string ConcurrentAccessResolution
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ConcurrentAccessResolution_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ConcurrentAccessResolution_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ConcurrentAccessResolution);
                }

                return (this._ConcurrentAccessResolution);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ConcurrentAccessResolution_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ConcurrentAccessResolution", value);
                this._ConcurrentAccessResolution = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ConcurrentAccessResolution_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// StatementConcentrator is limited to a short fixed set of values.
        /// </summary>
        [DisplayName("StatementConcentrator")]
        [ResDescription("IfxConnectionStringBuilder_StatementConcentrator")]
        [RefreshProperties(RefreshProperties.All)]
        [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        public String StatementConcentrator
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_StatementConcentrator_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_StatementConcentrator_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._StatementConcentrator);
                }

                return (this._StatementConcentrator);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_StatementConcentrator_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                // Accepts exactly "off", "literals" or "", compared case-insensitively under the
                // current culture; null and any other text throw. For example, "LITERALS" passes
                // and is stored as written, while "on" throws.
                if (value == null || !(value.Equals("off", StringComparison.CurrentCultureIgnoreCase) || 
                                      (value.Equals("literals", StringComparison.CurrentCultureIgnoreCase) || 
                                      (value.Length == 0))))
                {
                    throw ADP.InvalidConnectionOption("StatementConcentrator");
                }

                this.SetValue("StatementConcentrator", value);
                this._StatementConcentrator = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_StatementConcentrator_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// DisableCursorHold defaults to false, and Reset restores false.
        /// </summary>
        [DisplayName("DisableCursorHold")]
		[ResDescription("IfxConnectionStringBuilder_DisableCursorHold")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public bool DisableCursorHold
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_DisableCursorHold_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_DisableCursorHold_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._DisableCursorHold);
                }

                return (this._DisableCursorHold);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_DisableCursorHold_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                this.SetValue("DisableCursorHold", value);
                this._DisableCursorHold = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_DisableCursorHold_EXIT);
                }
            }
        }

        /// <summary>
        /// RetrieveXmlInBinaryFormat defaults to false, and Reset restores false.
        /// </summary>
        [DisplayName("RetrieveXmlInBinaryFormat")]
        [ResDescription("IfxConnectionStringBuilder_RetrieveXmlInBinaryFormat")]
        [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public bool RetrieveXmlInBinaryFormat
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_RetrieveXmlInBinaryFormat_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_RetrieveXmlInBinaryFormat_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._RetrieveXmlInBinaryFormat);
                }

                return (this._RetrieveXmlInBinaryFormat);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_RetrieveXmlInBinaryFormat_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value);
                }

                this.SetValue("RetrieveXmlInBinaryFormat", value);
                this._RetrieveXmlInBinaryFormat= value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_RetrieveXmlInBinaryFormat_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// SkipSynonymProcessing defaults to true, and Reset restores true, so removing the keyword
        /// does not turn it off.
        /// </summary>
        [DisplayName("SkipSynonymProcessing")]
		[ResDescription("IfxConnectionStringBuilder_SkipSynonymProcessing")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public bool SkipSynonymProcessing
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_SkipSynonymProcessing_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SkipSynonymProcessing_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._SkipSynonymProcessing);
                }

                return (this._SkipSynonymProcessing);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SkipSynonymProcessing_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                this.SetValue("SkipSynonymProcessing", value);
                this._SkipSynonymProcessing = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SkipSynonymProcessing_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// DB2Explain accepts only a fixed list of words. It has no category attribute, unlike most
        /// properties.
        /// </summary>
        [DisplayName("DB2Explain")]
		[ResDescription("IfxConnectionStringBuilder_DB2Explain")]
		[RefreshProperties(RefreshProperties.All)]
        public String DB2Explain
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_DB2Explain_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_DB2Explain_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._DB2Explain);
                }

                return (this._DB2Explain);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_DB2Explain_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                // Allowed values are "off", "snapshot", "table", "snapshotandtable" and "",
                // matched case-insensitively. For example, "SnapshotAndTable" passes, while "both"
                // or null throws before storage.
                if (value == null || !(value.Equals("off", StringComparison.CurrentCultureIgnoreCase) || 
                                      (value.Equals("snapshot", StringComparison.CurrentCultureIgnoreCase) || 
                                      (value.Equals("table", StringComparison.CurrentCultureIgnoreCase) ||
                                      (value.Equals("snapshotandtable", StringComparison.CurrentCultureIgnoreCase) ||
                                       (value.Length == 0))))))
                {
                    throw ADP.InvalidConnectionOption("DB2Explain");
                }

                this.SetValue("DB2Explain", value);
                this._DB2Explain = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_DB2Explain_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// ClientAccountingString is free text. Its ResDescription key is shared with a
        /// connection-level resource name.
        /// </summary>
        [DisplayName("ClientAccountingString")]
        [ResDescription("IfxConnection_ClientAccountingInformation")]
        [RefreshProperties(RefreshProperties.All)]
        public String ClientAccountingString
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ClientAccountingString_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ClientAccountingString_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ClientAccountingString);
                }

                return (this._ClientAccountingString);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ClientAccountingString_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ClientAccountingString", value);
                this._ClientAccountingString = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ClientAccountingString_EXIT
                            );
                }
            }
        }        

        /// <summary>
        /// ClientApplicationName is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("ClientApplicationName")]
        [ResDescription("IfxConnection_ClientApplicationInformation")]
        [RefreshProperties(RefreshProperties.All)]
        public String ClientApplicationName
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ClientApplicationName_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ClientApplicationName_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ClientApplicationName);
                }

                return (this._ClientApplicationName);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ClientApplicationName_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ClientApplicationName", value);
                this._ClientApplicationName = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ClientApplicationName_EXIT
                            );
                }
            }
        }        

        /// <summary>
        /// ClientUserID is its own keyword, separate from "User ID"; setting one does not affect
        /// the other.
        /// </summary>
        [DisplayName("ClientUserID")]
        [ResDescription("IfxConnection_ClientUser")]
        [RefreshProperties(RefreshProperties.All)]
        public String ClientUserID
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ClientUserID_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ClientUserID_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ClientUserID);
                }

                return (this._ClientUserID);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ClientUserID_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ClientUserID", value);
                this._ClientUserID = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ClientUserID_EXIT
                            );
                }
            }
        }        

        /// <summary>
        /// ClientWorkstationName is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("ClientWorkstationName")]
        [ResDescription("IfxConnection_ClientWorkStation")]
        [RefreshProperties(RefreshProperties.All)]
        public String ClientWorkstationName
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ClientWorkstationName_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ClientWorkstationName_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ClientWorkstationName);
                }

                return (this._ClientWorkstationName);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ClientWorkstationName_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ClientWorkstationName", value);
                this._ClientWorkstationName = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ClientWorkstationName_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// ProgramId is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("ProgramId")]
        [ResDescription("IfxConnection_ClientProgramID")]
        [RefreshProperties(RefreshProperties.All)]
        public String ProgramId
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ProgramId_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ProgramId_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ProgramId);
                }

                return (this._ProgramId);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ProgramId_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ProgramId", value);
                this._ProgramId = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ProgramId_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// ProgramName is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("ProgramName")]
        [ResDescription("IfxConnection_ClientProgramName")]
        [RefreshProperties(RefreshProperties.All)]
        public String ProgramName
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ProgramName_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ProgramName_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ProgramName);
                }

                return (this._ProgramName);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ProgramName_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ProgramName", value);
                this._ProgramName = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ProgramName_EXIT
                            );
                }
            }
        }
        
        /// <summary>
        /// Write-only, because there is no getter. Code reads the value through
        /// this["SessionTimeZone"], which returns _SessionTimeZone.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResDescription("IfxConnectionStringBuilder_SessionTimeZone")]
        [DisplayName("SessionTimeZone")]
        public String SessionTimeZone
        {
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SessionTimeZone_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }
                
                // Null, or any text that IfxDateTimeOffset.IsValidOffset rejects, throws before
                // storage. The "" default is never validated.
                if ( value == null
                     ||
                     !IfxDateTimeOffset.IsValidOffset ( value ))
                    {
                      throw ADP.InvalidConnectionOption("SessionTimeZone");
        }
                
                this.SetValue("SessionTimeZone", value);
                this._SessionTimeZone = value;

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() )
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SessionTimeZone_EXIT
                            );
                }
            }
        }        

        /// <summary>
        /// Hidden from the property grid and from designer code serialization. Unlike the other
        /// properties, it writes no trace.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
        public String InternalProperty9
        {
            get
            {
                return _InternalProperty9;
            }
            set
            {
                // SetValue still rejects null, as for every string property.
                this.SetValue("InternalProperty9", value);
                this._InternalProperty9 = value;
            }        
        }        

        /// <summary>
        /// CurrentSQLID is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("CurrentSQLID")]
        [ResDescription("IfxConnectionStringBuilder_CurrentSQLID")]
        [RefreshProperties(RefreshProperties.All)]
        public String CurrentSQLID
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_CurrentSQLID_ENTRY
                            );
                }
        
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_CurrentSQLID_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._CurrentSQLID);
                }

                return (this._CurrentSQLID);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_CurrentSQLID_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("CurrentSQLID", value);
                this._CurrentSQLID = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_CurrentSQLID_EXIT
                            );
                }
            }
        }        

        /// <summary>
        /// FitHighPrecisionType is exposed as text but held internally as a
        /// CS_FitHighPrecisionType.
        /// </summary>
        [DisplayName("FitHighPrecisionType")]
        [ResDescription("IfxConnectionStringBuilder_FitHighPrecisionType")]
        [RefreshProperties(RefreshProperties.All)]
        public string FitHighPrecisionType
        {
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_FitHighPrecisionType_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                // The dictionary keeps the string as supplied, while the field holds the value
                // from nmpUtils.FitHighPrecisionType_SetStringKeyValue. Reads convert it back with
                // the matching Get helper.
                this.SetValue("FitHighPrecisionType", value);
                this._FitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_FitHighPrecisionType_EXIT);
                }
            }
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_FitHighPrecisionType_ENTRY
                            );
                }

                // The string returned is the Get helper's rendering of the stored enum, not the
                // text that was originally assigned.
                String val = nmpUtils.FitHighPrecisionType_GetStringKeyValue(this._FitHighPrecisionType);

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_FitHighPrecisionType_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            val);
                }

                return val;
            }

        }        

        /// <summary>
        /// TargetPrincipal is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("TargetPrincipal")]
		        [ResDescription("IfxConnectionStringBuilder_TargetPrincipal")]
        [RefreshProperties(RefreshProperties.All)]
	       public String TargetPrincipal
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_TargetPrincipal_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_TargetPrincipal_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._TargetPrincipal);
                }

                return (this._TargetPrincipal);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_TargetPrincipal_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("TargetPrincipal", value);
                this._TargetPrincipal = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_TargetPrincipal_EXIT
                            );
                }
            }
        }        

        /// <summary>
        /// RetryParameterBindingOnError defaults to true. It carries no description or category
        /// attribute.
        /// </summary>
        [DisplayName("RetryParameterBindingOnError")]
        [RefreshProperties(RefreshProperties.All)]
        public bool RetryParameterBindingOnError
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_RetryParameterBindingOnError_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_RetryParameterBindingOnError_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._RetryParameterBindingOnError );
                }

                return (this._RetryParameterBindingOnError);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_RetryParameterBindingOnError_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                // Stored as "True" or "False" under "RetryParameterBindingOnError".
                this.SetValue("RetryParameterBindingOnError", value );
                this._RetryParameterBindingOnError = value ;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit( IfxTraceId.ConnStrBuild_set_RetryParameterBindingOnError_EXIT);
                }
            }
        }        


        /// <summary>
        /// ConnectNodeNumber stores any int, with 0 as its default and reset value.
        /// </summary>
        [DisplayName("ConnectNodeNumber")]
        [ResDescription("IfxConnectionStringBuilder_ConnectNodeNumber")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConnectNodeNumber
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ConnectNodeNumber_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ConnectNodeNumber_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            this._ConnectNodeNumber
                            );
                }

                return (this._ConnectNodeNumber);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ConnectNodeNumber_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_INT32,
                            value
                    );
                }

                this.SetValue("ConnectNodeNumber", value);
                this._ConnectNodeNumber = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ConnectNodeNumber_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// CurrentPackageSet is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("CurrentPackageSet")]
        [ResDescription("IfxConnectionStringBuilder_CurrentPackageSet")]
        [RefreshProperties(RefreshProperties.All)]
        public string CurrentPackageSet
        {
            get
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_CurrentPackageSet_ENTRY
                            );
                }

                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_CurrentPackageSet_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._CurrentPackageSet
                            );
                }

                return (this._CurrentPackageSet);
            }
            set
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_CurrentPackageSet_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("CurrentPackageSet", value);
                this._CurrentPackageSet = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_CurrentPackageSet_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// PasswordPropertyText masks NewPWD in a property grid, and traces show "******" for both
        /// get and set.
        /// </summary>
        [DisplayName("NewPWD")]
        [ResDescription("IfxConnectionStringBuilder_NewPWD")]
        [PasswordPropertyText(true)]
        [RefreshProperties(RefreshProperties.All)]
        public String NewPWD
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_NewPWD_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_NewPWD_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******"
                            );
                }

                return (this._NewPWD);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_NewPWD_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            "******"
                            );
                }

                this.SetValue("NewPWD", value);
                this._NewPWD = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_NewPWD_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// EnableEFCaseSensitivity defaults to false, and Reset restores false.
        /// </summary>
        [DisplayName("EnableEFCaseSensitivity")]
		[ResDescription("IfxConnectionStringBuilder_EnableEFCaseSensitivity")]
		[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
        [RefreshProperties(RefreshProperties.All)]
        public bool EnableEFCaseSensitivity
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_EnableEFCaseSensitivity_ENTRY
                            );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_EnableEFCaseSensitivity_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            this._EnableEFCaseSensitivity);
                }

                return (this._EnableEFCaseSensitivity);
            }
            set 
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_EnableEFCaseSensitivity_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            value
                    );
                }

                this.SetValue("EnableEFCaseSensitivity", value);
                this._EnableEFCaseSensitivity = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_EnableEFCaseSensitivity_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// ClientCorrelationToken is free text with "" as its default and reset value.
        /// </summary>
        [DisplayName("ClientCorrelationToken")]
        [ResDescription("IfxConnectionStringBuilder_ClientCorrelationToken")]
        [RefreshProperties(RefreshProperties.All)]
        public string ClientCorrelationToken
        {
            get
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_ClientCorrelationToken_ENTRY
                            );
                }

                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_ClientCorrelationToken_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._ClientCorrelationToken
                            );
                }

                return (this._ClientCorrelationToken);
            }
            set
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_ClientCorrelationToken_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("ClientCorrelationToken", value);
                this._ClientCorrelationToken = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_ClientCorrelationToken_EXIT
                            );
                }
            }
        }

        /// <summary>
        /// CurrentFunctionPath is stored as one string, and the builder does not split it.
        /// </summary>
        [DisplayName("CurrentFunctionPath")]
        [ResDescription("IfxConnectionStringBuilder_CurrentFunctionPath")]
        [RefreshProperties(RefreshProperties.All)]
        public string CurrentFunctionPath
        {
            get
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_CurrentFunctionPath_ENTRY
                            );
                }

                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_CurrentFunctionPath_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._CurrentFunctionPath
                            );
                }

                return (this._CurrentFunctionPath);
            }
            set
            {
                if ( !Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_CurrentFunctionPath_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("CurrentFunctionPath", value);
                this._CurrentFunctionPath = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_CurrentFunctionPath_EXIT
                            );
                }
            }
        }
        /// <summary>
        /// SSLServerCertificate is stored as given. The builder does not load or check the
        /// certificate.
        /// </summary>
        [DisplayName("SSLServerCertificate")]
		[ResDescription("IfxConnectionStringBuilder_SSLServerCertificate")]
		[ResCategory("IfxConnectionStringBuilder_Category_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLServerCertificate
        {	
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_get_SSLServerCertificate_ENTRY
                        );
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_SSLServerCertificate_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._SSLServerCertificate);
                }

                return (this._SSLServerCertificate);
            }
            set
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_SSLServerCertificate_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("SSLServerCertificate", value);
                this._SSLServerCertificate = value;
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_SSLServerCertificate_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// Db2dumpSQLCodes is held as text, with "" as its default and reset value.
        /// </summary>
        [DisplayName("Db2dumpSQLCodes")]
        [ResDescription("IfxConnectionStringBuilder_Db2dumpSQLCodes")]
        [RefreshProperties(RefreshProperties.All)]
        public string Db2dumpSQLCodes
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_get_Db2dumpSQLCodes_ENTRY
                        );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Db2dumpSQLCodes_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._Db2dumpSQLCodes);
                }

                return (this._Db2dumpSQLCodes);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Db2dumpSQLCodes_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("Db2dumpSQLCodes", value);
                this._Db2dumpSQLCodes = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Db2dumpSQLCodes_EXIT
                            );
                }

            }
        }

        /// <summary>
        /// Db2DumpSQLCodesInterval is held as text rather than as a number, so the builder does not
        /// validate it.
        /// </summary>
        [DisplayName("Db2DumpSQLCodesInterval")]
		[ResDescription("IfxConnectionStringBuilder_Db2DumpSQLCodesInterval")]
        [RefreshProperties(RefreshProperties.All)]
        public string Db2DumpSQLCodesInterval
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_get_Db2DumpSQLCodesInterval_ENTRY
                        );
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Db2DumpSQLCodesInterval_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            this._Db2DumpSQLCodesInterval);
                }

                return (this._Db2DumpSQLCodesInterval);
            }
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_set_Db2DumpSQLCodesInterval_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value
                    );
                }

                this.SetValue("Db2DumpSQLCodesInterval", value);
                this._Db2DumpSQLCodesInterval = value;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_set_Db2DumpSQLCodesInterval_EXIT
                            );
                }

            }
        }

        /* External members */
        public override bool Remove(string keyword)
        {
            // Removes a keyword under any accepted alias. It drops the canonical base entry,
            // resets the field to its default, and keeps Authentication and ClientEncAlg
            // consistent by removing one when the other goes.
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_Remove_ENTRY,
                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        keyword);
            }

            // A null keyword is rejected through ADP.CheckArgumentNull before any lookup.
            ADP.CheckArgumentNull(keyword, "keyword");
            Keywords index;
            bool removed = false;
            // Unknown keywords return false without touching the base dictionary. The alias lookup
            // ignores case.
            if (_keywords.TryGetValue(keyword, out index))
            {
                // Removing Authentication by name clears the explicit-choice flag first, so the
                // ClientEncAlg check below and later removals treat Authentication as not chosen
                // explicitly.
                if (keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication))
                    this.bManSet_Authentication = false;
                    
                // The base entry is removed under its canonical spelling, so Remove("uid") deletes
                // the "User ID" entry that the UserID setter stored.
                base.Remove(_validKeywords[(int)index]);
                // Reset touches only the field. The base removal above is what takes the keyword
                // out of ConnectionString.
                Reset(index);
                // Dropping ClientEncAlg also drops an Authentication it forced, as long as
                // Authentication was not set explicitly. The recursive call ends because
                // ClientEncAlg is already null by then, so Remove("Authentication") does not come
                // back here.
                if ( keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.ClientEncAlg)
                        &&
                     !this.bManSet_Authentication)
                {
                    if (this._Authentication != null)
                        this.Remove("Authentication");
                }
                // Dropping Authentication while an algorithm is set also drops ClientEncAlg. In
                // the nested call _Authentication is already null, so the chain stops after one
                // step.
                if ( keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication)
                     &&
                     this._ClientEncAlg != null )
                {
                    this.Remove("ClientEncAlg");
                }

                // Set to true whenever the alias was recognized, even if the base dictionary had
                // no entry to remove.
                removed = true;
            }

            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDExit(
                        IfxTraceId.ConnStrBuild_Remove_EXIT, 
                        IfxTrace.TRACE_DATA_FORMAT_BOOLEAN, 
                        removed
                        );
            }

            return removed;
        }

        public override bool ShouldSerialize(string keyword)
        {
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_ShouldSerialize_ENTRY,
                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        keyword);
            }

            ADP.CheckArgumentNull(keyword, "keyword");
            Keywords index;
            bool serialize = false;
            // Only keywords with a base entry are serialized. A field still at its untouched
            // default returns false here, even though the getter reports a value for it.
            if (_keywords.TryGetValue(keyword, out index))
            {
                // serialize if the value was set by configuration.
                if (base.ShouldSerialize(_validKeywords[(int)index]))
                {
                    serialize = true;
                }
            }

            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDExit(
                        IfxTraceId.ConnStrBuild_ShouldSerialize_EXIT, 
                        IfxTrace.TRACE_DATA_FORMAT_BOOLEAN, 
                        serialize
                        );
            }

            return serialize;
        }

        public override bool TryGetValue(string keyword, out object value)
        {
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_TryGetValue_ENTRY,
                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        keyword,
                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        null);
            }
            
            // Unlike the base class, success means the keyword name is known, not that it was set:
            // every recognized alias yields true with the field value, defaults included.
            bool found = false;
            value = null;
            if (keyword != null)
            {
				// Surrounding whitespace is trimmed before lookup, so " pwd " finds Password.
				keyword = keyword.Trim();
            }

            Keywords index;
            if (_keywords.TryGetValue(keyword, out index))
            {
                // The value comes from the typed field through GetKeywordValue, not from the base
                // dictionary, so it has the field's type: a boxed int for Connect Timeout, a
                // string for Database.
                value = this.GetKeywordValue(index);
                found = true;
            }

            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDExit(
			        IfxTraceId.ConnStrBuild_TryGetValue_EXIT,
			        IfxTrace.TRACE_DATA_FORMAT_BOOLEAN, 
			        found);
            }
            return found;
        }

        public override bool IsFixedSize
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_IsFixedSize_ENTRY
                            );
                }
                
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_IsFixedSize_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
                            true);
                }

                // Reports true because the key set is the fixed list of recognized keywords.
                // Unknown names are rejected rather than added.
                return true;
            }
        }

        public override ICollection Keys
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Keys_ENTRY
                            );
                }

                // Built once, kept in a static field and shared by all instances, so it lists all
                // 87 canonical names whether or not they are set. Double-checked locking on
                // _keysCollnLockObj keeps concurrent first calls from building it twice.
                if (_keysCollection == null)
                { 
                    lock (_keysCollnLockObj)
                    {
                        if (_keysCollection == null)
                        {
                            // The names come straight from _validKeywords, in enum order, so
                            // position i in Keys matches position i in Values.
                            StringCollection coll = new StringCollection();
                            coll.AddRange(_validKeywords);
                            _keysCollection = coll;
                        }
                    }
                }
            
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Keys_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            _keysCollection);
                }

                // The same collection object is returned on every call.
                return _keysCollection;
            }
        }
        /// <summary>
        /// Stays null until the first Keys read. Being static, it is shared across all builders.
        /// </summary>
        private static StringCollection _keysCollection = null;

        /// <summary>
        /// The lock object that serializes the first build of _keysCollection.
        /// </summary>
        private static readonly object _keysCollnLockObj = new object();

        public override ICollection Values
        {
            get
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_get_Values_ENTRY
                            );
                }

                // Rebuilt on each call with one entry per canonical keyword, in the same order as
                // Keys, with defaults for unset keywords. For example, a fresh builder yields ""
                // first, for Database, and true at position 12, for Pooling.
                ArrayList values = new ArrayList();
                for (int i = 0; i < _validKeywords.Length; i++)
                {
                    values.Add(this.GetKeywordValue((Keywords)i));
                }

                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_get_Values_EXIT);
                }
                return values;
            }
        }

        ///
        /// checks to see if connection string contains a particular key
        ///
        public override bool ContainsKey(string keyword)
        {
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_ContainsKey_ENTRY,
				        IfxTrace.TRACE_DATA_FORMAT_STRING,
				        keyword);
            }

            ADP.CheckArgumentNull(keyword, "keyword");

            // Answers whether the name is a recognized alias, not whether a value was set, so
            // ContainsKey("uid") is true on an empty builder.
            bool retVal =  _keywords.ContainsKey(keyword);

            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDExit(
                        IfxTraceId.ConnStrBuild_ContainsKey_EXIT,
				        IfxTrace.TRACE_DATA_FORMAT_BOOLEAN,
				        retVal);
            }

            return retVal;
        }

        public override void Clear()
        {
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_Clear_ENTRY
                        );
            }

            // Empties the base dictionary first, then restores the fields. Clearing the flag means
            // a later ClientEncAlg removal treats Authentication as not chosen explicitly.
            base.Clear();
            this.bManSet_Authentication = false;
            // Skipped while the constructor is parsing, because the fields still hold their
            // initializers then. After construction the same Clear runs whenever ConnectionString
            // is reassigned, so keywords missing from the new string return to their defaults.
            if (this._bDoneConstructor)
            {
                for (int i = 0; i < _validKeywords.Length; ++i)
                {
                    // Each index goes through PerformAction's Reset branch. An enum value without
                    // a case there would make Clear throw from the default branch.
                    this.Reset((Keywords)i);
                }
            }
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDExit(
                        IfxTraceId.ConnStrBuild_Clear_EXIT
                        );
            }
        }

        /* Internal members */

        private void Reset(Keywords index)
        {
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_Reset_ENTRY,
				        IfxTrace.TRACE_DATA_FORMAT_STRING, index);
            }

            // Passes null because the Reset branch ignores the value. The base dictionary is left
            // unchanged here.
            this.PerformAction(index, null, ActionType.Reset);

            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDExit(
                        IfxTraceId.ConnStrBuild_Reset_EXIT
                        );
            }
        }

        private object GetKeywordValue(Keywords index)
        {
            // Reads never change state. The result is the field's value, with null strings mapped
            // to "" in the cases that do so.
            return PerformAction(index, null, ActionType.GetKeywordValue);
        }

        private object PerformAction(Keywords index, object value, ActionType action)
        {
            // setValue is used only for tracing. The value passed to the setters is still value.
            object setValue = value;
            
            // These five keywords are traced as "******" whatever the action. For Get and Reset
            // the value is null anyway, so the masking matters only on set.
            if ( index == Keywords.Password 
                ||
                index == Keywords.TrustedContextSystemPassword
                ||
                index == Keywords.NewPWD
                ||
                index == Keywords.WalletPwd
                ||
                index == Keywords.SSLClientKeystoreDBPassword
                )
            {
                setValue = "******";
            }


            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_PerformAction_ENTRY,
				        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        index.ToString(),
				        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        setValue,
				        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        action.ToString());
            }

            try
            {

                // Every case has the same three branches. SetKeyword converts the value and
                // assigns it through the property, so validation and the base write happen in one
                // place. GetKeywordValue returns the field. Reset writes the default that matches
                // the field initializer.
                switch (index)
                {
                    case Keywords.Database: // Database (public properties)
                        if (action == ActionType.SetKeyword)
                        {
                            // ConvertToString throws for null, but the indexer has already sent
                            // null values to Remove, so this path only sees non-null values.
                            this.Database = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            // Database reads as "" when unset, matching the property getter.
                            return this._Database != null ? this._Database : "";
                        }
                        else
                        {
                            // Reset clears only the field. Callers that need the keyword gone from
                            // ConnectionString remove the base entry themselves, as Remove and
                            // Clear do.
                            this._Database = null;
                        }
                        break;
				    case Keywords.User_ID: // UserID
                        if (action == ActionType.SetKeyword)
                        {
						    // UserID writes its base entry under "User ID", the canonical name for
						    // this ordinal.
						    this.UserID = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._UserID != null ? this._UserID : "";
                        }
                        else
                        {
                            this._UserID = null;
                        }
					    break;
                    case Keywords.Password: // Password
                        if (action == ActionType.SetKeyword)
                        {
                            // Password values from a connection string arrive here as text and are
                            // stored under "Password".
                            this.Password = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            // The raw field is returned, unmasked; only the trace was masked.
                            return this._Password != null ? this._Password : "";
                        }
                        else
                        {
                            this._Password = null;
                        }
                        break;
                    case Keywords.Server: // Server
                        if (action == ActionType.SetKeyword)
                        {
                            // Server is converted to text with ConvertToString, so a non-string
                            // object is formatted under the current culture.
                            this.Server = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Server != null ? this._Server : "";
                        }
                        else
                        {
                            this._Server = null;
                        }
                        break;
                    case Keywords.Pooling: // Pooling
                        if (action == ActionType.SetKeyword)
                        {
                            // ConvertToBoolean accepts bools, the ints 0 and 1, and the words
                            // yes/no, true/false, on/off and 1/0, so "Pooling=no" turns pooling
                            // off.
                            this.Pooling = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Pooling;
                        }
                        else
                        {
                            // Restores true, matching the field initializer.
                            this._Pooling = true;
                        }
                        break;
                    case Keywords.MinPoolSize: // MinPoolSize
                        if (action == ActionType.SetKeyword)
                        {
                            // ConvertToInt32 parses text under the current culture. "10" becomes
                            // 10 and "abc" throws FormatException, and then the setter rejects
                            // negatives.
                            this.MinPoolSize = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._MinPoolSize);
                        }
                        else
                        {
                            this._MinPoolSize = 0;
                        }
                        break;
                    case Keywords.MaxPoolSize: // Max Pool Size
                        if (action == ActionType.SetKeyword)
                        {
                            // Values such as "3000000000" overflow Int32 during conversion and
                            // never reach the setter's sign check.
                            this.MaxPoolSize = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._MaxPoolSize);
                        }
                        else
                        {
                            this._MaxPoolSize = 0;
                        }
                        break;
                    case Keywords.ConnectionReset: // Connection Reset
                        if (action == ActionType.SetKeyword)
                        {
                            // Accepts the same boolean words as Pooling. An int other than 0 or 1
                            // throws an argument exception.
                            this.ConnectionReset = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ConnectionReset;
                        }
                        else
                        {
                            this._ConnectionReset = false;
                        }
                        break;
                    case Keywords.ConnectionLifetime: // Connection Lifetime
                        if (action == ActionType.SetKeyword)
                        {
                            // For example, "-1" converts to -1 and passes the setter, while "-2"
                            // converts and then throws in the setter.
                            this.ConnectionLifeTime = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ConnectionLifetime;
                        }
                        else
                        {
                            // 60 matches the field initializer, so Remove("Connection Lifetime")
                            // returns the lifetime to 60.
                            this._ConnectionLifetime = 60;
                        }
                        break;
                    case Keywords.Enlist: // Enlist
                        if (action == ActionType.SetKeyword)
                        {
                            // Enlist is hidden from the grid but fully settable here.
                            this.Enlist = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Enlist;
                        }
                        else
                        {
                            this._Enlist = true;
                        }
                        break;
                    case Keywords.StaticLatch: // StaticLatch
                        if (action == ActionType.SetKeyword)
                        {
                            // Any int passes. There is no range check downstream.
                            this.StaticLatch = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._StaticLatch;
                        }
                        else
                        {
                            this._StaticLatch = 0;
                        }
                        break;
                    case Keywords.Graphic: // Graphic
                        if (action == ActionType.SetKeyword)
                        {
                            this.Graphic = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Graphic;
                        }
                        else
                        {
                            this._Graphic = 0;
                        }
                        break;
                    case Keywords.ConvertToLong: // ConvertToLong
                        if (action == ActionType.SetKeyword)
                        {
                            this.ConvertToLong = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ConvertToLong;
                        }
                        else
                        {
                            this._ConvertToLong = 0;
                        }
                        break;
                    case Keywords.PersistSecurityInfo: // Persist Security Info
                        if (action == ActionType.SetKeyword)
                        {
                            // Through this path the value arrives under any of its aliases, but it
                            // is stored under "Persist Security Info".
                            this.PersistSecurityInfo = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._PersistSecurityInfo;
                        }
                        else
                        {
                            this._PersistSecurityInfo = false;
                        }
                        break;
                    case Keywords.ConnStrPwdEncrypt: // ConnStrPwdEncrypt
                        if (action == ActionType.SetKeyword)
                        {
                            // Reset below restores true, matching the initializer.
                            this.ConnStrPwdEncrypt = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ConnStrPwdEncrypt;
                        }
                        else
                        {
                            this._ConnStrPwdEncrypt = true;
                        }
                        break;
                    case Keywords.EnsureDefaultDFRM: // EnsureDefaultDFRM
                        if (action == ActionType.SetKeyword)
                        {
                            this.EnsureDefaultDFRM = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._EnsureDefaultDFRM;
                        }
                        else
                        {
                            this._EnsureDefaultDFRM = false;
                        }
                        break;
                    case Keywords.Connect_Timeout: // Connect Timeout
                        if (action == ActionType.SetKeyword)
                        {
                            // Integers are tried first. Any exception, whether from conversion or
                            // from the setter's 0 to 32767 check, falls to the double path.
                            try
                            {
                                this.Connect_Timeout = IfxConnectionStringBuilder.ConvertToInt32(value);
                            }
                            catch
                            {
                                // The cast truncates toward zero, so 7.99 becomes 7. A value that
                                // also fails here, such as "abc" or 40000, lets this second
                                // exception escape.
                                this.Connect_Timeout = (int)IfxConnectionStringBuilder.ConvertToDouble(value);
                            }
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            // Returned as a boxed int.
                            return this._ConnectTimeout;
                        }
                        else
                        {
                            this._ConnectTimeout = 0;
                        }
                        break;
                    case Keywords.QueryTimeout: // QueryTimeout
                        if (action == ActionType.SetKeyword)
                        {
                            // The setter rejects negatives, so "-1" from a connection string
                            // throws even though -1 is the default.
                            this.QueryTimeout = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._QueryTimeout;
                        }
                        else
                        {
                            // -1 is restored here, and this is the only way back to it, because
                            // the setter rejects negatives.
                            this._QueryTimeout = -1;
                        }
                        break;
                    case Keywords.IsolationLevel: // IsolationLevel
                        if (action == ActionType.SetKeyword)
                        {
						    // Free text. Nothing is checked beyond non-null.
						    this.IsolationLevel = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
						    // Null maps to "", as in the property getter.
						    return (this._IsolationLevel != null ? this._IsolationLevel : "");
                        }
                        else
                        {
						    this._IsolationLevel = null;
                        }
                        break;
                    case Keywords.CurrentSchema: // CurrentSchema
                        if (action == ActionType.SetKeyword)
                        {
                            this.CurrentSchema = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._CurrentSchema != null ? this._CurrentSchema : "");
                        }
                        else
                        {
                            this._CurrentSchema = null;
                        }
                        break;
                    case Keywords.CLISchema: // CLISchema
                        if (action == ActionType.SetKeyword)
                        {
                            this.CLISchema = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._CLISchema != null ? this._CLISchema : "");
                        }
                        else
                        {
                            this._CLISchema = null;
                        }
                        break;
                    case Keywords.SysSchema: // SysSchema
                        if (action == ActionType.SetKeyword)
                        {
                            this.SysSchema = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._SysSchema != null ? this._SysSchema : "");
                        }
                        else
                        {
                            this._SysSchema = null;
                        }
                        break;
                    case Keywords.DBName: // DBName
                        if (action == ActionType.SetKeyword)
                        {
                            this.DBName = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._DBName != null ? this._DBName : "");
                        }
                        else
                        {
                            this._DBName = null;
                        }
                        break;
                    case Keywords.TableType: // TableType
                        if (action == ActionType.SetKeyword)
                        {
                            this.TableType = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._TableType != null ? this._TableType : "");
                        }
                        else
                        {
                            this._TableType = null;
                        }
                        break;
                    case Keywords.SchemaList: // SchemaList
                        if (action == ActionType.SetKeyword)
                        {
                            this.SchemaList = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._SchemaList != null ? this._SchemaList : "");
                        }
                        else
                        {
                            this._SchemaList = null;
                        }
                        break;
                    case Keywords.MapDate: // MapDate
                        if (action == ActionType.SetKeyword)
                        {
                            // For example, "2" converts to 2 and passes, while "5" converts and
                            // then throws in the MapDate setter.
                            this.MapDate = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._MapDate;
                        }
                        else
                        {
                            this._MapDate = 0;
                        }
                        break;
                    case Keywords.MapTime: // MapTime
                        if (action == ActionType.SetKeyword)
                        {
                            this.MapTime = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._MapTime;
                        }
                        else
                        {
                            this._MapTime = 0;
                        }
                        break;
                    case Keywords.MapTimestamp: // MapTimestamp
                        if (action == ActionType.SetKeyword)
                        {
                            this.MapTimestamp = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._MapTimestamp;
                        }
                        else
                        {
                            this._MapTimestamp = 0;
                        }
                        break;
                    case Keywords.Authentication: // Authentication
                        if (action == ActionType.SetKeyword)
                        {
                            // Converted once and then checked against the ClientEncAlg property,
                            // which maps null to "", before the Authentication setter repeats the
                            // check against the field.
                            String val = IfxConnectionStringBuilder.ConvertToString(value);
                            
                            // An explicit Authentication that conflicts with an algorithm already
                            // set throws here. For example, with ClientEncAlg=AES set first, a
                            // later "Authentication=SERVER" pair in the same string throws.
                            if (ClientEncAlg.Length > 0 && ! val.ToUpper().Equals("SERVER_ENCRYPT"))
                            {
                                throw ADP.InvalidConnectionOption("Authentication");
                            }

                            // Going through the property also sets bManSet_Authentication, so a
                            // later ClientEncAlg removal keeps this value.
                            this.Authentication = val;
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._Authentication != null ? this._Authentication : "");
                        }
                        else
                        {
                            // Reset leaves the explicit-choice flag as is. Remove and Clear manage
                            // the flag themselves.
                            this._Authentication = null;
                        }
                        break;
                    case Keywords.Instance: // Instance
                        if (action == ActionType.SetKeyword)
                        {
                            this.Instance = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._Instance != null ? this._Instance : "");
                        }
                        else
                        {
                            this._Instance = null;
                        }
                        break;
                    case Keywords.Interrupt: // Interrupt
                        if (action == ActionType.SetKeyword)
                        {
                            // Any int passes, and the default is 0.
                            this.Interrupt = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Interrupt;
                        }
                        else
                        {
                            this._Interrupt = 0;
                        }
                        break;

                    case Keywords.ServerType: // ServerType
                        if (action == ActionType.SetKeyword)
                        {
                            // Null cannot reach here, and the setter stores the text without null
                            // mapping.
                            this.ServerType = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ServerType;
                        }
                        else
                        {
                            this._ServerType = "";
                        }
                        break;

                    case Keywords.HostVarParameters: // HostVarParameters
                        if (action == ActionType.SetKeyword)
                        {
                            // Stored as a bool; the base entry holds "True" or "False".
                            this.HostVarParameters = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._HostVarParameters;
                        }
                        else
                        {
                            this._HostVarParameters = false;
                        }
                        break;

                    case Keywords.ClientEncAlg: // ClientEncAlg
                        if (action == ActionType.SetKeyword)
                        {
                            // Converted once; the Authentication check below runs before anything
                            // changes.
                            String val = IfxConnectionStringBuilder.ConvertToString(value);
                            
                            // An Authentication already set to anything other than SERVER_ENCRYPT
                            // blocks the algorithm. For example, the string
                            // "Authentication=SERVER;ClientEncAlg=AES" throws here, while the
                            // reverse order throws in the Authentication case instead.
                            if (Authentication.Length > 0 && ! Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
                            {
                                throw ADP.InvalidConnectionOption("ClientEncAlg");
                            }
                            // Going through the Authentication property sets
                            // bManSet_Authentication. When ClientEncAlg arrives through the
                            // indexer or a parsed string, a later Remove("ClientEncAlg") therefore
                            // keeps Authentication; only the ClientEncAlg property path leaves the
                            // flag unset.
                            this.Authentication = "SERVER_ENCRYPT";

                            // The property then stores the value and writes SERVER_ENCRYPT again
                            // directly, repeating the assignment just made.
                            this.ClientEncAlg = val;
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._ClientEncAlg != null ? this._ClientEncAlg : "");
                        }
                        else
                        {
                            // Reset leaves Authentication alone. Remove handles the coupled
                            // keyword.
                            this._ClientEncAlg = null;
                        }
                        break;

                    case Keywords.DelimIdent: // DelimIdent
                       if (action == ActionType.SetKeyword)
                       {
                           // DelimIdent resets to true below, matching its initializer.
                           this.DelimIdent = IfxConnectionStringBuilder.ConvertToBoolean(value);
                       }
                       else if (action == ActionType.GetKeywordValue)
                       {
                           return this._DelimIdent;
                       }
                       else
                       {
                           this._DelimIdent = true;
                       }
                       break;

                    case Keywords.TrustedContextSystemUserID: // TrustedContextSystemUserID
                        if (action == ActionType.SetKeyword)
                        {
                            // TrustedContextSystemUserID may arrive under "tcsuid" or the spaced
                            // phrase, but is stored under the run-together name.
                            this.TrustedContextSystemUserID = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._TrustedContextSystemUserID;
                        }
                        else
                        {
                            this._TrustedContextSystemUserID = "";
                        }
                       break;

                    case Keywords.TrustedContextSystemPassword: // TrustedContextSystemPassword
                        if (action == ActionType.SetKeyword)
                        {
                            this.TrustedContextSystemPassword = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            // Returned unmasked; only PerformAction's trace masked it.
                            return this._TrustedContextSystemPassword;
                        }
                        else
                        {
                            this._TrustedContextSystemPassword = "";
                        }
                       break;

                    case Keywords.TrustedContextUserRegistryName: // TrustedContextUserRegistryName
                        if (action == ActionType.SetKeyword)
                        {
                            this.TrustedContextUserRegistryName = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._TrustedContextUserRegistryName;
                        }
                        else
                        {
                            this._TrustedContextUserRegistryName = "";
                        }
                       break;

                    case Keywords.Security: // Security
                        if (action == ActionType.SetKeyword)
                        {
                            // Security is stored as free text.
                            this.Security = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Security;
                        }
                        else
                        {
                            this._Security = "";
                        }
                        break;
                    case Keywords.SSLClientKeystoredb:
                        if (action == ActionType.SetKeyword)
                        {
                            this.SSLClientKeystoredb = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._SSLClientKeystoredb;
                        }
                        else
                        {
                            this._SSLClientKeystoredb = "";
                        }
                        break;
                    case Keywords.SSLClientKeystash:
                        if (action == ActionType.SetKeyword)
                        {
                            this.SSLClientKeystash = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._SSLClientKeystash;
                        }
                        else
                        {
                            this._SSLClientKeystash = "";
                        }
                        break;
                    case Keywords.SSLClientLabel:
                        if (action == ActionType.SetKeyword)
                        {
                            this.SSLClientLabel = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._SSLClientLabel;
                        }
                        else
                        {
                            this._SSLClientLabel = "";
                        }
                        break;
                    case Keywords.SSLClientKeystoreDBPassword:
                        if (action == ActionType.SetKeyword)
                        {
                            // One of the five masked keywords; the raw value is still what the
                            // setter stores.
                            this.SSLClientKeystoreDBPassword = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._SSLClientKeystoreDBPassword;
                        }
                        else
                        {
                            this._SSLClientKeystoreDBPassword = "";
                        }
                        break;

                    case Keywords.ConcurrentAccessResolution: // ConcurrentAccessResolution
                        if (action == ActionType.SetKeyword)
                        {
                            this.ConcurrentAccessResolution = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ConcurrentAccessResolution;
                        }
                        else
                        {
                            this._ConcurrentAccessResolution = "";
                        }
                        break;

                    case Keywords.executionMode:
                        if (action == ActionType.SetKeyword)
                        {
                            this.executionMode = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._executionMode;
                        }
                        else
                        {
                            // Restores "DYNAMIC", the same as the initializer.
                            this._executionMode = "DYNAMIC";
                        }
                        break;

                    case Keywords.captureMode:
                        if (action == ActionType.SetKeyword)
                        {
                            this.captureMode = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._captureMode;
                        }
                        else
                        {
                            // Restores "OFF", the same as the initializer.
                            this._captureMode = "OFF";
                        }
                        break;

                    case Keywords.pureQueryXML:
                        if (action == ActionType.SetKeyword)
                        {
                            this.pureQueryXML = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._pureQueryXML;
                        }
                        else
                        {
                            this._pureQueryXML = "";
                        }
                        break;

                    case Keywords.traceFile:
                        if (action == ActionType.SetKeyword)
                        {
                            this.traceFile = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._traceFile;
                        }
                        else
                        {
                            this._traceFile = "";
                        }
                        break;

                    case Keywords.allowDynamicSQL:
                       if (action == ActionType.SetKeyword)
                       {
                           // Accepts the same words as every boolean keyword.
                           this.allowDynamicSQL = IfxConnectionStringBuilder.ConvertToBoolean(value);
                       }
                       else if (action == ActionType.GetKeywordValue)
                       {
                           return this._allowDynamicSQL;
                       }
                       else
                       {
                           this._allowDynamicSQL = false;
                       }
                       break;

                    case Keywords.capturedOnly:
                       if (action == ActionType.SetKeyword)
                       {
                           this.capturedOnly = IfxConnectionStringBuilder.ConvertToBoolean(value);
                       }
                       else if (action == ActionType.GetKeywordValue)
                       {
                           return this._capturedOnly;
                       }
                       else
                       {
                           this._capturedOnly = false;
                       }
                       break;

                    case Keywords.enableDynamicSQLReplacement:
                       if (action == ActionType.SetKeyword)
                       {
                           this.enableDynamicSQLReplacement = IfxConnectionStringBuilder.ConvertToBoolean(value);
                       }
                       else if (action == ActionType.GetKeywordValue)
                       {
                           return this._enableDynamicSQLReplacement;
                       }
                       else
                       {
                           this._enableDynamicSQLReplacement = false;
                       }
                       break;

                    case Keywords.maxNonParmSQL:
                        if (action == ActionType.SetKeyword)
                        {
                            // Any int passes, including negatives.
                            this.maxNonParmSQL = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._maxNonParmSQL;
                        }
                        else
                        {
                            // Restores -1, matching the initializer.
                            this._maxNonParmSQL = -1;
                        }
                        break;

                    case Keywords.sqlLiteralSubstitution:
                        if (action == ActionType.SetKeyword)
                        {
                            // Upper-cased with the current culture before the setter stores it;
                            // this is the only keyword that PerformAction normalizes this way.
                            this.sqlLiteralSubstitution = IfxConnectionStringBuilder.ConvertToString(value).ToUpper();
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._sqlLiteralSubstitution;
                        }
                        else
                        {
                            // Restores "NOT_SET", matching the initializer.
                            this._sqlLiteralSubstitution = "NOT_SET";
                        }
                        break;

                    case Keywords.traceLevel:
                        if (action == ActionType.SetKeyword)
                        {
                            this.traceLevel = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._traceLevel;
                        }
                        else
                        {
                            // Restores "OFF", matching the initializer.
                            this._traceLevel = "OFF";
                        }
                        break;

                    case Keywords.propertiesGroupId:
                        if (action == ActionType.SetKeyword)
                        {
                            this.propertiesGroupId = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._propertiesGroupId;
                        }
                        else
                        {
                            this._propertiesGroupId = "";
                        }
                        break;

                    case Keywords.pureQueryXmlRepository:
                        if (action == ActionType.SetKeyword)
                        {
                            this.pureQueryXmlRepository = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._pureQueryXmlRepository;
                        }
                        else
                        {
                            this._pureQueryXmlRepository = "";
                        }
                        break;

                    case Keywords.repositoryRequired:
                        if (action == ActionType.SetKeyword)
                        {
                            this.repositoryRequired = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._repositoryRequired;
                        }
                        else
                        {
                            this._repositoryRequired = "";
                        }
                        break;

                    case Keywords.CodePage: // CodePage 
                       if (action == ActionType.SetKeyword)
                        {
                            // Any int passes. Text must parse as an Int32 under the current
                            // culture.
                            this.CodePage = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._CodePage;
                        }
                        else
                        {
                            this._CodePage = 0;
                        }
                        break;
                
                    case Keywords.WalletID: // WalletID
                        if (action == ActionType.SetKeyword)
                        {
                            this.WalletID = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._WalletID;
                        }
                        else
                        {
                            this._WalletID= "";
                        }
                        break;

                        
                    case Keywords.WalletPwd: // WalletPwd
                        if (action == ActionType.SetKeyword)
                        {
                            // One of the five masked keywords in the entry trace.
                            this.WalletPwd = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._WalletPwd;
                        }
                        else
                        {
                            this._WalletPwd = "";
                        }
                        break;

                    case Keywords.StatementConcentrator:
                        if (action == ActionType.SetKeyword)
                        {
                            // The StatementConcentrator setter accepts only "off", "literals" or
                            // "".
                            this.StatementConcentrator = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._StatementConcentrator;
                        }
                        else
                        {
                            this._StatementConcentrator = "";
                        }
                        break;

                    case Keywords.DisableCursorHold:
                       if (action == ActionType.SetKeyword)
                       {
                           this.DisableCursorHold = IfxConnectionStringBuilder.ConvertToBoolean(value);
                       }
                       else if (action == ActionType.GetKeywordValue)
                       {
                           return this._DisableCursorHold;
                       }
                       else
                       {
                           this._DisableCursorHold = false;
                       }
                       break;

                    case Keywords.RetrieveXmlInBinaryFormat:
                       if (action == ActionType.SetKeyword)
                       {
                           this.RetrieveXmlInBinaryFormat = IfxConnectionStringBuilder.ConvertToBoolean(value);
                       }
                       else if (action == ActionType.GetKeywordValue)
                       {
                           return this._RetrieveXmlInBinaryFormat;
                       }
                       else
                       {
                           this._RetrieveXmlInBinaryFormat= false;
                       }
                       break;

                    case Keywords.SkipSynonymProcessing:
                        if (action == ActionType.SetKeyword)
                        {
                            // Reset below restores true.
                            this.SkipSynonymProcessing = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._SkipSynonymProcessing;
                        }
                        else
                        {
                            this._SkipSynonymProcessing = true;
                        }
                        break;
                        
                    case Keywords.DB2Explain:
                        if (action == ActionType.SetKeyword)
                        {
                            // The DB2Explain setter limits the text to its five allowed words.
                            this.DB2Explain = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._DB2Explain;
                        }
                        else
                        {
                            this._DB2Explain = "";
                        }
                        break;

                    case Keywords.ClientAccountingString:
					
                        if (action == ActionType.SetKeyword)
                        {
                            this.ClientAccountingString= IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ClientAccountingString;
                        }
                        else
                        {
                            this._ClientAccountingString = "";
                        }
                        break;

                    case Keywords.ClientApplicationName:
                        if (action == ActionType.SetKeyword)
                        {
                            this.ClientApplicationName= IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ClientApplicationName;
                        }
                        else
                        {
                            this._ClientApplicationName = "";
                        }
                        break;

                    case Keywords.ClientUserID:
                        if (action == ActionType.SetKeyword)
                        {
                            this.ClientUserID= IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ClientUserID;
                        }
                        else
                        {
                            this._ClientUserID = "";
                        }
                        break;

                    case Keywords.ClientWorkstationName:
                        if (action == ActionType.SetKeyword)
                        {
                            this.ClientWorkstationName= IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ClientWorkstationName;
                        }
                        else
                        {
                            this._ClientWorkstationName = "";
                        }
                        break;

                    case Keywords.ProgramId:
                        if (action == ActionType.SetKeyword)
                        {
                            this.ProgramId= IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ProgramId;
                        }
                        else
                        {
                            this._ProgramId = "";
                        }
                        break;

                    case Keywords.ProgramName:
                        if (action == ActionType.SetKeyword)
                        {
                            this.ProgramName= IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ProgramName;
                        }
                        else
                        {
                            this._ProgramName = "";
                        }
                        break;

                    case Keywords.SessionTimeZone:
                        if (action == ActionType.SetKeyword)
                        {
                            // The SessionTimeZone setter validates the value with
                            // IfxDateTimeOffset.IsValidOffset. Reading goes through this case,
                            // because the property has no getter.
                            this.SessionTimeZone = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._SessionTimeZone;
                        }
                        else
                        {
                            this._SessionTimeZone= "";
                        }
                        break;

                    case Keywords.InternalProperty9:
                        if (action == ActionType.SetKeyword)
                        {
                            // InternalProperty9 stores whatever text arrives. Its setter writes no
                            // trace.
                            this.InternalProperty9 = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._InternalProperty9;
                        }
                        else
                        {
                            this._InternalProperty9 = "";
                        }
                        break;

                    case Keywords.CurrentSQLID:
                        if (action == ActionType.SetKeyword)
                        {
                            this.CurrentSQLID = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._CurrentSQLID;
                        }
                        else
                        {
                            this._CurrentSQLID = "";
                        }
                        break;

                    case Keywords.FitHighPrecisionType:
                        if (action == ActionType.SetKeyword)
                        {
                            // The text is kept in the dictionary as given, while the field
                            // receives the enum produced by nmpUtils.
                            this.FitHighPrecisionType = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            // Rendered from the enum each time, so the result can differ in form
                            // from the text stored in the base dictionary.
                            return nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
                        }
                        else
                        {
                            // Restores UnInitialized, matching the initializer.
                            this._FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
                        }
                        break;

                    case Keywords.TargetPrincipal:
                        if (action == ActionType.SetKeyword)
                        {
                            this.TargetPrincipal = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            // Null guard on the way out, although the field starts as "" and
                            // resets to "".
                            return this._TargetPrincipal == null ? "" : this._TargetPrincipal;
                        }
                        else
                        {
                            this._TargetPrincipal= "";
                        }
                        break;

                    case Keywords.RetryParameterBindingOnError:
                        if (action == ActionType.SetKeyword)
                        {
                            // Reset below restores true, matching the initializer.
                            this.RetryParameterBindingOnError = IfxConnectionStringBuilder.ConvertToBoolean( value );
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._RetryParameterBindingOnError;
                        }
                        else
                        {
                            this._RetryParameterBindingOnError = true;
                        }
                        break;


                    case Keywords.ConnectNodeNumber:
                        if (action == ActionType.SetKeyword)
                        {
                            // Any int passes, and the default is 0.
                            this.ConnectNodeNumber = IfxConnectionStringBuilder.ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ConnectNodeNumber;
                        }
                        else
                        {
                            this._ConnectNodeNumber = 0;
                        }
                        break;

                    case Keywords.CurrentPackageSet:
                        if (action == ActionType.SetKeyword)
                        {
                            this.CurrentPackageSet = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._CurrentPackageSet == null ? "" : this._CurrentPackageSet;
                        }
                        else
                        {
                            this._CurrentPackageSet= "";
                        }
                        break;

                    case Keywords.NewPWD:
                        if (action == ActionType.SetKeyword)
                        {
                            this.NewPWD = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            // NewPWD is returned unmasked; only the trace masks it.
                            return this._NewPWD == null ? "" : this._NewPWD;
                        }
                        else
                        {
                            this._NewPWD = "";
                        }
                        break;
                    case Keywords.ClientCorrelationToken:
                        if (action == ActionType.SetKeyword)
                        {
                            this.ClientCorrelationToken = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._ClientCorrelationToken;
                        }
                        else
                        {
                            this._ClientCorrelationToken= "";
                        }
                        break;
                    case Keywords.EnableEFCaseSensitivity: // EnableEFCaseSensitivity
                        if (action == ActionType.SetKeyword)
                        {
                            // Accepts the usual boolean words, and resets to false.
                            this.EnableEFCaseSensitivity = IfxConnectionStringBuilder.ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._EnableEFCaseSensitivity;
                        }
                        else
                        {
                            this._EnableEFCaseSensitivity = false;
                        }
                        break;
                    case Keywords.CurrentFunctionPath:
                        if (action == ActionType.SetKeyword)
                        {
                            this.CurrentFunctionPath = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._CurrentFunctionPath == null ? "" : this._CurrentFunctionPath;
                        }
                        else
                        {
                            this._CurrentFunctionPath = "";
                        }
                        break;
                    case Keywords.SSLServerCertificate:
                        if (action == ActionType.SetKeyword)
                        {
                            this.SSLServerCertificate = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._SSLServerCertificate == null ? "" : this._SSLServerCertificate;
                        }
                        else
                        {
                            this._SSLServerCertificate = "";
                        }
                        break;

                    case Keywords.Db2dumpSQLCodes:
                        if (action == ActionType.SetKeyword)
                        {
                            this.Db2dumpSQLCodes = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Db2dumpSQLCodes == null ? "" : this._Db2dumpSQLCodes;
                        }
                        else
                        {
                            this._Db2dumpSQLCodes = "";
                        }
                        break;
                    case Keywords.Db2DumpSQLCodesInterval:
                        if (action == ActionType.SetKeyword)
                        {
                            this.Db2DumpSQLCodesInterval = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return this._Db2DumpSQLCodesInterval == null ? "" : this._Db2DumpSQLCodesInterval;
                        }
                        else
                        {
                            this._Db2DumpSQLCodesInterval = "";
                        }
                        break;
                    case Keywords.LibraryList: // LibraryList
                        if (action == ActionType.SetKeyword)
                        {
                            this.LibraryList = IfxConnectionStringBuilder.ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return (this._LibraryList != null ? this._LibraryList : "");
                        }
                        else
                        {
                            // Resets to null, unlike the "" initializer. The read above maps both
                            // to "".
                            this._LibraryList = null;
                        }
                        break;
                    // Reached only for Keywords values without a case, such as LastCount. The
                    // exception message names the ordinal.
                    default:                        
                        throw ADP.Argument(String.Concat("Invalid argument for index ", index.ToString()));
                }

            }
            finally
            {
                // The exit trace runs on every path, including the early returns of
                // GetKeywordValue and exceptions thrown by setters.
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit( IfxTraceId.ConnStrBuild_PerformAction_EXIT );
                }
            }

            // SetKeyword and Reset end up here with null; only GetKeywordValue returns a value.
            return null;
        }

        private static Keywords GetIndex(string keyword)
        {
            if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
            {
                IfxTrace.PDEntry(
                        IfxTraceId.ConnStrBuild_GetIndex_ENTRY,
                        IfxTrace.TRACE_DATA_FORMAT_STRING,
                        keyword
                        );
            }

            try
            {

                // A null keyword is rejected here, before the dictionary lookup would see it.
                ADP.CheckArgumentNull(keyword, "keyword");

                Keywords index;
                // The lookup ignores case and accepts any alias, so "PWD" and "Password" both
                // yield Keywords.Password.
                if (_keywords.TryGetValue(keyword, out index))
                {
                    return index;
                }
         
                // Unknown names throw the exception from ODC.InvalidArgument, so the indexer never
                // adds an arbitrary key; this["Databse"], for example, fails.
                throw ODC.InvalidArgument();
            
            } 

            finally
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(IfxTraceId.ConnStrBuild_GetIndex_EXIT);
                }
            }
        }

        private void SetValue(string keyword, bool value)
        {
            // Writes "True" or "False". Boolean.ToString ignores the provider.
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        private void SetValue(string keyword, int value)
        {
            // A null provider means the current culture's number format, which for default
            // formatting affects only the negative sign.
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        private void SetValue(string keyword, double value)
        {
            // Formatted under the current culture, so 1.5 can become "1,5" under a culture that
            // uses a comma as decimal separator.
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        private void SetValue(string keyword, string value)
        {
            // Null is refused for every string keyword, which is why string properties throw on
            // null before changing their fields. Removing a keyword goes through Remove or a null
            // indexer value instead.
            if (value == null)
            {
                throw ODC.InvalidArgument();
            }

            // The base indexer keys case-insensitively, and every caller passes the canonical
            // spelling, so each keyword has one entry.
            base[keyword] = value;
        }

        /// <summary>
        /// Strings pass through unchanged. Other objects go through Convert.ToString under the
        /// current culture, so 42 becomes "42" and true becomes "True".
        /// </summary>
        private static string ConvertToString(object value)
        {
            if (value == null)
            {
                throw ODC.InvalidArgument();
            }
            else if (value is string)
            {
                return ((value) as string);
            }
            else
            {
                return Convert.ToString(value);
            }
        }

        /// <summary>
        /// Ints pass through. Anything else goes to Convert.ToInt32, which parses strings under the
        /// current culture and throws FormatException for "abc" or "12.9" and OverflowException
        /// above Int32.MaxValue. It rounds doubles to the nearest even integer at .5, so 2.5
        /// becomes 2.
        /// </summary>
        private static int ConvertToInt32(object value)
        {
            if (value == null)
            {
                throw ODC.InvalidArgument();
            }
            if (value is Int32)
            {
                return ((int)value);
            }
            else
            {
                return Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Used as the fallback for Connect Timeout. Strings parse under the current culture, so
        /// the decimal separator depends on it.
        /// </summary>
        private static double ConvertToDouble(object value)
        {
            if (value == null)
            {
                throw ODC.InvalidArgument();
            }
            if (value is double)
            {
                return ((double)value);
            }
            else
            {
                return Convert.ToDouble(value);
            }
        }

        /// <summary>
        /// Normalizes the many ways a connection string can spell a flag into a bool, rejecting
        /// ambiguous numbers.
        /// </summary>
        private static bool ConvertToBoolean(object value)
        {
            // A null value is rejected through ADP.CheckArgumentNull before any type test.
            ADP.CheckArgumentNull(value, "value");
            if (value is bool)
            {
                return (bool)value;
            }
            else
            {
                // special-case numbers so that we don't get 'true' from random non-zero values
                if (value is int)
                {
                    // Only 0 and 1 are accepted for ints. 2 or -1 throws an argument exception
                    // that names the value.
                    int intVal = (int)value;
                    if (intVal == 1)
                        return true;
                    else if (intVal == 0)
                        return false;
                    else
                        throw ADP.Argument("value=" + value.ToString());
                }
                else
                {
                    string stringValue = (value as string);
                    if (stringValue != null)
                    {
                        // Lower-cased once, so "YES", "Yes" and "yes" all match the lists below.
                        stringValue = stringValue.ToLower();
                        // For example, "On" and "1" become true, while "OFF" and "0" become false.
                        if (stringValue == "yes" || stringValue == "true" || stringValue == "on" || stringValue == "1")
                        {
                            return true;
                        }
                        else if (stringValue == "no" || stringValue == "false" || stringValue == "off" || stringValue == "0")
                        {
                            return false;
                        }
                    }
                    // Text outside the word lists, and non-string types such as long, fall to
                    // Convert.ToBoolean. " True " parses after trimming, a long 5 becomes true,
                    // and "maybe" raises a FormatException.
                    try
                    {
                        return Convert.ToBoolean(value);
                    }
                    catch (FormatException e)
                    {
                        // Only FormatException is rewrapped, as an argument exception carrying the
                        // same message. Other exception types pass through unchanged.
                        throw ADP.Argument(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Lets designer code serialization express a builder as a constructor call. Everything
        /// else is left to ExpandableObjectConverter, which also shows the builder's properties as
        /// an expandable node in a property grid.
        /// </summary>
        internal sealed class IfxConnectionStringBuilderConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Holds no state. The constructor only writes entry and exit traces.
            /// </summary>
            public IfxConnectionStringBuilderConverter()
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_IfxConnStrBuilderConstructor_ENTRY
                            );
                }
                
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_IfxConnStrBuilderConstructor_EXIT
                            );
                }

            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_IfxConnStrBuilderConverter_CanConvertTo_ENTRY
                            );
                }

                bool retval;
                // Claims InstanceDescriptor conversion for every context, but ConvertTo produces
                // one only when the value really is an IfxConnectionStringBuilder.
                if (typeof(InstanceDescriptor) == destinationType)
                {
                    retval = true;
                }
                else
                {
                    retval = base.CanConvertTo(context, destinationType);
                }
                
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDExit(
                            IfxTraceId.ConnStrBuild_IfxConnStrBuilderConverter_CanConvertTo_EXIT,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            retval.ToString()
                            );
                }

                return retval;
            }

            [SecuritySafeCritical]
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                {
                    IfxTrace.PDEntry(
                            IfxTraceId.ConnStrBuild_IfxConnStrBuilderConverter_ConvertTo_ENTRY,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            context,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            culture,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            value,
                            IfxTrace.TRACE_DATA_FORMAT_STRING,
                            destinationType
                            );
                }
            
                try
                {

                    // A null destination type throws before any conversion is tried.
                    if (destinationType == null)
                    {
                        throw ADP.ArgumentNull("destinationType");
                    }
                    if (typeof(InstanceDescriptor) == destinationType)
                    {
                        // A value that is not a builder falls through, after the finally block, to
                        // the base conversion.
                        IfxConnectionStringBuilder obj = (value as IfxConnectionStringBuilder);
                        if (obj != null)
                        {
                            return ConvertToInstanceDescriptor(obj);
                        }
                    }
                    
                } 
                finally
                {
                    if( !Environment.HasShutdownStarted &&  IfxTrace.IsTraceOn() ) 
                    {
                        IfxTrace.PDExit(
                                IfxTraceId.ConnStrBuild_IfxConnStrBuilderConverter_ConvertTo_EXIT
                                );
                    }
                }
                
                // Reached for every destination other than InstanceDescriptor, and for non-builder
                // values.
                return base.ConvertTo(context, culture, value, destinationType);
            }

            [SecuritySafeCritical]
            private static InstanceDescriptor ConvertToInstanceDescriptor(IfxConnectionStringBuilder builder)
            {
                // Looks up the public single-string constructor, so the descriptor rebuilds a
                // builder by reparsing its ConnectionString. Field state is rebuilt by that parse
                // rather than copied.
                Type[] ctorParams = new Type[] { typeof(string) };
                object[] ctorValues = new object[] { builder.ConnectionString };
                ConstructorInfo ctorInfo = typeof(IfxConnectionStringBuilder).GetConstructor(ctorParams);
                return new InstanceDescriptor(ctorInfo, ctorValues);
            }
        }
    }
}
