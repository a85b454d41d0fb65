/*
 * Describes the DB2 BLOB column type and serves as the base for the CLOB and DBCLOB types, which
 * inherit its ConvertToString and declaration writer. Besides type, length and default, the
 * constructor sets a size unit and a maximum length before building both type lists through the
 * overridden reset methods. ConvertValue stores entered text as UTF-8 bytes and ConvertToString
 * turns them back into text, so the two form a round trip. GetFormalDecl builds the column
 * declaration from Type, Length, Unit, the extra parts and an optional default.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using IBM.Data.DB2;
using System.Collections;
using VSDataType = IBM.Data.Tools.DataType.Common.VSDataType; 

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// This class is inherited from abstract class IBMBitClass , It is used for DB2 DataType Blob.
    /// </summary>
    public class IBMDB2Blob : IBMBitClass
    {
        //constructor
        public IBMDB2Blob()
        {
            m_type =  VSDataType.SQL_TYPE_BLOB;
            m_length =  VSDataType.SQL_DEFAULT_BLOB_LENGTH;
            m_unit =  VSDataType.SQL_DEFAULT_BLOB_UNIT;
            m_defaultValue =  VSDataType.SQL_DEFAULT_VALUE_BLOB;
            m_maxLength =  VSDataType.MAX_BLOB_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }
        /// <summary>
        /// convert the value from input string to BLOB, the string is converted into a byte[].
        /// </summary>
        /// <param name="val">input value in string format.</param>
        /// <returns></returns>
        public override object ConvertValue(string val)
        {
           //we must use "Encoding.UTF8.GetBytes(val)" instead of "(byte[])val" or "System.Text.Encoding.Unicode.GetBytes(val)"
            //Encoding.UTF8.GetBytes can convert our "?" into ascii's "?"
            //(byte[])val and System.Text.Encoding.Unicode.GetBytes(val) will convert "?" into such kind characters as ""
            try
            {
                // Each character becomes one to four bytes; for example, "AB" gives 0x41 0x42 and
                // "é" gives two bytes. Null text throws ArgumentNullException, which is caught, so
                // the result is null.
                return Encoding.UTF8.GetBytes(val);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// this method is to convert the BLOB column value into string.
        /// </summary>
        /// <param name="dbParam"></param>
        /// <returns></returns>
        public override string ConvertToString(DbParameter dbParam)
        {
            DB2Parameter DB2Param = dbParam as DB2Parameter;
            // Null and DBNull values both map to null, and a string is returned as is. Any other
            // value is cast to byte[] and decoded as UTF-8, so it must be a byte array.
            if (DB2Param.Value == null)
                return null;
            if (DB2Param.Value.Equals(DBNull.Value))
                return null;
            else if (DB2Param.Value is string)
                return (string)DB2Param.Value;
            else
                return Encoding.UTF8.GetString((byte[])DB2Param.Value);
        }
        /// <summary>
        /// re-define the return value for MobileConnexion. BLOB can only mapping to BLOB
        /// </summary>
        /// <returns></returns>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
            return m_PromotionalDataTypes;
        }
        /// <summary>
        /// Set the value for datatye BLOB's compatible data types
        /// </summary>
        /// <returns>return SortedList value</returns>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            //re-implment the abstract method
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
            return m_compatibleDataTypes;
        }
        /// <summary>
        /// return the CREATE TABLE's declare for BLOB datatype
        /// </summary>
        /// <param name="excludeExtra">exclude extra scale</param>
        /// <param name="includeDefValue">include default value</param>
        /// <returns>string to be used in CREATE TABLE</returns>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string ret = Type + " ( " + Length;
            // A unit whose first letter is B adds nothing, so the size is written as a plain
            // count. Any other unit contributes its first letter in upper case right after the
            // number.
            if (Unit.ToUpper()[0] != 'B')
            {
                ret += new String(Unit.ToUpper()[0], 1);//massage to replace the first charactor in K,M,G to upper case.
            }
            // Example: with Length 2 and Unit "m", the text so far is Type followed by " ( 2M ) ".
            // The extra parts follow, then a tab-separated DEFAULT clause when requested.
            ret += " ) ";
            ret += GetTheExtraDeclParts(excludeExtra);
            if (includeDefValue) { ret += "\tDEFAULT\t" + DefaultValue; }    
            return ret;
        }
    }
}
