/*
 * Describes the ROWID type. The constructor sets the type, default length and default value and
 * builds the lists, with promotion limited to ROWID itself. Values travel as UTF-8 bytes in both
 * directions, so ConvertValue and ConvertToString must stay symmetric.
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
    /// Wrapper class for the row id data type. 
    /// </summary>
    public class IBMDB2RowId : VSDataTypeDB2
    {

        public IBMDB2RowId()
        {

            m_type = VSDataType.SQL_TYPE_ROWID;
            m_length = VSDataType.SQL_DEFAULT_ROWID_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_ROWID;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();

        }


        public override object ConvertValue(string val)
        {
            try
            {
                // Always encodes to bytes; unlike the character type, there is no plain-string
                // branch. A null val throws in GetBytes and is returned as null by the catch.
                return System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (Exception) { return null; }
        }
        public override string ConvertToString(DbParameter dbParam)
        {
            // A parameter that is not a DB2Parameter gives null from the as cast, and the Value
            // access then throws.
            DB2Parameter _db2Param = dbParam as DB2Parameter;
            if (_db2Param.Value == null)
            {
                return null;
            }
            if (_db2Param.Value.Equals(System.DBNull.Value))
            {
                return null;
            }

            // The value must be a byte array; any other type makes the cast throw
            // InvalidCastException, which is not caught here.
            return System.Text.Encoding.UTF8.GetString((byte[])_db2Param.Value);
        }


        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing first is needed because SortedList.Add throws on a repeated key; the only
            // promotion target is ROWID.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_ROWID, VSDataType.SQL_TYPE_ROWID);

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
    }
}
