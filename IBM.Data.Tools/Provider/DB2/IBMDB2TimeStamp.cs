/*
 * Describes the DB2 TIMESTAMP column type. The constructor sets the inherited type, length and
 * default fields, then builds both type lists by calling the overridden reset methods. Entered
 * text is not parsed here: ConvertValue hands it back unchanged, so no format check happens in
 * this class. TIMESTAMP accepts character and TIMESTAMP sources and is promoted only to itself.
 */
using System;
using System.Data.Common;
using IBM.Data.DB2;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType; 

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from abstract class VSDataTypeDB2. It gives all type definition on TIMESTAMP 
    /// </summary>
    public class IBMDB2TimeStamp : VSDataTypeDB2
    {
        //constructor
        public IBMDB2TimeStamp()
        { 
            m_type = VSDataType.SQL_TYPE_TIMESTAMP;
            m_length = VSDataType.SQL_DEFAULT_TIMESTAMP_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_TIMESTAMP;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input param "string" to the TIMESTAMP value
        /// </summary>
        /// <param name="val">input string temperarily stor a timestamp value</param>
        /// <returns>return the TIMESTAMP value as the input string</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // Returns the input reference unchanged. Null input gives null, and malformed text
                // passes through without error.
                return val;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. TIMESTAMP can only mapping to TIMESTAMP.
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            // Clear before Add keeps the list at this single entry when it is rebuilt, because
            // SortedList.Add throws on a duplicate key.
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye TIMESTAMP's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {  
            //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            // TIME is absent here even though TIMESTAMP appears in TIME's own compatibility list,
            // so the relation between the two types runs one way.
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            return m_compatibleDataTypes;
        }
    }
}
