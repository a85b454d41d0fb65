/*
 * The data types that IBMDB2DataType.ClassFactory creates beside those of IBMDB2AuxillaryClasses:
 * the character family base (IBMBitClass, whose subtype and encoding flags are really kept and
 * exclude one another), CHARACTER, the integer, floating, date and time types, and ROWID. Each
 * constructor sets the type's defaults and rebuilds its compatible and promotional type lists.
 */
namespace IBM.Data.Tools.db2vcmui.nongui
{
    using System;
    using System.Text;
    using System.Collections;

    /// <summary>
    /// The character family: a length, a character subtype (bit, SBCS, mixed data or a CCSID) and an
    /// encoding schema (ASCII, EBCDIC or default). Setting one subtype or schema true clears the others.
    /// </summary>
    public class IBMBitClass : IBMDB2DataType
    {
        /// <summary>
        /// The constructor sets the type code, the length and the default value, but builds no
        /// compatible or promotional list; the subclasses that need those lists build them in their
        /// own constructors.
        /// </summary>
        public IBMBitClass() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_CHARACTER;
            m_length = IBMDB2DataType.SQL_DEFAULT_CHARACTER_LENGTH;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_CHARACTER;
        }

        /// <summary>
        /// The character family keeps a value in its text form, so the string given comes back
        /// unchanged.
        /// </summary>
        override public object ConvertValue(string val)
        {
            return val;
        }

        /// <summary>
        /// "TYPE ( length )", then the subtype and encoding clauses and the default.
        /// </summary>
        override public string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // The declaration starts with the type name and the length in parentheses. For a
            // length of 10, the text is the type name followed by " ( 10 )".
            string decl = Type + " ( " + Length + " )";
            // The subtype and encoding clauses come from GetTheExtraDeclParts, which gets
            // excludeExtra as the caller passed it.
            decl += GetTheExtraDeclParts(excludeExtra);

            if (includeDefValue)
            {
                // The default is joined with tab characters and written exactly as DefaultValue
                // holds it, with no quotes added here.
                decl += "\tDEFAULT\t" + DefaultValue;
            }

            return decl;
        }

        /// <summary>
        /// Only a true value clears the other schema. Setting false leaves EBCDICSchema as it is,
        /// so both flags can be false at once but these setters never leave both true.
        /// </summary>
        override public bool ASCIISchema
        {
            get { return m_ASCIISchema; }
            set
            {
                m_ASCIISchema = value;
                if (value)
                    m_EBCDICSchema = false;
            }
        }

        /// <summary>
        /// This mirrors ASCIISchema: a true value clears m_ASCIISchema, and false touches nothing
        /// else.
        /// </summary>
        override public bool EBCDICSchema
        {
            get { return m_EBCDICSchema; }
            set
            {
                m_EBCDICSchema = value;
                if (value)
                    m_ASCIISchema = false;
            }
        }

        override public bool ForBitData
        {
            get { return m_forBitData; }
            set
            {
                // NoCharSubType is set before the field is assigned. Whatever that property does
                // to the subtype flags, this flag still ends up holding the new value.
                if (value)
                    NoCharSubType = true;
                m_forBitData = value;
            }
        }

        /// <summary>
        /// This follows the same order as ForBitData: the subtype reset comes first, and the
        /// assignment comes after it.
        /// </summary>
        override public bool ForSBCSData
        {
            get { return m_forSBCSData; }
            set
            {
                if (value)
                    NoCharSubType = true;
                m_forSBCSData = value;
            }
        }

        /// <summary>
        /// This follows the same order as ForBitData and ForSBCSData, so the mixed-data flag
        /// survives the reset.
        /// </summary>
        override public bool ForMixedData
        {
            get { return m_forMixedData; }
            set
            {
                if (value)
                    NoCharSubType = true;
                m_forMixedData = value;
            }
        }

        /// <summary>
        /// A CCSID subtype; choosing it gives the CCSID a length within the allowed range.
        /// </summary>
        override public bool CCSID
        {
            get { return m_CCSID; }
            set
            {
                if (value)
                {
                    NoCharSubType = true;
                    // A CCSID length already set is kept. Only SQL_NOT_APPLICABLE is replaced with
                    // MIN_CCSID_LENGTH, and it is written straight to the field without going
                    // through the clamping setter.
                    if (m_CCSIDLength == IBMDB2DataType.SQL_NOT_APPLICABLE)
                        m_CCSIDLength = IBMDB2DataType.MIN_CCSID_LENGTH;
                }
                // Turning CCSID off only clears the flag. The CCSID length stays as it was, ready
                // for the next time CCSID is turned on.
                m_CCSID = value;
            }
        }

        /// <summary>
        /// Values outside MIN_CCSID_LENGTH..MAX_CCSID_LENGTH are clamped to the nearer bound.
        /// </summary>
        override public int CCSIDLength
        {
            get { return m_CCSIDLength; }
            set
            {
                // If the value is above MAX_CCSID_LENGTH, MAX_CCSID_LENGTH is stored; if it is
                // below MIN_CCSID_LENGTH, MIN_CCSID_LENGTH is stored. A value inside the range is
                // stored as given.
                if (value > IBMDB2DataType.MAX_CCSID_LENGTH)
                    value = IBMDB2DataType.MAX_CCSID_LENGTH;
                else if (value < IBMDB2DataType.MIN_CCSID_LENGTH)
                    value = IBMDB2DataType.MIN_CCSID_LENGTH;
                m_CCSIDLength = value;
            }
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type CHARACTER; with FOR BIT DATA its values are bytes
    /// </summary>
    public class IBMDB2Character : IBMBitClass
    {
        /// <summary>
        /// The base constructor runs first. This one then sets the character defaults again, adds
        /// the maximum length and the FOR BIT DATA default, and builds both type lists.
        /// </summary>
        public IBMDB2Character() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_CHARACTER;
            m_length = IBMDB2DataType.SQL_DEFAULT_CHARACTER_LENGTH;
            m_forBitData = IBMDB2DataType.SQL_DEFAULT_FORBITDATA_CHAR;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_CHARACTER;
            m_maxLength = IBMDB2DataType.MAX_CHARACTER_LENGTH;
            // Each ReSet method clears the list it fills and returns that same list, so these
            // assignments store back the object that was filled. The compatible list is built
            // before the promotional one.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            // Without FOR BIT DATA the text is returned as it is; with it, the text becomes its
            // UTF-8 bytes.
            if (!ForBitData)
                return val;
            // Encoding.UTF8.GetBytes throws on a null string, and the catch turns that into a null
            // result.
            try
            {
                return Encoding.UTF8.GetBytes(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override string ConvertToString(IBM.Data.DB2.DB2Parameter db2Param)
        {
            // Values that are not byte arrays, such as plain strings, go to the base conversion.
            // Byte arrays are decoded as UTF-8, the reverse of ConvertValue with FOR BIT DATA on.
            if (!(db2Param.Value is byte[]))
                return base.ConvertToString(db2Param);
            return Encoding.UTF8.GetString((byte[])db2Param.Value);
        }

        override public SortedList ReSetPromotionalDataTypeList()
        {
            // SortedList.Add throws when a key is already present, so the list is cleared before
            // it is filled again. Without the Clear, a second call would fail on the first type.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR, IBMDB2DataType.SQL_TYPE_LONGVARCHAR);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Eleven types go in: CHARACTER itself, the four exact numeric types, the three other
        /// character types, DATE, TIME and TIMESTAMP. Each type is stored as both key and value.
        /// </summary>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT, IBMDB2DataType.SQL_TYPE_SMALLINIT);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER, IBMDB2DataType.SQL_TYPE_INTEGER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_LONGVARCHAR, IBMDB2DataType.SQL_TYPE_LONGVARCHAR);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CLOB, IBMDB2DataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DATE, IBMDB2DataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIME, IBMDB2DataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP, IBMDB2DataType.SQL_TYPE_TIMESTAMP);
            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type INTEGER
    /// </summary>
    public class IBMDB2Integer : IBMDB2DataType
    {
        public IBMDB2Integer() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_INTEGER;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_INTEGER;
            // The integer lists are built by the overrides below; the compatible list comes from
            // the shared IBMDB2Numbers helper.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            try
            {
                // Convert.ToInt32 parses the text using the current culture. "12" gives 12, while
                // "12.5" and "3000000000" throw and come back as null. A null string gives 0, not
                // null.
                return Convert.ToInt32(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER, IBMDB2DataType.SQL_TYPE_INTEGER);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        override public SortedList ReSetCompatibilityDataTypeList()
        {
            // Passing true adds CHARACTER and VARCHAR to the six numeric types, so the list ends
            // with eight entries.
            return IBMDB2Numbers.Compatible(m_compatibleDataTypes, true);
        }
    }

    /// <summary>
    /// represents an IDENTITY column: an INTEGER whose default is SQL_DEFAULT_VALUE_IDENTITY
    /// </summary>
    public class IBMDB2Identity : IBMDB2Integer
    {
        /// <summary>
        /// The base constructor has already built INTEGER's lists. Only the type code and the
        /// default change here, so an identity column converts and promotes exactly like INTEGER.
        /// </summary>
        public IBMDB2Identity() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_IDENTITY;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_IDENTITY;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type BIGINT
    /// </summary>
    public class IBMDB2BigInit : IBMDB2DataType
    {
        public IBMDB2BigInit() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_BIGINT;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_BIGINIT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            try
            {
                // Text past the Int64 range, such as "9223372036854775808", throws an
                // OverflowException, and the catch returns null.
                return Convert.ToInt64(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        override public SortedList ReSetCompatibilityDataTypeList()
        {
            return IBMDB2Numbers.Compatible(m_compatibleDataTypes, true);
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type SMALLINT
    /// </summary>
    public class IBMDB2SmallInit : IBMDB2DataType
    {
        /// <summary>
        /// The constructor sets SMALLINT's type code and default, then builds its lists through the
        /// two overrides below.
        /// </summary>
        public IBMDB2SmallInit() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_SMALLINIT;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_SMALLINIT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            try
            {
                // Convert.ToInt16 accepts only -32768 to 32767, so "40000" returns null.
                return Convert.ToInt16(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// SMALLINT promotes to every wider numeric type: INTEGER, BIGINT, DECIMAL, REAL and
        /// DOUBLE, as well as to itself.
        /// </summary>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_SMALLINIT, IBMDB2DataType.SQL_TYPE_SMALLINIT);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_INTEGER, IBMDB2DataType.SQL_TYPE_INTEGER);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DECIMAL, IBMDB2DataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        override public SortedList ReSetCompatibilityDataTypeList()
        {
            return IBMDB2Numbers.Compatible(m_compatibleDataTypes, true);
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type REAL (single precision)
    /// </summary>
    public class IBMDB2Real : IBMDB2DataType
    {
        public IBMDB2Real() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_REAL;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_REAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            try
            {
                // The text is parsed with the current culture's decimal separator, so the same
                // string can convert on one machine and give null on another.
                return Convert.ToSingle(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_REAL, IBMDB2DataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        override public SortedList ReSetCompatibilityDataTypeList()
        {
            // Passing false leaves out the character types, so REAL is compatible with the six
            // numeric types only.
            return IBMDB2Numbers.Compatible(m_compatibleDataTypes, false);
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type DOUBLE
    /// </summary>
    public class IBMDB2Double : IBMDB2DataType
    {
        public IBMDB2Double() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_DOUBLE;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_DOUBLE;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            try
            {
                // Text that does not parse as a double, such as an empty string, throws, and the
                // catch returns null.
                return Convert.ToDouble(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// DOUBLE promotes only to itself, because it is the widest type in these lists.
        /// </summary>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        override public SortedList ReSetCompatibilityDataTypeList()
        {
            return IBMDB2Numbers.Compatible(m_compatibleDataTypes, false);
        }
    }

    /// <summary>
    /// The compatible list the integer and floating types share: the numeric types, and for the
    /// integers also CHARACTER and VARCHAR.
    /// </summary>
    internal static class IBMDB2Numbers
    {
        /// <summary>
        /// Each numeric type fills its own list through this helper. Sorting is by key, so the
        /// order of the Adds does not change the result.
        /// </summary>
        internal static SortedList Compatible(SortedList list, bool withCharacters)
        {
            // The list is cleared first because Add would throw on a type that is already present.
            list.Clear();
            string[] types = { IBMDB2DataType.SQL_TYPE_SMALLINIT, IBMDB2DataType.SQL_TYPE_INTEGER,
                IBMDB2DataType.SQL_TYPE_BIGINT, IBMDB2DataType.SQL_TYPE_DECIMAL,
                IBMDB2DataType.SQL_TYPE_DOUBLE, IBMDB2DataType.SQL_TYPE_REAL };
            foreach (string t in types)
                list.Add(t, t);
            if (withCharacters)
            {
                list.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
                list.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            }
            // The list passed in is returned, so the caller's assignment keeps the same object.
            return list;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type DATE; values stay in their text form
    /// </summary>
    public class IBMDB2Date : IBMDB2DataType
    {
        /// <summary>
        /// No ConvertValue override exists for DATE, so conversion falls to the inherited method.
        /// </summary>
        public IBMDB2Date() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_DATE;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_DATE;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_DATE, IBMDB2DataType.SQL_TYPE_DATE);
            return m_PromotionalDataTypes;
        }

        override public SortedList ReSetCompatibilityDataTypeList()
        {
            // DATE is compatible with itself, TIMESTAMP and the two character types CHARACTER and
            // VARCHAR.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_DATE, IBMDB2DataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP, IBMDB2DataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type TIME; values convert to a TimeSpan
    /// </summary>
    public class IBMDB2Time : IBMDB2DataType
    {
        public IBMDB2Time() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_TIME;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_TIME;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            try
            {
                // "13:45:30" becomes 13 hours, 45 minutes and 30 seconds. Text that TimeSpan.Parse
                // rejects throws, and the catch returns null.
                return TimeSpan.Parse(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIME, IBMDB2DataType.SQL_TYPE_TIME);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// TIME is compatible with itself, TIMESTAMP, CHARACTER and VARCHAR, matching the DATE list
        /// with TIME in place of DATE.
        /// </summary>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIME, IBMDB2DataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP, IBMDB2DataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type TIMESTAMP; values stay in their text form
    /// </summary>
    public class IBMDB2TimeStamp : IBMDB2DataType
    {
        /// <summary>
        /// Like DATE, TIMESTAMP has no ConvertValue override. Its compatible list is CHARACTER,
        /// TIMESTAMP and VARCHAR.
        /// </summary>
        public IBMDB2TimeStamp() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_TIMESTAMP;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_TIMESTAMP;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP, IBMDB2DataType.SQL_TYPE_TIMESTAMP);
            return m_PromotionalDataTypes;
        }

        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_CHARACTER, IBMDB2DataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_TIMESTAMP, IBMDB2DataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(IBMDB2DataType.SQL_TYPE_VARCHAR, IBMDB2DataType.SQL_TYPE_VARCHAR);
            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// represents the IBM DB2 SQL data type ROWID; its working value is bytes
    /// </summary>
    public class IBMDB2RowId : IBMDB2DataType
    {
        /// <summary>
        /// There is no ReSetCompatibilityDataTypeList override, so the constructor's compatible
        /// list is the one the inherited method returns.
        /// </summary>
        public IBMDB2RowId() : base()
        {
            m_type = IBMDB2DataType.SQL_TYPE_ROWID;
            m_defaultValue = IBMDB2DataType.SQL_DEFAULT_VALUE_ROWID;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        override public object ConvertValue(string val)
        {
            try
            {
                // Unlike CHARACTER, ROWID always converts to bytes, with no FOR BIT DATA check. A
                // null string throws here and the catch returns null.
                return Encoding.UTF8.GetBytes(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This decodes byte values as UTF-8, the reverse of ConvertValue. Any other value goes to
        /// the base conversion.
        /// </summary>
        public override string ConvertToString(IBM.Data.DB2.DB2Parameter db2Param)
        {
            if (!(db2Param.Value is byte[]))
                return base.ConvertToString(db2Param);
            return Encoding.UTF8.GetString((byte[])db2Param.Value);
        }

        /// <summary>
        /// ROWID promotes to no other type; its promotional list holds only ROWID itself.
        /// </summary>
        override public SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(IBMDB2DataType.SQL_TYPE_ROWID, IBMDB2DataType.SQL_TYPE_ROWID);
            return m_PromotionalDataTypes;
        }
    }
}
