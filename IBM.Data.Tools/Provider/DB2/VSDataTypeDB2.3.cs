/*
 * Models a DB2 column data type for the IDE tooling and translates type names between four
 * vocabularies: DB2 SQL type names (the SQL_TYPE_* constants), .NET CLR types and their C#
 * spellings, IBM.Data.DB2.DB2Type enum members, and OLE DB DBTYPE_* names. _ClassFactory turns a
 * trimmed, upper-cased type name into the matching subclass instance, and the list builders call
 * VSDataType.ClassFactory to collect candidate types in SortedLists keyed by type name. Each
 * instance holds length, precision, scale, unit, character sub-type flags and an encoding schema.
 * internalInitialization resets these at construction, and the instance renders them as DDL
 * fragments (GetFormalDecl, GetTheExtraDeclParts) and as a DB2_DATA_TYPE_SPECIFICS XML element. A
 * static flag guards the one-time creation of the shared m_utility instance during the first
 * construction.
 */
namespace IBM.Data.Tools.Provider.DB2{
using System;
using System.Collections;
using IBM.Data.DB2;
using IBM.Data.Tools.Common.EventArgs;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Connection.Common;
using IBM.Data.Tools.Connection.DB2.CommandLine.Common;
using IBM.Data.Tools.db2vcmui.help;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.DB2.ExecuteStatement;



/// <summary>
/// IBM.Data.Tools.Provider.DB2.VSDataTypeDB2
/// </summary>
public class VSDataTypeDB2 : VSDataType
{
  #region fields
  /// <summary>
  /// Declared length of the type. It is written to XML as LENGTH and compared by _AreTypesTheSame,
  /// and the .NET string mapping presets 254 on its VARCHAR candidate. It is 0 after construction.
  /// </summary>
  protected int m_length;
  /// <summary>
  /// Scale of the type. It is written to XML and compared, but GetFormalDecl never prints it; only
  /// precision appears in the declaration text.
  /// </summary>
  protected int m_scale;
  /// <summary>
  /// Precision of the type. GetFormalDecl prints it in parentheses only when it is above 0, and the
  /// .NET Decimal mapping presets 31.
  /// </summary>
  protected int m_precision;
  /// <summary>
  /// Optional unit text. It stays null after construction, and ToXML and GetXML then leave the UNIT
  /// element out entirely instead of writing an empty one.
  /// </summary>
  protected string m_unit;
  /// <summary>
  /// Normalized type name, trimmed and upper-cased in internalInitialization. The Type property has
  /// no setter, so this name is fixed for the life of the instance and CopyAllAttributes cannot
  /// change it.
  /// </summary>
  protected string m_type;
  /// <summary>
  /// Text placed after DEFAULT by GetFormalDecl. It starts as the literal four-letter word NULL,
  /// not a null reference, so the default clause always has text.
  /// </summary>
  protected string m_defaultValue;
  /// <summary>
  /// Upper bound used by ValidateLength. The SQL_NOT_APPLICABLE sentinel, set at construction,
  /// switches the check off so that any length passes.
  /// </summary>
  protected int m_maxLength;
  /// <summary>
  /// forbitdata flag
  /// </summary>
  protected bool   m_forBitData; 
  /// <summary>
  /// forsbcsdata flag
  /// </summary>
  protected bool   m_forSBCSData; 
  /// <summary>
  /// formixeddata flag
  /// </summary>
  protected bool   m_forMixedData;
  /// <summary>
  /// is ebcdic schema? 
  /// </summary>
  protected bool m_EBCDICSchema;
  /// <summary>
  /// is ASCII schema?
  /// </summary>
  protected bool m_ASCIISchema;
  /// <summary>
  /// Data type schema
  /// </summary>
  protected string m_dataTypeSchema;
  /// <summary>
  /// CCSID flag
  /// </summary>
  protected bool   m_CCSID;
  /// <summary>
  /// CCSID length
  /// </summary>
  protected int   m_CCSIDLength;
/// <summary>
/// all compatible data types
/// </summary>
protected SortedList m_compatibleDataTypes;
/// <summary>
/// all promotional data types
/// </summary>
protected SortedList m_PromotionalDataTypes;
/// <summary>
/// The typestringunits
/// </summary>
protected string m_typestringunits;
/// <summary>
/// Set while the shared helper instance is being created
/// </summary>
private static bool s_creatingUtility;
  #endregion fields

  #region constructors
//-----------------------------------------------------
  // VSDataTypeDB2
  //-----------------------------------------------------
  /// <summary>
  /// VSDataTypeDB2 constructor
  /// </summary>
  public VSDataTypeDB2() 
  {
    // Parameterless construction uses the default type, because internalInitialization replaces a
    // null name with SQL_DEFAULT_TYPE.
    internalInitialization(null);
  }//VSDataTypeDB2

  //-----------------------------------------------------
  // VSDataTypeDB2
  //-----------------------------------------------------
  /// <summary>
  /// VSDataTypeDB2 constructor
  /// </summary>
  public VSDataTypeDB2(VSConnection vsConn):base(vsConn)
  {
     // Passes the connection to the base class and otherwise initializes exactly like the
     // parameterless constructor, with the default type name.
     internalInitialization(null);
  }//VSDataTypeDB2
  
  //-----------------------------------------------------
  // VSDataTypeDB2
  //-----------------------------------------------------
  /// <summary>
  /// VSDataTypeDB2 constructor
  /// </summary>
  /// <param name="type">Type to match</param>
  public VSDataTypeDB2 (string type) 
  {
    // The given name is normalized by internalInitialization, so "  decimal " is stored and
    // reported by Type as "DECIMAL".
    internalInitialization(type);
  }//VSDataTypeDB2

  #endregion //constructors

  #region public functions  
  /// <summary>
  /// Internal function to compare types
  /// </summary>
  /// <param name="type1">Type 1</param>
  /// <param name="type2">Type 2</param>
  /// <returns>true or false after comparison</returns>
  public override bool _AreTypesTheSame(VSDataType type1, VSDataType type2)
  {
    // Two null references are treated as the same type, so callers can compare optional types
    // without checking for null first.
    if (type1==null && type2==null)
    {
      return true;
    }
    // Exactly one null means the types differ; this also keeps the member comparisons below from
    // running on a null reference.
    if (type1==null || type2==null)
    {
      return false;
    }
    // Compares the type name, every encoding and sub-type flag, the data type schema, length,
    // precision, scale and unit. DefaultValue and TypeStringUnits are not compared. Two VARCHAR
    // instances with lengths 10 and 20 are therefore different, while two that differ only in
    // their default value count as the same.
    return ( (type1.Type.Equals(type2.Type)) && 
             (type1.ASCIISchema.Equals(type2.ASCIISchema)) && 
             (type1.CCSID.Equals(type2.CCSID)) && 
             (type1.CCSIDLength.Equals(type2.CCSIDLength)) && 
             (type1.EBCDICSchema.Equals(type2.EBCDICSchema)) && 
             (type1.DataTypeSchema.Equals(type2.DataTypeSchema)) && 
             (type1.ForBitData.Equals(type2.ForBitData)) && 
             (type1.ForMixedData.Equals(type2.ForMixedData)) && 
             (type1.ForSBCSData.Equals(type2.ForSBCSData)) && 
             (type1.Length==type2.Length) && 
             (type1.Precision==type2.Precision) && 
             (type1.Scale==type2.Scale) && 
             (type1.Unit==type2.Unit)
           );
  }//_AreTypesTheSame
  //-----------------------------------------------------
  // _DataTypeClassFactory
  //-----------------------------------------------------
  /// <summary>
  /// Static factory method for data type class creator
  /// </summary>
  /// <param name="type">type to match</param>
  /// <returns>IBM.Data.Tools.Provider.DB2.VSDataTypeDB2</returns>    
  public override VSDataType _ClassFactory(string type)
  {
    // A null name falls back to the default type constant instead of throwing, so
    // _ClassFactory(null) still returns an instance.
    if (type==null)
    {
      type=SQL_DEFAULT_TYPE;      
    }
    // Trimming and invariant upper-casing let " varchar " and "VARCHAR" reach the same branch; the
    // checks below are exact, case-sensitive matches against the constants.
    type=type.Trim().ToUpperInvariant();

    // The first matching branch wins and each call builds a new instance. Several spellings share
    // one class: INTEGER and INT, CHARACTER and CHAR, the three varying-character forms, DECIMAL
    // and DEC, DOUBLE and DOUBLE PRECISION, TIMESTAMP and TIMESTMP.
    if (type.Equals(SQL_TYPE_BIGINT))
    {
      return new IBMDB2BigInit();              
    }
    else  if (type.Equals(SQL_TYPE_INTEGER))
    {
      return new IBMDB2Integer();              
    }
    else  if (type.Equals(SQL_TYPE_IDENTITY))
    {
      return new IBMDB2Identity();              
    }
    else  if (type.Equals(SQL_TYPE_INT))
    {
      return new IBMDB2Integer();              
    }
    else  if (type.Equals(SQL_TYPE_CLOB))
    {
      return new IBMDB2Clob();              
    }
    else  if (type.Equals(SQL_TYPE_BLOB))
    {
      return new IBMDB2Blob();              
    } 
    else  if (type.Equals(SQL_TYPE_DBCLOB))
    {
      return new IBMDB2DBClob();              
    }
    else  if (type.Equals(SQL_TYPE_SMALLINIT))
    {
      return new IBMDB2SmallInit();              
    }
    else  if (type.Equals(SQL_TYPE_CHARACTER))
    {
      return new IBMDB2Character();              
    }
    else  if (type.Equals(SQL_TYPE_CHAR))
    {
      return new IBMDB2Character();              
    }
    else  if (type.Equals(SQL_TYPE_VARCHAR))
    {
      return new IBMDB2VarChar();              
    }
    else  if (type.Equals(SQL_TYPE_CHAR_VARYING))
    {
      return new IBMDB2VarChar();              
    }
    else  if (type.Equals(SQL_TYPE_CHAR2_VARYING))
    {
      return new IBMDB2VarChar();              
    }
    else  if (type.Equals(SQL_TYPE_LONGVARCHAR) || type.Equals("LONGVARCHAR") || type.Equals("LONGVAR"))
    {
      // Besides the constant, the literal spellings LONGVARCHAR and LONGVAR are accepted. These
      // comparisons run after upper-casing, so lower-case input matches them too.
      return new IBMDB2LongVarChar();              
    }
    else  if (type.Equals(SQL_TYPE_LONGVARGRAPHIC) || type.Equals("LONGVARGRAPHIC"))
    {
      return new IBMDB2LongVarGraphic();              
    }
    else  if (type.Equals(SQL_TYPE_BINARY))  //introduced charaxter for bit data - he's recognized as BINARY
    {           
      // The BINARY constant has no class of its own and is served by the fixed-length character
      // class, with ForBitData assigned afterwards.
      VSDataTypeDB2 dt=new IBMDB2Character();      
      if (dt!=null)
      {
        dt.ForBitData=true;
      }      
      return dt;
    }
    else  if (type.Equals(SQL_TYPE_VARBINARY))   //VARCHAR FOR BIT DATA, he's recognized as VARBINARY
    {      
      // VARBINARY has its own class and is returned without further attribute changes.
      VSDataTypeDB2 dt=new IBMDB2Varbinary();
      return dt;
    }
    else  if (type.Equals(SQL_TYPE_LONGVARBINARY))   //LONG FOR BIT DATA, he's recognized as LONGVARBINARY
    {      
      // LONGVARBINARY is served by the long varchar class, with ForBitData assigned before it is
      // returned.
      VSDataTypeDB2 dt=new IBMDB2LongVarChar();
      dt.ForBitData=true;
      return dt;
    }
    else  if (type.Equals(SQL_TYPE_GRAPHIC))
    {
      return new IBMDB2Graphic();              
    }
    else  if (type.Equals(SQL_TYPE_VARGRAPHIC))
    {
      return new IBMDB2VarGraphic();              
    }
    else  if (type.Equals(SQL_TYPE_DECIMAL))
    {
      return new IBMDB2Decimal();              
    }
    else  if (type.Equals(SQL_TYPE_DEC))
    {
      return new IBMDB2Decimal();              
    }
    else  if (type.Equals(SQL_TYPE_NUMERIC))
    {
      return new IBMDB2Numeric();              
    }
    else  if (type.Equals(SQL_TYPE_DATALINK))
    {
      return new IBMDB2Datalink();              
    }  
    else  if (type.Equals(SQL_TYPE_FLOAT))
    {
      return new IBMDB2Float();              
    }
    else  if (type.Equals(SQL_TYPE_DECFLOAT))
    {
      return new IBMDB2DecFloat();              
    }
    else  if (type.Equals(SQL_TYPE_DATE))
    {
      return new IBMDB2Date();              
    }
    else  if (type.Equals(SQL_TYPE_TIME))
    {
      return new IBMDB2Time();              
    }
    else  if ((type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP)))
    {
      // Both timestamp spellings produce the same class; the variant with time zone is handled by
      // its own branch below.
      return new IBMDB2TimeStamp();              
    }
    else  if (type.Equals(SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
    {
      return new IBMDB2TimeStampWithTimeZone();              
    }    
    else if (type.Equals(SQL_TYPE_REAL))
    {
      return new IBMDB2Real();              
    }
    else if (type.Equals(SQL_TYPE_DOUBLE))
    {
      return new IBMDB2Double();              
    }
    else  if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
    {
      return new IBMDB2Double();              
    }
    else  if (type.Equals(SQL_TYPE_ROWID))
    {
      return new IBMDB2RowId();              
    }
    else  if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
    {
      return new IBMDB2SpecialUDT();              
    }
    else
    {
      // Names matching no constant still produce a usable object. It is the generic class carrying
      // the normalized name, so "mytype" gives an instance whose Type is "MYTYPE".
      return new VSDataTypeDB2(type);              
    }
  }//_DataTypeClassFactory
  
  //-----------------------------------------------------
  // GetVSSystemEquivDataType
  //-----------------------------------------------------
  /// <summary>
  /// Function to get the IDE System equivalent data type
  /// </summary>
  /// <param name="type">Database type</param>
  /// <returns>system type</returns>
  public override Type _GetVSSystemEquivDataType(string type)
  {
    // Null becomes the default type, so this method returns a Type for null input instead of
    // throwing.
    if (type==null)
    {
      type=SQL_DEFAULT_TYPE;      
    }
    // Normalized the same way as _ClassFactory, so both methods accept the same spellings.
    type=type.Trim().ToUpperInvariant();

    // Maps the DB2 name to a CLR type. TIME maps to TimeSpan, DATE and both timestamp spellings
    // map to DateTime, and timestamp with time zone maps to DateTimeOffset.
    if (type.Equals(SQL_TYPE_BIGINT))
    {
      return typeof(System.Int64);
    }
    else  if (type.Equals(SQL_TYPE_INTEGER))
    {
      return typeof(System.Int32);              
    }
    else  if (type.Equals(SQL_TYPE_INT))
    {
      return typeof(System.Int32);              
    }
    else  if (type.Equals(SQL_TYPE_CLOB))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_BLOB))
    {
      return typeof(Byte[]);              
    }
    else  if (type.Equals(SQL_TYPE_DBCLOB))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_SMALLINIT))
    {
      return typeof(System.Int16);              
    }
    else  if (type.Equals(SQL_TYPE_CHARACTER))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_CHAR))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_VARCHAR))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_CHAR_VARYING))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_CHAR2_VARYING))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_GRAPHIC))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_LONGVARCHAR))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_VARGRAPHIC))
    {
      return typeof(System.String);              
    }
    else  if (type.Equals(SQL_TYPE_DECIMAL))
    {
      return typeof(decimal);              
    }
    else  if (type.Equals(SQL_TYPE_DEC))
    {
      return typeof(decimal);              
    }  
    else  if (type.Equals(SQL_TYPE_FLOAT))
    {
      // FLOAT maps to the C# float keyword, which is System.Single, the same CLR type as REAL
      // below.
      return typeof(float);              
    }
    else  if (type.Equals(SQL_TYPE_DATE))
    {
      return typeof(System.DateTime);              
    }
    else  if (type.Equals(SQL_TYPE_TIME))
    {
      return typeof(System.TimeSpan);              
    }
    else  if ((type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP)))
    {
      return typeof(System.DateTime);              
    }   
    else  if (type.Equals(SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
    {
      return typeof(System.DateTimeOffset);              
    } 
    else if (type.Equals(SQL_TYPE_REAL))
    {
      return typeof(float);              
    }
    else if (type.Equals(SQL_TYPE_DOUBLE))
    {
      return typeof(double);              
    }
    else  if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
    {
      return typeof(double);              
    }
    else  if (type.Equals(SQL_TYPE_ROWID))
    {
      return typeof(Byte[]);              
    }
    else  if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
    {
      return typeof(System.String);              
    }
    else
    {
      // Every name not listed above maps to String. This includes BINARY, VARBINARY,
      // LONGVARBINARY, NUMERIC, DECFLOAT, DATALINK and IDENTITY, which _ClassFactory does
      // recognize.
      return typeof(System.String);              
    }
  }//GetVSSystemEquivDataType
  
  //-----------------------------------------------------
  // IsValidCLRDataType
  //-----------------------------------------------------
  /// <summary>
  /// Function to check if the data type is valid CLR type
  /// </summary>
  /// <returns>true or false</returns>
  public override bool _IsValidCLRDataType(string type)
  {
    // A null or empty argument throws inside the try, at StartsWith or at the first-character
    // index, and is reported as an invalid type by the catch.
    try
    {            
      // Short names get a "System." prefix with their first letter upper-cased, so "int64" becomes
      // "System.Int64" and "string" becomes "System.String". A C# alias such as "int" becomes
      // "System.Int", which does not resolve.
      if (!type.StartsWith("System."))
      {        
        type.Trim().ToLowerInvariant();        
        type="System."+type[0].ToString().ToUpperInvariant()+type.Substring(1);        
      }      
      // Type.GetType returns null for a name it cannot resolve instead of throwing, so unknown
      // names are handled by the null check that follows.
      Type t=System.Type.GetType(type);
      if (t==null)
      {
        return false;
      }
      else if (t.Equals(typeof(System.Int64)))
      {
        // Ten CLR types are accepted: Int64, Int16, Int32, String, Byte[], Double, Decimal,
        // DateTime, TimeSpan and Single. Any other resolved type is rejected by the final else.
        return true;              
      }
      else if (t.Equals(typeof(System.Int16)))
      {
        return true;              
      }
      else if (t.Equals(typeof(System.Int32)))
      {
        return true;              
      }
      else if (t.Equals(typeof(System.String)))
      {
        return true;              
      }
      else if (t.Equals(typeof(Byte[])))
      {
        return true;              
      }
      else if (t.Equals(typeof(System.Double)))
      {
        return true;              
      }
      else if (t.Equals(typeof(System.Decimal)))
      {
        return true;              
      }
      else if (t.Equals(typeof(System.DateTime)))
      {
        return true;              
      }
      else if (t.Equals(typeof(System.TimeSpan)))
      {
        return true;              
      }
      else if (t.Equals(typeof(System.Single)))
      {
        return true;              
      }
      else
      {
        return false;              
      }
    }
    catch (Exception)
    {
      return false;
    }
  }//IsValidCLRDataType
  
  //-----------------------------------------------------
  // GetDB2Dtype
  //-----------------------------------------------------
  /// <summary>
  /// Function to get equivalent data type for the given IDE System type
  /// </summary>
  /// <param name="type">IDE system type</param>
  /// <returns>Data Type</returns>
  public override SortedList _DotNetClassFactory(string type)
  {
    // Collects candidate DB2 types for one CLR type, keyed by SQL type name. SortedList.Add throws
    // on a duplicate key, so each branch uses distinct constants.
    SortedList _dtArray=new SortedList();;
    try
    {
      // The exact text "float" skips the prefixing. Type.GetType("float") then resolves nothing,
      // so that input returns the full list of all types.
      if (!type.StartsWith("System.") && !type.Equals("float"))
      {        
        type.Trim().ToLowerInvariant();        
        // The same prefix rule as _IsValidCLRDataType: "decimal" becomes "System.Decimal" and
        // "byte[]" becomes "System.Byte[]", which resolves as an array type.
        type="System."+type[0].ToString().ToUpperInvariant()+type.Substring(1);        
      }      
      Type t=System.Type.GetType(type);
      if (t==null)
      {
        // Unresolvable names, such as "System.Int" produced from "int", yield every known type
        // instead of an empty list, so the caller always has choices.
        return getAllInstancesOfTheDataTypesAsArray();
      }
      else if (t.Equals(typeof(System.Int64)))
      {        
        // Each entry is a new instance from VSDataType.ClassFactory, so callers can change one
        // candidate's attributes without touching another list.
        _dtArray.Add(SQL_TYPE_BIGINT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
      }
      else if (t.Equals(typeof(System.Int16)))
      {        
        _dtArray.Add(SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));        
      }
      else if (t.Equals(typeof(System.Int32)))
      {                
        _dtArray.Add(SQL_TYPE_INTEGER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));        
      }
      else if (t.Equals(typeof(System.String)))
      {        
        // A string can be stored in any of eight character, graphic or large-object types, so all
        // eight are offered.
        _dtArray.Add(SQL_TYPE_CHARACTER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));              
        VSDataTypeDB2 dt= VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeDB2;
        // Only the VARCHAR candidate gets a preset length of 254; the other candidates keep the
        // length of 0 set at construction.
        dt.Length=254;
        _dtArray.Add(SQL_TYPE_VARCHAR, dt);              
        _dtArray.Add(SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));                              
        _dtArray.Add(SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));              
        _dtArray.Add(SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));              
        _dtArray.Add(SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));              
        _dtArray.Add(SQL_TYPE_DBCLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));              
        _dtArray.Add(SQL_TYPE_CLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));              
      }
      else if (t.Equals(typeof(Byte[])))
      {
        // Byte arrays are offered as BLOB plus the three character types, each with ForBitData
        // assigned.
        _dtArray.Add(SQL_TYPE_BLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BLOB));              
        VSDataTypeDB2 dt= VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeDB2;
        dt.ForBitData=true;
        _dtArray.Add(SQL_TYPE_VARCHAR, dt);              
        dt= VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER) as VSDataTypeDB2;
        dt.ForBitData=true;
        _dtArray.Add(SQL_TYPE_CHARACTER, dt);              
        dt= VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR) as VSDataTypeDB2;
        dt.ForBitData=true;
        _dtArray.Add(SQL_TYPE_LONGVARCHAR, dt);                              
      }
      else if (t.Equals(typeof(System.Double)))
      {        
        // Double is offered as both DOUBLE and FLOAT, while Single, further down, maps only to
        // REAL.
        _dtArray.Add(SQL_TYPE_DOUBLE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));              
        _dtArray.Add(SQL_TYPE_FLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));              
      }
      else if (t.Equals(typeof(System.Decimal)))
      {
        VSDataTypeDB2 dt= VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL) as VSDataTypeDB2;
        // DECIMAL is offered with precision 31, which GetFormalDecl then prints in the declaration
        // because it is above 0.
        dt.Precision=31;
        _dtArray.Add(SQL_TYPE_DECIMAL, dt);              
      }
      else if (t.Equals(typeof(System.DateTime)))
      {
        // DateTime can be a DATE or a TIMESTAMP; TimeSpan, below, maps only to TIME.
        _dtArray.Add(SQL_TYPE_DATE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));              
        _dtArray.Add(SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));              
      }        
      else if (t.Equals(typeof(System.DateTimeOffset)))
      {
        _dtArray.Add(SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE));
      }        
      else if (t.Equals(typeof(System.TimeSpan)))
      {
        _dtArray.Add(SQL_TYPE_TIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));              
      }      
      else if (t.Equals(typeof(System.Single)))
      {
        _dtArray.Add(SQL_TYPE_REAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));              
      }      
      else
      {                    
        // A resolved type outside the handled set, for example System.Boolean, also yields the
        // full list.
        return getAllInstancesOfTheDataTypesAsArray();
      }
    }
    catch (Exception)
    {      
      // A null or empty argument throws before resolution and lands here, again giving the full
      // list.
      return getAllInstancesOfTheDataTypesAsArray();
    }
    // The SortedList enumerates by key order, not by the order the branches added entries.
    return _dtArray;
  }//GetDB2Dtype

  //-----------------------------------------------------
  // _GetAllInstancesOfTheDataTypesAsArray
  //-----------------------------------------------------
  /// <summary>
  /// Internal function to get all datatypes in an array of data types
  /// </summary>
  /// <returns>SortedList of data types</returns>
  public override SortedList _GetAllInstancesOfTheDataTypesAsArray()
  {
    SortedList _dtArray=new SortedList();;
    // Builds 19 new instances, one per listed constant. FLOAT is included here but BLOB is not,
    // unlike NormalizeToAllDataTypes.
    _dtArray.Add(SQL_TYPE_REAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));
    _dtArray.Add(SQL_TYPE_TIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));
    _dtArray.Add(SQL_TYPE_CHARACTER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));
    _dtArray.Add(SQL_TYPE_VARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR));
    _dtArray.Add(SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
    _dtArray.Add(SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));
    _dtArray.Add(SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));
    _dtArray.Add(SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));
    _dtArray.Add(SQL_TYPE_DBCLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));
    _dtArray.Add(SQL_TYPE_CLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
    _dtArray.Add(SQL_TYPE_BIGINT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
    _dtArray.Add(SQL_TYPE_INTEGER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));
    _dtArray.Add(SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));
    _dtArray.Add(SQL_TYPE_DOUBLE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
    _dtArray.Add(SQL_TYPE_FLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));
    _dtArray.Add(SQL_TYPE_DECIMAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL));
    _dtArray.Add(SQL_TYPE_DATE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));
    _dtArray.Add(SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
    _dtArray.Add(SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE));  
    // The caller receives a new list on every call, so changing it affects no later call.
    return _dtArray;
  }//GetAllInstancesOfTheDataTypesAsArray
  //-----------------------------------------------------
  // _GetDB2TOVSSystemEquivDataType
  //-----------------------------------------------------
  /// <summary>
  /// Function to return equivalent database type
  /// </summary>
  /// <param name="type">IDE system data type</param>
  /// <returns>Database type</returns>
  public override string _GetDB2TOVSSystemEquivDataType(string type)
  {    
    // Null returns the default type name directly instead of going through type resolution.
    if (type==null)
    {
      return SQL_DEFAULT_TYPE;
    }
    try
    {      
      // Type.GetType expects a full name such as "System.Int64". A short name such as "int" yields
      // null, the following t.Equals throws NullReferenceException, and the catch returns VARCHAR.
      Type t=System.Type.GetType(type);
      if (t.Equals(typeof(System.Int64)))
      {
        return SQL_TYPE_BIGINT;
      }
      else if (t.Equals(typeof(System.Int32)))
      {              
        return SQL_TYPE_INTEGER;              
      }
      else if (t.Equals(typeof(System.String)))
      {        
        // String maps to CHARACTER only; the wider candidate set is what _DotNetClassFactory
        // offers.
        return SQL_TYPE_CHARACTER;              
      }
      else if (t.Equals(typeof(Byte[])))
      {
        return SQL_TYPE_BLOB;              
      }
      else if (t.Equals(typeof(System.Int16)))
      {
        return SQL_TYPE_SMALLINIT;              
      }
      else if (t.Equals(typeof(System.Decimal)))
      {
        return SQL_TYPE_DECIMAL;              
      }      
      else if (t.Equals(typeof(System.Single)))
      {
        // Single maps to FLOAT here, and DateTime maps to DATE, not TIMESTAMP.
        return SQL_TYPE_FLOAT;              
      }
      else if (t.Equals(typeof(System.DateTime)))
      {
        return SQL_TYPE_DATE;              
      }        
      else if (t.Equals(typeof(System.TimeSpan)))
      {
        return SQL_TYPE_TIME;              
      }      
      else if (t.Equals(typeof(System.Double)))
      {
        return SQL_TYPE_DOUBLE;              
      }      
    }
    catch (Exception)
    {
      return SQL_TYPE_VARCHAR;              
    }
    // Resolved types outside the list, for example System.DateTimeOffset or System.Boolean, fall
    // through to VARCHAR, the same result as a failed lookup.
    return SQL_TYPE_VARCHAR;              
  }//_GetDB2TOVSSystemEquivDataType

  //-----------------------------------------------------
  // _GetVSSystemEquivDataTypeToString
  //-----------------------------------------------------
  /// <summary>
  /// Function to return equivalent System type
  /// </summary>
  /// <param name="type">database type</param>
  /// <returns>IDE system type</returns>
  public override string _GetVSSystemEquivDataTypeToString(string type)
  {
    if (type==null)
    {
      // Null becomes the default type, so a string is returned for null input.
      type=SQL_DEFAULT_TYPE;      
    }
    type=type.Trim().ToUpperInvariant();

    // Returns the C# spelling used for display. Some results are keywords ("long", "int", "short",
    // "string", "float", "double"); others are type names ("Decimal", "DateTime", "TimeSpan",
    // "Single", "Byte[]").
    if (type.Equals(SQL_TYPE_BIGINT))
    {
      return "long";              
    }
    else  if (type.Equals(SQL_TYPE_INTEGER))
    {
      return "int";              
    }
    else  if (type.Equals(SQL_TYPE_INT))
    {
      return "int";              
    }
    else  if (type.Equals(SQL_TYPE_CLOB))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_BLOB))
    {
      // BLOB and ROWID both map to the text "Byte[]", matching their byte-array mapping in
      // _GetVSSystemEquivDataType.
      return "Byte[]";              
    }
    else  if (type.Equals(SQL_TYPE_DBCLOB))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_SMALLINIT))
    {
      return "short";              
    }
    else  if (type.Equals(SQL_TYPE_CHARACTER))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_CHAR))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_VARCHAR))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_CHAR_VARYING))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_CHAR2_VARYING))
    {
      return "string";              
    }

    else  if (type.Equals(SQL_TYPE_LONGVARCHAR))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_GRAPHIC))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_VARGRAPHIC))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
    {
      return "string";              
    }
    else  if (type.Equals(SQL_TYPE_DECIMAL))
    {
      // DECIMAL and DEC both give "Decimal"; _DotNetClassFactory turns that spelling into
      // System.Decimal.
      return "Decimal";              
    }
    else  if (type.Equals(SQL_TYPE_DEC))
    {
      return "Decimal";              
    }  
    else  if (type.Equals(SQL_TYPE_FLOAT))
    {
      return "float";              
    }
    else  if (type.Equals(SQL_TYPE_DATE))
    {
      return "DateTime";              
    }
    else  if (type.Equals(SQL_TYPE_TIME))
    {
      return "TimeSpan";              
    }
    else  if ((type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP)))
    {
      return "DateTime";              
    }    
    else  if (type.Equals(SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
    {
      return "DateTimeOffset";              
    }    
    else if (type.Equals(SQL_TYPE_REAL))
    {
      // REAL gives "Single" while FLOAT gives "float"; both name the same CLR type.
      return "Single";              
    }
    else if (type.Equals(SQL_TYPE_DOUBLE))
    {
      return "double";              
    }
    else  if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
    {
      return "double";              
    }
    else  if (type.Equals(SQL_TYPE_ROWID))
    {
      return "Byte[]";              
    }
    else  if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
    {
      return "string";              
    }
    else
    {
      // Every unlisted name, including BINARY and VARBINARY, maps to "string".
      return "string";              
    }
  }//GetVSSystemEquivDataType
  
  //-----------------------------------------------------
  // _GetDB2DtypeToIBMDataDB2Dtype
  //-----------------------------------------------------
  /// <summary>
  /// function to get equivalent database type
  /// </summary>
  /// <param name="type">Type to be matched</param>
  /// <returns>Database type</returns>
  public override Object _GetIBMDataDB2EquivalentDtypeEnum(string type)
  {
    // Normalization is applied only when a name is given; the matching below otherwise works on
    // the trimmed, upper-cased text.
    if (type!=null)
    {
      type=type.Trim().ToUpperInvariant();
    }
    
    // Exact names are tried first, so the substring-based fallback further down only sees
    // composite names such as a LONG or FOR BIT DATA declaration.
    if (type.Equals(SQL_TYPE_BIGINT))
    {
      return IBM.Data.DB2.DB2Type.BigInt;              
    }
    else  if (type.Equals(SQL_TYPE_INTEGER))
    {
      return IBM.Data.DB2.DB2Type.Integer;              
    }
    else  if (type.Equals(SQL_TYPE_INT))
    {
      return IBM.Data.DB2.DB2Type.Integer;              
    }
    else  if (type.Equals(SQL_TYPE_CLOB))
    {
      return IBM.Data.DB2.DB2Type.Clob;              
    }
    else  if (type.Equals(SQL_TYPE_BLOB))
    {
      return IBM.Data.DB2.DB2Type.Blob;              
    }
    else  if (type.Equals(SQL_TYPE_DBCLOB))
    {
      return IBM.Data.DB2.DB2Type.DbClob;              
    }
    else  if (type.Equals(SQL_TYPE_SMALLINIT))
    {
      return IBM.Data.DB2.DB2Type.SmallInt;              
    }
    else  if (type.Equals(SQL_TYPE_CHARACTER))
    {
      return IBM.Data.DB2.DB2Type.Char;              
    }
    else  if (type.Equals(SQL_TYPE_CHAR))
    {
      return IBM.Data.DB2.DB2Type.Char;              
    }
    else  if (type.Equals(SQL_TYPE_VARCHAR))
    {
      return IBM.Data.DB2.DB2Type.VarChar;              
    }
    else  if (type.Equals(SQL_TYPE_CHAR_VARYING))
    {
      return IBM.Data.DB2.DB2Type.VarChar;              
    }
    else  if (type.Equals(SQL_TYPE_CHAR2_VARYING))
    {
      return IBM.Data.DB2.DB2Type.VarChar;              
    }
    else  if (type.Equals(SQL_TYPE_LONGVARCHAR))
    {
      return IBM.Data.DB2.DB2Type.LongVarChar;              
    }
    else  if (type.Equals(SQL_TYPE_GRAPHIC))
    {
      return IBM.Data.DB2.DB2Type.Graphic;              
    }
    else  if (type.Equals(SQL_TYPE_VARGRAPHIC))
    {
      return IBM.Data.DB2.DB2Type.VarGraphic;              
    }
    else  if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
    {
      return IBM.Data.DB2.DB2Type.LongVarGraphic;              
    }
    else  if (type.Equals(SQL_TYPE_DECIMAL))
    {
      return IBM.Data.DB2.DB2Type.Decimal;              
    }
    else  if (type.Equals(SQL_TYPE_DEC))
    {
      // DEC maps to Numeric while DECIMAL maps to Decimal, although
      // _GetDB2TypeFromIBMDataDB2DtypeEnum maps both members back to DECIMAL.
      return IBM.Data.DB2.DB2Type.Numeric;              
    }  
    else  if (type.Equals(SQL_TYPE_FLOAT))
    {
      return IBM.Data.DB2.DB2Type.Float;              
    }
    else  if (type.Equals(SQL_TYPE_DATE))
    {
      return IBM.Data.DB2.DB2Type.Date;              
    }
    else  if (type.Equals(SQL_TYPE_TIME))
    {
      return IBM.Data.DB2.DB2Type.Time;              
    }
    else  if ((type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP)))
    {
      return IBM.Data.DB2.DB2Type.Timestamp;              
    }    
    else  if (type.Equals(SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
    {
      return IBM.Data.DB2.DB2Type.TimeStampWithTimeZone;              
    }    
    else if (type.Equals(SQL_TYPE_REAL))
    {
      return IBM.Data.DB2.DB2Type.Real;              
    }
    else if (type.Equals(SQL_TYPE_DOUBLE))
    {
      return IBM.Data.DB2.DB2Type.Double;              
    }
    else  if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
    {
      return IBM.Data.DB2.DB2Type.Double;              
    }
    // Fallback for composite LONG names without a BIT marker. A name containing one of the varchar
    // spellings gives LongVarChar, and one containing the VARGRAPHIC constant gives
    // LongVarGraphic. A LONG name containing neither falls through to the BIT test and finally to
    // Char.
    if (type.StartsWith("LONG"))
    {
      if (type.IndexOf("BIT")==-1)
      {
        if (type.IndexOf(SQL_TYPE_VARCHAR)!=-1 || type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
        {
          return IBM.Data.DB2.DB2Type.LongVarChar;                  
        }
        if (type.IndexOf(SQL_TYPE_VARGRAPHIC)!=-1)
        {
          return IBM.Data.DB2.DB2Type.LongVarGraphic;                  
        }
      }
      else
      {
        // With a BIT marker, a LONG name containing any varchar spelling becomes LongVarBinary.
        if (type.IndexOf(SQL_TYPE_VARCHAR)!=-1 || type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
        {
          return IBM.Data.DB2.DB2Type.LongVarBinary;                  
        }
      }
    }        
    // Non-LONG names carrying a BIT marker are sorted by their leading word into fixed-length or
    // varying binary.
    if (type.IndexOf("BIT")!=-1)
    {       
      // The varying spellings are excluded from this test so that a name starting with one of them
      // is always left to the VarBinary branch.
      if ((type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER)) && !type.StartsWith(SQL_TYPE_CHAR_VARYING) && !type.StartsWith(SQL_TYPE_CHAR2_VARYING))
      {
        return IBM.Data.DB2.DB2Type.Binary;                  
      }
      else if (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) || type.StartsWith(SQL_TYPE_CHAR2_VARYING)) 
      {
        return IBM.Data.DB2.DB2Type.VarBinary;                  
      }
    }
    // Anything not recognized, including a BIT name with no character prefix, becomes Char.
    return IBM.Data.DB2.DB2Type.Char;                  
  }//_GetDB2DtypeToIBMDataDB2Dtype

  //-----------------------------------------------------
  // _GetDB2TypeFromIBMDataDB2DtypeEnum
  //-----------------------------------------------------
  /// <summary>
  /// Function to get the database type for the given provider type
  /// </summary>
  /// <param name="type">Provider type enum value</param>
  /// <returns>Database type</returns>
  public override string _GetDB2TypeFromIBMDataDB2DtypeEnum(System.Enum type)
  {
    // The enum value is converted through its member name so the switch can use DB2Type constants
    // for any System.Enum argument. A numeric value with no DB2Type member gives a null name, and
    // Enum.Parse then throws ArgumentNullException.
    string typeName=Enum.GetName(typeof(IBM.Data.DB2.DB2Type), type);
    IBM.Data.DB2.DB2Type db2Type=(IBM.Data.DB2.DB2Type)Enum.Parse(typeof(IBM.Data.DB2.DB2Type), typeName);
    switch (db2Type)
    {
      case IBM.Data.DB2.DB2Type.SmallInt:
        return SQL_TYPE_SMALLINIT;
      case IBM.Data.DB2.DB2Type.Integer:
        return SQL_TYPE_INTEGER;
      case IBM.Data.DB2.DB2Type.BigInt:
        return SQL_TYPE_BIGINT;
      case IBM.Data.DB2.DB2Type.Real:
        return SQL_TYPE_REAL;
      case IBM.Data.DB2.DB2Type.Double:
        return SQL_TYPE_DOUBLE;
      case IBM.Data.DB2.DB2Type.Float:
        return SQL_TYPE_FLOAT;
      case IBM.Data.DB2.DB2Type.Decimal:
      case IBM.Data.DB2.DB2Type.Numeric:
        // Decimal and Numeric both become DECIMAL, so DEC, which maps to Numeric, comes back as
        // DECIMAL after a round trip.
        return SQL_TYPE_DECIMAL;
      case IBM.Data.DB2.DB2Type.Date:
        return SQL_TYPE_DATE;
      case IBM.Data.DB2.DB2Type.Time:
        return SQL_TYPE_TIME;
      case IBM.Data.DB2.DB2Type.Timestamp:
        return SQL_TYPE_TIMESTAMP;
      case IBM.Data.DB2.DB2Type.Char:
        return SQL_TYPE_CHAR;
      case IBM.Data.DB2.DB2Type.VarChar:
        return SQL_TYPE_VARCHAR;
      case IBM.Data.DB2.DB2Type.LongVarChar:
        return SQL_TYPE_LONGVARCHAR;
      case IBM.Data.DB2.DB2Type.Binary:
        return SQL_TYPE_BINARY;
      case IBM.Data.DB2.DB2Type.VarBinary:
        return SQL_TYPE_VARBINARY;
      case IBM.Data.DB2.DB2Type.LongVarBinary:
        return SQL_TYPE_LONGVARBINARY;
      case IBM.Data.DB2.DB2Type.Graphic:
        return SQL_TYPE_GRAPHIC;
      case IBM.Data.DB2.DB2Type.VarGraphic:
        return SQL_TYPE_VARGRAPHIC;
      case IBM.Data.DB2.DB2Type.LongVarGraphic:
        return SQL_TYPE_LONGVARGRAPHIC;
      case IBM.Data.DB2.DB2Type.Clob:
        return SQL_TYPE_CLOB;
      case IBM.Data.DB2.DB2Type.Blob:
        return SQL_TYPE_BLOB;
      case IBM.Data.DB2.DB2Type.DbClob:
        return SQL_TYPE_DBCLOB;
      case IBM.Data.DB2.DB2Type.Datalink:
        return SQL_TYPE_DATALINK;
      case IBM.Data.DB2.DB2Type.RowId:
        return SQL_TYPE_ROWID;
      case IBM.Data.DB2.DB2Type.Xml:
        return SQL_TYPE_XML;
      case IBM.Data.DB2.DB2Type.Real370:
        // Real370 shares the REAL name with Real, so the reverse mapping cannot tell the two
        // members apart.
        return SQL_TYPE_REAL;
      case IBM.Data.DB2.DB2Type.DecimalFloat:
        return SQL_TYPE_DECFLOAT;
      case IBM.Data.DB2.DB2Type.DynArray:
        return SQL_TYPE_DYNARRAY;
      case IBM.Data.DB2.DB2Type.BigSerial:
        return SQL_TYPE_BIGSERIAL;
      case IBM.Data.DB2.DB2Type.BinaryXml:
        return SQL_TYPE_BINARYXML;
      case IBM.Data.DB2.DB2Type.TimeStampWithTimeZone:
        return SQL_TYPE_TIMESTAMP_WITH_TIMEZONE;
      case IBM.Data.DB2.DB2Type.Cursor:
        return SQL_TYPE_CURSOR;
      case IBM.Data.DB2.DB2Type.Serial:
        return SQL_TYPE_SERIAL;
      case IBM.Data.DB2.DB2Type.Int8:
        return SQL_TYPE_INT8;
      case IBM.Data.DB2.DB2Type.Serial8:
        return SQL_TYPE_SERIAL8;
      case IBM.Data.DB2.DB2Type.Money:
        return SQL_TYPE_MONEY;
      case IBM.Data.DB2.DB2Type.DateTime:
        return SQL_TYPE_DATETIME;
      case IBM.Data.DB2.DB2Type.Text:
        return SQL_TYPE_TEXT;
      case IBM.Data.DB2.DB2Type.Byte:
        return SQL_TYPE_BYTE;
      case IBM.Data.DB2.DB2Type.SmallFloat:
        return SQL_TYPE_SMALLFLOAT;
      case IBM.Data.DB2.DB2Type.NChar:
        return SQL_TYPE_NCHAR;
      case IBM.Data.DB2.DB2Type.NVarChar:
        return SQL_TYPE_NVARCHAR;
      case IBM.Data.DB2.DB2Type.Boolean:
        return SQL_TYPE_BOOLEAN;
      default:
        // Any DB2Type member not listed above becomes VARCHAR.
        return SQL_TYPE_VARCHAR;
    }
  }//_GetDB2TypeFromIBMDataDB2DtypeEnum

  //-----------------------------------------------------
  // _GetIBMDataDB2EquivalentDtype
  //-----------------------------------------------------
  /// <summary>
  /// Function to get the name of the equivalent provider type
  /// </summary>
  /// <param name="type">Type to be matched</param>
  /// <returns>Provider type name</returns>
  public override string _GetIBMDataDB2EquivalentDtype(string type)
  {
    // Unlike _GetIBMDataDB2EquivalentDtypeEnum, the argument is not trimmed or upper-cased, so it
    // must already match a constant exactly. Exact matches return the fully qualified member text.
    if (type.Equals(SQL_TYPE_BIGINT))
    {
      return "IBM.Data.DB2.DB2Type.BigInt";
    }
    else  if (type.Equals(SQL_TYPE_INTEGER))
    {
      return "IBM.Data.DB2.DB2Type.Integer";
    }
    else  if (type.Equals(SQL_TYPE_INT))
    {
      return "IBM.Data.DB2.DB2Type.Integer";
    }
    else  if (type.Equals(SQL_TYPE_CLOB))
    {
      return "IBM.Data.DB2.DB2Type.Clob";
    }
    else  if (type.Equals(SQL_TYPE_BLOB))
    {
      return "IBM.Data.DB2.DB2Type.Blob";
    }
    else  if (type.Equals(SQL_TYPE_DBCLOB))
    {
      return "IBM.Data.DB2.DB2Type.DbClob";
    }
    else  if (type.Equals(SQL_TYPE_SMALLINIT))
    {
      return "IBM.Data.DB2.DB2Type.SmallInt";
    }
    else  if (type.Equals(SQL_TYPE_CHARACTER))
    {
      return "IBM.Data.DB2.DB2Type.Char";
    }
    else  if (type.Equals(SQL_TYPE_CHAR))
    {
      return "IBM.Data.DB2.DB2Type.Char";
    }
    else  if (type.Equals(SQL_TYPE_VARCHAR))
    {
      return "IBM.Data.DB2.DB2Type.VarChar";
    }
    else  if (type.Equals(SQL_TYPE_CHAR_VARYING))
    {
      return "IBM.Data.DB2.DB2Type.VarChar";
    }
    else  if (type.Equals(SQL_TYPE_CHAR2_VARYING))
    {
      return "IBM.Data.DB2.DB2Type.VarChar";
    }
    else  if (type.Equals(SQL_TYPE_LONGVARCHAR))
    {
      return "IBM.Data.DB2.DB2Type.LongVarChar";
    }
    else  if (type.Equals(SQL_TYPE_GRAPHIC))
    {
      return "IBM.Data.DB2.DB2Type.Graphic";
    }
    else  if (type.Equals(SQL_TYPE_VARGRAPHIC))
    {
      return "IBM.Data.DB2.DB2Type.VarGraphic";
    }
    else  if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
    {
      return "IBM.Data.DB2.DB2Type.LongVarGraphic";
    }
    else  if (type.Equals(SQL_TYPE_DECIMAL))
    {
      return "IBM.Data.DB2.DB2Type.Decimal";
    }
    else  if (type.Equals(SQL_TYPE_DEC))
    {
      // DEC gives the Numeric member text, mirroring the enum version.
      return "IBM.Data.DB2.DB2Type.Numeric";
    }
    else  if (type.Equals(SQL_TYPE_FLOAT))
    {
      return "IBM.Data.DB2.DB2Type.Float";
    }
    else  if (type.Equals(SQL_TYPE_DATE))
    {
      return "IBM.Data.DB2.DB2Type.Date";
    }
    else  if (type.Equals(SQL_TYPE_TIME))
    {
      return "IBM.Data.DB2.DB2Type.Time";
    }
    else  if ((type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP)))
    {
      return "IBM.Data.DB2.DB2Type.Timestamp";
    }
    else  if (type.Equals(SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
    {
      return "IBM.Data.DB2.DB2Type.TimeStampWithTimeZone";
    }
    else if (type.Equals(SQL_TYPE_REAL))
    {
      return "IBM.Data.DB2.DB2Type.Real";
    }
    else if (type.Equals(SQL_TYPE_DOUBLE))
    {
      return "IBM.Data.DB2.DB2Type.Double";
    }
    else  if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
    {
      return "IBM.Data.DB2.DB2Type.Double";
    }
    else  if (type.Equals(SQL_TYPE_ROWID))
    {
      return "IBM.Data.DB2.DB2Type.RowId";
    }
    else  if (type.Equals(SQL_TYPE_BINARY))
    {
      // BINARY and VARBINARY are matched by name here, besides the BIT-based fallback further
      // down.
      return "IBM.Data.DB2.DB2Type.Binary";
    }
    else  if (type.Equals(SQL_TYPE_VARBINARY))
    {
      return "IBM.Data.DB2.DB2Type.VarBinary";
    }
    if (type.StartsWith("LONG"))
    {
      if (type.IndexOf("BIT")==-1)
      {
        if (type.IndexOf(SQL_TYPE_VARCHAR)!=-1 || type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
        {
          // The composite-name fallbacks return bare member names such as "LongVarChar" without
          // the namespace prefix, so callers receive two different text forms.
          return "LongVarChar";
        }
        if (type.IndexOf(SQL_TYPE_VARGRAPHIC)!=-1)
        {
          return "LongVarGraphic";
        }
      }
      else
      {
        if (type.IndexOf(SQL_TYPE_VARCHAR)!=-1 || type.IndexOf(SQL_TYPE_CHAR_VARYING)!=-1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING)!=-1)
        {
          return "LongVarBinary";
        }
      }
    }
    if (type.IndexOf("BIT")!=-1)
    {
      if (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))
      {
        // A BIT name starting with CHARACTER or CHAR is taken as fixed-length binary before the
        // varying test runs.
        return "Binary";
      }
      else if (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) || type.StartsWith(SQL_TYPE_CHAR2_VARYING))
      {
        return "VarBinary";
      }
    }
    // Unmatched names give null, whereas the enum variant defaults to Char.
    return null;
  }//_GetIBMDataDB2EquivalentDtype

  //-----------------------------------------------------
  // _GetDB2EquivalentType
  //-----------------------------------------------------
  /// <summary>
  /// Function to get the database type for an OLE DB type name
  /// </summary>
  /// <param name="dtype">OLE DB type name</param>
  /// <returns>Database type</returns>
  public override string _GetDB2EquivalentType(string dtype)
  {
    // The OLE DB name is upper-cased but not trimmed, so "dbtype_i4" becomes "DBTYPE_I4" and
    // yields INTEGER, while " DBTYPE_I4" falls through to VARCHAR.
    dtype=dtype.ToUpperInvariant();
    if (dtype.Equals("DBTYPE_I2"))
    {
      return SQL_TYPE_SMALLINIT;
    }
    else if (dtype.Equals("DBTYPE_I4"))
    {
      return SQL_TYPE_INTEGER;
    }
    else if (dtype.Equals("DBTYPE_I8"))
    {
      return SQL_TYPE_BIGINT;
    }
    else if (dtype.Equals("DBTYPE_R4"))
    {
      return SQL_TYPE_REAL;
    }
    else if (dtype.Equals("DBTYPE_R8"))
    {
      return SQL_TYPE_DOUBLE;
    }
    else if (dtype.Equals("DBTYPE_NUMERIC"))
    {
      return SQL_TYPE_DECIMAL;
    }
    else if (dtype.Equals("DBTYPE_DBDATE"))
    {
      return SQL_TYPE_DATE;
    }
    else if (dtype.Equals("DBTYPE_DBTIME"))
    {
      return SQL_TYPE_TIME;
    }
    else if (dtype.Equals("DBTYPE_DBTIMESTAMP"))
    {
      return SQL_TYPE_TIMESTAMP;
    }
    else if (dtype.Equals("DBTYPE_DBTIMESTAMPWITHTIMEZONE"))
    {
      return SQL_TYPE_TIMESTAMP_WITH_TIMEZONE;
    }
    else if (dtype.Equals("DBTYPE_BYTES"))
    {
      // Byte strings map to CHARACTER and wide strings to GRAPHIC.
      return SQL_TYPE_CHARACTER;
    }
    else if (dtype.Equals("DBTYPE_WSTR"))
    {
      return SQL_TYPE_GRAPHIC;
    }
    // Every other OLE DB name becomes VARCHAR.
    return SQL_TYPE_VARCHAR;
  }//_GetDB2EquivalentType

  //-----------------------------------------------------
  // ToEncodingSchemaString
  //-----------------------------------------------------
  /// <summary>
  /// Function to convert the encoding schema to a string
  /// </summary>
  /// <returns>Encoding string</returns>
  public override string ToEncodingSchemaString()
  {
    // The default encoding is checked first, then ASCII, then EBCDIC. If both ASCII and EBCDIC
    // were set, ASCII would win.
    if (DefaultSchema)
    {
      return ENCODING_DEFAULT;
    }
    if (ASCIISchema)
    {
      return ENCODING_ASCII;
    }
    if (EBCDICSchema)
    {
      return ENCODING_EBCDIC;
    }
    return null;
  }//ToEncodingSchemaString

  //-----------------------------------------------------
  // CopyAllAttributes
  //-----------------------------------------------------
  /// <summary>
  /// Function to copy all attributes to the given data type
  /// </summary>
  /// <param name="vsdt">Target data type</param>
  /// <returns>The target data type</returns>
  public override VSDataType CopyAllAttributes(VSDataType vsdt)
  {
    // Only VSDataTypeDB2 targets receive values; any other target is returned unchanged. The type
    // name and TypeStringUnits are not copied, so the target keeps its own Type.
    VSDataTypeDB2 dt=vsdt as VSDataTypeDB2;
    if (dt!=null)
    {
      dt.ASCIISchema=ASCIISchema;
      dt.CCSID=CCSID;
      dt.CCSIDLength=CCSIDLength;
      dt.DefaultSchema=DefaultSchema;
      dt.DefaultValue=DefaultValue;
      dt.EBCDICSchema=EBCDICSchema;
      dt.DataTypeSchema=DataTypeSchema;
      dt.ForBitData=ForBitData;
      dt.ForMixedData=ForMixedData;
      dt.ForSBCSData=ForSBCSData;
      dt.Length=Length;
      dt.NoCharSubType=NoCharSubType;
      dt.Precision=Precision;
      dt.Scale=Scale;
      dt.Unit=Unit;
    }
    // Returns the same object that was passed in, so calls can be chained.
    return vsdt;
  }//CopyAllAttributes
  
  //-----------------------------------------------------
  // _CheckForBitDataExistence
  //-----------------------------------------------------
  /// <summary>
  /// Function to check for the existence of FOR BIT DATA
  /// </summary>
  /// <param name="dNode">XML node</param>
  /// <returns>true or false</returns>
  public override bool _CheckForBitDataExistence(System.Xml.XmlNode dNode)
  {
    // -1 marks "no code page read". A node without a CODEPAGE child skips the check and yields
    // false.
    int codepage=-1;
    if (dNode.SelectSingleNode("CODEPAGE")!=null)
    {
      try
      {
        // The helper's result is parsed as an integer. Any parse failure makes the node count as
        // not bit data instead of throwing.
        codepage=int.Parse(Utilities.GetChildNodeToInt(dNode,"CODEPAGE"));
      }
      catch (Exception)
      {
        codepage=-1;
        return false;
      }
      
      // Bit data is reported only for code page 0 combined with a TYPESCHEMA of SYSIBM. The schema
      // is trimmed and compared case-insensitively, so " sysibm " qualifies; a code page of 0
      // under any other schema does not.
      if (codepage==0)
      {
        string schema=Utilities.GetChildNodeToString(dNode,"TYPESCHEMA");        
        if (schema!=null && schema.Trim().ToUpperInvariant().Equals("SYSIBM"))
        {
          return true;
        }
      }
    }
    return false;
  }//CheckForBitDataExistence
  
  //-----------------------------------------------------
  // _initialize
  //-----------------------------------------------------
  /// <summary>
  /// Function to initialize
  /// </summary>
  /// <param name="dNode">XML node</param>
  /// <param name="dt">data type</param>
  /// <returns>VSDataTypeDB2</returns>
  private VSDataTypeDB2 _initialize(System.Xml.XmlNode dNode, VSDataTypeDB2 dt)
  {
    if (dNode.SelectSingleNode("LENGTH") != null) 
    {
      dt.Length=int.Parse(Utilities.GetChildNodeToString(dNode,"LENGTH"));      
    }
    if (dNode.SelectSingleNode("PRECISION") != null) 
    {
      dt.m_precision=int.Parse(Utilities.GetChildNodeToString(dNode,"PRECISION"));      
    }
    if (dNode.SelectSingleNode("SCALE")!=null) 
    {
      dt.m_scale=int.Parse(Utilities.GetChildNodeToString(dNode,"SCALE"));      
    }
    if (dNode.SelectSingleNode("UNIT")!=null) 
    {
      dt.m_unit=Utilities.GetChildNodeToString(dNode,"UNIT");      
    }
    if (dNode.SelectSingleNode("FOR_BIT_DATA")!=null) 
    {
      dt.ForBitData=bool.Parse(Utilities.GetChildNodeToBool(dNode,"FOR_BIT_DATA"));      
    }
    else
    {      
      dt.ForBitData=CheckForBitDataExistence(dNode);
    }
    if (dNode.SelectSingleNode("FOR_SBCS_DATA")!=null) 
    {
      dt.ForSBCSData=bool.Parse(Utilities.GetChildNodeToBool(dNode,"FOR_SBCS_DATA"));      
    }
    if (dNode.SelectSingleNode("FOR_MIXED_DATA")!=null) 
    {
      dt.ForMixedData=bool.Parse(Utilities.GetChildNodeToBool(dNode,"FOR_MIXED_DATA"));      
    }
    if (dNode.SelectSingleNode("EBCDIC_SCHEMA")!=null) 
    {
      dt.EBCDICSchema=bool.Parse(Utilities.GetChildNodeToBool(dNode,"EBCDIC_SCHEMA"));      
    }
    if (dNode.SelectSingleNode("ASCII_SCHEMA")!=null) 
    {
      dt.ASCIISchema=bool.Parse(Utilities.GetChildNodeToBool(dNode,"ASCII_SCHEMA"));      
    }
    if (dNode.SelectSingleNode("DATA_TYPE_SCHEMA")!=null) 
    {
      dt.DataTypeSchema=Utilities.GetChildNodeToString(dNode,"DATA_TYPE_SCHEMA");      
    }
    if (dNode.SelectSingleNode("CCSID")!=null) 
    {
      dt.CCSID=bool.Parse(Utilities.GetChildNodeToBool(dNode,"CCSID"));      
    }
    if (dNode.SelectSingleNode("CCSID_LENGTH")!=null) 
    {
      dt.CCSIDLength=int.Parse(Utilities.GetChildNodeToInt(dNode,"CCSID_LENGTH"));      
    }
    if (dt.Type.Equals(SQL_TYPE_DECIMAL) || dt.Type.Equals(SQL_TYPE_FLOAT))
    {
      dt.m_precision = dt.Length;
      if (dNode.SelectSingleNode("PRECISION")!=null) 
      {
        dt.m_precision=int.Parse(Utilities.GetChildNodeToString(dNode,"PRECISION"));      
      }
    }
    return dt;
  }//_initialize

  //-----------------------------------------------------
  // ToXML
  //-----------------------------------------------------
  /// <summary>
  /// Function to convert attributes to XML
  /// </summary>
  /// <param name="root">XML node</param>
  public override void ToXML(System.Xml.XmlNode root)
  {
    System.Xml.XmlNode dataTypeNode;      
    // Nodes are created through root.OwnerDocument, so root must be a node inside a document. For
    // an XmlDocument itself OwnerDocument is null and this line throws.
    System.Xml.XmlNode dataTypeSpecificsNode= root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"DB2_DATA_TYPE_SPECIFICS","");    
    // The container element is attached to root first, and every attribute element below becomes
    // its child.
    root.AppendChild(dataTypeSpecificsNode);

    //type
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"TYPENAME","");               
    // The element order here matches GetXML, so both outputs have the same shape.
    dataTypeNode.InnerText=Type;      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);

    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"LENGTH","");               
    dataTypeNode.InnerText=m_length.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
        
    //precision
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"PRECISION","");               
    dataTypeNode.InnerText=m_precision.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
    
    //scale
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"SCALE","");               
    dataTypeNode.InnerText=m_scale.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
    
    // UNIT is written only when set, so a reader must treat a missing UNIT element as a null unit.
    if (m_unit!=null)
    {
      //unit
      dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"UNIT","");               
      dataTypeNode.InnerText=m_unit.ToString();      
      dataTypeSpecificsNode.AppendChild(dataTypeNode);
    }

    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"FOR_BIT_DATA","");               
    // bool.ToString writes "True" or "False", text that bool.Parse reads back.
    dataTypeNode.InnerText=ForBitData.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
    
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"FOR_SBCS_DATA","");               
    dataTypeNode.InnerText=ForSBCSData.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);

    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"FOR_MIXED_DATA","");               
    dataTypeNode.InnerText=ForMixedData.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
        
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"EBCDIC_SCHEMA","");               
    dataTypeNode.InnerText=EBCDICSchema.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
        
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"ASCII_SCHEMA","");               
    dataTypeNode.InnerText=ASCIISchema.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
        
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"DATA_TYPE_SCHEMA","");               
    // The schema text is written as stored, that is, after the FormatUserIdentifier conversion
    // done by the DataTypeSchema setter.
    dataTypeNode.InnerText=DataTypeSchema;      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
        
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"CCSID","");               
    dataTypeNode.InnerText=CCSID.ToString();
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
        
    dataTypeNode=root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element,"CCSID_LENGTH","");               
    dataTypeNode.InnerText=CCSIDLength.ToString();      
    dataTypeSpecificsNode.AppendChild(dataTypeNode);
  }//ToXML
  
  //-----------------------------------------------------
  // GetXML
  //-----------------------------------------------------
  /// <summary>
  /// Function to getXML form of attributes
  /// </summary>
  /// <param name="writer">XMLWriter</param>
  public override void GetXML(System.Xml.XmlTextWriter writer)
  {
    //type
    writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");
    // Writes the same elements in the same order as ToXML, through a streaming writer. The caller
    // supplies the surrounding document and the writer's position.
    writer.WriteElementString("TYPENAME",Type);
    writer.WriteElementString("LENGTH",m_length.ToString());    
    writer.WriteElementString("PRECISION",m_precision.ToString());    
    writer.WriteElementString("SCALE",m_scale.ToString());    
    if (m_unit!=null)
    {
      writer.WriteElementString("UNIT",m_unit.ToString());    
    }
    writer.WriteElementString("FOR_BIT_DATA",ForBitData.ToString());    
    writer.WriteElementString("FOR_SBCS_DATA",ForSBCSData.ToString());    
    writer.WriteElementString("FOR_MIXED_DATA",ForMixedData.ToString());    
    writer.WriteElementString("EBCDIC_SCHEMA",EBCDICSchema.ToString());    
    writer.WriteElementString("ASCII_SCHEMA",ASCIISchema.ToString());    
    writer.WriteElementString("DATA_TYPE_SCHEMA",DataTypeSchema);    
    writer.WriteElementString("CCSID",CCSID.ToString());    
    writer.WriteElementString("CCSID_LENGTH",CCSIDLength.ToString());    
        
    // Closes DB2_DATA_TYPE_SPECIFICS, so the writer ends at the same nesting depth it had on
    // entry.
    writer.WriteEndElement();
  }//GetXML
  
  //-----------------------------------------------------
  // StringToEncodingSchema
  //-----------------------------------------------------
  /// <summary>
  /// Function to convert a string to encoding schema
  /// </summary>
  /// <param name="encoding">Encoding string</param>
  public override void StringToEncodingSchema(string encoding)
  {            
    // Comparison is exact and case-sensitive against the encoding constants, and a null argument
    // throws. The first match returns, so only one schema setter runs per call.
    if (encoding.Equals(ENCODING_ASCII))
    {
      ASCIISchema=true;      
      return;
    }
    if (encoding.Equals(ENCODING_EBCDIC))
    {
      EBCDICSchema=true;      
      return;
    }
    // Any unrecognized text, including an empty string, selects the default schema.
    DefaultSchema=true;      
  }//StringToEncodingSchema
  
  //-----------------------------------------------------
  // ConvertValue
  //-----------------------------------------------------
  /// <summary>
  /// Function to convert value of the string to valid type
  /// </summary>
  /// <param name="val">Value to convert</param>
  /// <returns>Object of the same or equivalent type</returns>
  public override Object ConvertValue(string val)
  {
    // No parsing is done at this level: the input string is handed back as the value.
    return val;
  }//ConvertValue

  //-----------------------------------------------------
  // ConvertToString
  //-----------------------------------------------------
  /// <summary>
  /// Function to convert the value from DB2 format to backend format
  /// </summary>
  /// <param name="dbParam">param to match</param>
  /// <returns>Converted value</returns>
  public override string ConvertToString(System.Data.Common.DbParameter dbParam)
  {    
    DB2Parameter param=dbParam as DB2Parameter;
    // A missing or database-null value is reported as a null string instead of the text of DBNull.
    if (param.Value == null || param.Value.Equals(System.DBNull.Value))
    {
      return null;
    }
    try
    {
      // Convert.ToString formats with the current culture, so a decimal 1.5 becomes "1,5" under a
      // culture that uses a comma as decimal separator.
      return Convert.ToString(param.Value);
    }
    catch (Exception )
    {
      // Any conversion failure is reported as null, the same result as a missing value.
      return null;
    }
  }//ConvertToString
  
  //------------------------------------------------
  // ToCharSubTypeString 
  //------------------------------------------------
  /// <summary>
  /// Function to convert flags to string
  /// </summary>
  /// <returns></returns>
  public override string ToCharSubTypeString()
  {
    // Only one sub-type is reported, in the order bit, SBCS, mixed, then CCSID. When none applies
    // the no-subtype constant is returned.
    if (ForBitData)
    {
      return CHAR_FOR_BIT_DATA;      
    }
    if (ForSBCSData)
    {
      return CHAR_FOR_SBCS_DATA;      
    }
    if (ForMixedData)
    {
      return CHAR_FOR_MIXED_DATA;      
    }
    if (CCSID)
    {
      return CCSID_CHAR_SUBTYPE;      
    }
    return CHAR_NO_SUBTYPE;
  }//ToCharSubTypeString
  
  //------------------------------------------------
  // StringToCharSubType
  //------------------------------------------------
  /// <summary>
  /// Function to convert a string to flags
  /// </summary>
  /// <param name="subType">subType to match</param>
  public override void StringToCharSubType(string subType)
  {
    // Exact, case-sensitive comparison with the sub-type constants; a null argument throws. Each
    // branch sets a single flag and returns.
    if (subType.Equals(CHAR_FOR_BIT_DATA))
    {      
      ForBitData=true;
      return;      
    }
    else if (subType.Equals(CHAR_FOR_SBCS_DATA))
    {      
      ForSBCSData=true;
      return;      
    }
    else if (subType.Equals(CHAR_FOR_MIXED_DATA))
    {      
      ForMixedData=true;
      return;      
    }
    else if (subType.Equals(CCSID_CHAR_SUBTYPE))
    {      
      CCSID=true;
      return;      
    }
    else
    {
      // Any other text is treated as no sub-type. That setter clears all three data flags and the
      // CCSID flag.
      NoCharSubType=true;
      return;      
    }
  }//StringToCharSubType

  //------------------------------------------------
  // internalInitialization
  //------------------------------------------------
  /// <summary>
  /// Function to initialize internal attributes
  /// </summary>
  /// <param name="type">Type to set</param>
  private void internalInitialization(string type)
  {    
    // The shared helper instance is created on first construction. Creating it runs this method
    // again, and the creation flag stops the recursion.
    if (m_utility==null && !s_creatingUtility)
    {
      s_creatingUtility=true;
      try
      {
        m_utility=new VSDataTypeDB2();      
      }
      finally
      {
        // Cleared in a finally block so that, if the helper constructor throws, a later
        // construction tries again instead of never creating the helper.
        s_creatingUtility=false;
      }
    }
    if (type==null)
    {
      // Null becomes the default type, so every instance has a non-null Type.
      type=SQL_DEFAULT_TYPE;      
    }
    type=type.Trim().ToUpperInvariant();
    // Stored already normalized, so comparisons against the constants elsewhere, such as in
    // GetFormalDecl, need no further case handling.
    m_type=type;        
    
    // Numeric attributes start at 0, which keeps GetFormalDecl from printing a precision until one
    // is set.
    m_length=0;
    m_scale=0;
    m_precision=0;
    m_unit=null;    
    // The literal text NULL, so GetFormalDecl(…, true) produces a DEFAULT NULL clause for a new
    // instance.
    m_defaultValue="NULL";    
    // With no maximum set, ValidateLength accepts every length.
    m_maxLength=SQL_NOT_APPLICABLE;    
    m_CCSID=false;
    m_CCSIDLength=SQL_NOT_APPLICABLE;    
    // These two setters, when given true, clear the sub-type flags and the ASCII and EBCDIC flags,
    // leaving a plain type with the default encoding.
    NoCharSubType=true;
    DefaultSchema=true;        
    
    // Each instance gets its own lists, so changing one type's compatibility set does not affect
    // another instance.
    m_compatibleDataTypes=new SortedList();
    m_PromotionalDataTypes=new SortedList();
        
  }//internalInitialization  

  //-----------------------------------------------------
  // ReSetCompatibilityDataTypeList
  //-----------------------------------------------------
  /// <summary>
  /// Function to reset compatible data types
  /// </summary>
  /// <returns>SortedList of data types</returns>
  public override SortedList ReSetCompatibilityDataTypeList()
  {
    // The list is cleared in place and the same object is returned, so references already obtained
    // through CompatibleDataTypes see it empty.
    m_compatibleDataTypes.Clear();
    return m_compatibleDataTypes;
  }//ReSetCompatibilityDataTypeList
  
  //-----------------------------------------------------
  // ReSetPromotionalDataTypeList
  //-----------------------------------------------------
  /// <summary>
  /// Function to reset promotional data types
  /// </summary>
  /// <returns>SortedList of data types</returns>
  public override SortedList ReSetPromotionalDataTypeList()
  {
    // Cleared in place like the compatibility list; earlier references from PromotionalDataTypes
    // stay valid and see the empty list.
    m_PromotionalDataTypes.Clear();
    return m_PromotionalDataTypes;
  }//ReSetCompatibilityDataTypeList

  //-----------------------------------------------------
  // NormalizeToAllDataTypes
  //-----------------------------------------------------
  /// <summary>
  /// Function to internally creat all datatypes
  /// </summary>
  /// <param name="s">SortedList to reference with</param>
  /// <returns>SortedList of data types</returns>

  private SortedList NormalizeToAllDataTypes(SortedList s)
  {
    // Clears the given list and refills it in place with 19 type names, each used as both key and
    // value. Unlike _GetAllInstancesOfTheDataTypesAsArray the values are names, not instances, and
    // BLOB is present while FLOAT is not.
    s.Clear();
    s.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);              
    s.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);              
    s.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);              
    s.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE);              
    s.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT);              
    s.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);              
    s.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);              
    s.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);              
    s.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);              
    s.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);              
    s.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);              
    s.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);              
    s.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);              
    s.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);                              
    s.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);                              
    s.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);              
    s.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);              
    s.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);              
    s.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);                          
    // Returns the same list object, so reassigning the field keeps any references callers already
    // hold.
    return s;    
  }
  //-----------------------------------------------------  
  // MakeTheDtypeCompatibleWithAll()
  //-----------------------------------------------------
  /// <summary>
  /// Function to make data type compatible with all
  /// </summary>
  /// <returns>SortedList of data types</returns>
  //-----------------------------------------------------  
  public override SortedList MakeTheDtypeCompatibleWithAll()
  {
    // After this call the compatibility list holds all 19 names, whatever it contained before.
    m_compatibleDataTypes=NormalizeToAllDataTypes(m_compatibleDataTypes);
    return m_compatibleDataTypes;
  }//MakeTheDtypeCompatibleWithAll
  
  //-----------------------------------------------------
  // MakeTheDtypePromotableToAll
  //-----------------------------------------------------
  /// <summary>
  /// Function to make data type promotable to all
  /// </summary>
  /// <returns>SortedList of data types</returns>
  public override SortedList MakeTheDtypePromotableToAll()
  {
    // Fills the promotional list with the same 19 names as the compatibility list.
    m_PromotionalDataTypes=NormalizeToAllDataTypes(m_PromotionalDataTypes);
    return m_PromotionalDataTypes;
  }//MakeTheDtypePromotableToAll  
  #endregion //public functions

  #region public properties
  //-------------------------------------------
  // CompatibleDataTypes
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the Compatible Data Types
  /// </summary>
  public override SortedList CompatibleDataTypes
  {    
    // Returns the live list; clearing or refilling it through the methods above is visible to any
    // caller holding it.
    get { return m_compatibleDataTypes; }
  }//CompatibleDataTypes
  
  //-------------------------------------------
  // DisplayID
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the Display ID
  /// </summary>
  public override string DisplayID
  {    
    // The display identifier is the normalized type name, for example "VARCHAR".
    get { return Type; }
  }//DisplayID
    
  //-------------------------------------------
  // PromotionalDataTypes
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the Promotional Data Types
  /// </summary>
  public override SortedList PromotionalDataTypes
  {    
    get { return m_PromotionalDataTypes; }
  }//PromotionalDataTypes

  //-------------------------------------------
  // CCSID
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the ccsid
  /// </summary>
  public override bool CCSID
  {    
    get { return m_CCSID; }
    set { m_CCSID=false; }
  }//CCSID
  
  //-------------------------------------------
  // CCSIDLength
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the ccsid length
  /// </summary>
  public override int CCSIDLength
  {    
    get { return m_CCSIDLength; }
    set { m_CCSIDLength=SQL_NOT_APPLICABLE; }
  }//CCSIDLength
  
  //-------------------------------------------
  // ValidateLength
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the validate length
  /// </summary>
  public override bool ValidateLength(int length)
  {
    // SQL_NOT_APPLICABLE means no limit, so every length is accepted.
    if (m_maxLength==SQL_NOT_APPLICABLE)
    {
      return true;
    }

    // The bound is inclusive: with a maximum of 254, a length of 254 passes and 255 fails.
    return (length<=m_maxLength);
  }//ValidateLength
  
  //-------------------------------------------
  // Type
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the type
  /// </summary>
  public override string Type
  {    
    // Read-only; the name is fixed by the constructor argument via internalInitialization.
    get { return m_type; }
  }//Type

  //-------------------------------------------
  // GetFormalDecl
  //-------------------------------------------
  /// <summary>
  /// Function to get the formal declaration of the type
  /// </summary>
  public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
  {
    // Builds declaration text from the type name. Scale is never included, and precision is added
    // only when it is above 0 and excludeExtra is false.
    string retString ="";
    retString +=Type;
    if (Precision>0 && !excludeExtra)
    {
        // Three spellings of timestamp with time zone are recognized. The upper-casing in the
        // second test affects only that comparison.
        if(Type.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE)
            || Type.ToUpperInvariant().Equals("TIMESTAMPWITHTIMEZONE")
            || Type.Equals("TIMESTZ"))
        {
            // The result is replaced rather than appended to, so precision 6 gives " TIMESTAMP (6)
            // WITH TIME ZONE" and the stored type name does not appear.
            retString = " TIMESTAMP (" + Precision + ") WITH TIME ZONE";
        }
        else
        {
            // Other types append the precision with padded parentheses: Type MYTYPE with Precision
            // 5 gives "MYTYPE ( 5 )".
            retString = retString + " ( " + Precision + " )";               
        }
    }
    if (includeDefValue)
    {
      // The default clause is tab-separated. A new instance with precision 0 gives the type name
      // followed by "\tDEFAULT\tNULL".
      retString+="\tDEFAULT\t"+DefaultValue;
    }
    return retString;
  }//GetFormalDecl

  //-------------------------------------------
  // Length
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the length
  /// </summary>
  public override int Length
  {
    get { return m_length; }
    set { m_length = value;}
  }//Length

/// <summary>
/// Gets or sets the TypeStringUnits.
/// </summary>
  public override string TypeStringUnits
  {
    // This value is not part of _AreTypesTheSame, CopyAllAttributes or the XML output, so it is
    // lost in a copy or a save.
    get{return this.m_typestringunits;}
    set{this.m_typestringunits = value;}
  }
  
  //-------------------------------------------
  // Scale
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the scale
  /// </summary>
  public override int Scale
  {
    get { return m_scale;}
    set { m_scale = value;}
  }//Scale

  //-------------------------------------------
  // Precision
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the precision
  /// </summary>
  public override int Precision
  {
    get { return m_precision;}
    set { m_precision = value;}
  }//Precision
  
  //-------------------------------------------
  // Unit
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the unit
  /// </summary>
  public override String Unit
  {
    get { return m_unit;}
    set { m_unit = value;}
  }//Unit
    
  //-------------------------------------------
  // DefaultValue
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the defaultValue
  /// </summary>
  public override string DefaultValue 
  {
    get { return m_defaultValue; }
    set { m_defaultValue = value;}
  }//DefaultValue
  
  //-------------------------------------------
  // DefaultSchema
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the default schema
  /// </summary>
  public override bool DefaultSchema
  {    
    get 
    {
      // True exactly when neither ASCII nor EBCDIC is set; it is derived from those flags and not
      // stored.
      if (!ASCIISchema && !EBCDICSchema)
      {
        return true;
      }
      return false;
    }
    set 
    {       
      // Only true has an effect: it clears both encoding flags. Assigning false leaves the flags
      // as they are.
      if (value)
      {    
        ASCIISchema=false;
        EBCDICSchema=false;
      }
    }
  }//DefaultSchema
  
  //-------------------------------------------
  // ASCIISchema
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the ASCIISchema
  /// </summary>
  public override bool ASCIISchema
  {    
    get { return m_ASCIISchema; }
    set { m_ASCIISchema=false; }
  }//ASCIISchema
  
  //-------------------------------------------
  // EBCDICSchema
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the EBCDICSchema
  /// </summary>
  public override bool EBCDICSchema
  {    
    get { return m_EBCDICSchema; }
    set { m_EBCDICSchema=false; }
  }//EBCDICSchema
  
  //-------------------------------------------
  // DataTypeSchema
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the Data type schema
  /// </summary>
  public override string DataTypeSchema
  {    
    get { return m_dataTypeSchema; }
    // The stored value is the result of Utilities.FormatUserIdentifier, not the raw input, and
    // that result is what gets serialized and compared.
    set { m_dataTypeSchema=Utilities.FormatUserIdentifier(value); }
  }//DataTypeSchema
  
  //-------------------------------------------
  // ForSBCSData
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the forSBCSData
  /// </summary>
  public override bool ForSBCSData 
  {
    get { return m_forSBCSData; }
    set { m_forSBCSData=false; }
  }//ForSBCSData
    
  //-------------------------------------------
  // ForMixedData
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the forMixedData 
  /// </summary>
  public override bool ForMixedData
  {
    get { return m_forMixedData; }
    set { m_forMixedData=false; }
  }//ForMixedData
  
  //-------------------------------------------
  // ForBitData
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the forBitData 
  /// </summary>
  public override bool ForBitData
  {
    get { return m_forBitData;}
    set { m_forBitData=false; }
  }//ForBitData
  
  //-------------------------------------------
  // NoCharSubType
  //-------------------------------------------
  /// <summary>
  /// Gets/Sets the NoCharSubType
  /// </summary>
  public override bool NoCharSubType
  {
    get 
    {
      // Derived from the three data flags only; the CCSID flag does not affect this getter.
      if (!m_forSBCSData && !m_forMixedData && !m_forBitData)
      {
        return true;
      }
      else
      {
        return false;
      }
    }
    set 
    {
      // True clears the four backing fields directly, CCSID included, without going through their
      // setters; false has no effect.
      if (value)
      {        
        m_forSBCSData=false;
        m_forMixedData=false;
        m_forBitData=false;
        m_CCSID=false;
      }
    }
  }//NoCharSubType
  
  //------------------------------------------
  // GetTheExtraDeclParts
  // (example: FOR BIT DATA etc.)
  //------------------------------------------
  /// <summary>
  /// Function to get extra decl parts
  /// </summary>
  /// <param name="excludeForBitData">exclude flag</param>
  /// <returns>String</returns>
  public override string GetTheExtraDeclParts(bool excludeForBitData)
  {
    // Starts as null and relies on string concatenation treating null as empty, so the method
    // returns null when no clause applies.
    string retValue=null;
    // Only one data clause is emitted, in the order bit, SBCS, mixed. When the bit flag is set,
    // excludeForBitData suppresses its text but the SBCS and mixed tests are still skipped.
    if (ForBitData)
    {
      if (!excludeForBitData)
      {
        retValue +=" FOR BIT DATA";
      }
    }
    else if (ForSBCSData)
    {
      retValue +=" FOR SBCS DATA";
    }
    else if (ForMixedData)
    {
      retValue +=" FOR MIXED DATA";
    }   
    // The encoding clause is chosen separately, in the order EBCDIC, ASCII, numeric CCSID. With
    // the bit and EBCDIC fields set and no exclusion the result is " FOR BIT DATA CCSID EBCDIC".
    if (EBCDICSchema)
    {
      retValue += " CCSID EBCDIC";
    }
    else if (ASCIISchema)
    {
      retValue += " CCSID ASCII";
    }
    else if (CCSID)
    {
      // The numeric form appends the stored CCSID length after the CCSID keyword.
      retValue =retValue+ " CCSID "+ CCSIDLength;
    }
    return retValue;
  }//GetTheExtraDeclParts
  
  //------------------------------------------
  // OnLengthMaxErrorCallBack
  //------------------------------------------
  /// <summary>
  /// Function to perform action on length max error
  /// </summary>
  private void OnLengthMaxErrorCallBack()
  {
    IBMVSNetEventArgs e  = new IBMVSNetEventArgs(this);
    e.EventDataObject=m_maxLength;            
    this.RaiseTheOnLengthMaxErrorLengthEvent(this, e);    
  }//OnLengthMaxErrorCallBack  
  #endregion //public properties
}//VSDataTypeDB2
}//end namespace
