/*
 * Describes the BLOB column type for the Informix provider. The constructor fills in the type,
 * length, unit, default value and maximum length, then rebuilds the compatibility and promotion
 * lists. ConvertValue turns text into UTF-8 bytes, and ConvertToString turns a parameter's byte
 * array back into text, so for valid UTF-8 the two undo each other. GetFormalDecl builds the
 * column declaration text from the type name, the extra parts and an optional DEFAULT clause.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Informix;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.Informix2
{

	/// <summary>
	/// class to support blob class
	/// </summary>
	public class IBMDB2Blob: IBMBitClass
	{
		/// <summary>
		/// Both ReSet calls first clear the inherited list fields, so the base constructor must
		/// already have placed list objects in them.
		/// </summary>
		public IBMDB2Blob() :base()
		{
			this.m_type = VSDataType.SQL_TYPE_BLOB;
			this.m_length = VSDataType.SQL_DEFAULT_BLOB_LENGTH;
			this.m_unit=VSDataType.SQL_DEFAULT_BLOB_UNIT;
			this.m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_BLOB;
			this.m_maxLength=VSDataType.MAX_BLOB_LENGTH;
			this.m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
			this.m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
		}

		/// <summary>
		/// convert the value provided in string to this.type type in database server.
		/// </summary>
		/// <param name="val">string of value in database sever</param>
		/// <returns>object of this.type</returns>
		override public object ConvertValue(string val)
		{
			// A null input makes GetBytes throw, and the catch turns that into a null result; "hi"
			// gives a two-byte array.
			try
			{
                return Encoding.UTF8.GetBytes(val);    
			}
			catch(Exception )
			{
				return null; 
			}
		}

        public override string ConvertToString(System.Data.Common.DbParameter dbParam)
        {
            // Expects an IfxParameter whose Value is null, DBNull or a byte array; both kinds of
            // missing value give null instead of a string.
            IfxParameter param = (dbParam as IfxParameter);
            if ((param.Value == null) || (param.Value.Equals(DBNull.Value)))
            {
                return null;
            }
            else
            {
                return Encoding.UTF8.GetString((byte[])param.Value);
            }
        }
 
		public override SortedList ReSetPromotionalDataTypeList()
		{
			// Clearing first matters because SortedList.Add throws on a key that is already
			// present, so a second call would fail without it.
			m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
			return m_PromotionalDataTypes;
		}

		public override SortedList ReSetCompatibilityDataTypeList()
		{
			// Seven entries, each with the same type constant as both key and value, so the list
			// works as a set of the types BLOB is compatible with.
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
        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // If Type were BLOB and the default value X, with includeDefValue true and no extra
            // parts, the result would be "BLOB\tDEFAULT\tX".
            string retStr = this.Type;
            retStr += GetTheExtraDeclParts(excludeExtra);
            if (includeDefValue)
            {
                retStr += "\tDEFAULT\t" + this.DefaultValue;
            }
            return retStr;

        }
    }
}
