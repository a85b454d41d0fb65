/*
 * Describes the DB2 LONGVARCHAR column type on top of IBMBitClass. The constructor sets type,
 * length, size unit, default and maximum length, then builds both type lists through the
 * overridden reset methods. Entered text passes through as a string. Unlike BLOB, its declaration
 * carries no size, and it may be promoted to CLOB as well as to itself.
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
    /// This class is inherited from IBMBitClass.
    /// </summary>
    public class IBMDB2LongVarChar : IBMBitClass
    {
        public IBMDB2LongVarChar()
        { 
            m_type = VSDataType.SQL_TYPE_LONGVARCHAR;                    
            m_length = VSDataType.SQL_DEFAULT_LONG_VARCHAR_LENGTH;
            // The CLOB unit constant is reused here. The declaration below never prints the unit,
            // so it only matters to code that reads Unit.
            m_unit = VSDataType.SQL_DEFAULT_CLOB_UNIT;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_LONGVARCHAR;
            m_maxLength = VSDataType.MAX_LONGVARCHAR_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// return the CREATE TABLE's declare for LONGVARCHAR datatype
        /// </summary>
        /// <param name="excludeExtra">exclude extra scale</param>
        /// <param name="includeDefValue">include default value</param>
        /// <returns>string to be used in CREATE TABLE</returns>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // No length or unit is written, only the type and a space. For example, with
            // includeDefValue false the result is Type, a space and whatever GetTheExtraDeclParts
            // returns.
            string ret = Type + " ";
            ret += GetTheExtraDeclParts(excludeExtra);
            if (includeDefValue) { ret += "\tDEFAULT\t" + this.DefaultValue; }       
            return ret;
        }
        /// <summary>
        /// convert the input value into longvarchar data
        /// </summary>
        /// <param name="val">input data, which is string format</param>
        /// <returns></returns>
        public override object ConvertValue(string val)
        {
            try
            {
                // Returns the input reference unchanged, so null stays null and the text is not
                // checked against the maximum length here.
                return val;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. LONGVARCHAR can only mapping to CLOB, LONGVARCHAR.
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            // CLOB is a promotion target here, while CLOB's own promotion list holds only CLOB, so
            // promotion between the two runs one way.
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye LONGVARCHAR's compatible data types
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
