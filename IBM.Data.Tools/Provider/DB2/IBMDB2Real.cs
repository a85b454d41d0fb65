/*
 * Describes the DB2 REAL column type. The constructor fills the inherited type, length and default
 * fields, then builds both type lists by calling the two overridden reset methods. Each reset
 * method refills the same field that its result is assigned back to. ConvertValue turns entered
 * text into a boxed double and returns null when the text cannot be read. REAL accepts integer and
 * decimal sources but is only promoted to REAL or DOUBLE.
 */
using System;
using System.Data.Common;
using IBM.Data.DB2;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from abstract class VSDataTypeDB2. It gives all type definition on REAL 
    /// </summary>
    public class IBMDB2Real : VSDataTypeDB2
    {
        /// <summary>
        /// constructor
        /// </summary>
        public IBMDB2Real()
        {
            m_type = VSDataType.SQL_TYPE_REAL;
            m_length = VSDataType.SQL_DEFAULT_REAL_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_REAL;
            // The reset methods call Clear on the existing fields, so those lists must already
            // exist when this constructor body runs.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input param string to REAL
        /// </summary>
        /// <param name="val">input string temperarily store a REAL value</param>
        /// <returns>return a double type value which is used in DB2 REAL data type</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // Parses with the current culture into a double, not a float. Null text gives 0,
                // while text such as "abc" throws FormatException and ends in the catch. Example:
                // "3.5" returns 3.5.
                return Convert.ToDouble(val);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. REAL can only mapping to REAL, DOUBLE 
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing first lets the list be rebuilt more than once, since SortedList.Add throws
            // on a key that is already present.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye REAL's compatible data types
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
