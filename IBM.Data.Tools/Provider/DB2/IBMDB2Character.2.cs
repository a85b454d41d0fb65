/*
 * Describes the DB2 character type to the tools. The constructor sets its type, default length,
 * bit-data flag, default value and maximum length, then fills the compatibility and promotion
 * lists. ConvertValue and ConvertToString move values between text and parameter values, using
 * plain strings when NoCharSubType is set and UTF-8 bytes otherwise, so both methods must agree on
 * that flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Collections;

using IBM.Data.DB2;



using IBM.Data.Tools.DataType.Common;
using System.Data.OleDb;
using System.Data;

using System.Data;


namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Wrapper class for the character datatype. 
    /// </summary>
    public class IBMDB2Character : IBMBitClass
    {

        public IBMDB2Character()
        {
            m_type = VSDataType.SQL_TYPE_CHARACTER;
            m_length = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH;
            m_forBitData = VSDataType.SQL_DEFAULT_FORBITDATA_CHAR;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CHARACTER;
            m_maxLength = VSDataType.MAX_CHARACTER_LENGTH;
            // The reset methods clear and refill the existing lists and then return them, so those
            // lists must already exist when this constructor runs.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override object ConvertValue(string val)
        {
            try
            {
                if (NoCharSubType) return val;

                // In the bit-data form, text becomes UTF-8 bytes; for example, "AB" becomes the
                // two bytes 0x41 and 0x42. A null val throws inside GetBytes, and the catch turns
                // that into null.
                return System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (Exception) { return null; }
        }
        public override string ConvertToString(DbParameter dbParam)
        {
            // The parameter must be a DB2Parameter; any other DbParameter yields null from the as
            // cast, and the Value access then throws.
            DB2Parameter _db2Param = dbParam as DB2Parameter;
            if (_db2Param.Value == null)
            {
                return null;
            }
            if (_db2Param.Value.Equals(System.DBNull.Value))
            {
                return null;
            }
            if (NoCharSubType)
            {
                return Convert.ToString(_db2Param.Value);
            }
            // Without NoCharSubType the value must be a byte array; the two bytes 0x41 0x42 decode
            // back to "AB".
            return System.Text.Encoding.UTF8.GetString((byte[])_db2Param.Value);
        }


        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing first is required because SortedList.Add throws ArgumentException on a key
            // that is already present.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);      
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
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
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
            return m_compatibleDataTypes;
        }


    }
}
