/*
 * Defines the Informix-specific column types, each a subclass of VSDataTypeIfx. Each constructor
 * sets m_type and then replaces the compatible and promotional lists through its own overrides;
 * each list ends up holding just that one type. Most classes override GetFormalDecl to build the
 * column declaration text, adding a length, precision and scale, storage clause, time qualifier or
 * serial start value. Most of them can also append a tab-separated DEFAULT clause. Int8,
 * SmallFloat and Boolean keep the inherited declaration, and Money also converts values to decimal
 * and keeps its scale no larger than its precision.
 */
using System;
using System.Collections;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Informix;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    /// <summary>
    /// class to support lvarchar.
    /// </summary>
    public class IBMIfxLVarchar : VSDataTypeIfx
    {
        /// <summary>
        /// The ReSet methods are virtual overrides called from the constructor, so a further
        /// subclass's override would run here before that subclass's own constructor body.
        /// </summary>
        public IBMIfxLVarchar()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_LVARCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // The list is cleared before adding because SortedList.Add throws ArgumentException on
            // a key that already exists; without the clear, a second reset would fail.
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
           // With exactly one entry, this type counts as compatible only with itself.
           m_compatibleDataTypes.Clear();
           m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);

           return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // Length is always written, even when it is zero, and excludeExtra is ignored; a
            // Length of 2048 gives "<type> ( 2048 )".
            string retStr = this.Type + " ( " + this.Length + " )";
            if (includeDefValue)
            {
                // The DEFAULT keyword is surrounded by tabs, and DefaultValue is inserted as it
                // stands, with no quoting added.
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }
            return retStr;
        }

    }

    /// <summary>
    /// class to support text.
    /// </summary>
    public class IBMIfxText : VSDataTypeIfx
    {
        public IBMIfxText()
            : base()
        {
            // Same construction as the other types: set the type constant, then rebuild both
            // single-entry lists.
            m_type = VSDataType.SQL_TYPE_TEXT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string retStr = null;
            // A storage value that is null or only whitespace counts as absent, so "   " gives the
            // bare type name.
            if ((this.StorageForTextByte != null) && (this.StorageForTextByte.Trim().Length != 0))
            {
                // A storage value of store1 gives "<type> IN store1"; the text is inserted without
                // trimming, so surrounding spaces are kept.
                retStr = this.Type + " IN " + this.StorageForTextByte;
            }
            else
            {
                retStr = this.Type;
            }

            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }
            return retStr;

        }

    }

    /// <summary>
    /// class to support INT8.
    /// </summary>
    public class IBMIfxInt8 : VSDataTypeIfx
    {
        public IBMIfxInt8()
            : base()
        {
            // This class does not override GetFormalDecl or ConvertValue, so the base class's
            // declaration and conversion are used.
            m_type = VSDataType.SQL_TYPE_INT8;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Only the type itself is listed, so no other type is accepted as compatible.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);

         return  m_compatibleDataTypes;
        }        

    }

    /// <summary>
    /// class to support smallfloat.
    /// </summary>
    public class IBMIfxSmallFloat : VSDataTypeIfx
    {
        public IBMIfxSmallFloat()
            : base()
        {
            // Like Int8, this class only sets the type constant and its one-entry lists, and the
            // rest of its behavior comes from VSDataTypeIfx.
            m_type = VSDataType.SQL_TYPE_SMALLFLOAT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);

            return m_compatibleDataTypes;
        }       

    }

    /// <summary>
    /// class to support Money
    /// </summary>
    public class IBMIfxMoney : VSDataTypeIfx
    {
        public IBMIfxMoney()
            : base()
        {
            // Precision and Scale below are overridden, so the values this type stores go through
            // the clamping rules further down.
            m_type = VSDataType.SQL_TYPE_MONEY;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);

            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Convert.ToDecimal parses with the current culture; a null string gives 0, while
        /// non-numeric text such as "abc" throws and yields null. Under a culture that uses a dot
        /// for decimals, "12.50" gives 12.50m.
        /// </summary>
        public override object ConvertValue(string val)
        {
            try
            {
                return Convert.ToDecimal(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override int Precision
        {
            get
            {
                return m_precision;
            }
            set
            {
                // Lowering precision pulls scale down to match: with precision 10 and scale 4,
                // setting Precision to 3 leaves scale at 3. Raising precision leaves scale
                // unchanged.
                m_precision = value;
                if (m_precision < m_scale)
                {
                    m_scale = m_precision;
                }
            }
        }

        public override int Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                // Scale is capped at the current precision, so with precision 5, setting Scale to
                // 7 stores 5. Because of this, Precision should be set before Scale, or the scale
                // is clamped against the old precision.
                if (value > m_precision)
                {
                    value = m_precision;
                }
                m_scale = value;
            }
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string retStr = null;
            // A precision below 1 writes the bare type name and leaves out the scale; precision 8
            // and scale 2 give "<type> ( 8,2 )".
            if (this.Precision < 1)
            {
                retStr = this.Type;
            }
            else
            {
                retStr = this.Type + " ( " + this.Precision + "," + this.Scale + " )";
            }

            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }

            return retStr;
        }

    }

    /// <summary>
    /// class to support BYTE.
    /// </summary>
    public class IBMIfxByte : VSDataTypeIfx
    {
        public IBMIfxByte()
            : base()
        {
            // The BYTE type shares the TEXT type's storage-clause handling in GetFormalDecl below.
            m_type = VSDataType.SQL_TYPE_BYTE;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // The single self-entry means BYTE is not listed as compatible with TEXT or any other
            // type.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string retStr = null;
            // As for TEXT, a null or blank storage value leaves the type name on its own, and any
            // other value adds an IN clause.
            if ((this.StorageForTextByte != null) && (this.StorageForTextByte.Trim().Length != 0))
            {
                retStr = this.Type + " IN " + this.StorageForTextByte;
            }
            else
            {
                retStr = this.Type;
            }

            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }

            return retStr;

        }

    }

    /// <summary>
    /// class to support DateTime.
    /// </summary>
    public class IBMIfxDateTime : VSDataTypeIfx
    {
        /// <summary>
        /// constructor method
        /// </summary>
        public IBMIfxDateTime()
            : base()
        {
            // Unlike the other Informix types here, the default value is replaced with a
            // date-time-specific constant before the lists are rebuilt.
            m_type = VSDataType.SQL_TYPE_DATETIME;
            m_defaultValue = VSDataType.SQL_DEFAULT_IDS_VALUE_DATETIME;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Only DATETIME is listed, so even other temporal types are not treated as compatible.
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // The time qualifier follows the type name after one space; a qualifier of YEAR TO DAY
            // gives "<type> YEAR TO DAY". excludeExtra is not used.
            string retStr = this.Type + " " + this.TimeQualifierForDateTime;
            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }
            return retStr;

        }
    }

    /// <summary>
    /// class to support serial.
    /// </summary>
    public class IBMIfxSerial : VSDataTypeIfx
    {
        public IBMIfxSerial()
            : base()
        {
            // SERIAL and SERIAL8 below build the same lists and the same declaration, differing
            // only in the type constant.
            m_type = VSDataType.SQL_TYPE_SERIAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string retStr = null;
            // A start value of zero or less writes the bare type name, and 100 gives "<type> ( 100
            // )". includeDefValue is never checked, so no DEFAULT clause is ever added.
            if (this.StartIndexForSerial <= 0)
            {
                retStr = this.Type;
            }
            else
            {
                retStr = this.Type + " ( " + this.StartIndexForSerial + " )";
            }

            return retStr;

        }
    }

    /// <summary>
    /// class to support serial8.
    /// </summary>
    public class IBMIfxSerial8 : VSDataTypeIfx
    {
        public IBMIfxSerial8()
            : base()
        {
            // Same pattern as SERIAL, with the 8 variant's type constant in both lists.
            m_type = VSDataType.SQL_TYPE_SERIAL8;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string retStr = null;
            // Uses the same StartIndexForSerial property and the same rule as SERIAL: only a
            // positive start value is written in parentheses, and no DEFAULT clause is produced.
            if (this.StartIndexForSerial <= 0)
            {
                retStr = this.Type;
            }
            else
            {
                retStr = this.Type + " ( " + this.StartIndexForSerial + " )";
            }

            return retStr;

        }
    }

    /// <summary>
    /// class to support NChar.
    /// </summary>
    public class IBMIfxNChar : VSDataTypeIfx
    {
        public IBMIfxNChar()
            : base()
        {
            // NCHAR and NVARCHAR each list only themselves, so they are not compatible with each
            // other.
            m_type = VSDataType.SQL_TYPE_NCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // As with LVARCHAR, the length is always written; Length 10 gives "<type> ( 10 )" even
            // if no length was chosen.
            string retStr = this.Type + " ( " + this.Length + " )";
            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }
            return retStr;
        }
    }

    /// <summary>
    /// class to support NVarchar.
    /// </summary>
    public class IBMIfxNVarchar : VSDataTypeIfx
    {
        public IBMIfxNVarchar()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_NVARCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string retStr = null;
            // A length below 1 writes the bare type name, and ReserveForNVarchar is then ignored.
            // Length 40 with a reserve of 10 gives "<type> ( 40,10 )".
            if (this.Length < 1)
            {
                retStr = this.Type;
            }
            else
            {
                retStr = this.Type + " ( " + this.Length + "," + this.ReserveForNVarchar + " )";
            }
            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }
            return retStr;
        }

    }

    /// <summary>
    /// class to support Interval.
    /// </summary>
    public class IBMIfxInterval : VSDataTypeIfx
    {
        public IBMIfxInterval()
            : base()
        {
            // INTERVAL keeps the inherited default value; only DATETIME replaces it in its
            // constructor.
            m_type = VSDataType.SQL_TYPE_INTERVAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // Uses the same TimeQualifierForDateTime property as the DATETIME type to supply the
            // qualifier text after the type name.
            string retStr = this.Type + " " + this.TimeQualifierForDateTime;
            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }
            return retStr;
        }
    }

    /// <summary>
    /// class to support boolean.
    /// </summary>
    public class IBMIfxBoolean : VSDataTypeIfx
    {
        public IBMIfxBoolean()
            : base()
        {
            // No declaration or conversion override exists here, so BOOLEAN relies on the base
            // class, and its lists hold only the BOOLEAN constant.
            m_type = VSDataType.SQL_TYPE_BOOLEAN;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// supports the promotional datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);

            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// supports the compatible datatype in Informix environment.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);

            return m_compatibleDataTypes;
        }
    }
}
