/*
 * Models Informix column data types for the design tools on top of the DB2 data type base.
 * _ClassFactory turns a trimmed, uppercased SQL type name into a concrete type object, and
 * parallel lookup tables map the same names to .NET types, to .NET type names as strings, to
 * IfxType enum values and to IfxType names as strings, with one table mapping back from the enum.
 * _DotNetClassFactory and _GetAllInstancesOfTheDataTypesAsArray build sorted lists of candidate
 * server types keyed by SQL type name. Each instance adds four Informix attributes to the
 * inherited DB2 ones, and equality, attribute copying and both XML writers cover them. Every
 * constructor ends in preInitialize, which resets all attributes to their defaults.
 */
using System;
using System.Collections;
using System.Xml;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using System.Data;
using IBM.Data.Informix;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix 
{

    /// <summary>
    /// 
    /// Data type class associated to an Informix server;
    /// its data type definition is consistent with the
    /// creation of tables on that dbms
    /// </summary>
    public class VSDataTypeIfx : VSDataTypeDB2 
    {

    	/// <summary>
    	/// Backs ReserveForNVarchar. preInitialize sets it to 0, and the setter stores any int
    	/// without a range check.
    	/// </summary>
    	protected Int32 m_reserve;
	/// <summary>
	/// Backs StartIndexForSerial. preInitialize sets it to 1, not 0, so a fresh SERIAL-style type
	/// starts counting at 1.
	/// </summary>
	protected Int32 m_startIndex;
	/// <summary>
	/// Backs StorageForTextByte. It starts as an empty string, and the property setter stores the
	/// value after FormatUserIdentifier has reformatted it.
	/// </summary>
	protected String m_storage;
	/// <summary>
	/// Backs TimeQualifierForDateTime. It starts empty and, like the storage field, only reaches
	/// its stored form through FormatUserIdentifier when set through the property.
	/// </summary>
	protected String m_timeQualifier;

        /// <summary>
        /// Constructor
        /// </summary>
        public VSDataTypeIfx() : base()
	{
		// Passing null makes preInitialize fall back to SQL_DEFAULT_TYPE, so a default-constructed
		// instance always has a type name.
		preInitialize(null);
   	}

        /// <summary>
        /// The connection goes only to the base constructor, and the Informix defaults are then
        /// applied exactly as in the parameterless constructor.
        /// </summary>
        public VSDataTypeIfx(VSConnection vsConn) : base(vsConn)
	{
		preInitialize(null);
	}

	/// <summary>
	/// Used as the fallback result of _ClassFactory for names it does not recognise, so the
	/// instance keeps the caller's name as its type after normalisation.
	/// </summary>
	public VSDataTypeIfx(String type) : base()
	{
		// preInitialize trims and uppercases the name, so "  money " is stored as "MONEY".
		preInitialize(type);   	
	}
	/// <summary>
	/// Decides whether two types would give the same column definition. Two nulls count as the same
	/// and one null against one non-null does not. Otherwise the type name, the DB2 flags and
	/// schemas, the CCSID settings, unit, precision, length, scale and the four Informix attributes
	/// must all match. DefaultValue, DefaultSchema and NoCharSubType are not compared, so two types
	/// that differ only in those still count as the same.
	/// </summary>
	override public Boolean _AreTypesTheSame(VSDataType type1, VSDataType type2)
	{
		// This check has to come first because the combined expression below returns false as soon
		// as either side is null.
		if (type1 == null && type2 == null)
			return true;
		// The && chain stops at the first difference. Strings and flags are compared with Equals,
		// called on type1's values, while Unit and the numeric attributes use ==.
		return (type1 != null && type2 != null && type1.Type.Equals(type2.Type) &&
                        type1.ForBitData.Equals(type2.ForBitData) && 
                        type1.ForSBCSData.Equals(type2.ForSBCSData) && type1.ForMixedData.Equals(type2.ForMixedData) &&
                        type1.EBCDICSchema.Equals(type2.EBCDICSchema) && type1.ASCIISchema.Equals(type2.ASCIISchema) &&
			type1.DataTypeSchema.Equals(type2.DataTypeSchema) && type1.StorageForTextByte.Equals(type2.StorageForTextByte) &&
			type1.CCSID.Equals(type2.CCSID) && type1.CCSIDLength.Equals(type2.CCSIDLength) &&
			type1.Unit == type2.Unit && type1.TimeQualifierForDateTime.Equals(type2.TimeQualifierForDateTime) &&
			type1.ReserveForNVarchar == type2.ReserveForNVarchar && 
			type1.Precision == type2.Precision && type1.Length == type2.Length && type1.Scale == type2.Scale &&  
			type1.StartIndexForSerial == type2.StartIndexForSerial);

	}


	/// <summary>
	/// Returns the concrete type object for an SQL type name. The name is trimmed and uppercased,
	/// and null becomes SQL_DEFAULT_TYPE. The checks run in order and the first match returns a new
	/// object, so several aliases can lead to the same class. Any name that matches nothing becomes
	/// a plain VSDataTypeIfx carrying the normalised name. For example, " longvar " becomes
	/// "LONGVAR", which matches the literal check and yields an IBMDB2LongVarChar.
	/// </summary>
	override public VSDataType _ClassFactory(String type)
        {
            // Normalising here makes every comparison below case-insensitive and blind to
            // surrounding spaces. All the constants and literals compared below must therefore be
            // uppercase to ever match.
            if (type!=null)
            type = type.Trim().ToUpper();
            else 
            	type = VSDataType.SQL_DEFAULT_TYPE;
	    // Names shared with DB2 are served by the DB2 classes. Informix-only names such as
	    // LVARCHAR and the SERIAL family get Informix classes.
	    if (type.Equals(VSDataType.SQL_TYPE_ROWID))
		return new IBMDB2RowId();
	    if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
		return new IBMDB2SpecialUDT();
            if (type.Equals(VSDataType.SQL_TYPE_CHAR))
		return new IBMDB2Character();
            if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
		return new IBMDB2Character();
            if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
		return new IBMDB2VarChar();
            if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
		return new IBMDB2VarChar();
            if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
		return new IBMDB2VarChar();
            if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
		return new IBMIfxLVarchar();
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
		return new IBMDB2LongVarChar();
            // These literal spellings are accepted alongside the LONGVARCHAR constant. They catch
            // compact forms of the name that callers may pass in.
            if (type.Equals("LONGVAR"))
		return new IBMDB2LongVarChar();
            if (type.Equals("LONGVARCHAR"))
		return new IBMDB2LongVarChar();            
            // BINARY has no class of its own. It is a fixed character type with ForBitData
            // switched on, so a comparison through _AreTypesTheSame tells it apart from a plain
            // CHARACTER type.
            if (type.Equals(VSDataType.SQL_TYPE_BINARY))
                {
                    IBMDB2Character idc = new IBMDB2Character();
                    idc.ForBitData = true;
                    return idc;
                }
            if (type.Equals(VSDataType.SQL_TYPE_VARBINARY))
		return new IBMDB2Varbinary();
            // LONGVARBINARY is built the same way as BINARY: a long varchar object with ForBitData
            // set.
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARBINARY))
                {
                    IBMDB2LongVarChar ilvc = new IBMDB2LongVarChar();
                    ilvc.ForBitData = true;
                    return ilvc;
                }            
            if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
		return new IBMDB2Graphic();
            if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
		return new IBMDB2VarGraphic();
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
		return new IBMDB2LongVarGraphic();
            // Literal alias for the long vargraphic type, checked after the constant of the same
            // family.
            if (type.Equals("LONGVARGRAPHIC"))
		return new IBMDB2LongVarGraphic();            
            if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
		return new IBMDB2Decimal();
            if (type.Equals(VSDataType.SQL_TYPE_DEC))
		return new IBMDB2Decimal();
            if (type.Equals(VSDataType.SQL_TYPE_NUMERIC))
		return new IBMDB2Numeric();
            if (type.Equals(VSDataType.SQL_TYPE_INT))
		return new IBMDB2Integer();
            if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
		return new IBMDB2Integer();
            if (type.Equals(VSDataType.SQL_TYPE_IDENTITY))
		return new IBMDB2Identity();
            if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
		return new IBMDB2BigInit();
            if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
		return new IBMDB2SmallInit();
            if (type.Equals(VSDataType.SQL_TYPE_REAL))
		return new IBMDB2Real();
            if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
		return new IBMDB2Float();
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
		return new IBMDB2Double();
            // DOUBLE PRECISION gets an Informix class, while plain DOUBLE above gets the DB2
            // class.
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
                return new IBMIfxDoublePrecision();
            if (type.Equals(VSDataType.SQL_TYPE_DECFLOAT))
		return new IBMDB2DecFloat();
            if (type.Equals(VSDataType.SQL_TYPE_DATE))
     		return new IBMDB2Date();
            if (type.Equals(VSDataType.SQL_TYPE_TIME))
		return new IBMDB2Time();
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP))
		return new IBMDB2TimeStamp();
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
		return new IBMDB2TimeStamp();
            if (type.Equals(VSDataType.SQL_TYPE_DATALINK))
		return new IBMDB2Datalink();
            if (type.Equals(VSDataType.SQL_TYPE_BLOB))
		return new IBMDB2Blob();
            if (type.Equals(VSDataType.SQL_TYPE_CLOB))
		return new IBMDB2Clob();
            if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
		return new IBMDB2DBClob();
            // From here on the names exist only on the Informix side, and each maps to its own
            // Informix class.
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL))                        
			return new IBMIfxSerial();
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))                        
			return new IBMIfxSerial8();
            if (type.Equals(VSDataType.SQL_TYPE_INT8))                        
			return new IBMIfxInt8();
            if (type.Equals(VSDataType.SQL_TYPE_TEXT))                        
			return new IBMIfxText();
            if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))                        
			return new IBMIfxSmallFloat();
            if (type.Equals(VSDataType.SQL_TYPE_MONEY))                        
			return new IBMIfxMoney();
            if (type.Equals(VSDataType.SQL_TYPE_BYTE))                        
			return new IBMIfxByte();
            if (type.Equals(VSDataType.SQL_TYPE_DATETIME))                        
			return new IBMIfxDateTime();
            if (type.Equals(VSDataType.SQL_TYPE_NCHAR))                        
			return new IBMIfxNChar();
            if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))                        
			return new IBMIfxNVarchar();
            if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))                        
			return new IBMIfxInterval();
            // The else binds only to the BOOLEAN test. Every earlier branch returns, so in effect
            // it is the fallback for all unrecognised names.
            if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))                        
			return new IBMIfxBoolean();
            else                               
			return new VSDataTypeIfx(type);
        }

        /// <summary>
        /// return the system type compatible to the DB2 and 
        /// it consistent with the type of the column of the
        /// .NET DataTable which represents the schema. It also
	/// returns the equivalent data types in VS .NET
        /// </summary>
        /// <param name="type">Type</param>
	/// <returns></returns>
        public override Type _GetVSSystemEquivDataType(String type)
        {
            // Same normalisation as the factory. Null becomes SQL_DEFAULT_TYPE, and any name
            // without a rule below ends up as String.
            if (type!=null)
            type = type.Trim().ToUpper();
            else
            	type = VSDataType.SQL_DEFAULT_TYPE;
            // Character, graphic and LOB text types all map to String, so they become string
            // columns in a DataTable.
            if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_CHAR))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
                                return typeof(String);
	      // Integer widths follow the server sizes: BIGINT, INT8 and SERIAL8 become Int64, INT,
	      // INTEGER and SERIAL become Int32, and SMALLINT becomes Int16.
	      if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
                                return typeof(Int64);
            if (type.Equals(VSDataType.SQL_TYPE_INT))
                                return typeof(Int32);
            if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
                                return typeof(Int32);
            if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
                                return typeof(Decimal);
            if (type.Equals(VSDataType.SQL_TYPE_DEC))
                                return typeof(Decimal);
            // FLOAT maps to Single here while DOUBLE and DOUBLE PRECISION map to Double. A change
            // to one of these affects which .NET column type a schema gets.
            if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
                                return typeof(Single);
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
                                return typeof(Double);
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
                                return typeof(Double);            
            if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
                                return typeof(Int16);
            if (type.Equals(VSDataType.SQL_TYPE_REAL))
                                return typeof(float);
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP))
                                return typeof(DateTime);
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
                                return typeof(DateTime);
            // TIME is the only temporal type that becomes TimeSpan. DATE, TIMESTAMP and DATETIME
            // all become DateTime.
            if (type.Equals(VSDataType.SQL_TYPE_TIME))
                                return typeof(TimeSpan);
            if (type.Equals(VSDataType.SQL_TYPE_DATE))
                                return typeof(DateTime);
            if (type.Equals(VSDataType.SQL_TYPE_BLOB))
                                return typeof(Byte[]);
            if (type.Equals(VSDataType.SQL_TYPE_CLOB))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_ROWID))
                                return typeof(Byte[]);
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
                                return typeof(Int32);
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
                                return typeof(Int64);
            if (type.Equals(VSDataType.SQL_TYPE_INT8))
                                return typeof(Int64);
            if (type.Equals(VSDataType.SQL_TYPE_TEXT))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
                                return typeof(Single);
            if (type.Equals(VSDataType.SQL_TYPE_MONEY))
                                return typeof(Decimal);
            if (type.Equals(VSDataType.SQL_TYPE_BYTE))
                                return typeof(Byte[]);
            if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
                                return typeof(DateTime);
            if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
                                return typeof(String);
            if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
                                return typeof(String);
            // INTERVAL has no numeric or time mapping here and is carried as text.
            if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
                                return typeof(String);
            // BOOLEAN becomes Int16, so its DataTable column holds small integers rather than bool
            // values.
            if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
                                return typeof(Int16);
            return typeof(String);
        }

        /// <summary>
        /// This method takes the name of a .NET system type
        /// and produces the corresponding list of
        /// classes that represent the server types
        /// </summary>
        /// <param name="type">the name of the .NET type</param>
        /// <returns></returns>
        public override SortedList _DotNetClassFactory(String type)
        {
            // Lists the server types that can hold values of a given .NET type, keyed by SQL type
            // name. Any failure, and any type without a rule, falls back to the full catalog. Null
            // or empty input also ends up there, because StartsWith or the indexing below throws
            // and the catch returns the catalog. SortedList.Add throws on a duplicate key, so
            // every key added in one branch must be a distinct name or the whole call degrades to
            // the catalog.
            SortedList sl = new SortedList();
	   try
		{
		   // Names that already carry the System. prefix, or equal "float", are passed to
		   // Type.GetType unchanged. Only the other names get reshaped below.
		   if (type.StartsWith("System.") || type.Equals("float"))
		   {

		   }
		   else
		   {
		   	// Trimming before indexing means leading spaces cannot end up as the first character.
		   	type = type.Trim();
		   	// Builds a framework name by uppercasing the first letter. For example, "int32"
		   	// becomes "System.Int32" and "string" becomes "System.String".
		   	type = "System." + type[0].ToString().ToUpper() + type.Substring(1);
		   }
		   // Type.GetType returns null for a name it cannot resolve, and the code then returns the
		   // full catalog instead of an empty list.
		   Type nt = System.Type.GetType(type);
		   if (nt == null)
			return VSDataType.getAllInstancesOfTheDataTypesAsArray();
            // Single has only one candidate, REAL.
            if (nt.Equals(typeof(float)))
            {

                // Keys are the SQL type names, so SortedList orders the entries alphabetically by
                // name rather than in the order they are added.
                sl.Add(VSDataType.SQL_TYPE_REAL,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));
            }
            else
            if (nt.Equals(typeof(Byte[])))
            {

                // Byte[] offers BLOB and BYTE as they come, plus three character types re-flagged
                // as bit data.
                sl.Add(VSDataType.SQL_TYPE_BLOB,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_BLOB));
                // The cast requires the factory to return a VSDataTypeIfx-derived object. The
                // ForBitData change applies only to this instance in the list.
                VSDataTypeIfx idc = (VSDataTypeIfx)VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR);
                idc.ForBitData = true;
                sl.Add(VSDataType.SQL_TYPE_VARCHAR, idc);
                idc = (VSDataTypeIfx)VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER);
                idc.ForBitData = true;
                sl.Add(VSDataType.SQL_TYPE_CHARACTER, idc);
                idc = (VSDataTypeIfx)VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR);
                idc.ForBitData = true;
                sl.Add(VSDataType.SQL_TYPE_LONGVARCHAR, idc);
                // BYTE is the Informix binary large object, listed beside BLOB.
                sl.Add(VSDataType.SQL_TYPE_BYTE,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_BYTE));
            }
            else if (nt.Equals(typeof(Int64)))
            {
                // Int64 offers BIGINT and the Informix 8-byte types SERIAL8 and INT8. This matches
                // the reverse mapping in _GetVSSystemEquivDataType.
                sl.Add(VSDataType.SQL_TYPE_BIGINT,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
                sl.Add(VSDataType.SQL_TYPE_SERIAL8,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL8));
                sl.Add(VSDataType.SQL_TYPE_INT8,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_INT8));
            }
            else if (nt.Equals(typeof(TimeSpan)))
            {


                // TimeSpan maps only to TIME, the one type that _GetVSSystemEquivDataType turns
                // into TimeSpan.
                sl.Add(VSDataType.SQL_TYPE_TIME,
                                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));
            }
            else if (nt.Equals(typeof(int)))
            {
                // Int32 offers INTEGER and SERIAL. The serial entry keeps its default
                // StartIndexForSerial of 1.
                sl.Add(VSDataType.SQL_TYPE_INTEGER,
                                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));

                sl.Add(VSDataType.SQL_TYPE_SERIAL,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL));
            }
            else if (nt.Equals(typeof(Int16)))
            {
                // Int16 offers only SMALLINT, even though BOOLEAN also maps to Int16 in
                // _GetVSSystemEquivDataType.
                sl.Add(VSDataType.SQL_TYPE_SMALLINIT,
                                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));
            }
            else
		 if (nt.Equals(typeof(DateTime)))
            	 {
                	// DateTime offers DATE, TIMESTAMP and the Informix DATETIME.
                	sl.Add(VSDataType.SQL_TYPE_DATE,
                               VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));

                	sl.Add(VSDataType.SQL_TYPE_TIMESTAMP,
                               VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
                	sl.Add(VSDataType.SQL_TYPE_DATETIME,
                               VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATETIME));
            	}
            	else if (nt.Equals(typeof(decimal)))
            	{
            		// The decimal candidate is widened to precision 31 before it is listed, so a
            		// decimal column proposed from a .NET decimal gets that precision instead of
            		// the factory default.
            		VSDataTypeIfx idc = (VSDataTypeIfx)VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL);
            		idc.Precision = 31;
                	sl.Add(VSDataType.SQL_TYPE_DECIMAL, idc);
                	// MONEY is listed with its factory defaults, without the precision override
                	// applied to DECIMAL.
                	sl.Add(VSDataType.SQL_TYPE_MONEY,
                               	VSDataType.ClassFactory(VSDataType.SQL_TYPE_MONEY));
            	}
            	else if (nt.Equals(typeof(string)))
            	{


               // String offers every textual type, including the Informix LVARCHAR, TEXT, NCHAR,
               // NVARCHAR, INTERVAL and BOOLEAN.
               sl.Add(VSDataType.SQL_TYPE_CHARACTER,
                               VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));
               VSDataTypeIfx idc = (VSDataTypeIfx)VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR);
               // The VARCHAR candidate gets length 254 before it is added. The other string
               // candidates keep their factory lengths.
               idc.Length = 254;
               sl.Add(VSDataType.SQL_TYPE_VARCHAR, idc);
               sl.Add(VSDataType.SQL_TYPE_LONGVARCHAR,
                  VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
               sl.Add(VSDataType.SQL_TYPE_VARGRAPHIC,
                  VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));
               sl.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC,
                  VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));
               sl.Add(VSDataType.SQL_TYPE_GRAPHIC,
                  VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));
               sl.Add(VSDataType.SQL_TYPE_DBCLOB,
                  VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));
               sl.Add(VSDataType.SQL_TYPE_CLOB,
                  VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
               sl.Add(VSDataType.SQL_TYPE_LVARCHAR,
                               		VSDataType.ClassFactory(VSDataType.SQL_TYPE_LVARCHAR));
               sl.Add(VSDataType.SQL_TYPE_TEXT,
                               		VSDataType.ClassFactory(VSDataType.SQL_TYPE_TEXT));
               sl.Add(VSDataType.SQL_TYPE_NCHAR,
                               		VSDataType.ClassFactory(VSDataType.SQL_TYPE_NCHAR));
               sl.Add(VSDataType.SQL_TYPE_NVARCHAR,
                               		VSDataType.ClassFactory(VSDataType.SQL_TYPE_NVARCHAR));
               sl.Add(VSDataType.SQL_TYPE_INTERVAL,
                               		VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTERVAL));
               // BOOLEAN appears under string candidates although its .NET equivalent elsewhere is
               // Int16.
               sl.Add(VSDataType.SQL_TYPE_BOOLEAN,  VSDataType.ClassFactory(VSDataType.SQL_TYPE_BOOLEAN));
            }
            else if (nt.Equals(typeof(Double)))
            {
                // Double offers DOUBLE, FLOAT and SMALLFLOAT.
                sl.Add(VSDataType.SQL_TYPE_DOUBLE,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
                sl.Add(VSDataType.SQL_TYPE_FLOAT,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));
                sl.Add(VSDataType.SQL_TYPE_SMALLFLOAT,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLFLOAT));
            }
            else
                return VSDataType.getAllInstancesOfTheDataTypesAsArray();
            // Reached only from one of the branches above. Unknown resolved types have already
            // returned the catalog.
            return sl;
		}
		catch (Exception)
		{

		}
                // Reached only after an exception, so any failure above degrades to the full
                // catalog rather than propagating.
                return VSDataType.getAllInstancesOfTheDataTypesAsArray();
	}

        /// <summary>
        /// return a sorted list with all the representant data type classes
        /// </summary>
        public override SortedList _GetAllInstancesOfTheDataTypesAsArray()
        {
            // Builds the full catalog used as the fallback by _DotNetClassFactory, with one fresh
            // factory object per canonical name keyed by that name. Aliases such as CHAR, INT,
            // DEC, TIMESTMP and DOUBLE PRECISION are not listed. Because the list is sorted by
            // key, the order of the Add calls does not matter, but each key may appear only once
            // or Add throws.
            SortedList sl = new SortedList();
            sl.Add(VSDataType.SQL_TYPE_REAL,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));
            sl.Add(VSDataType.SQL_TYPE_TIME,
                                 VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));
            sl.Add(VSDataType.SQL_TYPE_CHARACTER,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));
            sl.Add(VSDataType.SQL_TYPE_VARCHAR,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR));
            sl.Add(VSDataType.SQL_TYPE_LONGVARCHAR,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
            sl.Add(VSDataType.SQL_TYPE_VARGRAPHIC,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));
            sl.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));
            sl.Add(VSDataType.SQL_TYPE_GRAPHIC,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));
            sl.Add(VSDataType.SQL_TYPE_DBCLOB,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));
            sl.Add(VSDataType.SQL_TYPE_CLOB,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
            sl.Add(VSDataType.SQL_TYPE_BIGINT,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
            sl.Add(VSDataType.SQL_TYPE_INTEGER,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));
            sl.Add(VSDataType.SQL_TYPE_SMALLINIT,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));
            sl.Add(VSDataType.SQL_TYPE_DOUBLE,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
            sl.Add(VSDataType.SQL_TYPE_FLOAT,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));
            sl.Add(VSDataType.SQL_TYPE_DECIMAL,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL));
            sl.Add(VSDataType.SQL_TYPE_DATE,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));
            sl.Add(VSDataType.SQL_TYPE_TIMESTAMP,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
            // Informix-specific entries follow the shared DB2 names.
            sl.Add(VSDataType.SQL_TYPE_LVARCHAR,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_LVARCHAR));
            sl.Add(VSDataType.SQL_TYPE_TEXT,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_TEXT));
            sl.Add(VSDataType.SQL_TYPE_INT8,
                                VSDataType.ClassFactory(VSDataType.SQL_TYPE_INT8));
            sl.Add(VSDataType.SQL_TYPE_SMALLFLOAT,
               VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLFLOAT));
            sl.Add(VSDataType.SQL_TYPE_MONEY,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_MONEY));
            sl.Add(VSDataType.SQL_TYPE_BYTE,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_BYTE));
            sl.Add(VSDataType.SQL_TYPE_DATETIME,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATETIME));
            sl.Add(VSDataType.SQL_TYPE_SERIAL,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL));
            sl.Add(VSDataType.SQL_TYPE_SERIAL8,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL8));
            sl.Add(VSDataType.SQL_TYPE_NCHAR,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_NCHAR));
            sl.Add(VSDataType.SQL_TYPE_NVARCHAR,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_NVARCHAR));
            sl.Add(VSDataType.SQL_TYPE_INTERVAL,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTERVAL));
            sl.Add(VSDataType.SQL_TYPE_BOOLEAN,
                   VSDataType.ClassFactory(VSDataType.SQL_TYPE_BOOLEAN));
            // The list holds 31 entries, one per Add call above.
            return sl;
        }

        /// <summary>
        /// return the system type compatible to the DB2
        /// similar to getVSSystemEquivDataType but returns a string
        /// </summary>
        /// <param name="type">type</param>
        /// <returns></returns>
        public override String _GetVSSystemEquivDataTypeToString(String type)
        {
            // String counterpart of _GetVSSystemEquivDataType, returning a .NET type name as text.
            // The spelling varies: C# keywords such as "int" and "string", framework names such as
            // "Decimal", "Single" and "DateTime", and the strings "double precision" and
            // "boolean". The two mappings are separate tables, so editing one does not change the
            // other. For example, BOOLEAN gives "boolean" here but Int16 there.
            if (type != null)
                type = type.Trim().ToUpper();
            else
            	type = VSDataType.SQL_DEFAULT_TYPE;
            if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_CHAR))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
                return "string";
            // BIGINT, INT8 and SERIAL8 all give "long", matching their Int64 mapping in the
            // Type-returning method.
            if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
                return "long";
            if (type.Equals(VSDataType.SQL_TYPE_INT8))
                return "long";
            if (type.Equals(VSDataType.SQL_TYPE_INT))
                return "int";
            if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
                return "int";
            if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
                return "Decimal";
            if (type.Equals(VSDataType.SQL_TYPE_DEC))
                return "Decimal";
            if (type.Equals(VSDataType.SQL_TYPE_MONEY))
                return "Decimal";
            if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
                return "float";
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
                return "double";
            // DOUBLE PRECISION returns the SQL-style text "double precision", not a .NET type name
            // like the neighbouring entries.
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
                return "double precision";
            // REAL gives "Single", while FLOAT and SMALLFLOAT give "float". All three stand for
            // the same 32-bit type in C#.
            if (type.Equals(VSDataType.SQL_TYPE_REAL))
                return "Single";
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP))
                return "DateTime";
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
                return "DateTime";
            if (type.Equals(VSDataType.SQL_TYPE_TIME))
                return "TimeSpan";
            if (type.Equals(VSDataType.SQL_TYPE_DATE))
                return "DateTime";
            if (type.Equals(VSDataType.SQL_TYPE_BLOB))
                return "Byte[]";
            if (type.Equals(VSDataType.SQL_TYPE_CLOB))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_ROWID))
                return "Byte[]";
            if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
                return "short";
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
                return "int";
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
                return "long";
            if (type.Equals(VSDataType.SQL_TYPE_TEXT))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
                return "float";
            if (type.Equals(VSDataType.SQL_TYPE_BYTE))
                return "Byte[]";
            if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
                return "DateTime";
            if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
                return "string";
            if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
                return "boolean";
            // Any name without a rule, including SQL_DEFAULT_TYPE unless it has a rule above, maps
            // to "string".
            return "string";


        }

        /// <summary>
        /// This method return the equivalent class provider data types
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
	public override Object _GetIBMDataDB2EquivalentDtypeEnum(String type)
	{
		// Maps an SQL type name to an IfxType value. Trim is called on the argument directly, so
		// type must not be null. Exact names are tried first, then composite names that start with
		// LONG, then names containing BIT, and anything left over becomes IfxType.Char. For
		// example, a name that starts with LONG, contains BIT and contains the VARCHAR constant
		// gives LongVarBinary.
		type = type.Trim().ToUpper();
        // BIGINT, INT8 and SERIAL8 all resolve to Int8, and INTEGER, INT and SERIAL to Integer.
        if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
			return IfxType.Int8;
        if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
			return IfxType.Integer;
        if (type.Equals(VSDataType.SQL_TYPE_INT))
			return IfxType.Integer;
        // CLOB and BLOB map to the Informix Text and Byte types rather than to LOB enum members.
        if (type.Equals(VSDataType.SQL_TYPE_CLOB))
			return IfxType.Text;
        if (type.Equals(VSDataType.SQL_TYPE_BLOB))
			return IfxType.Byte;
        if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			return IfxType.DbClob;
        if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			return IfxType.SmallInt;
        if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			return IfxType.Char;
        if (type.Equals(VSDataType.SQL_TYPE_CHAR))
			return IfxType.Char;
        if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			return IfxType.VarChar;
        if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			return IfxType.VarChar;
        if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			return IfxType.VarChar;
        if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			return IfxType.LVarChar;
        if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			return IfxType.Graphic;
        if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			return IfxType.VarGraphic;
        if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			return IfxType.LongVarGraphic;
        if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			return IfxType.Decimal;
        // DEC maps to Numeric while DECIMAL maps to Decimal, even though the factory builds both
        // as IBMDB2Decimal.
        if (type.Equals(VSDataType.SQL_TYPE_DEC))
			return IfxType.Numeric;
        if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
			return IfxType.Float;
        if (type.Equals(VSDataType.SQL_TYPE_DATE))
			return IfxType.Date;
        if (type.Equals(VSDataType.SQL_TYPE_TIME))
			return IfxType.Time;
        if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP))
			return IfxType.Timestamp;
        if (type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			return IfxType.Timestamp;
        // REAL and SMALLFLOAT both become SmallFloat, and MONEY becomes Decimal.
        if (type.Equals(VSDataType.SQL_TYPE_REAL))
			return IfxType.SmallFloat;
        if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			return IfxType.Double;
        if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			return IfxType.Double;
        if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			return IfxType.VarChar;
        if (type.Equals(VSDataType.SQL_TYPE_TEXT))
			return IfxType.Text;
        if (type.Equals(VSDataType.SQL_TYPE_INT8))
			return IfxType.Int8;
        if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			return IfxType.SmallFloat;
        if (type.Equals(VSDataType.SQL_TYPE_MONEY))
			return IfxType.Decimal; 
        if (type.Equals(VSDataType.SQL_TYPE_BYTE))
			return IfxType.Byte;
        // DATETIME becomes Timestamp and INTERVAL becomes VarChar. Both are carried through the
        // enum as the closest general type.
        if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
			return IfxType.Timestamp;
        if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
			return IfxType.Integer;
        if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			return IfxType.Int8;
        if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
			return IfxType.Char;
        if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			return IfxType.VarChar;
        if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			return IfxType.VarChar;
        if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			return IfxType.SmallInt;
		// Only names not matched exactly reach this point. A LONG name is checked for BIT to pick
		// the binary form first, then for the varchar or vargraphic constants to pick the long
		// text form.
		if (type.StartsWith("LONG"))
		{
			// IndexOf checks for containment, so BIT may appear anywhere in the name, for instance
			// in a trailing bit-data clause.
			if (type.IndexOf("BIT") != -1)
			{
				if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1)
					return IfxType.LongVarBinary;
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1)
					return IfxType.LongVarBinary;
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					return IfxType.LongVarBinary;
			}
			else
			{
				if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1)
					return IfxType.LVarChar;
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1)
					return IfxType.LVarChar;
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					return IfxType.LVarChar;
				if (type.IndexOf(VSDataType.SQL_TYPE_VARGRAPHIC) != -1)
					return IfxType.LongVarGraphic;
			}
		}
		// Short character names that contain BIT become Binary or VarBinary. The order matters: the
		// varying names CHARACTER VARYING and CHAR VARYING also match the CHAR prefix test below.
		if (type.IndexOf("BIT") != -1)
		{
			if (type.StartsWith(VSDataType.SQL_TYPE_VARCHAR))
				return IfxType.VarBinary;
			if (type.StartsWith(VSDataType.SQL_TYPE_CHAR_VARYING))
				return IfxType.VarBinary;
			if (type.StartsWith(VSDataType.SQL_TYPE_CHAR2_VARYING))
				return IfxType.VarBinary;
			if (type.StartsWith(VSDataType.SQL_TYPE_CHAR))
				return IfxType.Binary;
			if (type.StartsWith(VSDataType.SQL_TYPE_CHARACTER))
				return IfxType.Binary;
		}
         // The fallback is Char, so an unknown name never yields null here, unlike the
         // string-returning variant.
         return IfxType.Char;
     }
    
    /// <summary>
    /// Maps an IfxType value back to an SQL type name. It is not the inverse of the forward
    /// mapping: Int8 comes back as BIGINT whether it came from INT8 or SERIAL8, Text as CLOB and
    /// Byte as BLOB. Enum.Equals also compares the enum type, so a value from any other enum
    /// matches nothing and ends at VARCHAR.
    /// </summary>
    public override String _GetDB2TypeFromIBMDataDB2DtypeEnum(System.Enum type)
    {
    	if (type.Equals(IfxType.Int8))
    		return VSDataType.SQL_TYPE_BIGINT;
    	if (type.Equals(IfxType.Integer))
    		return VSDataType.SQL_TYPE_INTEGER;
    	if (type.Equals(IfxType.Text))
    		return VSDataType.SQL_TYPE_CLOB;
    	if (type.Equals(IfxType.Byte))
    		return VSDataType.SQL_TYPE_BLOB;
    	if (type.Equals(IfxType.DbClob))
    		return VSDataType.SQL_TYPE_DBCLOB;
    	if (type.Equals(IfxType.SmallInt))
    		return VSDataType.SQL_TYPE_SMALLINIT;
	if (type.Equals(IfxType.Char))
		return VSDataType.SQL_TYPE_CHARACTER;
	if (type.Equals(IfxType.VarChar))
		return VSDataType.SQL_TYPE_VARCHAR;
	if (type.Equals(IfxType.LVarChar))
		return VSDataType.SQL_TYPE_LONGVARCHAR;
	if (type.Equals(IfxType.Graphic))
		return VSDataType.SQL_TYPE_GRAPHIC;
	if (type.Equals(IfxType.VarGraphic))
		return VSDataType.SQL_TYPE_VARGRAPHIC;
	if (type.Equals(IfxType.LongVarGraphic))
		return VSDataType.SQL_TYPE_LONGVARGRAPHIC;
	// VarBinary and LongVarBinary come back as LONGVARCHAR and LONGVARGRAPHIC names, so the
	// bit-data flag is not carried by the returned name.
	if (type.Equals(IfxType.VarBinary))
		return VSDataType.SQL_TYPE_LONGVARCHAR;
	if (type.Equals(IfxType.LongVarBinary))
		return VSDataType.SQL_TYPE_LONGVARGRAPHIC;
	if (type.Equals(IfxType.Decimal))
   		return  VSDataType.SQL_TYPE_DECIMAL;
	if (type.Equals(IfxType.Numeric))
   		return  VSDataType.SQL_TYPE_DEC;
    	if (type.Equals(IfxType.Float))
   		return VSDataType.SQL_TYPE_FLOAT;
	if (type.Equals(IfxType.Date))
                return  VSDataType.SQL_TYPE_DATE;
	if (type.Equals(IfxType.Time))
   		return  VSDataType.SQL_TYPE_TIME;
	if (type.Equals(IfxType.Timestamp))
   		return  VSDataType.SQL_TYPE_TIMESTAMP;
	// SmallFloat comes back as REAL, the DB2-side name, not SMALLFLOAT.
	if (type.Equals(IfxType.SmallFloat))
   		return  VSDataType.SQL_TYPE_REAL;
	if (type.Equals(IfxType.Double))
   		return  VSDataType.SQL_TYPE_DOUBLE;
	// DecimalFloat has a reverse entry, but no name maps forward to it in
	// _GetIBMDataDB2EquivalentDtypeEnum.
	if (type.Equals(IfxType.DecimalFloat))
   		return  VSDataType.SQL_TYPE_DECFLOAT;
	// Unmatched values, including Serial-like or Money-like values if passed, come back as
	// VARCHAR.
	return VSDataType.SQL_TYPE_VARCHAR;
    }

	/// <summary>
    /// This method return the equivalent type name in IBM.Data.Informix namespace
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
	public override String _GetIBMDataDB2EquivalentDtype(String type)
	{
	        // Returns the fully qualified IfxType member name as a string, in the form used by
	        // generated code. Unlike the enum variant, the name is compared as given, without
	        // trimming or uppercasing, and Equals on a null argument throws. The names can also
	        // differ from that variant: BIGINT gives "IfxType.BigInt" here but Int8 there, and
	        // CLOB gives Clob here but Text there. Unmatched names return null.
	        if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
			return "IBM.Data.Informix.IfxType.BigInt";
	        if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
			return "IBM.Data.Informix.IfxType.Integer";
	        if (type.Equals(VSDataType.SQL_TYPE_INT))
			return "IBM.Data.Informix.IfxType.Integer";
	        if (type.Equals(VSDataType.SQL_TYPE_CLOB))
			return "IBM.Data.Informix.IfxType.Clob";
	        if (type.Equals(VSDataType.SQL_TYPE_BLOB))
			return "IBM.Data.Informix.IfxType.Blob";
	        if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			return "IBM.Data.Informix.IfxType.DbClob";
	        if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			return "IBM.Data.Informix.IfxType.SmallInt";
	        if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			return "IBM.Data.Informix.IfxType.Char";
	        if (type.Equals(VSDataType.SQL_TYPE_CHAR))
			return "IBM.Data.Informix.IfxType.Char";
	        if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			return "IBM.Data.Informix.IfxType.VarChar";
	        if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			return "IBM.Data.Informix.IfxType.VarChar";
	        if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			return "IBM.Data.Informix.IfxType.VarChar";
	        // LONGVARCHAR gives "LongVarChar" here, while the enum variant gives LVarChar.
	        if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			return "IBM.Data.Informix.IfxType.LongVarChar";
	        if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			return "IBM.Data.Informix.IfxType.Graphic";
	        if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			return "IBM.Data.Informix.IfxType.VarGraphic";
	        if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			return "IBM.Data.Informix.IfxType.LongVarGraphic";
	        if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			return "IBM.Data.Informix.IfxType.Decimal";
	        if (type.Equals(VSDataType.SQL_TYPE_DEC))
			return "IBM.Data.Informix.IfxType.Numeric";
	        if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
			return "IBM.Data.Informix.IfxType.Float";
	        if (type.Equals(VSDataType.SQL_TYPE_DATE))
			return "IBM.Data.Informix.IfxType.Date";
	        if (type.Equals(VSDataType.SQL_TYPE_TIME))
			return "IBM.Data.Informix.IfxType.Time";
	        if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP))
			return "IBM.Data.Informix.IfxType.Timestamp";
	        if (type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			return "IBM.Data.Informix.IfxType.Timestamp";
	        if (type.Equals(VSDataType.SQL_TYPE_REAL))
			return "IBM.Data.Informix.IfxType.Real";
	        if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			return "IBM.Data.Informix.IfxType.Double";
	        if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			return "IBM.Data.Informix.IfxType.Double";
	        // ROWID, BINARY and VARBINARY have exact entries here but none in the enum variant.
	        if (type.Equals(VSDataType.SQL_TYPE_ROWID))
			return "IBM.Data.Informix.IfxType.RowId";
	       	  if (type.Equals(VSDataType.SQL_TYPE_BINARY))
			return "IBM.Data.Informix.IfxType.Binary";
	   	  if (type.Equals(VSDataType.SQL_TYPE_VARBINARY))
			return "IBM.Data.Informix.IfxType.VarBinary";
	        if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			return "IBM.Data.Informix.IfxType.VarChar";
	        // TEXT becomes Clob and BYTE becomes Blob, the same way CLOB and BLOB map above.
	        if (type.Equals(VSDataType.SQL_TYPE_TEXT))
			return "IBM.Data.Informix.IfxType.Clob";
	        if (type.Equals(VSDataType.SQL_TYPE_INT8))
			return "IBM.Data.Informix.IfxType.BigInt";
	        if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			return "IBM.Data.Informix.IfxType.Real";
	        if (type.Equals(VSDataType.SQL_TYPE_MONEY))
			return "IBM.Data.Informix.IfxType.Decimal"; 
	        if (type.Equals(VSDataType.SQL_TYPE_BYTE))
			return "IBM.Data.Informix.IfxType.Blob";
	        if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
			return "IBM.Data.Informix.IfxType.Timestamp";
	        if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
			return "IBM.Data.Informix.IfxType.Integer";
	        if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			return "IBM.Data.Informix.IfxType.BigInt";
	        if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
			return "IBM.Data.Informix.IfxType.Char";
	        if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			return "IBM.Data.Informix.IfxType.VarChar";
	        if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			return "IBM.Data.Informix.IfxType.VarChar";
	        if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			return "IBM.Data.Informix.IfxType.SmallInt";
		// Same composite-name fallback as the enum variant, with the same order: LONG names are
		// checked first, and BIT decides between the binary and text forms.
		if (type.StartsWith("LONG"))
		{
			if (type.IndexOf("BIT") != -1)
			{
				if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1)
				   	return "IBM.Data.Informix.IfxType.LongVarBinary";
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1)
				   	return "IBM.Data.Informix.IfxType.LongVarBinary";
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
				   	return "IBM.Data.Informix.IfxType.LongVarBinary";
			}
			else
			{
				if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1)
				   	return "IBM.Data.Informix.IfxType.LongVarChar";
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1)
				   	return "IBM.Data.Informix.IfxType.LongVarChar";
				if (type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
				   	return "IBM.Data.Informix.IfxType.LongVarChar";
				if (type.IndexOf(VSDataType.SQL_TYPE_VARGRAPHIC) != -1)
				   	return "IBM.Data.Informix.IfxType.LongVarGraphic";
			}
		}
		// Short names containing BIT are tested for the varying forms before the fixed CHAR forms.
		// As the comment in the enum variant explains, the varying names also match the CHAR
		// prefix.
		if (type.IndexOf("BIT") != -1)
		{
			if (type.StartsWith(VSDataType.SQL_TYPE_VARCHAR))
			   	return "IBM.Data.Informix.IfxType.VarBinary";
			if (type.StartsWith(VSDataType.SQL_TYPE_CHAR_VARYING))
			   	return "IBM.Data.Informix.IfxType.VarBinary";
			if (type.StartsWith(VSDataType.SQL_TYPE_CHAR2_VARYING))
			   	return "IBM.Data.Informix.IfxType.VarBinary";
			if (type.StartsWith(VSDataType.SQL_TYPE_CHAR))
			   	return "IBM.Data.Informix.IfxType.Binary";
			if (type.StartsWith(VSDataType.SQL_TYPE_CHARACTER))
			   	return "IBM.Data.Informix.IfxType.Binary";
		}
	         // Null tells the caller there is no IfxType name for this type. The enum variant
	         // would return Char instead.
	         return null;

	}
	
       /// <summary>
       /// Copies this instance's attributes onto vsdt and returns vsdt, so the call can be chained.
       /// The copy happens only when vsdt is a VSDataTypeIfx, and any other type is returned
       /// untouched. The type name itself is not copied, so the target keeps its own type. The
       /// Informix attributes go through their property setters, which run FormatUserIdentifier on
       /// the storage and time-qualifier strings a second time.
       /// </summary>
       public override VSDataType CopyAllAttributes(VSDataType vsdt)
       {
       	VSDataTypeIfx vsdb2;
       	if (vsdt is VSDataTypeIfx)
       	{
       		vsdb2 = (VSDataTypeIfx)vsdt;
       		// Schema, CCSID and character-subtype flags come first, then the size attributes.
       		vsdb2.ASCIISchema = ASCIISchema;
       		vsdb2.CCSID = CCSID;
       		vsdb2.CCSIDLength = CCSIDLength;
       		vsdb2.DefaultSchema = DefaultSchema;
       		vsdb2.DefaultValue = DefaultValue;
       		vsdb2.EBCDICSchema = EBCDICSchema;
       		vsdb2.DataTypeSchema = DataTypeSchema;
       		vsdb2.ForBitData = ForBitData;
       		vsdb2.ForMixedData = ForMixedData;
       		vsdb2.ForSBCSData = ForSBCSData;
       		vsdb2.Length = Length;
       		vsdb2.NoCharSubType = NoCharSubType;
       		vsdb2.Precision = Precision;
       		vsdb2.Scale = Scale;
       		vsdb2.Unit = Unit;
		// These four lines copy the Informix-only attributes that the base DB2 class does not know
		// about.
		vsdb2.ReserveForNVarchar = ReserveForNVarchar;
		vsdb2.StartIndexForSerial = StartIndexForSerial;
		vsdb2.StorageForTextByte = StorageForTextByte;
		vsdb2.TimeQualifierForDateTime = TimeQualifierForDateTime;
       	}
		return vsdt;
       	
       }

        /// <summary>
        /// persistence to XML: appends the data type attributes under the given node
        /// </summary>
        /// <param name="root">parent XML node</param>
        override public void ToXML(XmlNode root) 
        {
		// Writes the type under a new DB2_DATA_TYPE_SPECIFICS element appended to root.
		// root.OwnerDocument creates every node, and XmlDocument.OwnerDocument is null, so root
		// must be a node inside a document, not the document itself. The children appear in the
		// same order and with the same names as in GetXML, and the two methods must be kept in
		// step.
		XmlNode node = root.OwnerDocument.CreateNode(XmlNodeType.Element,"DB2_DATA_TYPE_SPECIFICS", "");
		root.AppendChild(node);
	        
            XmlNode child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"TYPENAME", "");
	        // Type is the normalised uppercase name stored by preInitialize or set later.
	        child.InnerText = Type;             
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"LENGTH", "");
            // The numeric fields are written with ToString under the current culture, for example
            // "0" for a fresh instance.
            child.InnerText = m_length.ToString();       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"PRECISION", "");
            child.InnerText = m_precision.ToString();       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"SCALE", "");
            child.InnerText = m_scale.ToString();       
            node.AppendChild( child );

            // UNIT is written only when a unit is set. preInitialize sets m_unit to null, so
            // freshly built types have no UNIT element.
            if (m_unit!=null)
            {
              child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"UNIT", "");
              child.InnerText = m_unit.ToString();       
              node.AppendChild( child );
            }

             child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"FOR_BIT_DATA", "");
            // Boolean flags are written as "True" or "False", the output of Boolean.ToString.
            child.InnerText = ForBitData.ToString();       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"FOR_SBCS_DATA", "");
            child.InnerText = ForSBCSData.ToString();       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"FOR_MIXED_DATA", "");
            child.InnerText = ForMixedData.ToString();       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"EBCDIC_SCHEMA", "");
            child.InnerText = EBCDICSchema.ToString();       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"ASCII_SCHEMA", "");
            child.InnerText = ASCIISchema.ToString();       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"DATA_TYPE_SCHEMA", "");
            // DataTypeSchema is already a string and is assigned as is.
            child.InnerText = DataTypeSchema;       
            node.AppendChild( child );

	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"CCSID", "");
            child.InnerText = CCSID.ToString();       
            node.AppendChild( child );


	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"CCSID_LENGTH", "");
            child.InnerText = CCSIDLength.ToString();       
            node.AppendChild( child );

		// The Informix attributes follow the DB2 ones as RESERVE, STORAGE, STARTINDEX and
		// TIMEQUALIFIER.
		child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"RESERVE", "");
	         child.InnerText = ReserveForNVarchar.ToString();       
	         node.AppendChild( child );

		child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"STORAGE", "");
	         // The storage and time-qualifier strings are written in the form FormatUserIdentifier
	         // produced when they were set. Defaults from preInitialize are empty strings.
	         child.InnerText = StorageForTextByte;       
	         node.AppendChild( child );

		child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"STARTINDEX", "");
	        child.InnerText = StartIndexForSerial.ToString();       
	        node.AppendChild( child );
	        
	        child = root.OwnerDocument.CreateNode(XmlNodeType.Element,"TIMEQUALIFIER", "");
	        child.InnerText = TimeQualifierForDateTime;       
	        node.AppendChild( child );	        
        }


 	override public void GetXML(XmlTextWriter writer)
	{

		// Streams the same DB2_DATA_TYPE_SPECIFICS element that ToXML builds, to an XmlTextWriter.
		// The writer must be at a point where an element may start. The method opens and closes
		// its own element, so it leaves the writer at the same nesting depth.
		writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");
        writer.WriteElementString("TYPENAME", Type);
        writer.WriteElementString("LENGTH", m_length.ToString());
        writer.WriteElementString("PRECISION", m_precision.ToString());
        writer.WriteElementString("SCALE", m_scale.ToString());
        // As in ToXML, UNIT is skipped when no unit is set, so readers must treat it as optional.
        if (m_unit!=null)
        writer.WriteElementString("UNIT", m_unit.ToString());
        writer.WriteElementString("FOR_BIT_DATA", ForBitData.ToString());
        writer.WriteElementString("FOR_SBCS_DATA", ForSBCSData.ToString());
        writer.WriteElementString("FOR_MIXED_DATA", ForMixedData.ToString());
        writer.WriteElementString("EBCDIC_SCHEMA", EBCDICSchema.ToString());
        writer.WriteElementString("ASCII_SCHEMA", ASCIISchema.ToString());
        writer.WriteElementString("DATA_TYPE_SCHEMA", DataTypeSchema);
        writer.WriteElementString("CCSID", CCSID.ToString());
       	writer.WriteElementString("CCSID_LENGTH", CCSIDLength.ToString());
       	writer.WriteElementString("RESERVE", ReserveForNVarchar.ToString());
       	// Unlike ToXML, these string values go through ToString, so a null storage or qualifier
       	// would throw here.
       	writer.WriteElementString("STORAGE", StorageForTextByte.ToString());
       	writer.WriteElementString("STARTINDEX", StartIndexForSerial.ToString());
       	writer.WriteElementString("TIMEQUALIFIER", TimeQualifierForDateTime.ToString());
       		
	// Closes DB2_DATA_TYPE_SPECIFICS. Without this the writer would stay inside the element and
	// later output would nest under it.
	writer.WriteEndElement();
		
	}

        
        /// <summary>
        /// Resets an instance to defaults and is shared by all constructors. It writes the backing
        /// fields directly, so the FormatUserIdentifier formatting in the property setters is
        /// bypassed for these initial values. It also replaces the compatible and promotional type
        /// lists with empty ones, discarding any that a base constructor might have filled.
        /// </summary>
        private void preInitialize(String type)
        {
            m_reserve = 0;
            // A serial counter starts at 1 unless changed through StartIndexForSerial.
            m_startIndex = 1;
            m_storage = "";
            m_timeQualifier = "";

            // Default lengths for new character types are set to 255 for VARCHAR and 32672 for
            // CHARACTER.
            SQL_DEFAULT_VARCHAR_LENGTH = 255;
            SQL_DEFAULT_CHARACTER_LENGTH = 32672;

            // The helper object is created only if the base constructor has not already supplied
            // one.
            if (m_utility==null)
                m_utility = new VSDataTypeDB2();            
            if (type == null)
                type = SQL_DEFAULT_TYPE;
            // The same normalisation as the factory, so constructing from " serial " stores
            // "SERIAL".
            type = type.Trim().ToUpper();
            m_type = type;
            m_length = 0;
            m_scale = 0;
            m_precision = 0;
            m_unit = null;
            // The default value is the text "NULL", not a null reference, so it can be written
            // straight into a column definition.
            m_defaultValue = "NULL";
            // SQL_NOT_APPLICABLE marks the maximum length and CCSID length as unused until a
            // concrete type sets them.
            m_maxLength = SQL_NOT_APPLICABLE;
            m_CCSID = false;
            m_CCSIDLength = SQL_NOT_APPLICABLE;
            // The string-related flags start at their base defaults: NoCharSubType is true and
            // DefaultSchema is true.
            NoCharSubType = true;
            DefaultSchema = true;
            
	   m_compatibleDataTypes = new SortedList();
	   
	   m_PromotionalDataTypes = new SortedList();
          
        }

        
	 /// <summary>
	 /// Storage clause for TEXT and BYTE columns. The getter returns the stored form, which may
	 /// differ from what was assigned because the setter passes the value through
	 /// FormatUserIdentifier first.
	 /// </summary>
	 public override String StorageForTextByte
	      {
	       	get
	       	{
	       		return m_storage;
	       	}
	       	set
	       	{
	       		m_storage = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
	       	}
	       }

	  /// <summary>
	  /// Qualifier for DATETIME columns, stored in the form FormatUserIdentifier returns.
	  /// preInitialize's empty default skips that formatting.
	  /// </summary>
	  public override String TimeQualifierForDateTime 
	      {
	       	get
	       	{
	       		return m_timeQualifier;
	       	}
	       	set
	       	{
	       		m_timeQualifier = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
	       	}
	       }
	       
	       /// <summary>
	       /// Reserve value for NVARCHAR. It accepts any int, including zero and negatives, and
	       /// checks nothing against Length.
	       /// </summary>
	       public override int ReserveForNVarchar 
	      {
	       	get
	       	{
	       		return m_reserve;
	       	}
	       	set
	       	{
	       		m_reserve = value;
	       	}
	       }
	       
	       /// <summary>
	       /// First value for SERIAL columns. It defaults to 1 and stores any int unchecked. It
	       /// takes part in _AreTypesTheSame, so changing it makes otherwise equal types differ.
	       /// </summary>
	       public override int StartIndexForSerial 
	      {
	       	get
	       	{
	       		return m_startIndex;
	       	}
	       	set
	       	{
	       		m_startIndex = value;
	       	}
	       }
	       
   }
}
