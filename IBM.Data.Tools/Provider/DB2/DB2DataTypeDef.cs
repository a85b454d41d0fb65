/*
 * Defines descriptors for DB2 column types: long and varying character, graphic, large double-byte
 * character, floating, decimal floating and decimal. Each constructor runs after base(),
 * overwrites the type code, size, default value and maximum length with VSDataType constants, then
 * rebuilds two SortedLists keyed by type constant, one of compatible types and one of promotional
 * types. GetFormalDecl builds declaration text from Type, a size or extra parts and an optional
 * DEFAULT clause. ConvertValue turns input text into a value and returns null when parsing throws.
 * The decimal type keeps its scale no greater than its precision.
 */
using System;
using IBM.Data.Tools.DataType.Common;
using System.Collections;


namespace IBM.Data.Tools.Provider.DB2
{
		#region LongVarChar Data Type
		/// <summary>
		/// Describes a long varying-character column; it builds its own declaration text and keeps
		/// values as the text given.
		/// </summary>
		public class IBMDB2LongVarChar : IBMBitClass
		{
      #region Constructors

			public IBMDB2LongVarChar() : base()
			{
				// These run after base(), so they replace whatever the base constructor stored;
				// the length uses the long-varchar default while the unit comes from the CLOB
				// default.
				m_type = VSDataType.SQL_TYPE_LONGVARCHAR;
				m_length = VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH;
        m_unit = VSDataType.SQL_DEFAULT_CLOB_UNIT;
				m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_LONGVARCHAR;
        m_maxLength = VSDataType.MAX_LONGVARCHAR_LENGTH;
        // The reset methods call Clear on the existing lists, so the base constructor must already
        // have created them or this throws; each reset returns the list it filled, so the
        // assignment keeps the same reference.
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
			}

			#endregion//Constructors

      #region Methods
			/// <summary>
			/// The output is Type, a space and whatever GetTheExtraDeclParts returns for
			/// excludeExtra, then, when includeDefValue is true, a tab-separated DEFAULT clause:
			/// with Type T, extras E and default D the result is "T E\tDEFAULT\tD". The two flags
			/// act independently.
			/// </summary>
			public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
			{
				string buffer = Type + " ";      
				buffer += GetTheExtraDeclParts(excludeExtra);
				
				if (includeDefValue) 
				{				
					buffer = buffer + "\tDEFAULT\t" +  DefaultValue;
				}
				
				return buffer;
			}

      /// <summary>
      /// Returns the input string unchanged, so null comes back as null and no length check is made
      /// here.
      /// </summary>
      public override object ConvertValue(string val)
      {
        try
        {
          return val;
        }
        catch (Exception)
        {
          return null;
        }
      }

      /// <summary>
      /// SortedList.Add throws on a duplicate key, so Clear must come first for this to be callable
      /// again; key and value are the same constant, making the list a sorted set looked up by type
      /// code whose enumeration order ignores insertion order.
      /// </summary>
      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
        return m_PromotionalDataTypes;
      }

      /// <summary>
      /// Lists the character-family types this type is compatible with, itself included; as with
      /// the promotional list, re-adding an existing key without the Clear would throw.
      /// </summary>
      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
        return m_compatibleDataTypes;
      }
			#endregion//Methods
		}
		#endregion //LongVarChar Data Type

    #region DBCLOB Data Type
    /// <summary>
    /// Describes a double-byte character large object; it inherits declaration building from
    /// IBMDB2Blob and overrides only value conversion and the two type lists.
    /// </summary>
    public class IBMDB2DBClob : IBMDB2Blob
    {
      #region Constructors

      public IBMDB2DBClob()
        : base()
      {
        m_type = VSDataType.SQL_TYPE_DBCLOB;
        m_length = VSDataType.SQL_DEFAULT_DBCLOB_LENGTH;
        // These overwrite what the IBMDB2Blob constructor stored, so unit, length and maximum come
        // from the DBCLOB constants instead.
        m_unit = VSDataType.SQL_DEFAULT_DBCLOB_UNIT;
        m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DBCLOB;
        m_maxLength = VSDataType.MAX_DBCLOB_LENGTH;
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
      }

      #endregion//Constructors

      #region Methods

      public override object ConvertValue(string val)
      {
        try
        {
          return val;
        }
        catch (Exception)
        {
          return null;
        }
      }

      /// <summary>
      /// Promotes only to itself, so no wider type is offered.
      /// </summary>
      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        return m_PromotionalDataTypes;
      }

      /// <summary>
      /// Covers the four graphic-family types only; plain character types are absent here, unlike
      /// in IBMDB2VarGraphic.
      /// </summary>
      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
        return m_compatibleDataTypes;
      }
      #endregion//Methods
    }
    #endregion //DBCLOB Data Type

    #region LongVarGraphic Data Type
    /// <summary>
    /// Describes a long varying-graphic column, following the same pattern as IBMDB2LongVarChar for
    /// declaration and conversion.
    /// </summary>
    public class IBMDB2LongVarGraphic : IBMBitClass
    {
      #region Constructors

      public IBMDB2LongVarGraphic()
        : base()
      {
        // No length is assigned, so m_length keeps whatever the base constructor set; unit and
        // default value reuse the DBCLOB constants.
        m_type = VSDataType.SQL_TYPE_LONGVARGRAPHIC;
        m_unit = VSDataType.SQL_DEFAULT_DBCLOB_UNIT;
        m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DBCLOB;
        m_maxLength = VSDataType.MAX_LONGVARGRAPHIC_LENGTH;
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
      }

      #endregion//Constructors

      #region Methods

      /// <summary>
      /// Same construction as in IBMDB2LongVarChar: Type, a space, the extra parts chosen by
      /// excludeExtra, then an optional tab-separated DEFAULT clause.
      /// </summary>
      public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
      {
        string buffer = Type + " ";
        buffer += GetTheExtraDeclParts(excludeExtra);

        if (includeDefValue)
        {
          buffer = buffer + "\tDEFAULT\t" + DefaultValue;
        }

        return buffer;
      }

      public override object ConvertValue(string val)
      {
        try
        {
          return val;
        }
        catch (Exception)
        {
          return null;
        }
      }

      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
        return m_PromotionalDataTypes;
      }

      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
        return m_compatibleDataTypes;
      }
      #endregion//Methods
    }
    #endregion //LongVarGraphic Data Type

    #region VarChar Data Type
		/// <summary>
		/// Describes a varying-character column; it relies on IBMDB2Character for declaration text
		/// and conversion, replacing only the defaults and both type lists.
		/// </summary>
		public class IBMDB2VarChar : IBMDB2Character
		{
      #region Constructors
 			public IBMDB2VarChar() : base()
			{
        m_type = VSDataType.SQL_TYPE_VARCHAR;
        m_length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
        // The for-bit-data flag is reset to the varchar default so the value stored by the base
        // constructor does not carry over.
        m_forBitData = VSDataType.SQL_DEFAULT_FORBITDATA_VARCHAR;
        m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_VARCHAR;
        m_maxLength = VSDataType.MAX_VARCHAR_LENGTH;
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
			}
			#endregion//Constructors

      #region Methods

      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
        return m_PromotionalDataTypes;
      }

      /// <summary>
      /// Besides character types this admits the date, time and timestamp types, so temporal
      /// columns count as compatible with a varchar.
      /// </summary>
      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);
        return m_compatibleDataTypes;
      }
      #endregion//Methods
		}
    #endregion //VarChar Data Type

    #region DATALINK Data Type

    /// <summary>
    /// Sets only type code and length; default value, maximum length and both reset methods are
    /// inherited, so the lists built here are whatever the inherited reset methods produce.
    /// </summary>
    public class IBMDB2Datalink : IBMDB2Character
    {
      #region Constructors
      public IBMDB2Datalink()
        : base()
      {
        m_type = VSDataType.SQL_TYPE_DATALINK;
        m_length = VSDataType.SQL_DEFAULT_DATALINK_LENGTH;
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
      }
      #endregion//Constructors
    }
    #endregion //Datalink Data Type

    #region Graphic Data Type

    /// <summary>
    /// Describes a fixed graphic column and is the base of IBMDB2VarGraphic, so this constructor
    /// also runs first when building that subclass.
    /// </summary>
    public class IBMDB2Graphic : IBMBitClass
    {
      #region Constructors

      public IBMDB2Graphic()
        : base()
      {
        m_type = VSDataType.SQL_TYPE_GRAPHIC;
        m_length = VSDataType.SQL_DEFAULT_GRAPHIC_LENGTH;
        m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_GRAPHIC;
        m_maxLength = VSDataType.MAX_GRAPHIC_LENGTH;
        // For an IBMDB2VarGraphic these virtual calls dispatch to the subclass overrides, so the
        // lists already hold the subclass contents before its own constructor rebuilds them to the
        // same result.
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
      }
      #endregion//Constructors

      #region Methods      

      /// <summary>
      /// As with the other character types, the text is returned as given and null passes through.
      /// </summary>
      public override object ConvertValue(string val)
      {
        try
        {
          return val;
        }
        catch (Exception)
        {
          return null;
        }
      }
      /// <summary>
      /// Promotion runs up the graphic family from GRAPHIC through VARGRAPHIC and LONG VARGRAPHIC
      /// to DBCLOB.
      /// </summary>
      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        return m_PromotionalDataTypes;
      }

      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        return m_compatibleDataTypes;
      }
      #endregion//Methods
    }
    #endregion //Graphic Data Type

    #region VarGraphic Data Type

    /// <summary>
    /// Inherits GetFormalDecl and ConvertValue from IBMDB2Graphic, replacing only the defaults and
    /// the two lists.
    /// </summary>
    public class IBMDB2VarGraphic : IBMDB2Graphic
    {
      #region Constructors

      public IBMDB2VarGraphic()
        : base()
      {
        m_type = VSDataType.SQL_TYPE_VARGRAPHIC;
        m_length = VSDataType.SQL_DEFAULT_VARGRAPHIC_LENGTH;
        m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_VARGRAPHIC;
        m_maxLength = VSDataType.MAX_VARGRAPHIC_LENGTH;
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
      }
      #endregion//Constructors

      #region Methods

      /// <summary>
      /// GRAPHIC itself is left out, so promotion only moves to this type or longer varying forms.
      /// </summary>
      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        return m_PromotionalDataTypes;
      }

      /// <summary>
      /// Adds CHARACTER and VARCHAR to the graphic family, making this the only graphic type here
      /// that lists plain character types.
      /// </summary>
      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
        return m_compatibleDataTypes;
      }

      #endregion//Methods
    }
    #endregion //VarGraphic Data Type

    #region Floating Point Real

    /// <summary>
    /// Describes a floating point column sized by a precision, which the declaration shows in
    /// parentheses.
    /// </summary>
    public class IBMDB2Float : VSDataTypeDB2
		{
      #region Constructors

			public IBMDB2Float() : base()
			{
				m_type = VSDataType.SQL_TYPE_FLOAT;
        m_precision = VSDataType.SQL_DEFAULT_FLOAT_PRECISION;
				m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_FLOAT;
        // m_length is copied from the precision only here; the Precision setter never updates it,
        // so after a later precision change m_length still holds the default.
        m_length = m_precision;     
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
			}
			#endregion//Constructors

      #region Methods

			public override Object ConvertValue( String val)
			{
				try
        {
          return Convert.ToDouble( val );
        }
        catch (Exception)
        {
          return null;
        }
			}

      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_FLOAT, VSDataType.SQL_TYPE_FLOAT);
        return m_PromotionalDataTypes;
      }

      /// <summary>
      /// Integer, decimal and floating types plus CHARACTER and VARCHAR are all listed, so a float
      /// is accepted against numeric and short text columns.
      /// </summary>
      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);        
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_FLOAT, VSDataType.SQL_TYPE_FLOAT);        
        return m_compatibleDataTypes;
      }      
      #endregion//Methods

      #region Properties
      /// <summary>
      /// Stores any int, including zero or negative, with no range check.
      /// </summary>
      public override int Precision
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
      #endregion//Properties      

      #region Methods

      /// <summary>
      /// excludeExtra is ignored; with Precision 10 and includeDefValue false the text is Type
      /// followed by " ( 10 )", and the empty literal adds nothing.
      /// </summary>
      public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
      {
        string buffer = Type + "" + " ( "+  Precision + " )";
       
        if (includeDefValue)
        {
          buffer = buffer + "\tDEFAULT\t" + DefaultValue;
        }

        return buffer;
      }

      #endregion//Methods
    }
    #endregion // Floating Point Real

    #region DecFloat Data Type

    /// <summary>
    /// Describes a decimal floating point column; it mirrors IBMDB2Float but is compatible and
    /// promotable only with itself.
    /// </summary>
    public class IBMDB2DecFloat : VSDataTypeDB2
    {
      #region Constructors

      public IBMDB2DecFloat() : base()
			{
				m_type = VSDataType.SQL_TYPE_DECFLOAT;
        m_precision = VSDataType.SQL_DEFAULT_DECFLOAT_PRECISION;
				m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DECFLOAT;
        m_length = m_precision;
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
			}
			#endregion//Constructors

      #region Methods

			/// <summary>
			/// Conversion goes to double, not decimal, so digits beyond double precision are
			/// rounded; parse failures become null as in the other numeric types.
			/// </summary>
			public override Object ConvertValue( String val)
			{
				try
        {
          return Convert.ToDouble( val );
        }
        catch (Exception)
        {
          return null;
        }
			}

      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();      
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECFLOAT, VSDataType.SQL_TYPE_DECFLOAT);
        return m_PromotionalDataTypes;
      }

      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECFLOAT, VSDataType.SQL_TYPE_DECFLOAT);
        return m_compatibleDataTypes;
      }
      #endregion//Methods

      #region Properties
      public override int Precision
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
      #endregion//Properties
      #region Methods

      public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
      {
        string buffer = Type + "" + " ( " + Precision + " )";

        if (includeDefValue)
        {
          buffer = buffer + "\tDEFAULT\t" + DefaultValue;
        }

        return buffer;
      }

      #endregion//Methods
    }

    #endregion //DecFloat Data Type

    #region DECIMAL Data Type
    /// <summary>
    /// Describes a fixed-point decimal column with precision and scale; the setters keep scale at
    /// or below precision.
    /// </summary>
    public class IBMDB2Decimal : VSDataTypeDB2
		{
      #region Constructors

			public IBMDB2Decimal(): base()
			{
        m_type = VSDataType.SQL_TYPE_DECIMAL; ;
        // The fields are written directly, bypassing the setters, so no clamping happens during
        // construction.
        m_scale = VSDataType.SQL_DEFAULT_DECIMAL_SCALE;
        m_precision = VSDataType.SQL_DEFAULT_DECIMAL_PRECISION;
        m_length = m_precision;
				m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DECIMAL;
        m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
        m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
			}
      #endregion//Constructors

      #region Methods

			/// <summary>
			/// Convert.ToDecimal parses with the current culture: "12.5" gives 12.5m, text that
			/// fails to parse or exceeds decimal range throws and yields null, and a null string
			/// gives 0.
			/// </summary>
			public override Object ConvertValue( String val)
			{
				try
        {
          return Convert.ToDecimal( val );
        }
        catch (Exception)
        {
          return null;
        }
			}

      /// <summary>
      /// Besides itself, a decimal may be promoted to REAL or DOUBLE.
      /// </summary>
      public override SortedList ReSetPromotionalDataTypeList()
      {
        m_PromotionalDataTypes.Clear();
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
        m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
        return m_PromotionalDataTypes;
      }

      public override SortedList ReSetCompatibilityDataTypeList()
      {
        m_compatibleDataTypes.Clear();
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
        m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
        return m_compatibleDataTypes;
      }      
      #endregion//Methods

      #region Properties
      public override int Precision
			{
				get
        {
          return m_precision;
        }
				// Lowering precision below the current scale drags scale down with it: from
				// precision 5 and scale 2, setting Precision to 1 leaves scale 1. Raising
				// precision never changes scale.
				set 
				{
					m_precision = value;
					if (m_precision < m_scale)
						m_scale = m_precision;					
				}
			}

			public override int Scale
			{
				get
        {
          return m_scale;
        }
				// Scale is capped at the current precision, so the order of sets matters: from
				// (5,2), setting Scale 8 then Precision 10 gives (10,5), while Precision 10 then
				// Scale 8 gives (10,8). Negative values pass unchecked.
				set 
				{
					if (value > m_precision)
						value = m_precision;
					m_scale = value;
				}
			}

      #endregion//Properties

      #region Methods

      /// <summary>
      /// excludeExtra is ignored; with Precision 10 and Scale 2 the text is Type followed by " (
      /// 10,2 )", plus "\tDEFAULT\t" and DefaultValue when includeDefValue is true.
      /// </summary>
      public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
      {
        string buffer = Type + "" + " ( " + Precision + "," + Scale + " )";
       
        if (includeDefValue)
        {
          buffer = buffer + "\tDEFAULT\t" + DefaultValue;
        }

        return buffer;
      }
      #endregion//Methods
    }
		#endregion // DECIMAL Data Type
}
