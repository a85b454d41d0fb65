/*
 * Describes the DB2 CLOB column type by reusing the BLOB class and replacing its settings, type
 * lists and value conversion. The declaration writer and ConvertToString are inherited unchanged.
 * Entered text is kept as a string rather than encoded to bytes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using IBM.Data.DB2;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType; 

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from IBMDB2Blob.
    /// </summary>
    public class IBMDB2Clob : IBMDB2Blob
    {
        //constructor
        public IBMDB2Clob()
        {
            // The BLOB base constructor has already run by this point. Because the reset methods
            // are virtual, it called this class's overrides, so the lists already hold the CLOB
            // entries; the assignments here then overwrite the BLOB field values.
            m_type =  VSDataType.SQL_TYPE_CLOB;
            m_length =  VSDataType.SQL_DEFAULT_CLOB_LENGTH;
            m_unit =  VSDataType.SQL_DEFAULT_CLOB_UNIT;
            m_defaultValue =  VSDataType.SQL_DEFAULT_VALUE_CLOB;
            m_maxLength =  VSDataType.MAX_CLOB_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            // Calling the reset methods a second time is harmless because each one clears its list
            // before adding.
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input param "val" to CLOB type
        /// </summary>
        /// <param name="val">value to be saved as CLOB column, string format</param>
        /// <returns>The return value for this overrided implmented method will be pass to DB2 insert method</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // The input string is returned as is, null included, unlike the UTF-8 encoding
                // done by the base class.
                return val;
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// re-define the return value for MobileConnexion. CLOB can only mapping to CLOB
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye CLOB's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
            return m_compatibleDataTypes;
        }
    }
}
