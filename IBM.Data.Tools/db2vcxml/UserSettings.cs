/*
 * Defines the string constants used as keys, XML element names, file names, platform identifiers
 * and filter words, along with static helpers for working with DB2 objects. DbObject pairs an XML
 * node with a name, and DbObjectNameComparer sorts those pairs by name. DbUtil escapes and quotes
 * object names for SQL. It also reads a query's column names and types by running the query inside
 * a transaction that it rolls back. dummyOpenGetPlatform opens a connection to learn the server
 * platform and version, and lets any failure propagate; the testConnection overloads and
 * fixUserInfo catch those failures and turn them into a bool, error text, a message box or cleared
 * credentials.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using System.Diagnostics;

using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Key names for user option entries, grouped into debugger options, default owner and schema,
	/// routine build defaults, and the two option groups SettingsAS400 and SettingsLUW.
	/// </summary>
	public class UserSettingsConst
	{
		public const String DebuggerSettings = "Debugger";
		public const String DebuggerEnableLogging = "EnableLogging";
		public const String DebuggerSessionTimeout = "SessionTimeout";
		public const String DebuggerMaxVariableLength = "MaxVariableLength";
		public const String DebuggerDaemonHost = "DaemonHost";
		public const String DebuggerDaemonPort = "DaemonPort";
        public const String DebugTraceLevel = "TraceLevel";

        //V9 Unified Debugger
        public const String UnifiedDebuggerSessionManagerPort = "SessionManagerPort";
        public const String UnifiedDebuggerSessionManagerConnection = "SessionManagerConnection";

		public const String DefaultOwner = "DefaultOwner";
        public const String DefaultCurrentSchema = "DefaultCurrentSchema";

		public const String CollectionID = "CollectionID";
		public const String DefaultProcedureScript = "DefaultProcedureScript";
		public const String DefaultFunctionScript = "DefaultFunctionScript";
		
        public const String SettingsAS400 = "SettingsAS400";
		public const String SettingsLUW = "SettingsLUW";
		
		//AS400routines
		public const String DefaultExternalSecurity = "DefaultExternalSecurity";
		public const String DefaultStayResident = "DefaultStayResident";
		public const String DefaultRuntimeOptions = "DefaultRuntimeOptions";
		public const String DefaultBuildOwner = "DefaultBuildOwner";
		public const String DefaultPrecompileOptions = "DefaultPrecompileOptions";
		public const String DefaultCompileOptions = "DefaultCompileOptions";
		public const String DefaultPrelinkOptions = "DefaultPrelinkOptions";
		public const String DefaultLinkOptions = "DefaultLinkOptions";
		public const String DefaultBindOptions = "DefaultBindOptions";
		
		//LUW
		public const String DefaultWhenCondition = "DefaultWhenCondition";
		public const String DefaultTriggerAction = "DefaultTriggerAction";
		public const String DefaultViewScript = "DefaultViewScript";
	}

	/// <summary>
	/// Element and attribute names for the cached object XML; the plural names label groups and the
	/// singular names label single objects.
	/// </summary>
	public class CacheElemStr
	{
		
		// attribute names
		public const String schemas= "SCHEMAS";
		public const String tablespaces= "TABLESPACES";
		/// <summary>
		/// The value is spelled INDEXS, so XML read or written through this constant must use that
		/// exact spelling.
		/// </summary>
		public const String indexes= "INDEXS";// WORKAROUND with XPATH bug
		public const String triggers= "TRIGGERS";
		public const String tables= "TABLES";
		
		public const String index= "INDEX";
		public const String trigger= "TRIGGER";
		public const String table= "TABLE";
		public const String view= "VIEW";
		
		public const String TABNAME= "TABNAME";
		public const String TABSCHEMA= "TABSCHEMA";
		public const String db2tb= "ibmdbtbl";
		public const String db2vw= "ibmdbvw";
		
		public const String db2sp= "ibmdbsp";
		public const String db2udf= "ibmdbudf";
		public const String PROCEDURE= "PROCEDURE";
		public const String FUNCTION= "FUNCTION";
		public const String SCRIPT= "SCRIPT";
		public const String CREATOR= "CREATOR";
		public const String NAME= "NAME";	
		public const String UDTYPE= "UDTYPE";
	}

	public class CacheUtilitiesElem
	{
		public const String WebServices = "WebServices";
		public const String ToolsSettings = "ToolsSettings";
	}

	/// <summary>
	/// File and directory names, server type strings, latest-version tags and default values shared
	/// across the tools.
	/// </summary>
	public class StringResources
	{
		public const String userProfileDirLocation = "Documents and Settings";
		public const String companyDir = "IBM";
		public const String userCacheFileName = "userCache.xml";
		public const String passwordsFileName = "passwords.txt";
		public const String userCacheBackupFileName = "userCacheBackup.xml";
		public const String passwordsBackupFileName = "passwordsBackup.txt";
		public const String server_files = "server_files";

		public const String vsnet="vsnet2005";
		public const String vsnetInstall = "vsnet";
		public const String vs2005 = "vs2005";
		public const String vs2010 = "vs2010";
		public const String projectName="Db2";
		public const String applicationData="Application Data";
		/// <summary>
		/// Server type strings, one constant per spelling; a single platform can have several, such
		/// as 32-bit and 64-bit builds or DB2/I next to DB2AS400.
		/// </summary>
		public const String db2PlatformNameLUW = "DB2/LUW";
		public const String db2PlatformNameNT = "DB2/NT";	
		public const String db2PlatformNameNT64 = "DB2/NT64";
		public const String db2platformNameINSPUR64 = "DB2/INSPURKUXI64";
		public const String db2PlatformNameAIX = "DB2/6000";
		public const String db2PlatformNameAIX64 = "DB2/AIX64";
		public const String db2PlatformNameLINUX = "DB2/LINUX";	
		public const String db2PlatformNameLINUX8664 = "DB2/LINUX8664";
		public const String db2PlatformNameLINUXX8664 = "DB2/LINUXX8664";
		public const String db2PlatformNameLINUX390 = "DB2/LINUX390";	
		public const String db2PlatformNameSOLARIS = "DB2/SUN";	
		public const String db2PlatformNameSUN64 = "DB2/SUN64";	
		public const String db2PlatformNameHPUX = "DB2/HPUX";	
		public const String db2PlatformNameHP64 = "DB2/HP64";	
		public const String db2PlatformNameISERIES = "DB2/I";	
		public const String db2PlatformNameAS400 = "DB2AS400";	
		public const String db2PlatformNameAS = "AS";	
		public const String db2PlatformNameZOS = "DB2/ZOS";	
		public const String db2PlatformName390 = "DB2";	

        public const String idsPlatformNameIDS = "IDS";
        public const String idsPlatformNameNT = "IDS/NT";
        public const String idsPlatformNameNT32 = "IDS/NT32";
        public const String idsPlatformNameNT64 = "IDS/NT64";
        public const String idsPlatformNameUNIX32 = "IDS/UNIX32";
        public const String idsPlatformNameUNIX64 = "IDS/UNIX64";

        public const String csdkPlatformNameINFORMIX = "INFORMIX";
        public const String csdkPlatformNameNT = "IDS_NT";
        public const String csdkPlatformNameNT32 = "IDS_NT32";
        public const String csdkPlatformNameNT64 = "IDS_NT64";
        public const String csdkPlatformNameUNIX32 = "IDS_UNIX32";
        public const String csdkPlatformNameUNIX64 = "IDS_UNIX64";
		
		/// <summary>
		/// Each tag joins a platform name to a version number with an underscore.
		/// </summary>
		public const String luwLATEST="DB2/LUW_10.05";
		public const String iseriesLATEST="DB2/I_07.02";
		public const String zosLATEST="DB2/ZOS_11.01";
		public const String idsLATEST= "IDS_11.70";
		public const String csdkLATEST="INFORMIX_11.50";
		public const String version = "2";
		public const String userSettingsFileName = "userOptions.xml";
		public const String product = "IBM DB2 Development Add-In";
        public const String toolBar = "IBM DB2 ToolBar";
        public const String description = "IBM DB2 Tools Settings";
		public const String descriptionUserCache = "IBM DB2 User Cache";
		public const String docTypeUserCache = "userCache";
		public const String docTypeUserOptions ="userOptions";
		public const String language = "EN";
		public const String regFileName="AddinsReg.xml";
		public const String systemCacheFileName="systemcache.xml";
		public const String toolsDir="tools";
		public const String nlsIDIdentifier="NLS:";
		/// <summary>
		/// One string holding eight schema names separated by single spaces, not a list.
		/// </summary>
		public const String FILTER_SCHEMA_DEFAULT_VALUES="SYSIBM SYSCAT SYSSTAT SYSPROC SYSFUN SYSROUTINE XUDFS SQLJ";
        public const string defaultXmlEncoding = "ISO-8859-1";
        public const int timeoutDefault = 30;
        public const int maxRowsToRetrieveDefault = -1;
        public const string DB2DataConnections = "DB2 Data Connections";
        public const string DB2Version = "DB2 Version 8.2";
	}

	/// <summary>
	/// The DATABASE constant holds "DBALIAS", so lookups through it use the alias key rather than
	/// the literal word DATABASE.
	/// </summary>
	public class ModelElements
	{
		public const string DATABASE = "DBALIAS";
	}


	/// <summary>
	/// Filter words: EQUAL and NOTEQUAL are the SQL text IN and NOT IN, the language names are
	/// routine languages, and NONE is the empty string meaning no criterion.
	/// </summary>
	public class FilterCriteria
	{
		 public	const string NONE="";
		 public const string EQUAL= "IN";
		 public const string NOTEQUAL= "NOT IN";
		 public const string CONTAINS= "contains";
		 public const string ENDSWITH= "endswith";
		 public const string STARTSWITH= "startswith";
		 public const string SQL = "SQL";
		 public const string C = "C";
		 public const string JAVA = "JAVA";
		 public const string CLR = "CLR";
		 // DB2 specific
		 public const string DBANY= "%";
		 public const string DBLIKE= "like";
		 public const string DBNOTLIKE= "not like";
	}

	/// <summary>
	/// STRDELIMITER is a string while the other three are chars, so each one fits different Split
	/// or Join overloads.
	/// </summary>
	public class Delimiter
	{
		public const String STRDELIMITER = ",";
		public const char SCHOBJDELIMITER = '.';
		public const char SPACE = ' ';
		public const char STATEMENTDELIMITER = ';';
	}

        /// <summary>
        /// Holds an XML node together with a name; both can be replaced after construction through
        /// the properties.
        /// </summary>
        public class DbObject
	{
		XmlNode node;
		String name;

		public DbObject(System.Xml.XmlNode node, String name)
		{
			this.node = node;
			this.name = name;
		}
		public XmlNode Node
		{
			set
			{
				node = value;
			}
			get
			{
				return node;
			}
		}
		public String Name
		{
			set
			{
				name = value;
			}
			get
			{
				return name;
			}
		}

        /// <summary>
        /// Returns the same field as the Name property; DbObjectNameComparer calls this method.
        /// </summary>
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public String getName()
		{
			return name;
		}
	}

        /// <summary>
        /// Casts both arguments to DbObject, so any other type throws InvalidCastException; a null
        /// name on x throws on CompareTo, while a null name on y sorts x after it.
        /// </summary>
        public class DbObjectNameComparer : System.Collections.IComparer
	{
		public int Compare(Object x, Object y)
		{
			return ((DbObject)x).getName().CompareTo(((DbObject)y).getName());
		}
	}

	public class DbUtil
	{

		//---------------------------------------------------------------------
		public static void getTrimmedQuotedNameForObject(ref string objectName)
		{
			if(null==objectName || objectName.Length==0)
			{
				return;
			}
			objectName=objectName.Trim();
			getQuotedNameForObject(ref objectName);
		}

		//---------------------------------------------------------------------
		public static void getQuotedNameForObject(ref string objectName)
		{
			// handle nested quotes
			string[]symbols=objectName.Split(new char[] {'"'});
			string symbol=null;
			if( symbols.Length>1)
			{
				bool doubleCount=true;
				foreach(string str in symbols)
				{
					if(doubleCount)
					{
						symbol=str;
						doubleCount=false;
					}
					else
					{
						symbol+=str;
					}
					symbol+="\"";
					symbol+="\"";
				}
				// The loop appends a doubled quote after every piece, including the last, so the
				// final two characters are always removed.
				symbol=symbol.Substring(0, symbol.Length-2);
			}
			else
			{
				symbol=objectName;
			}
			// -----
			string sym="\"";
			sym+=symbol;
			sym+="\"";
			objectName=sym;
		}

		//---------------------------------------------------------------------
		public static void getSingleQuotedNameForObject(ref string objectName)
		{
			// handle nested quotes
			string[] symbols=objectName.Split(new char[] {'\''});
			string symbol=null;
			if(symbols.Length>1)
			{
				bool doubleCount=true;
				foreach(string str in symbols)
				{
					if(doubleCount)
					{
						symbol=str;
						doubleCount=false;
					}
					else
					{
						symbol+=str;
					}
					symbol+="'";
					symbol+="'";
				}
				symbol=symbol.Substring(0, symbol.Length-2);
			}
			else
			{
				symbol=objectName;
			}
			// -----
			objectName=symbol;
		}

		//---------------------------------------------------------------------
		// return array of data type of the column
		// we use the sql string
		public static bool getColumnDataType(ModelConn modelConn, String sql, out ArrayList listNames, out ArrayList listTypes)
		{
			listNames=null;
			listTypes=null;
			if( modelConn==null)
			{
				return false;
			}

			string error;
			return GetColumnMetaDataInfo(modelConn.DatabaseAliasName, modelConn.UserName, modelConn.Password, sql, 
                out listNames, out listTypes, out error);							
		}

		
		//---------------------------------------------------------------------
		// retrieve column info given DML sql 
		public static bool GetColumnMetaDataInfo(string databaseAliasName, string userName, string password,
						String sql, out ArrayList listNames, out ArrayList listTypes, out string error)
		{	
			listTypes=new ArrayList();
			listNames=new ArrayList();
			error=null;
			if(null==sql || sql.Length==0)
			{
				return false;
			}
            IBM.Data.DB2.DB2Connection connect = new IBM.Data.DB2.DB2Connection();
			try
			{
				IBM.Data.DB2.DB2Command command = new IBM.Data.DB2.DB2Command(sql, connect);
				connect.ConnectionString="database="+databaseAliasName
					+";user Id="+userName+";password="+password;	
				connect.Open();
				// The statement runs inside this transaction so that the rollback below discards
				// anything it changed; only the shape of the result is kept.
				IBM.Data.DB2.DB2Transaction db2Tx=connect.BeginTransaction();
				if(db2Tx!=null)
				{
					command.Transaction=db2Tx;
				}
				IBM.Data.DB2.DB2DataReader reader=command.ExecuteReader();
				// Both lists are filled at the same index j, so listNames[j] and listTypes[j]
				// describe the same column, in result order.
				for (int j = 0; j < reader.FieldCount; j++ )
				{
					listTypes.Add(reader.GetDataTypeName(j));
					listNames.Add(reader.GetName(j));
				}
				reader.Close();
				if(db2Tx!= null)
				{
					db2Tx.Rollback();
				}
				connect.Close();
				return true;
			}
			catch(Exception e)
			{
				error= e.Message;
				connect.Close();
				return false;
			}
		}

		//---------------------
		// to open the connection and get platform info to write the connect profile out
		public static void dummyOpenGetPlatform(ModelConn modelConn, out DbPlatformName platformName, 
            out DbPlatformVersion platformVersion, out String connStr)
		{
            IBM.Data.DB2.DB2Connection connect = new IBM.Data.DB2.DB2Connection();
			platformVersion = DbPlatformVersion.NONE;
			platformName =DbPlatformName.NONE;
			connStr=null;
			if(modelConn==null)
			{
				return;
			}
			if(modelConn.ServerName!=null && modelConn.ServerName.Length>0)
			{
				connect.ConnectionString="server="+modelConn.ServerName+";database="+modelConn.DatabaseAliasName
					+";Connect Timeout=" + modelConn.Timeout + ";user Id="+modelConn.UserName+";password="+
					modelConn.Password;
			}
			else
			{
				connect.ConnectionString="database="+modelConn.DatabaseAliasName
					+";Connect Timeout=" + modelConn.Timeout + ";user Id="+modelConn.UserName+";password="+
					modelConn.Password;
			}
			connStr = connect.ConnectionString;
			connect.Open();
			// The version comes from the ServerVersion text and the platform name from ServerType,
			// each converted by the helper it is passed to.
			platformVersion=XmlObjectUtil.getServerVersionFromString(connect.ServerVersion);
			UserSettingsUtil.getPlatformName(connect.ServerType , out platformName);
			connect.Close();
		}

		// fix the user password but save connection info
		public static bool fixUserInfo(ref ModelConn conn, ref String errorString)
		{
			bool ret = false;
			DbPlatformName platformName =DbPlatformName.NONE;
			DbPlatformVersion platformversion=DbPlatformVersion.NONE;
			string errString=null;
			if(conn==null)
			{
				return false;
			}
			try
			{ // connection will fail if trusted context and uid/ password==null
				if(StringUtil.bIsStringValid(conn.UserName) && StringUtil.bIsStringValid(conn.Password))
				{
					dummyOpenGetPlatform(conn, out platformName, out platformversion, out errString);
				}
				ret = true;
			}
			catch(IBM.Data.DB2.DB2Exception sqle)
			{
				bool trustedSecure=false;
				errorString=conn.ConnName+":";
				for(int i = 0; i < sqle.Errors.Count; i++)
				{
					// The credentials are cleared only when some error has SQLSTATE 08001 together
					// with native error -30082.
					if(0==String.Compare(sqle.Errors[i].SQLState.Trim(), "08001") &&
						sqle.Errors[i].NativeError==-30082)
					{
						trustedSecure = true;
					}
					errorString+=(i+": "+
						IBM.Data.Tools.Utilities.Common.CNLS.loadString("GeneralError")+": "+
						sqle.Errors[i].Message+": "+
						sqle.Errors[i].NativeError.ToString()+": "+
						sqle.Errors[i].Source+": "+
						sqle.Errors[i].SQLState);
					errorString+="\n";
				}
				if(trustedSecure)
				{
					conn.UserName="";
					conn.Password="";
					errString = conn.ConnString;
					if(StringUtil.bIsStringValid(errString))
					{
						// Cuts the connection string at the password key and then at the user key.
						// For example, database=X;user Id=u;password=p becomes database=X;user
						// Id=u and then database=X. Because the check is pos>0, a match at index 0
						// is left in place.
						int pos= errString.IndexOf(";Password");
						if(pos<0)
						{ 
							pos= errString.IndexOf(";password");
						}
						if(pos>0)
						{
							errString = errString.Substring(0, pos);
						}
						pos = errString.IndexOf(";user");
						if(pos>0)
						{
							errString = errString.Substring(0, pos);
						}
					}
					conn.ConnString = errString;
				}
				ret = false;
			}
			return ret;
		}


		// test connection
		public static bool testConnection(ModelConn modelConn, out DbPlatformName platformName, 
            out DbPlatformVersion platformVersion, out String connStr)
		{
			connStr=null; platformName=DbPlatformName.NONE; platformVersion=DbPlatformVersion.NONE;			
			if(modelConn==null)
			{
				return false;
			}
			try
			{
				dummyOpenGetPlatform(modelConn, out platformName, out platformVersion, out connStr);
				if(platformName==DbPlatformName.NONE)
				{
					return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Works like the overload above but also reports why. For a DB2Exception, each error is
		/// formatted as index, localized label, message, native code, source and SQLSTATE, with the
		/// entries joined without line breaks. Other exceptions give just their message. An unknown
		/// platform returns false with an empty errorString.
		/// </summary>
		public static bool testConnection(ModelConn modelConn, out DbPlatformName platformName, 
            out DbPlatformVersion platformVersion, out String connStr, out string errorString)
		{
			errorString = "";
			connStr = null;
			bool testResult = false;
			platformName=DbPlatformName.NONE; platformVersion=DbPlatformVersion.NONE;			
			if(modelConn==null)
			{
				return testResult;
			}
			try
			{
				dummyOpenGetPlatform(modelConn, out platformName, out platformVersion, out connStr);
				if(platformName==DbPlatformName.NONE)
				{
					testResult = false;
				} 
				else 
				{
					testResult = true;
				}
			}
			catch(IBM.Data.DB2.DB2Exception sqle)
			{
				errorString="";
				for(int i = 0; i < sqle.Errors.Count; i++)
				{
					errorString+=(i+": "+
						IBM.Data.Tools.Utilities.Common.CNLS.loadString("GeneralError")+": "+
						sqle.Errors[i].Message+": "+
						sqle.Errors[i].NativeError.ToString()+": "+
						sqle.Errors[i].Source+": "+
						sqle.Errors[i].SQLState);
				}
				testResult = false;
			}
			catch(Exception e)
			{
				errorString = e.Message;
				testResult = false;
			}
			return testResult;
		}

        /// <summary>
        /// Shows the wait cursor during the test and restores it afterwards, then shows a localized
        /// success or failure box. On failure the error text is appended, and it is empty when only
        /// the platform was unknown.
        /// </summary>
        public static void testConnection(ModelConn modelConn)
        {
            try
            {
                DbPlatformName platformName;
                DbPlatformVersion version;
                string connectionString;
                string error = null;
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                bool result = testConnection(modelConn, out platformName, out version, out connectionString, out error);
                Cursor.Current = currentCursor;
                if (result == true)
                {
                    MessageBox.Show(IBM.Data.Tools.Utilities.Common.CNLS.loadString("TestConnectionSucceeded"), 
                        IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
                }
                else
                {
                    MessageBox.Show(IBM.Data.Tools.Utilities.Common.CNLS.loadString("TestConnectionFailed") + " : " + error, 
                        IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(IBM.Data.Tools.Utilities.Common.CNLS.loadString("TestConnectionFailed") + e.Message, 
                    IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
            }
        }


		// columns in different dbs
		public static void getObjectColumnForPlatform(ObjectType objectType, DbPlatformName platformName, out String schemaColName, out String objectNameOrIdColName)
		{
			// create column name for tab, procedure, udf view
			// there could be also sp id, udf id, instead of sp/udf name
			schemaColName=null; objectNameOrIdColName=null;
			// Platforms without a case, and object types other than TABLE, VIEW, SP and UDF, leave
			// both outputs null.
			switch(platformName)
			{
				case DbPlatformName.UW:
				case DbPlatformName.AIX:
				case DbPlatformName.LINUX:
				case DbPlatformName.SOLARIS:
				{
					if(objectType==ObjectType.TABLE || objectType==ObjectType.VIEW)
					{
						schemaColName="TABSCHEMA";
						objectNameOrIdColName="TABNAME";
					}
					if(objectType==ObjectType.SP)
					{
						schemaColName="PROCSCHEMA";
						objectNameOrIdColName="SPECIFICNAME";
					}
					if(objectType==ObjectType.UDF)
					{
						schemaColName="FUNCSCHEMA";
						objectNameOrIdColName="SPECIFICNAME";
					}
					break;
				}
				// This case differs from the others only in using PROCNAME, not SPECIFICNAME, for
				// stored procedures.
				case DbPlatformName.OS390:
				{
					if(objectType==ObjectType.TABLE || objectType==ObjectType.VIEW)
					{
						schemaColName="TABSCHEMA";
						objectNameOrIdColName="TABNAME";
					}
					if(objectType==ObjectType.SP)
					{
						schemaColName="PROCSCHEMA";
						objectNameOrIdColName="PROCNAME";
					}
					if(objectType==ObjectType.UDF)
					{
						schemaColName="FUNCSCHEMA";
						objectNameOrIdColName="SPECIFICNAME";
					}
					break;
				}
				case DbPlatformName.AS400:
				{
					if(objectType==ObjectType.TABLE || objectType==ObjectType.VIEW)
					{
						schemaColName="TABSCHEMA";
						objectNameOrIdColName="TABNAME";
					}
					if(objectType==ObjectType.SP)
					{
						schemaColName="PROCSCHEMA";
						objectNameOrIdColName="SPECIFICNAME";
					}
					if(objectType==ObjectType.UDF)
					{
						schemaColName="FUNCSCHEMA";
						objectNameOrIdColName="SPECIFICNAME";
					}
					break;
				}
			}// switch
		}

	} // class DbUtil
} // namespace
