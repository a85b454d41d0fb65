/*
 * Describes the BLOB column type by reusing the character-type behavior of IBMBitClass and
 * replacing its type constant, length, unit, default, maximum length and type lists. User text
 * becomes a byte array by UTF-8 encoding, and a parameter's byte array becomes text again by UTF-8
 * decoding, so a value passes through the designer as a string. BLOB may convert to any of the
 * character, graphic and large-object string types listed but promotes only to itself. Its
 * declaration is the type name plus the extra parts from GetTheExtraDeclParts, with no
 * parenthesized length.
 */
using System;
using System.Text;
using IBM.Data.DB2;
using System.Collections;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    ///  IBMDB2Blob is used to describe the attribute of data type SQL_BLOB
    /// </summary>
    public class IBMDB2Blob : IBMBitClass
    {
        /// <summary>
        /// The IBMBitClass constructor runs first and sets character-type values and flags; the
        /// assignments below overwrite the ones that differ for BLOB, while flags set through the
        /// base constructor's property calls stay as they were.
        /// </summary>
        public IBMDB2Blob ()
        {
            m_type = VSDataType.SQL_TYPE_BLOB;
            m_length = VSDataType.SQL_DEFAULT_BLOB_LENGTH;
            m_unit = VSDataType.SQL_DEFAULT_BLOB_UNIT;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_BLOB;

            m_maxLength = VSDataType.MAX_BLOB_LENGTH;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Convert native value (string )to the object of this type
        /// </summary>
        /// <param name="val">the data , before the conversion, a string type object</param>
        /// <returns>the data , after conversion, a object reference</returns>
        override public object ConvertValue(String val)
        {
            try
            {
                // For "abc" this yields the three bytes 0x61 0x62 0x63; characters outside ASCII
                // take two to four bytes each, so the byte count can exceed the character count.
                return System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (Exception ex)
            {
                // A null val makes GetBytes throw, and that lands here and returns null.
                return null;
            }
        }

        /// <summary>
        /// Convert the type object of the object Value in DataParameter to the native String type value.
        /// </summary>
        /// <param name="dbParam"> DataParameter </param>
        /// <returns> the converted native String type value</returns>
        override public String ConvertToString(System.Data.Common.DbParameter dbParam)
        {
            DB2Parameter p = dbParam as DB2Parameter;
            // A null Value and DBNull both mean no data and give null; both are checked before the
            // cast, so the cast below is reached only for a real value.
            if (p.Value == null)
                return null;
            if (p.Value.Equals(System.DBNull.Value))
                return null;
            // A string, such as a CLOB's value, is returned as is.
            if (p.Value is string)
                return (string)p.Value;
            // Otherwise Value holds a byte array; UTF-8 decoding here is the reverse of
            // ConvertValue.
            return System.Text.Encoding.UTF8.GetString((byte[])p.Value);
        }
        
        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
            return m_PromotionalDataTypes;
        }

        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns></returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            // Compatibility covers the fixed, varying and large character and graphic types as
            // well as BLOB itself, while promotion allows only BLOB.
            m_compatibleDataTypes.Clear ();
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // Unlike IBMBitClass, no ( Length ) part is written; anything after the type name
            // comes from GetTheExtraDeclParts, which receives excludeExtra.
            String ret = Type;
            ret += GetTheExtraDeclParts(excludeExtra);
            if (includeDefValue)
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }
    }

}
