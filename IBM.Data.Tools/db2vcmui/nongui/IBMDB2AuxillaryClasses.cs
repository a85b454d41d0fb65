namespace IBM.Data.Tools.db2vcmui.nongui
{
    using System.Text;
    using System.Collections;

    /// <summary>
    /// represents the IBM DB2 SQL data type BLOB
    /// </summary>
    public class IBMDB2Blob : IBMBitClass
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2Blob() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_BLOB;
            
            m_length = IBMDB2DataType.SQL_DEFAULT_BLOB_LENGTH;
            m_unit = IBMDB2DataType.SQL_DEFAULT_BLOB_UNIT;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_BLOB;
            m_maxLength = IBMDB2DataType.MAX_BLOB_LENGTH;
            // The lists are rebuilt through the virtual reset methods, so a derived class's
            // overrides run here while the base constructor is still executing. Each derived
            // constructor calls them again after setting its own fields.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2Blob ()

        /// <summary>
        /// casts the input string to the BLOB type(byte[])
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        override public object ConvertValue(string val)
        {
            try
            {
                // The text is stored as its UTF-8 bytes, so ConvertToString can turn it back into
                // the same text. A null input makes GetBytes throw, and the catch turns that into
                // a null result.
                return Encoding.UTF8.GetBytes(val);
            }
            catch (System.Exception)
            {
                // Any failure yields null rather than an exception, so callers must check for
                // null.
                return null;
            }
        }// end ConvertValue(...)

        public override string ConvertToString(IBM.Data.DB2.DB2Parameter db2Param)
        {
            // A missing value and a database null both map to a null string, so callers cannot
            // tell the two apart from the result.
            if (db2Param.Value == null || db2Param.Value.Equals(System.DBNull.Value))
            {
                return null;
            }
            else if (db2Param.Value is string)
            {
                return (string)db2Param.Value;
            }
            else
            {
                // The cast assumes the parameter holds a byte array; any other value type throws
                // an invalid cast exception here, which is not caught.
                return Encoding.UTF8.GetString((byte[])db2Param.Value);
            }
        }// end ConvertToString(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to BLOB type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            // The list is cleared before filling because SortedList.Add throws on a duplicate key,
            // and the base constructor may have filled it already.
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_BLOB, IBMDB2DataType.SQL_TYPE_BLOB);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to BLOB type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            // Clearing first keeps repeated resets from throwing on duplicate keys and drops
            // entries left by a base class's reset.
            m_compatibleDataTypes.Clear();

            // Each entry maps a type name to itself, so the list acts as a sorted set of names
            // that can be looked up by key.
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC, IBMDB2DataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBMDB2DataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_BLOB, IBMDB2DataType.SQL_TYPE_BLOB);

            return m_compatibleDataTypes;
        }// end ReSetCompatibilityDataTypeList()

        /// <summary>
        /// returns declaration of the type as needed in create statement
        /// </summary>
        /// <param name="excludeExtra">whether to include constraints (null, not null),
        /// uniqueness, check option(except for view),
        /// identity and column options, references etc.
        /// Distinct as set by the user
        /// </param>
        /// <param name="includeDefValue">whether to include the default value
        /// if defined for the column.default values without a corresponding
        /// data type decl. are not supported
        ///</param>
        /// <returns>formal declaration</returns>
        override public string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // The declaration is built as type, opening parenthesis, length, an optional unit
            // letter, closing parenthesis, then the extra parts and default. With a length of 2
            // and a unit of "K" the type part reads "BLOB ( 2K ) ".
            string decl = Type + " ( " + Length;

            // Only the first letter of the unit is used, upper-cased; a unit starting with 'B'
            // adds no suffix, so the length stands as a plain count. An empty Unit string makes
            // the indexer throw here, so Unit must hold at least one character.
            if (Unit.ToUpperInvariant()[0] != 'B')
            {
                // The letter follows the length with no space, e.g. "1024" and "M" give "1024M".
                decl += new string(Unit.ToUpperInvariant()[0], 1);
            }

            decl += " ) ";
            // The extra parts come before the DEFAULT clause, so any constraint text lands between
            // the closing parenthesis and the default.
            decl += GetTheExtraDeclParts(excludeExtra);

            if (includeDefValue)
            {
                // DefaultValue is appended as it stands, with no quoting or escaping; the caller
                // must supply text already in a form the create statement accepts.
                decl += "\tDEFAULT\t" + DefaultValue;
            }

            return decl;
        }// end GetFormalDecl(...)
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type Clob
    /// </summary>
    public class IBMDB2Clob : IBMDB2Blob
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2Clob() : base()
        {
            // Clob inherits Blob's length-with-unit declaration and its UTF-8 ConvertToString, but
            // overrides the conversion and type lists below.
            m_type = IBMDB2DataType.SQL_TYPE_CLOB;
            m_length = IBMDB2DataType.SQL_DEFAULT_CLOB_LENGTH;
            m_unit = IBMDB2DataType.SQL_DEFAULT_CLOB_UNIT;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_CLOB;
            m_maxLength = IBMDB2DataType.MAX_CLOB_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2Clob ()

        /// <summary>
        /// casts the input string to string type
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        override public object ConvertValue(string val)
        {
            try
            {
                // The text itself is the working value here, so nothing can throw and the catch is
                // never reached. A null input comes back as null.
                return val;
            }
            catch (System.Exception)
            {
                return null;
            }
        }// end ConvertValue(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to Clob type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            // Only the type itself is listed, so a Clob column is never promoted to another type.
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to Clob type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            // This list replaces Blob's, so a Clob is not compatible with the graphic types or
            // with BLOB.
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR, IBMDB2DataType.SQL_TYPE_LONGVARCHAR);

            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type Long Varchar
    /// </summary>
    public class IBMDB2LongVarChar : IBMBitClass
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2LongVarChar() 
            : base()
        {
            // No length is set, so the declaration carries none; the type's maximum is fixed.
            m_type = IBMDB2DataType.SQL_TYPE_LONGVARCHAR;

            // The Clob default unit is reused for this type.
            m_unit = IBMDB2DataType.SQL_DEFAULT_CLOB_UNIT;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_LONGVARCHAR;
            m_maxLength = IBMDB2DataType.MAX_LONGVARCHAR_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        } // end constructor IBMDB2LongVarChar ()

        /// <summary>
        /// returns declaration of the type as needed in create statement
        /// </summary>
        /// <param name="excludeExtra">whether to include constraints (null, not null),
        /// uniqueness, check option(except for view),
        /// identity and column options, references etc.
        /// Distinct as set by the user
        ///</param>
        /// <param name="includeDefValue">whether to include the default value
        /// if defined for the column.default values without a corresponding
        /// data type decl. are not supported
        ///</param>
        /// <returns>formal declaration</returns>
        override public string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // This type is declared without a length clause, only the name followed by the extra
            // parts.
            string decl = Type + " ";
            decl += GetTheExtraDeclParts(excludeExtra);

            if (includeDefValue)
            {
                decl += "\tDEFAULT\t" + DefaultValue;
            }

            return decl;
        }// end GetFormalDecl(...)

        /// <summary>
        /// casts the input obj to string, since it is the working representation
        /// of the type
        /// </summary>
        /// <param name="val"></param>
        /// <returns>converted object</returns>
        override public object ConvertValue(string val)
        {
            try
            {
                return val;
            }
            catch (System.Exception)
            {
                return null;
            }
        }// end ConvertValue(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to Long Varchar type</returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            // A Long Varchar may be promoted to CLOB, the wider character type, as well as staying
            // as it is.
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR, IBMDB2DataType.SQL_TYPE_LONGVARCHAR);

            return m_PromotionalDataTypes;
        } // end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to Long Varchar type</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR, IBMDB2DataType.SQL_TYPE_LONGVARCHAR);

            return m_compatibleDataTypes;
        } // end ReSetCompatibilityDataTypeList ()
    } // end class IBMDB2LongVarChar

    /// <summary>
    /// represents the IBM DB2 SQL data type DbClob
    /// </summary>
    public class IBMDB2DBClob : IBMDB2Blob
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2DBClob()
            : base()
        {
            // DbClob shares Blob's declaration format, so its length and unit letter are written
            // the same way.
            m_type = IBMDB2DataType.SQL_TYPE_DBCLOB;

            m_length = IBMDB2DataType.SQL_DEFAULT_DBCLOB_LENGTH;
            m_unit = IBMDB2DataType.SQL_DEFAULT_DBCLOB_UNIT;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_DBCLOB;
            m_maxLength = IBMDB2DataType.MAX_DBCLOB_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();

        }// end constructor IBMDB2DbClob ()

        /// <summary>
        /// casts the input string to string type
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        override public object ConvertValue(string val)
        {
            try
            {
                return val;
            }
            catch (System.Exception)
            {
                return null;
            }
        }// end ConvertValue(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to DbClob type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to DbClob type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            // Only the graphic family is compatible, because double-byte data does not mix with
            // single-byte character types in this list.
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC, IBMDB2DataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBMDB2DataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC, IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC);

            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type LongVarGraphic
    /// </summary>
    public class IBMDB2LongVarGraphic : IBMBitClass
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2LongVarGraphic()
            : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC;
            // The DbClob unit and default value are reused for this type.
            m_unit = IBMDB2DataType.SQL_DEFAULT_DBCLOB_UNIT;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_DBCLOB;
            m_maxLength = IBMDB2DataType.MAX_LONGVARGRAPHIC_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2LongVarGraphic () 

        /// <summary>
        /// returns declaration of the type as needed in create statement
        /// </summary>
        /// <param name="excludeExtra">whether to include constraints (null, not null),
        /// uniqueness, check option(except for view),
        /// identity and column options, references etc.
        /// Distinct as set by the user
        /// </param>
        /// <param name="includeDefValue">whether to include the default value
        /// if defined for the column.default values without a corresponding
        /// data type decl. are not supported
        ///</param>
        /// <returns>formal declaration</returns>
        override public string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // Like Long Varchar, this type is declared without a length.
            string decl = Type + " ";
            decl += GetTheExtraDeclParts(excludeExtra);

            if (includeDefValue)
            {
                decl += "\tDEFAULT\t" + DefaultValue;
            }

            return decl;
        }// end GetFormalDecl(...)

        /// <summary>
        /// casts the input obj to string
        /// </summary>
        /// <param name="val">object</param>
        /// <returns>converted string object</returns>
        override public object ConvertValue(string val)
        {
            try
            {
                return val;
            }
            catch (System.Exception)
            {
                return null;
            }
        }// end ConvertValue(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to LongVarGraphic type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            // Promotion to DBCLOB lets a value grow beyond this type's fixed maximum.
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB,IBMDB2DataType.SQL_TYPE_DBCLOB);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC, IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to LongVarGraphic type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC, IBMDB2DataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBMDB2DataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC, IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC);

            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type Varchar
    /// </summary>
    public class IBMDB2VarChar : IBMDB2Character
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2VarChar() : base()
        {
            // Everything not set here, including the conversion and the declaration, comes from
            // IBMDB2Character.
            m_type = IBMDB2DataType.SQL_TYPE_VARCHAR;
            m_length = IBMDB2DataType.SQL_DEFAULT_VARCHAR_LENGTH;
            // The for-bit-data flag starts from its Varchar-specific default instead of the
            // Character one.
            m_forBitData = IBMDB2DataType.SQL_DEFAULT_FORBITDATA_VARCHAR;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_VARCHAR;
            m_maxLength = IBMDB2DataType.MAX_VARCHAR_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2VarChar () 

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to VarChar type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            // A Varchar may be promoted to the longer character types CLOB and LONG VARCHAR.
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR, IBMDB2DataType.SQL_TYPE_LONGVARCHAR);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to VarChar type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            // Date and time types are listed as compatible, so their values can be held in a
            // Varchar column.
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DATE, IBMDB2DataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIME, IBMDB2DataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP, IBMDB2DataType.SQL_TYPE_TIMESTAMP);

            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type Graphic
    /// </summary>
    public class IBMDB2Graphic : IBMBitClass
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2Graphic()
            : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_GRAPHIC;
            // The length is set without a unit, so the declaration format comes from IBMBitClass.
            m_length = IBMDB2DataType.SQL_DEFAULT_GRAPHIC_LENGTH;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_GRAPHIC;
            m_maxLength = IBMDB2DataType.MAX_GRAPHIC_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2Graphic () 

        /// <summary>
        /// casts the input object to string objec
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        override public object ConvertValue(string val)
        {
            try
            {
                return val;
            }
            catch (System.Exception)
            {
                return null;
            }
        }// end ConvertValue(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to Graphic type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            // A Graphic may be promoted along the graphic family, from fixed length up to DBCLOB.
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC, IBMDB2DataType.SQL_TYPE_GRAPHIC);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBMDB2DataType.SQL_TYPE_VARGRAPHIC);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC, IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to Graphic type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC, IBMDB2DataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBMDB2DataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC, IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);

            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type VarGraphic
    /// </summary>
    public class IBMDB2VarGraphic : IBMDB2Graphic
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2VarGraphic()
            : base()
        {
            // VarGraphic inherits Graphic's string conversion and only changes the defaults and
            // the type lists.
            m_type = IBMDB2DataType.SQL_TYPE_VARGRAPHIC;
            m_length = IBMDB2DataType.SQL_DEFAULT_VARGRAPHIC_LENGTH;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_VARGRAPHIC;
            m_maxLength = IBMDB2DataType.MAX_VARGRAPHIC_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2VarGraphic () 

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to VarGraphic type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBMDB2DataType.SQL_TYPE_VARGRAPHIC);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC, IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to VarGraphic type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            // Unlike Graphic, the single-byte CHARACTER and VARCHAR types are also listed as
            // compatible here.
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_GRAPHIC, IBMDB2DataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARGRAPHIC, IBMDB2DataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC, IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DBCLOB, IBMDB2DataType.SQL_TYPE_DBCLOB);

            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type Float
    /// </summary>
    public class IBMDB2Float : IBMDB2DataType
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2Float()
            : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_FLOAT;

            m_precision = IBMDB2DataType.SQL_DEFAULT_FLOAT_PRECISION;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_FLOAT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2Float () 

        /// <summary>
        /// casts the input object into a double type
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        override public object ConvertValue(string val)
        {
            try
            {
                // Parsing uses the current culture, so the decimal separator follows the user's
                // settings. Input that is not a number yields null; a null input gives 0.
                return System.Convert.ToDouble(val);
            }
            catch (System.Exception)
            {
                return null;
            }
        }// end ConvertValue(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to Float type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_FLOAT, IBMDB2DataType.SQL_TYPE_FLOAT);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to Float type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT, IBMDB2DataType.SQL_TYPE_SMALLINIT);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER, IBMDB2DataType.SQL_TYPE_INTEGER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            // The list includes the integer, decimal and floating types along with CHARACTER and
            // VARCHAR, so numeric text columns count as compatible.
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_FLOAT, IBMDB2DataType.SQL_TYPE_FLOAT);

            return m_compatibleDataTypes;
        }// end ReSetCompatibilityDataTypeList()

        /// <summary>
        /// gets/sets the precision, forcing it below Max_Precision as needed
        /// </summary>
        override public int Precision
        {
            get
            {
                return m_precision;
            }

            set
            {
                // Values above the maximum are cut down to it instead of being rejected. Values
                // below it, including zero or negative ones, are stored unchanged.
                if (value > IBMDB2DataType.MAX_FLOAT_PRECISION)
                {
                    value = IBMDB2DataType.MAX_FLOAT_PRECISION;
                }

                m_precision = value;

            } // end set
        } // end property

        /// <summary>
        /// returns declaration of the type as needed in create statement
        /// </summary>
        /// <param name="excludeExtra">whether to include constraints (null, not null),
        /// uniqueness, check option(except for view),
        /// identity and column options, references etc.
        /// Distinct as set by the user
        /// </param>
        /// <param name="includeDefValue">whether to include the default value
        /// if defined for the column.default values without a corresponding
        /// data type decl. are not supported
        ///</param>
        /// <returns>formal declaration</returns>
        override public string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // The declaration ignores excludeExtra and never adds the extra parts. A precision of
            // 53 gives "FLOAT ( 53 )".
            string decl = Type + " ( " + Precision + " )";

            if (includeDefValue)
            {
                decl += "\tDEFAULT\t" + DefaultValue;
            }

            return decl;
        }// end GetFormalDecl(...)
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type Decimal
    /// </summary>
    public class IBMDB2Decimal : IBMDB2DataType
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2Decimal()
            : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_DECIMAL;

            // The scale is set before the precision, so the defaults are stored directly, without
            // the setters' clamping.
            m_scale = IBMDB2DataType.SQL_DEFAULT_DECIMAL_SCALE;
            m_precision = IBMDB2DataType.SQL_DEFAULT_DECIMAL_PRECISION;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_DECIMAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }// end constructor IBMDB2Decimal () 

        /// <summary>
        /// casts the input object to Decimal type
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        override public object ConvertValue(string val)
        {
            try
            {
                // Conversion follows the current culture; text that is not a number or is out of
                // range yields null, and a null input gives 0.
                return System.Convert.ToDecimal(val);
            }
            catch (System.Exception)
            {
                return null;
            }
        }// end ConvertValue(...)

        /// <summary>
        /// Resets the promotional data types list and returns
        /// </summary>
        /// <returns>The promotional datatypes list corresponding to Decimal type</returns>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            // A Decimal may be promoted to the floating types REAL and DOUBLE, which give up exact
            // digits for range.
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);

            return m_PromotionalDataTypes;
        }// end ReSetPromotionalDataTypeList()

        /// <summary>
        /// Resets the compatibility data types list and returns
        /// </summary>
        /// <returns>The compatible datatypes list corresponding to Decimal type</returns>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT, IBMDB2DataType.SQL_TYPE_SMALLINIT);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER, IBMDB2DataType.SQL_TYPE_INTEGER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);

            return m_compatibleDataTypes;
        }// end ReSetCompatibilityDataTypeList()

        /// <summary>
        /// gets/sets precision of the value
        /// </summary>
        override public int Precision
        {
            get
            {
                return m_precision;
            }

            set
            {
                // The precision is first cut down to the maximum, and the scale is then lowered if
                // it now exceeds the precision. For example, with a scale of 5, setting the
                // precision to 3 leaves a scale of 3.
                if (value > IBMDB2DataType.MAX_DECIMAL_PRECISION)
                {
                    value = IBMDB2DataType.MAX_DECIMAL_PRECISION;
                }

                m_precision = value;
                // Lowering the precision drags the scale down with it, so the scale never exceeds
                // the precision after this setter runs.
                if (m_precision < m_scale)
                {
                    m_scale = m_precision;
                }

            } // end set
        } // end Precision

        /// <summary>
        /// gets/sets scale
        /// </summary>
        override public int Scale
        {
            get
            {
                return m_scale;
            }

            set
            {
                // Both limits apply in order: first the maximum scale, then the current precision.
                // With a precision of 5, setting the scale to 9 stores 5.
                if (value > IBMDB2DataType.MAX_DECIMAL_SCALE)
                {
                    value = IBMDB2DataType.MAX_DECIMAL_SCALE;
                }

                // Because the scale is checked against the current precision, the precision should
                // be set before the scale; the other way round, a large scale is cut to the old
                // precision.
                if (value > m_precision)
                {
                    value = m_precision;
                }

                // scale may not exceed the precision
                m_scale = value;
            } // end set
        } // end Scale

        /// <summary>
        /// returns declaration of the type as needed in create statement
        /// </summary>
        /// <param name="excludeExtra">whether to include constraints (null, not null),
        /// uniqueness, check option(except for view),
        /// identity and column options, references etc.
        /// Distinct as set by the user
        /// </param>
        /// <param name="includeDefValue">whether to include the default value
        /// if defined for the column.default values without a corresponding
        /// data type decl. are not supported
        ///</param>
        /// <returns>formal declaration</returns>
        override public string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // The precision and scale are written with no space around the comma, e.g. "DECIMAL (
            // 10,2 )". As with Float, the extra parts are never added.
            string decl = Type + " ( " + Precision + "," + Scale + " )";

            if (includeDefValue)
            {
                decl += "\tDEFAULT\t" + DefaultValue;
            }

            return decl;
        }// end GetFormalDecl(...)
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type Special User Defined data types
    /// </summary>
    public class IBMDB2SpecialUDT : IBMDB2Integer // do not change to DB2DataType, because it is done only to map types
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2SpecialUDT()
            : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_SPECIAL_USER_DEFINED;
            // Both fields point at the same list object, so changing one changes the other.
            m_compatibleDataTypes = m_PromotionalDataTypes = MakeTheDtypeCompatibleWithAll();
        }// end constructor IBMDB2SpecialUDT () 

        /// <summary>
        /// casts the input string type
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        override public object ConvertValue(string val)
        {
            // The string is returned unchanged, without the integer parsing of the base class, and
            // no catch is needed.
            return val;
        }// end ConvertValue(...)

        /// <summary>
        /// DisplayID Property, returns the integer type name
        /// </summary>
        override public string DisplayID
        {
            get
            {
                // The displayed type is always INTEGER, whatever m_type holds, so this type
                // appears to the user under the integer name.
                return IBMDB2DataType.SQL_TYPE_INTEGER;
            }
        }

    }// end class IBMDB2SpecialUDT
}
