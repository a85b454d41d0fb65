using System;
using System.Data.Common;
using System.Collections;
using System.Data;
using System.Text;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Class <c>IBMDB2Character</c> is used to define the character string of data type for VS DB2 provider.
	/// </summary>
    public class IBMDB2Character : IBMBitClass
    {
		/// <summary>
		/// Constructor for <c>IBMDB2Character</c>.
		/// </summary>
        public IBMDB2Character()
        {
            m_type = VSDataType.SQL_TYPE_CHARACTER;
            m_length = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH;
            m_forBitData = VSDataType.SQL_DEFAULT_FORBITDATA_CHAR;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CHARACTER;
            m_maxLength = VSDataType.MAX_CHARACTER_LENGTH;
            // Both lists are rebuilt on every construction. Each Reset method clears the existing
            // list before filling it, so it must already exist when the method is called.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
		/// <summary>
		/// Method <c>ConvertValue</c> is used to make the value of character string format.
		/// </summary>
        
		/// <returns>the corresponding object</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // When NoCharSubType is false, the text is encoded as UTF-8 bytes, for example "é"
                // becomes two bytes.
                if (NoCharSubType)
                    return val;
                else
                    return System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (Exception ex)
            {
                // Any conversion failure, including a null value, is reported as null rather than
                // as an exception.
                return null;
            }
        }
        
		/// <summary>
		/// Method <c>ConvertToString</c> is used to convert a DB2 parameter to string.
		/// </summary>
        
		/// <returns>the corresponding object</returns>
        public override string ConvertToString(DbParameter dbParam)
        {
            // The parameter is expected to be a DB2Parameter; any other type makes the cast return
            // null, and the next line then dereferences it.
            DB2Parameter dbDB2Param = dbParam as DB2Parameter;
            if ((dbDB2Param.Value == null) || (dbDB2Param.Value.Equals(System.DBNull.Value)))
            {
                return null;
            }
            else
            {
                if (NoCharSubType)
                {
                    return Convert.ToString(dbDB2Param.Value);
                }
                else
                {
                    // When NoCharSubType is false, the value must hold a byte array containing
                    // UTF-8 text; this mirrors what ConvertValue produces.
                    return System.Text.Encoding.UTF8.GetString((Byte[])dbDB2Param.Value);
                }
            }
        }

		/// <summary>
		/// Method <c>ReSetPromotionalDataTypeList</c> is used to get the list of promotional data type.
		/// </summary>

		/// <returns>SortedList</returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Promotion stays within the character family, from CHARACTER up to CLOB.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            return m_PromotionalDataTypes;
        }

		/// <summary>
		/// Method <c>ReSetCompatibilityDataTypeList</c> is used to get the list of compatibility data type.
		/// </summary>

		/// <returns>SortedList</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // The compatible list is wider than the promotion list: numeric and datetime types are
            // included as well as character types.
            m_compatibleDataTypes.Clear();

            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);
            return m_compatibleDataTypes;
        }
    }
	/// <summary>
	/// Class <c>IBMDB2BigInit</c> is used to define the big intger number of data type for VS DB2 provider.
	/// </summary>
    public class IBMDB2BigInit : VSDataTypeDB2
    {
		/// <summary>
		/// Constructor for <c>IBMDB2BigInit</c>.
		/// </summary>
        public IBMDB2BigInit()
        {
            m_type = VSDataType.SQL_TYPE_BIGINT;
            m_length = VSDataType.SQL_DEFAULT_BIGINT_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_BIGINIT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        
		/// <summary>
		/// Method <c>ConvertValue</c> is used to make the value of intger format.
		/// </summary>
        
		/// <returns>the corresponding object</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // Convert.ToInt64 returns 0 for a null string. Text that is not a number, or that
                // lies outside the Int64 range, ends in the catch block and gives null.
                return Convert.ToInt64(val);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
		/// <summary>
		/// Method <c>ReSetPromotionalDataTypeList</c> is used to get the list of promotional data type.
		/// </summary>

		/// <returns>SortedList</returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // A BIGINT value may be widened to DECIMAL, REAL or DOUBLE, but never to a narrower
            // integer type.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

		/// <summary>
		/// Method <c>ReSetCompatibilityDataTypeList</c> is used to get the list of compatibility data type.
		/// </summary>

		/// <returns>SortedList</returns>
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
    }

	/// <summary>
	/// Class <c>IBMDB2Integer</c> is used to define the intger number of data type for VS DB2 provider.
	/// </summary>
    public class IBMDB2Integer : VSDataTypeDB2
    {
		/// <summary>
		/// Constructor for <c>IBMDB2Integer</c>.
		/// </summary>

        public IBMDB2Integer()
        {
            m_type = VSDataType.SQL_TYPE_INTEGER;
            m_length = VSDataType.SQL_DEFAULT_INTEGER_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_INTEGER;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

		/// <summary>
		/// Method <c>ConvertValue</c> is used to make the value of intger format.
		/// </summary>
        
		/// <returns>the corresponding object</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // Convert.ToInt32 returns 0 for null. A value outside the range -2147483648 to
                // 2147483647, such as "3000000000", causes an overflow and gives null.
                return Convert.ToInt32(val);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
		/// <summary>
		/// Method <c>ReSetPromotionalDataTypeList</c> is used to get the list of promotional data type.
		/// </summary>

		/// <returns>SortedList</returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // INTEGER can promote to BIGINT in addition to the types that BIGINT itself promotes
            // to.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

		/// <summary>
		/// Method <c>ReSetCompatibilityDataTypeList</c> is used to get the list of compatibility data type.
		/// </summary>

		/// <returns>SortedList</returns>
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
    }

	/// <summary>
	/// Class <c>IBMDB2Identity</c> is used to define the Identity number of data type for VS DB2 provider.
	/// </summary>
    public class IBMDB2Identity : IBMDB2Integer
    {
		/// <summary>
		/// Constructor for <c>IBMDB2Identity</c>.
		/// </summary>
        public IBMDB2Identity()
            : base()
        {
            // Only the type code and the default value change; the length, conversion and both
            // type lists come from IBMDB2Integer.
            m_type = VSDataType.SQL_TYPE_IDENTITY;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_INTEGER;
        }
    }
}
