/*
 * Describes the DB2 DOUBLE column type. The constructor sets the inherited type, length and
 * default fields, then builds the two type lists through the overridden reset methods, which
 * refill the existing lists and return them. ConvertValue parses entered text into a boxed double
 * or returns null. DOUBLE accepts values from every numeric type listed but is promoted to nothing
 * beyond itself.
 */
using System;
using System.Data.Common;
using IBM.Data.DB2;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from abstract class VSDataTypeDB2. It gives all type definition on DOUBLE 
    /// </summary>
    public class IBMDB2Double : VSDataTypeDB2
    {
        //constructor
        public IBMDB2Double()
        {
            m_type = VSDataType.SQL_TYPE_DOUBLE;
            m_length = VSDataType.SQL_DEFAULT_DOUBLE_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DOUBLE;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input param string to DOUBLE
        /// </summary>
        /// <param name="val">input string temperarily store a DOUBLE value</param>
        /// <returns>return a double type value which is used in DB2 DOUBLE data type</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // Parsing uses the current culture, so "1.5" and "1,5" may succeed or fail
                // depending on the machine's settings. Null text gives 0. Unparsable or
                // out-of-range text throws and is caught, giving null.
                return Convert.ToDouble(val);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. DOUBLE can only mapping to DOUBLE
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            // Because Clear runs first, rebuilding leaves exactly this one entry instead of
            // raising a duplicate-key error from SortedList.Add.
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye DOUBLE's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        { 
             //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            return m_compatibleDataTypes;
        }
    }
}
