/*
 * Describes DB2 column types for the designer, one class per type, each building on a base class
 * that holds the shared fields. Each constructor runs after its base constructor. It overwrites
 * the type, size, default and limit fields. It then rebuilds the compatibility and promotion lists
 * through virtual ReSet methods, which clear and refill the same inherited SortedList and return
 * it. GetFormalDecl turns the current fields into declaration text. ConvertValue parses user text
 * into a typed value and returns null when parsing fails. Decimal and Numeric keep scale at or
 * below precision whenever either one is set.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2
{
    #region DB2 Character
    // Class LongVarGraphic
    public class IBMDB2LongVarGraphic : IBMBitClass
    {
        /// <summary>
        /// Sets a unit field instead of a length, so this type's size comes from m_unit rather than
        /// m_length. The two ReSet calls return the field they fill, so each assignment stores the
        /// same list back into its own field.
        /// </summary>
        public IBMDB2LongVarGraphic()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_LONGVARGRAPHIC;
            m_unit = VSDataType.SQL_DEFAULT_DBCLOB_UNIT;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DBCLOB;
            m_maxLength = VSDataType.MAX_LONGVARGRAPHIC_LENGTH;
            // Each ReSet method clears before adding, so a repeat call never adds a key twice.
            // SortedList.Add would throw ArgumentException on a duplicate key.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Builds Type, a space, then whatever GetTheExtraDeclParts returns for excludeExtra; no
        /// size in parentheses is written. With includeDefValue true, the default goes after a tab,
        /// DEFAULT and another tab.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string s_str = Type + " ";
            s_str += GetTheExtraDeclParts(excludeExtra);
            // DefaultValue is appended as it is, with no quoting added here.
            if (includeDefValue)
                s_str += "\tDEFAULT\t" + DefaultValue;

            return s_str;
        }

        /// <summary>
        /// Long graphic values stay text: the input string comes back unchanged, null included.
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
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Relies on the list already existing, since Clear is called on it rather than on a
            // new list. Key and value are the same constant, so the list works as a set ordered by
            // key, not by the order of the Add calls.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // The compatible set is wider than the promotion set: GRAPHIC and VARGRAPHIC are
            // accepted as compatible but are not promotion targets.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            return m_compatibleDataTypes;
        }
    }

    // Class VarChar
    public class IBMDB2VarChar : IBMDB2Character
    {
        /// <summary>
        /// Runs after the IBMDB2Character constructor and overrides its length, for-bit-data flag,
        /// default value and maximum length with the VARCHAR defaults.
        /// </summary>
        public IBMDB2VarChar()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_VARCHAR;
            m_length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            m_forBitData = VSDataType.SQL_DEFAULT_FORBITDATA_VARCHAR;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_VARCHAR;
            m_maxLength = VSDataType.MAX_VARCHAR_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Promotion targets are CLOB, LONGVARCHAR and VARCHAR itself. CHARACTER is not among
            // them, though it appears in the compatible list below.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Besides the character types, DATE, TIME and TIMESTAMP count as compatible with
            // VARCHAR.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
            return m_compatibleDataTypes;
        }
    }

    // Class Datalink
    public class IBMDB2Datalink : IBMDB2Character
    {
        /// <summary>
        /// Sets only the type and length. The default value, maximum length and for-bit-data flag
        /// keep whatever the base constructor left.
        /// </summary>
        public IBMDB2Datalink()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_DATALINK;
            m_length = VSDataType.SQL_DEFAULT_DATALINK_LENGTH;
            // This class overrides neither ReSet method, so these calls run the inherited
            // implementations and the lists match the parent's.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
    }
    #endregion

    #region DB2 Graphic
    // Class Graphic
    public class IBMDB2Graphic : IBMBitClass
    {
        /// <summary>
        /// The GRAPHIC defaults are set here; IBMDB2VarGraphic's constructor later overwrites each
        /// of these fields.
        /// </summary>
        public IBMDB2Graphic()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_GRAPHIC;
            m_length = VSDataType.SQL_DEFAULT_GRAPHIC_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_GRAPHIC;
            m_maxLength = VSDataType.MAX_GRAPHIC_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Convert the string to its original format
        /// </summary>
        public override object ConvertValue(string val)
        {
            // Graphic values are kept as the raw text; no parsing or length check is done.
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
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // For GRAPHIC the promotion list holds the same four graphic types as the compatible
            // list, itself included.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Only graphic-family types are compatible; unlike VARGRAPHIC, plain CHARACTER and
            // VARCHAR are not listed.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);

            return m_compatibleDataTypes;
        }
    }

    // Class VarGraphic
    public class IBMDB2VarGraphic : IBMDB2Graphic
    {
        /// <summary>
        /// The IBMDB2Graphic constructor runs first. Because the ReSet methods are virtual, it
        /// already calls this class's overrides, so the lists are built twice; the Clear at the
        /// start of each method keeps the second pass from duplicating keys.
        /// </summary>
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

        /// <summary>
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Unlike its parent, VARGRAPHIC cannot be promoted back to GRAPHIC. The targets are
            // itself, LONGVARGRAPHIC and DBCLOB.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Widens the parent's compatible set with CHARACTER and VARCHAR, six entries in all.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            return m_compatibleDataTypes;
        }
    }
    #endregion

    #region DB2 Float
    // Class Float
    public class IBMDB2Float : VSDataTypeDB2
    {
        /// <summary>
        /// With no explicit base call, the parameterless VSDataTypeDB2 constructor still runs
        /// first. Length is copied from precision once here, after precision gets its default.
        /// </summary>
        public IBMDB2Float()
        {
            m_type = VSDataType.SQL_TYPE_FLOAT;
            m_precision = VSDataType.SQL_DEFAULT_FLOAT_PRECISION;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_FLOAT;
            //  For float, length of semantics like precison, so we alse assign the length with precision
            m_length = m_precision;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Convert the string to its original format
        /// </summary>
        public override object ConvertValue(string val)
        {
            try
            {
                return Convert.ToDouble(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Promotional & compatilbile array

        /// <summary>
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // FLOAT promotes only to itself, while its compatible list below spans the integer,
            // decimal and character types.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_FLOAT, VSDataType.SQL_TYPE_FLOAT);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Nine entries, FLOAT itself included. Because the list is a SortedList, enumeration
            // follows key order, not the order written here.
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
        #endregion

        #region Property

        /// <summary>
        /// The setter stores any int with no range check. There is no scale to keep in step, unlike
        /// Decimal.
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
        #endregion

        #region Get Formal Decl
        /// <summary>
        /// excludeExtra is ignored. With precision 20, the text is Type followed by " ( 20 )", plus
        /// the tab-separated DEFAULT clause when includeDefValue is true.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string decl = Type +
                     " ( " +
                     Precision +
                    " )";
            if (includeDefValue)
                decl += "\tDEFAULT\t" + DefaultValue;
            return decl;
        }
        #endregion
    }

    // Class Decfloat
    public class IBMDB2DecFloat : VSDataTypeDB2
    {
        /// <summary>
        /// Same setup as IBMDB2Float: precision and default come from the DECFLOAT constants, and
        /// length is copied from precision once.
        /// </summary>
        public IBMDB2DecFloat()
        {
            m_type = VSDataType.SQL_TYPE_DECFLOAT;
            m_precision = VSDataType.SQL_DEFAULT_DECFLOAT_PRECISION;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DECFLOAT;
            //  For decfloat, length of semantics like precison, so we alse assign the length with precision
            m_length = m_precision;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Convert the string to its original format
        /// </summary>
        public override object ConvertValue(string val)
        {
            try
            {
                // Parsed into a double, so text with more significant digits than a double holds
                // is rounded. Unparsable text returns null, and null input gives 0.0.
                return Convert.ToDouble(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Promotional & compatilbile array

        /// <summary>
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // DECFLOAT neither promotes to nor is compatible with any type but itself.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECFLOAT, VSDataType.SQL_TYPE_DECFLOAT);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECFLOAT, VSDataType.SQL_TYPE_DECFLOAT);
            return m_compatibleDataTypes;
        }
        #endregion

        #region Property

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

        #endregion

        #region Get Formal Decl
        /// <summary>
        /// Same shape as the FLOAT declaration: precision in parentheses, excludeExtra ignored,
        /// DEFAULT only when includeDefValue is true.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string decl = Type +
                     " ( " +
                     Precision +
                     " )";
            if (includeDefValue)
                decl += "\tDEFAULT\t" + DefaultValue;
            return decl;
        }
        #endregion
    }
    #endregion

    #region DB2 Binary

    // Class Varbinary
    public class IBMDB2Varbinary : VSDataTypeDB2
    {
        /// <summary>
        /// Only type and length are set. No default value or maximum length is assigned here, so
        /// both keep the base constructor's values.
        /// </summary>
        public IBMDB2Varbinary()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_VARBINARY;
            m_length = VSDataType.SQL_DEFAULT_VARBINARY_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Convert the string to its original format
        /// </summary>
        public override object ConvertValue(string val)
        {
            try
            {
                // The text is kept as its UTF-8 bytes, as BLOB and FOR BIT DATA values are: "AB"
                // gives 0x41 0x42. Null text throws ArgumentNullException, which is caught and
                // returns null.
                return System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Promotional & compatilbile array

        /// <summary>
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // VARBINARY promotes only to itself and is compatible only with itself.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARBINARY, VSDataType.SQL_TYPE_VARBINARY);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARBINARY, VSDataType.SQL_TYPE_VARBINARY);
            return m_compatibleDataTypes;
        }
        #endregion

        #region Property

        /// <summary>
        /// The setter stores any int. There is no check against a maximum, since this class sets
        /// none.
        /// </summary>
        public override int Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }
        #endregion

        #region Get Formal Decl
        /// <summary>
        /// Both flags are ignored, so the text never carries a DEFAULT clause. With length 16 it is
        /// Type followed by " ( 16 )".
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            return Type +
                     " ( " +
                     Length +
                     " )";
        }
        #endregion
    }
    #endregion

    #region DB2 Decimal

    // Class Decimal
    public class IBMDB2Decimal : VSDataTypeDB2
    {
        /// <summary>
        /// Fields are assigned directly, so the scale clamps in the Precision and Scale setters do
        /// not run here. The default scale and precision must therefore already satisfy scale not
        /// above precision. Length is copied from precision once.
        /// </summary>
        public IBMDB2Decimal()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_DECIMAL;
            m_scale = VSDataType.SQL_DEFAULT_DECIMAL_SCALE;
            m_precision = VSDataType.SQL_DEFAULT_DECIMAL_PRECISION;
            m_length = m_precision;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DECIMAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Convert the string to its original format
        /// </summary>
        public override object ConvertValue(string val)
        {
            try
            {
                // Convert.ToDecimal follows the current culture. For example, "1.25" gives 1.25m
                // and null gives 0. The declared precision and scale are not applied: "123456.789"
                // is returned whole even when scale is 2. Format and overflow errors return null.
                return Convert.ToDecimal(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Promotional & compatilbile array

        /// <summary>
        /// Formalize the PromotionalDataType 
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // DECIMAL can be promoted to REAL or DOUBLE as well as to itself.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Formalize the CompatibleDataType 
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Eight compatible types, covering the integer types, the floating types and CHARACTER
            // and VARCHAR.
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
        #endregion

        #region Property
        /// <summary>
        /// Lowering precision below the current scale pulls scale down with it. With precision 10
        /// and scale 4, setting precision 3 leaves scale 3. Raising precision later does not
        /// restore the old scale.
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
                // If it has exceeded its restricting
                if (m_precision < m_scale)
                    m_scale = m_precision;
            }
        }

        /// <summary>
        /// Caps the incoming value at the current precision: with precision 5, setting scale 8
        /// stores 5. Only the upper bound is checked, so a negative value is stored as given.
        /// </summary>
        public override int Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                // If it has exceeded its restricting
                if (value > m_precision)
                    value = m_precision;
                m_scale = value;
            }
        }
        #endregion

        #region Get Formal Decl
        /// <summary>
        /// Always writes both numbers, comma-separated with no space. With precision 10 and scale 2
        /// the text is Type followed by " ( 10,2 )". DEFAULT is appended only when includeDefValue
        /// is true; excludeExtra is ignored.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string decl = Type +
                     " ( " +
                     Precision +
                     "," +
                     Scale +
                    " )";
            if (includeDefValue)
                decl += "\tDEFAULT\t" + DefaultValue;
            return decl;
        }
        #endregion

    }

    #endregion
}
