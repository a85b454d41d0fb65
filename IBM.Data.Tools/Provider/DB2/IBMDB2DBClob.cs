/*
 * Describes the DB2 DBCLOB column type by reusing the BLOB class. The constructor overwrites the
 * type, length, unit, default and maximum length, and the declaration writer and ConvertToString
 * come unchanged from the base. Entered text passes through as a string. Its compatibility list
 * holds only the graphic types and none of the plain character types.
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
    public class IBMDB2DBClob : IBMDB2Blob
    {
        //constructor
        public IBMDB2DBClob()
        {
            // The BLOB base constructor has already run and called this class's virtual reset
            // overrides, so the lists hold DBCLOB entries before these assignments replace the
            // BLOB field values.
            m_type =  VSDataType.SQL_TYPE_DBCLOB;
            m_length =  VSDataType.SQL_DEFAULT_DBCLOB_LENGTH;
            m_unit =  VSDataType.SQL_DEFAULT_DBCLOB_UNIT;
            m_defaultValue =  VSDataType.SQL_DEFAULT_VALUE_DBCLOB;
            m_maxLength =  VSDataType.MAX_DBCLOB_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the string value into this data type
        /// </summary>
        /// <param name="val">original value, which is detected, string format</param>
        /// <returns></returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // The string comes back unchanged, null included; no encoding is applied.
                return val;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// re-define the return value for MobileConnexion. DBCLOB can only mapping to DBCLOB.
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye DBCLOB's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            // Entries use the type as both key and value, so the sorted list acts as a set of
            // allowed types.
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_LONGVARGRAPHIC);
            return m_compatibleDataTypes;
        }
    }
}
