/*
 * Describes the DB2 DATE column type in the same shape as TIMESTAMP. The constructor sets the
 * inherited type, length and default fields, then fills both type lists through the overridden
 * reset methods. Entered text is returned as a string rather than parsed into a date, so no format
 * check happens in this class. DATE accepts character, DATE and TIMESTAMP sources but is promoted
 * only to DATE.
 */
using System;
using System.Data.Common;
using IBM.Data.DB2;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from abstract class VSDataTypeDB2. It gives all type definition on DATE 
    /// </summary>
    public class IBMDB2Date : VSDataTypeDB2
    {
        //constructor
        public IBMDB2Date()
        { 
            m_type = VSDataType.SQL_TYPE_DATE;
            m_length = VSDataType.SQL_DEFAULT_DATE_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DATE;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input param "string" to the DATE value
        /// </summary>
        /// <param name="val">input string temperarily stor a datetime value</param>
        /// <returns>return the DATE value as the input string</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // The input reference is returned as is. Null gives null, and any text,
                // well-formed or not, passes through.
                return val;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. DATE can only mapping to DATE
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            // Clearing first keeps a repeated rebuild from adding a duplicate key, which
            // SortedList.Add would reject.
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye DATE's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            // TIMESTAMP is listed as a source for DATE, but DATE does not appear in TIMESTAMP's
            // own list, so the relation runs one way.
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.SQL_TYPE_DATE);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_TIMESTAMP);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            return m_compatibleDataTypes;
        }
    }
}
