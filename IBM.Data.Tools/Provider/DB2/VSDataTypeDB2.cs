/*
 * Describes one DB2 column type for the database designer and translates type names between the
 * DB2 SQL spellings, the IBM.Data.DB2 DB2Type codes, OLE DB DBTYPE names and .NET types. The
 * constructors fill per-instance defaults through commonInitializations. The _ClassFactory and
 * _DotNetClassFactory methods pick a concrete subclass from a type name. The _Get* methods are
 * string and enum lookup tables that trim and uppercase their input first, except where noted, and
 * fall back to a catch-all type when nothing matches. The attributes (length, precision, scale,
 * char subtype, encoding schema, CCSID) travel as the XML element group DB2_DATA_TYPE_SPECIFICS:
 * ToXML and GetXML write it and getTypeSpecificAttributesFromXML reads it back, so the element
 * names in those methods must stay in step.
 */
using System;
using System.Resources;
using System.Collections;
using System.Data.Common;
using System.Runtime.CompilerServices;

using IBM.Data.DB2;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Common.EventArgs;

using IBM.Data.Tools.db2vcmui.nongui.utilities;

using System.Xml;


namespace IBM.Data.Tools.Provider.DB2 
{
  /// <summary>
  ///  Summary description for VSDataTypeDB2
  /// </summary>
  public class VSDataTypeDB2 : VSDataType
  {

    #region Constructor

    /// <summary>
    /// 
    /// </summary>

    public VSDataTypeDB2()
      : base()
    {
      // A null name makes commonInitializations use SQL_DEFAULT_TYPE, so a parameterless instance
      // starts as the default type with empty length, scale and precision.
      commonInitializations(null);
    }


    /// <summary>
    /// 
    /// </summary>

    public VSDataTypeDB2(VSConnection vsConn)
      : base(vsConn)
    {
      // The connection goes to the base constructor; the type-specific state is still reset to the
      // defaults here.
      commonInitializations(null);
    }

    /// <summary>
    /// This is the generic instance _ClassFactory returns for names it has no subclass for. The
    /// given name becomes Type after commonInitializations trims and uppercases it.
    /// </summary>
    public VSDataTypeDB2(string type) { commonInitializations(type); }
    #endregion

    #region local variables

    /// <summary>
    /// Length, scale and precision all start at 0 in commonInitializations. ToXML and GetXML write
    /// them as plain integers.
    /// </summary>
    protected int m_length;
    protected int m_scale;
    protected int m_precision;
    /// <summary>
    /// Null means no unit. In that case ToXML and GetXML leave out the UNIT element entirely rather
    /// than write an empty one.
    /// </summary>
    protected string m_unit;
    /// <summary>
    /// Holds the uppercased SQL type name. It is only assigned in commonInitializations and is
    /// exposed read-only through Type.
    /// </summary>
    protected string m_type;
    /// <summary>
    /// Starts as the literal text NULL, which GetFormalDecl places after DEFAULT when asked for a
    /// default clause.
    /// </summary>
    protected string m_defaultValue;
    /// <summary>
    /// SQL_NOT_APPLICABLE here means no upper bound; ValidateLength then accepts every length.
    /// </summary>
    protected int m_maxLength;
    /// <summary>
    /// The bit, SBCS and mixed flags form the character subtype; NoCharSubType reports true only
    /// when all three are false.
    /// </summary>
    protected bool m_forBitData;
    protected bool m_forSBCSData;
    protected bool m_forMixedData;
		/// <summary>
		/// The EBCDIC and ASCII flags together decide DefaultSchema, which is true exactly when
		/// neither is set.
		/// </summary>
		protected bool m_EBCDICSchema;
		protected bool m_ASCIISchema;
		/// <summary>
		/// Optional schema qualifier that GetFormalDecl puts before the type name with a dot.
		/// </summary>
		protected string m_dataTypeSchema;
		protected bool m_CCSID;
		/// <summary>
		/// Starts as SQL_NOT_APPLICABLE; GetTheExtraDeclParts prints it after CCSID when the CCSID
		/// flag is on and no encoding schema is chosen.
		/// </summary>
		protected int m_CCSIDLength;
    /// <summary>
    /// Both lists map a type name to the same type name. Each instance gets its own pair in
    /// commonInitializations, so lists are never shared between types.
    /// </summary>
    protected SortedList m_compatibleDataTypes;
    protected SortedList m_PromotionalDataTypes;
    private static bool s_creatingUtility;

    #endregion

    #region Helper Methods

    /// <summary>
    /// A method to compare two datatypes
    /// </summary>
    /// <param name="type1"></param>
    /// <param name="type2"></param>
    /// <returns></returns>
    public override bool _AreTypesTheSame(VSDataType type1, VSDataType type2)
    {
      // Two nulls count as equal, so callers can compare unset column types without checking them
      // first.
      if (type1 == null && type2 == null)
      {
        return true;
      }

      // Exactly one null at this point means a mismatch.
      if (type1 == null || type2 == null)
      {
        return false;
      }

      // Comparison stops at the first differing attribute. DefaultValue is not compared, so two
      // types that differ only in their default value count as the same.
      if (!type1.Type.Equals(type2.Type))
        return false;
      if (type1.Length != type2.Length)
        return false;
      if (type1.Precision != type2.Precision)
        return false;
      if (type1.Scale != type2.Scale)
        return false;
      if (!type1.ForBitData.Equals(type2.ForBitData))
        return false;
      if (!type1.ForSBCSData.Equals(type2.ForSBCSData))
        return false;
      if (!type1.ForMixedData.Equals(type2.ForMixedData))
        return false;
      // The string inequality operator compares by value, so two null units, or two equal unit
      // strings, pass this check.
      if (type1.Unit != type2.Unit)
        return false;
      if (!type1.EBCDICSchema.Equals(type2.EBCDICSchema))
        return false;
			if (!type1.ASCIISchema.Equals(type2.ASCIISchema))
				return false;
      // The static String.Equals accepts nulls on either side, so an unset schema on both types
      // counts as equal.
      if (!String.Equals(type1.DataTypeSchema, type2.DataTypeSchema))
        return false;
			if (!type1.CCSID.Equals(type2.CCSID))
				return false;
			if (!type1.CCSIDLength.Equals(type2.CCSIDLength))
				return false;

      // Every attribute that describes the column declaration matched, including the encoding and
      // CCSID settings.
      return true;


    }

    /// <summary>
    /// A method to create the corresponding instance of the datatype.
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override VSDataType _ClassFactory(string type)
    {
      // A null name is treated as the default type rather than rejected.
      if (type == null)
        type = SQL_DEFAULT_TYPE;

      // Normalising first lets callers pass any case or padding; every comparison below assumes an
      // uppercased, trimmed name.
      type = type.Trim().ToUpper();
      // The checks run in a fixed order and return on the first match. Several alias spellings
      // lead to the same subclass, such as CHAR and CHARACTER, or the three VARCHAR spellings.
      if (type.Equals(SQL_TYPE_CHARACTER) || type.Equals(SQL_TYPE_CHAR))
        return new IBMDB2Character();

      if (type.Equals(SQL_TYPE_VARCHAR) || type.Equals(SQL_TYPE_CHAR_VARYING) ||
        type.Equals(SQL_TYPE_CHAR2_VARYING))
        return new IBMDB2VarChar();

      // Besides the constant, the run-together spellings LONGVARCHAR and LONGVAR also produce the
      // long varchar subclass.
      if (type.Equals(SQL_TYPE_LONGVARCHAR) || type.Equals("LONGVARCHAR") || type.Equals("LONGVAR"))
        return new IBMDB2LongVarChar();

      if (type.Equals(SQL_TYPE_GRAPHIC))
        return new IBMDB2Graphic();

      if (type.Equals(SQL_TYPE_VARGRAPHIC))
        return new IBMDB2VarGraphic();

      if (type.Equals(SQL_TYPE_LONGVARGRAPHIC) || type.Equals("LONGVARGRAPHIC"))
        return new IBMDB2LongVarGraphic();

      // BINARY has no subclass of its own; it is built as a character type with the bit-data
      // subtype requested.
      if (type.Equals(SQL_TYPE_BINARY))
      {
        IBMDB2Character db = new IBMDB2Character();
        db.ForBitData = true;
        return db;
      }

      if (type.Equals(SQL_TYPE_VARBINARY))
      {
        return new IBMDB2Varbinary();
      }


      // LONGVARBINARY is likewise built from the long varchar class with bit data requested, while
      // VARBINARY above has its own subclass.
      if (type.Equals(SQL_TYPE_LONGVARBINARY))
      {
        IBMDB2LongVarChar db = new IBMDB2LongVarChar();
        db.ForBitData = true;
        return db;
      }


      if (type.Equals(SQL_TYPE_DECIMAL) || type.Equals(SQL_TYPE_DEC))
        return new IBMDB2Decimal();

      if (type.Equals(SQL_TYPE_NUMERIC))
        return new IBMDB2Numeric();

      if (type.Equals(SQL_TYPE_INT) || type.Equals(SQL_TYPE_INTEGER))
        return new IBMDB2Integer();

      if (type.Equals(SQL_TYPE_SMALLINIT))
        return new IBMDB2SmallInit();

      if (type.Equals(SQL_TYPE_REAL))
        return new IBMDB2Real();

      if (type.Equals(SQL_TYPE_DOUBLE) || type.Equals(SQL_TYPE_DOUBLE_PRECISION))
        return new IBMDB2Double();

      if (type.Equals(SQL_TYPE_TIME))
        return new IBMDB2Time();

      if (type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP))
        return new IBMDB2TimeStamp();

      if (type.Equals(SQL_TYPE_CLOB))
        return new IBMDB2Clob();

      if (type.Equals(SQL_TYPE_BLOB))
        return new IBMDB2Blob();

      if (type.Equals(SQL_TYPE_DATE))
        return new IBMDB2Date();

      if (type.Equals(SQL_TYPE_BIGINT))
        return new IBMDB2BigInit();

      if (type.Equals(SQL_TYPE_FLOAT))
        return new IBMDB2Float();

      if (type.Equals(SQL_TYPE_DBCLOB))
        return new IBMDB2DBClob();

      if (type.Equals(SQL_TYPE_DECFLOAT))
        return new IBMDB2DecFloat();

      if (type.Equals(SQL_TYPE_DATALINK))
        return new IBMDB2Datalink();

      if (type.Equals(SQL_TYPE_IDENTITY))
        return new IBMDB2Identity();

      if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
        return new IBMDB2SpecialUDT();

      if (type.Equals(SQL_TYPE_ROWID))
        return new IBMDB2RowId();

      // Create & return generic instance of DataTypeDB2
      return new VSDataTypeDB2(type);  // (from type)

    } // classFactory::



    /// <summary>
    /// A method to get the corresponding .net datatype from the given datatype
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override Type _GetVSSystemEquivDataType(string type)
    {
      // Same null default and normalisation as _ClassFactory, so the two methods agree on which
      // spellings count as the same SQL type.
      if (type == null)
        type = SQL_DEFAULT_TYPE;

      type = type.Trim().ToUpper();
      // All character, graphic and character LOB types surface as String, whatever their length or
      // subtype.
      if (type.Equals(SQL_TYPE_CHAR2_VARYING) || type.Equals(SQL_TYPE_VARCHAR) || 
          type.Equals(SQL_TYPE_CHAR_VARYING) || type.Equals(SQL_TYPE_CHARACTER) ||
          type.Equals(SQL_TYPE_CHAR) || type.Equals(SQL_TYPE_GRAPHIC) ||
          type.Equals(SQL_TYPE_DBCLOB) || type.Equals(SQL_TYPE_CLOB) ||
          type.Equals(SQL_TYPE_VARGRAPHIC) || type.Equals(SQL_TYPE_LONGVARGRAPHIC)
         ||type.Equals(SQL_TYPE_LONGVARCHAR)
        )
        return typeof(String);

      // BLOB and ROWID both hold raw bytes, so both map to a byte array.
      if (type.Equals(SQL_TYPE_BLOB) || type.Equals(SQL_TYPE_ROWID))
        return typeof(Byte[]);

      if (type.Equals(SQL_TYPE_INT) || type.Equals(SQL_TYPE_INTEGER))
        return typeof(int);

      if (type.Equals(SQL_TYPE_SMALLINIT))
        return typeof(Int16);

      // FLOAT and REAL both map to the single-precision float type here, while DOUBLE maps to
      // Double.
      if (type.Equals(SQL_TYPE_FLOAT))
        return typeof(float);

      if (type.Equals(SQL_TYPE_REAL))
        return typeof(float);

      if (type.Equals(SQL_TYPE_DOUBLE) || type.Equals(SQL_TYPE_DOUBLE_PRECISION))
        return typeof(Double);

      if (type.Equals(SQL_TYPE_DECIMAL) || type.Equals(SQL_TYPE_DEC))
        return typeof(decimal);

      if (type.Equals(SQL_TYPE_BIGINT))
        return typeof(Int64);

      // DATE and both timestamp spellings become DateTime. TIME alone becomes TimeSpan, because it
      // carries no date part.
      if (type.Equals(SQL_TYPE_DATE) || type.Equals(SQL_TYPE_TIMESTMP) ||
         type.Equals(SQL_TYPE_TIMESTAMP))
        return typeof(DateTime);

      

      if (type.Equals(SQL_TYPE_TIME))
        return typeof(TimeSpan);

      if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
        return typeof(string);

      // Unrecognised names, including the user-defined special type checked just above, end up as
      // String.
      return typeof(String);

    } // method::_getVSSystemEquivDataType


    /// <summary>
    /// A static method to verify the equivalent CLR type
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override bool _IsValidCLRDataType(string type)
    {
      // Any exception (a null name, an empty name that has no first character, or a bad name for
      // Type.GetType) is caught below and reported as false.
      try
      {
        // keep as is in the xml file., and append System. at the beginning and capitalise first letter
        if (!type.StartsWith("System."))
        {
          type = type.Trim();
          // Short names are turned into System-qualified ones by capitalising the first character:
          // "int32" becomes "System.Int32" and "string" becomes "System.String". A keyword such as
          // "int" becomes "System.Int", which Type.GetType does not resolve.
          type = "System." + type[0].ToString().ToUpper() + type.Substring(1);
        }


        Type t = System.Type.GetType(type);

        // Type.GetType returns null for a name it cannot find in the loaded assemblies, so unknown
        // names give false without throwing.
        if (t == null)
        { return false; }

        // Only these ten CLR types are accepted. They are the targets that
        // _GetVSSystemEquivDataType can produce, apart from the single-precision float, which is
        // covered by float.
        if (
            t.Equals(typeof(string))
            ||
            t.Equals(typeof(short))
            ||
            t.Equals(typeof(int))
            ||
            t.Equals(typeof(long))
            ||
            t.Equals(typeof(double))
            ||
            t.Equals(typeof(float))
            ||
            t.Equals(typeof(DateTime))
            ||
            t.Equals(typeof(byte[]))
            ||
            t.Equals(typeof(decimal))
            ||
            t.Equals(typeof(TimeSpan))
           )
          return true;
      }
      catch (Exception e)
      {
        return false;
      }
      return false;
    }


    /// <summary>
    /// A method that returns a sortedlist which contains the cs sharp equivalent datatype and
    /// its DB2 equivalent datatype. Given the CLR datatype. Eg: Int16 -> SMALLINT
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override SortedList _DotNetClassFactory(string type)
    {
      // Returns the DB2 types a CLR type may map to, keyed by SQL type name. Any failure returns
      // the base class's full list instead, so callers always get a non-null list.
      SortedList l_sortedList = new SortedList();

      try
      {
        // keep as is in the xml file., and append System. at the beginning and capitalise first letter
        if (!type.StartsWith("System."))
        {
          // "float" would become "System.Float", which is not a .NET type name (the type is
          // System.Single), so it goes straight to the full list.
          if (type.Equals("float"))
          {
            return VSDataType.getAllInstancesOfTheDataTypesAsArray();
          }
          type = type.Trim();
          type = "System." + type[0].ToString().ToUpper() + type.Substring(1);
        }
        Type t = System.Type.GetType(type);

        // An unresolvable CLR name gives every supported type instead of an empty list.
        if (t == null)
          return VSDataType.getAllInstancesOfTheDataTypesAsArray();

        // The branches form an else-if chain, so a CLR type fills the list from exactly one
        // branch. Each branch adds distinct keys; SortedList.Add would throw on a duplicate key.
        if (t.Equals(typeof(string)))
        {
          l_sortedList.Add(SQL_TYPE_CHARACTER, VSDataType.ClassFactory(SQL_TYPE_CHARACTER));

          VSDataTypeDB2 varcharType = VSDataType.ClassFactory(SQL_TYPE_VARCHAR) as VSDataTypeDB2;
          // The VARCHAR candidate for strings is pre-sized to a length of 254 so it is ready to
          // use; the other string candidates keep the factory's default length.
          varcharType.Length = 254;
          l_sortedList.Add(SQL_TYPE_VARCHAR, varcharType);
          l_sortedList.Add(SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LONGVARCHAR));
          l_sortedList.Add(SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_VARGRAPHIC));
          l_sortedList.Add(SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_LONGVARGRAPHIC));
          l_sortedList.Add(SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(SQL_TYPE_GRAPHIC));
          l_sortedList.Add(SQL_TYPE_DBCLOB, VSDataType.ClassFactory(SQL_TYPE_DBCLOB));
          l_sortedList.Add(SQL_TYPE_CLOB, VSDataType.ClassFactory(SQL_TYPE_CLOB));
        }
        else if (t.Equals(typeof(double)))
        {
          l_sortedList.Add(SQL_TYPE_DOUBLE, VSDataType.ClassFactory(SQL_TYPE_DOUBLE));
          l_sortedList.Add(SQL_TYPE_FLOAT, VSDataType.ClassFactory(SQL_TYPE_FLOAT));
        }
        else if (t.Equals(typeof(Int64)))
        {
          l_sortedList.Add(SQL_TYPE_BIGINT, VSDataType.ClassFactory(SQL_TYPE_BIGINT));
        }
        else if (t.Equals(typeof(Int32)))
        {
          l_sortedList.Add(SQL_TYPE_INTEGER, VSDataType.ClassFactory(SQL_TYPE_INTEGER));
        }
        else if ((t.Equals(typeof(Int16))))
        {
          l_sortedList.Add(SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(SQL_TYPE_SMALLINIT));
        }

        else if (t.Equals(typeof(DateTime)))
        {
          l_sortedList.Add(SQL_TYPE_DATE, VSDataType.ClassFactory(SQL_TYPE_DATE));
          l_sortedList.Add(SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(SQL_TYPE_TIMESTAMP));
        }

        else if (t.Equals(typeof(TimeSpan)))
        {
          l_sortedList.Add(SQL_TYPE_TIME, VSDataType.ClassFactory(SQL_TYPE_TIME));
        }

        else if (t.Equals(typeof(decimal)))
        {
          // The decimal candidate gets precision 31. If the factory result is not a VSDataTypeDB2,
          // the as cast yields null, this line throws, and the catch returns the full list.
          VSDataTypeDB2 decType = VSDataType.ClassFactory(SQL_TYPE_DECIMAL) as VSDataTypeDB2;
          decType.Precision = 31;
          l_sortedList.Add(SQL_TYPE_DECIMAL, decType);
        }

        else if (t.Equals(typeof(byte[])))
        {
          // Byte arrays can map to BLOB or to the character types with bit data requested. The
          // keys reuse the plain character type names, because the subtype is stored on the
          // instance and not in the key.
          l_sortedList.Add(SQL_TYPE_BLOB, VSDataType.ClassFactory(SQL_TYPE_BLOB));

          VSDataTypeDB2 bitDataType = VSDataType.ClassFactory(SQL_TYPE_VARCHAR) as VSDataTypeDB2;
          bitDataType.ForBitData = true;
          l_sortedList.Add(SQL_TYPE_VARCHAR, bitDataType);

          bitDataType = VSDataType.ClassFactory(SQL_TYPE_CHARACTER) as VSDataTypeDB2;
          bitDataType.ForBitData = true;
          l_sortedList.Add(SQL_TYPE_CHARACTER, bitDataType);

          bitDataType = VSDataType.ClassFactory(SQL_TYPE_LONGVARCHAR) as VSDataTypeDB2;
          bitDataType.ForBitData = true;
          l_sortedList.Add(SQL_TYPE_LONGVARCHAR, bitDataType);
        }



        else if (t.Equals(typeof(float)))
        {
          l_sortedList.Add(SQL_TYPE_REAL, VSDataType.ClassFactory(SQL_TYPE_REAL));
        }


        else
        {
          // Resolvable CLR types with no DB2 mapping, such as bool, also fall back to the full
          // list.
          return VSDataType.getAllInstancesOfTheDataTypesAsArray();
        }
      }
      catch (Exception e)
      {
        return VSDataType.getAllInstancesOfTheDataTypesAsArray();
      }

      return l_sortedList;
    }



    /// <summary>
    /// A method that returns the entire list of VSDataTypes as a sortedList that are supported by our provider
    /// </summary>
    /// <returns></returns>
    public override SortedList _GetAllInstancesOfTheDataTypesAsArray()
    {
      // Builds a fresh list on every call, so callers can change the instances without affecting
      // each other. SortedList orders the entries by type name, not by the order they are added
      // here.
      SortedList l_sortedList = new SortedList();

      // Eighteen types are offered. The alias spellings, NUMERIC, DECFLOAT, DATALINK, ROWID,
      // BINARY and VARBINARY are not included, although _ClassFactory can still build them.
      l_sortedList.Add(SQL_TYPE_REAL, VSDataType.ClassFactory(SQL_TYPE_REAL));
      l_sortedList.Add(SQL_TYPE_TIME, VSDataType.ClassFactory(SQL_TYPE_TIME));
      l_sortedList.Add(SQL_TYPE_CHARACTER, VSDataType.ClassFactory(SQL_TYPE_CHARACTER));
      l_sortedList.Add(SQL_TYPE_VARCHAR, VSDataType.ClassFactory(SQL_TYPE_VARCHAR));
      l_sortedList.Add(SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LONGVARCHAR));
      l_sortedList.Add(SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_VARGRAPHIC));
      l_sortedList.Add(SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_LONGVARGRAPHIC));
      l_sortedList.Add(SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(SQL_TYPE_GRAPHIC));
      l_sortedList.Add(SQL_TYPE_DBCLOB, VSDataType.ClassFactory(SQL_TYPE_DBCLOB));
      l_sortedList.Add(SQL_TYPE_CLOB, VSDataType.ClassFactory(SQL_TYPE_CLOB));
      l_sortedList.Add(SQL_TYPE_BIGINT, VSDataType.ClassFactory(SQL_TYPE_BIGINT));
      l_sortedList.Add(SQL_TYPE_INTEGER, VSDataType.ClassFactory(SQL_TYPE_INTEGER));
      l_sortedList.Add(SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(SQL_TYPE_SMALLINIT));
      l_sortedList.Add(SQL_TYPE_DOUBLE, VSDataType.ClassFactory(SQL_TYPE_DOUBLE));
      l_sortedList.Add(SQL_TYPE_FLOAT, VSDataType.ClassFactory(SQL_TYPE_FLOAT));
      l_sortedList.Add(SQL_TYPE_DECIMAL, VSDataType.ClassFactory(SQL_TYPE_DECIMAL));
      l_sortedList.Add(SQL_TYPE_DATE, VSDataType.ClassFactory(SQL_TYPE_DATE));
      l_sortedList.Add(SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(SQL_TYPE_TIMESTAMP));

      return l_sortedList;
    }



    /// <summary>
    /// A method that returns the equivalent db2 type, given a .net datatype
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override string _GetDB2TOVSSystemEquivDataType(string type)
    {
      // Expects a name Type.GetType can resolve, such as "System.Int32"; there is no short-name
      // expansion here, unlike _IsValidCLRDataType.
      if (type == null)
        return SQL_DEFAULT_TYPE;

      try
      {
        // An unresolved name makes t null, and the call to Equals then throws into the catch, so
        // such names map to VARCHAR, as unmatched types do.
        Type t = System.Type.GetType(type);

        // Each CLR type maps to one preferred SQL type: string picks CHARACTER, and DateTime picks
        // DATE rather than TIMESTAMP.
        if (t.Equals(typeof(string)))
          return VSDataType.SQL_TYPE_CHARACTER;

        if (t.Equals(typeof(byte[])))
          return VSDataType.SQL_TYPE_BLOB;

        if (t.Equals(typeof(int)))
          return VSDataType.SQL_TYPE_INTEGER;

        if (t.Equals(typeof(double)))
          return VSDataType.SQL_TYPE_DOUBLE;

        if (t.Equals(typeof(DateTime)))
          return VSDataType.SQL_TYPE_DATE;

        if (t.Equals(typeof(float)))
          return VSDataType.SQL_TYPE_FLOAT;

        if (t.Equals(typeof(long)))
          return VSDataType.SQL_TYPE_BIGINT;

        if (t.Equals(typeof(short)))
          return VSDataType.SQL_TYPE_SMALLINIT;

        if (t.Equals(typeof(decimal)))
          return VSDataType.SQL_TYPE_DECIMAL;

        if (t.Equals(typeof(TimeSpan)))
          return VSDataType.SQL_TYPE_TIME;
      }
      catch (Exception e)
      {
        return VSDataType.SQL_TYPE_VARCHAR;
      }

      // Resolved CLR types with no entry above (bool, for example) also become VARCHAR.
      return VSDataType.SQL_TYPE_VARCHAR;


    }

    /// <summary>
    /// A method to get the .net datatype for the given db2 datatype
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override string _GetVSSystemEquivDataTypeToString(string type)
    {
      // Mirrors _GetVSSystemEquivDataType but returns type names as text for display or code
      // generation. It lists the user-defined special type among the string types directly instead
      // of checking it separately.
      if (type == null)
        type = SQL_DEFAULT_TYPE;

      type = type.Trim().ToUpper();
      if (type.Equals(SQL_TYPE_CHAR2_VARYING) || type.Equals(SQL_TYPE_VARCHAR) ||
          type.Equals(SQL_TYPE_CHAR_VARYING) || type.Equals(SQL_TYPE_CHARACTER) ||
          type.Equals(SQL_TYPE_CHAR) || type.Equals(SQL_TYPE_GRAPHIC) ||
          type.Equals(SQL_TYPE_DBCLOB) || type.Equals(SQL_TYPE_CLOB) ||
          type.Equals(SQL_TYPE_VARGRAPHIC) || type.Equals(SQL_TYPE_LONGVARGRAPHIC)
         || type.Equals(SQL_TYPE_LONGVARCHAR)
         || type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED)
        )
        return "string";

      if (type.Equals(SQL_TYPE_BLOB) || type.Equals(SQL_TYPE_ROWID))
        return "Byte[]";

      if (type.Equals(SQL_TYPE_INT) || type.Equals(SQL_TYPE_INTEGER))
        return "int";

      if (type.Equals(SQL_TYPE_SMALLINIT))
        return "short";

      if (type.Equals(SQL_TYPE_FLOAT))
        return "float";

      // REAL gives "Single" while FLOAT gives "float"; both name the same single-precision CLR
      // type.
      if (type.Equals(SQL_TYPE_REAL))
        return "Single";

      if (type.Equals(SQL_TYPE_DOUBLE) || type.Equals(SQL_TYPE_DOUBLE_PRECISION))
        return "double";

      if (type.Equals(SQL_TYPE_DECIMAL) || type.Equals(SQL_TYPE_DEC))
        return "Decimal";

      if (type.Equals(SQL_TYPE_BIGINT))
        return "long";

      if (type.Equals(SQL_TYPE_DATE) || type.Equals(SQL_TYPE_TIMESTMP) ||
         type.Equals(SQL_TYPE_TIMESTAMP))
        return "DateTime";

      

      if (type.Equals(SQL_TYPE_TIME))
        return "TimeSpan";

      // Unknown names fall back to "string", which matches the String fallback of the
      // Type-returning version.
      return "string";

    } // method::_getVSSystemEquivDataTypeToString


    /// <summary>
    /// A method that returns the equivalent datatype enum in IBM.data.db2
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override Object _GetIBMDataDB2EquivalentDtypeEnum(string type)
    {
      // Input is trimmed and uppercased when present. The exact names are checked first, then the
      // LONG forms, then the bit-data forms, so a plain name never reaches the substring checks.
      if (type != null)
        type = type.Trim().ToUpper();

      // normal cases
      if (type.Equals(SQL_TYPE_BIGINT))
        return DB2Type.BigInt;

      if (type.Equals(SQL_TYPE_INT) || type.Equals(SQL_TYPE_INTEGER))
        return DB2Type.Integer;

      if (type.Equals(SQL_TYPE_CLOB))
        return DB2Type.Clob;

      if (type.Equals(SQL_TYPE_BLOB))
        return DB2Type.Blob;

      if (type.Equals(SQL_TYPE_DBCLOB))
        return DB2Type.DbClob;

      if (type.Equals(SQL_TYPE_SMALLINIT))
        return DB2Type.SmallInt;

      if (type.Equals(SQL_TYPE_CHARACTER) || type.Equals(SQL_TYPE_CHAR))
        return DB2Type.Char;

      if (type.Equals(SQL_TYPE_VARCHAR) || type.Equals(SQL_TYPE_CHAR_VARYING) ||
        type.Equals(SQL_TYPE_CHAR2_VARYING))
        return DB2Type.VarChar;

      if (type.Equals(SQL_TYPE_LONGVARCHAR))
        return DB2Type.LongVarChar;

      if (type.Equals(SQL_TYPE_GRAPHIC))
        return DB2Type.Graphic;

      if (type.Equals(SQL_TYPE_VARGRAPHIC))
        return DB2Type.VarGraphic;

      if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
        return DB2Type.LongVarGraphic;

      if (type.Equals(SQL_TYPE_DECIMAL))
        return DB2Type.Decimal;

      // DEC maps to Numeric while DECIMAL maps to Decimal, even though _ClassFactory builds the
      // same subclass for both spellings.
      if (type.Equals(SQL_TYPE_DEC))
        return DB2Type.Numeric;

      if (type.Equals(SQL_TYPE_FLOAT))
        return DB2Type.Float;

      if (type.Equals(SQL_TYPE_DATE))
        return DB2Type.Date;

      if (type.Equals(SQL_TYPE_TIME))
        return DB2Type.Time;

      if (type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP))
        return DB2Type.Timestamp;

      if (type.Equals(SQL_TYPE_REAL))
        return DB2Type.Real;

      if (type.Equals(SQL_TYPE_DOUBLE) || type.Equals(SQL_TYPE_DOUBLE_PRECISION))
        return DB2Type.Double;

      // long types
      if (type.StartsWith("LONG"))
      {
        // For names that begin with LONG, the presence of BIT separates the binary long varchar
        // from the character one; the varchar spelling is then found with IndexOf anywhere in the
        // name.
        if (type.IndexOf("BIT") != -1)
        {
          if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 ||
              type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
            return DB2Type.LongVarBinary;
        }
        else
        {
          if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 ||
              type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
            return DB2Type.LongVarChar;

          if (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)
            return DB2Type.LongVarGraphic;
        }
      }

      // bit data types
      if (type.IndexOf("BIT") != -1)
      {
        // The varying forms are tested before the character forms, as CHARACTER VARYING and
        // CHAR VARYING begin with the CHAR spellings too.
        if (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) ||
            type.StartsWith(SQL_TYPE_CHAR2_VARYING))
          return DB2Type.VarBinary;

        if (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))
          return DB2Type.Binary;
      }

      // Any unmatched name comes back as the fixed-length character code.
      return DB2Type.Char;

    }

    public override string _GetDB2TypeFromIBMDataDB2DtypeEnum(System.Enum type)
    {
      // Reverse lookup from a provider enum value to the SQL type name. Enum.Equals matches only
      // when the boxed value has the same enum type and value, so a value of a different enum type
      // reaches the VARCHAR fallback.
      if (type.Equals(DB2Type.BigInt))
        return SQL_TYPE_BIGINT;

      if (type.Equals(DB2Type.Integer))
        return SQL_TYPE_INTEGER;

      if (type.Equals(DB2Type.Clob))
        return SQL_TYPE_CLOB;

      if (type.Equals(DB2Type.Blob))
        return SQL_TYPE_BLOB;

      if (type.Equals(DB2Type.DbClob))
        return SQL_TYPE_DBCLOB;

      if (type.Equals(DB2Type.SmallInt))
        return SQL_TYPE_SMALLINIT;

      if (type.Equals(DB2Type.Char))
        return SQL_TYPE_CHARACTER;

      if (type.Equals(DB2Type.VarChar))
        return SQL_TYPE_VARCHAR;

      if (type.Equals(DB2Type.LongVarChar))
        return SQL_TYPE_LONGVARCHAR;

      if (type.Equals(DB2Type.Graphic))
        return SQL_TYPE_GRAPHIC;

      if (type.Equals(DB2Type.VarGraphic))
        return SQL_TYPE_VARGRAPHIC;

      if (type.Equals(DB2Type.LongVarGraphic))
        return SQL_TYPE_LONGVARGRAPHIC;

      if (type.Equals(DB2Type.VarBinary))
        return SQL_TYPE_VARBINARY;

      if (type.Equals(DB2Type.LongVarBinary))
        return SQL_TYPE_LONGVARBINARY;

      if (type.Equals(DB2Type.Decimal))
        return SQL_TYPE_DECIMAL;

      if (type.Equals(DB2Type.Numeric))
        return SQL_TYPE_DEC;

      if (type.Equals(DB2Type.Float))
        return SQL_TYPE_FLOAT;

      if (type.Equals(DB2Type.Date))
        return SQL_TYPE_DATE;

      if (type.Equals(DB2Type.Time))
        return SQL_TYPE_TIME;

      if (type.Equals(DB2Type.Timestamp))
        return SQL_TYPE_TIMESTAMP;

      if (type.Equals(DB2Type.Real))
        return SQL_TYPE_REAL;

      if (type.Equals(DB2Type.Double))
        return SQL_TYPE_DOUBLE;

      // DecimalFloat has a reverse mapping here but no forward case in
      // _GetIBMDataDB2EquivalentDtypeEnum.
      if (type.Equals(DB2Type.DecimalFloat))
        return SQL_TYPE_DECFLOAT;

      return SQL_TYPE_VARCHAR;
    }


    /// <summary>
    /// A method that returns the string that contains the .net definition of the equivalent ibm.data datatype
    /// So that the code can be inserted if required
    /// The DB2Types are case-sensitive
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public override string _GetIBMDataDB2EquivalentDtype(string type)
    {
      // normal cases
      if (type.Equals(SQL_TYPE_CHARACTER) || type.Equals(SQL_TYPE_CHAR))
        return "IBM.Data.DB2.DB2Type.Char";

      // Unlike the enum version, this method neither trims nor uppercases, so the name must
      // already match the constants exactly; a null name throws.
      if (type.Equals(SQL_TYPE_VARCHAR) || type.Equals(SQL_TYPE_CHAR_VARYING) ||
        type.Equals(SQL_TYPE_CHAR2_VARYING))
        return "IBM.Data.DB2.DB2Type.VarChar";

      if (type.Equals(SQL_TYPE_LONGVARCHAR))
        return "IBM.Data.DB2.DB2Type.LongVarChar";

      if (type.Equals(SQL_TYPE_GRAPHIC))
        return "IBM.Data.DB2.DB2Type.Graphic";

      if (type.Equals(SQL_TYPE_VARGRAPHIC))
        return "IBM.Data.DB2.DB2Type.VarGraphic";

      if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
        return "IBM.Data.DB2.DB2Type.LongVarGraphic";

      if (type.Equals(SQL_TYPE_BINARY))
        return "IBM.Data.DB2.DB2Type.Binary";

      if (type.Equals(SQL_TYPE_VARBINARY))
        return "IBM.Data.DB2.DB2Type.VarBinary";

      if (type.Equals(SQL_TYPE_DECIMAL))
        return "IBM.Data.DB2.DB2Type.Decimal";

      if (type.Equals(SQL_TYPE_DEC))
        return "IBM.Data.DB2.DB2Type.Numeric";

      if (type.Equals(SQL_TYPE_INT) || type.Equals(SQL_TYPE_INTEGER))
        return "IBM.Data.DB2.DB2Type.Integer";

      if (type.Equals(SQL_TYPE_SMALLINIT))
        return "IBM.Data.DB2.DB2Type.SmallInt";

      if (type.Equals(SQL_TYPE_REAL))
        return "IBM.Data.DB2.DB2Type.Real";

      if (type.Equals(SQL_TYPE_FLOAT))
        return "IBM.Data.DB2.DB2Type.Float";

      if (type.Equals(SQL_TYPE_DOUBLE) || type.Equals(SQL_TYPE_DOUBLE_PRECISION))
        return "IBM.Data.DB2.DB2Type.Double";

      if (type.Equals(SQL_TYPE_TIME))
        return "IBM.Data.DB2.DB2Type.Time";

      if (type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP))
        return "IBM.Data.DB2.DB2Type.Timestamp";

      if (type.Equals(SQL_TYPE_CLOB))
        return "IBM.Data.DB2.DB2Type.Clob";

      if (type.Equals(SQL_TYPE_BLOB))
        return "IBM.Data.DB2.DB2Type.Blob";

      if (type.Equals(SQL_TYPE_DATE))
        return "IBM.Data.DB2.DB2Type.Date";

      if (type.Equals(SQL_TYPE_BIGINT))
        return "IBM.Data.DB2.DB2Type.BigInt";

      if (type.Equals(SQL_TYPE_DBCLOB))
        return "IBM.Data.DB2.DB2Type.DbClob";

      // ROWID has a code mapping here but not in the enum mapping above.
      if (type.Equals(SQL_TYPE_ROWID))
        return "IBM.Data.DB2.DB2Type.RowId";

      // long types
      if (type.StartsWith("LONG"))
      {
        if (type.IndexOf("BIT") != -1)
        {
          if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 ||
              type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
            return "IBM.Data.DB2.DB2Type.LongVarBinary";
        }
        else
        {
          if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 ||
              type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
            return "IBM.Data.DB2.DB2Type.LongVarChar";

          if (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)
            return "IBM.Data.DB2.DB2Type.LongVarGraphic";
        }
      }

      // bit data types
      if (type.IndexOf("BIT") != -1)
      {
        if (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) ||
            type.StartsWith(SQL_TYPE_CHAR2_VARYING))
          return "IBM.Data.DB2.DB2Type.VarBinary";

        if (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))
          return "IBM.Data.DB2.DB2Type.Binary";
      }

      // Null tells the caller there is no DB2Type text for this name, so no declaration text is
      // generated.
      return null;

    } // method::_getIBMDataDB2EquivalentDtype


    /// <summary>
    /// A method to get the corresponding db2 datatype for the given dtype constant
    /// </summary>
    /// <param name="dtype"></param>
    /// <returns></returns>
    public override string _GetDB2EquivalentType(string dtype)
    {
      // Converts an OLE DB DBTYPE indicator name to a SQL type. The name is uppercased but not
      // trimmed, and a null argument throws.
      dtype = dtype.ToUpper();
      if (dtype.Equals("DBTYPE_I2"))
        return VSDataType.SQL_TYPE_SMALLINIT;

      if (dtype.Equals("DBTYPE_I4"))
        return VSDataType.SQL_TYPE_INTEGER;

      if (dtype.Equals("DBTYPE_I8"))
        return VSDataType.SQL_TYPE_BIGINT;

      if (dtype.Equals("DBTYPE_R4"))
        return VSDataType.SQL_TYPE_REAL;

      if (dtype.Equals("DBTYPE_R8"))
        return VSDataType.SQL_TYPE_DOUBLE;

      if (dtype.Equals("DBTYPE_DBTIMESTAMP"))
        return VSDataType.SQL_TYPE_TIMESTAMP;

      if (dtype.Equals("DBTYPE_DBDATE"))
        return VSDataType.SQL_TYPE_DATE;

      if (dtype.Equals("DBTYPE_DBTIME"))
        return VSDataType.SQL_TYPE_TIME;

      // Byte strings become CHARACTER, and wide strings become GRAPHIC, the double-byte character
      // type.
      if (dtype.Equals("DBTYPE_BYTES"))
        return VSDataType.SQL_TYPE_CHARACTER;

      if (dtype.Equals("DBTYPE_WSTR"))
        return VSDataType.SQL_TYPE_GRAPHIC;

      if (dtype.Equals("DBTYPE_STR"))
        return VSDataType.SQL_TYPE_VARCHAR;

      if (dtype.Equals("DBTYPE_NUMERIC"))
        return VSDataType.SQL_TYPE_DECIMAL;


      // Any indicator not listed, including DBTYPE_BOOL or DBTYPE_GUID, becomes VARCHAR.
      return VSDataType.SQL_TYPE_VARCHAR;

    } // method::_getDB2EquivalentType



    /// <summary>
    /// A method that returns a string form of the encoding schema selected for this particular datatype
    /// </summary>
    /// <returns></returns>
    public override string ToEncodingSchemaString()
    {
      // With this class's DefaultSchema getter, one of the three branches always matches, because
      // the default is true exactly when neither the ASCII flag nor the EBCDIC flag is set.
      if (DefaultSchema)
        return VSDataType.ENCODING_DEFAULT;
      else if (EBCDICSchema)
        return VSDataType.ENCODING_EBCDIC;
      else if (ASCIISchema)
        return VSDataType.ENCODING_ASCII;

      return null;

    }


    /// <summary>
    /// A method to copy all the attributes from the given VSDataType to current type
    /// </summary>
    /// <param name="vsdt"></param>
    public override VSDataType CopyAllAttributes(VSDataType vsdt)
    {
      // Copies from this instance into the argument and returns the argument. An argument that is
      // not a VSDataTypeDB2 is returned untouched. Type itself is never copied, because it has no
      // setter.
      VSDataTypeDB2 type = vsdt as VSDataTypeDB2;
      if (type != null)
      {
        type.ASCIISchema = ASCIISchema;
        type.CCSID = CCSID;
        type.CCSIDLength = CCSIDLength;
        // DefaultSchema is assigned after ASCIISchema, but its setter only acts on true. That
        // happens only when the source has neither encoding flag, so clearing the target's flags
        // agrees with the values copied.
        type.DefaultSchema = DefaultSchema;
        type.DefaultValue = DefaultValue;
        type.EBCDICSchema = EBCDICSchema;
        type.DataTypeSchema = DataTypeSchema;
        type.ForBitData = ForBitData;
        type.ForMixedData = ForMixedData;
        type.ForSBCSData = ForSBCSData;
        type.Length = Length;
        // NoCharSubType follows the three subtype flags. Its setter acts only on true, and that
        // happens only when all three copied flags are already false.
        type.NoCharSubType = NoCharSubType;
        type.Precision = Precision;
        type.Scale = Scale;
        type.Unit = Unit;
      }
      return vsdt;
    }


    /// <summary>
    /// A method that checks whether the given node describes a system type with codepage 0 (bit data)
    /// </summary>
    /// <param name="dNode"></param>
    /// <returns></returns>

    public override bool _CheckForBitDataExistence(XmlNode dNode)
    {
      // A node with no CODEPAGE element is never bit data here.
      int codepageExist = -1;
      if (dNode.SelectSingleNode("CODEPAGE") != null)
      {
        try
        {
          // The element content is read through Utilities and parsed as an integer; text that is not
          // a number ends the check with false.
          codepageExist = Int32.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToInt(dNode, "CODEPAGE"));
        }
        catch (Exception e)
        {
          codepageExist = -1;
          return false;
        }

        // Bit data needs code page 0 and a type from the SYSIBM schema. A user-defined type in
        // another schema with code page 0 is not treated as bit data.
        if (codepageExist == 0)
        {
          // we can have a char or a varchar of 0 length...too !!!
          String type = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(dNode, "TYPESCHEMA");
          if (type != null && type.Trim().ToUpper().Equals("SYSIBM"))
          {
            return true;
          }
        }
      }

      return false;


    }


    #endregion

    #region Extended utility methods of this class

    /// <summary>
    /// This method will get the corresponding data type from xml
    /// </summary>
    /// <param name="p_node"></param>
    /// <param name="p_vsdt"></param>
    /// <returns></returns>
    private VSDataTypeDB2 getTypeSpecificAttributesFromXML(XmlNode p_node, VSDataTypeDB2 p_vsdt)
    {
      // Each element is optional, and a missing element leaves that property at its current value.
      // Int32.Parse and Boolean.Parse are not guarded, so malformed content throws to the caller.
      if (p_node.SelectSingleNode("LENGTH") != null)
        p_vsdt.Length = Int32.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(p_node, "LENGTH"));

      if (p_node.SelectSingleNode("PRECISION") != null)
        p_vsdt.m_precision = Int32.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(p_node, "PRECISION"));

      if (p_node.SelectSingleNode("SCALE") != null)
        p_vsdt.m_scale = Int32.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(p_node, "SCALE"));

      if (p_node.SelectSingleNode("UNIT") != null)
        p_vsdt.m_unit = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(p_node, "UNIT");


      // When FOR_BIT_DATA is absent, as in catalog rows, the bit-data flag is derived from
      // CODEPAGE and TYPESCHEMA instead.
      if (p_node.SelectSingleNode("FOR_BIT_DATA") != null)
        p_vsdt.ForBitData = Boolean.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(p_node, "FOR_BIT_DATA"));
      else
        p_vsdt.ForBitData = CheckForBitDataExistence(p_node);


      if (p_node.SelectSingleNode("FOR_SBCS_DATA") != null)
        p_vsdt.ForSBCSData = Boolean.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(p_node, "FOR_SBCS_DATA"));

      if (p_node.SelectSingleNode("FOR_MIXED_DATA") != null)
        p_vsdt.ForMixedData = Boolean.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(p_node, "FOR_MIXED_DATA"));


			// The element names read here match the ones ToXML and GetXML write, so output from
			// either writer can be read back by this method.
			if (p_node.SelectSingleNode("EBCDIC_SCHEMA") != null)
				p_vsdt.EBCDICSchema = Boolean.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(p_node, "EBCDIC_SCHEMA"));

			if (p_node.SelectSingleNode("ASCII_SCHEMA") != null)
				p_vsdt.ASCIISchema = Boolean.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(p_node, "ASCII_SCHEMA"));

			if (p_node.SelectSingleNode("DATA_TYPE_SCHEMA") != null)
				p_vsdt.DataTypeSchema = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(p_node, "DATA_TYPE_SCHEMA");

			if (p_node.SelectSingleNode("CCSID") != null)
				p_vsdt.CCSID = Boolean.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(p_node, "CCSID"));

			if (p_node.SelectSingleNode("CCSID_LENGTH") != null)
				p_vsdt.CCSIDLength = Int32.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToInt(p_node, "CCSID_LENGTH"));


      // for decimal and float the precision defaults to the length
      if (p_vsdt.Type.Equals(VSDataType.SQL_TYPE_DECIMAL) || p_vsdt.Type.Equals(VSDataType.SQL_TYPE_FLOAT))
      {
        // For DECIMAL and FLOAT, precision is first set from length and then overridden by
        // PRECISION if present. With LENGTH 10 and no PRECISION element, precision becomes 10.
        p_vsdt.m_precision = p_vsdt.Length;
        if (p_node.SelectSingleNode("PRECISION") != null)
          p_vsdt.m_precision = Int32.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(p_node, "PRECISION"));
      }


      return p_vsdt;

    }


    /// <summary>
    /// This method will build the xml string for all the attributes
    /// </summary>
    /// <param name="root"></param>
    /// <returns></returns>
    public override void ToXML(XmlNode root)
    {
      // All attributes go under one DB2_DATA_TYPE_SPECIFICS child appended to root; root must
      // belong to a document, because OwnerDocument is used to create nodes.
      XmlNode l_DB2TypeSpecifics = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DB2_DATA_TYPE_SPECIFICS", "");
      root.AppendChild(l_DB2TypeSpecifics);

      XmlNode l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TYPENAME", "");
      // TYPENAME is written for reference, but the reader above does not restore the type from it;
      // the type comes from whoever builds the instance.
      l.InnerText = this.Type;
      l_DB2TypeSpecifics.AppendChild(l);

      l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "LENGTH", "");
      l.InnerText = this.m_length.ToString();
      l_DB2TypeSpecifics.AppendChild(l);

      l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "PRECISION", "");
      l.InnerText = this.m_precision.ToString();
      l_DB2TypeSpecifics.AppendChild(l);

      l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "SCALE", "");
      l.InnerText = this.m_scale.ToString();
      l_DB2TypeSpecifics.AppendChild(l);

      // UNIT is the only element that can be left out; every other element is always written.
      if (this.m_unit != null)
      {
        l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "UNIT", "");
        l.InnerText = this.m_unit.ToString();
        l_DB2TypeSpecifics.AppendChild(l);
      }

      // append boolean attributes
      l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_BIT_DATA", "");
      // Boolean.ToString writes True or False, which Boolean.Parse accepts when the XML is read
      // back.
      l.InnerText = this.ForBitData.ToString();
      l_DB2TypeSpecifics.AppendChild(l);

      l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_SBCS_DATA", "");
      l.InnerText = this.ForSBCSData.ToString();
      l_DB2TypeSpecifics.AppendChild(l);

      l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_MIXED_DATA", "");
      l.InnerText = this.ForMixedData.ToString();
      l_DB2TypeSpecifics.AppendChild(l);

      l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "EBCDIC_SCHEMA", "");
      l.InnerText = this.EBCDICSchema.ToString();
      l_DB2TypeSpecifics.AppendChild(l);

			l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "ASCII_SCHEMA", "");
			l.InnerText = this.ASCIISchema.ToString();
			l_DB2TypeSpecifics.AppendChild(l);

			l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DATA_TYPE_SCHEMA", "");
			l.InnerText = this.DataTypeSchema;
			l_DB2TypeSpecifics.AppendChild(l);

			l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID", "");
			l.InnerText = this.CCSID.ToString();
			l_DB2TypeSpecifics.AppendChild(l);

			l = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID_LENGTH", "");
			l.InnerText = this.CCSIDLength.ToString();
			l_DB2TypeSpecifics.AppendChild(l);

    }



    public override void GetXML(XmlTextWriter writer)
    {
      // Streams the same elements, in the same order, as ToXML. A change to the element set must
      // be made in both methods and in the reader.
      writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");
      writer.WriteElementString("TYPENAME", this.Type);
      writer.WriteElementString("LENGTH", this.m_length.ToString());
      writer.WriteElementString("PRECISION", this.m_precision.ToString());
      writer.WriteElementString("SCALE", this.m_scale.ToString());
      if (this.m_unit != null)
        writer.WriteElementString("UNIT", this.m_unit.ToString());

      // append boolean attributes
      writer.WriteElementString("FOR_BIT_DATA", this.ForBitData.ToString());

      writer.WriteElementString("FOR_SBCS_DATA", this.ForSBCSData.ToString());

      writer.WriteElementString("FOR_MIXED_DATA", this.ForMixedData.ToString());

      writer.WriteElementString("EBCDIC_SCHEMA", this.EBCDICSchema.ToString());

			writer.WriteElementString("ASCII_SCHEMA", this.ASCIISchema.ToString());

			writer.WriteElementString("DATA_TYPE_SCHEMA", this.DataTypeSchema);

			writer.WriteElementString("CCSID", this.CCSID.ToString());

			writer.WriteElementString("CCSID_LENGTH", this.CCSIDLength.ToString());
      
      writer.WriteEndElement();
    }


    /// <summary>
    /// A method that converts a string into its equivalent encoding schema type
    /// </summary>
    /// <param name="encoding"></param>
    public override void StringToEncodingSchema(String encoding)
    {
      // Anything that is neither the ASCII nor the EBCDIC constant selects the default schema,
      // including unknown text; a null argument throws.
      if (encoding.Equals(ENCODING_ASCII))
        ASCIISchema = true;
      else if (encoding.Equals(ENCODING_EBCDIC))
        EBCDICSchema = true;
      else
        DefaultSchema = true;

    }


    /// <summary>
    /// A method to convert the value
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public override Object ConvertValue(string val)
    {
      // The text is returned as is; no parsing into the column's CLR type is done at this level.
      return val;


    }


    /// <summary>
    /// A method that gets the value stored in the datatype and returns it as a string
    /// </summary>
    /// <param name="dbParam"></param>
    /// <returns></returns>
    public override String ConvertToString(DbParameter dbParam)
    {
      // Expects a DB2Parameter; for any other parameter type the as cast gives null and the Value
      // access throws.
      DB2Parameter db2Param = dbParam as DB2Parameter;

      String l_str = null;

      // Both a null value and DBNull become null, so callers cannot tell the two apart from the
      // result.
      if (db2Param.Value == null)
      {
        return null;
      }
      else if (!db2Param.Value.Equals(System.DBNull.Value))
      {
        try
        {
          // Convert.ToString uses the current culture for numbers and dates; any conversion
          // failure also yields null.
          l_str = Convert.ToString(db2Param.Value);
        }
        catch (Exception e)
        {
          l_str = null;
        }
      }
      else
      {
        return null;
      }

      return l_str;
    }


    /// <summary>
    /// A method to get the string form of character subtype they are allowed to have.
    /// </summary>
    /// <returns></returns>
    public override string ToCharSubTypeString()
    {
      // Only one subtype string is reported, with priority bit, SBCS, mixed, then CCSID, so a type
      // with several flags set shows the first one.
      if (ForBitData)
        return CHAR_FOR_BIT_DATA;
      else if (ForSBCSData)
        return CHAR_FOR_SBCS_DATA;
      else if (ForMixedData)
        return CHAR_FOR_MIXED_DATA;
			else if (CCSID)
				return CCSID_CHAR_SUBTYPE;


      return CHAR_NO_SUBTYPE;


    }

    /// <summary>
    /// A method to convert the string to the corresponding enum datatype
    /// </summary>
    /// <param name="subType"></param>
    public override void StringToCharSubType(string subType)
    {
      // Inverse of ToCharSubTypeString; text that matches no subtype constant selects no subtype.
      if (subType.Equals(CHAR_FOR_BIT_DATA))
        ForBitData = true;
      else if (subType.Equals(CHAR_FOR_MIXED_DATA))
        ForMixedData = true;
      else if (subType.Equals(CHAR_FOR_SBCS_DATA))
        ForSBCSData = true;
			else if (subType.Equals(CCSID_CHAR_SUBTYPE))
				CCSID = true;
      else
        NoCharSubType = true;

    }
    #endregion

    #region Local methods

    /// <summary>
    /// A method that does the common initializations for all the datatype
    /// </summary>
    /// <param name="type"></param>
    private void commonInitializations(String type)
    {
      //initializing the statics from the base class
      if (VSDataType.m_utility == null && !s_creatingUtility)
      {
        // Fills the shared static utility slot in the base class with an instance of this class
        // when it is still empty.
        s_creatingUtility = true;
        VSDataType.m_utility = new VSDataTypeDB2();
        s_creatingUtility = false;
      }

      if (type == null)
        type = VSDataType.SQL_DEFAULT_TYPE;

      // The type name is stored trimmed and uppercased, so Type always matches the uppercase
      // constants used by the lookups.
      m_type = type.Trim().ToUpper();
      m_length = 0;
      m_scale = 0;
      m_precision = 0;
      m_unit = null;
      m_defaultValue = "NULL"; // default value for most of the datatype
      m_maxLength = SQL_NOT_APPLICABLE;
      m_CCSID = false;//Bidi_II
      m_CCSIDLength = SQL_NOT_APPLICABLE;
      // Starting with no subtype and the default encoding schema clears every character-subtype
      // and encoding flag.
      NoCharSubType = true;
      DefaultSchema = true;

      // Fresh lists for each instance; the compatibility and promotion methods below clear and
      // refill these same objects.
      m_compatibleDataTypes = new SortedList();
      m_PromotionalDataTypes = new SortedList();
    }



    #region COMPATIBILITY AND PROMOTION datatype

    /// <summary>
    /// A method to reset the compatibility data type list
    /// </summary>
    /// <returns></returns>
    public override SortedList ReSetCompatibilityDataTypeList()
    {
      // Clears in place and returns the same list object, so any reference a caller already holds
      // is emptied too.
      m_compatibleDataTypes.Clear();
      return m_compatibleDataTypes;
    }


    /// <summary>
    /// A method to reset the promotional data type list
    /// </summary>
    /// <returns></returns>
    public override SortedList ReSetPromotionalDataTypeList()
    {
      m_PromotionalDataTypes.Clear();
      return m_PromotionalDataTypes;
    }


    /// <summary>
    /// A private method that adds the DataTypes to be compatible with to the given list
    /// </summary>
    /// <param name="dataTypeList"></param>
    /// <returns></returns>
    private SortedList makeAllDTypesCompatible(SortedList dataTypeList)
    {
      // Clears the given list and adds the eighteen SQL types also offered by
      // _GetAllInstancesOfTheDataTypesAsArray, each as both key and value. Clearing first keeps
      // SortedList.Add from throwing on a key left from an earlier fill.
      dataTypeList.Clear();
      dataTypeList.Add(SQL_TYPE_BIGINT, SQL_TYPE_BIGINT);
      dataTypeList.Add(SQL_TYPE_INTEGER, SQL_TYPE_INTEGER);
      dataTypeList.Add(SQL_TYPE_REAL, SQL_TYPE_REAL);
      dataTypeList.Add(SQL_TYPE_DATE, SQL_TYPE_DATE);
      dataTypeList.Add(SQL_TYPE_SMALLINIT, SQL_TYPE_SMALLINIT);
      dataTypeList.Add(SQL_TYPE_DOUBLE, SQL_TYPE_DOUBLE);
      dataTypeList.Add(SQL_TYPE_TIME, SQL_TYPE_TIME);
      dataTypeList.Add(SQL_TYPE_TIMESTAMP, SQL_TYPE_TIMESTAMP);
      dataTypeList.Add(SQL_TYPE_BLOB, SQL_TYPE_BLOB);
      dataTypeList.Add(SQL_TYPE_CLOB, SQL_TYPE_CLOB);
      dataTypeList.Add(SQL_TYPE_DBCLOB, SQL_TYPE_DBCLOB);
      dataTypeList.Add(SQL_TYPE_CHARACTER, SQL_TYPE_CHARACTER);
      dataTypeList.Add(SQL_TYPE_VARCHAR, SQL_TYPE_VARCHAR);
      dataTypeList.Add(SQL_TYPE_LONGVARCHAR, SQL_TYPE_LONGVARCHAR);
      dataTypeList.Add(SQL_TYPE_GRAPHIC, SQL_TYPE_GRAPHIC);
      dataTypeList.Add(SQL_TYPE_VARGRAPHIC, SQL_TYPE_VARGRAPHIC);
      dataTypeList.Add(SQL_TYPE_LONGVARGRAPHIC, SQL_TYPE_LONGVARGRAPHIC);
      dataTypeList.Add(SQL_TYPE_DECIMAL, SQL_TYPE_DECIMAL);
      return dataTypeList;
    } // method:: makeAllDTypesCompatible




    /// <summary>
    /// A method to make this datatype compatible with all the others
    /// </summary>
    /// <returns></returns>
    public override SortedList MakeTheDtypeCompatibleWithAll()
    {
      // The list is refilled in place, so the field keeps pointing at the same object that is
      // returned.
      m_compatibleDataTypes = makeAllDTypesCompatible(m_compatibleDataTypes);
      return m_compatibleDataTypes;

    }



    /// <summary>
    /// A method to make this datatype promotable to all the others
    /// </summary>
    /// <returns></returns>
    public override SortedList MakeTheDtypePromotableToAll()
    {
      // Promotion uses the same full set of types as compatibility, filled into the promotion
      // list.
      m_PromotionalDataTypes = makeAllDTypesCompatible(m_PromotionalDataTypes);
      return m_PromotionalDataTypes;

    }


    #endregion
    #endregion Local methods


    #region properties for this datatype instance

    /// <summary>
    /// A method to return the list of datatypes that are compatible with this datatype
    /// </summary>
    public override SortedList CompatibleDataTypes
    {
      get { return this.m_compatibleDataTypes; }
    }


    /// <summary>
    /// A method to get the datatype to be diaplyed
    /// </summary>
    public override string DisplayID
    {
      get { return this.Type; }
    }


    /// <summary>
    /// A method to return the list of datatypes that are promotable to this datatype
    /// </summary>
    public override SortedList PromotionalDataTypes
    {
      get { return this.m_PromotionalDataTypes; }
    }


    /// <summary>
    /// A method to tell whether the datatype has CCSID or not
    /// </summary>
    public override bool CCSID
    {
      get { return this.m_CCSID; }
      set { this.m_CCSID = false; }
    }

    /// <summary>
    /// A method that return the length of the CCSID that this datatype supports
    /// </summary>
    public override int CCSIDLength
    {
      get { return this.m_CCSIDLength; }
      set { this.m_CCSIDLength = SQL_NOT_APPLICABLE; }
    }


    /// <summary>
    /// A method to validate the length
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    public override bool ValidateLength(int length)
    {
      // The not-applicable marker means there is no maximum, so every length passes; otherwise the
      // maximum itself is allowed.
      if (m_maxLength == SQL_NOT_APPLICABLE)
        return true;

      return length <= m_maxLength;
    }

    /// <summary>
    /// A method that returns the datatype
    /// </summary>
    public override String Type { get { return m_type; } }


    /// <summary>
    /// Gives a guideline as to how to create such a datatype.
    /// </summary>
    /// <param name="excludeExtra"></param>
    /// <param name="includeDefValue"></param>
    /// <returns></returns>
    public override String GetFormalDecl(bool excludeExtra, bool includeDefValue)
    {
      // Builds the schema-qualified name with an optional DEFAULT clause. With schema MYSCHEMA, a
      // type named T and a default value of NULL, it returns "MYSCHEMA.T\tDEFAULT\tNULL". An empty
      // schema adds no dot.
      string s = String.Empty;
      if (this.DataTypeSchema != null && this.DataTypeSchema.Length != 0)
      { s = s + this.DataTypeSchema + "."; }
      s = s + this.Type;
      if (includeDefValue) s = s + "\tDEFAULT\t" + this.DefaultValue;
      return s;

    }



    /// <summary>
    /// A method to get the length
    /// </summary>
    public override int Length { get { return m_length; } set { m_length = value; } }

    /// <summary>
    /// A method to get the scale
    /// </summary>
    public override int Scale { get { return m_scale; } set { m_scale = value; } }

    /// <summary>
    /// A method to get the precision
    /// </summary>
    public override int Precision { get { return m_precision; } set { m_precision = value; } }

    /// <summary>
    /// A method to get the string equivalent of the selected unit
    /// </summary>
    public override String Unit { get { return m_unit; } set { m_unit = value; } }

    /// <summary>
    /// A method to get the default value
    /// </summary>
    public override String DefaultValue { get { return m_defaultValue; } set { m_defaultValue = value; } }
    /// <summary>
    /// A method to get the default schema
    /// </summary>
    public override bool DefaultSchema
    {
      // The default schema is either selected if neither of ebcdic and ascii are selected
      get
      {
        // True only when neither encoding flag is set.
        if (!this.ASCIISchema)
        {
          if (!this.EBCDICSchema) return true;
        }

        return false;
      }

      // since the schema is based on encoding , selecting one one of encodingSchema will implicitely select this too!
      set { if (value) { this.ASCIISchema = false; this.EBCDICSchema = false; } }
    }

    /// <summary>
    /// a method to get the ascii schema
    /// </summary>
    public override bool ASCIISchema { get { return this.m_ASCIISchema; } set { this.m_ASCIISchema = false; } }


    /// <summary>
    /// A method to get the ebcdic schema
    /// </summary>
    public override bool EBCDICSchema { get { return this.m_EBCDICSchema; } set { this.m_EBCDICSchema = false; } }


    /// <summary>
    /// A method to get the data type schema
    /// </summary>
    public override String DataTypeSchema
    {
      get { return this.m_dataTypeSchema; }
      set
      {
        // The schema name is stored after passing through Utilities.SpecialUppercaseHandling.
        this.m_dataTypeSchema = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.SpecialUppercaseHandling(value);
      }
    }


    /// <summary>
    /// A method to get the SBCS Data
    /// </summary>
    public override bool ForSBCSData { get { return this.m_forSBCSData; } set { this.m_forSBCSData = false; } }


    /// <summary>
    /// A method to get the Mixed Data
    /// </summary>
    public override bool ForMixedData { get { return this.m_forMixedData; } set { this.m_forMixedData = false; } }

    /// <summary>
    /// A method to get the Bit Data
    /// </summary>
    public override bool ForBitData { get { return this.m_forBitData; } set { this.m_forBitData = false; } }


    /// <summary>
    /// A  method to validate the Character Subtype
    /// </summary>
    public override bool NoCharSubType
    {
      get
      {
        // The CCSID flag is not part of this test, so a type with only CCSID set still reports no
        // character subtype.
        return (!m_forSBCSData && !m_forBitData && !m_forMixedData);
      }
      set
      {
        if (value)
        {
          m_forMixedData = false;
          m_forSBCSData = false;
          m_forBitData = false;
          m_CCSID = false;//Bidi_II
        }
      }
    }


    /// <summary>
    /// The method that builds the extra decl parts (UNIT..FOR BIT DATA'..BIGINT... etc)
    /// </summary>
    /// <param name="excludeForBitData"></param>
    /// <returns></returns>
    public override string GetTheExtraDeclParts(bool excludeForBitData)
    {
      // Starts as null so that a type with no extras returns null. Appending to null in C# treats
      // it as empty, so the first addition yields just the added text.
      string extraParts = null;
      // Bit data takes precedence over SBCS and mixed data. When it is set but excluded, nothing
      // is added, and the SBCS and mixed branches are still skipped.
      if (ForBitData)
      {
        if (!excludeForBitData)
          extraParts += " FOR BIT DATA";
      }

      else if (ForSBCSData)
        extraParts += " FOR SBCS DATA";
      else if (ForMixedData)
        extraParts += " FOR MIXED DATA";

      // The encoding schema takes precedence over an explicit CCSID. With neither schema flag set,
      // the CCSID flag set and CCSIDLength 5, this adds " CCSID 5".
      if (EBCDICSchema)
        extraParts += " CCSID EBCDIC";
      else if (ASCIISchema)
        extraParts += " CCSID ASCII";
			else if (CCSID)
				extraParts += " CCSID " + this.CCSIDLength;

      return extraParts;
    }

    #region Events
    private void OnLengthExceedException()
    {
      // The event carries the maximum allowed length as its data object, so handlers can report
      // the limit that was exceeded.
      IBMVSNetEventArgs args = new IBMVSNetEventArgs(this);
      args.EventDataObject = m_maxLength;
      this.RaiseTheOnLengthMaxErrorLengthEvent(this, args);
    }

    #endregion events

    #endregion public properties


  } // class::VSDataTypeDB2
} // namespace::IBM.Data.Tools.Provider.DB2
