/*
 * Describes the DB2 TIME column type. The constructor fills the inherited type, length and default
 * fields, then builds the two type lists via the overridden reset methods. Entered text is parsed
 * into a TimeSpan, and null is returned when parsing fails. TIME accepts character, TIME and
 * TIMESTAMP sources but is promoted only to TIME.
 */
using System;
using System.Data.Common;
using IBM.Data.DB2;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType; 

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from abstract class VSDataTypeDB2. It gives all type definition on IBM DB2 DataType TIME.
    /// </summary>
    public class IBMDB2Time : VSDataTypeDB2
    {
        //constructor
        public IBMDB2Time()
        { 
            m_type = VSDataType.SQL_TYPE_TIME;
            m_length = VSDataType.SQL_DEFAULT_TIME_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_TIME;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input param "string" to TimeSpan 
        /// </summary>
        /// <param name="val">input string temperarily stor a timespan value</param>
        /// <returns>return converted Time value in TimeSpan</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // TimeSpan.Parse reads forms such as "13:45:10", which becomes 13 hours, 45
                // minutes and 10 seconds. Null text throws ArgumentNullException and text like
                // "noon" throws FormatException; both are caught, so the result is null.
                return TimeSpan.Parse(val);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. TIME can only mapping to TIME.
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye TIME's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {  
             //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            // Entries use the type as both key and value, so a lookup by type acts as a set
            // membership test.
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIME);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            return m_compatibleDataTypes;
        }
    }
}
