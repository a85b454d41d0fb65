/*
 * Supplies the base behaviour and shared constants for describing SQL data types. Large sets of
 * public static fields hold type names, default and maximum sizes, and SQL literal defaults; all
 * are set once at type initialization and any caller can overwrite them. Each static method
 * forwards to a matching virtual instance method on the shared m_utility object, so what the
 * statics return depends on which instance that field holds. The base virtual members return fixed
 * placeholders and their setters discard values, so real behaviour comes only from derived types.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.Globalization;

using IBM.Data.Tools.Common;
using IBM.Data.Tools.Common.EventArgs;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

using EnvDTE;


namespace IBM.Data.Tools.DataType.Common
{
	// DataType Class is a non-falvoured base class for the DataType structure in the Provider.
	// This class helps inn the SQL Assist UI for Data Type
	// Please Subclass the DataType class and develop your falvour based property,method
	//and constant specific to your Provider.
	// Each Provider should have a DataType.cs in /Provider/Common directory.


	[ClassInterface(ClassInterfaceType.None), ComVisible(false)]
	public class VSDataType
	{
		// Constant Values etc ...
		public static string SQL_TYPE_BIGINT="BIGINT";
		public static string SQL_TYPE_INTEGER="INTEGER";
		public static string SQL_TYPE_INT="INT";
		public static string SQL_TYPE_REAL="REAL";
		public static string SQL_TYPE_DATE="DATE";
		public static string SQL_TYPE_SMALLINIT="SMALLINT";
		public static string SQL_TYPE_DOUBLE="DOUBLE";
		public static string SQL_TYPE_DOUBLE_PRECISION="DOUBLE PRECISION";
		public static string SQL_TYPE_TIME="TIME";
		public static string SQL_TYPE_TIMESTAMP="TIMESTAMP";
		public static string SQL_TYPE_TIMESTMP="TIMESTMP";
		public static string SQL_TYPE_TIMESTAMP_WITH_TIMEZONE="TIMESTAMP WITH TIME ZONE"; // Used in DB2 V9.5
		/* multimedia data types */
		public static string SQL_TYPE_BLOB="BLOB";
		public static string SQL_TYPE_CLOB="CLOB";
		public static string SQL_TYPE_DBCLOB="DBCLOB";
		/* character data types */
		public static string SQL_TYPE_CHARACTER ="CHARACTER";
		public static string SQL_TYPE_CHAR ="CHAR";
		public static string SQL_TYPE_VARCHAR ="VARCHAR";
		public static string SQL_TYPE_CHAR_VARYING="CHARACTER VARYING";
		public static string SQL_TYPE_CHAR2_VARYING="CHAR VARYING";
		public static string SQL_TYPE_GRAPHIC = "GRAPHIC";
		public static string SQL_TYPE_VARGRAPHIC = "VARGRAPHIC";
		public static string SQL_TYPE_FLOAT = "FLOAT";
		public static string SQL_TYPE_DECIMAL = "DECIMAL";
		public static string SQL_TYPE_DEC = "DEC";
		/* Specific for DATALINK */
		public static string SQL_TYPE_ROWID = "ROWID";
		/* Specific for OS/400 */
		public static string SQL_TYPE_IDENTITY = "IDENTITY";
		public static string SQL_TYPE_BINARY = "BINARY";
		public static string SQL_TYPE_VARBINARY = "VARBINARY";
		public static string SQL_TYPE_LONGVARGRAPHIC = "LONG VARGRAPHIC";
		/* Specific for i5/os DB400 - ODBC Driver */
		public static string SQL_TYPE_LONGVARCHAR = "LONG VARCHAR";
		public static string SQL_TYPE_LONGVARCHAR_NOSPACE = "LONGVARCHAR";
		public static string SQL_TYPE_LONGVARBINARY = "LONGVARBINARY";
		public static string SQL_TYPE_LONGBINARY = "LONGBINARY";
		/// <summary>
		/// Holds one spelling per type, 22 entries, copied from the fields above at type
		/// initialization; aliases such as INT, CHAR, DEC, DOUBLE PRECISION and TIMESTMP are
		/// absent, and reassigning a field later does not change the array.
		/// </summary>
		public static string[] DBTYPE_LIST = new string[]
				{SQL_TYPE_BIGINT,
				SQL_TYPE_INTEGER,
				SQL_TYPE_REAL,
				SQL_TYPE_DATE,
				SQL_TYPE_SMALLINIT,
				SQL_TYPE_DOUBLE,
				SQL_TYPE_TIME,
				SQL_TYPE_TIMESTAMP,
				SQL_TYPE_TIMESTAMP_WITH_TIMEZONE,
				SQL_TYPE_BLOB,
				SQL_TYPE_CLOB,
				SQL_TYPE_DBCLOB,
				SQL_TYPE_CHARACTER,
				SQL_TYPE_VARCHAR,
				SQL_TYPE_GRAPHIC,
				SQL_TYPE_VARGRAPHIC,
				SQL_TYPE_FLOAT,
				SQL_TYPE_DECIMAL,
				SQL_TYPE_ROWID,
				SQL_TYPE_IDENTITY,
				SQL_TYPE_LONGVARCHAR,
				SQL_TYPE_LONGVARGRAPHIC}; //for DB2 all types a string
			//Extra DB2 DataTypes
		public static string SQL_TYPE_NUMERIC = "NUMERIC";
		public static string SQL_TYPE_DATALINK = "DATALINK";
		public static string SQL_TYPE_DECFLOAT = "DECFLOAT";
		public static string SQL_TYPE_BINARYXML = "BINARYXML";
		public static string SQL_TYPE_DYNARRAY = "DYNARRAY";
		public static string SQL_TYPE_XML = "XML";
		public static string SQL_TYPE_CURSOR = "CURSOR";

		//extra ids datatype

		public static string SQL_TYPE_LVARCHAR = "LVARCHAR";
		public static string SQL_TYPE_TEXT = "TEXT";
		public static string SQL_TYPE_INT8 = "INT8";
		public static string SQL_TYPE_SMALLFLOAT = "SMALLFLOAT";
		public static string SQL_TYPE_MONEY = "MONEY";
		public static string SQL_TYPE_BYTE = "BYTE";
		public static string SQL_TYPE_DATETIME ="DATETIME";
		public static string SQL_TYPE_SERIAL = "SERIAL";
		public static string SQL_TYPE_SERIAL8 = "SERIAL8";
		public static string SQL_TYPE_BIGSERIAL = "BIGSERIAL";
		public static string SQL_TYPE_NCHAR= "NCHAR";
		public static string SQL_TYPE_NVARCHAR = "NVARCHAR";
		public static string SQL_TYPE_INTERVAL = "INTERVAL";
		public static string SQL_TYPE_BOOLEAN = "BOOLEAN";

		//SPECIAL UDT Type
		public static string SQL_TYPE_SPECIAL_USER_DEFINED = "SPECIAL_USER_DEFINED_DTYPE";

		//Other constants
		public static string SQL_UNIT_BYTES="bytes";
		public static string SQL_UNIT_KILOBYTES="kilobytes";
		public static string SQL_UNIT_GIGABYTES="gigabytes";
		public static string SQL_UNIT_MEGABYTES="megabytes";

		/// <summary>
		/// Static initializers run in textual order, so SQL_TYPE_VARCHAR is already set here;
		/// moving this line above that field would leave it null.
		/// </summary>
		public static string SQL_DEFAULT_TYPE=VSDataType.SQL_TYPE_VARCHAR;
		 
		//for scale and precision when it is not applicable
		public static int SQL_NOT_APPLICABLE= -1;

		/// <remarks> No Provider can presume complete control of the previous static field SQL_DEFAULT_VARCHAR_LENGTH.
		/// seperated it to static property and feild.    </remarks>
        static int m_SQL_DEFAULT_VARCHAR_LENGTH = 256 ; // UDB Platform 
	/// <summary>  Default value is the Base Assist UDB property value</summary>     
		static int m_SQL_DEFAULT_CHARACTER_LENGTH = 254;
	/// <summary>
	/// Static, so one value is shared by every provider in the process; the setter accepts any int
	/// without a range check.
	/// </summary>
	public static int SQL_DEFAULT_CHARACTER_LENGTH
	{
		get
		{
			return m_SQL_DEFAULT_CHARACTER_LENGTH;
		}
		set
		{
			m_SQL_DEFAULT_CHARACTER_LENGTH = value;
		}
}
       
        /// <summary>
        /// Same shared-static pattern as SQL_DEFAULT_CHARACTER_LENGTH, backed by
        /// m_SQL_DEFAULT_VARCHAR_LENGTH, which starts at 256.
        /// </summary>
        public static int SQL_DEFAULT_VARCHAR_LENGTH
        {
            get
            {
                return m_SQL_DEFAULT_VARCHAR_LENGTH;
            }
            set
            {
                m_SQL_DEFAULT_VARCHAR_LENGTH = value;
            }
        }
		//max sizes
		public static int MAX_BLOB_LENGTH = 2147483647;
		/// <summary>
		/// 1073741823 is Int32.MaxValue divided by two, rounded down; the BLOB and CLOB limits are
		/// Int32.MaxValue itself, so adding to them in int arithmetic overflows.
		/// </summary>
		public static int MAX_DBCLOB_LENGTH = 1073741823;
		public static int MAX_CLOB_LENGTH = 2147483647;
		public static int MAX_LONGVARCHAR_LENGTH = 32700;
		public static int MAX_LONGVARGRAPHIC_LENGTH = 32672;		
	
		//default sizes
		public static int SQL_DEFAULT_GRAPHIC_LENGTH		  = 127; 
		public static int SQL_DEFAULT_VARGRAPHIC_LENGTH       = 2000;
		public static int SQL_DEFAULT_DATALINK_LENGTH		  = 200;
		public static int SQL_DEFAULT_DECIMAL_PRECISION       = 5;
		public static int SQL_DEFAULT_DECIMAL_SCALE           = 0;
		public static int SQL_DEFAULT_FLOAT_PRECISION		  = 5;
		public static int SQL_DEFAULT_DECFLOAT_PRECISION		  = 34;
		public static int SQL_DEFAULT_VARBINARY_LENGTH		  = 1;
		public static int SQL_DEFAULT_BLOB_LENGTH			  = 4000;
		/// <summary>
		/// Depends on SQL_UNIT_BYTES being declared earlier, as do the CLOB and DBCLOB unit
		/// defaults below; all three start as the bytes unit.
		/// </summary>
		public static string SQL_DEFAULT_BLOB_UNIT			  = VSDataType.SQL_UNIT_BYTES;
		public static int SQL_DEFAULT_CLOB_LENGTH			  = 4000;
		public static string SQL_DEFAULT_CLOB_UNIT			  = VSDataType.SQL_UNIT_BYTES;
		public static int SQL_DEFAULT_DBCLOB_LENGTH			  = 10000;
		public static string SQL_DEFAULT_DBCLOB_UNIT			  = VSDataType.SQL_UNIT_BYTES;
		public static int SQL_DEFAULT_LONGVARCHAR_LENGTH			  = 4000;
		public static int SQL_DEFAULT_LONGVARGRAPHIC_LENGTH			  = 2000;
		public static int SQL_DEFAULT_INTEGER_LENGTH		  = 4;
		public static int SQL_DEFAULT_SMALLINT_LENGTH		  = 2;
		public static int SQL_DEFAULT_BIGINT_LENGTH			  = 8;
		public static int SQL_DEFAULT_DATE_LENGTH			  = 4;
		public static int SQL_DEFAULT_DOUBLE_LENGTH			  = 8;
		public static int SQL_DEFAULT_REAL_LENGTH			  = 4;
		public static int SQL_DEFAULT_TIME_LENGTH			  = 3;
		public static int SQL_DEFAULT_TIMESTAMP_LENGTH		  = 10;
		public static int SQL_DEFAULT_TIMESTAMP_WITH_TIMEZONE_LENGTH		  = 12;
		public static int SQL_DEFAULT_ROWID_LENGTH			  = 40;
		/// <summary>
		/// A separate field from SQL_DEFAULT_LONGVARCHAR_LENGTH (4000): this one equals
		/// MAX_LONGVARCHAR_LENGTH (32700), so the exact name decides which default a caller gets.
		/// </summary>
		public static int SQL_DEFAULT_LONG_VARCHAR_LENGTH	  = 32700;

		//DefaultValue
		public static string SQL_DEFAULT_VALUE_VARCHAR		  = "' '";
		/// <summary>
		/// NULL here is unquoted, so as SQL text it is the null keyword, while the "' '" values
		/// below are a quoted single-space string literal.
		/// </summary>
		public static string SQL_DEFAULT_BLOB_VALUE			  ="NULL";
		public static string SQL_DEFAULT_VALUE_CHARACTER	  ="NULL";
		public static string SQL_DEFAULT_VALUE_ROWID		  ="NULL";
		public static string SQL_DEFAULT_VALUE_CLOB			  = "' '";
		public static string SQL_DEFAULT_VALUE_LONGVARCHAR	  = "' '";
		public static string SQL_DEFAULT_VALUE_GRAPHIC		  = "' '";
		public static string SQL_DEFAULT_VALUE_VARGRAPHIC	  = "' '";
		public static string SQL_DEFAULT_VALUE_DBCLOB		  = "' '";
		/// <summary>
		/// Not the same field as SQL_DEFAULT_BLOB_VALUE above: this name holds a quoted space, that
		/// one holds NULL.
		/// </summary>
		public static string SQL_DEFAULT_VALUE_BLOB			  = "' '";
		public static string SQL_DEFAULT_VALUE_DECIMAL		  ="0.0";
		public static string SQL_DEFAULT_VALUE_IDENTITY		  ="0";
		public static string SQL_DEFAULT_VALUE_INTEGER		  ="0";
		public static string SQL_DEFAULT_VALUE_BIGINIT		  ="0";
		public static string SQL_DEFAULT_VALUE_SMALLINIT	  ="0";
		public static string SQL_DEFAULT_VALUE_REAL			  ="0";
		public static string SQL_DEFAULT_VALUE_DOUBLE		  ="0";
		public static string SQL_DEFAULT_VALUE_FLOAT		  ="0";
		public static string SQL_DEFAULT_VALUE_DECFLOAT		  ="0";
		/// <summary>
		/// Evaluated once, when the type is initialized, so a process running past midnight keeps
		/// the earlier day; the hyphens are literal, giving year-month-day wrapped in quotes.
		/// </summary>
		public static string SQL_DEFAULT_VALUE_DATE			  ="'" + System.DateTime.Today.ToString ("yyyy-MM-dd",DateTimeFormatInfo.CurrentInfo) +"'";
		/// <summary>
		/// "HH" is the 24-hour field, so 14:05:09 is written as
		/// '14:05:09'.
		/// </summary>
		public static string SQL_DEFAULT_VALUE_TIME			  ="'" + System.DateTime.Now.ToString ("HH:mm:ss",DateTimeFormatInfo.CurrentInfo) +"'";
		/// <summary>
		/// Evaluated once at type initialization; "yyy" prints at least three year digits, so a
		/// four-digit year appears in full, and ffffff adds six fraction-of-second digits.
		/// SQL_DEFAULT_IDS_VALUE_DATETIME below applies this pattern to DateTime.Today, so its time
		/// part is always 00.00.00.000000.
		/// </summary>
		public static string SQL_DEFAULT_VALUE_TIMESTAMP	  ="'" + System.DateTime.Now.ToString ("yyy-MM-dd-HH.mm.ss.ffffff",DateTimeFormatInfo.CurrentInfo) +"'";
		/// <summary>
		/// Same pattern as the field above but a separate DateTime.Now call, so the two values can
		/// differ in their last digits.
		/// </summary>
		public static string SQL_DEFAULT_VALUE_TIMESTMP	  ="'" + System.DateTime.Now.ToString ("yyy-MM-dd-HH.mm.ss.ffffff",DateTimeFormatInfo.CurrentInfo) +"'";
		/// <summary>
		/// "zzz" is the offset specifier in .NET format strings. The text after the seconds
		/// therefore carries the machine's time zone offset.
		/// </summary>
		public static string SQL_DEFAULT_VALUE_TIMESTAMP_WITH_TIMEZONE =  "'" + System.DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss.ffffffzzz", DateTimeFormatInfo.CurrentInfo) + "'";   //used for V95

		//Variable default for some
		public static bool SQL_DEFAULT_FORBITDATA_VARCHAR	  = false;
		public static bool SQL_DEFAULT_FORBITDATA_CHAR		  = false;

		//Max sizes for some - no default sizes needed coz there is a matching SQL_DEFAULT and maxsize
		public static int MAX_CHARACTER_LENGTH				  = 254;
		public static int MAX_VARCHAR_LENGTH				  = 32762;
		public static int MAX_GRAPHIC_LENGTH				  = 127;
		public static int MAX_VARGRAPHIC_LENGTH				  = 16336;
		public static int MAX_DECIMAL_PRECISION				  = 31;			
		public static int MAX_DECIMAL_SCALE					  = 31;			
		public static int MAX_FLOAT_PRECISION				  = 53;
		public static int MAX_DECFLOAT_PRECISION			  = 34;
		public static int MAX_VARBINARY_LENGTH				  = 32704;


		//Char subtype
		public static string ENCODING_EBCDIC      	  		  = "EBCDIC";
		public static string ENCODING_ASCII					  = "ASCII";
		/// <summary>
		/// These lookups run once during static initialization; if CNLS.loadString throws, the type
		/// fails to initialize and every later use of VSDataType throws
		/// TypeInitializationException.
		/// </summary>
		public static string ENCODING_DEFAULT		  		  = CNLS.loadString("ENCODING_DEFAULT");
		public static string CHAR_FOR_BIT_DATA      		  = CNLS.loadString("CHAR_FOR_BIT_DATA");
		public static string CHAR_FOR_MIXED_DATA    		  = CNLS.loadString("CHAR_FOR_MIXED_DATA");
		public static string CHAR_FOR_SBCS_DATA   	  		  = CNLS.loadString("CHAR_FOR_SBCS_DATA");
		public static string CHAR_NO_SUBTYPE      	   		  = CNLS.loadString("CHAR_NO_SUBTYPE");

		//some ccsid information
		public static string CCSID_CHAR_SUBTYPE				  = "CCSID";
		//max and min
		public static int MAX_CCSID_LENGTH					  = 62244;
		public static int MIN_CCSID_LENGTH					  = 37;

		//Default for reserve ids for nvarchar
		public static int RESERVE_IDS_NVARCHAR_DEFAULT		  = 0;

		//IDS specific defaults.
		public static string SQL_DEFAULT_IDS_VALUE_DATETIME	  =  "'" + System.DateTime.Today.ToString ("yyy-MM-dd-HH.mm.ss.ffffff",DateTimeFormatInfo.CurrentInfo) +"'";
		public static int SQL_DEFAULT_IDS_VALUE_LVARCHAR	  = 0;
		public static int MAX_IDS_CHARACTER_LENGTH			  = 32672;
		public static int MAX_IDS_VARCHAR_LENGTH			  = 255;



		// Global class for invoking the translation independant methods.
		protected static VSDataType m_utility = new VSDataType();

		// This class should not be instantiated directly
		// Instead, classes that subclass IBMDBDataType will
		//	be instatiated.
		public VSDataType()
		{
		}

		/// <summary>
		/// Only this constructor sets the connection; the parameterless and string constructors
		/// leave VsConnInst null.
		/// </summary>
		public VSDataType(VSConnection vsConn)
		{
			this.vsConnInst = vsConn;
		}

		/// <summary>
		/// Stores nothing from the string, so an object built here reports the base defaults, such
		/// as a null Type.
		/// </summary>
		public VSDataType (string type)
		{
		}

		/// <summary>
		/// Returns true for every pair, including nulls, so in the base class any two types count
		/// as the same.
		/// </summary>
		public virtual bool _AreTypesTheSame(VSDataType type1,VSDataType type2)
		{
			return true;
		} 

               
		/// <summary>
		/// Every static wrapper method calls the matching virtual method on m_utility. That field
		/// starts as a plain VSDataType, so the wrappers return base defaults; because it is
		/// protected and not readonly, a derived class can assign its own instance, after which all
		/// wrappers dispatch to that instance's overrides.
		/// </summary>
		public static bool AreTypesTheSame(VSDataType type1,VSDataType type2)
		{
			return m_utility._AreTypesTheSame(type1,type2);
		}

		public static VSDataType ClassFactory(string type)
		{
			return m_utility._ClassFactory (type);
		}

		/// <summary>
		/// The base factory always builds a base VSDataType, whose constructor keeps nothing from
		/// the name; a derived override decides which subclass a name yields.
		/// </summary>
		public virtual VSDataType _ClassFactory(string type)
		{
			return new VSDataType (type);
		}

        

		public static Type GetVSSystemEquivDataType(string type)
		{
			return m_utility._GetVSSystemEquivDataType (type);
		}

		/// <summary>
		/// Maps every input, including null, to System.String.
		/// </summary>
		public virtual Type _GetVSSystemEquivDataType(string type)
		{
			return typeof(System.String);
		}

		
		public static bool CheckForBitDataExistence (XmlNode dNode)
		{
			return m_utility._CheckForBitDataExistence(dNode);			   
		}
		

		/// <summary>
		/// Never inspects the node; reports false even for null.
		/// </summary>
		public virtual  bool _CheckForBitDataExistence(XmlNode dNode)
		{
			return false;
		}

		/// <summary>
		/// Accepts every name, including null and empty.
		/// </summary>
		public virtual bool _IsValidCLRDataType (string type)
		{
			return true;
		}

		public static bool IsValidCLRDataType (string type)
		{
			return m_utility._IsValidCLRDataType (type);
		}

		public static System.Collections.SortedList DotNetClassFactory (EnvDTE.vsCMTypeRef type, out string typeName )
		{
			return m_utility._DotNetClassFactory (type, out typeName);
		}

		/// <summary>
		/// C# requires an out parameter to be assigned before return, hence typeName is set to null
		/// alongside the null list.
		/// </summary>
		public virtual System.Collections.SortedList _DotNetClassFactory(EnvDTE.vsCMTypeRef type, out string typeName)
		{
			typeName = null;
			return null;
		}


		public static System.Collections.SortedList DotNetClassFactory (string type )
		{
			return m_utility._DotNetClassFactory (type);
		}

		/// <summary>
		/// Base returns null, so callers of the static DotNetClassFactory must handle a null list.
		/// </summary>
		public virtual System.Collections.SortedList _DotNetClassFactory(string type)
		{
			return null;
		}

	
		public static System.Collections.SortedList getAllInstancesOfTheDataTypesAsArray()
			//This cant be made non static else every subclass has to override it.
		{
			return m_utility._GetAllInstancesOfTheDataTypesAsArray();
		}

		public virtual System.Collections.SortedList _GetAllInstancesOfTheDataTypesAsArray()
		{
			return null;	//Derived Classes will Return an Array of all Possible Instances of their Derived Class.
		}




		public static string GetDB2TOVSSystemEquivDataType(string type)
		{
			return m_utility._GetDB2TOVSSystemEquivDataType (type);
		}

		public virtual string _GetDB2TOVSSystemEquivDataType(string type)
		{
			// Reads the public static field at call time, so if SQL_TYPE_VARCHAR is reassigned
			// this return value changes with it; the same holds for the other VARCHAR defaults
			// below.
			return VSDataType.SQL_TYPE_VARCHAR;
		}


		public static string GetVSSystemEquivDataTypeToString(string type)
		{
			return m_utility._GetVSSystemEquivDataTypeToString (type);
		}

		/// <summary>
		/// Returns the C# keyword spelling "string" for every input, not the framework name
		/// System.String.
		/// </summary>
		public virtual string _GetVSSystemEquivDataTypeToString(string type)
		{
			return "string";
		}


		public static object GetIBMDataDB2EquivalentDtypeEnum(string type)
		{
			return m_utility._GetIBMDataDB2EquivalentDtypeEnum (type);
		}

		/// <summary>
		/// Result is typed object, so callers cast it; the base gives null for every name.
		/// </summary>
		public virtual object _GetIBMDataDB2EquivalentDtypeEnum(string type)
		{
			return null;
		}


		public static string GetDB2TypeFromIBMDataDB2DtypeEnum(System.Enum type)
		{
			return m_utility._GetDB2TypeFromIBMDataDB2DtypeEnum (type);
		}

		public virtual string _GetDB2TypeFromIBMDataDB2DtypeEnum(System.Enum type)
		{
			return VSDataType.SQL_TYPE_VARCHAR;
		}

		public static string GetIBMDataDB2EquivalentDtype(string type)
		{
			return m_utility._GetIBMDataDB2EquivalentDtype (type);
		}

		public virtual string _GetIBMDataDB2EquivalentDtype(string type)
		{
			return null;
		}

		
		public static string GetDB2EquivalentType (string dtype)
		{
			return m_utility._GetDB2EquivalentType(dtype);
		}

		public virtual string _GetDB2EquivalentType(string dtype)
		{
			return VSDataType.SQL_TYPE_VARCHAR;
		}

		
		public virtual string ToEncodingSchemaString()
		{
			return null;
		}


		/// <summary>
		/// Base returns null rather than a copy, so a caller that clones must check the result.
		/// </summary>
		public virtual VSDataType  Clone()
		{
			return null;
		}

	
		
		/// <summary>
		/// Reads nothing from the node and returns null, not this.
		/// </summary>
		public virtual VSDataType  SelfInitialize(XmlNode dNode)
		{
			return null;
		}


		public virtual void ToXML (XmlNode root)
		{
		}


		public virtual void GetXML (XmlTextWriter writer)
		{
		}

		
		
		public virtual void StringToEncodingSchema (string encoding)
		{
		}

		/// <summary>
		/// Hands back the same string, typed as object; "42" stays the string "42", not a number.
		/// </summary>
		public virtual object ConvertValue (string val)
		{	
			return val;
		}


		public virtual string ConvertToString(System.Data.Common.DbParameter param)
		{
			return null;
		}


		public virtual string ToCharSubTypeString ()
		{
			return null;
		}

		public virtual void StringToCharSubType (string subType)
		{
		}


	
		//This methods RESETS the List for UI	
		public virtual System.Collections.SortedList ReSetCompatibilityDataTypeList()
		{
			return null;
		}


		//This methods RESETS the List for UI	
		public virtual System.Collections.SortedList ReSetPromotionalDataTypeList()
		{
			return null;
		}
				
		private void OnLengthMaxErrorCallBack()
		{
		}

		/// <summary>
		/// Handlers return bool; for a multicast invocation only the last handler's result comes
		/// back.
		/// </summary>
		public event IBMDB2DTypeEventHandler OnMaxErrorLength;

		//Raise events
		protected virtual void RaiseTheOnLengthMaxErrorLengthEvent(VSDataType dt, IBMVSNetEventArgs arg)
		{
			// Invoking an event with no subscribers would throw NullReferenceException, so the
			// handler list is checked first.
			if(OnMaxErrorLength != null)
			{
				// Sender is always this; the bool the handlers return is not used here.
				OnMaxErrorLength(this, arg);
			}
		}



		public virtual System.Collections.SortedList MakeTheDtypeCompatibleWithAll()
		{
			return null;
		}

		public virtual System.Collections.SortedList MakeTheDtypePromotableToAll()
		{
			return null;
		}

		//Define Delegates
		public delegate bool IBMDB2DTypeEventHandler(object sender, IBMVSNetEventArgs arg);




		// PROPERTIES
        
		// Properties for SQLAssain
		public virtual System.Collections.SortedList CompatibleDataTypes 
		{get{return null;}}

		public virtual string DisplayID 
		{ //added to supress the length and  encoding Combo Boxes in the UI.
			get{return null;} 
		}

		public virtual System.Collections.SortedList PromotionalDataTypes 
		{get{return null;}}


		/// <summary>
		/// Getter always returns true and the setter discards its value, so setting false and
		/// reading back still gives true.
		/// </summary>
		public virtual bool CCSID
		{	//NOTE: The CCSID field is only used for columns in DB2/400
			//which are char or varchar with character sub type= CCSID
			get{return true;}
			set{}
		}

        /// <summary>
        /// Wraps the vsConnInst field declared at the end of the class; only the connection
        /// constructor or this setter fill it.
        /// </summary>
        public VSConnection VsConnInst
        {
            get { return vsConnInst; }
            set { vsConnInst = value; }
        }

		public virtual int CCSIDLength
		{		//Specifying a CCSID, any number from 1 to 65535 can be specified in
			//place of length, it is treated both as a CCSID and a length.
			get
			{
				return 0;
			}
			set
			{
			}
		}
	
		/// <summary>
		/// Rejects every length in the base class, so validation passes only once a derived type
		/// overrides it.
		/// </summary>
		public virtual bool ValidateLength(int length)
		{
			return false;
		}
		 
		/// <summary>
		/// Base returns null, so a type built by the base factory has no name to show.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Base returns null regardless of both flags.
		/// </summary>
		public virtual string GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{
			return null;
		}

		/// <summary>
		/// Setter ignores its value: assign 10 and read back, and the base returns 0. Scale,
		/// Precision and the other virtual properties below behave the same way.
		/// </summary>
		public virtual int Length
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
			 
		public virtual string TypeStringUnits
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual int Scale
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual int Precision
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual string Unit
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
			
		public virtual string DefaultValue
		{
			get
			{
				return null;
			}
			set
			{
			}
		}


		public virtual bool DefaultSchema
		{
			get
			{
				return false;
			}
			set
			{
			}

		}
					
		/// <summary>
		/// ASCIISchema, EBCDICSchema and DefaultSchema are separate flags; the base keeps no rule
		/// between them, since each reads false and drops writes.
		/// </summary>
		public virtual bool ASCIISchema
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		 
		public virtual bool EBCDICSchema
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public virtual bool ForSBCSData
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public virtual string DataTypeSchema
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual bool ForMixedData
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public virtual bool ForBitData
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public virtual bool NoCharSubType
		{
			get
			{
				return false;
			}
			set
			{
			}
		}


	
		public virtual string GetTheExtraDeclParts (bool excludeForBitData)
		{
			return null;
		}
			

		public virtual int ReserveForNVarchar
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}


		/// <summary>
		/// Unlike the other numeric defaults, which read 0, this one reads 1.
		/// </summary>
		public virtual int StartIndexForSerial
		{
			get
			{
				return 1;
			}
			set
			{
			}
		}


		public virtual string StorageForTextByte
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual string TimeQualifierForDateTime
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Copies nothing and returns the very reference passed in, so null in gives null out.
		/// </summary>
		public virtual VSDataType CopyAllAttributes (VSDataType vsdt)
		{
			return vsdt;
		}

		/// <summary>
		/// Backing store for VsConnInst; null unless set by the connection constructor or the
		/// property.
		/// </summary>
		private VSConnection vsConnInst;
	}
}
