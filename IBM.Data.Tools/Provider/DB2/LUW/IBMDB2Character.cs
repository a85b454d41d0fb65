/*
 * Defines the CHAR type on top of IBMBitClass, adding value conversion in both directions and its
 * casting lists. When no character subtype is set, values stay strings; when any subtype is set,
 * ConvertValue produces UTF-8 bytes and ConvertToString decodes them back, so the two methods must
 * agree on the encoding. The constructor lets the base set up the flags first and then rebuilds
 * both lists with this class's overrides.
 */
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using System;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.DB2;
using System.Text;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using System.Collections;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// DB2 SQL data type: CHAR
    /// </summary>
    public class IBMDB2Character : IBMBitClass
    {
        public IBMDB2Character()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_CHARACTER;
            m_length = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH;
            // Writing m_forBitData directly skips the cascading setter, so the subtype and schema
            // flags left by the base constructor are not cleared again.
            m_forBitData = VSDataType.SQL_DEFAULT_FORBITDATA_CHAR;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CHARACTER;
            m_maxLength = VSDataType.MAX_CHARACTER_LENGTH;
            // Rebuilt here so the lists hold this class's character entries; each reset clears and
            // refills the same list object.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        #region Base Class Implementation

        /// <summary>
        /// Not all the Data type need to implement the Convert value. Check it in the DataTypeClasses
        /// </summary>
        /// <param name="val"></param>
        override public System.Object ConvertValue(System.String val)
        {
            System.Object ret = null;
            try
            {
                // A null string gives null either way: unchanged on the string path, or through
                // the exception GetBytes throws on the byte path, caught below.
                if (NoCharSubType == true)
                {
                    return val;
                }
                else
                {
                    // Any subtype gives bytes, e.g. "AB" becomes 0x41 0x42; characters outside
                    // ASCII take two to four bytes each.
                    return System.Text.Encoding.UTF8.GetBytes(val);
                }
            }
            catch (Exception)
            {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Function converts a parameter to a string
        /// </summary>
        /// <param name="dbParam"></param>
        override public String ConvertToString(DbParameter dbParam)
        {
            DB2Parameter dbp2 = dbParam as DB2Parameter;
            // Both a missing value and a database NULL give a null string rather than an empty
            // one.
            if (dbp2.Value == null ||
                dbp2.Value.Equals(System.DBNull.Value))
            {
                return null;
            }
            else
            {
                // With a subtype set, Value must hold a byte array, which is decoded as UTF-8 to
                // undo ConvertValue; a value of another type makes the cast throw.
                if (NoCharSubType == true)
                    return System.Convert.ToString(dbp2.Value);
                else
                    // Decoding as UTF-8
                    return System.Text.Encoding.UTF8.GetString((byte[])dbp2.Value);
            }
        }
        override public SortedList ReSetPromotionalDataTypeList()
        {
            // Cleared first because SortedList.Add throws on an existing key, so a second reset
            // would otherwise fail.
            m_PromotionalDataTypes.Clear();
            // Promotion targets are character types only, from CHAR through VARCHAR and LONG
            // VARCHAR to CLOB; each key equals its value, so the list works as a sorted set.
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER
                                             , VSDataType.SQL_TYPE_CHARACTER);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR
                                             , VSDataType.SQL_TYPE_VARCHAR);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR
                                              , VSDataType.SQL_TYPE_LONGVARCHAR);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB
                                             , VSDataType.SQL_TYPE_CLOB);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Build a SortedList Contains KEY-VALUE Pair of all the types that can be 
        /// cast to current type
        /// </summary>
        override public SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            // Besides character types, numeric, date and time types are accepted as cast sources;
            // types not listed, such as BLOB or GRAPHIC, are not treated as castable to CHAR.
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER
                                              , VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT
                                              , VSDataType.SQL_TYPE_SMALLINIT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTEGER
                                              , VSDataType.SQL_TYPE_INTEGER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGINT
                                              , VSDataType.SQL_TYPE_BIGINT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL
                                              , VSDataType.SQL_TYPE_DECIMAL);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR
                                              , VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR
                                              , VSDataType.SQL_TYPE_LONGVARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB
                                              , VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATE
                                              , VSDataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIME
                                              , VSDataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP
                                              , VSDataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE
                                              , VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);

            return m_compatibleDataTypes;
        }

        #endregion
    }
}
