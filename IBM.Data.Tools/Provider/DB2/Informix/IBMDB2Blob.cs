/*
 * Describes the BLOB column type for the Informix provider. The constructor sets the type code,
 * default length, unit, default value and maximum length, and then rebuilds the compatibility and
 * promotion lists. ConvertValue turns literal text into UTF-8 bytes, and ConvertToString turns an
 * IfxParameter's value back into text. GetFormalDecl puts together the column declaration from the
 * type name, the extra parts from the base class and an optional DEFAULT clause.
 */
namespace IBM.Data.Tools.Provider.DB2.Informix
{    
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Text;

	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Data;


    using IBM.Data.Tools.Extension.Common;
    using IBM.Data.Tools.DataType.Common;
    using IBM.Data.Tools.Provider.DB2;
    using IBM.Data.Informix;

	public class IBMDB2Blob : IBMBitClass
	{
		public IBMDB2Blob() : base() {
			m_type = VSDataType.SQL_TYPE_BLOB;
			m_length = VSDataType.SQL_DEFAULT_BLOB_LENGTH;
			m_unit = VSDataType.SQL_DEFAULT_BLOB_UNIT;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_BLOB;
			m_maxLength = MAX_BLOB_LENGTH;

			// The lists are built last, after the type and size fields are set. Each reset clears
			// the list already held in the field and refills it in place, so the field must hold a
			// list before this point.
			m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        #region Conversion Methods

        /// <summary>
        /// Convert the a string value to either the provider-specific or the default type value object.
        /// </summary>
        /// <param name="val">The literal string value</param>
        /// <returns>type value object converted from the literal string value</returns>
        public override object ConvertValue(string val)
        {
            // Encoding.UTF8.GetBytes throws on a null string, and the catch turns that into a null
            // result; for example, "AB" gives the two bytes 0x41 and 0x42.
            try
            {
                return System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Expects an IfxParameter: the as-cast gives null for any other DbParameter, and reading
        /// Value then throws.
        /// </summary>
        public override string ConvertToString(DbParameter dbParam)
        {
            IfxParameter param = dbParam as IfxParameter;
            // Null and DBNull both give a null string; a string value is returned as is; any other
            // value must be a byte array or the cast throws.
            if (param.Value == null || param.Value.Equals(DBNull.Value))
                return null;
            else if (param.Value is string)
                return (string)param.Value;
            else
                return Encoding.UTF8.GetString((byte[])param.Value);
        }

        #endregion
        /// <summary>
        /// Promotion allows only BLOB itself, so the list holds a single entry.
        /// </summary>
        public override SortedList ReSetPromotionalDataTypeList() {
			m_PromotionalDataTypes.Clear();

			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
			return m_PromotionalDataTypes;
		}

        /// <summary>
        /// Compatibility covers the character, graphic and large-object types plus BLOB, seven
        /// entries in all. SortedList.Add throws on a duplicate key, so the Clear above must come
        /// first when the list is reset again.
        /// </summary>
        public override SortedList ReSetCompatibilityDataTypeList() {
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
        /// excludeExtra is passed through to GetTheExtraDeclParts, and its text goes between the
        /// type name and the tab-separated DEFAULT clause, which is added only when includeDefValue
        /// is true.
        /// </summary>
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{
			string ret = Type;
			ret += GetTheExtraDeclParts(excludeExtra);
			
			if (includeDefValue)
				ret += "\tDEFAULT\t" + DefaultValue;
			return ret;
		}
	}
}
