/*
 * Describes the INTEGER type. The constructor sets the type, default length and default value and
 * builds the compatibility and promotion lists, with promotion allowed to BIGINT, DECIMAL, REAL
 * and DOUBLE. IBMDB2Identity inherits all of this, so changes here also apply to identity columns.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;

using IBM.Data.DB2;



using IBM.Data.Tools.DataType.Common;
using System.Data.OleDb;



namespace IBM.Data.Tools.Provider.DB2
{
    public class IBMDB2Integer : VSDataTypeDB2
    {

        public IBMDB2Integer()
        {
            m_type = VSDataType.SQL_TYPE_INTEGER;
            m_length = VSDataType.SQL_DEFAULT_INTEGER_LENGTH;
            m_defaultValue =  VSDataType.SQL_DEFAULT_VALUE_INTEGER;
            // The reset methods clear and return the existing list instances, so those must exist
            // before this constructor body runs.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override object ConvertValue(string val)
        {
            try
            {
                // "123" gives 123. "2147483648" overflows Int32 and, like any unparsable text, is
                // caught and returned as null, while a null string gives 0 from Convert.ToInt32.
                return Convert.ToInt32(val);
            }
            catch(Exception){ return null;}
        }

        public override SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing first lets the list be rebuilt repeatedly, since SortedList.Add rejects an
            // existing key.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_INTEGER);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECIMAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_REAL);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_DOUBLE);            
            return m_PromotionalDataTypes;
        }

        public override SortedList ReSetCompatibilityDataTypeList()
        {
            // Same contents as the BIGINT compatibility list.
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
