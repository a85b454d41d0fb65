/*
 * Keeps a DB2 connection string as a DbConnectionStringBuilder in which every recognised keyword
 * is held twice: as a typed field, and as a string entry in the base dictionary under its
 * canonical spelling. Keyword text, including aliases such as uid or pwd, is resolved without
 * regard to case through the static _keywords map to a Keywords value. That value's number also
 * indexes _validKeywords for the canonical name. Indexer writes convert the value and go through
 * the matching public property, whose setter validates, calls SetValue and then assigns the field.
 * Reads, Remove and Clear go through PerformAction, which reads or restores the fields. A nested
 * converter lets designers rebuild an instance from its ConnectionString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Security;
using System.Collections.Specialized;
using System.ComponentModel.Design.Serialization;
using Attribute = System.Attribute;

using System.Globalization;

namespace IBM.Data.DB2
{
	/// <summary>
	/// Database is the property a property grid selects first. The TypeConverter is the nested
	/// DB2ConnectionStringBuilderConverter at the end of this class, which design-time
	/// serialization uses to turn an instance into a constructor call.
	/// </summary>
	[DefaultProperty("Database")]
	[TypeConverter(typeof(DB2ConnectionStringBuilder.DB2ConnectionStringBuilderConverter))]
	public sealed class DB2ConnectionStringBuilder : DbConnectionStringBuilder {

        #region Implementation Details

        /// <summary>
        /// Canonical spelling of each keyword, indexed by the numeric value of Keywords, so entry i
        /// must name Keywords value i. Remove, ShouldSerialize, Keys, Values and Clear all rely on
        /// that pairing. It holds 87 names, from Database at 0 to LibraryList at 86.
        /// </summary>
        private static readonly string[] _validKeywords;
        /// <summary>
        /// Maps every accepted spelling, canonical or alias, to its Keywords value, ignoring case;
        /// for example "UID", "uid" and "User ID" all give User_ID. It is filled once by InitHash
        /// in the static constructor and only read afterwards.
        /// </summary>
        internal static readonly Dictionary<String, Keywords> _keywords;
		/// <summary>
		/// Shared by all instances and built on the first read of Keys; it stays null until then.
		/// </summary>
		private static StringCollection _keysCollection = null;
		/// <summary>
		/// Guards the one-time construction of _keysCollection so that two threads reading Keys at
		/// once do not both build it.
		/// </summary>
		private static readonly object _keysCollnLockObj = new object();

		/// <summary>
		/// False while a constructor is still running and true afterwards. Clear restores field
		/// defaults only when this is true. The Clear that the base ConnectionString setter runs
		/// during construction therefore leaves the field initializers untouched.
		/// </summary>
		bool _bDoneConstructor; 

        // properties
		string          _Database;
		/// <summary>
		/// In this block, a null string field, such as _Database above or _UserID here, means the
		/// keyword was never set or has been removed. Getters and GetKeywordValue report it as an
		/// empty string, so callers never see null.
		/// </summary>
		string			_UserID;
		string			_Password;
		string			_Server;
		string			_IsolationLevel;
		string			_CurrentSchema;
		string			_CLISchema;
		string			_SysSchema;
		string			_DBName;
		string			_TableType;
		string			_SchemaList;
		/// <summary>
		/// The three Map fields accept only 0, 1 or 2 through their properties. They start at 0 and
		/// Reset puts them back to 0.
		/// </summary>
		int				_MapDate;
		int				_MapTime;
		int				_MapTimestamp;
		/// <summary>
		/// Null until assigned. While _ClientEncAlg is non-null, the Authentication setter accepts
		/// only SERVER_ENCRYPT, compared in upper case.
		/// </summary>
		string			_Authentication;
		string			_Instance;
		/// <summary>
		/// Initialized to 0 here, and Reset restores 0, so a new builder and a reset one read the
		/// same.
		/// </summary>
		int				_Interrupt = 0;
		/// <summary>
		/// Starts as "" and is reset to "". SetValue rejects null before the field is assigned, so
		/// this field cannot become null.
		/// </summary>
		string			_ServerType = "";
		bool			_HostVarParameters = false;
		/// <summary>
		/// Starts true and Reset restores true, unlike most bool keywords here, which default to
		/// false.
		/// </summary>
		bool			_DelimIdent = true;
		/// <summary>
		/// Null means not set. Setting it through its property also forces Authentication to
		/// SERVER_ENCRYPT, and removing it can remove that implied Authentication too.
		/// </summary>
		string			_ClientEncAlg;
		/// <summary>
		/// Pool sizes default to 0 and are reset to 0. Their setters reject only negative values.
		/// </summary>
		int				_MinPoolSize;
		int				_MaxPoolSize;
		/// <summary>
		/// Starts at 0. Its setter accepts 0 to 32767 inclusive.
		/// </summary>
		int				_ConnectTimeout;
		/// <summary>
		/// Starts at 60, and Reset restores 60. Its setter accepts any value from -1 upward.
		/// </summary>
		int				_ConnectionLifetime = 60;
		bool			_ConnectionReset;
		/// <summary>
		/// Pooling and Enlist both start true, and Reset restores true.
		/// </summary>
		bool			_Pooling = true;
		bool			_Enlist = true;
		bool			_PersistSecurityInfo;
		int				_StaticLatch;
		int				_Graphic;
		int				_ConvertToLong;
		/// <summary>
		/// Starts true and is reset to true. Its property is hidden from the property grid.
		/// </summary>
		bool			_ConnStrPwdEncrypt = true;
		bool			_EnsureDefaultDFRM = false;
		/// <summary>
		/// Starts at -1, which its setter would reject, since only values of 0 or more are
		/// accepted. Only a new builder or a Reset gives -1.
		/// </summary>
		int				_QueryTimeout = -1;
		/// <summary>
		/// Set true whenever Authentication is assigned through its property. Remove reads it: when
		/// ClientEncAlg is removed and this is false, the Authentication that ClientEncAlg implied
		/// is removed as well. Clear and removal of Authentication set it back to false.
		/// </summary>
		bool			bManSet_Authentication = false;
		/// <summary>
		/// executionMode starts as "DYNAMIC" and captureMode as "OFF"; Reset restores exactly these
		/// strings.
		/// </summary>
		string          _executionMode = "DYNAMIC";
		string          _captureMode = "OFF";
		string          _pureQueryXML = "";
		string          _traceFile = "";
		/// <summary>
		/// Starts at 0 and is reset to 0. Its setter does no range check.
		/// </summary>
		int             _CodePage = 0;
		/// <summary>
		/// Wallet fields start as "" and are reset to "". WalletPwd is masked as "******" in trace
		/// output.
		/// </summary>
		string          _WalletID = "";
		string          _WalletPwd = "";
		/// <summary>
		/// "" means not specified. Its setter accepts only "", "off" or "literals", ignoring case.
		/// </summary>
		string _StatementConcentrator = "";
 		/// <summary>
 		/// Starts false and is reset to false.
 		/// </summary>
 		bool _DisableCursorHold = false;
		bool _RetrieveXmlInBinaryFormat = false;
		/// <summary>
		/// Starts true and is reset to true.
		/// </summary>
		bool _SkipSynonymProcessing = true;
		/// <summary>
		/// "" means not specified. Its setter accepts only "", off, snapshot, table or
		/// snapshotandtable, ignoring case.
		/// </summary>
		string _DB2Explain = "";
		string _ClientAccountingString = "";
		string _ClientApplicationName = "";
		string _ClientUserID="";
		string _ClientWorkstationName="";
		string _ProgramId = "";
		string _ProgramName = "";
		/// <summary>
		/// Written only through its setter or the indexer. Reads of SessionTimeZone go through the
		/// indexer, which returns this field.
		/// </summary>
		string _SessionTimeZone = "";
		/// <summary>
		/// Has no tracing and is hidden from both designers and the property grid.
		/// </summary>
		string _InternalProperty9 = "";
		/// <summary>
		/// Kept as a CS_FitHighPrecisionType value, while the property and the indexer exchange a
		/// string. nmpUtils converts in both directions, and Reset puts back UnInitialized.
		/// </summary>
		CS_FitHighPrecisionType _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
		string _CurrentSQLID = "";
		string _TargetPrincipal = "";
		/// <summary>
		/// Starts true and is reset to true.
		/// </summary>
		bool _RetryParameterBindingOnError = true;
		/// <summary>
		/// Starts at 0 and is reset to 0.
		/// </summary>
		int _ConnectNodeNumber = 0;
		string _CurrentPackageSet = "";
		/// <summary>
		/// Masked in trace output like the other password fields; the getter still returns clear
		/// text.
		/// </summary>
		string _NewPWD = "";
		/// <summary>
		/// The trusted-context fields start as "" and are reset to "". Each keyword also accepts a
		/// spaced form and a short alias.
		/// </summary>
		string _TrustedContextSystemUserID         = "";
		string _TrustedContextSystemPassword       = "";
		string _TrustedContextUserRegistryName     = "";
		/// <summary>
		/// Starts as "" and is reset to "". Any string is accepted.
		/// </summary>
		string _Security         = "";
		/// <summary>
		/// The SSL client fields start as "" and are reset to "". Only the keystore database
		/// password is masked in trace output.
		/// </summary>
		string _SSLClientKeystoredb          ="";
		string _SSLClientKeystash            ="";
		string _SSLClientLabel               ="";
		string _SSLClientKeystoreDBPassword  ="";

		/// <summary>
		/// Free text with no validation; starts as "" and is reset to "".
		/// </summary>
		string _ConcurrentAccessResolution = "";

		//pureQuery properties
		bool _allowDynamicSQL = false;
		bool _capturedOnly = false; 
		bool _enableDynamicSQLReplacement = false;
		/// <summary>
		/// Starts at -1 and is reset to -1. Its setter does no range check, so -1 can also be set
		/// explicitly.
		/// </summary>
		int _maxNonParmSQL = -1;
		/// <summary>
		/// Starts as "NOT_SET". A value set through the indexer is upper-cased first, while the
		/// property stores the string as given.
		/// </summary>
		string _sqlLiteralSubstitution = "NOT_SET";
		/// <summary>
		/// Starts as "OFF" and is reset to "OFF".
		/// </summary>
		string _traceLevel = "OFF";
		/// <summary>
		/// propertiesGroupId, pureQueryXmlRepository and repositoryRequired start as "" and are
		/// reset to "".
		/// </summary>
		string _propertiesGroupId = "";
		string _pureQueryXmlRepository = "";
		string _repositoryRequired = "";

		/// <summary>
		/// Starts false and is reset to false.
		/// </summary>
		bool _EnableEFCaseSensitivity = false;
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		string _ClientCorrelationToken = "";

		/// <summary>
		/// Starts as "". The indexer's read maps null to "", though the setter's SetValue call
		/// already keeps null out.
		/// </summary>
		string _CurrentFunctionPath = "";

		/// <summary>
		/// Starts as "" and is reset to "". The two Db2dump fields below follow the same pattern.
		/// </summary>
		string _SSLServerCertificate         = "";
		string _Db2dumpSQLCodes              = "" ;
		string _Db2DumpSQLCodesInterval      = "";

		/// <summary>
		/// Starts as "" but Reset sets it to null. Its getter and GetKeywordValue turn null back
		/// into "".
		/// </summary>
		string _LibraryList = "";

		// DB2ConnectionStringBuilder constructor
		public DB2ConnectionStringBuilder() : this((String)null)
		{
			// Every member samples tracing once on entry. Tracing is off once runtime shutdown has
			// begun; otherwise DB2Trace.IsTraceOn decides. The same flag guards the matching exit
			// record, so entry and exit records stay paired.
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();

			ulong retcode = 0;

			if ( bTrace ) DB2Trace.PDEntry(446890444u);			

			// The chained constructor already set this flag, because a null string skips all
			// parsing. Setting it again here has no further effect on state.
			_bDoneConstructor = true;

			if ( bTrace ) DB2Trace.PDExit(446890444u, 0, retcode);
		}

		/// <summary>
		/// Tells PerformAction what to do for one keyword: SetKeyword stores a converted value
		/// through the public property; Reset restores the field default without touching the base
		/// dictionary; GetKeywordValue reads the field.
		/// </summary>
		private enum ActionType
		{
			SetKeyword,
			Reset,
			GetKeywordValue,
		}
        
        /// <summary>
        /// Each numeric value is also the index of the keyword's canonical name in _validKeywords.
        /// A new keyword must therefore sit at the same position here and in tmpKW, appear in
        /// InitHash, and have a case in PerformAction. LastCount follows the last real keyword and
        /// equals 87, the number of names.
        /// </summary>
        internal enum Keywords
        {
            /*0*/
            Database,
            /// <summary>
            /// Its canonical text is "User ID" with a space; InitHash also accepts UserID and uid.
            /// </summary>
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
            /*13*/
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

			//pureQuery properties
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
		    /// <summary>
		    /// Index 68; its property has no tracing.
		    /// </summary>
		    InternalProperty9,
            CurrentSQLID,
		    NewPWD,

			//pureQuery properties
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

			/// <summary>
			/// Index 86, the last real keyword.
			/// </summary>
			LibraryList,

			/// <summary>
			/// Equals 87, the number of canonical names. PerformAction has no case for it and
			/// throws if it is ever passed in.
			/// </summary>
			LastCount,
		};

		/// <summary>
		/// Runs once before any member is used and builds both lookup tables: the canonical names
		/// in Keywords order, and the alias map. Since the two are filled independently, their
		/// agreement with the Keywords enum depends only on the order of the entries.
		/// </summary>
		static DB2ConnectionStringBuilder()
		{
            // These spellings are the keys under which SetValue stores base entries.
            // ConnectionString therefore emits, for example, "User ID", "Max Pool Size" and
            // "Connect Timeout" with spaces, whatever spelling the caller used.
            string[] tmpKW = {
                                /*0*/
                                 "Database"
                                ,"User ID"
                                ,"Password"
                                ,"Server"
                                ,"Connection Lifetime"
                                ,"Connection Reset"
                                ,"Enlist"
                                ,"Max Pool Size"
                                ,"Min Pool Size"
                                ,"Persist Security Info"
								,"ConnStrPwdEncrypt"
								,"EnsureDefaultDFRM"
                                ,"Pooling"
                                ,"Connect Timeout"
                                ,"QueryTimeout"
								,"IsolationLevel"
								,"CurrentSchema"
                                ,"CLISchema"
								,"SysSchema"
								,"DBName"
                                ,"TableType"
								,"SchemaList"
								,"MapDate"
                                ,"MapTime"
                                ,"MapTimestamp"
                                ,"StaticLatch"
                                ,"Graphic"
                                ,"ConvertToLong"
                                ,"Authentication"
                                ,"Instance"
                                ,"Interrupt"
                                ,"ServerType"
                                ,"HostVarParameters"
                                ,"ClientEncAlg"
                                ,"DelimIdent"
								,"TrustedContextSystemUserID"
								,"TrustedContextSystemPassword"
								,"TrustedContextUserRegistryName"
								,"Security"
								,"SSLClientKeystoredb"
								,"SSLClientKeystash"
								,"SSLClientLabel"
								,"SSLClientKeystoreDBPassword"
								,"ConcurrentAccessResolution"
								/*44*/

								,"executionMode"
								,"captureMode"
								,"pureQueryXML"
								,"traceFile"
								,"CodePage"
								,"WalletID"
								,"WalletPwd"
 								,"StatementConcentrator"
 								,"DisableCursorHold"
				                ,"RetrieveXmlInBinaryFormat"
								,"SkipSynonymProcessing"
								,"DB2Explain"
								,"ClientAccountingString"
								,"ClientApplicationName"
								,"ClientUserID"
								,"ClientWorkstationName"
								,"ProgramId"
								,"ProgramName"
								,"SessionTimeZone"
								,"FitHighPrecisionType"
								,"TargetPrincipal"
								,"RetryParameterBindingOnError"
								,"ConnectNodeNumber"
								,"CurrentPackageSet"
								,"InternalProperty9"
			                    ,"CurrentSQLID"
								,"NewPWD"

				// pureQuery properties
								,"allowDynamicSQL"
								,"capturedOnly"
								,"enableDynamicSQLReplacement"
								,"maxNonParmSQL"
								,"sqlLiteralSubstitution"
								,"traceLevel"
								,"propertiesGroupId"
								,"pureQueryXmlRepository"
								,"repositoryRequired"
								/*80*/
								,"ClientCorrelationToken"
						 		,"EnableEFCaseSensitivity"
						 		,"CurrentFunctionPath"
						 		,"SSLServerCertificate"
						 		,"Db2dumpSQLCodes"
						 		,"Db2DumpSQLCodesInterval"

										// LibraryList property
								,"LibraryList"
                             };  // tmpKW
            // The array is kept as given; the n-th entry is the canonical name for Keywords value
            // n.
            _validKeywords = tmpKW;

            // InitHash does not read _validKeywords, so these two assignments could run in either
            // order.
            _keywords = InitHash();

		}  // DB2ConnectionStringBuilder static constructor
        /// <summary>
        /// Builds the alias map. The comparer ignores culture-invariant case, so one entry serves
        /// every capitalisation. Two spellings that differ only in case would make Add throw while
        /// the type is initializing. The capacity of 102 is only a starting size; more entries
        /// simply grow the table.
        /// </summary>
        private static Dictionary<String, Keywords> InitHash()
		{
			// this size of the _keywords hastable should be the number of 
			// keywords exposed above plus extra for the duplicate entries.
			Dictionary<String, Keywords> temp = new Dictionary<String, Keywords>(102, StringComparer.InvariantCultureIgnoreCase);
            temp.Add("Database"                   , Keywords.Database);
            // User_ID has three spellings. The canonical "User ID" comes from _validKeywords, so
            // input as "uid" is written back out as "User ID".
            temp.Add("UserID"                     , Keywords.User_ID);
            temp.Add("User ID"                    , Keywords.User_ID);
            temp.Add("uid"                        , Keywords.User_ID);
            // pwd is the short alias for Password. Both store the same entry under "Password".
            temp.Add("Password"                   , Keywords.Password);
            temp.Add("pwd"                        , Keywords.Password);
            temp.Add("Server"                     , Keywords.Server);
            temp.Add("Connection Lifetime"        , Keywords.ConnectionLifetime);
            temp.Add("Connection Reset"           , Keywords.ConnectionReset);
            temp.Add("Enlist"                     , Keywords.Enlist);
            temp.Add("Max Pool Size"              , Keywords.MaxPoolSize);
            temp.Add("Min Pool Size"              , Keywords.MinPoolSize);
			// Both spellings map to one keyword. The base entry always uses the spaced canonical
			// form.
			temp.Add("PersistSecurityInfo"        , Keywords.PersistSecurityInfo);
			temp.Add("Persist Security Info"      , Keywords.PersistSecurityInfo);
			temp.Add("ConnStrPwdEncrypt"          , Keywords.ConnStrPwdEncrypt);
			temp.Add("EnsureDefaultDFRM"          , Keywords.EnsureDefaultDFRM);
			temp.Add("Pooling"                    , Keywords.Pooling);
			// Three spellings reach Connect_Timeout: ConnectTimeout, "Connect Timeout" and
			// "Connection Timeout".
			temp.Add("ConnectTimeout"             , Keywords.Connect_Timeout);
            temp.Add("Connect Timeout"            , Keywords.Connect_Timeout);
			temp.Add("Connection Timeout"         , Keywords.Connect_Timeout);
			// QueryTimeout, IsolationLevel and CurrentSchema each also accept a spaced form.
			temp.Add("QueryTimeout"               , Keywords.QueryTimeout);
			temp.Add("Query Timeout"              , Keywords.QueryTimeout);
			temp.Add("IsolationLevel"             , Keywords.IsolationLevel);
			temp.Add("Isolation Level"            , Keywords.IsolationLevel);
			temp.Add("CurrentSchema"              , Keywords.CurrentSchema);
			temp.Add("Current Schema"             , Keywords.CurrentSchema);
			temp.Add("CLISchema"                  , Keywords.CLISchema);
			temp.Add("SysSchema"                  , Keywords.SysSchema);
			temp.Add("DBName"                     , Keywords.DBName);
			temp.Add("TableType"                  , Keywords.TableType);
			temp.Add("SchemaList"                 , Keywords.SchemaList);
			temp.Add("MapDate"                    , Keywords.MapDate);
			temp.Add("MapTime"                    , Keywords.MapTime);
			temp.Add("MapTimestamp"               , Keywords.MapTimestamp);
			temp.Add("StaticLatch"                , Keywords.StaticLatch);
			temp.Add("Graphic"                    , Keywords.Graphic);
			temp.Add("ConvertToLong"              , Keywords.ConvertToLong);
			temp.Add("Authentication"             , Keywords.Authentication);
			temp.Add("Instance"                   , Keywords.Instance);
 			temp.Add("Interrupt"                  , Keywords.Interrupt);
			temp.Add("ServerType"                 , Keywords.ServerType);
            temp.Add("HostVarParameters"          , Keywords.HostVarParameters);
			temp.Add("ClientEncAlg"               , Keywords.ClientEncAlg);
			temp.Add("DelimIdent"                 , Keywords.DelimIdent);
			// Each trusted-context keyword has three spellings: joined, spaced, and short (tcsuid,
			// tcspwd, tcurn).
			temp.Add("TrustedContextSystemUserID" , Keywords.TrustedContextSystemUserID);
			temp.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
			temp.Add("tcsuid", Keywords.TrustedContextSystemUserID);
			temp.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
			temp.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
			temp.Add("tcspwd", Keywords.TrustedContextSystemPassword);
			temp.Add("TrustedContextUserRegistryName", Keywords.TrustedContextUserRegistryName);
			temp.Add("Trusted Context User Registry Name", Keywords.TrustedContextUserRegistryName);
			temp.Add("tcurn", Keywords.TrustedContextUserRegistryName);
			// From here on, most keywords have only their canonical spelling, with no aliases.
			temp.Add("Security"                   , Keywords.Security);
			temp.Add("SSLClientKeystoredb"        , Keywords.SSLClientKeystoredb);
			temp.Add("SSLClientKeystash"          , Keywords.SSLClientKeystash);
			temp.Add("SSLClientLabel"             , Keywords.SSLClientLabel);
			temp.Add("SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword);
		
			temp.Add("ConcurrentAccessResolution", Keywords.ConcurrentAccessResolution);

			// pureQuery properties
			temp.Add("executionMode", Keywords.executionMode);
			temp.Add("captureMode", Keywords.captureMode);
			temp.Add("pureQueryXML", Keywords.pureQueryXML); 
			temp.Add("traceFile", Keywords.traceFile);
			temp.Add("CodePage", Keywords.CodePage);
			temp.Add("WalletID", Keywords.WalletID);
			temp.Add("WalletPwd", Keywords.WalletPwd);
			temp.Add("StatementConcentrator", Keywords.StatementConcentrator);
			temp.Add("DisableCursorHold", Keywords.DisableCursorHold);
			temp.Add("RetrieveXmlInBinaryFormat", Keywords.RetrieveXmlInBinaryFormat);
			temp.Add("SkipSynonymProcessing", Keywords.SkipSynonymProcessing);
			temp.Add("DB2Explain", Keywords.DB2Explain);
			temp.Add("ClientAccountingString", Keywords.ClientAccountingString);
			temp.Add("ClientApplicationName", Keywords.ClientApplicationName);
			temp.Add("ClientUserID", Keywords.ClientUserID);
			temp.Add("ClientWorkstationName", Keywords.ClientWorkstationName);
			temp.Add("ProgramId", Keywords.ProgramId);
			temp.Add("ProgramName", Keywords.ProgramName);
			temp.Add("SessionTimeZone", Keywords.SessionTimeZone);
			temp.Add("FitHighPrecisionType", Keywords.FitHighPrecisionType);
			temp.Add("TargetPrincipal", Keywords.TargetPrincipal);
			temp.Add("RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError);
			temp.Add("ConnectNodeNumber", Keywords.ConnectNodeNumber);
			temp.Add("CurrentPackageSet", Keywords.CurrentPackageSet);
			temp.Add("InternalProperty9", Keywords.InternalProperty9);
			temp.Add("CurrentSQLID", Keywords.CurrentSQLID);
			temp.Add("NewPWD", Keywords.NewPWD);

			// Only their canonical spellings are accepted.
			temp.Add("allowDynamicSQL", Keywords.allowDynamicSQL);
			temp.Add("capturedOnly", Keywords.capturedOnly);
			temp.Add("enableDynamicSQLReplacement", Keywords.enableDynamicSQLReplacement);
			temp.Add("maxNonParmSQL", Keywords.maxNonParmSQL);
			temp.Add("sqlLiteralSubstitution", Keywords.sqlLiteralSubstitution);
			temp.Add("traceLevel", Keywords.traceLevel);
			temp.Add("propertiesGroupId", Keywords.propertiesGroupId);
			temp.Add("pureQueryXmlRepository", Keywords.pureQueryXmlRepository);
			temp.Add("repositoryRequired", Keywords.repositoryRequired);
			temp.Add("ClientCorrelationToken", Keywords.ClientCorrelationToken);
			temp.Add("EnableEFCaseSensitivity", Keywords.EnableEFCaseSensitivity);
			temp.Add("CurrentFunctionPath", Keywords.CurrentFunctionPath);
			temp.Add("SSLServerCertificate", Keywords.SSLServerCertificate);
			temp.Add("Db2dumpSQLCodes", Keywords.Db2dumpSQLCodes);
			temp.Add("Db2DumpSQLCodesInterval", Keywords.Db2DumpSQLCodesInterval);

			// LibraryList property
			temp.Add("LibraryList", Keywords.LibraryList);

			return temp;

		} //InitHash

		// DB2ConnectionStringBuilder constructor
		public DB2ConnectionStringBuilder(string connectionString)
		{
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;

			// The input is traced only after passing through
			// DB2Connection.RemoveConnectionStringPassword, not verbatim.
			if ( bTrace ) DB2Trace.PDEntry1(446890445u, 6u, 0, DB2Connection.RemoveConnectionStringPassword(connectionString, true));			
			// A null or empty string leaves every field at its initializer. Otherwise the base
			// ConnectionString setter parses the text and assigns each pair through this class's
			// indexer. Aliases, type conversion and range checks all apply, so a bad value makes
			// the constructor throw.
			if ( connectionString != null && connectionString.Length > 0 )
			{
				this.ConnectionString = connectionString;
			}
			// Only after this point does Clear reset fields to their defaults.
			_bDoneConstructor = true;

			if ( bTrace ) DB2Trace.PDExit(446890445u, 0, retcode);
		}  // DB2ConnectionStringBuilder constructor
		#endregion

		#region Property
			/// <summary>
			/// Accepts any recognised spelling, ignoring case. A read returns the typed field
			/// value, such as a boxed int, bool or string, not the stored text, and an unknown
			/// keyword throws from GetIndex instead of returning null.
			/// </summary>
			public override Object this[string keyword]
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890567u, 6u, 0, keyword);			

				// Reads come from the field, so a keyword that was never set still yields its
				// default; for example, this["Pooling"] on a new builder returns true.
				Object result = GetKeywordValue(GetIndex(keyword));

				if ( bTrace ) DB2Trace.PDExit(446890567u, 0, retcode);
				return result;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890568u, 6u, 0, keyword);			

				// Assigning null removes the keyword and restores its default instead of storing
				// anything; for example, this["uid"] = null calls Remove("uid").
				if (null != value) 
				{
					// An unknown keyword throws here, before any state changes.
					Keywords index = GetIndex(keyword);
					// PerformAction converts the object and calls the public property setter. A
					// value that fails conversion or validation throws before either the base
					// entry or the field changes.
					PerformAction(index, value, ActionType.SetKeyword);
				}
				else 
				{
					// Remove returns false for an unknown keyword, so assigning null to one is
					// silently ignored.
					Remove(keyword);
				}
				if ( bTrace ) DB2Trace.PDExit(446890568u, 0, retcode);
			}

		}
		#endregion

		#region DB2 properties

		#region Database
		[ResDescription("DB2ConnectionStringBuilder_Database")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Source")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Database")]
		public string Database 
		{
			// Reads the field only. A builder whose Database was never set reports "".
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890573u);			

				String result = (_Database != null)?_Database:"";
				if ( bTrace ) DB2Trace.PDExit1(446890573u, 0, retcode, 6u, 0, result);

				return result;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890574u, 6u, 0, value);			

				// SetValue runs before the field assignment and throws on null. A null assignment
				// therefore leaves both the base entry and _Database as they were.
				SetValue("Database", value);
				_Database = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890574u, 0, retcode);
			}
		}
			#endregion

			#region UserId
		/// <summary>
		/// Stored in the base dictionary under the canonical "User ID". ConnectionString emits
		/// "User ID=..." whether the input used uid, UserID or User ID.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_UserID")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("UserID")]
		public string UserID 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890446u);			

				String result = (_UserID != null)?_UserID:"";
				if ( bTrace ) DB2Trace.PDExit1(446890446u, 0, retcode, 6u, 0, result);

				return result;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890447u, 6u, 0, value);			

				SetValue("User ID", value);
				_UserID = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890447u, 0, retcode);
			}
		}
			#endregion

			#region Password
		/// <summary>
		/// PasswordPropertyText masks the value in a property grid. The getter still returns clear
		/// text; only the trace records "******".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Password")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Password")]
		[PasswordPropertyText(true)]
		public string Password 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
			
				// Parameters and property get are the sensative data
				if ( bTrace ) DB2Trace.PDEntry(446890571u);			
				// The real value is never written to the trace, on entry or on exit.
				if ( bTrace ) DB2Trace.PDExit1(446890571u, 0, retcode, 6u, 0, "******");
				
				return (_Password != null)?_Password:"";
			}
			set 
			{
			  bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			  ulong retcode = 0;

		  // Parameters and property get are the sensative data
			  if ( bTrace ) DB2Trace.PDEntry1(446890572u, 6u, 0, "******");			
			  
				// The base entry holds the clear password, so it appears in ConnectionString.
				SetValue("Password", value);
				_Password = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890572u, 0, retcode);
			}
		}

			#endregion

			#region Server
		/// <summary>
		/// Free text with no validation. The Source category groups it with Database and ServerType
		/// in a property grid.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Server")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Source")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Server")]
		public string Server 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890575u);			
				
				// Unlike Database, the exit trace records the raw field, which may be null; the
				// caller still receives "".
				if ( bTrace ) DB2Trace.PDExit1(446890575u, 0, retcode, 6u, 0, _Server);
				
				return (_Server != null)?_Server:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890576u, 6u, 0, value);			
				
				// Stored under "Server", its only spelling.
				SetValue("Server", value);
				_Server = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890576u, 0, retcode);
			}
		}
			#endregion

			#region Pooling

			#region
		/// <summary>
		/// Default is true. The base entry is the bool's text, so false appears as "Pooling=False"
		/// in ConnectionString.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Pooling")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Pooling")]
		public bool Pooling 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890577u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890577u, 0, retcode, 34u, 0, _Pooling);
				
				return _Pooling;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890578u, 6u, 0, value);			
				
				// SetValue(bool) writes "True" or "False".
				SetValue("Pooling", value);
				_Pooling = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890578u, 0, retcode);
			}
		}
			#endregion
			#region Min Pool Size
		/// <summary>
		/// A negative value throws and leaves the builder unchanged. 0 is both the default and the
		/// reset value.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_MinPoolSize")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Min Pool Size")]
		public int MinPoolSize 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890579u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890579u, 0, retcode, 13u, 0, _MinPoolSize);
				
				return _MinPoolSize;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890580u, 13u, 0, value);			
				
				// The check runs first, so a rejected value never reaches the base dictionary.
				if (value < 0) {
					throw ADP.InvalidConnectionOption("Min Pool Size");
				}

				SetValue("Min Pool Size", value);
				_MinPoolSize = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890580u, 0, retcode);
			}
		}
			#endregion

			#region Max Pool Size
		/// <summary>
		/// Only negative values are rejected; for example, 0 passes, and -1 throws.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_MaxPoolSize")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Max Pool Size")]
		public int MaxPoolSize 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890581u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890581u, 0, retcode, 13u, 0, _MaxPoolSize);
				
				return _MaxPoolSize;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890582u, 13u, 0, value);			
				
				// Same rule as MinPoolSize: the value must be 0 or more.
				if (value < 0) {
					throw ADP.InvalidConnectionOption("Max Pool Size");
				}

				SetValue("Max Pool Size", value);
				_MaxPoolSize = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890582u, 0, retcode);
			}
		}			
			#endregion

			#region "Connection Reset"
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ConnectionReset")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Connection Reset")]
		public bool ConnectionReset
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890585u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890585u, 0, retcode, 34u, 0, _ConnectionReset);
				
				return _ConnectionReset;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890586u, 34u, 0, value);			
				
				SetValue("Connection Reset", value);
				_ConnectionReset = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890586u, 0, retcode);
			}
		}
			#endregion

			#region Connection Lifetime
		/// <summary>
		/// The property's name uses "LifeTime", while the keyword and DisplayName use "Connection
		/// Lifetime". The indexer routes the keyword here regardless.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ConnectionLifetime")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Connection Lifetime")]
		public int ConnectionLifeTime
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890587u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890587u, 0, retcode, 13u, 0, _ConnectionLifetime);
				
				return _ConnectionLifetime;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890588u, 13u, 0, value);			
				
				// -1 and 0 are accepted, and -2 throws; the lower bound is one below the pool-size
				// bounds.
				if (value < -1) {
					throw ADP.InvalidConnectionOption("Connection Lifetime");
				}

				SetValue("Connection Lifetime", value);
				_ConnectionLifetime = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890588u, 0, retcode);
			}
		}
			#endregion

			#region Enlist
		/// <summary>
		/// Hidden from the property grid, but still settable through the "Enlist" keyword or in
		/// code. It defaults to true.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Enlist")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Enlist")]
        [ Browsable(false) ]
		public bool Enlist
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890589u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890589u, 0, retcode, 34u, 0, _Enlist);
				
				return _Enlist;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890590u, 34u, 0, value);			
				
				SetValue("Enlist", value);
				_Enlist = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890590u, 0, retcode);
			}
		}
			#endregion

			#endregion
			#region PersistSecurityInfo
		/// <summary>
		/// Both "PersistSecurityInfo" and "Persist Security Info" reach this property; the entry is
		/// written under the spaced form.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_PersistSecurityInfo")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("PersistSecurityInfo")]
		public bool PersistSecurityInfo
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890591u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890591u, 0, retcode, 34u, 0, _PersistSecurityInfo);
				
				return _PersistSecurityInfo;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890592u, 34u, 0, value);			
				
				// The key here is the canonical spaced spelling, not the property name.
				SetValue("Persist Security Info", value);
				_PersistSecurityInfo = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890592u, 0, retcode);
			}
		}

			#endregion

		#region ConnStrPwdEncrypt
        /// <summary>
        /// Hidden from the property grid and without a description or category, but reachable
        /// through the "ConnStrPwdEncrypt" keyword. It defaults to true.
        /// </summary>
        [Browsable(false)] 
		public bool ConnStrPwdEncrypt
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890593u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890593u, 0, retcode, 34u, 0, _ConnStrPwdEncrypt);
				
				return _ConnStrPwdEncrypt;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890594u, 34u, 0, value);			
				
				SetValue("ConnStrPwdEncrypt", value);
				_ConnStrPwdEncrypt = value;
				 
				if ( bTrace ) DB2Trace.PDExit(446890594u, 0, retcode);
			}
		}
		#endregion

		#region EnsureDefaultDFRM
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_EnsureDefaultDFRM")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("EnsureDefaultDFRM")]
		public bool EnsureDefaultDFRM
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890595u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890595u, 0, retcode, 34u, 0, _EnsureDefaultDFRM);
				
				return _EnsureDefaultDFRM;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890596u, 34u, 0, value);			
				
				SetValue("EnsureDefaultDFRM", value);
				_EnsureDefaultDFRM = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890596u, 0, retcode);
			}
		}
			#endregion

			#region Connection Timeout
		/// <summary>
		/// The property name carries an underscore, while DisplayName shows "Connect Timeout".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ConnectionTimeout")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Connect Timeout")]
		public int Connect_Timeout
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890583u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890583u, 0, retcode, 13u, 0, _ConnectTimeout);
				
				return _ConnectTimeout;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890584u, 13u, 0, value);			
				
				// Accepted range is 0 to 32767 inclusive; for example, 32767 passes, and 32768
				// throws.
				if (value < 0 || value > 32767) {
					throw ADP.InvalidConnectionOption("Connect Timeout");
				}

				SetValue("Connect Timeout", value);
				_ConnectTimeout = value;
				
				if ( bTrace ) DB2Trace.PDExit(446890584u, 0, retcode);
			}
		}
			#endregion

			#region QueryTimeout
		/// <summary>
		/// Defaults to -1, but the setter accepts only 0 or more.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_QueryTimeout")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("QueryTimeout")]
		public int QueryTimeout
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891103u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891103u, 0, retcode, 13u, 0, _QueryTimeout);
				
				return _QueryTimeout;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891104u, 13u, 0, value);			
				
				// -1 cannot be set back here. Only Remove, Clear or a new builder restore it.
				if ( value < 0 ) {
					throw ADP.InvalidConnectionOption("QueryTimeout");
				}

				SetValue("QueryTimeout", value);
				_QueryTimeout = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891104u, 0, retcode);
			}
		}
			#endregion

			#region IsolationLevel
		/// <summary>
		/// Free text with no validation here. Both "IsolationLevel" and "Isolation Level" reach it.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_IsolationLevel")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("IsolationLevel")]
		[Browsable(true)]		
		public string IsolationLevel
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890597u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446890597u, 0, retcode, 6u, 0, _IsolationLevel);
				
				return (_IsolationLevel != null)?_IsolationLevel:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446890598u, 6u, 0, value);			
				
				// The base entry uses the joined spelling "IsolationLevel", which is canonical in
				// tmpKW.
				SetValue("IsolationLevel", value);
				
				_IsolationLevel = value;
				

				if ( bTrace ) DB2Trace.PDExit(446890598u, 0, retcode);
			}
		}
			#endregion

			#region CurrentSchema
		/// <summary>
		/// Both "CurrentSchema" and "Current Schema" map here; the entry uses the joined form.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_CurrentSchema")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CurrentSchema")]
		public string CurrentSchema 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891105u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891105u, 0, retcode, 6u, 0, _CurrentSchema);
				
				return (_CurrentSchema != null)?_CurrentSchema:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891106u, 6u, 0, value);			
				
				SetValue("CurrentSchema", value);
				
				_CurrentSchema = value;
				

				if ( bTrace ) DB2Trace.PDExit(446891106u, 0, retcode);
			}
		}
			#endregion

			#region CLISchema
		/// <summary>
		/// CLISchema, SysSchema and DBName below are unvalidated strings. Each has one spelling,
		/// and each reads as "" until set.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_CLISchema")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CLISchema")]
		public string CLISchema
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891107u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891107u, 0, retcode, 6u, 0, _CLISchema);
				
				return (_CLISchema != null)?_CLISchema:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891108u, 6u, 0, value);			
				
				SetValue("CLISchema", value);
				
				_CLISchema = value;
				

				if ( bTrace ) DB2Trace.PDExit(446891108u, 0, retcode);
			}
		}

			#endregion

			#region SysSchema
		/// <summary>
		/// Null after Reset, reported as "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SysSchema")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SysSchema")]
		public string SysSchema 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891109u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891109u, 0, retcode, 6u, 0, _SysSchema);
				
				return (_SysSchema != null)?_SysSchema:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891110u, 6u, 0, value);			
				
				SetValue("SysSchema", value);
				
				_SysSchema = value;
				

				if ( bTrace ) DB2Trace.PDExit(446891110u, 0, retcode);
			}
		}

			#endregion

			#region DBName
		/// <summary>
		/// Null until set or after Reset; reported as "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_DBName")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("DBName")]
		public string DBName 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891111u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891111u, 0, retcode, 6u, 0, _DBName);
				
				return (_DBName != null)?_DBName:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891112u, 6u, 0, value);			
				
				SetValue("DBName", value);
				
				_DBName = value;
				

				if ( bTrace ) DB2Trace.PDExit(446891112u, 0, retcode);
			}
		}

			#endregion

			#region TableType
		/// <summary>
		/// Hidden from the property grid but still settable through the "TableType" keyword.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_TableType")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TableType")]
		[Browsable(false)]
		
		public string TableType 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891113u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891113u, 0, retcode, 6u, 0, _TableType);

				return (_TableType != null)?_TableType:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891114u, 6u, 0, value);			
				
				SetValue("TableType", value);
				_TableType = value;

				if ( bTrace ) DB2Trace.PDExit(446891114u, 0, retcode);
			}
		}

			#endregion

			#region SchemaList
		/// <summary>
		/// Browsable is stated explicitly; the value is stored as given.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SchemaList")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SchemaList")]
		[Browsable(true)]

		public string SchemaList
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891115u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891115u, 0, retcode, 6u, 0, _SchemaList);
				
				return (_SchemaList != null)?_SchemaList:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891116u, 6u, 0, value);			
				
				SetValue("SchemaList", value);
				
				_SchemaList = value;
				

				if ( bTrace ) DB2Trace.PDExit(446891116u, 0, retcode);
			}
		}
		#endregion

		/// <summary>
		/// Declared outside the regions but built like its neighbours. Its field starts as "" and
		/// Reset sets it to null.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_LibraryList")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("LibraryList")]
		[Browsable(true)]
		public string LibraryList
		{
			get
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry(446891821u);

				if (bTrace) DB2Trace.PDExit1(446891821u, 0, retcode, 6u, 0, _LibraryList);

				// The null check covers the state after Reset.
				return (_LibraryList != null) ? _LibraryList : "";
			}
			set
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry1(446891822u, 6u, 0, value);

				// Stored under "LibraryList", its only spelling.
				SetValue("LibraryList", value);

				_LibraryList = value;


				if (bTrace) DB2Trace.PDExit(446891822u, 0, retcode);
			}
		}

        #region MapDate
		/// <summary>
		/// Hidden from the property grid and limited to 0, 1 or 2.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_MapDate")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("MapDate")]
		[Browsable(false)]
		
		public int MapDate 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891119u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891119u, 0, retcode, 13u, 0, _MapDate);
				
				return _MapDate;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891120u, 13u, 0, value);			
				
				// Checked against the three allowed values; for example, 2 passes, and 3 or -1
				// throws before anything is stored.
				if ( value != 0 && value != 1 && value != 2) {
					throw ADP.InvalidConnectionOption("MapDate");
				}

				SetValue("MapDate", value);
				_MapDate = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891120u, 0, retcode);
			}
		}
			#endregion

			#region MapTime
		/// <summary>
		/// Same rules as MapDate: hidden, limited to 0, 1 or 2, and 0 by default.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_MapTime")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("MapTime")]
		[Browsable(false)]
		public int MapTime
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891121u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891121u, 0, retcode, 13u, 0, _MapTime);
				
				return _MapTime;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891122u, 13u, 0, value);			
				
				if ( value != 0 && value != 1 && value != 2) {
					throw ADP.InvalidConnectionOption("MapTime");
				}

				SetValue("MapTime", value);
				_MapTime = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891122u, 0, retcode);
			}
		}
			#endregion

			#region MapTimestamp
		/// <summary>
		/// Same 0, 1 or 2 check as MapDate and MapTime.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_MapTimestamp")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("MapTimestamp")]
		[Browsable(false)]
		public int MapTimestamp
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891123u);			
				
				
				if ( bTrace ) DB2Trace.PDExit1(446891123u, 0, retcode, 13u, 0, _MapTimestamp);
				
				return _MapTimestamp;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891124u, 13u, 0, value);			
				
				if ( value != 0 && value != 1 && value != 2) {
					throw ADP.InvalidConnectionOption("MapTimestamp");
				}

				SetValue("MapTimestamp", value);
				_MapTimestamp = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891124u, 0, retcode);
			}
		}			

			#endregion
			
			#region StatisLatch
		/// <summary>
		/// Any int is accepted and stored as its text. Reset sets it to 0.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_StaticLatch")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("StaticLatch")]
		public int StaticLatch
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891160u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891160u, 0, retcode, 13u, 0, _StaticLatch);
				
				return _StaticLatch;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891161u, 13u, 0, value);			
				
				SetValue("StaticLatch", value);
				_StaticLatch = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891161u, 0, retcode);
			}
		}
			#endregion
			
			#region Graphic
		/// <summary>
		/// Any int is accepted; the default is 0.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Graphic")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Graphic")]
		public int Graphic
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891125u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891125u, 0, retcode, 13u, 0, _Graphic);
				
				return _Graphic;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891126u, 13u, 0, value);			
				
				SetValue("Graphic", value);
				_Graphic = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891126u, 0, retcode);
			}
		}

			#endregion

			#region ConvertToLong
		/// <summary>
		/// Any int is accepted; Reset restores 0.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ConvertToLong")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ConvertToLong")]
		public int ConvertToLong
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891117u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891117u, 0, retcode, 13u, 0, _ConvertToLong);
				
				return _ConvertToLong;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891118u, 13u, 0, value);			
				
				SetValue("ConvertToLong", value);
				_ConvertToLong = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891118u, 0, retcode);
			}
		}

			#endregion

			#region Authentication
		/// <summary>
		/// Linked to ClientEncAlg. Once that is set, only SERVER_ENCRYPT is allowed here, and
		/// setting ClientEncAlg writes SERVER_ENCRYPT here by itself.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Authentication")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Authentication")]
		public string Authentication 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891101u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891101u, 0, retcode, 6u, 0, _Authentication);
				
				// Null after Reset or before any assignment, reported as "".
				return (_Authentication != null)?_Authentication:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891102u, 6u, 0, value);			
				
				// The check applies only while _ClientEncAlg is non-null, meaning ClientEncAlg was
				// set and not removed.
				if (_ClientEncAlg != null) 
				{
                    // The comparison upper-cases the new value, so "server_encrypt" is accepted
                    // too.
                    if (!value.ToUpper().Equals("SERVER_ENCRYPT"))
				    {
				        // Both conflicting values go to the trace before the exception.
				        if (bTrace) DB2Trace.PDData2(446891102u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, _ClientEncAlg);
				        if (bTrace) DB2Trace.PDData2(446891102u, 11u, 6u, 0, "Authentication", 6u, 0, value);
						throw ADP.InvalidConnectionOption("Authentication");
					}
				}
				// Reached only when there is no ClientEncAlg or the value is SERVER_ENCRYPT.
				SetValue("Authentication", value);
				_Authentication = value;
				// Marks Authentication as set by hand. Removing ClientEncAlg then keeps this value
				// instead of removing it.
				bManSet_Authentication = true;
				
				if ( bTrace ) DB2Trace.PDExit(446891102u, 0, retcode);
			}
		}
		#endregion Authentication

			#region Instance
		/// <summary>
		/// Free text; null after Reset, reported as "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Instance")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Instance")]
		public string Instance 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891271u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891271u, 0, retcode, 6u, 0, _Instance);
				
				return (_Instance != null)?_Instance:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891272u, 6u, 0, value);			
				
				SetValue("Instance", value);
				_Instance = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891272u, 0, retcode);
			}
		}
			#endregion Instance

			#region Interrupt
		/// <summary>
		/// Any int is accepted; the default and reset value is 0.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Interrupt")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Interrupt")]
		public int Interrupt 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891273u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891273u, 0, retcode, 13u, 0, _Interrupt);
				
				return _Interrupt;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891274u, 13u, 0, value);			
				
				SetValue("Interrupt", value);
				_Interrupt = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891274u, 0, retcode);
			}
		}
			#endregion Interrupt

			#region Servertype
		/// <summary>
		/// Returns the field without a null check; the field starts as "", Reset gives "", and
		/// SetValue rejects null.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ServerType")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Source")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ServerType")]
		public string ServerType
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891327u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891327u, 0, retcode, 6u, 0, _ServerType);
				
				// Cannot be null here, for the reasons above.
				return _ServerType;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891328u, 6u, 0, value);			
				
				SetValue("ServerType", value);
				_ServerType = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891328u, 0, retcode);
			}
		}
			#endregion Servertype
			#region HostVarParameters
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_HostVarParameters")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("HostVarParameters")]
		public bool HostVarParameters
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891392u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891392u, 0, retcode, 34u, 0, _HostVarParameters);
				
				return _HostVarParameters;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891393u, 34u, 0, value);			
				
				SetValue("HostVarParameters", value);
				_HostVarParameters = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891393u, 0, retcode);
			}
		}
			#endregion

			#region ClientEncAlg
		/// <summary>
		/// Setting this also sets Authentication to SERVER_ENCRYPT. It is refused when
		/// Authentication already holds any other value.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ClientEncAlg")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ClientEncAlg")]
		public string ClientEncAlg 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891339u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891339u, 0, retcode, 6u, 0, _ClientEncAlg);
				
				return (_ClientEncAlg != null)?_ClientEncAlg:"";
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891340u, 6u, 0, value);			
				
				// A null _Authentication means no conflict, and the assignment proceeds.
				if (_Authentication != null) 
				{
                    // Compared in upper case; for example, "server_encrypt" counts as
                    // SERVER_ENCRYPT.
                    if (!_Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
				    {
				        if (bTrace) DB2Trace.PDData2(446891340u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, value);
				        if (bTrace) DB2Trace.PDData2(446891340u, 11u, 6u, 0, "Authentication", 6u, 0, _Authentication);
						throw ADP.InvalidConnectionOption("ClientEncAlg");
					}
				}

				// ClientEncAlg is stored first, so a null value throws here before Authentication
				// is touched.
				SetValue("ClientEncAlg", value);
				_ClientEncAlg = value;
				// Authentication is written directly, bypassing its property, so
				// bManSet_Authentication stays as it was. A later Remove of ClientEncAlg can
				// therefore also remove this implied value.
				SetValue("Authentication", "SERVER_ENCRYPT");
				_Authentication = "SERVER_ENCRYPT";

				if ( bTrace ) DB2Trace.PDExit(446891340u, 0, retcode);
			}
		}
			#endregion ClientEncAlg

			#region DelimIdent
		/// <summary>
		/// Defaults to true. Reset restores true.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_DelimIdent")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("DelimIdent")]
		public bool DelimIdent
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891275u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891275u, 0, retcode, 34u, 0, _DelimIdent);
				
				return _DelimIdent;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891276u, 34u, 0, value);			
				
				SetValue("DelimIdent", value);
				_DelimIdent = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891276u, 0, retcode);
			}
		}
			#endregion DelimIdent

		#region pureQuery properties

		#region executionMode 
		/// <summary>
		/// Stored as given, without validation; starts as "DYNAMIC".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_executionMode")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("executionMode")]
		public string executionMode
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891368u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891368u, 0, retcode, 6u, 0, _executionMode);
				
				return _executionMode;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891369u, 6u, 0, value);			
				
				SetValue("executionMode", value);
				_executionMode = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891369u, 0, retcode);
			}
		}

			#endregion

			#region captureMode 
		/// <summary>
		/// Stored as given; starts as "OFF", and Reset restores "OFF".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_captureMode")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("captureMode")]
		public string captureMode
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891370u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891370u, 0, retcode, 6u, 0, _captureMode);
				
				return _captureMode;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891371u, 6u, 0, value);			
				
				SetValue("captureMode", value);
				_captureMode = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891371u, 0, retcode);
			}
		}

			#endregion

			#region pureQueryXML 
		/// <summary>
		/// Starts as "" and accepts any string.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_pureQueryXML")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("pureQueryXML")]
		public string pureQueryXML
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891372u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891372u, 0, retcode, 6u, 0, _pureQueryXML);
				
				return _pureQueryXML;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891373u, 6u, 0, value);			
				
				SetValue("pureQueryXML", value);
				_pureQueryXML = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891373u, 0, retcode);
			}
		}

			#endregion

			#region traceFile
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_traceFile")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("traceFile")]
		public string traceFile
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891374u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891374u, 0, retcode, 6u, 0, _traceFile);
				
				return _traceFile;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891375u, 6u, 0, value);			
				
				SetValue("traceFile", value);
				_traceFile = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891375u, 0, retcode);
			}
		}

			#endregion

			#region allowDynamicSQL
		/// <summary>
		/// Defaults to false. The base entry is "True" or "False".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_allowDynamicSQL")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("allowDynamicSQL")]
		public bool allowDynamicSQL
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891774u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891774u, 0, retcode, 6u, 0, _allowDynamicSQL);
				
				return _allowDynamicSQL;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891775u, 6u, 0, value);			
				
				SetValue("allowDynamicSQL", value);
				_allowDynamicSQL = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891775u, 0, retcode);
			}
		}

			#endregion

			#region capturedOnly
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_capturedOnly")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("capturedOnly")]
		public bool capturedOnly
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891776u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891776u, 0, retcode, 6u, 0, _capturedOnly);
				
				return _capturedOnly;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891777u, 6u, 0, value);			
				
				SetValue("capturedOnly", value);
				_capturedOnly = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891777u, 0, retcode);
			}
		 }
			#endregion

            #region enableDynamicSQLReplacement
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_enableDynamicSQLReplacement")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("enableDynamicSQLReplacement")]
		public bool enableDynamicSQLReplacement
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891778u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891778u, 0, retcode, 6u, 0, _enableDynamicSQLReplacement);
				
				return _enableDynamicSQLReplacement;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891779u, 6u, 0, value);			
				
				SetValue("enableDynamicSQLReplacement", value);
				_enableDynamicSQLReplacement = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891779u, 0, retcode);
			}
		}

			#endregion

			#region maxNonParmSQL
		/// <summary>
		/// Any int is accepted, including negatives; the default is -1.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_maxNonParmSQL")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("maxNonParmSQL")]
		public int maxNonParmSQL
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891780u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891780u, 0, retcode, 6u, 0, _maxNonParmSQL);
				
				return _maxNonParmSQL;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891781u, 6u, 0, value);			
				
				SetValue("maxNonParmSQL", value);
				_maxNonParmSQL = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891781u, 0, retcode);
			}
		}

			#endregion

			#region sqlLiteralSubstitution
		/// <summary>
		/// The property stores the value as given. The indexer path upper-cases it first, so
		/// this["sqlLiteralSubstitution"] = "enable" stores "ENABLE".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_sqlLiteralSubstitution")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("sqlLiteralSubstitution")]
		public string sqlLiteralSubstitution
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891782u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891782u, 0, retcode, 6u, 0, _sqlLiteralSubstitution);
				
				return _sqlLiteralSubstitution;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891783u, 6u, 0, value);			
				
				// No upper-casing happens here.
				SetValue("sqlLiteralSubstitution", value);
				_sqlLiteralSubstitution = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891783u, 0, retcode);
			}
		}

			#endregion

			#region traceLevel
		/// <summary>
		/// Starts as "OFF" and is reset to "OFF".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_traceLevel")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("traceLevel")]
		public string traceLevel
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891784u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891784u, 0, retcode, 6u, 0, _traceLevel);
				
				return _traceLevel;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891785u, 6u, 0, value);			
				
				SetValue("traceLevel", value);
				_traceLevel = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891785u, 0, retcode);
			}
		}

			#endregion

			#region propertiesGroupId
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_propertiesGroupId")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("propertiesGroupId")]
		public string propertiesGroupId
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891786u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891786u, 0, retcode, 6u, 0, _propertiesGroupId);
				
				return _propertiesGroupId;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891787u, 6u, 0, value);			
				
				SetValue("propertiesGroupId", value);
				_propertiesGroupId = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891787u, 0, retcode);
			}
		}

			#endregion

			#region pureQueryXmlRepository
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_pureQueryXmlRepository")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("pureQueryXmlRepository")]
		public string pureQueryXmlRepository
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891788u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891788u, 0, retcode, 6u, 0, _pureQueryXmlRepository);
				
				return _pureQueryXmlRepository;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891789u, 6u, 0, value);			
				
				SetValue("pureQueryXmlRepository", value);
				_pureQueryXmlRepository = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891789u, 0, retcode);
			}
		}

			#endregion
			#region repositoryRequired
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_repositoryRequired")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("repositoryRequired")]
		public string repositoryRequired
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891790u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891790u, 0, retcode, 6u, 0, _repositoryRequired);
				
				return _repositoryRequired;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891791u, 6u, 0, value);			
				
				SetValue("repositoryRequired", value);
				_repositoryRequired = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891791u, 0, retcode);
			}
		}

			#endregion
		#endregion pureQuery properties
			
		#region DB2CLI properties

		#region CodePage
		/// <summary>
		/// Any int is accepted; 0 is the default and reset value.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_CodePage")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CodePage")]
		public int CodePage
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891376u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891376u, 0, retcode, 13u, 0, _CodePage);
				
				return _CodePage;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891377u, 13u, 0, value);			
				
				SetValue("CodePage", value);
				_CodePage = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891377u, 0, retcode);
			}
		}
			#endregion

			#region WalletID
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_WalletID")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("WalletID")]
		public string WalletID
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891378u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891378u, 0, retcode, 6u, 0, _WalletID);
				
				return _WalletID;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891379u, 6u, 0, value);			
				
				SetValue("WalletID", value);
				_WalletID = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891379u, 0, retcode);
			}
		}
			#endregion

			#region WalletPwd
		/// <summary>
		/// Masked only in trace output. There is no PasswordPropertyText attribute, so a property
		/// grid shows it in clear.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_WalletPwd")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("WalletPwd")]
		public string WalletPwd
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
			
				// Parameters and property get are the sensative data
				if ( bTrace ) DB2Trace.PDEntry(446891380u);			
				if ( bTrace ) DB2Trace.PDExit1(446891380u, 0, retcode, 6u, 0, "******");
				
				// The real value is returned even though the trace shows "******".
				return _WalletPwd;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
			
				// Parameters and property get are the sensative data
				if ( bTrace ) DB2Trace.PDEntry1(446891381u, 6u, 0, "******");			
				
				SetValue("WalletPwd", value);
				_WalletPwd = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891381u, 0, retcode);
			}
		}

			#endregion

		#region "TrustedContextSystemUserID" 
		/// <summary>
		/// Reachable as TrustedContextSystemUserID, "Trusted Context System User ID" or tcsuid.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemUserID")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TrustedContextSystemUserID")]
		public string TrustedContextSystemUserID
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891553u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891553u, 0, retcode, 6u, 0, _TrustedContextSystemUserID);
				
				return _TrustedContextSystemUserID;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891554u, 6u, 0, value);			
				
				SetValue("TrustedContextSystemUserID", value);
				_TrustedContextSystemUserID = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891554u, 0, retcode);
			}
		}
			#endregion
		#region "TrustedContextSystemPassword" 
		/// <summary>
		/// Reachable as TrustedContextSystemPassword, "Trusted Context System Password" or tcspwd.
		/// It is masked in the grid and in trace output.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemPassword")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TrustedContextSystemPassword")]
		[PasswordPropertyText(true)]
		public string TrustedContextSystemPassword 
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
			
				// Parameters and property get are the sensative data
				if ( bTrace ) DB2Trace.PDEntry(446891555u);			
				if ( bTrace ) DB2Trace.PDExit1(446891555u, 0, retcode, 6u, 0, "******");
				
				return _TrustedContextSystemPassword;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
			
				// Parameters and property get are the sensative data
				if ( bTrace ) DB2Trace.PDEntry1(446891556u, 6u, 0, "******");			
				
				SetValue("TrustedContextSystemPassword", value);
				_TrustedContextSystemPassword = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891556u, 0, retcode);
			}
		}

			#endregion

		#region "TrustedContextUserRegistryName" 
		/// <summary>
		/// Hidden from the property grid. Reachable as TrustedContextUserRegistryName, "Trusted
		/// Context User Registry Name" or tcurn.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_TrustedContextUserRegistryName")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TrustedContextUserRegistryName")]
		[Browsable(false)]
		public string TrustedContextUserRegistryName
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891823u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891823u, 0, retcode, 6u, 0, _TrustedContextUserRegistryName);
				
				return _TrustedContextUserRegistryName;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891824u, 6u, 0, value);			
				
				SetValue("TrustedContextUserRegistryName", value);
				_TrustedContextUserRegistryName = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891824u, 0, retcode);
			}
		}
			#endregion

		#region "Security" 
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Security")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Security")]
		public string Security
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891354u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891354u, 0, retcode, 6u, 0, _Security);
				
				return _Security;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891353u, 6u, 0, value);			
				
				SetValue("Security", value);
				_Security = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891353u, 0, retcode);
			}
		}
			#endregion

		#region "SSLClientKeystoredb" 
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SSLClientKeystoredb")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SSLClientKeystoredb")]
		public string SSLClientKeystoredb
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891359u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891359u, 0, retcode, 6u, 0, _SSLClientKeystoredb);
				
				return _SSLClientKeystoredb;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891358u, 6u, 0, value);			
				
				SetValue("SSLClientKeystoredb", value);
				_SSLClientKeystoredb = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891358u, 0, retcode);
			}
		}
			#endregion
		#region "SSLClientKeystash" 
		/// <summary>
		/// Starts as "", and its value is traced in clear.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SSLClientKeystash")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SSLClientKeystash")]
		public string SSLClientKeystash
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891361u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891361u, 0, retcode, 6u, 0, _SSLClientKeystash);
				
				return _SSLClientKeystash;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891360u, 6u, 0, value);			
				
				SetValue("SSLClientKeystash", value);
				_SSLClientKeystash = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891360u, 0, retcode);
			}
		}
			#endregion
		#region "SSLClientLabel" 
		/// <summary>
		/// Starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SSLClientLabel")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SSLClientLabel")]
		public string SSLClientLabel
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891363u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891363u, 0, retcode, 6u, 0, _SSLClientLabel);
				
				return _SSLClientLabel;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891362u, 6u, 0, value);			
				
				SetValue("SSLClientLabel", value);
				_SSLClientLabel = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891362u, 0, retcode);
			}
		}

			#endregion

		#region "SSLClientKeystoreDBPassword" 
		/// <summary>
		/// Masked in trace output, but not marked PasswordPropertyText.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SSLClientKeystoreDBPassword")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SSLClientKeystoreDBPassword")]
		public string SSLClientKeystoreDBPassword
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891365u);			
				
				// Only the trace is masked; the clear value is still returned.
				if ( bTrace ) DB2Trace.PDExit1(446891365u, 0, retcode, 6u, 0, "******");
				
				return _SSLClientKeystoreDBPassword;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891364u, 6u, 0, "******");			
				
				SetValue("SSLClientKeystoreDBPassword", value);
				_SSLClientKeystoreDBPassword = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891364u, 0, retcode);
			}
		}

			#endregion

		#region "ConcurrentAccessResolution" 
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ConcurrentAccessResolution")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ConcurrentAccessResolution")]
		public string ConcurrentAccessResolution
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891367u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891367u, 0, retcode, 6u, 0, _ConcurrentAccessResolution);

				return _ConcurrentAccessResolution;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891366u, 6u, 0, value);
				
				SetValue("ConcurrentAccessResolution", value);
				_ConcurrentAccessResolution = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891366u, 0, retcode);
			}
		}

			#endregion

		#region StatementConcentrator
		/// <summary>
		/// Accepts only "", "off" or "literals", compared with the current culture and ignoring
		/// case; null throws.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_StatementConcentrator")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("StatementConcentrator")]
		public string StatementConcentrator
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891404u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891404u, 0, retcode, 6u, 0, _StatementConcentrator);
				
				return _StatementConcentrator;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891405u, 6u, 0, value);			
				
				// "LITERALS" and "" pass. "on" throws before any state changes, and so does null,
				// through the first test.
				if (value == null || (!value.Equals("off", StringComparison.CurrentCultureIgnoreCase) 
					&& !value.Equals("literals", StringComparison.CurrentCultureIgnoreCase) && value.Length > 0)) 
				{
					throw ADP.InvalidConnectionOption("StatementConcentrator");
				}
				else 
				{
					// Stored exactly as given, so "LITERALS" keeps its case.
					SetValue("StatementConcentrator", value);
					_StatementConcentrator = value;
				}
				
				if ( bTrace ) DB2Trace.PDExit(446891405u, 0, retcode);
			}
		}
		#endregion

		#region DisableCursorHold
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_DisableCursorHold")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("DisableCursorHold")]
		public bool DisableCursorHold
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891406u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891406u, 0, retcode, 34u, 0, _DisableCursorHold);
				
				return _DisableCursorHold;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891407u, 34u, 0, value);			
				
				SetValue("DisableCursorHold", value);
				_DisableCursorHold = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891407u, 0, retcode);
			}
		}
			#endregion

		#region RetrieveXmlInBinaryFormat
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("RetrieveXmlInBinaryFormat")]
		public bool RetrieveXmlInBinaryFormat
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891414u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891414u, 0, retcode, 34u, 0, _RetrieveXmlInBinaryFormat);
				
				return _RetrieveXmlInBinaryFormat;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891415u, 34u, 0, value);			
				
				SetValue("RetrieveXmlInBinaryFormat", value);
				_RetrieveXmlInBinaryFormat = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891415u, 0, retcode);
			}
		}
			#endregion
		#region SkipSynonymProcessing
		/// <summary>
		/// Defaults to true, and Reset restores true.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SkipSynonymProcessing")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SkipSynonymProcessing")]
		public bool SkipSynonymProcessing
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891420u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891420u, 0, retcode, 34u, 0, _SkipSynonymProcessing);
				
				return _SkipSynonymProcessing;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891421u, 34u, 0, value);			
				
				SetValue("SkipSynonymProcessing", value);
				_SkipSynonymProcessing = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891421u, 0, retcode);
			}
		}
		#endregion		


			#region DB2Explain
		/// <summary>
		/// Accepts only "", off, snapshot, table or snapshotandtable, compared with the current
		/// culture and ignoring case.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_DB2Explain")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("DB2Explain")]
		public string DB2Explain
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891431u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891431u, 0, retcode, 6u, 0, _DB2Explain);
				
				return _DB2Explain;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891432u, 6u, 0, value);			
				
				// For example, "SnapShotAndTable" passes, while "explain" or null throws before
				// anything is stored.
				if (value == null || (!value.Equals("off",StringComparison.CurrentCultureIgnoreCase) && !value.Equals("snapshot",StringComparison.CurrentCultureIgnoreCase)
					&& !value.Equals("table",StringComparison.CurrentCultureIgnoreCase) && !value.Equals("snapshotandtable",StringComparison.CurrentCultureIgnoreCase) 
					&& value.Length > 0)) 
				{
					throw ADP.InvalidConnectionOption("DB2Explain");
				}
				else 
				{
					SetValue("DB2Explain", value);
					_DB2Explain = value;
				}
				
				if ( bTrace ) DB2Trace.PDExit(446891432u, 0, retcode);
			}
		}

			#endregion

		#region "ClientAccountingString" 
		/// <summary>
		/// Uses a DB2Connection resource key for its description and has no category.
		/// </summary>
		[ResDescription("DB2Connection_ClientAccountingInformation")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ClientAccountingString")]
		public string ClientAccountingString
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891436u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891436u, 0, retcode, 6u, 0, _ClientAccountingString);
				
				return _ClientAccountingString;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891437u, 6u, 0, value);			
				
				SetValue("ClientAccountingString", value);
				_ClientAccountingString = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891437u, 0, retcode);
			}
		}		
			#endregion

		#region ClientApplicationName
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2Connection_ClientApplicationInformation")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ClientApplicationName")]
		public string ClientApplicationName
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891438u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891438u, 0, retcode, 6u, 0, _ClientApplicationName);
				
				return _ClientApplicationName;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891439u, 6u, 0, value);			
				
				SetValue("ClientApplicationName", value);
				_ClientApplicationName = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891439u, 0, retcode);
			}
		}		
			#endregion

		#region ClientUserID
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2Connection_ClientUser")]		
		[RefreshProperties(RefreshProperties.All)]		
		[DisplayName("ClientUserID")]		
		public string ClientUserID
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891440u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891440u, 0, retcode, 6u, 0, _ClientUserID);
				
				return _ClientUserID;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891441u, 6u, 0, value);			
				
				SetValue("ClientUserID", value);
				_ClientUserID = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891441u, 0, retcode);
			}
		}		
			#endregion

		#region ClientWorkstationName
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2Connection_ClientWorkStation")]		
		[RefreshProperties(RefreshProperties.All)]		
		[DisplayName("ClientWorkstationName")]		
		public string ClientWorkstationName
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891442u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891442u, 0, retcode, 6u, 0, _ClientWorkstationName);
				
				return _ClientWorkstationName;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891443u, 6u, 0, value);			
				
				SetValue("ClientWorkstationName", value);
				_ClientWorkstationName = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891443u, 0, retcode);
			}
		}		
			#endregion

		#region ProgramId
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2Connection_ClientProgramID")]		
		[RefreshProperties(RefreshProperties.All)]		
		[DisplayName("ProgramId")]		
		public string ProgramId
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891444u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891444u, 0, retcode, 6u, 0, _ProgramId);
				
				return _ProgramId;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891445u, 6u, 0, value);			
				
				SetValue("ProgramId", value);
				_ProgramId = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891445u, 0, retcode);
			}
		}
			#endregion

		#region ProgramName
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2Connection_ClientProgramName")]		
		[RefreshProperties(RefreshProperties.All)]		
		[DisplayName("ProgramName")]		
		public string ProgramName
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891446u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891446u, 0, retcode, 6u, 0, _ProgramName);
				
				return _ProgramName;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891447u, 6u, 0, value);			
				
				SetValue("ProgramName", value);
				_ProgramName = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891447u, 0, retcode);
			}
		}

			#endregion

		#region SessionTimeZone
		/// <summary>
		/// Write-only. The indexer, TryGetValue and Values read _SessionTimeZone directly.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SessionTimeZone")]		
		[RefreshProperties(RefreshProperties.All)]		
		[DisplayName("SessionTimeZone")]		
		public string SessionTimeZone
		{
			set
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891449u, 6u, 0, value);			
				
				// Null throws, as does any string that DB2TimeStampOffset.IsValidOffset rejects;
				// nothing is stored in either case.
				if (null == value || (!IBM.Data.DB2Types.DB2TimeStampOffset.IsValidOffset(value))) 
				{
					throw ADP.InvalidConnectionOption("SessionTimeZone");
				}

				// Stored only after the offset check has passed.
				SetValue("SessionTimeZone", value);
				_SessionTimeZone = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891449u, 0, retcode);
			} //set method 
			
		} // SessionTimeZone
		
			#endregion
		#region InternalProperty9

        /// <summary>
        /// Hidden from designers and the property grid, and not traced, but reachable through the
        /// "InternalProperty9" keyword.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [ Browsable(false) ]
        public string InternalProperty9
		{
			get 
			{
				// Never null: it starts as "", is reset to "", and SetValue rejects null.
				return _InternalProperty9;
			}
			set 
			{
				
				// A null value throws here before the field changes.
				SetValue("InternalProperty9", value);
				_InternalProperty9 = value;
			}
		}
			#endregion

			#region CurrentSQLID
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_CurrentSQLID")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CurrentSQLID")]
		public string CurrentSQLID
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891433u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891433u, 0, retcode, 6u, 0, _CurrentSQLID);
				
				return _CurrentSQLID;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891434u, 6u, 0, value);			
				
				SetValue("CurrentSQLID", value);
				
				_CurrentSQLID = value;
				

				if ( bTrace ) DB2Trace.PDExit(446891434u, 0, retcode);
			}
		}
		#endregion

		#region FitHighPrecisionType

		/// <summary>
		/// Public as a string but stored as CS_FitHighPrecisionType. Reads convert back through
		/// nmpUtils, so the text returned comes from that conversion, not from the caller's input.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_FitHighPrecisionType")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("FitHighPrecisionType")]
		public string FitHighPrecisionType
		{
			get
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry(446891462u);

                // Converts the stored enum value back into the string form.
                String result = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
			    if (bTrace) DB2Trace.PDExit1(446891462u, 0, retcode, 6u, 0, result);
                return result;
			}

			set
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry1(446891461u, 6u, 0, value);

				// The caller's text goes into the base dictionary as given, before it is
				// converted.
				SetValue("FitHighPrecisionType", value);
                // The enum conversion runs after the base entry is written, so a failure here
                // leaves the new text stored in the base dictionary.
                _FitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);
				
				if (bTrace) DB2Trace.PDExit(446891461u, 0, retcode);
			}
		}

		#endregion

		#region TargetPrincipal

		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_TargetPrincipal")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TargetPrincipal")]
		public string TargetPrincipal
		{
			get
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry(446891468u);

				if (bTrace) DB2Trace.PDExit1(446891468u, 0, retcode, 6u, 0, _TargetPrincipal);

				return _TargetPrincipal;
			}

			set
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry1(446891469u, 6u, 0, value);

				SetValue("TargetPrincipal", value);
				_TargetPrincipal = value;

				if (bTrace) DB2Trace.PDExit(446891469u, 0, retcode);
			}
		}


		#endregion

		#region RetryParameterBindingOnError

		/// <summary>
		/// Has no description attribute. Defaults to true, and Reset restores true.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("RetryParameterBindingOnError")]
		public bool RetryParameterBindingOnError
		{
			get
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry(446891494u);

				if (bTrace) DB2Trace.PDExit1(446891494u, 0, retcode, 34u, 0, _RetryParameterBindingOnError);

				return _RetryParameterBindingOnError;
			}

			set
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry1(446891495u, 34u, 0, value);

				SetValue("RetryParameterBindingOnError", value);
				_RetryParameterBindingOnError = value;

				if (bTrace) DB2Trace.PDExit(446891495u, 0, retcode);
			}
		}


		#endregion

		#region ConnectNodeNumber

		/// <summary>
		/// Any int is accepted; 0 is the default and reset value.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ConnectNodeNumber")]		
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ConnectNodeNumber")]
		public int ConnectNodeNumber
		{
			get
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry(446891490u);

				if (bTrace) DB2Trace.PDExit1(446891490u, 0, retcode, 13u, 0, _ConnectNodeNumber);

				return _ConnectNodeNumber;
			}

			set
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry1(446891491u, 13u, 0, value);

				SetValue("ConnectNodeNumber", value);
				_ConnectNodeNumber = value;

				if (bTrace) DB2Trace.PDExit(446891491u, 0, retcode);
			}
		}


		#endregion

		#region CurrentPackageSet

		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_CurrentPackageSet")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CurrentPackageSet")]
		public string CurrentPackageSet
		{
			get
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry(446891492u);

				if (bTrace) DB2Trace.PDExit1(446891492u, 0, retcode, 6u, 0, _CurrentPackageSet);

				return _CurrentPackageSet;
			}

			set
			{
				bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace) DB2Trace.PDEntry1(446891493u, 6u, 0, value);

				SetValue("CurrentPackageSet", value);
				_CurrentPackageSet = value;

				if (bTrace) DB2Trace.PDExit(446891493u, 0, retcode);
			}
		}


		#endregion

		#region NewPWD
		/// <summary>
		/// Masked in the property grid and in trace output; the getter returns clear text.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_NewPWD")]		
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("NewPWD")]
		[PasswordPropertyText(true)]
		public string NewPWD
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
		
				// Parameters and property get are the sensative data
				if ( bTrace ) DB2Trace.PDEntry(446891745u);			
				if ( bTrace ) DB2Trace.PDExit1(446891745u, 0, retcode, 6u, 0, "******");
				
				return _NewPWD;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
		
				// Parameters and property get are the sensative data
				if ( bTrace ) DB2Trace.PDEntry1(446891746u, 6u, 0, "******");			
				
				SetValue("NewPWD", value);
				_NewPWD = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891746u, 0, retcode);
			}
		}

			#endregion

		#endregion DB2CLI properties
			#region EnableEFCaseSensitivity
		/// <summary>
		/// Defaults to false and is reset to false.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_EnableEFCaseSensitivity")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("EnableEFCaseSensitivity")]
		public bool EnableEFCaseSensitivity
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891805u);			

				if ( bTrace ) DB2Trace.PDExit1(446891805u, 0, retcode, 34u, 0, _EnableEFCaseSensitivity);
				return _EnableEFCaseSensitivity;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891806u, 34u, 0, value);			
				
				SetValue("EnableEFCaseSensitivity", value);
				_EnableEFCaseSensitivity = value;
				
				if ( bTrace ) DB2Trace.PDExit(446891806u, 0, retcode);
			}
		}
			#endregion


			#region ClientCorrelationToken
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_ClientCorrelationToken")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ClientCorrelationToken")]
		public string ClientCorrelationToken
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891802u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891802u, 0, retcode, 6u, 0, _ClientCorrelationToken);

				return _ClientCorrelationToken;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891801u, 6u, 0, value);			
				
				SetValue("ClientCorrelationToken", value);
				_ClientCorrelationToken = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891801u, 0, retcode);
			}
		}
			#endregion

			#region CurrentFunctionPath
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_CurrentFunctionPath")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CurrentFunctionPath")]
		public string CurrentFunctionPath
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891807u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891807u, 0, retcode, 6u, 0, _CurrentFunctionPath);

				return _CurrentFunctionPath;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891808u, 6u, 0, value);			
				
				SetValue("CurrentFunctionPath", value);
				_CurrentFunctionPath = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891808u, 0, retcode);
			}
		}
			#endregion

			#region SSLServerCertificate
		/// <summary>
		/// Free text in the Security category; starts as "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_SSLServerCertificate")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SSLServerCertificate")]
		public string SSLServerCertificate
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891815u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891815u, 0, retcode, 6u, 0, _SSLServerCertificate);

				return _SSLServerCertificate;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891816u, 6u, 0, value);			
				
				SetValue("SSLServerCertificate", value);
				_SSLServerCertificate = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891816u, 0, retcode);
			}
		}
			#endregion

			#region Db2dumpSQLCodes
		/// <summary>
		/// Free text; starts as "" and is reset to "".
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Db2dumpSQLCodes")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Db2dumpSQLCodes")]
		public string Db2dumpSQLCodes
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891819u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891819u, 0, retcode, 6u, 0, _Db2dumpSQLCodes);

				return _Db2dumpSQLCodes;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891820u, 6u, 0, value);			
				
				SetValue("Db2dumpSQLCodes", value);
				_Db2dumpSQLCodes = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891820u, 0, retcode);
			}
		}
			#endregion

			#region Db2DumpSQLCodesInterval
		/// <summary>
		/// Kept as a string even though its name refers to an interval; no numeric check is made.
		/// </summary>
		[ResDescription("DB2ConnectionStringBuilder_Db2DumpSQLCodesInterval")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Db2DumpSQLCodesInterval")]
		public string Db2DumpSQLCodesInterval
		{
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446891827u);			
				
				if ( bTrace ) DB2Trace.PDExit1(446891827u, 0, retcode, 6u, 0, _Db2DumpSQLCodesInterval);

				return _Db2DumpSQLCodesInterval;
			}
			set 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry1(446891828u, 6u, 0, value);			
				
				SetValue("Db2DumpSQLCodesInterval", value);
				_Db2DumpSQLCodesInterval = value; 
				
				if ( bTrace ) DB2Trace.PDExit(446891828u, 0, retcode);
			}
		}
			#endregion
		#endregion
		/// <summary>
		/// Removes a keyword given by any accepted spelling and restores its field default.
		/// Removing Authentication or ClientEncAlg can pull the other one out as well, as described
		/// below.
		/// </summary>
		public override bool Remove(String keyword) 
        {
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if ( bTrace ) DB2Trace.PDEntry1(446891127u, 6u, 0, keyword);			
			
            bool value = false;
			// A null keyword throws before any lookup.
			ADP.CheckArgumentNull(keyword, "keyword");			
			
            Keywords index;
           
			// Unknown spellings skip everything and return false.
			if (_keywords.TryGetValue(keyword, out index)) 
            {
				// The caller's spelling, lower-cased, is compared with
				// DB2ConnectionString.LowerCaseKEYWORDS.Authentication. Clearing the flag first
				// lets the cascade below treat Authentication as no longer set by hand.
				if ((keyword.ToLower()).Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication)) // @devnote: case-insensitive
				{
					bManSet_Authentication = false;
				}
				
                // The base dictionary holds only canonical names, so an alias is translated first;
                // for example, Remove("pwd") deletes the "Password" entry. The base result is
                // ignored.
                base.Remove(_validKeywords[(int)index]);
                // Restores the field default; the base entry is already gone.
                Reset(index);    
				// Removing ClientEncAlg also removes an Authentication that only ClientEncAlg's
				// property put there. For example, after ClientEncAlg was set through its
				// property, Remove("ClientEncAlg") resets it and then calls
				// Remove("Authentication"). That nested call finds _ClientEncAlg already null and
				// stops.
				if (keyword.ToLower().Equals(DB2ConnectionString.LowerCaseKEYWORDS.ClientEncAlg) &&  // @devnote: case-insensitive
					!bManSet_Authentication && _Authentication != null)
				{
					Remove("Authentication");
				}      
				//also do the converse
				if (keyword.ToLower().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication) &&  // @devnote: case-insensitive
					_ClientEncAlg != null)
				{
				    // The recursion ends: the nested Remove of ClientEncAlg finds _Authentication
				    // already null after this removal, so it does not come back here.
				    Remove("ClientEncAlg");
				}

				// True for any recognised keyword, even one that was never set.
				value = true;
				
			}
	
			if ( bTrace ) DB2Trace.PDExit1(446891127u, 0, retcode, 34u, 0, value);
            return value;
        }
		

        /// <summary>
        /// Serializes a keyword only when its canonical entry exists in the base dictionary. Unlike
        /// ContainsKey, this reflects values that were actually set.
        /// </summary>
        public override bool ShouldSerialize(String keyword)
        {
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if ( bTrace ) DB2Trace.PDEntry1(446891557u, 6u, 0, keyword);			

			bool value = false;
			// Null throws; unknown spellings fall through to false.
			ADP.CheckArgumentNull(keyword, "keyword");

			Keywords index;

			// Aliases are translated first; for example, after setting "uid",
			// ShouldSerialize("User ID") asks the base about "User ID" and returns true.
			if (_keywords.TryGetValue(keyword, out index) && base.ShouldSerialize(_validKeywords[(int)index])) 
			{
				value = true;
			}
			
			if ( bTrace ) DB2Trace.PDExit1(446891557u, 0, retcode, 34u, 0, value);
			return value;
        }

        /// <summary>
        /// Returns true for every recognised keyword, set or not, with its current or default
        /// value; for example, TryGetValue(" Pooling ", out v) on a new builder yields true with v
        /// = true.
        /// </summary>
        public override bool TryGetValue(String keyword, out Object value) 
        {
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if ( bTrace ) DB2Trace.PDEntry2(446891558u, 6u, 0, keyword, 6u, 0, null);			

			bool found = false; 
			// The out value is null whenever the keyword is not recognised.
			value = null;
			if (null != keyword) 
            {
				// Surrounding spaces are dropped before lookup, so " uid " resolves like "uid".
				keyword = keyword.Trim();
			}        
            Keywords index;
			// Reads the typed field through PerformAction, not the base entry.
			if (_keywords.TryGetValue(keyword, out index)) {
				value = GetKeywordValue(index);
				found = true;
			}


			if ( bTrace ) DB2Trace.PDExit1(446891558u, 0, retcode, 34u, 0, found);
			return found;
        }

        /// <summary>
        /// The set of keywords is fixed by the static tables, whatever has been assigned.
        /// </summary>
        public override bool IsFixedSize 
        {
            get 
            {
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890449u);			

				if ( bTrace ) DB2Trace.PDExit1(446890449u, 0, retcode, 34u, 0, true);
                // Always true.
                return true;
            }
        }
        
        /// <summary>
        /// Lists all 87 canonical names, not just the keywords that were set. Every builder returns
        /// the same collection instance.
        /// </summary>
        public override ICollection Keys 
        {
			get 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890566u);			

				// The check outside the lock avoids locking once the collection exists.
				if (null == _keysCollection)
				{
					lock (_keysCollnLockObj) 
					{
						// Checked again inside the lock, so a thread that waited does not build a
						// second collection.
						if (null == _keysCollection) 
                        {
                                StringCollection keys = new StringCollection();
								// The names are copied in Keywords order, so position n here lines
								// up with position n in Values.
								keys.AddRange(DB2ConnectionStringBuilder._validKeywords);							
								_keysCollection = keys;
						}
					}
				}

				if ( bTrace ) DB2Trace.PDExit1(446890566u, 0, retcode, 6u, 0, _keysCollection);
				return _keysCollection;
			}
        }

        /// <summary>
        /// Builds a new list on each call, with one entry per keyword in Keywords order. Entries
        /// are typed current or default values, and password fields appear in clear.
        /// </summary>
        public override ICollection Values 
        {
            get 
            {
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446890565u);			

				// delegate the get value to the class instead of the interface
				
				ArrayList values = new ArrayList();
                
                // The loop bound is the name count, so the cast covers Database through
                // LibraryList and never reaches LastCount.
                for(int i = 0; i < _validKeywords.Length; ++i)
                    values.Add(GetKeywordValue((Keywords)i));
								

				if ( bTrace ) DB2Trace.PDExit(446890565u, 0, retcode);
				return values;
            }
        }
        
        /// <summary>
        /// Answers whether a spelling is recognised, not whether a value is stored; for example,
        /// ContainsKey("uid") is true on a new builder.
        /// </summary>
        public override bool ContainsKey(String keyword) 

        {
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if ( bTrace ) DB2Trace.PDEntry1(446891099u, 6u, 0, keyword);			

			// Null throws instead of returning false.
			ADP.CheckArgumentNull(keyword, "keyword");

            // The lookup ignores case, as the map's comparer does.
            bool value = _keywords.ContainsKey(keyword);

			if ( bTrace ) DB2Trace.PDExit1(446891099u, 0, retcode, 34u, 0, value);
			return value;
        }

        /// <summary>
        /// Empties the base dictionary and, after construction, resets all 87 fields to their
        /// defaults.
        /// </summary>
        public override void Clear() 
        {
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if ( bTrace ) DB2Trace.PDEntry(446891559u);			

            // The base entries go first. The Reset calls below touch only the fields.
            base.Clear();
            // After a clear, Authentication no longer counts as set by hand.
            bManSet_Authentication = false;

            // Skipped during construction: the base ConnectionString setter calls Clear before
            // adding the parsed pairs, and at that point the fields still hold their initializers.
            if (_bDoneConstructor)
            {
                for(int i = 0; i < _validKeywords.Length; ++i)
                {
                    // Each Reset writes the same default as the field's initializer, so a cleared
                    // builder reads like a new one.
                    Reset((Keywords)i);
                } 
            }
            
			if ( bTrace ) DB2Trace.PDExit(446891559u, 0, retcode);
        }

        /// <summary>
        /// Restores one field to its default. The caller must remove the base entry itself, as
        /// Remove and Clear do.
        /// </summary>
        private void Reset(Keywords index) {
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if ( bTrace ) DB2Trace.PDEntry1(446826024u, 6u, 0, index);			

			// The value argument is unused for a reset.
			PerformAction(index, null, ActionType.Reset);

			if ( bTrace ) DB2Trace.PDExit(446826024u, 0, retcode);
        }

        /// <summary>
        /// Returns the typed current value of one field, with null strings reported as "".
        /// </summary>
        private Object GetKeywordValue(Keywords index) 
        {
            return PerformAction(index, null, ActionType.GetKeywordValue);
        }

        /// <summary>
        /// Central dispatcher for one keyword and one action. Set converts the object and assigns
        /// through the public property, so its checks and SetValue apply. Get returns the field.
        /// Reset writes the default into the field. An undefined index throws.
        /// </summary>
        private Object PerformAction(Keywords index, Object value, ActionType action) 
        {
			// Only the traced copy is replaced; value itself is left untouched.
			Object safeValue = value;
			// Masks the five password-type keywords before tracing: Password,
			// TrustedContextSystemPassword, NewPWD, WalletPwd and SSLClientKeystoreDBPassword.
			if ((index == Keywords.Password) || (index == Keywords.TrustedContextSystemPassword) || (index == Keywords.NewPWD)
				|| (index == Keywords.WalletPwd) || (index == Keywords.SSLClientKeystoreDBPassword)) 
				safeValue = "******";

			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			// The keyword, the possibly masked value and the action name are traced as text.
			if ( bTrace ) DB2Trace.PDEntry3(446825564u, 6u, 0, index.ToString(), 6u, 0, safeValue, 6u, 0, action.ToString());			

	
            // Stays null for Set and Reset; only Get fills it.
            Object tmpvalue = null;
            
			// The finally below writes the exit trace even when conversion or validation throws.
			try {
            // Each case follows the same three-way shape: Set goes through the property, Get reads
            // the field, and Reset writes the default.
            switch(index) 
            {
                // Reset stores null, which the Get branch and the getter report as "".
                case Keywords.Database :
                    if( action == ActionType.SetKeyword)
                        Database = ConvertToString(value); // the real thing
                    else if (action == ActionType.GetKeywordValue)
                        tmpvalue = (_Database != null)?_Database:""; // the real thing
                    else
						_Database = null; // the real thing
                    break;

                case Keywords.User_ID :
                    if( action == ActionType.SetKeyword)
                        UserID = ConvertToString(value); // the real thing
                    else if (action == ActionType.GetKeywordValue)
                        tmpvalue = (_UserID != null)?_UserID:""; // the real thing
                    else
						_UserID = null; // the real thing
                    break;

                case Keywords.Password :
                    // The Get branch returns the clear password; masking applies only to the
                    // trace.
                    if( action == ActionType.SetKeyword)
                        Password = ConvertToString(value); // the real thing
                    else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_Password != null)?_Password:""; // the real thing
                    else
						_Password = null; // the real thing
                    break;

				case Keywords.Server :
					if( action == ActionType.SetKeyword)
						Server = ConvertToString(value); // the real thing
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_Server != null)?_Server:""; // the real thing
					else
						_Server = null; // the real thing
					break;

				// Reset values must match the field initializers; Pooling goes back to true, as it
				// starts.
				case Keywords.Pooling :
					if( action == ActionType.SetKeyword)
						Pooling = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _Pooling; 
					else
						_Pooling = true; 
					break;

				// Conversion runs before the property's negative check, so "abc" fails in
				// conversion and "-5" fails in the setter.
				case Keywords.MinPoolSize :
					if( action == ActionType.SetKeyword)
						MinPoolSize = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _MinPoolSize; 
					else
						_MinPoolSize = 0; 
					break;

                case Keywords.MaxPoolSize :
                    if( action == ActionType.SetKeyword)
                        MaxPoolSize = ConvertToInt32(value); 
                    else if (action == ActionType.GetKeywordValue)
                        tmpvalue = _MaxPoolSize; 
                    else
						_MaxPoolSize = 0; 
					break;

				case Keywords.ConnectionReset :
					if( action == ActionType.SetKeyword)
						ConnectionReset = ConvertToBoolean(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ConnectionReset; 
					else
						_ConnectionReset = false; 
					break;

				// 60 mirrors the initializer of _ConnectionLifetime.
				case Keywords.ConnectionLifetime :
					if( action == ActionType.SetKeyword)
						ConnectionLifeTime = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ConnectionLifetime; 
					else
						_ConnectionLifetime = 60;
					break;

				// Reset restores true, as for Pooling.
				case Keywords.Enlist :
					if( action == ActionType.SetKeyword)
						Enlist = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _Enlist; 
					else
						_Enlist = true; 
					break;

				case Keywords.StaticLatch :
					if( action == ActionType.SetKeyword)
						StaticLatch = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _StaticLatch; 
					else
						_StaticLatch = 0; 
					break;

				case Keywords.Graphic :
					if( action == ActionType.SetKeyword)
						Graphic = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _Graphic; 
					else
						_Graphic = 0; 
					break;

				case Keywords.ConvertToLong :
					if( action == ActionType.SetKeyword)
						ConvertToLong = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ConvertToLong; 
					else
						_ConvertToLong = 0; 
					break;

				case Keywords.PersistSecurityInfo :
					if( action == ActionType.SetKeyword)
						PersistSecurityInfo = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _PersistSecurityInfo; 
					else
						_PersistSecurityInfo = false; 
					break;

				case Keywords.ConnStrPwdEncrypt :
					if( action == ActionType.SetKeyword)
						ConnStrPwdEncrypt = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ConnStrPwdEncrypt; 
					else
						_ConnStrPwdEncrypt = true; 
					break;

				case Keywords.EnsureDefaultDFRM :
					if( action == ActionType.SetKeyword)
						EnsureDefaultDFRM = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _EnsureDefaultDFRM; 
					else
						_EnsureDefaultDFRM = false; 
					break;

				// If integer conversion or the range check throws, the value is converted again as
				// a double and truncated; for example, "30.5" fails as an int, becomes 30.5, and
				// is stored as 30.
				case Keywords.Connect_Timeout :
					if( action == ActionType.SetKeyword)
					{
						// Ordinarily, double values are not accepted. However, in the case of
						// TIMEOUT (and CONNECT_TIMEOUT), some clients may incorrectly specify
						// as a double value. We can not reject those client apps.
						try 
						{
							// The bare catch also catches the range error from the setter. "40000"
							// therefore converts, fails the range check, is retried as 40000.0,
							// and fails again; that second error propagates.
							Connect_Timeout = ConvertToInt32(value); 
						} 
						catch
						{
							// Casting truncates toward zero, so 29.9 becomes 29.
							Connect_Timeout = (int)ConvertToDouble(value); 
						}
					}
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ConnectTimeout; 
					else
						_ConnectTimeout = 0; 
					break;

				// Reset restores -1, a value the setter itself would reject.
				case Keywords.QueryTimeout :
					if( action == ActionType.SetKeyword)
						QueryTimeout = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _QueryTimeout; 
					else
						_QueryTimeout = -1; 
					break;

				// Get maps null to "", as the IsolationLevel getter does.
				case Keywords.IsolationLevel :
					if (action == ActionType.SetKeyword)
						IsolationLevel = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_IsolationLevel != null) ? _IsolationLevel : "";
					else
						_IsolationLevel = null; 
					break;

				case Keywords.CurrentSchema :
					if( action == ActionType.SetKeyword)
						CurrentSchema = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_CurrentSchema != null)?_CurrentSchema:"";
					else
						_CurrentSchema = null; 
					break;

				case Keywords.CLISchema :
					if( action == ActionType.SetKeyword)
						CLISchema = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_CLISchema != null)?_CLISchema:"";
					else
						_CLISchema = null;
					break;

				case Keywords.SysSchema :
					if( action == ActionType.SetKeyword)
						SysSchema = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_SysSchema != null)?_SysSchema:"";
					else
						_SysSchema = null;
					break;

				case Keywords.DBName :
					if( action == ActionType.SetKeyword)
						DBName = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_DBName != null)?_DBName:""; 
					else
						_DBName = null;
					break;

				case Keywords.TableType :
					if( action == ActionType.SetKeyword)
						TableType = ConvertToString(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_TableType != null)?_TableType:""; 
					else
						_TableType = null; 
					break;

				case Keywords.SchemaList :
					if( action == ActionType.SetKeyword)
						SchemaList = ConvertToString(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_SchemaList != null)?_SchemaList:""; 
					else
						_SchemaList = null; 
					break;

				case Keywords.MapDate :
					if (action == ActionType.SetKeyword)
						MapDate = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _MapDate; 
					else
						_MapDate = 0; 
					break;

				case Keywords.MapTime :
					if (action == ActionType.SetKeyword)
						MapTime = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _MapTime; 
					else
						_MapTime = 0; 
					break;

				case Keywords.MapTimestamp :
					if (action == ActionType.SetKeyword)
						MapTimestamp = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _MapTimestamp; 
					else
						_MapTimestamp = 0; 
					break;

				// Checks the ClientEncAlg conflict before calling the property, which repeats the
				// check against the field.
				case Keywords.Authentication :
					if (action == ActionType.SetKeyword)
					{
						// null does not arrive here from the indexer, which sends null to Remove
						// instead.
						String keywordValue = ConvertToString(value); 
						// The ClientEncAlg property returns "" when unset, so an unset algorithm
						// skips the check.
						if (ClientEncAlg.Length > 0) 
						{
							// Compared in upper case, so "server_encrypt" passes.
							if (!keywordValue.ToUpper().Equals("SERVER_ENCRYPT")) 
							{
        					    throw ADP.InvalidConnectionOption("Authentication");
							}
						}
						// Going through the property marks Authentication as set by hand.
						Authentication = keywordValue;
					}
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_Authentication != null)?_Authentication:""; 
					else
						_Authentication = null; 
					break;

				case Keywords.Instance :
					if (action == ActionType.SetKeyword)
						Instance = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_Instance != null)?_Instance:""; 
					else
						_Instance = null; 
					break;

				// Any int is accepted; Reset restores 0.
				case Keywords.Interrupt :
					if (action == ActionType.SetKeyword)
						Interrupt = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _Interrupt; 
					else
						_Interrupt = 0; 
					break;

				// Reset gives "" rather than null, matching the initializer.
				case Keywords.ServerType :
					if (action == ActionType.SetKeyword)
						ServerType = ConvertToString(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ServerType; 
					else
						_ServerType = ""; 
					break;

				case Keywords.HostVarParameters :
					if (action == ActionType.SetKeyword)
						HostVarParameters = ConvertToBoolean(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _HostVarParameters; 
					else
						_HostVarParameters = false; 
					break;

				// Writes Authentication before ClientEncAlg, so the ClientEncAlg property's own
				// check then sees SERVER_ENCRYPT and passes.
				case Keywords.ClientEncAlg :
					if (action == ActionType.SetKeyword)
					{
 						// The value is converted first, so a conversion error leaves
 						// Authentication untouched.
 						String keywordValue = ConvertToString(value);
 						// The Authentication property returns "" when unset, so only an explicitly
 						// different value is refused.
 						if (Authentication.Length > 0) 
 						{
 							if (!Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
 							{
 								throw ADP.InvalidConnectionOption("ClientEncAlg");
 							}
 						}	
						// This goes through the Authentication property, which marks it as set by
						// hand. On this path, a later Remove of ClientEncAlg leaves Authentication
						// in place.
						Authentication="SERVER_ENCRYPT";
						// The property writes Authentication a second time, directly to the field.
						ClientEncAlg = keywordValue;
					}
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_ClientEncAlg != null)?_ClientEncAlg:""; 
					else
						_ClientEncAlg = null; 
					break;

				// Reset restores true, as the initializer does.
				case Keywords.DelimIdent :
					if (action == ActionType.SetKeyword)
						DelimIdent = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _DelimIdent; 
					else
						_DelimIdent = true; 
					break;

				// From here on, most string keywords reset to "" rather than null, matching their
				// initializers.
				case Keywords.TrustedContextSystemUserID :
					if( action == ActionType.SetKeyword)
						TrustedContextSystemUserID = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _TrustedContextSystemUserID; 
					else
						_TrustedContextSystemUserID = ""; 
					break;

				// Get returns clear text; only the trace is masked.
				case Keywords.TrustedContextSystemPassword :
					if( action == ActionType.SetKeyword)
						TrustedContextSystemPassword = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _TrustedContextSystemPassword; 
					else
						_TrustedContextSystemPassword = ""; 
					break;

				case Keywords.TrustedContextUserRegistryName :
					if( action == ActionType.SetKeyword)
						TrustedContextUserRegistryName = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _TrustedContextUserRegistryName; 
					else
						_TrustedContextUserRegistryName = ""; 
					break;

				case Keywords.Security :
					if( action == ActionType.SetKeyword)
						Security = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _Security; 
					else
						_Security = ""; 
					break;

				case Keywords.SSLClientKeystoredb :
					if( action == ActionType.SetKeyword)
						SSLClientKeystoredb = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _SSLClientKeystoredb; 
					else
						_SSLClientKeystoredb = ""; 
					break;

				case Keywords.SSLClientKeystash :
					if( action == ActionType.SetKeyword)
						SSLClientKeystash = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _SSLClientKeystash; 
					else
						_SSLClientKeystash = ""; 
					break;

				case Keywords.SSLClientLabel :
					if( action == ActionType.SetKeyword)
						SSLClientLabel = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _SSLClientLabel; 
					else
						_SSLClientLabel = ""; 
					break;

				case Keywords.SSLClientKeystoreDBPassword :
					if( action == ActionType.SetKeyword)
						SSLClientKeystoreDBPassword = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _SSLClientKeystoreDBPassword; 
					else
						_SSLClientKeystoreDBPassword = ""; 
					break;

			    case Keywords.ConcurrentAccessResolution:
				    if (action == ActionType.SetKeyword)
					    ConcurrentAccessResolution = ConvertToString(value); 
				    else if (action == ActionType.GetKeywordValue)
					    tmpvalue = _ConcurrentAccessResolution;
				    else
					    _ConcurrentAccessResolution = "";
				    break;

				// Reset restores "DYNAMIC", not "".
				case Keywords.executionMode :
					if( action == ActionType.SetKeyword)
						executionMode = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _executionMode; 
					else
						_executionMode = "DYNAMIC"; 
					break;

				// Reset restores "OFF".
				case Keywords.captureMode :
					if( action == ActionType.SetKeyword)
						captureMode = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _captureMode; 
					else
						_captureMode = "OFF"; 
					break;

				case Keywords.pureQueryXML :
					if( action == ActionType.SetKeyword)
						pureQueryXML = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _pureQueryXML; 
					else
						_pureQueryXML = ""; 
					break;

				case Keywords.traceFile :
					if( action == ActionType.SetKeyword)
						traceFile = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _traceFile; 
					else
						_traceFile = ""; 
					break;

				// Accepts true/false, 1/0, yes/no and on/off through ConvertToBoolean.
				case Keywords.allowDynamicSQL :
					if( action == ActionType.SetKeyword)
						allowDynamicSQL = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _allowDynamicSQL; 
					else
						_allowDynamicSQL = false; 
					break;
                
				case Keywords.capturedOnly :
					if( action == ActionType.SetKeyword)
						capturedOnly = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _capturedOnly; 
					else
						_capturedOnly = false; 
					break;

				case Keywords.enableDynamicSQLReplacement :
					if( action == ActionType.SetKeyword)
						enableDynamicSQLReplacement = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _enableDynamicSQLReplacement; 
					else
						_enableDynamicSQLReplacement = false; 
					break;

				// Reset restores -1, the initializer.
				case Keywords.maxNonParmSQL :
					if( action == ActionType.SetKeyword)
						maxNonParmSQL = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _maxNonParmSQL; 
					else
						_maxNonParmSQL = -1; 
					break;

				// Only this path upper-cases the text. A null value throws in ConvertToString
				// before ToUpper runs.
				case Keywords.sqlLiteralSubstitution :
					if( action == ActionType.SetKeyword)
						sqlLiteralSubstitution = ConvertToString(value).ToUpper(); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _sqlLiteralSubstitution; 
					else
						_sqlLiteralSubstitution = "NOT_SET"; 
					break;

				case Keywords.traceLevel :
					if( action == ActionType.SetKeyword)
						traceLevel = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _traceLevel; 
					else
						_traceLevel = "OFF"; 
					break;

				case Keywords.propertiesGroupId :
					if( action == ActionType.SetKeyword)
						propertiesGroupId = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _propertiesGroupId; 
					else
						_propertiesGroupId = ""; 
					break;

				case Keywords.pureQueryXmlRepository :
					if( action == ActionType.SetKeyword)
						pureQueryXmlRepository = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _pureQueryXmlRepository; 
					else
						_pureQueryXmlRepository = ""; 
					break;

				case Keywords.repositoryRequired :
					if( action == ActionType.SetKeyword)
						repositoryRequired = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _repositoryRequired; 
					else
						_repositoryRequired = "";
					break;

				// Accepts an int or any value that Convert.ToInt32 can handle, such as the string
				// "1208".
				case Keywords.CodePage :
					if( action == ActionType.SetKeyword)
						CodePage = ConvertToInt32(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _CodePage; 
					else
						_CodePage = 0; 
					break;

				case Keywords.WalletID :
					if( action == ActionType.SetKeyword)
						WalletID = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _WalletID; 
					else
						_WalletID = ""; 
					break;

				case Keywords.WalletPwd :
					if( action == ActionType.SetKeyword)
						WalletPwd = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _WalletPwd; 
					else
						_WalletPwd = ""; 
					break;

				// The property's "", off or literals check still applies after conversion.
				case Keywords.StatementConcentrator :
					if( action == ActionType.SetKeyword)
						StatementConcentrator = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _StatementConcentrator; 
					else
						_StatementConcentrator = ""; 
					break;

				case Keywords.DisableCursorHold :
					if( action == ActionType.SetKeyword)
						DisableCursorHold = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _DisableCursorHold; 
					else
						_DisableCursorHold = false; 
					break;

				case Keywords.RetrieveXmlInBinaryFormat :
					if( action == ActionType.SetKeyword)
						RetrieveXmlInBinaryFormat = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _RetrieveXmlInBinaryFormat; 
					else
						_RetrieveXmlInBinaryFormat = false; 
					break;

				case Keywords.SkipSynonymProcessing :
					if( action == ActionType.SetKeyword)
						SkipSynonymProcessing = ConvertToBoolean(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _SkipSynonymProcessing; 
					else
						_SkipSynonymProcessing = true; 
					break;

				// The property's allowed-value check still applies after conversion.
				case Keywords.DB2Explain :
					if (action == ActionType.SetKeyword)
						DB2Explain = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _DB2Explain; 
					else
						_DB2Explain = ""; 
					break;

				case Keywords.ClientAccountingString:
					if (action == ActionType.SetKeyword)
						ClientAccountingString = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ClientAccountingString; 
					else
						_ClientAccountingString = ""; 
					break;

				case Keywords.ClientApplicationName:
					if (action == ActionType.SetKeyword)
						ClientApplicationName = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ClientApplicationName; 
					else
						_ClientApplicationName = ""; 
					break;

				case Keywords.ClientUserID:
					if (action == ActionType.SetKeyword)
						ClientUserID = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ClientUserID; 
					else
						_ClientUserID = ""; 
					break;

				case Keywords.ClientWorkstationName:
					if (action == ActionType.SetKeyword)
						ClientWorkstationName = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ClientWorkstationName; 
					else
						_ClientWorkstationName = ""; 
					break;

				case Keywords.ProgramId:
					if (action == ActionType.SetKeyword)
						ProgramId = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ProgramId; 
					else
						_ProgramId = ""; 
					break;

				case Keywords.ProgramName:
					if (action == ActionType.SetKeyword)
						ProgramName = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ProgramName; 
					else
						_ProgramName = ""; 
					break;

				// Routed to the write-only property, which checks the offset; Get reads the field,
				// because the property has no getter.
				case Keywords.SessionTimeZone:
					if (action == ActionType.SetKeyword)
						SessionTimeZone = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _SessionTimeZone; 
					else
						_SessionTimeZone = ""; 
					break;

				// Goes through the property, which does no tracing.
				case Keywords.InternalProperty9:
					if (action == ActionType.SetKeyword)
						InternalProperty9 = ConvertToString(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _InternalProperty9; 
					else
						_InternalProperty9 = ""; 
					break;

				case Keywords.CurrentSQLID:
					if (action == ActionType.SetKeyword)
						CurrentSQLID = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _CurrentSQLID; 
					else
						_CurrentSQLID = ""; 
					break;

				// Get converts the enum back to text, as the property getter does; Reset stores
				// UnInitialized.
				case Keywords.FitHighPrecisionType:
					if (action == ActionType.SetKeyword)
                    {
                        // The string passes through the property, which converts it to the enum.
                        FitHighPrecisionType = ConvertToString(value); 
                    }
					else if (action == ActionType.GetKeywordValue)
                        tmpvalue = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
					else
						_FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized; 
					break;

				// The null check here is defensive; the field starts as "" and SetValue keeps null
				// out.
				case Keywords.TargetPrincipal:
					if (action == ActionType.SetKeyword)
						TargetPrincipal = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_TargetPrincipal == null) ? "" : _TargetPrincipal;
					else
						_TargetPrincipal = ""; 
					break;

				// Reset restores true, the initializer.
				case Keywords.RetryParameterBindingOnError:
					if (action == ActionType.SetKeyword)
						RetryParameterBindingOnError = ConvertToBoolean(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _RetryParameterBindingOnError;
					else
						_RetryParameterBindingOnError = true; 
					break;

				case Keywords.ConnectNodeNumber:
					if (action == ActionType.SetKeyword)
						ConnectNodeNumber = ConvertToInt32(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ConnectNodeNumber; 
					else
						_ConnectNodeNumber = 0; 
					break;

				case Keywords.CurrentPackageSet:
					if (action == ActionType.SetKeyword)
						CurrentPackageSet = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_CurrentPackageSet == null) ? "" : _CurrentPackageSet;
					else
						_CurrentPackageSet = ""; 
					break;

				// Get returns the clear new password.
				case Keywords.NewPWD:
					if (action == ActionType.SetKeyword)
						NewPWD = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_NewPWD == null) ? "" : _NewPWD;
					else
						_NewPWD = ""; 
					break;

				case Keywords.ClientCorrelationToken:
					if (action == ActionType.SetKeyword)
						ClientCorrelationToken = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _ClientCorrelationToken; 
					else
						_ClientCorrelationToken = ""; 
					break;

				case Keywords.EnableEFCaseSensitivity:
					if (action == ActionType.SetKeyword)
						EnableEFCaseSensitivity = ConvertToBoolean(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = _EnableEFCaseSensitivity;
					else
						_EnableEFCaseSensitivity = false;
					break;

				case Keywords.CurrentFunctionPath:
					if (action == ActionType.SetKeyword)
						CurrentFunctionPath = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_CurrentFunctionPath == null) ? "" : _CurrentFunctionPath;
					else
						_CurrentFunctionPath = ""; 
					break;

			 	case Keywords.SSLServerCertificate:
					if( action == ActionType.SetKeyword)
						 SSLServerCertificate = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
					     tmpvalue = (_SSLServerCertificate == null) ? "" : _SSLServerCertificate;
					else
						 _SSLServerCertificate = ""; 
					  break;

				case Keywords.Db2dumpSQLCodes:
					if (action == ActionType.SetKeyword)
     					 Db2dumpSQLCodes = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
					     tmpvalue = (_Db2dumpSQLCodes == null) ? "" : _Db2dumpSQLCodes;
					else
						 _Db2dumpSQLCodes = ""; 
					  break;

			 	case Keywords.Db2DumpSQLCodesInterval:
					if( action == ActionType.SetKeyword)
						 Db2DumpSQLCodesInterval = ConvertToString(value); 
					else if (action == ActionType.GetKeywordValue)
					     tmpvalue = (_Db2DumpSQLCodesInterval == null) ? "" : _Db2DumpSQLCodesInterval;
					else
						 _Db2DumpSQLCodesInterval = ""; 
					  break;

				// Reset stores null while the initializer is "", and Get reports both as "".
				case Keywords.LibraryList:
					if (action == ActionType.SetKeyword)
						LibraryList = ConvertToString(value);
					else if (action == ActionType.GetKeywordValue)
						tmpvalue = (_LibraryList != null) ? _LibraryList : "";
					else
						_LibraryList = null;
					break;

				// Reached only by LastCount or a value cast from outside the defined keywords,
				// since every recognised keyword has a case above.
				default:
					throw ADP.Argument("Invalid argument for index " + index);
            }
			} finally {
				// Runs on success and on exception, so the trace exit always pairs with the entry.
				if (bTrace)
					DB2Trace.PDExit(446825564u, 0, retcode);
			}
            
            // null for Set and Reset, and the field value for Get.
            return tmpvalue;
        }

        /// <summary>
        /// Translates any accepted spelling to its Keywords value. The indexer uses it, so unknown
        /// keywords fail loudly here.
        /// </summary>
        private static Keywords GetIndex(String keyword) 
        {
			bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if ( bTrace ) DB2Trace.PDEntry1(446825592u, 6u, 0, keyword);			

			try 
			{
			// Null fails the argument check before lookup.
			ADP.CheckArgumentNull(keyword, "keyword");

            Keywords index;
            // The lookup ignores case and accepts aliases; for example, "PWD" gives Password.
            if (_keywords.TryGetValue(keyword, out index)) 
            {
                return index;
            }

            // An unrecognised spelling throws ODC.InvalidArgument.
            throw ODC.InvalidArgument();
			} finally 
			{
				// The exit trace is written on both the return and the throw.
				if ( bTrace ) DB2Trace.PDExit(446825592u, 0, retcode);
			}
        }


        /// <summary>
        /// bool.ToString gives "True" or "False", so Pooling set to false appears as
        /// "Pooling=False" in ConnectionString.
        /// </summary>
        private void SetValue(String keyword, bool value) 
        {
            // Writing through base bypasses this class's indexer, so it does not re-enter
            // PerformAction.
            base[keyword] = value.ToString((System.IFormatProvider)null);
        }

        /// <summary>
        /// The int is formatted with a null provider, so the current culture's number format
        /// applies; for example, 30 becomes "30".
        /// </summary>
        private void SetValue(String keyword, int value) 
        {
            base[keyword] = value.ToString((System.IFormatProvider)null);
        }

        private void SetValue(String keyword, double value) 
        {
            base[keyword] = value.ToString((System.IFormatProvider)null);
        }

        /// <summary>
        /// String setters route through here, which is why assigning null to a string property
        /// throws.
        /// </summary>
        private void SetValue(String keyword, String value) 
        {
            // Throws before the base entry changes. The property's field assignment comes after
            // this call, so it is skipped too.
            if (null == value) 
            {
                throw ODC.InvalidArgument();
            }
            // Stored verbatim, including an empty string.
            base[keyword] = value;
        }

        /// <summary>
        /// Turns an indexer value into text; strings pass through unchanged.
        /// </summary>
        private static string ConvertToString(object value) 
        {
            if (null == value) 
            {
				throw ODC.InvalidArgument();
            }
            else if (value is String) 
            {
                // No trimming or case change is applied here.
                return (String)value;
            }
            else {
                // Non-strings use Convert.ToString; for example, the int 50 becomes "50".
                return Convert.ToString(value);
            }
        }

        /// <summary>
        /// Turns an indexer value into an int, so both the string "15" and the int 15 give 15.
        /// </summary>
        private static int ConvertToInt32(object value) 
        {
            if (null == value) 
            {
				throw ODC.InvalidArgument();
            }
            else if (value is Int32) {
                // A boxed int is unboxed without conversion.
                return (Int32)value;
            }
            else {
                // Other types go through Convert.ToInt32, which throws for text like "30.5";
                // Connect_Timeout then retries through ConvertToDouble.
                return System.Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Used only for the Connect_Timeout retry; null throws, as in the other converters.
        /// </summary>
        private static double ConvertToDouble(object value) 
        {
            if (null == value) 
            {
				throw ODC.InvalidArgument();
            }
            else if (value is Double) {
                return (Double)value;
            }
            else {
                // For example, "30.5" becomes 30.5.
                return System.Convert.ToDouble(value);
            }
        }

        /// <summary>
        /// Turns an indexer value into a bool, accepting bools, the ints 1 and 0, and several word
        /// forms before falling back to Convert.ToBoolean.
        /// </summary>
        private static bool ConvertToBoolean(object value) 
        {
			// Null throws here.
			ADP.CheckArgumentNull(value, "value");

			// A boxed bool is returned as is.
			if (value is Boolean)
				return ((bool)value);

			// Detect values that are already 1 and 0 and accept then too
			if (value is int) {
				// Only 1 and 0 are accepted among ints; for example, 2 throws ADP.Argument with
				// the text "value=2".
				int i = (int)value;
				if (i == 1)
					return true;
				if (i == 0)
					return false;
				// Other ints are rejected rather than treated as non-zero true.
				throw ADP.Argument("value=" + value.ToString()); 
			}

			// Convert the string '0' to 'false' and '1' to 'true'. In keeping with the .NET
			// Framework the true and false keywords are recognized as well
			String s = value as String;
			// Strings are lower-cased first, so "YES", "On" and "TRUE" all match.
			if (s != null) {
			    s = s.ToLower();
			    // Four words count as true: yes, true, on, 1.
			    if (s == "yes" || s == "true" || s == "on" || s == "1")
				    return true;
			    // Four words count as false: no, false, off, 0. Any other string falls through to
			    // Convert.ToBoolean, which then throws.
			    if (s == "no" || s == "false" || s == "off" || s == "0")
				    return false;
			}

			// Handle all other cases from Convert class
			bool b;
			// Handles remaining types, such as a non-zero double, which gives true.
			try {
				b = Convert.ToBoolean(value);
			}
			catch (FormatException e) {
				// Only a FormatException is turned into ADP.Argument; other exceptions from
				// Convert propagate unchanged.
				throw ADP.Argument(e.Message);
			}
			return b;
        }

		#region BigSurv
        /// <summary>
        /// Lets design-time code write a builder as a constructor call. CanConvertTo reports
        /// InstanceDescriptor support, and ConvertTo builds one around the string constructor and
        /// the current ConnectionString. All other conversions fall back to
        /// ExpandableObjectConverter, which also shows the properties as expandable in a property
        /// grid.
        /// </summary>
        internal sealed class DB2ConnectionStringBuilderConverter : System.ComponentModel.ExpandableObjectConverter 
		{
			/// <summary>
			/// Holds no state; it only traces its creation.
			/// </summary>
			public DB2ConnectionStringBuilderConverter(): base()
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446825560u);			
				
				if ( bTrace ) DB2Trace.PDExit(446825560u, 0, retcode);
			}
			/// <summary>
			/// InstanceDescriptor is handled here; every other destination type is answered by the
			/// base converter.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if ( bTrace ) DB2Trace.PDEntry(446825561u);			
				
				bool value;
                // Claims InstanceDescriptor support for any value. ConvertTo checks the actual
                // type later.
                if (typeof(InstanceDescriptor) == destinationType) {
                    value = true;
                }
				else {
					// For example, string support comes from the base class.
					value = base.CanConvertTo(context, destinationType);
				}
				
				if ( bTrace ) DB2Trace.PDExit1(446825561u, 0, retcode, 6u, 0, value.ToString());
				return value;
			}
			/// <summary>
			/// Marked SecuritySafeCritical so that code with partial trust can call it.
			/// </summary>
			[SecuritySafeCritical]
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
			{
				bool bTrace = ! Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong retcode = 0;
				// All four arguments are traced, including the builder, whose connection string
				// may hold passwords.
				if ( bTrace ) DB2Trace.PDEntry4(446825562u, 6u, 0, context, 6u, 0, culture, 6u, 0, value, 6u, 0, destinationType);			

				try 
				{
				// A null destination throws before any conversion is attempted.
				if (null == destinationType) 
                {
					throw ADP.ArgumentNull("destinationType");
				}
				else if ((null != value) && (typeof(InstanceDescriptor) == destinationType)) 
                {
					// A value of another type gives null here and falls through to the base
					// conversion.
					DB2ConnectionStringBuilder obj = (value as DB2ConnectionStringBuilder);
					if (null != obj) 
                    {
						// Returns from inside the try, so the finally still records the trace
						// exit.
						return ConvertToInstanceDescriptor(obj);
					}
				}
				} finally 
				{
					if ( bTrace ) DB2Trace.PDExit(446825562u, 0, retcode);
				}
				// The exit trace has already run in the finally, so this base call is not traced.
				return base.ConvertTo(context, culture, value, destinationType);
			}
            /// <summary>
            /// Rebuilds the builder as new DB2ConnectionStringBuilder(connectionString), so every
            /// set keyword survives as text, including passwords.
            /// </summary>
            [SecuritySafeCritical]
            private static InstanceDescriptor ConvertToInstanceDescriptor(DB2ConnectionStringBuilder builder) 
            {
                // Matches the public constructor that takes a single string.
                Type[] args = new Type[] { typeof(string)};
                object[] values = new object[] { builder.ConnectionString};
                // Finds that constructor by reflection. Its parsing re-applies aliases and
                // validation when the designer output runs.
                ConstructorInfo constructor = typeof(DB2ConnectionStringBuilder).GetConstructor(args);
                // The descriptor pairs that constructor with the current ConnectionString as its
                // single argument.
                return new InstanceDescriptor(constructor, values);

            }
        }
        #endregion
	}
}
