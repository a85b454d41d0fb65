/*
 * Describes the BIGINT type in the class named IBMDB2BigInit. The constructor sets the type,
 * default length and default value, then builds the compatibility list and the promotion list. The
 * promotion list widens BIGINT only to DECIMAL, REAL and DOUBLE besides itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;

using IBM.Data.DB2;



using IBM.Data.Tools.DataType.Common;
using System.Data.OleDb;



namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Wrapper class for BigInt data type. 
    /// </summary>
    public class IBMDB2BigInit : VSDataTypeDB2
    {

        public IBMDB2BigInit()
        {

            m_type = VSDataType.SQL_TYPE_BIGINT;
            m_length = VSDataType.SQL_DEFAULT_BIGINT_LENGTH;
            m_defaultValue =  VSDataType.SQL_DEFAULT_VALUE_BIGINIT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();

        }
        public override object ConvertValue(string val)
        {
            try
            {
                // Text is parsed as a 64-bit integer: "42" gives 42. "abc" (FormatException) and
                // "9223372036854775808" (OverflowException) are caught and give null. A null
                // string gives 0, because Convert.ToInt64 maps null to zero.
                return Convert.ToInt64(val);
            }
            catch (Exception) { return null; }
        }


        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing before refilling keeps repeated calls from hitting the duplicate-key
            // exception in SortedList.Add.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Keys and values are the same type constant, so the list acts as a sorted set of
            // types.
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
}
