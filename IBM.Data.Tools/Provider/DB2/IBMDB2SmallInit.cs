/*
 * Describes the DB2 SMALLINT column type in the same pattern as the other numeric types. The
 * constructor sets the inherited type, length and default fields, then rebuilds the compatibility
 * and promotion lists through the overridden reset methods. ConvertValue yields a boxed Int16 or
 * null. Compatibility is wider than promotion here: character types are accepted as sources, but a
 * SMALLINT column may only be promoted to the six numeric types, from itself up to DOUBLE.
 */
using System;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType; 

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from abstract class VSDataTypeDB2. 
    /// It gives all type definition on IBM DB2 DataType SMALLINT.
    /// </summary>
    public class IBMDB2SmallInit : VSDataTypeDB2
    {
        //constructor
        public IBMDB2SmallInit()
        {
            m_type = VSDataType.SQL_TYPE_SMALLINIT;
            m_length = VSDataType.SQL_DEFAULT_SMALLINT_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_SMALLINIT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input param string to INT16
        /// </summary>
        /// <param name="val">input string temperarily store a SMALLINT value</param>
        /// <returns>return a Int16 type value which is used in DB2 SMALLINT data type</returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // Convert.ToInt16 accepts only whole numbers from -32768 to 32767 and returns 0
                // for null text. Example: "120" gives 120. "40000" throws OverflowException and
                // "12.5" throws FormatException; both are caught, so the caller gets null.
                return Convert.ToInt16(val);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. SMALL INIT can only mapping to SMALLINT, INTEGER, BIGINT, DECIMAL,REAL,DOUBLE.
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Clear before adding is needed because SortedList.Add rejects a key that is already
            // present, which would happen each time the list is rebuilt.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.SQL_TYPE_SMALLINIT);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye SMALLINT's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        { 
            //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            // Each entry uses the type as both key and value, so the list works as a set looked up
            // by type.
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
