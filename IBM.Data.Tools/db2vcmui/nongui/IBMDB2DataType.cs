/*
 * Describes one DB2 data type and maps between DB2 type names, IBM.Data.DB2 DB2Type values, CLR
 * types, OLE DB type names and Visual Studio code-model types. ClassFactory is the central switch.
 * It trims and upper-cases a name and returns the matching subclass, and DotNetClassFactory, Clone
 * and SelfInitialize all build their instances through it. Each instance holds a length,
 * precision, scale, unit, encoding-schema and character-subtype flags, and its own compatibility
 * and promotion lists. _initialize reads these values from an XML node, and ToXML and GetXML write
 * the matching DB2_DATA_TYPE_SPECIFICS element. Length assignments are checked against
 * m_maxLength, and an overflow is reported through the OnMaxErrorLength event.
 */
using System;
using System.Xml;
using System.Collections;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcutl;
using System.Globalization;

using IBM.Data.DB2;

using EnvDTE;

using IBM.Data.Tools.db2vcmui.eventargs;
using DataTypeXMLTags = IBM.Data.Tools.db2vcnui.IBMDB2DataTypeXML;


namespace IBM.Data.Tools.db2vcmui.nongui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// <summary>
	/// Base type for the DB2 data types. It also serves as the instance for any name ClassFactory
	/// does not recognize, keeping that name as its Type.
	/// </summary>
	public class IBMDB2DataType
	{
		/// <summary>
		/// Name constants are compared against names already trimmed and upper-cased, so each one
		/// must stay upper case to match.
		/// </summary>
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
		public static string SQL_TYPE_BLOB="BLOB";
		public static string SQL_TYPE_CLOB="CLOB";
		public static string SQL_TYPE_DBCLOB="DBCLOB";
		public static string SQL_TYPE_CHARACTER="CHARACTER";
		public static string SQL_TYPE_CHAR="CHAR";
		public static string SQL_TYPE_VARCHAR="VARCHAR";
		public static string SQL_TYPE_CHAR_VARYING="CHARACTER VARYING";
		public static string SQL_TYPE_CHAR2_VARYING="CHAR VARYING";
		public static string SQL_TYPE_GRAPHIC="GRAPHIC";
		public static string SQL_TYPE_VARGRAPHIC="VARGRAPHIC";
		public static string SQL_TYPE_FLOAT="FLOAT";
		public static string SQL_TYPE_DECIMAL="DECIMAL";
		public static string SQL_TYPE_DEC="DEC";
		public static string SQL_TYPE_ROWID="ROWID";
		public static string SQL_TYPE_IDENTITY="IDENTITY";
		public static string SQL_TYPE_BINARY="BINARY";
		public static string SQL_TYPE_VARBINARY="VARBINARY";
		public static string SQL_TYPE_LONGVARGRAPHIC="LONG VARGRAPHIC";
		public static string SQL_TYPE_LONGVARCHAR="LONG VARCHAR";
		public static string SQL_TYPE_LONGVARBINARY="LONGVARBINARY";
		public static string SQL_TYPE_LONGBINARY="LONGBINARY";
		public static string SQL_TYPE_SPECIAL_USER_DEFINED="SPECIAL_USER_DEFINED_DTYPE";


		/// <summary>
		/// Holds 21 canonical names. Aliases such as INT, CHAR, DEC, DOUBLE PRECISION and TIMESTMP
		/// are absent, although ClassFactory accepts them.
		/// </summary>
		public static string [] DBTYPE_LIST = {
				 SQL_TYPE_BIGINT, 
				 SQL_TYPE_INTEGER, 
				 SQL_TYPE_REAL, 
				 SQL_TYPE_DATE, 
				 SQL_TYPE_SMALLINIT,
				 SQL_TYPE_DOUBLE, 
				 SQL_TYPE_TIME, 
				 SQL_TYPE_TIMESTAMP, 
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
				 SQL_TYPE_LONGVARGRAPHIC
		};

		public static string SQL_UNIT_BYTES="bytes";
		public static string SQL_UNIT_KILOBYTES="kilobytes";
		public static string SQL_UNIT_GIGABYTES="gigabytes";
		public static string SQL_UNIT_MEGABYTES="megabytes";

		/// <summary>
		/// internalInitialization, ClassFactory and the static mappers fall back to this name when
		/// they receive a null type.
		/// </summary>
		public static string SQL_DEFAULT_TYPE=SQL_TYPE_VARCHAR;
		/// <summary>
		/// Sentinel meaning "no limit or no value". With m_maxLength it turns off length checking,
		/// and with m_CCSIDLength it marks that no CCSID length is set.
		/// </summary>
		public static int SQL_NOT_APPLICABLE = -1;
		/// <summary>
		/// Equals int.MaxValue, the largest length an int field can hold.
		/// </summary>
		public static int MAX_BLOB_LENGTH = 2147483647;
		public static int MAX_DBCLOB_LENGTH = 1073741823;
		public static int MAX_CLOB_LENGTH = 2147483647;
		public static int MAX_LONGVARCHAR_LENGTH = 32700;
		public static int MAX_LONGVARGRAPHIC_LENGTH = 32672;

		/// <summary>
		/// These default sizes are not applied by the base class itself.
		/// </summary>
		public static int SQL_DEFAULT_VARCHAR_LENGTH=256;
		public static int SQL_DEFAULT_CHARACTER_LENGTH=254;
		public static int SQL_DEFAULT_GRAPHIC_LENGTH=127;
		public static int SQL_DEFAULT_VARGRAPHIC_LENGTH=2000;
		public static int SQL_DEFAULT_DECIMAL_PRECISION=5;
		public static int SQL_DEFAULT_DECIMAL_SCALE=0;
		public static int SQL_DEFAULT_FLOAT_PRECISION=5;
		public static int SQL_DEFAULT_BLOB_LENGTH=4000;
		public static string SQL_DEFAULT_BLOB_UNIT=SQL_UNIT_BYTES;
		public static int SQL_DEFAULT_CLOB_LENGTH=4000;
		public static string SQL_DEFAULT_CLOB_UNIT=SQL_UNIT_BYTES;
		public static int SQL_DEFAULT_DBCLOB_LENGTH=10000;
		public static string SQL_DEFAULT_DBCLOB_UNIT=SQL_UNIT_BYTES;
		public static int SQL_DEFAULT_LONGVARCHAR_LENGTH=4000;
		public static int SQL_DEFAULT_LONGVARGRAPHIC_LENGTH = 2000;

		//default values
		public static string SQL_DEFAULT_VALUE_VARCHAR="' '";
		/// <summary>
		/// These values are SQL literal text meant to follow a DEFAULT keyword, which is why the
		/// string forms keep their single quotes.
		/// </summary>
		public static string SQL_DEFAULT_BLOB_VALUE="NULL";
		public static string SQL_DEFAULT_VALUE_CHARACTER="NULL";
		public static string SQL_DEFAULT_VALUE_ROWID="NULL";
		public static string SQL_DEFAULT_VALUE_CLOB="' '";
		public static string SQL_DEFAULT_VALUE_LONGVARCHAR="' '";
		public static string SQL_DEFAULT_VALUE_GRAPHIC="' '";
		public static string SQL_DEFAULT_VALUE_VARGRAPHIC="' '";
		public static string SQL_DEFAULT_VALUE_DBCLOB="' '";

		public static string SQL_DEFAULT_VALUE_BLOB="' '";
		public static string SQL_DEFAULT_VALUE_DECIMAL="0.0";
		public static string SQL_DEFAULT_VALUE_IDENTITY="0";
		public static string SQL_DEFAULT_VALUE_INTEGER="0";
		public static string SQL_DEFAULT_VALUE_BIGINIT="0";
		public static string SQL_DEFAULT_VALUE_SMALLINIT="0";
		public static string SQL_DEFAULT_VALUE_REAL="0";
		public static string SQL_DEFAULT_VALUE_DOUBLE="0";
		public static string SQL_DEFAULT_VALUE_FLOAT="0";
		/// <summary>
		/// The date, time and timestamp defaults are computed once, when the class is first
		/// initialized, from the clock at that moment. The ':' in the TIME format is replaced by
		/// the current culture's time separator.
		/// </summary>
		public static string SQL_DEFAULT_VALUE_DATE="'"+ DateTime.Today.ToString("yyyy-MM-dd", DateTimeFormatInfo.CurrentInfo)+"'";
		public static string SQL_DEFAULT_VALUE_TIME="'"+DateTime.Now.ToString("HH:mm:ss", DateTimeFormatInfo.CurrentInfo)+"'";
		public static string SQL_DEFAULT_VALUE_TIMESTAMP="'"+DateTime.Now.ToString("yyy-MM-dd-HH.mm.ss.ffffff", DateTimeFormatInfo.CurrentInfo)+"'";
		public static string SQL_DEFAULT_VALUE_TIMESTMP="'"+DateTime.Now.ToString("yyy-MM-dd-HH.mm.ss.ffffff", DateTimeFormatInfo.CurrentInfo)+"'";

		//specific instance variables
		public static bool SQL_DEFAULT_FORBITDATA_VARCHAR = false;
		/// <summary>
		/// Character subtype defaults; false means no FOR BIT DATA clause.
		/// </summary>
		public static bool SQL_DEFAULT_FORBITDATA_CHAR = false;

		/// <summary>
		/// Upper bounds for column sizes. They are not read by the base class's own methods.
		/// </summary>
		public static int MAX_CHARACTER_LENGTH = 254;
		public static int MAX_VARCHAR_LENGTH = 32762;
		public static int MAX_GRAPHIC_LENGTH = 127;
		public static int MAX_VARGRAPHIC_LENGTH = 16336;
		public static int MAX_DECIMAL_PRECISION = 31;
		public static int MAX_DECIMAL_SCALE = 31;
		public static int MAX_FLOAT_PRECISION = 53;

		/// <summary>
		/// Display strings that ToEncodingSchemaString produces and StringToEncodingSchema compares
		/// against. The comparison is exact and case sensitive.
		/// </summary>
		public static string ENCODING_EBCDIC = "EBCDIC";
		public static string ENCODING_ASCII = "ASCII";
		public static string ENCODING_DEFAULT = "Default";

		/// <summary>
		/// Display strings exchanged by ToCharSubTypeString and StringToCharSubType.
		/// </summary>
		public static string CHAR_FOR_BIT_DATA = "For Bit Data";
		public static string CHAR_FOR_MIXED_DATA = "For Mixed Data";
		public static string CHAR_FOR_SBCS_DATA = "For SBCS Data";
		public static string CHAR_NO_SUBTYPE = "No Character Subtype";
		public static string CCSID_CHAR_SUBTYPE = "CCSID";
		/// <summary>
		/// Bounds for a CCSID value; the base class does not enforce them.
		/// </summary>
		public static int MAX_CCSID_LENGTH = 62244;
		public static int MIN_CCSID_LENGTH = 37;

		/// <summary>
		/// Signature of OnMaxErrorLength handlers. OnLengthMaxErrorCallBack ignores the bool they
		/// return.
		/// </summary>
		public delegate bool IBMDB2DTypeEventHandler(object sender, IBMVSNetEventArgs arg);

		/// <summary>
		/// Size fields are zero until set by a property, by XML or by a subclass.
		/// </summary>
		protected int m_length=0;
		protected int m_scale=0;
		protected int m_precision=0;
		protected string m_unit=null;
		protected string m_type=null;
		protected string m_defaultValue=null;
		/// <summary>
		/// When this holds SQL_NOT_APPLICABLE, Length and ValidateLength accept any value;
		/// otherwise it is the inclusive upper bound.
		/// </summary>
		protected int m_maxLength=SQL_NOT_APPLICABLE;

		//boolean variables
		protected bool m_forBitData=false;
		/// <summary>
		/// Character subtype flags. NoCharSubType is true only while all three of bit, SBCS and
		/// mixed are false.
		/// </summary>
		protected bool m_forSBCSData=false;
		protected bool m_forMixedData=false;
		/// <summary>
		/// Encoding flags. DefaultSchema is derived from these two and has no field of its own.
		/// </summary>
		protected bool m_EBCDICSchema=false;
		protected bool m_ASCIISchema=false;

		/// <summary>
		/// When set, GetTheExtraDeclParts appends "CCSID" followed by m_CCSIDLength.
		/// </summary>
		protected bool m_CCSID=false;
		protected int m_CCSIDLength = SQL_NOT_APPLICABLE;

		/// <summary>
		/// Per-instance lists keyed by type name. They are created in internalInitialization and
		/// are reset or filled in place by the ReSet and MakeTheDtype methods.
		/// </summary>
		protected SortedList m_compatibleDataTypes=null;
		protected SortedList m_PromotionalDataTypes=null;

		/// <summary>
		/// With no name given, the type becomes SQL_DEFAULT_TYPE (VARCHAR).
		/// </summary>
		public IBMDB2DataType()
		{
			internalInitialization(null);
		}

		/// <summary>
		/// The name is stored trimmed and upper-cased, so " varchar " is stored as "VARCHAR".
		/// </summary>
		public IBMDB2DataType(string type)
		{
			internalInitialization(type);
		}

		/// <summary>
		/// Two nulls count as equal; one null never equals an instance.
		/// </summary>
		public static bool AreTypesTheSame(IBMDB2DataType type1, IBMDB2DataType type2)
		{
			if(type1==null && type2==null)
				return true;
			if(type1==null || type2==null)
				return false;

			// Every size, flag and unit must match. DefaultValue is not compared, so two types
			// differing only in their default count as the same. Unit uses string value equality,
			// so two null units match.
			if(type1.Type.Equals(type2.Type) &&
				type1.ASCIISchema.Equals(type2.ASCIISchema) &&
				type1.CCSID.Equals(type2.CCSID) &&
				type1.CCSIDLength.Equals(type2.CCSIDLength) &&
				type1.EBCDICSchema.Equals(type2.EBCDICSchema) &&
				type1.ForBitData.Equals(type2.ForBitData) &&
				type1.ForMixedData.Equals(type2.ForMixedData) &&
				type1.ForSBCSData.Equals(type2.ForSBCSData) &&
				type1.Length == type2.Length &&
				type1.Precision == type2.Precision &&
				type1.Scale == type2.Scale &&
				type1.Unit == type2.Unit)
				return true;

			return false;
		}

		//self initializing
		public static IBMDB2DataType ClassFactory(string type)
		{
			// A null name becomes VARCHAR. The name is then trimmed and upper-cased, so "  char "
			// picks the Character branch.
			if(type==null)
				type = SQL_DEFAULT_TYPE;

			// Aliases share a class: INT and INTEGER, CHAR and CHARACTER, the three varying
			// spellings, DEC and DECIMAL, DOUBLE and DOUBLE PRECISION, and TIMESTAMP and TIMESTMP.
			// LONGVARCHAR and LONGVARGRAPHIC are accepted with or without the space.
			type = type.Trim().ToUpperInvariant();

			// Checks run top to bottom with exact equality. Any unlisted name, such as "XML",
			// falls through to a base IBMDB2DataType whose Type is that normalized name.
			if(type.Equals(SQL_TYPE_BIGINT))
				return new IBMDB2BigInit();
			else if(type.Equals(SQL_TYPE_INTEGER))
				return new IBMDB2Integer();
			else if(type.Equals(SQL_TYPE_IDENTITY))
				return new IBMDB2Identity();
			else if(type.Equals(SQL_TYPE_INT))
				return new IBMDB2Integer();
			else if(type.Equals(SQL_TYPE_CLOB))
				return new IBMDB2Clob();
			else if(type.Equals(SQL_TYPE_BLOB))
				return new IBMDB2Blob();
			else if(type.Equals(SQL_TYPE_DBCLOB))
				return new IBMDB2DBClob();
			else if(type.Equals(SQL_TYPE_SMALLINIT))
				return new IBMDB2SmallInit();
			else if(type.Equals(SQL_TYPE_CHARACTER))
				return new IBMDB2Character();
			else if(type.Equals(SQL_TYPE_CHAR))
				return new IBMDB2Character();
			else if(type.Equals(SQL_TYPE_VARCHAR))
				return new IBMDB2VarChar();
			else if(type.Equals(SQL_TYPE_CHAR_VARYING))
				return new IBMDB2VarChar();
			else if(type.Equals(SQL_TYPE_CHAR2_VARYING))
				return new IBMDB2VarChar();
			else if(type.Equals(SQL_TYPE_LONGVARCHAR)
				|| type.Equals("LONGVARCHAR"))
				return new IBMDB2LongVarChar();
			else if(type.Equals(SQL_TYPE_LONGVARGRAPHIC)
				|| type.Equals("LONGVARGRAPHIC"))
				return new IBMDB2LongVarGraphic();
			else if(type.Equals(SQL_TYPE_BINARY))
			{
				// BINARY, VARBINARY and LONGVARBINARY reuse the character classes and then assign
				// ForBitData on the result.
				IBMDB2DataType dt = new IBMDB2Character();
				dt.ForBitData=true;
				return dt;
			}
			else if(type.Equals(SQL_TYPE_VARBINARY))
			{
				IBMDB2DataType dt = new IBMDB2VarChar();
				dt.ForBitData=true;
				return dt;
			}
			else if(type.Equals(SQL_TYPE_LONGVARBINARY))
			{
				IBMDB2DataType dt = new IBMDB2LongVarChar();
				dt.ForBitData=true;
				return dt;
			}
			else if(type.Equals(SQL_TYPE_GRAPHIC))
				return new IBMDB2Graphic();
			else if(type.Equals(SQL_TYPE_VARGRAPHIC))
				return new IBMDB2VarGraphic();
			else if(type.Equals(SQL_TYPE_DECIMAL))
				return new IBMDB2Decimal();
			else if(type.Equals(SQL_TYPE_DEC))
				return new IBMDB2Decimal();
			else if(type.Equals(SQL_TYPE_FLOAT))
				return new IBMDB2Float();
			else if(type.Equals(SQL_TYPE_DATE))
				return new IBMDB2Date();
			else if(type.Equals(SQL_TYPE_TIME))
				return new IBMDB2Time();
			else if(type.Equals(SQL_TYPE_TIMESTAMP)||
				type.Equals(SQL_TYPE_TIMESTMP))
				return new IBMDB2TimeStamp();
			else if(type.Equals(SQL_TYPE_REAL))
				return new IBMDB2Real();
			else if(type.Equals(SQL_TYPE_DOUBLE))
				return new IBMDB2Double();
			else if(type.Equals(SQL_TYPE_DOUBLE_PRECISION))
				return new IBMDB2Double();
			else if(type.Equals(SQL_TYPE_ROWID))
				return new IBMDB2RowId();
			else if(type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
                return new IBMDB2SpecialUDT();
            else
				return new IBMDB2DataType(type);
		}

		//internal initialization
		private void internalInitialization(string type)
		{
			// This runs from both constructors, before any subclass constructor body, so a
			// subclass sees these values and can override them.
			if(type==null)
				type = SQL_DEFAULT_TYPE;
			// Drops any subscribers, so re-initialization starts with no OnMaxErrorLength
			// handlers.
			OnMaxErrorLength = null;

			type=type.Trim().ToUpperInvariant();
			m_type=type;
			m_length=0;
			m_scale=0;
			m_precision=0;
			m_unit=null;
			// The default value starts as the SQL literal NULL, not a null reference, so
			// GetFormalDecl emits "DEFAULT NULL".
			m_defaultValue="NULL";
			m_maxLength=SQL_NOT_APPLICABLE;
			//boolean variables
			m_CCSID=false;
			m_CCSIDLength=SQL_NOT_APPLICABLE;

			// Setting this goes through the virtual NoCharSubType setter, which clears the bit,
			// SBCS, mixed and CCSID fields.
			this.NoCharSubType=true;
			// Setting this goes through the DefaultSchema setter, which assigns both ASCIISchema
			// and EBCDICSchema.
			this.DefaultSchema=true;

			//equivalent data lists
			m_compatibleDataTypes = new SortedList();
			// Each instance gets its own fresh lists, so changes to one instance never reach
			// another.
			m_PromotionalDataTypes = new SortedList();
		}

        /// <summary>
        /// Returns the CLR Type that holds a value of the named DB2 type. Character and LOB types
        /// map to string, BLOB and ROWID to byte[], TIME to TimeSpan, and DATE and TIMESTAMP to
        /// DateTime. Unknown names fall back to string.
        /// </summary>
        public static Type GetVSSystemEquivDataType(string type)
        {
			if(type==null)
				type = SQL_DEFAULT_TYPE;
			
			type=type.Trim().ToUpperInvariant();

			if(type.Equals(SQL_TYPE_BIGINT))
				return typeof(long);
			else if(type.Equals(SQL_TYPE_INTEGER))
				return typeof(int);
			else if(type.Equals(SQL_TYPE_INT))
				return typeof(int);
            else if (type.Equals(SQL_TYPE_CLOB))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_BLOB))
                return typeof(byte[]);
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return typeof(short);
			else if(type.Equals(SQL_TYPE_CHARACTER))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_CHAR))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_VARCHAR))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_CHAR_VARYING))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_CHAR2_VARYING))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_GRAPHIC))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_LONGVARGRAPHIC))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_LONGVARCHAR))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_VARGRAPHIC))
				return typeof(string);
			else if(type.Equals(SQL_TYPE_DECIMAL))
                return typeof(decimal);
			else if(type.Equals(SQL_TYPE_DEC))
                return typeof(decimal);
            else if (type.Equals(SQL_TYPE_FLOAT))
                return typeof(float);
			else if(type.Equals(SQL_TYPE_DATE))
                return typeof(DateTime);
			else if(type.Equals(SQL_TYPE_TIME))
                return typeof(TimeSpan);
			else if(type.Equals(SQL_TYPE_TIMESTAMP) ||
				type.Equals(SQL_TYPE_TIMESTMP))
                return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_REAL))
                return typeof(float);
            else if(type.Equals(SQL_TYPE_DOUBLE))
                return typeof(double);
            else if(type.Equals(SQL_TYPE_DOUBLE_PRECISION))
                return typeof(double);
			else if(type.Equals(SQL_TYPE_ROWID))
                return typeof(byte[]);
			else if(type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
                return typeof(string);
            else
				return typeof(string);
        }

		/// <summary>
		/// Accepts a short name ("Int32", "string") or a full name ("System.Decimal"). A missing
		/// "System." prefix is added after upper-casing the first letter, so "string" becomes
		/// "System.String".
		/// </summary>
		public static bool IsValidCLRDataType(string type)
		{
			try
			{
				// A null or empty name throws inside the try block and is reported as false.
				if(!type.StartsWith("System."))
					type = "System."+type[0].ToString().ToUpperInvariant()+type.Substring(1);

				// The name must be the CLR type name, not a C# keyword: "int" becomes "System.Int"
				// and does not resolve, so it returns false, while "Int32" returns true.
				Type t=System.Type.GetType(type);

				if(t==null)
					return false;

				// Only these ten types count as valid. They are the same ones
				// GetVSSystemEquivDataType can return.
				if(t.Equals(typeof(long)) ||
					t.Equals(typeof(short)) ||
					t.Equals(typeof(int)) ||
					t.Equals(typeof(string)) ||
					t.Equals(typeof(byte[])) ||
					t.Equals(typeof(double)) ||
					t.Equals(typeof(decimal)) ||
					t.Equals(typeof(DateTime)) ||
					t.Equals(typeof(TimeSpan)) ||
					t.Equals(typeof(float)))
					return true;
			}
			catch(Exception)
			{
				return false;
			}

			return false;
		}

		/// <summary>
		/// Expects a full CLR type name such as "System.Int64" and returns the DB2 name for it.
		/// String maps to CHARACTER and DateTime to DATE. A null name returns VARCHAR.
		/// </summary>
		public static string GetDB2TOVSSystemEquivDataType(string type)
		{
			if(type==null)
				return SQL_DEFAULT_TYPE;

			try
			{
				// When the name does not resolve, t is null and t.Equals throws. The catch block
				// below turns that into VARCHAR.
				Type t = System.Type.GetType(type);

				if(t.Equals(typeof(long)))
					return SQL_TYPE_BIGINT;
				else if(t.Equals(typeof(int)))
					return SQL_TYPE_INTEGER;
				else if(t.Equals(typeof(string)))
					return SQL_TYPE_CHARACTER;
				else if(t.Equals(typeof(byte[])))
					return SQL_TYPE_BLOB;
				else if(t.Equals(typeof(short)))
					return SQL_TYPE_SMALLINIT;
				else if(t.Equals(typeof(decimal)))
					return SQL_TYPE_DECIMAL;
				else if(t.Equals(typeof(float)))
					return SQL_TYPE_FLOAT;
				else if(t.Equals(typeof(DateTime)))
					return SQL_TYPE_DATE;
				else if(t.Equals(typeof(TimeSpan)))
					return SQL_TYPE_TIME;
				else if(t.Equals(typeof(float)))
					return SQL_TYPE_REAL;
				else if(t.Equals(typeof(double)))
					return SQL_TYPE_DOUBLE;
				else
					return SQL_TYPE_VARCHAR;
			}
			catch(Exception)
			{
				// This fallback also covers names that resolve to types not listed above.
				return SQL_TYPE_VARCHAR;
			}
		}

		/// <summary>
		/// Works like GetVSSystemEquivDataType but returns a type name as text instead of a Type.
		/// Casing varies between C# keywords ("long", "string") and framework names ("Byte[]",
		/// "Decimal", "Single"), so callers must keep these exact spellings.
		/// </summary>
		public static string GetVSSystemEquivDataTypeToString(string type)
		{
			if(type==null)
				type = SQL_DEFAULT_TYPE;

			type=type.Trim().ToUpperInvariant();

			if(type.Equals(SQL_TYPE_BIGINT))
				return "long";
			else if(type.Equals(SQL_TYPE_INTEGER))
				return "int";
			else if(type.Equals(SQL_TYPE_INT))
				return "int";
			else if(type.Equals(SQL_TYPE_CLOB))
				return "string";
			else if(type.Equals(SQL_TYPE_BLOB))
				return "Byte[]";
			else if(type.Equals(SQL_TYPE_DBCLOB))
				return "string";
			else if(type.Equals(SQL_TYPE_SMALLINIT))
				return "short";
			else if(type.Equals(SQL_TYPE_CHARACTER))
				return "string";
			else if(type.Equals(SQL_TYPE_CHAR))
				return "string";
			else if(type.Equals(SQL_TYPE_VARCHAR))
				return "string";
			else if(type.Equals(SQL_TYPE_CHAR_VARYING))
				return "string";
			else if(type.Equals(SQL_TYPE_CHAR2_VARYING))
				return "string";
			else if(type.Equals(SQL_TYPE_LONGVARCHAR))
				return "string";
			else if(type.Equals(SQL_TYPE_GRAPHIC))
				return "string";
			else if(type.Equals(SQL_TYPE_VARGRAPHIC))
				return "string";
			else if(type.Equals(SQL_TYPE_LONGVARGRAPHIC))
				return "string";
			else if(type.Equals(SQL_TYPE_DECIMAL))
				return "Decimal";
			else if(type.Equals(SQL_TYPE_DEC))
				return "Decimal";
			else if(type.Equals(SQL_TYPE_FLOAT))
				return "float";
			else if(type.Equals(SQL_TYPE_DATE))
				return "DateTime";
			else if(type.Equals(SQL_TYPE_TIME))
				return "TimeSpan";
			else if(type.Equals(SQL_TYPE_TIMESTAMP)||
				type.Equals(SQL_TYPE_TIMESTMP))
				return "DateTime";
			else if(type.Equals(SQL_TYPE_REAL))
				return "Single";
			else if(type.Equals(SQL_TYPE_DOUBLE))
				return "double";
			else if(type.Equals(SQL_TYPE_DOUBLE_PRECISION))
				return "double";
			else if(type.Equals(SQL_TYPE_ROWID))
				return "Byte[]";
			else if(type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
				return "string";
			else
				return "string";
		}

		/// <summary>
		/// A null name becomes VARCHAR. Other names are trimmed and upper-cased before matching.
		/// </summary>
		public static DB2Type GetIBMDataDB2EquivalentDtypeEnum(string type)
		{
			if(type!=null)
				type = type.Trim().ToUpperInvariant();
			else
				type = SQL_DEFAULT_TYPE;
			
			// Exact matches are tried first, then the LONG and BIT patterns, and anything left
			// over maps to DB2Type.Char.
			if(type.Equals(SQL_TYPE_BIGINT))
				return DB2Type.BigInt;
			if(type.Equals(SQL_TYPE_INTEGER))
				return DB2Type.Integer;
			if(type.Equals(SQL_TYPE_INT))
				return DB2Type.Integer;
			if(type.Equals(SQL_TYPE_CLOB))
				return DB2Type.Clob;
			if(type.Equals(SQL_TYPE_BLOB))
				return DB2Type.Blob;
			if(type.Equals(SQL_TYPE_DBCLOB))
				return DB2Type.DbClob;
			if(type.Equals(SQL_TYPE_SMALLINIT))
				return DB2Type.SmallInt;

			if(type.Equals(SQL_TYPE_CHARACTER))
				return DB2Type.Char;
			if(type.Equals(SQL_TYPE_CHAR))
				return DB2Type.Char;

			if(type.Equals(SQL_TYPE_VARCHAR))
				return DB2Type.VarChar;
			if(type.Equals(SQL_TYPE_CHAR_VARYING))
				return DB2Type.VarChar;
			if(type.Equals(SQL_TYPE_CHAR2_VARYING))
				return DB2Type.VarChar;
			if(type.Equals(SQL_TYPE_LONGVARCHAR))
				return DB2Type.LongVarChar;

			if(type.Equals(SQL_TYPE_GRAPHIC))
				return DB2Type.Graphic;
			if(type.Equals(SQL_TYPE_VARGRAPHIC))
				return DB2Type.VarGraphic;
			if(type.Equals(SQL_TYPE_LONGVARGRAPHIC))
				return DB2Type.LongVarGraphic;
			
			if(type.Equals(SQL_TYPE_DECIMAL))
				return DB2Type.Decimal;
			// DEC maps to Numeric even though DECIMAL maps to Decimal.
			// GetDB2TypeFromIBMDataDB2DtypeEnum relies on this pairing to map Numeric back to DEC.
			if(type.Equals(SQL_TYPE_DEC))
				return DB2Type.Numeric;
			if(type.Equals(SQL_TYPE_FLOAT))
				return DB2Type.Float;
			if(type.Equals(SQL_TYPE_DATE))
				return DB2Type.Date;
			if(type.Equals(SQL_TYPE_TIME))
				return DB2Type.Time;
			if(type.Equals(SQL_TYPE_TIMESTAMP)||
				type.Equals(SQL_TYPE_TIMESTMP))
				return DB2Type.Timestamp;
			if(type.Equals(SQL_TYPE_REAL))
				return DB2Type.Real;
			if(type.Equals(SQL_TYPE_DOUBLE))
				return DB2Type.Double;
			if(type.Equals(SQL_TYPE_DOUBLE_PRECISION))
				return DB2Type.Double;

			// Reached only by LONG names that are not exact constants, such as "LONG CHARACTER
			// VARYING", which yields LongVarChar. A LONG name matching neither inner test drops to
			// the BIT check and then to Char.
			if(type.StartsWith("LONG"))
			{
				if(type.IndexOf("BIT")==-1)
				{
					if(type.IndexOf(SQL_TYPE_VARCHAR)!=-1||
						type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1||
						type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
						return DB2Type.LongVarChar;
					else if(type.IndexOf(SQL_TYPE_VARGRAPHIC)!=-1)
						return DB2Type.LongVarGraphic;
				}
				else
				{
					// A LONG name containing BIT and a varying character name, such as "LONG
					// VARCHAR FOR BIT DATA", yields LongVarBinary.
					if(type.IndexOf(SQL_TYPE_VARCHAR)!=-1||
						type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1||
						type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
						return DB2Type.LongVarBinary;
				}
			}

			// A non-LONG name containing BIT is matched by prefix. Example: "CHAR FOR BIT DATA"
			// gives Binary. The varying forms are tested first, so "CHARACTER VARYING ... BIT"
			// gives VarBinary.
			if(type.IndexOf("BIT")!=-1)
			{
				if(type.StartsWith(SQL_TYPE_VARCHAR)||
					type.StartsWith(SQL_TYPE_CHAR_VARYING)||
					type.StartsWith(SQL_TYPE_CHAR2_VARYING))
					return DB2Type.VarBinary;
				else if(type.StartsWith(SQL_TYPE_CHAR)||
					type.StartsWith(SQL_TYPE_CHARACTER))
					return DB2Type.Binary;
			}

			// ROWID, BINARY, VARBINARY, IDENTITY and unknown names all end here as Char.
			return DB2Type.Char;
		}

		/// <summary>
		/// Reverse of GetIBMDataDB2EquivalentDtypeEnum: Char gives CHARACTER and Numeric gives DEC.
		/// Enum.Equals also checks the enum type, so a value from any other enum, or an unlisted
		/// DB2Type such as Binary or RowId, gives VARCHAR.
		/// </summary>
		public static string GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
		{
			if(type.Equals(IBM.Data.DB2.DB2Type.BigInt))
				return SQL_TYPE_BIGINT;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Integer))
				return SQL_TYPE_INTEGER;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Clob))
				return SQL_TYPE_CLOB;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Blob))
				return SQL_TYPE_BLOB;
			else if(type.Equals(IBM.Data.DB2.DB2Type.DbClob))
				return SQL_TYPE_DBCLOB;
			else if(type.Equals(IBM.Data.DB2.DB2Type.SmallInt))
				return SQL_TYPE_SMALLINIT;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Char))
				return SQL_TYPE_CHARACTER;
			else if(type.Equals(IBM.Data.DB2.DB2Type.VarChar))
				return SQL_TYPE_VARCHAR;
			else if(type.Equals(IBM.Data.DB2.DB2Type.LongVarChar))
				return SQL_TYPE_LONGVARCHAR;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Graphic))
				return SQL_TYPE_GRAPHIC;
			else if(type.Equals(IBM.Data.DB2.DB2Type.VarGraphic))
				return SQL_TYPE_VARGRAPHIC;
			else if(type.Equals(IBM.Data.DB2.DB2Type.LongVarGraphic))
				return SQL_TYPE_LONGVARGRAPHIC;
			else if(type.Equals(IBM.Data.DB2.DB2Type.VarBinary))
				return SQL_TYPE_VARBINARY;
			else if(type.Equals(IBM.Data.DB2.DB2Type.LongVarBinary))
				return SQL_TYPE_LONGVARBINARY;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Decimal))
				return SQL_TYPE_DECIMAL;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Numeric))
				return SQL_TYPE_DEC;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Float))
				return SQL_TYPE_FLOAT;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Date))
				return SQL_TYPE_DATE;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Time))
				return SQL_TYPE_TIME;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Timestamp))
				return SQL_TYPE_TIMESTAMP;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Real))
				return SQL_TYPE_REAL;
			else if(type.Equals(IBM.Data.DB2.DB2Type.Double))
				return SQL_TYPE_DOUBLE;
			else
				return SQL_TYPE_VARCHAR;
		}

		/// <summary>
		/// Returns the fully qualified DB2Type member name as text. Unlike the enum version it does
		/// not trim or upper-case its input, so a caller must pass an upper-case name, and a null
		/// name throws.
		/// </summary>
		public static string GetIBMDataDB2EquivalentDtype(string type)
		{
			// The order of checks matches GetIBMDataDB2EquivalentDtypeEnum, but ROWID, BINARY and
			// VARBINARY have exact matches here.
			if(type.Equals(SQL_TYPE_BIGINT))
				return "IBM.Data.DB2.DB2Type.BigInt";
			if(type.Equals(SQL_TYPE_INTEGER))
				return "IBM.Data.DB2.DB2Type.Integer";
			if(type.Equals(SQL_TYPE_INT))
				return "IBM.Data.DB2.DB2Type.Integer";
			if(type.Equals(SQL_TYPE_CLOB))
				return "IBM.Data.DB2.DB2Type.Clob";
			if(type.Equals(SQL_TYPE_BLOB))
				return "IBM.Data.DB2.DB2Type.Blob";
			if(type.Equals(SQL_TYPE_DBCLOB))
				return "IBM.Data.DB2.DB2Type.DbClob";
			if(type.Equals(SQL_TYPE_SMALLINIT))
				return "IBM.Data.DB2.DB2Type.SmallInt";

			if(type.Equals(SQL_TYPE_CHARACTER))
				return "IBM.Data.DB2.DB2Type.Char";
			if(type.Equals(SQL_TYPE_CHAR))
				return "IBM.Data.DB2.DB2Type.Char";

			if(type.Equals(SQL_TYPE_VARCHAR))
				return "IBM.Data.DB2.DB2Type.VarChar";
			if(type.Equals(SQL_TYPE_CHAR_VARYING))
				return "IBM.Data.DB2.DB2Type.VarChar";
			if(type.Equals(SQL_TYPE_CHAR2_VARYING))
				return "IBM.Data.DB2.DB2Type.VarChar";
			if(type.Equals(SQL_TYPE_LONGVARCHAR))
				return "IBM.Data.DB2.DB2Type.LongVarChar";

			if(type.Equals(SQL_TYPE_GRAPHIC))
				return "IBM.Data.DB2.DB2Type.Graphic";
			if(type.Equals(SQL_TYPE_VARGRAPHIC))
				return "IBM.Data.DB2.DB2Type.VarGraphic";
			if(type.Equals(SQL_TYPE_LONGVARGRAPHIC))
				return "IBM.Data.DB2.DB2Type.LongVarGraphic";
			
			if(type.Equals(SQL_TYPE_DECIMAL))
				return "IBM.Data.DB2.DB2Type.Decimal";
			if(type.Equals(SQL_TYPE_DEC))
				return "IBM.Data.DB2.DB2Type.Numeric";
			if(type.Equals(SQL_TYPE_FLOAT))
				return "IBM.Data.DB2.DB2Type.Float";
			if(type.Equals(SQL_TYPE_DATE))
				return "IBM.Data.DB2.DB2Type.Date";
			if(type.Equals(SQL_TYPE_TIME))
				return "IBM.Data.DB2.DB2Type.Time";
			if(type.Equals(SQL_TYPE_TIMESTAMP)||
				type.Equals(SQL_TYPE_TIMESTMP))
				return "IBM.Data.DB2.DB2Type.Timestamp";
			if(type.Equals(SQL_TYPE_REAL))
				return "IBM.Data.DB2.DB2Type.Real";
			if(type.Equals(SQL_TYPE_DOUBLE))
				return "IBM.Data.DB2.DB2Type.Double";
			if(type.Equals(SQL_TYPE_DOUBLE_PRECISION))
				return "IBM.Data.DB2.DB2Type.Double";

			if(type.Equals(SQL_TYPE_ROWID))
				return "IBM.Data.DB2.DB2Type.RowId";
			if(type.Equals(SQL_TYPE_BINARY))
				return "IBM.Data.DB2.DB2Type.Binary";
			if(type.Equals(SQL_TYPE_VARBINARY))
				return "IBM.Data.DB2.DB2Type.VarBinary";

			if(type.StartsWith("LONG"))
			{
				if(type.IndexOf("BIT")==-1)
				{
					if(type.IndexOf(SQL_TYPE_VARCHAR)!=-1||
						type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1||
						type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
						return "IBM.Data.DB2.DB2Type.LongVarChar";
					else if(type.IndexOf(SQL_TYPE_VARGRAPHIC)!=-1)
						return "IBM.Data.DB2.DB2Type.LongVarGraphic";
				}
				else
				{
					if(type.IndexOf(SQL_TYPE_VARCHAR)!=-1||
						type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1||
						type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
						return "IBM.Data.DB2.DB2Type.LongVarBinary";
				}
			}

			if(type.IndexOf("BIT")!=-1)
			{
				if(type.StartsWith(SQL_TYPE_VARCHAR)||
					type.StartsWith(SQL_TYPE_CHAR_VARYING)||
					type.StartsWith(SQL_TYPE_CHAR2_VARYING))
					return "IBM.Data.DB2.DB2Type.VarBinary";
				else if(type.StartsWith(SQL_TYPE_CHAR)||
					type.StartsWith(SQL_TYPE_CHARACTER))
					return "IBM.Data.DB2.DB2Type.Binary";
			}

			
			// Unmatched names give null here, whereas the enum version gives Char.
			return null;
		}

		//maps an OLE DB type name to the matching DB2 data type
		public static string GetDB2EquivalentType(string dtype)
		{
			// Comparison is case-insensitive through upper-casing; a null name throws. Example:
			// "dbtype_wstr" becomes "DBTYPE_WSTR" and maps to GRAPHIC. DBTYPE_BYTES maps to
			// CHARACTER, and any unlisted name maps to VARCHAR.
			dtype = dtype.ToUpperInvariant();

			if(dtype.Equals("DBTYPE_I2"))
				return SQL_TYPE_SMALLINIT;
			else if(dtype.Equals("DBTYPE_I4"))
				return SQL_TYPE_INTEGER;
			else if(dtype.Equals("DBTYPE_I8"))
				return SQL_TYPE_BIGINT;
			else if(dtype.Equals("DBTYPE_R4"))
				return SQL_TYPE_REAL;
			else if(dtype.Equals("DBTYPE_R8"))
				return SQL_TYPE_DOUBLE;
			else if(dtype.Equals("DBTYPE_NUMERIC"))
				return SQL_TYPE_DECIMAL;
			else if(dtype.Equals("DBTYPE_DBDATE"))
				return SQL_TYPE_DATE;
			else if(dtype.Equals("DBTYPE_DBTIME"))
				return SQL_TYPE_TIME;
			else if(dtype.Equals("DBTYPE_DBTIMESTAMP"))
				return SQL_TYPE_TIMESTAMP;
			else if(dtype.Equals("DBTYPE_BYTES"))
				return SQL_TYPE_CHARACTER;
			else if(dtype.Equals("DBTYPE_WSTR"))
				return SQL_TYPE_GRAPHIC;
			else
				return SQL_TYPE_VARCHAR;
		}

		//this method maps a VS.NET code model type to the
		//corresponding IBMDB2 data types
		public static SortedList DotNetClassFactory(vsCMTypeRef type, out string typeName)
		{
			// typeName is set before any return, so callers get null alongside a null list for
			// unmapped code-model types.
			typeName = null;

			// Both array and byte references become "byte[]", which the string overload prefixes
			// to "System.Byte[]" and resolves to byte[]. The "Decimal" and "Double" names are
			// prefixed the same way.
			if(type.Equals(vsCMTypeRef.vsCMTypeRefArray))
				typeName = "byte[]";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefDecimal))
				typeName = "Decimal";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefDouble))
				typeName = "Double";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefFloat))
				typeName = "System.Single";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefInt))
				typeName = "System.Int32";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefLong))
				typeName = "System.Int64";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefShort))
				typeName = "System.Int16";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefString))
				typeName = "System.String";
			else if(type.Equals(vsCMTypeRef.vsCMTypeRefByte))
				typeName = "byte[]";
			else
				return null;

			// The string overload builds the candidate list from the resolved CLR name.
			return DotNetClassFactory(typeName);
		}

		//this method maps VS.NET datatypes and creates an instance of the corresponding
		//IBMDB2 data type
		//used when we parse .NET functions and we need to determine 
		//the appropriate IBMDB2DataType
		public static SortedList DotNetClassFactory(string type)
		{
			// The result maps each candidate DB2 type name to a fresh instance, sorted by key.
			// Within each branch the keys are distinct, so SortedList.Add never throws for a
			// duplicate.
			SortedList list = new SortedList();
			
			try
			{
				// "float" is the one unprefixed name left unchanged. Every other short name gets
				// "System." and an upper-cased first letter, so "int64" becomes "System.Int64".
				if(!type.StartsWith("System.") && !type.Equals("float"))
				{
					type = "System."+type[0].ToString().ToUpperInvariant()+type.Substring(1);
				}

				// A null name throws here or on the line above, and the catch block below returns
				// the full candidate list.
				Type t=System.Type.GetType(type);

				// An unresolved name gives every candidate rather than an empty list, so the
				// caller always has choices.
				if(t==null)
					return getAllInstancesOfTheDataTypesAsArray();

				// Integer CLR types each map to a single DB2 candidate; string, byte[], double and
				// DateTime map to several.
				if(t.Equals(typeof(long)))
					list.Add(SQL_TYPE_BIGINT, ClassFactory(SQL_TYPE_BIGINT));
				else if(t.Equals(typeof(short)))
					list.Add(SQL_TYPE_SMALLINIT, ClassFactory(SQL_TYPE_SMALLINIT));
				else if(t.Equals(typeof(int)))
					list.Add(SQL_TYPE_INTEGER, ClassFactory(SQL_TYPE_INTEGER));
				else if(t.Equals(typeof(string)))
				{
					//Character
					list.Add(IBMDB2DataType.SQL_TYPE_CHARACTER,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_CHARACTER));
					//VarChar
					IBMDB2DataType dt = IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_VARCHAR);
					// The VARCHAR candidate offered for string gets length 254 through the Length
					// setter, so m_maxLength clamping applies.
					dt.Length = 254;
					list.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, dt);
					//LongVarChar
					list.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_LONGVARCHAR));
					//VarGraphic
					list.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_VARGRAPHIC));
					//LongVarGraphic
					list.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC));
					//Graphic
					list.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_GRAPHIC));
					//DBClob
					list.Add(IBMDB2DataType.SQL_TYPE_DBCLOB,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_DBCLOB));
					//Clob
					list.Add(IBMDB2DataType.SQL_TYPE_CLOB,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_CLOB));
				}
				else if(t.Equals(typeof(byte[])))
				{
					//Blob
					list.Add(IBMDB2DataType.SQL_TYPE_BLOB,
						IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_BLOB));
					//VarBinary
					IBMDB2DataType dt = IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_VARCHAR);
					dt.ForBitData = true;
					list.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, dt);
					//Binary
					dt = IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_CHARACTER);
					dt.ForBitData = true;
					list.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, dt);
					//LongVarBinary
					dt = IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_LONGVARCHAR);
					dt.ForBitData = true;
					list.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR, dt);
				}
				else if(t.Equals(typeof(double)))
				{
					// Both DOUBLE and FLOAT are offered for a double value.
					list.Add(SQL_TYPE_DOUBLE, ClassFactory(SQL_TYPE_DOUBLE));
					list.Add(SQL_TYPE_FLOAT, ClassFactory(SQL_TYPE_FLOAT));
				}
				else if(t.Equals(typeof(decimal)))
				{
					IBMDB2DataType dt = ClassFactory(SQL_TYPE_DECIMAL);
					// Precision 31 is assigned through the virtual Precision setter on the DECIMAL
					// candidate offered for decimal.
					dt.Precision=31;
					list.Add(SQL_TYPE_DECIMAL,  dt);
				}
				else if(t.Equals(typeof(DateTime)))
				{
					list.Add(SQL_TYPE_DATE, ClassFactory(SQL_TYPE_DATE));
					list.Add(SQL_TYPE_TIMESTAMP, ClassFactory(SQL_TYPE_TIMESTAMP));
				}
				else if(t.Equals(typeof(TimeSpan)))
				{
					list.Add(SQL_TYPE_TIME, ClassFactory(SQL_TYPE_TIME));
				}
				else if(t.Equals(typeof(float)))
				{
					list.Add(SQL_TYPE_REAL, ClassFactory(SQL_TYPE_REAL));
				}
				else
					return getAllInstancesOfTheDataTypesAsArray();
			}
			catch(Exception)
			{
				return getAllInstancesOfTheDataTypesAsArray();
			}

			return list;
		}

		/// <summary>
		/// Builds a fresh SortedList of 18 candidates keyed by type name. BLOB, ROWID and IDENTITY
		/// are not included. DotNetClassFactory uses it as its fallback.
		/// </summary>
		public static SortedList getAllInstancesOfTheDataTypesAsArray()
		{
			SortedList list = new SortedList();		
			
			list.Add(SQL_TYPE_REAL, ClassFactory(SQL_TYPE_REAL));
			list.Add(SQL_TYPE_TIME, ClassFactory(SQL_TYPE_TIME));
			list.Add(SQL_TYPE_CHARACTER, ClassFactory(SQL_TYPE_CHARACTER));
			list.Add(SQL_TYPE_VARCHAR, ClassFactory(SQL_TYPE_VARCHAR));
			list.Add(SQL_TYPE_LONGVARCHAR, ClassFactory(SQL_TYPE_LONGVARCHAR));
			list.Add(SQL_TYPE_VARGRAPHIC, ClassFactory(SQL_TYPE_VARGRAPHIC));
			list.Add(SQL_TYPE_LONGVARGRAPHIC, ClassFactory(SQL_TYPE_LONGVARGRAPHIC));
			list.Add(SQL_TYPE_GRAPHIC, ClassFactory(SQL_TYPE_GRAPHIC));
			list.Add(SQL_TYPE_DBCLOB, ClassFactory(SQL_TYPE_DBCLOB));
			list.Add(SQL_TYPE_CLOB, ClassFactory(SQL_TYPE_CLOB));
			list.Add(SQL_TYPE_BIGINT, ClassFactory(SQL_TYPE_BIGINT));
			list.Add(SQL_TYPE_INTEGER, ClassFactory(SQL_TYPE_INTEGER));
			list.Add(SQL_TYPE_SMALLINIT, ClassFactory(SQL_TYPE_SMALLINIT));
			list.Add(SQL_TYPE_DOUBLE, ClassFactory(SQL_TYPE_DOUBLE));
			list.Add(SQL_TYPE_FLOAT, ClassFactory(SQL_TYPE_FLOAT));
			list.Add(SQL_TYPE_DECIMAL,  ClassFactory(SQL_TYPE_DECIMAL));
			list.Add(SQL_TYPE_DATE, ClassFactory(SQL_TYPE_DATE));
			list.Add(SQL_TYPE_TIMESTAMP, ClassFactory(SQL_TYPE_TIMESTAMP));

			return list;
		}

		
		/// <summary>
		/// DefaultSchema is true whenever neither the ASCII nor the EBCDIC flag is set, so Default
		/// wins first. ASCII is checked before EBCDIC.
		/// </summary>
		public virtual string ToEncodingSchemaString()
		{
			if(this.DefaultSchema)
				return ENCODING_DEFAULT;
			else if(this.ASCIISchema)
				return ENCODING_ASCII;
			else if(this.EBCDICSchema)
				return ENCODING_EBCDIC;
			else
				return null;
		}

		//copies values from one data type to another
		public virtual IBMDB2DataType Clone()
		{
			// The copy is built by ClassFactory from Type, so it gets that name's class and a
			// fresh state from the constructor, including empty compatibility lists and no event
			// subscribers. The steps below then assign each property through the copy's virtual
			// setters, so any rule in a setter applies to the copied value.
			IBMDB2DataType type = IBMDB2DataType.ClassFactory(this.Type);
			
			type.ASCIISchema=this.ASCIISchema;
			type.CCSID=this.CCSID;
			type.CCSIDLength = this.CCSIDLength;
			
			type.DefaultSchema=this.DefaultSchema;
			type.DefaultValue=this.DefaultValue;
			
			type.EBCDICSchema=this.EBCDICSchema;
			type.ForBitData=this.ForBitData;
			type.ForMixedData=this.ForMixedData;
			type.ForSBCSData=this.ForSBCSData;
			
			type.Length=this.Length;
			type.NoCharSubType=this.NoCharSubType;
			
			type.Precision=this.Precision;
			type.Scale=this.Scale;
			type.Unit=this.Unit;

			return type;
		}

		/// <summary>
		/// Returns this unchanged for a null node. The caller must use the returned object, because
		/// a NAME child makes it a new instance rather than this one.
		/// </summary>
		public virtual IBMDB2DataType SelfInitialize(XmlNode dNode)
		{
			//bail out if all hell breaks loose
			if(dNode == null)
				return this;

			// dt is either a new instance chosen by name or this; _initialize fills whichever one
			// it is.
			IBMDB2DataType dt = null;

			//if child type node exists
			//parse it and create an instance of it
			if(dNode.SelectSingleNode(DataTypeXMLTags.NAME.ToString())!=null)
			{
				// The NAME text goes through ClassFactory, so it is normalized and aliases
				// resolve, e.g. "dec" yields the Decimal class.
				string dtype = Utilities.GetChildNodeToString(dNode, 
					DataTypeXMLTags.NAME.ToString());

				dt=IBMDB2DataType.ClassFactory(dtype);
			}
			else
				dt = this;

			// Returns the object _initialize filled, which may differ from this.
			return _initialize(dNode, dt);
		}

		/// <summary>
		/// Works out a bit-data flag for catalog XML that has no FOR_BIT_DATA element. It returns
		/// true only for CODEPAGE 0 together with a TYPESCHEMA that is SYSIBM, compared trimmed and
		/// case-insensitive.
		/// </summary>
		public static bool CheckForBitDataExistence(XmlNode dNode)
		{
			// A node without a CODEPAGE child skips the test entirely and returns false.
			int codepage = -1;
			
			if(dNode.SelectSingleNode("CODEPAGE")!=null)
			{
				try
				{
					// The helper's text is parsed as an int; non-numeric text is caught and gives
					// false.
					codepage = int.Parse(Utilities.GetChildNodeToInt(
							dNode, "CODEPAGE"));
				}
				catch(Exception)
				{
					codepage = -1;
					return false;
				}
				
				// Any nonzero codepage gives false.
				if(codepage == 0)
				{
					string schema = Utilities.GetChildNodeToString(
						dNode, "TYPESCHEMA");
					
					if(schema != null 
						&& schema.Trim().ToUpperInvariant().Equals("SYSIBM"))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each element is optional; absent ones leave dt unchanged. Present values go through
		/// int.Parse or bool.Parse, and malformed text throws an exception this method does not
		/// catch.
		/// </summary>
		private IBMDB2DataType _initialize(XmlNode dNode, IBMDB2DataType dt)
		{
			// Length goes through the Length setter, so an over-limit value is clamped and raises
			// OnMaxErrorLength. Precision, scale and unit are written straight to their fields and
			// bypass the virtual setters.
			if(dNode.SelectSingleNode(DataTypeXMLTags.LENGTH.ToString()) != null)
				dt.Length = int.Parse(Utilities.GetChildNodeToString(
					dNode, DataTypeXMLTags.LENGTH.ToString()));

			// Bool elements are read back with bool.Parse, which accepts the "True" and "False"
			// text that ToXML writes.
			if(dNode.SelectSingleNode(DataTypeXMLTags.PRECISION.ToString())!=null)
				dt.m_precision = int.Parse(Utilities.GetChildNodeToString(
					dNode, DataTypeXMLTags.PRECISION.ToString()));

			if(dNode.SelectSingleNode(DataTypeXMLTags.SCALE.ToString())!=null)
				dt.m_scale = int.Parse(Utilities.GetChildNodeToString(
					dNode, DataTypeXMLTags.SCALE.ToString()));

			if(dNode.SelectSingleNode(DataTypeXMLTags.UNIT.ToString())!=null)
				dt.m_unit = Utilities.GetChildNodeToString(
					dNode, DataTypeXMLTags.UNIT.ToString());
			
			//see if its for bit data
			if(dNode.SelectSingleNode(DataTypeXMLTags.FOR_BIT_DATA.ToString())!=null)
				dt.ForBitData = bool.Parse(Utilities.GetChildNodeToBool(
					dNode, DataTypeXMLTags.FOR_BIT_DATA.ToString()));
			else
				dt.ForBitData = CheckForBitDataExistence(dNode);
			
			// The remaining subtype, encoding and CCSID elements are applied through their virtual
			// property setters.
			if(dNode.SelectSingleNode(DataTypeXMLTags.FOR_SBCS_DATA.ToString())!=null)
				dt.ForSBCSData = bool.Parse(Utilities.GetChildNodeToBool(
					dNode, DataTypeXMLTags.FOR_SBCS_DATA.ToString()));

			if(dNode.SelectSingleNode(DataTypeXMLTags.FOR_MIXED_DATA.ToString())!=null)
				dt.ForMixedData = bool.Parse(Utilities.GetChildNodeToBool(
					dNode, DataTypeXMLTags.FOR_MIXED_DATA.ToString()));

			if(dNode.SelectSingleNode(DataTypeXMLTags.EBCDIC_SCHEMA.ToString())!=null)
				dt.EBCDICSchema = bool.Parse(Utilities.GetChildNodeToBool(
					dNode, DataTypeXMLTags.EBCDIC_SCHEMA.ToString()));

			if(dNode.SelectSingleNode(DataTypeXMLTags.ASCII_SCHEMA.ToString())!=null)
				dt.ASCIISchema = bool.Parse(Utilities.GetChildNodeToBool(
					dNode, DataTypeXMLTags.ASCII_SCHEMA.ToString()));

			if(dNode.SelectSingleNode(DataTypeXMLTags.CCSID.ToString())!=null)
				dt.CCSID = bool.Parse(Utilities.GetChildNodeToBool(
					dNode, DataTypeXMLTags.CCSID.ToString()));

			// CCSID_LENGTH is assigned through the CCSIDLength setter.
			if(dNode.SelectSingleNode(DataTypeXMLTags.CCSID_LENGTH.ToString())!=null)
				dt.CCSIDLength = int.Parse(Utilities.GetChildNodeToInt(
					dNode, DataTypeXMLTags.CCSID_LENGTH.ToString()));

			//decimal and float use the length as precision
			//unless a precision is given
			if(dt.Type.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL)
				|| dt.Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
			{
				// Example: a DECIMAL node with LENGTH 10 and no PRECISION ends with precision 10;
				// with PRECISION 7 present, it ends with 7. The check compares Type exactly
				// against "DECIMAL" and "FLOAT".
				dt.m_precision = dt.Length;

				if(dNode.SelectSingleNode(DataTypeXMLTags.PRECISION.ToString())!=null)
					dt.m_precision = int.Parse(Utilities.GetChildNodeToString(
						dNode, DataTypeXMLTags.PRECISION.ToString()));
			}

			return dt;
		}

		/// <summary>
		/// Writes the same fields _initialize reads, under tag names from DataTypeXMLTags, so a
		/// node written here can be read back by SelfInitialize.
		/// </summary>
		public virtual void ToXML(XmlNode root)
		{
			// root must be a node inside a document, not the XmlDocument itself, whose
			// OwnerDocument is null.
			XmlNode node = root.OwnerDocument.CreateNode(
				XmlNodeType.Element, 
				DataTypeXMLTags.DB2_DATA_TYPE_SPECIFICS.ToString(), "");

			// The wrapper is appended under root before its children are added, and the children
			// keep a fixed order.
			root.AppendChild(node);

			XmlNode child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.NAME.ToString(), "");
			// Writes Type, the normalized upper-case name that ClassFactory matches on reload.
			child.InnerText = this.Type;
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.LENGTH.ToString(), "");
			child.InnerText = m_length.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.PRECISION.ToString(), "");
			child.InnerText = m_precision.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.SCALE.ToString(), "");
			child.InnerText = m_scale.ToString();
			node.AppendChild(child);

			// UNIT is written only when set, and _initialize leaves m_unit alone when the element
			// is absent.
			if(m_unit!=null)
			{
				child = root.OwnerDocument.CreateNode(
					XmlNodeType.Element,
					DataTypeXMLTags.UNIT.ToString(), "");
				child.InnerText = m_unit.ToString();
				node.AppendChild(child);
			}

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.FOR_BIT_DATA.ToString(), "");
			// Boolean values are written with bool.ToString, which gives "True" or "False".
			child.InnerText = this.ForBitData.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.FOR_SBCS_DATA.ToString(), "");
			child.InnerText = this.ForSBCSData.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.FOR_MIXED_DATA.ToString(), "");
			child.InnerText = this.ForMixedData.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.EBCDIC_SCHEMA.ToString(), "");
			child.InnerText = this.EBCDICSchema.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.ASCII_SCHEMA.ToString(), "");
			child.InnerText = this.ASCIISchema.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.CCSID.ToString(), "");
			child.InnerText = this.CCSID.ToString();
			node.AppendChild(child);

			child = root.OwnerDocument.CreateNode(
				XmlNodeType.Element,
				DataTypeXMLTags.CCSID_LENGTH.ToString(), "");
			child.InnerText = this.CCSIDLength.ToString();
			node.AppendChild(child);
		}

		/// <summary>
		/// Writes one complete element with the same fields as ToXML, using literal tag names and
		/// TYPENAME for the type. The element is closed before return, and the document start is
		/// left to the caller.
		/// </summary>
		public virtual void GetXML(XmlTextWriter writer)
		{
			writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");

			writer.WriteElementString("TYPENAME", this.Type);

			writer.WriteElementString("LENGTH", m_length.ToString());

			writer.WriteElementString("PRECISION", m_precision.ToString());

			writer.WriteElementString("SCALE", m_scale.ToString());
			// UNIT is written only when set, as in ToXML.
			if(m_unit!=null)
				writer.WriteElementString("UNIT", m_unit.ToString());

			writer.WriteElementString("FOR_BIT_DATA", this.ForBitData.ToString());

			writer.WriteElementString("FOR_SBCS_DATA", this.ForSBCSData.ToString());

			writer.WriteElementString("FOR_MIXED_DATA",this.ForMixedData.ToString());

			writer.WriteElementString("EBCDIC_SCHEMA", this.EBCDICSchema.ToString());

			writer.WriteElementString("ASCII_SCHEMA", this.ASCIISchema.ToString());

			writer.WriteElementString("CCSID", this.CCSID.ToString());

			writer.WriteElementString("CCSID_LENGTH", this.CCSIDLength.ToString());

			writer.WriteEndElement();
		}

		/// <summary>
		/// Compares exactly against the display strings "ASCII" and "EBCDIC". Anything else,
		/// including "Default" or a different casing, goes through the DefaultSchema setter; a null
		/// string throws.
		/// </summary>
		public virtual void StringToEncodingSchema(string encoding)
		{
			if(encoding.Equals(ENCODING_ASCII))
				this.ASCIISchema = true;
			else if(encoding.Equals(ENCODING_EBCDIC))
				this.EBCDICSchema = true;
			else
				this.DefaultSchema = true;
		}

		/// <summary>
		/// The base class returns the text unchanged; subclasses can override this to produce a
		/// typed value.
		/// </summary>
		public virtual object ConvertValue(string val)
		{
			return val;
		}

		/// <summary>
		/// Null and DBNull both give null, and a failed conversion also gives null instead of
		/// throwing.
		/// </summary>
		public virtual string ConvertToString(DB2Parameter db2Param)
		{
			if(db2Param.Value==null || db2Param.Value.Equals(DBNull.Value))
				return null;

			try
			{
				// Convert.ToString uses the current culture, so numbers and dates come out in that
				// culture's format.
				return Convert.ToString(db2Param.Value);
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Only one subtype is reported, in this order: bit, then SBCS, then mixed, then CCSID. The
		/// strings are the ones StringToCharSubType accepts.
		/// </summary>
		public virtual string ToCharSubTypeString()
		{
			if(this.ForBitData)
				return CHAR_FOR_BIT_DATA;
			else if(this.ForSBCSData)
				return CHAR_FOR_SBCS_DATA;
			else if(this.ForMixedData)
				return CHAR_FOR_MIXED_DATA;
			else if(this.CCSID)
				return CCSID_CHAR_SUBTYPE;
			else
				return CHAR_NO_SUBTYPE;
		}

		public virtual void StringToCharSubType(string subType)
		{
			// Matching is exact. An unrecognized string goes through the NoCharSubType setter,
			// which clears all four subtype fields.
			if(subType.Equals(CHAR_FOR_BIT_DATA))
				this.ForBitData = true;
			else if(subType.Equals(CHAR_FOR_SBCS_DATA))
				this.ForSBCSData = true;
			else if(subType.Equals(CHAR_FOR_MIXED_DATA))
				this.ForMixedData = true;
			else if(subType.Equals(CCSID_CHAR_SUBTYPE))
				this.CCSID = true;
			else
				NoCharSubType = true;
		}

		/// <summary>
		/// Clears and returns the same list object, so anyone holding CompatibleDataTypes sees it
		/// emptied.
		/// </summary>
		public virtual SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			return m_compatibleDataTypes;
		}

		/// <summary>
		/// Same in-place reset for the promotion list.
		/// </summary>
		public virtual SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// Fills s with 18 name-to-name entries. FLOAT, ROWID and IDENTITY are left out.
		/// </summary>
		private SortedList NormalizeToAllDataTypes(SortedList s)
		{
			// Clearing first keeps repeated calls from throwing, since SortedList.Add throws on a
			// key that already exists.
			s.Clear();
			s.Add(SQL_TYPE_BIGINT, SQL_TYPE_BIGINT);
			s.Add(SQL_TYPE_INTEGER, SQL_TYPE_INTEGER);
			s.Add(SQL_TYPE_REAL, SQL_TYPE_REAL);
			s.Add(SQL_TYPE_DATE, SQL_TYPE_DATE);
			s.Add(SQL_TYPE_SMALLINIT, SQL_TYPE_SMALLINIT);
			s.Add(SQL_TYPE_DOUBLE, SQL_TYPE_DOUBLE);
			s.Add(SQL_TYPE_TIME, SQL_TYPE_TIME);
			s.Add(SQL_TYPE_TIMESTAMP, SQL_TYPE_TIMESTAMP);
			s.Add(SQL_TYPE_BLOB, SQL_TYPE_BLOB);
			s.Add(SQL_TYPE_CLOB, SQL_TYPE_CLOB);
			s.Add(SQL_TYPE_DBCLOB, SQL_TYPE_DBCLOB);
			s.Add(SQL_TYPE_CHARACTER, SQL_TYPE_CHARACTER);
			s.Add(SQL_TYPE_VARCHAR, SQL_TYPE_VARCHAR);
			s.Add(SQL_TYPE_LONGVARCHAR, SQL_TYPE_LONGVARCHAR);
			s.Add(SQL_TYPE_GRAPHIC, SQL_TYPE_GRAPHIC);
			s.Add(SQL_TYPE_VARGRAPHIC, SQL_TYPE_VARGRAPHIC);
			s.Add(SQL_TYPE_LONGVARGRAPHIC, SQL_TYPE_LONGVARGRAPHIC);
			s.Add(SQL_TYPE_DECIMAL, SQL_TYPE_DECIMAL);

			return s;
		}

		/// <summary>
		/// Fills the existing compatibility list in place and returns it.
		/// </summary>
		public SortedList MakeTheDtypeCompatibleWithAll()
		{
			m_compatibleDataTypes=NormalizeToAllDataTypes(m_compatibleDataTypes);

			return m_compatibleDataTypes;
		}

		/// <summary>
		/// Fills the existing promotion list in place and returns it.
		/// </summary>
		public SortedList MakeTheDtypePromotableToAll()
		{
			m_PromotionalDataTypes=NormalizeToAllDataTypes(m_PromotionalDataTypes);

			return m_PromotionalDataTypes;
		}

		/// <summary>
		/// Returns the live list rather than a copy, so changes made through it affect this
		/// instance.
		/// </summary>
		public SortedList CompatibleDataTypes
		{
			get
			{
				return m_compatibleDataTypes;
			}
		}

		/// <summary>
		/// The base class shows the normalized type name; subclasses can override this.
		/// </summary>
		public virtual string DisplayID
		{
			get
			{
				return Type;
			}
		}

		/// <summary>
		/// Returns the live promotion list rather than a copy.
		/// </summary>
		public SortedList PromotionalDataTypes
		{
			get
			{
				return m_PromotionalDataTypes;
			}
		}

		public virtual bool CCSID
		{
			get
			{
				return m_CCSID;
			}
			set
			{
				m_CCSID=false;
			} 
		}
		public virtual int CCSIDLength
		{
			get
			{
				return m_CCSIDLength;
			}
			set
			{
				m_CCSIDLength=SQL_NOT_APPLICABLE;
			}
		}

		/// <summary>
		/// With no limit set, every length passes. Otherwise the test is inclusive: a maximum of
		/// 254 accepts 254 and rejects 255. Unlike the Length setter, this check changes nothing
		/// and raises no event.
		/// </summary>
		public virtual bool ValidateLength(int length)
		{
			if(m_maxLength == SQL_NOT_APPLICABLE)
				return true;

			return (length <= m_maxLength);		
		}

		/// <summary>
		/// Read-only; the name is fixed at construction, so changing the type means creating a new
		/// instance through ClassFactory.
		/// </summary>
		public string Type
		{
			get
			{
				return m_type;
			}
		}

		/// <summary>
		/// Gives the type name, optionally followed by a tab-separated DEFAULT clause. Example: a
		/// base VARCHAR with its initial default gives "VARCHAR\tDEFAULT\tNULL".
		/// </summary>
		public virtual string GetFormalDecl(
			bool excludeExtra, bool includeDefValue)
		{
			string s;
			s = this.Type;

			if(includeDefValue)
				s+="\tDEFAULT\t"+this.DefaultValue;
			
			return s;
		}

		/// <summary>
		/// Example: with m_maxLength 254, assigning 300 fires OnMaxErrorLength and stores 254. When
		/// m_maxLength is SQL_NOT_APPLICABLE, any value is stored as given.
		/// </summary>
		public virtual int Length
		{
			get
			{
				return m_length;
			}
			set
			{
				if((m_maxLength != SQL_NOT_APPLICABLE)
					&& (value > m_maxLength))
				{
					// Handlers run before the clamp, and their return value does not stop it.
					OnLengthMaxErrorCallBack();
					value = m_maxLength;
				}

				m_length=value;
			}
		}

		public virtual int Scale
		{
			get
			{
				return m_scale;
			}
			set
			{
				m_scale = value;
			}
		}

		public virtual int Precision
		{
			get
			{
				return m_precision;
			}
			set
			{
				m_precision = value;
			}
		}

		public string Unit
		{
			get
			{
				return m_unit;
			}
			set
			{
				m_unit = value;
			}
		}

		public virtual string DefaultValue
		{
			get
			{
				return m_defaultValue;
			}
			set
			{
				m_defaultValue=value;
			}
		}

		/// <summary>
		/// Derived from the two encoding flags, with no field of its own. Assigning false does
		/// nothing; assigning true goes through both setters.
		/// </summary>
		public virtual bool DefaultSchema
		{
			get
			{
				if(!ASCIISchema && !EBCDICSchema)
				  return true;

				return false;
			}
			set
			{
				if(value)
				{
					ASCIISchema=false;
					EBCDICSchema=false;
				}
			}
		}

		public virtual bool ASCIISchema
		{
			get
			{
				return m_ASCIISchema;
			}
			set
			{
				m_ASCIISchema = false; 
			}
		}

		public virtual bool EBCDICSchema
		{
			get
			{
				return m_EBCDICSchema;
			}
			set
			{
				m_EBCDICSchema = false;
			}
		}

		public virtual bool ForSBCSData
		{
			get
			{
				return m_forSBCSData;
			}
			set
			{
				m_forSBCSData = false;
			}
		}

		public virtual bool ForMixedData
		{
			get
			{
				return m_forMixedData;
			}
			set
			{
				m_forMixedData = false;
			}
		}

		public virtual bool ForBitData
		{
			get
			{
				return m_forBitData;
			}
			set
			{
				m_forBitData = false;
			}
		}

		/// <summary>
		/// True while the bit, SBCS and mixed fields are all false. The CCSID field is not
		/// consulted.
		/// </summary>
		public virtual bool NoCharSubType
		{
			get
			{
				if(!m_forSBCSData && !m_forMixedData && !m_forBitData)
					return true;
				else
					return false;
			}
			set
			{
				// Writes the fields directly, so subclass overrides of the individual flag setters
				// are not involved.
				if(value)
				{
					m_forSBCSData=false;
					m_forMixedData=false;
					m_forBitData=false;
					m_CCSID=false;
				}
			}
		}
		
		/// <summary>
		/// Builds the clauses that follow a type name: one subtype clause, then one encoding
		/// clause. Example: with the mixed and EBCDIC flags set, the result is " FOR MIXED DATA
		/// CCSID EBCDIC". With nothing set it returns null, so callers must handle null.
		/// </summary>
		public string GetTheExtraDeclParts(bool excludeForBitData)
		{
			// s starts as null; C# treats null as empty when concatenating, so the first append
			// produces just the clause text with its leading space.
			string s=null;

			//does it have extra parts
			if(this.ForBitData)
			{
				// When bit data is set and excluded, no subtype clause is written, and the SBCS
				// and mixed branches are still skipped.
				if(!excludeForBitData)
					s = s + " FOR BIT DATA";
			}
			else if(this.ForSBCSData)
				s = s + " FOR SBCS DATA";
			else if(this.ForMixedData)
				s = s + " FOR MIXED DATA";

			// EBCDIC is checked before ASCII, and the numeric CCSID clause is used only when
			// neither encoding flag is set.
			if(this.EBCDICSchema)
				s = s + " CCSID EBCDIC";
			else if(this.ASCIISchema)
				s = s + " CCSID ASCII";
			else if(this.CCSID)
				s = s + " CCSID " + this.CCSIDLength;
			
			return s;
		}
		
		/// <summary>
		/// Raised by the Length setter when a value exceeds m_maxLength. internalInitialization
		/// clears it, and Clone does not copy it.
		/// </summary>
		public event IBMDB2DTypeEventHandler OnMaxErrorLength;

		/// <summary>
		/// Sends this instance as the sender and the limit as EventDataObject, so handlers can
		/// report the maximum.
		/// </summary>
		private void OnLengthMaxErrorCallBack()
		{
			IBMVSNetEventArgs e = new IBMVSNetEventArgs(this);
			e.EventDataObject = m_maxLength;

			// Raised only when at least one handler is attached.
			if(OnMaxErrorLength != null)
				OnMaxErrorLength(this, e);
		}
	}
}
