/*
 * Defines Informix column types as VSDataTypeIfx subclasses. Each constructor sets the type code
 * and then rebuilds its compatibility and promotion lists, which in every class here hold only the
 * type itself. Most classes override GetFormalDecl to build the declaration text: the type name,
 * then any size, storage or qualifier part, then a tab-separated DEFAULT clause when
 * includeDefValue is true. The serial types never add that clause. IBMIfxMoney also parses
 * literals as decimal and keeps its scale no larger than its precision, while IBMIfxInt8,
 * IBMIfxSmallFloat and IBMIfxBoolean change nothing beyond their type code and lists.
 */
namespace IBM.Data.Tools.Provider.DB2.Informix
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Resources;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Data;


    using IBM.Data.Tools.Extension.Common;
    using IBM.Data.Tools.DataType.Common;

    public class IBMIfxLVarchar: VSDataTypeIfx
    {
        public IBMIfxLVarchar() {
            m_type = VSDataType.SQL_TYPE_LVARCHAR;
 
            // Both reset methods clear the list already held in the field and refill it, then
            // return that same list. The fields must therefore already hold lists when the
            // constructor runs, and storing the result back keeps the same instance.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			// Clearing first lets this reset run more than once: SortedList.Add throws when the
			// key is already present.
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);
            
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// The length is always written in parentheses, even when it is zero or below; for example,
        /// Length 2000 gives Type + " ( 2000 )". excludeExtra is not used.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = Type + " ( " + Length + " )";
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;            
        }
    }

    public class IBMIfxText : VSDataTypeIfx
    {
        public IBMIfxText()
        {
            m_type = VSDataType.SQL_TYPE_TEXT;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override SortedList ReSetPromotionalDataTypeList() {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);

            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = null;
            // A null storage name, or one that is empty or only whitespace, gives the bare type.
            // Any other name is appended after IN without trimming; for example, "sp1" gives Type
            // + " IN sp1".
            if (StorageForTextByte == null)
            {
                ret = Type;
            }
            else
            {
                if (StorageForTextByte.Trim().Length == 0)
                {
                    ret = Type;
                }
                else
                {
                    ret = Type + " IN " + StorageForTextByte;
                }
            }
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;
        }
    }

    /// <summary>
    /// Keeps the inherited declaration and value conversion, so only the type code and the
    /// one-entry lists differ.
    /// </summary>
    public class IBMIfxInt8 : VSDataTypeIfx
    {
        public IBMIfxInt8() {
            m_type = VSDataType.SQL_TYPE_INT8;
 
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);
            
            return m_compatibleDataTypes;
        }
    }

    /// <summary>
    /// Like IBMIfxInt8, this type adds nothing beyond its type code and its one-entry compatibility
    /// and promotion lists.
    /// </summary>
    public class IBMIfxSmallFloat : VSDataTypeIfx
    {
        public IBMIfxSmallFloat() {
            m_type = VSDataType.SQL_TYPE_SMALLFLOAT;
 
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
            
            return m_compatibleDataTypes;
        }
    }

    public class IBMIfxMoney : VSDataTypeIfx
    {
        public IBMIfxMoney() {
            m_type = VSDataType.SQL_TYPE_MONEY;
 
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
            
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Convert.ToDecimal parses with the current culture and returns 0 for a null string. Text
        /// it cannot parse, or a value that overflows decimal, throws, and the catch returns null;
        /// for example, "abc" gives null.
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
                // Lowering precision below the current scale pulls the scale down with it. For
                // example, with precision 5 and scale 2, setting Precision to 1 leaves the scale
                // at 1.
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
            set
            {
                // Scale is clipped to the current precision, so Precision must be set first. With
                // precision 3, setting Scale to 4 stores 3, and a later Precision of 8 does not
                // bring the 4 back.
                if (value > m_precision)
                    value = m_precision;
                m_scale = value;
            }
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = null;
            // A precision of 0 or below leaves out the size part. Precision 8 with scale 2 gives
            // Type + " ( 8,2 )", with no space after the comma.
            if (Precision >= 1)
            {
                ret = Type + " ( " + Precision + "," + Scale + " )";
            }
            else
            {
                ret = Type;
            }
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;            
        }    
    }

    public class IBMIfxByte : VSDataTypeIfx
    {
        public IBMIfxByte()
        {
            m_type = VSDataType.SQL_TYPE_BYTE;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);

            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);

            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = null;
            // Follows the same storage rule as IBMIfxText: a null, empty or blank
            // StorageForTextByte gives the bare type, and any other name gives Type + " IN " + the
            // name.
            if (StorageForTextByte == null)
            {
                ret = Type;
            }
            else
            {
                if (StorageForTextByte.Trim().Length == 0)
                {
                    ret = Type;
                }
                else
                {
                    ret = Type + " IN " + StorageForTextByte;
                }
            }
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;
        }
    }

    public class IBMIfxDateTime : VSDataTypeIfx
    {
        public IBMIfxDateTime()
        {
            m_type = VSDataType.SQL_TYPE_DATETIME;
            // Replaces the inherited default value before the lists are built. GetFormalDecl
            // appends it only when includeDefValue is true.
            m_defaultValue = VSDataType.SQL_DEFAULT_IDS_VALUE_DATETIME;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);

            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);

            return m_compatibleDataTypes;
        }

        /// <summary>
        /// The qualifier is appended after one space with no checks, so a null or empty
        /// TimeQualifierForDateTime leaves the type followed by a trailing space.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            //DATETIME HOUR TO SECOND
            string ret = Type + " " + TimeQualifierForDateTime;
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;            
        }
    }

    public class IBMIfxSerial : VSDataTypeIfx
    {
        public IBMIfxSerial() {
            m_type = VSDataType.SQL_TYPE_SERIAL;
 
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);
            
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Neither serial type writes a DEFAULT clause; includeDefValue and excludeExtra are both
        /// ignored.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // A start value of 0 or less gives the bare type. A start value of 100 gives Type + "
            // ( 100 )".
            if (StartIndexForSerial <= 0)
            {
                return Type;
            }
            return Type + " ( " + StartIndexForSerial + " )";
        }
    }

    public class IBMIfxSerial8 : VSDataTypeIfx
    {
        public IBMIfxSerial8()
        {
            m_type = VSDataType.SQL_TYPE_SERIAL8;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);

            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);

            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Uses the same rule as IBMIfxSerial: no DEFAULT clause, and the start value is written
        /// only when it is above 0.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            if (StartIndexForSerial <= 0)
            {
                return Type;
            }
            return Type + " ( " + StartIndexForSerial + " )";
        }
    }

    public class IBMIfxNChar : VSDataTypeIfx
    {
        public IBMIfxNChar() {
            m_type = VSDataType.SQL_TYPE_NCHAR;
 
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);
            
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// As in IBMIfxLVarchar, the length is always written, even when it is zero; for example,
        /// Length 10 gives Type + " ( 10 )".
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = Type + " ( " + Length + " )";
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;                        
        }
    }

    public class IBMIfxNVarchar : VSDataTypeIfx
    {
        public IBMIfxNVarchar() {
            m_type = VSDataType.SQL_TYPE_NVARCHAR;
 
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);
            
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = null;
            // A length below 1 drops the size part entirely. Otherwise the reserve follows the
            // length; for example, Length 40 with ReserveForNVarchar 10 gives Type + " ( 40,10 )".
            if (Length >= 1)
            {
                ret = Type + " ( " + Length + "," + ReserveForNVarchar + " )";
            }
            else
            {
                ret = Type;
            }
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;                        
        }
    }

    public class IBMIfxInterval : VSDataTypeIfx {
        public IBMIfxInterval() {
            m_type = VSDataType.SQL_TYPE_INTERVAL;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override SortedList ReSetPromotionalDataTypeList() {
            m_PromotionalDataTypes.Clear();

            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);

            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);

            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Reads the same TimeQualifierForDateTime property as IBMIfxDateTime, so the declaration
        /// is the type, one space and the qualifier text.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = Type + " " + TimeQualifierForDateTime;
            if (includeDefValue)
                ret += "\tDEFAULT\t" + DefaultValue;
            return ret;            
        }
    }

    /// <summary>
    /// Like IBMIfxInt8, this type relies on the inherited declaration and conversion, and only sets
    /// its type code and its one-entry lists.
    /// </summary>
    public class IBMIfxBoolean : VSDataTypeIfx
    {
        public IBMIfxBoolean() {
            m_type = VSDataType.SQL_TYPE_BOOLEAN;
 
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);
            
            return m_PromotionalDataTypes;
		}

        public override SortedList ReSetCompatibilityDataTypeList() {
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);
            
            return m_compatibleDataTypes;
        }
    }
}
